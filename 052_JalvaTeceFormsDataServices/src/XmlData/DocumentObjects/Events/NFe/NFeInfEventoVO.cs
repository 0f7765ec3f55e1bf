/*
 * Holds the infEvento part of an NF-e event response, a flat list of string fields with no
 * validation metadata. Every field starts as an empty string rather than null, so XmlSerializer
 * writes an empty element for any field left unset, and fields missing from parsed XML read back
 * as empty.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    [Serializable]
	public class NFeInfEventoVO
	{
		/// <summary>
		/// Id is serialized as an attribute. The other fields become child elements in declaration
		/// order.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute(AttributeName = "Id")]
		public string Id = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "tpAmb")]
		public string tpAmb = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "verAplic")]
		public string verAplic = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "cOrgao")]
		public string cOrgao = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "cStat")]
		public string cStat = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "xMotivo")]
		public string xMotivo = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "chNFe")]
		public string chNFe = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "tpEvento")]
		public string tpEvento = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "xEvento")]
		public string xEvento = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "nSeqEvento")]
		public string nSeqEvento = string.Empty;

		/// <summary>
		/// CNPJDest and CPFDest both default to empty, so both elements are written unless their
		/// values are changed.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "CNPJDest")]
		public string CNPJDest = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "CPFDest")]
		public string CPFDest = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "emailDest")]
		public string emailDest = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "dhRegEvento")]
		public string dhRegEvento = string.Empty;

		[System.Xml.Serialization.XmlElement(ElementName = "nProt")]
		public string nProt = string.Empty;

	}
}
