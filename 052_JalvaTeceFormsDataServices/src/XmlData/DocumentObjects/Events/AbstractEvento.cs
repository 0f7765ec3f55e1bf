/*
 * Base type for the NFe and MDFe event classes; the two XmlInclude attributes let an XmlSerializer
 * built for this type read and write either subclass.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    [XmlInclude(typeof(EventoNFe))]
    [XmlInclude(typeof(EventoMDFe))]
    public class AbstractEvento
    { 
        /// <summary>
        /// XmlIgnore keeps both line fields out of the serialized XML, so they exist only as
        /// ValidateInfo-annotated members.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
    }
}
