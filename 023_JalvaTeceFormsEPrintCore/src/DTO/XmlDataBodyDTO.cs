/*
 * Maps the body of a data group for XML serialization: an attribute name and a value that goes
 * into and out of XML as a CDATA section, while code works with the plain ValueStr string.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.DTO
{
    [ExcludeFromCodeCoverage]
    public class XmlDataBodyDTO
    {
        [XmlElement(ElementName = "attribute")]
        public string Attribute { get; set; }

        /// <summary>
        /// Each read wraps ValueStr in a new CDATA node so the serializer writes it as CDATA. On
        /// deserialization the node's text is copied back into ValueStr.
        /// </summary>
        [XmlElement("value")]
        public XmlCDataSection Value
        {
            get
            {
                var doc = new XmlDocument();
                return doc.CreateCDataSection(ValueStr);
            }
            set { ValueStr = value.Value; }
        }

        /// <summary>
        /// The serializer skips this field, so its text reaches XML only through Value.
        /// </summary>
        [XmlIgnore]
        public string ValueStr;
    }
}
