/*
 * Holds the quantity and unit of an item that was not supplied. Each gItemNaoFornecido entry nests
 * one of these as its gControleEstoque element, written as qNaoFornecida then uNaoFornecida.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class DetEventoNFeNoSupplyWithAdvancePaymentgControleEstoque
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
		/// The quantity stays a string. Its metadata names VerifyDecimal11Inteiras0_4Decimal, the
		/// same action as qPerecimento.
		/// </summary>
		[System.Xml.Serialization.XmlElement("qNaoFornecida", Order = 1)]
		[ValidateInfo(DataType = typeof(CustomVerify), TagName = "qNaoFornecida", CustomVerifyAction = "VerifyDecimal11Inteiras0_4Decimal", UniqueId = "qNaoFornecida", Optional = false, Order = 1)]
		public string qNaoFornecida;

		/// <summary>
		/// Plain string metadata limits the unit to 1 to 6 characters.
		/// </summary>
		[System.Xml.Serialization.XmlElement("uNaoFornecida", Order = 2)]
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 6, TagName = "uNaoFornecida", UniqueId = "uNaoFornecida", Order = 2)]
		public string uNaoFornecida;
	}
}
