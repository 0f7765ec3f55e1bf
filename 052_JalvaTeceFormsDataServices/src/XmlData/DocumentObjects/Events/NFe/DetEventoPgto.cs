/*
 * Holds the gPgto payment group of the payment-linking event. It writes the idTransacao attribute,
 * then tpMeioPgto, CNPJReceb and CNPJBasePSP in XmlElement Order 0 to 2, while the ValidateInfo
 * Order for these fields runs from 2 to 4.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class DetEventoPgto
	{		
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

		/// <summary>
		/// Written as an attribute of gPgto rather than as an element. The metadata sets 2 to 35
		/// characters.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute(AttributeName = "idTransacao" )]
		[ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 35, TagName = "idTransacao", Order = 1)]
		public string idTransacao;

		/// <summary>
		/// Each of the three elements names its own verify action. CNPJReceb and CNPJBasePSP use
		/// separate actions for the full and base CNPJ forms.
		/// </summary>
		[System.Xml.Serialization.XmlElement("tpMeioPgto", Order = 0)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpMeioPgto", CustomVerifyAction = "VerifyTpMeioPgto", UniqueId = "tpMeioPgto", Order = 2)]
		public string tpMeioPgto;

		[System.Xml.Serialization.XmlElement("CNPJReceb", Order = 1)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "CNPJReceb", CustomVerifyAction = "VerifyTCnpjRTC", UniqueId = "CNPJReceb", Order = 3)]
		public string CNPJReceb;

		[System.Xml.Serialization.XmlElement("CNPJBasePSP", Order = 2)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "CNPJBasePSP", CustomVerifyAction = "VerifyTCnpjBaseRTC", UniqueId = "CNPJBasePSP", Order = 4)]
		public string CNPJBasePSP;
	}
}
