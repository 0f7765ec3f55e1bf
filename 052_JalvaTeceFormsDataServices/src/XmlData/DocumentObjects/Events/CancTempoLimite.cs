/*
 * Holds the time-limit value for a cancellation, serialized as a tempoLimite element; the line
 * fields are excluded from XML.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class CancTempoLimite
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Uses the same UniqueId and VerifyCancTempoLimite action as the XML-ignored tempoLimite
        /// field on EventoMDFe, so both declare one check.
        /// </summary>
        [XmlElement("tempoLimite")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tempoLimite", UniqueId = "tempoLimite", Order = 1, CustomVerifyAction = "VerifyCancTempoLimite")]
        public string tempoLimite;
    }
}
