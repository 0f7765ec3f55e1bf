/*
 * Serializable original-document record holding three optional nested note references, party
 * strings and a list of earlier document ids. The three references start null and are omitted
 * until assigned.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300
{
	public class CTeOriginalDocument300VO : XmlDataBaseClass
	{
		public CTeInfNF300VO infNF;
		public CTeInfNFe300VO infNFe;
		public CTeInfOutros300VO infOutros;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string UF = string.Empty;
		public string xNome = string.Empty;
		/// <summary>
		/// No XmlElement is applied, so the list is written inside an idDocAnt wrapper rather than
		/// as repeated bare elements.
		/// </summary>
		public ArrayList idDocAnt = new ArrayList();
	}
}
