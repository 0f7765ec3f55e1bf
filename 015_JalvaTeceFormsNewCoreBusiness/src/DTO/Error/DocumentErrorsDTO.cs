/*
 * Groups the validation errors of one document under its key and a numeric type, serialized as a
 * DocumentErrors root that holds one Error element per entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.New.Core.Business.DTO.Error
{
    [XmlRoot("DocumentErrors")]
    public class DocumentErrorsDTO
    {
        public string DocumentKey { get; set; }

        public int Type { get; set; }

        [XmlArray("ValidationErrors"), XmlArrayItem("Error")]
        public List<ErrorDTO> ValidationErrors { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; starting with an empty list means
        /// the errors can be added to at once.
        /// </summary>
        public DocumentErrorsDTO()
        {
            ValidationErrors = new List<ErrorDTO>();
        }

        /// <summary>
        /// The given list is stored as is, not copied, so a null errors argument leaves
        /// ValidationErrors null.
        /// </summary>
        public DocumentErrorsDTO(string documentKey, int type, List<ErrorDTO> errors)
        {
            DocumentKey = documentKey;
            Type = type;
            ValidationErrors = errors;
        }
    }
}
