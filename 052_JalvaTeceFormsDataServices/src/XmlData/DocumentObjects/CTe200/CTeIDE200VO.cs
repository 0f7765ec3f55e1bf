/*
 * Serializable ide block: a flat set of string codes and texts plus two taker records. All values
 * are kept as text, so no parsing, validation or formatting happens in these classes; the caller
 * is responsible for the exact text written.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeIDE200VO : XmlDataBaseClass
	{
		/// <summary>
		/// toma03 and toma4 both start null and are independent. Only the ones a caller assigns are
		/// serialized, so assigning neither leaves both elements out.
		/// </summary>
		public CTeToma03200VO toma03;
		public CTeToma4200VO toma4;
		public string cUF = string.Empty;
		public string cCT = string.Empty;
		public string CFOP = string.Empty;
		public string natOp = string.Empty;
		public string forPag = string.Empty;
		public string mod = string.Empty;
		public string serie = string.Empty;
		public string nCT = string.Empty;
		/// <summary>
		/// A plain string rather than a date type, so whatever text the caller stores is written
		/// unchanged. dhCont below works the same way.
		/// </summary>
		public string dhEmi = string.Empty;
		public string tpImp = string.Empty;
		public string tpEmis = string.Empty;
		public string cDV = string.Empty;
		public string tpAmb = string.Empty;
		public string tpCTe = string.Empty;
		public string procEmi = string.Empty;
		public string verProc = string.Empty;
		public string refCTE = string.Empty;
		public string cMunEnv = string.Empty;
		public string xMunEnv = string.Empty;
		public string UFEnv = string.Empty;
		public string modal = string.Empty;
		public string tpServ = string.Empty;
		public string cMunIni = string.Empty;
		public string xMunIni = string.Empty;
		public string UFIni = string.Empty;
		public string cMunFim = string.Empty;
		public string xMunFim = string.Empty;
		public string UFFim = string.Empty;
		public string retira = string.Empty;
		public string xDetRetira = string.Empty;
		public string dhCont = string.Empty;
		/// <summary>
		/// xJust starts empty, so it is written as an empty element unless a caller fills it.
		/// </summary>
		public string xJust = string.Empty;
	}

	public class CTeToma03200VO : XmlDataBaseClass
	{
		public string toma = string.Empty;
	}

	/// <summary>
	/// Unlike CTeToma03200VO, this carries full party data and a shared CTeEndereco200VO address,
	/// which starts null.
	/// </summary>
	public class CTeToma4200VO : XmlDataBaseClass
	{
		public CTeEndereco200VO enderToma;
		public string toma = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string xFant = string.Empty;
		public string fone = string.Empty;
		public string email = string.Empty;
	}
}
