/*
 * Describes one conversion or validation error: its line, group, tag and text. Only those five
 * values are written when serialized as an Error element. The exception details, document
 * identifier and document number stay in memory only. Every constructor with arguments goes
 * through the six-argument string overload, which also stamps the number of the document being
 * converted at that moment.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.New.Core.Business.DTO.Error
{
    [XmlRoot("Error")]
    public class ErrorDTO : IErrorDTO
    {
        public ErrorDTO() { }

        /// <summary>
        /// Delegates with an empty exception text.
        /// </summary>
        public ErrorDTO(int numberLine, string idGroup, string groupName, string tag, string description)
            : this(numberLine, idGroup, groupName, tag, description, string.Empty) { }

        /// <summary>
        /// Runs the main constructor with an empty exception text first, then keeps the exception
        /// object beside it.
        /// </summary>
        public ErrorDTO(int numberLine, string idGroup, string groupName, string tag, string description, Exception excp)
            : this(numberLine, idGroup, groupName, tag, description, String.Empty)
        {
            Except = excp;
        }

        /// <summary>
        /// DocumentNumber is read from the static
        /// AbstractTransformToXmlEngine.CurrentDocumentNumber at construction, so the error takes
        /// the number current when it is created. The parameterless constructor leaves it null.
        /// </summary>
        public ErrorDTO(int numberLine, string idGroup, string groupName, string tag, string description, string exc)
        {
            NumberLine = numberLine;
            // A null group id becomes an empty string, so the GroupId element is always written
            // with a value.
            IdGroup = string.IsNullOrEmpty(idGroup) ? string.Empty : idGroup;

            GroupName = groupName;
            Tag = tag;
            Description = description;
            Exc = exc;
            DocumentNumber = AbstractTransformToXmlEngine.CurrentDocumentNumber;
        }

        [XmlElement("LineNumber")]
        public int NumberLine { get; set; }

        [XmlElement("GroupId")]
        public string IdGroup { get; set; }

        [XmlElement("GroupName")]
        public string GroupName { get; set; }

        [XmlElement("TagName")]
        public string Tag { get; set; }

        [XmlElement("ErrorDescription")]
        public string Description { get; set; }

        /// <summary>
        /// The XmlIgnore members below are kept in memory but never written to XML.
        /// </summary>
        [XmlIgnore]
        public string Exc { get; set; }

        [XmlIgnore]
        public Exception Except { get; set; }

        [XmlIgnore]
        public string DocumentIdentifier { get; set; }

        [XmlIgnore]
        public string DocumentNumber { get; set; }
    }
}
