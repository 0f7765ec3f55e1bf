/*
 * Maps one Groups element. filename, pjlHeaderData and pjlFooterData are XML attributes, and the
 * XMLHead and XMLBody children are created eagerly so they are not null before deserialization
 * fills them.
 */
using System.Xml.Serialization;

using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.DTO
{
    [ExcludeFromCodeCoverage]
    public class XmlDataGroupDTO
    {
        [XmlAttribute(AttributeName = "filename")]
        public string FileName { get; set; }

        [XmlAttribute(AttributeName = "pjlHeaderData")]
        public string PjlHeaderData { get; set; }

        [XmlAttribute(AttributeName = "pjlFooterData")]
        public string PjlFooterData { get; set; }

        [XmlElement(ElementName = "XMLHead")]
        public XmlDataHeadDTO XmlHead = new XmlDataHeadDTO();

        [XmlElement(ElementName = "XMLBody")]
        public XmlDataBodyDTO XmlBody = new XmlDataBodyDTO();
    }
}
