using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.Validation
{
    /// <summary>
    /// VO para mapear erros de documentos ao criar o arquivo.
    /// @since 03/07/2020
    /// </summary>
    [XmlRoot(ElementName = "DocumentErrors")]
    public class DocumentErrorsVO
    {
        #region "Propriedades"

        public string DocumentKey { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// Serialized as a ValidationErrors element with one Error child per entry.
        /// </summary>
        [XmlArray("ValidationErrors")]
        [XmlArrayItem("Error")]
        public List<TransformError> ValidationErrors { get; set; }

        #endregion "Propriedades"

        #region "Construtor"

        /// <summary>
        /// Construtor vazio do VO.
        /// @since 03/07/2020
        /// </summary>
        public DocumentErrorsVO()
        {
            // XmlSerializer needs this parameterless constructor. Starting with an empty list lets
            // callers add errors without first checking for null.
            ValidationErrors = new List<TransformError>();
        }

        /// <summary>
        /// Construtor do VO com parâmetros.
        /// @since 03/07/2020
        /// </summary>
        /// <param name="documentKey">Chave do documento.</param>
        /// <param name="type">Tipo do documento.</param>
        /// <param name="errors">Lista de erros do documento.</param>
        public DocumentErrorsVO(string documentKey, int type, List<TransformError> errors)
        {
            DocumentKey = documentKey;
            Type = type;
            // The list passed in is kept as it is, not copied. A null argument leaves
            // ValidationErrors null.
            ValidationErrors = errors;
        }

        #endregion "Construtor"
    }
}
