/*
 * Maps the head of a data group as four XML elements: printer name, document user, document title
 * and content type.
 */
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.DTO
{
    [ExcludeFromCodeCoverage]
    public class XmlDataHeadDTO
    {
        [XmlElement(ElementName = "PrinterName")]
        public string PrinterName { get; set; }

        [XmlElement(ElementName = "DocumentUser")]
        public string DocumentUser { get; set; }

        [XmlElement(ElementName = "DocumentTitle")]
        public string DocumentTitle { get; set; }

        [XmlElement(ElementName = "ContentType")]
        public string ContentType { get; set; }

    }
}
