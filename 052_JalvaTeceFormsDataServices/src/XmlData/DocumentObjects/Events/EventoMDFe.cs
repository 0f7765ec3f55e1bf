/*
 * MDFe event, named eventoMDFe when it is the document root, with a versao attribute, infEvento
 * and an optional dadosAdic; it inherits the ignored line fields.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    [XmlRootAttribute("eventoMDFe")]
    public class EventoMDFe : AbstractEvento
    {
        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
        public string versao;

        [XmlElement("infEvento")]
        public InfEvento infEvento;

        [XmlElement("dadosAdic")] 
        public DadosAdicVO dadosAdic = null;

        /// <summary>
        /// Skipped by the serializer, unlike EventoNFe.tempoLimite, which is a real element; its
        /// ValidateInfo matches the one on CancTempoLimite.
        /// </summary>
        [XmlIgnore] [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tempoLimite", UniqueId = "tempoLimite", Order = 1, CustomVerifyAction = "VerifyCancTempoLimite")]
        public string tempoLimite;
    }
}
