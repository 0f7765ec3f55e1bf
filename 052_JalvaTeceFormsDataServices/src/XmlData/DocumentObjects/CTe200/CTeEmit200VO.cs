/*
 * Serializable emit element with its own address class, CTeEnderEmit200VO, rather than the shared
 * CTeEndereco200VO. enderEmit starts null and is omitted until assigned; each string field starts
 * empty and is written as an empty element.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeEmit200VO : XmlDataBaseClass
	{
		public CTeEnderEmit200VO enderEmit;
		public string CNPJ = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string xFant = string.Empty;
	}

	public class CTeEnderEmit200VO : XmlDataBaseClass
	{
		public string xLgr = string.Empty;
		public string nro = string.Empty;
		public string xCpl = string.Empty;
		public string xBairro = string.Empty;
		public string cMun = string.Empty;
		public string xMun = string.Empty;
		public string CEP = string.Empty;
		public string UF = string.Empty;
		public string fone = string.Empty;
		/// <summary>
		/// endereco and enderecoLogradouro are plain fields serialized like the rest; nothing in
		/// this class builds them from xLgr or nro.
		/// </summary>
		public string endereco = string.Empty;
		public string enderecoLogradouro = string.Empty;
	}
}
