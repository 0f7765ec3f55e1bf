/*
 * Serializable record for the dest element: identity and contact strings plus two nested address
 * objects. The address references start null and are omitted until set, while each string is
 * written even when empty.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeDest200VO : XmlDataBaseClass
	{
		public CTeEndereco200VO enderDest;
		public CTeEndReEnt200VO locEnt;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string fone = string.Empty;
		public string ISUF = string.Empty;
		public string email = string.Empty;
	}
}
