/*
 * NFe event with a versao attribute, infEvento, an optional dadosAdic and a tempoLimite element;
 * lacking XmlRoot, as a root it is named after the class.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class EventoNFe : AbstractEvento
    {
        /// <summary>
        /// Shares UniqueId versaoEvento with EventoMDFe but names VerifyVersaoEvento instead of
        /// VerifyVersaoEventoMDFe.
        /// </summary>
        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("infEvento")]
        public InfEvento infEvento;

        [XmlElement("dadosAdic")]
        public DadosAdicVO dadosAdic = null;

        [XmlElement("tempoLimite")]
        public string tempoLimite;
    }
}
