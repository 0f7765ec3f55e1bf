/*
 * Wraps an NFeInfEventoVO as the infEvento element under a versao attribute. An empty versao still
 * writes the attribute.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    [Serializable]
	public class NFeRetEventoVO
	{
		[System.Xml.Serialization.XmlAttribute(AttributeName = "versao")]
		public string versao = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "infEvento")]
		public NFeInfEventoVO infEvento;
	}
}
