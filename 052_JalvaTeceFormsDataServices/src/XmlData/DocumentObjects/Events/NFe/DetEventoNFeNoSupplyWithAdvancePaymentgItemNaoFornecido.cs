/*
 * Describes one item not supplied in the advance-payment event. It is written with an nItem
 * attribute, then vIBS, vCBS and a nested gControleEstoque group. The parent's ArrayList holds
 * these objects, and each one owns its own stock-control instance.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class DetEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido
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
		/// Stored as a string even though the metadata declares DataType int. The bounds are 1 to 3
		/// characters and a value from 1 to 999, so "0" or "1000" fall outside them.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("nItem")]
		[ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 3, TagName = "nItem", Order = 1, Optional = false, MinValue=1, MaxValue=999)]
		public string nItem;

		/// <summary>
		/// vIBS and vCBS use the VerifyDecimal13Inteiras2Decimal action and are not optional.
		/// </summary>
		[System.Xml.Serialization.XmlElement("vIBS", Order = 2)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "vIBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vIBS", Optional = false, Order = 2)]
		public string vIBS;

		[System.Xml.Serialization.XmlElement("vCBS", Order = 3)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCBS", Optional = false, Order = 3)]
		public string vCBS;

		/// <summary>
		/// Created when the item is constructed, so a gControleEstoque element is written unless it
		/// is replaced with null.
		/// </summary>
		[System.Xml.Serialization.XmlElement("gControleEstoque", Order =4)]
		public DetEventoNFeNoSupplyWithAdvancePaymentgControleEstoque gControleEstoque = new DetEventoNFeNoSupplyWithAdvancePaymentgControleEstoque();
	}
}
