using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Model.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.ClearableFields
{
    /// <summary>
    /// Classe que guarda os campos editáveis.
    /// </summary>
    public class ClearableFieldsCollectionVO
    {
        /// <summary>
        ///  Método construtor da classe
        /// </summary>
        public ClearableFieldsCollectionVO()
        {

        }

        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Nome da coleção
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Tipo do campo editavel
        /// </summary>
        public virtual ClearableFielsType Type{get;set;}

        /// <summary>
        /// XmlObject do campo editável
        /// </summary>
        [XmlIgnore]
        public virtual ClearableFieldsConfigXml XmlObject { get; set; }

        /// <summary>
        /// Xml do campo editável
        /// </summary>
        public virtual string Xml
        {
            get
            {
                // Xml is not stored; it is rebuilt from XmlObject on each read. XmlObject is null
                // until Xml is assigned or it is set directly.
                return SerializeHelper.Serialize(XmlObject, false);
            }
            set
            {
                // Assigning Xml replaces the whole XmlObject and discards earlier in-memory
                // changes.
                XmlObject = (ClearableFieldsConfigXml)SerializeHelper.Deserialize(value, typeof(ClearableFieldsConfigXml));
            }
        }
    }

    /// <summary>
    /// Classe que representa o Xml da coleção de campos editáveis.
    /// </summary>
    [XmlRoot("clearableFields")]
    public class ClearableFieldsConfigXml
    {
        /// <summary>
        /// Coleção com os nomes dos campos que podem ser editáveis.
        /// </summary>
        [XmlElement("field")]
        public List<string> Fields { get; set; }

        /// <summary>
        ///  Método construtor da classe.
        /// </summary>
        public ClearableFieldsConfigXml()
        {
            // Each name is written as its own field element directly under the root, with no
            // wrapping list element.
            Fields = new List<string>();
        }
    }
}
