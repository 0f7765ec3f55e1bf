/*
 * Declares the detail of an NF-e event that updates an estimated delivery date, derived from
 * DetEvento. It writes the versao attribute, then descEvento, cOrgaoAutor, tpAutor, verAplic and
 * dPrevEntrega. XmlElement Order runs from 1 to 5, while the ValidateInfo Order runs from 2 to 6.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class DetEventoNFeUpdateEstimatedDeliveryDate : DetEvento
	{		
		/// <summary>
		/// Overrides Kind with "NFeUpdateEstimatedDeliveryDate". XmlIgnore keeps it out of the XML.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override string Kind { get { return "NFeUpdateEstimatedDeliveryDate"; } }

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
		/// Checked through the VerifyDescEventoReform action rather than fixed length bounds.
		/// </summary>
		[System.Xml.Serialization.XmlElement("descEvento", Order = 1)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
		public string descEvento;

		/// <summary>
		/// The metadata requires exactly two characters and names VerifycOrgao.
		/// </summary>
		[System.Xml.Serialization.XmlElement("cOrgaoAutor", Order = 2)]
		[ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
		public string cOrgaoAutor;

		[System.Xml.Serialization.XmlElement("tpAutor", Order = 3)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
		public string tpAutor;

		[System.Xml.Serialization.XmlElement("verAplic", Order = 4)]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
		public string verAplic;

		/// <summary>
		/// The only event-specific field here. It is marked non-optional, and its date format is
		/// left to the VerifyDate action.
		/// </summary>
		[System.Xml.Serialization.XmlElement("dPrevEntrega", Order = 5)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "dPrevEntrega", CustomVerifyAction = "VerifyDate", UniqueId = "dPrevEntrega", Optional = false, Order = 6)]
		public string dPrevEntrega;
	}
}
