/*
 * Defines the procEventoNFe root element. It pairs the submitted evento with the returned
 * retEvento, which leads in turn to NFeRetEventoVO and its infEvento. Either child is omitted when
 * it is null.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    [Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName="procEventoNFe")]
	public class NfeProcEventoNFeVO
	{
		[System.Xml.Serialization.XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;

        [System.Xml.Serialization.XmlElement(ElementName = "evento")]
        public EventoNFe evento;

        [System.Xml.Serialization.XmlElement(ElementName = "retEvento")]
        public NFeRetEventoVO retEvento;
    }
}
