/*
 * Header record for an event, annotated for ValidateInfo: versao is written as an XML attribute,
 * while tpOperacao, Line and LineNumber are skipped by the serializer.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class CabecalhoEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoCabecalhoEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        /// <summary>
        /// Defaults to EVENTO, six characters, which fits exactly inside the MinLenght 6 and
        /// MaxLenght 6 bounds; XmlIgnore keeps it out of the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 6, MaxLenght = 6, TagName = "tpOperacao", UniqueId = "tpOperacao", Order = 2)]
        public string tpOperacao = "EVENTO";

    }
}
