/*
 * Declares the detail of an NF-e event for items not supplied after advance payment, derived from
 * DetEvento. After the versao attribute it writes descEvento, cOrgaoAutor, tpAutor and verAplic.
 * It then repeats one gItemNaoFornecido element per entry in an untyped ArrayList, and each entry
 * carries its own tax amounts and stock-control group.
 */
using System;
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class DetEventoNFeNoSupplyWithAdvancePayment : DetEvento
	{		
		/// <summary>
		/// Overrides Kind with "NFeNoSupplyWithAdvancePayment". XmlIgnore keeps it out of the XML.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override string Kind { get { return "NFeNoSupplyWithAdvancePayment"; } }

		#region Non-Class Members

		[System.Xml.Serialization.XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7,TagName = "LineNumber", Optional = true)]
		public string LineNumber;
		#endregion
		
		#region Non Tags

		[System.Xml.Serialization.XmlIgnore]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7,TagName = "Line", Order= 0, Optional = true)]
		public string Line;

		#endregion 

		[System.Xml.Serialization.XmlAttribute("versao")]
		[ValidateInfo(DataType = typeof(CustomVerify), MinLenght =1, MaxLenght=4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
		public string versao;

		/// <summary>
		/// Uses the VerifyDescEventoReform action, as the estimated-delivery event does, rather
		/// than the VerifyDescEvento action used by the MDF-e details.
		/// </summary>
		[System.Xml.Serialization.XmlElement("descEvento", Order = 2)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order= 2, CustomVerifyAction = "VerifyDescEventoReform")]
		public string descEvento;

		[System.Xml.Serialization.XmlElement("cOrgaoAutor", Order = 3)]
		[ValidateInfo(DataType = typeof(CustomVerify), MinLenght=2, MaxLenght= 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
		public string cOrgaoAutor;

		[System.Xml.Serialization.XmlElement("tpAutor", Order = 4)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
		public string tpAutor;

		[System.Xml.Serialization.XmlElement("verAplic", Order = 5)]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
		public string verAplic;

		/// <summary>
		/// With no XmlArray attribute, the entries are written as sibling gItemNaoFornecido
		/// elements with no wrapper element. When the list is null, none are written. Type tells
		/// XmlSerializer to expect DetEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido objects
		/// in the list.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "gItemNaoFornecido", Type = typeof(DetEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido), Order = 6)]
		public ArrayList gItemNaoFornecido;
	}
}
