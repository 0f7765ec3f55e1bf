/*
 * Holds the quantity, unit and vIBS and vCBS amounts for a loss-or-theft stock-control group. It
 * is a standalone class with no base type and no Kind, written in XmlElement Order 1 to 4, and the
 * ValidateInfo Order values match that sequence.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class DetEventoNFeLossOrTheftEventBySuppliergControleEstoque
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
		/// Validated only through the VerifyDecimal11Inteiras0_4Decimal action named in the
		/// metadata. The value stays a string, so no numeric conversion happens in this class.
		/// </summary>
		[System.Xml.Serialization.XmlElement("qPerecimento", Order = 1)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "qPerecimento", CustomVerifyAction = "VerifyDecimal11Inteiras0_4Decimal", UniqueId = "qPerecimento", Optional = false, Order = 1)]
		public string qPerecimento;

		/// <summary>
		/// The unit is plain string metadata of 1 to 6 characters.
		/// </summary>
		[System.Xml.Serialization.XmlElement("uPerecimento", Order = 2)]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 6, TagName = "uPerecimento", UniqueId = "uPerecimento", Order = 2)]
		public string uPerecimento;

		/// <summary>
		/// vIBS and vCBS share the VerifyDecimal13Inteiras2Decimal action. Both are marked
		/// non-optional.
		/// </summary>
		[System.Xml.Serialization.XmlElement("vIBS", Order = 3)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "vIBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vIBS", Optional = false, Order = 3)]
		public string vIBS;

		[System.Xml.Serialization.XmlElement("vCBS", Order = 4)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "vCBS", CustomVerifyAction = "VerifyDecimal13Inteiras2Decimal", UniqueId = "vCBS", Optional = false, Order = 4)]
		public string vCBS;
	}
}
