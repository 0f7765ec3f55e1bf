/*
 * Holds one B2B directory entry: the directory string is serialized as a directory element, while
 * the two line fields are skipped by the serializer and carry only ValidateInfo metadata.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class B2BDirectory
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Its ValidateInfo has Order 1, after Line's 0, and names VerifyDirectoryB2B as the custom
        /// check.
        /// </summary>
        [XmlElement("directory")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "directory", UniqueId = "directoryB2B", Order = 1, CustomVerifyAction = "VerifyDirectoryB2B")]
        public string directory;
    }
}
