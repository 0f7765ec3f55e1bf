/*
 * Holds one CPF or CNPJ entry for an autXML element. The raw value is stored in CpfCnpj, and the
 * cpf and cnpj properties expose it so that only the element matching its length is serialized.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
	[Serializable]
	public class AutXml
	{	
		[System.Xml.Serialization.XmlIgnore]
		[ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 11, MaxLenght = 14, TagName = "CPF/CNPJ", UniqueId = "CPF/CNPJ", Order = 6, CustomVerifyAction = "VerifyCPFCNPJ")]
		public string CpfCnpj;

		[System.Xml.Serialization.XmlElement("CPF")]
		public string cpf
		{
			// Returns null for empty values or values longer than 11 characters, otherwise pads to
			// 11. The cnpj getter below covers longer values by padding to 14, so 12345678000190
			// is written only as CNPJ.
			get { return (string.IsNullOrEmpty(CpfCnpj)) ? null : (CpfCnpj.Length > 11) ? null : CpfCnpj.PadLeft(11, '0'); }
			// Empty input is ignored, so when deserializing, an absent element leaves CpfCnpj
			// unchanged.
			set { if (!string.IsNullOrEmpty(value)) CpfCnpj = value; }
		}

		[System.Xml.Serialization.XmlElement("CNPJ")]
		public string cnpj
		{
			get { return (string.IsNullOrEmpty(CpfCnpj)) ? null : (CpfCnpj.Length <= 11) ? null : CpfCnpj.PadLeft(14, '0'); }
			set { if (!string.IsNullOrEmpty(value)) CpfCnpj = value; }
		}
	}
}
