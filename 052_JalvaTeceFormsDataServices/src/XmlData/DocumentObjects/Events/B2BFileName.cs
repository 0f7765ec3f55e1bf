/*
 * Holds the B2B file name, serialized as a fileName element; DadosAdicVO reads this fileName to
 * fill its own B2BFileName element, and the line fields are excluded from XML.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class B2BFileName
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlElement("fileName")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "fileName", UniqueId = "fileNameB2B", Order = 1)]
        public string fileName;
    }
}
