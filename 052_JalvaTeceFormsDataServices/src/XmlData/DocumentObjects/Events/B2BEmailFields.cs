/*
 * Maps one B2B element: the address is its text content, with Type and FileType as attributes; a
 * null id or FileType leaves that attribute out, and LineNumber and Line stay out of the XML.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class B2BEmailFields
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// The member is named id but serializes as the Type attribute, while its ValidateInfo tag
        /// is still id.
        /// </summary>
        [XmlAttribute("Type")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "id", UniqueId = "idB2B", Order = 1, CustomVerifyAction = "VerifyIdB2B", Optional = true)]
        public string id;

        [XmlText]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "b2b", UniqueId = "b2bEmail", Order = 2, CustomVerifyAction = "VerifyEmail")]
        public string Value;

        /// <summary>
        /// Order -1 is the lowest Order in this class, and this is the only entry here that sets
        /// MustHaveSeparator to false.
        /// </summary>
        [XmlAttribute("FileType")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "filetype", UniqueId = "b2bFileType", Order = -1, CustomVerifyAction = "VerifyIdB2BFileType", Optional = true, MustHaveSeparator = false)]
        public string FileType;
    }
}
