/*
 * Describes a matrix form layout as read by XmlSerializer: global start and end commands, a page
 * line count and a list of registers. Each register has a position, optional surrounding commands,
 * a character limit, an alignment, a multiline flag and a repeat count. RegisterVO sorts by row,
 * then by column.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix.Model
{
    [ExcludeFromCodeCoverage]
    public class MatrixVO
    {
        public MatrixVO()
        {
            // Because the list is created here, a document without a Registers element still
            // yields an empty, non-null list.
            Registers = new List<RegisterVO>();
        }

        [XmlElement("StartCmdGlobal", Type = typeof(string))]
        public string StartCmdGlobal { get; set; }

        [XmlElement("EndCmdGlobal", Type = typeof(string))]
        public string EndCmdGlobal { get; set; }

        [XmlElement("LineNumber", Type = typeof(Int32))]
        public int LineNumber { get; set; }

        [XmlArray(ElementName = "Registers")]
        [XmlArrayItem(ElementName = "Register", Type = typeof(RegisterVO))]
        public List<RegisterVO> Registers { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class RegisterVO : IComparable<RegisterVO>
    {
        [XmlElement("Atribute", Type = typeof(string))]
        public string Atribute { get; set; }

        [XmlElement("XPosition", Type = typeof(Int32))]
        public int XPosition { get; set; }

        [XmlElement("YPosition", Type = typeof(Int32))]
        public int YPosition { get; set; }

        [XmlElement("StartCmd", Type = typeof(string))]
        public string StartCmd { get; set; }

        [XmlElement("EndCmd", Type = typeof(string))]
        public string EndCmd { get; set; }

        [XmlElement("CharLimit", Type = typeof(Int32))]
        public int CharLimit { get; set; }

        [XmlElement("Align", Type = typeof(Int32))]
        public int Align { get; set; }

        [XmlElement("IsMultiline", Type = typeof(Int32))]
        public int IsMultiline { get; set; }

        [XmlElement("RepeatOccurs", Type = typeof(Int32))]
        public int RepeatOccurs { get; set; }

        /// <summary>
        /// Orders by YPosition, then by XPosition within the same row, so sorting a register list
        /// gives top-to-bottom, left-to-right order. A null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(RegisterVO other)
        {
            return YPosition == other.YPosition ?
                XPosition.CompareTo(other.XPosition) : YPosition.CompareTo(other.YPosition);
        }
    }
}
