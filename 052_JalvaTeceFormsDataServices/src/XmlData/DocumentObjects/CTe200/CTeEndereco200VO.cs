/*
 * Shared address shape, used in the shown code by the dest, exped, receb, rem and toma4 records.
 * It has no logic: each field is a string written as an element, empty when unset.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeEndereco200VO : XmlDataBaseClass
	{
		public string xLgr = string.Empty;
		public string nro = string.Empty;
		public string xCpl = string.Empty;
		public string xBairro = string.Empty;
		public string cMun = string.Empty;
		public string xMun = string.Empty;
		public string CEP = string.Empty;
		public string UF = string.Empty;
		public string cPais = string.Empty;
		public string xPais = string.Empty;
		public string endereco = string.Empty;
		public string enderecoLogradouro = string.Empty;
	}
}
