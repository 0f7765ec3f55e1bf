/*
 * Serializable receb record: identity and contact strings plus a shared address reference that is
 * omitted until set.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeReceb200VO : XmlDataBaseClass
	{
		public CTeEndereco200VO enderReceb;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string fone = string.Empty;
		public string email = string.Empty;
	}
}
