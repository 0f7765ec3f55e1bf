using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Define Main VO for XML deserialization of fields defined on DataBase
    /// <sourcefile>Core/Business/Model/VO/CteConnectionConfigXmlVO.cs</sourcefile>
    /// </summary>
    [XmlRoot(ElementName = "CTeConnectionConfig")]
    public class CteConnectionConfigXmlVO
    {
        #region Constructor
        /// <summary>
        /// Public Constructor
        /// </summary>
        public CteConnectionConfigXmlVO()
        {
            // A new config always has a Fields node, so XML without "fields" still gives a
            // non-null Fields.
            Fields = new FieldsCTeConfigXml();
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Get, Set Fields of XML
        /// </summary>
        [XmlElement(ElementName = "fields")]
        public FieldsCTeConfigXml Fields{get; set; }
        #endregion

    }
}
