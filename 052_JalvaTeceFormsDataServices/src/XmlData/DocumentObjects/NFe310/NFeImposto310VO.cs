/*
 * Models the tax block of one NF-e 3.10 item as plain public fields, with NFeImposto310VO at the
 * root holding one reference per tax group. Each group class is either a container of alternative
 * sub-groups (ICMS, IPI, PIS, COFINS) or a flat set of string fields. Reference fields have no
 * initializer and start null, while string fields start empty, so a new tree has no groups until a
 * caller assigns them. Nothing here limits a container to a single filled alternative. Amounts,
 * rates and codes are all text, so any parsing or formatting happens outside these classes.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310
{
	/// <summary>
	/// Root of an item's taxes; NFeDet310VO creates one through its imposto initializer, but every
	/// group reference inside it is still null.
	/// </summary>
	public class NFeImposto310VO : XmlDataBaseClass
	{
		/// <summary>
		/// Stays null until the caller assigns an NFeICMS310VO with the relevant variant filled.
		/// </summary>
		public NFeICMS310VO ICMS;

		public NFeIPI310VO IPI;

		public NFeII310VO II;

		public NFeISSQN310VO ISSQN;

		public NFePis310VO PIS;

		public NFePISST310VO PISST;

		public NFeCofins310VO COFINS;

		public NFeCofinsST310VO COFINSST;

		/// <summary>
		/// Has no initializer like the other groups, so it is null unless assigned.
		/// </summary>
		public ICMSUFDest310VO ICMSUFDest;

		/// <summary>
		/// The only field of this class that starts non-null; it is an empty string until set, and
		/// no total is computed here.
		/// </summary>
		public string vTotTrib = string.Empty;
	}

	/// <summary>
	/// Holds seventeen ICMS variants: eleven with a CST field and six Simples Nacional ones with
	/// CSOSN; the class does not check how many are filled.
	/// </summary>
	public class NFeICMS310VO : XmlDataBaseClass
	{
		public NFeICMS00310VO ICMS00;

		public NFeICMS10310VO ICMS10;

		public NFeICMS20310VO ICMS20;

		public NFeICMS30310VO ICMS30;

		public NFeICMS40310VO ICMS40;

		public NFeICMS51310VO ICMS51;

		public NFeICMS60310VO ICMS60;

		public NFeICMS70310VO ICMS70;

		public NFeICMS90310VO ICMS90;

		public NFeICMSPart310VO ICMSPart;

		public NFeICMSST310VO ICMSST;

		public NFeICMSSN101310VO ICMSSN101;

		public NFeICMSSN102310VO ICMSSN102;

		public NFeICMSSN201310VO ICMSSN201;

		public NFeICMSSN202310VO ICMSSN202;

		public NFeICMSSN500310VO ICMSSN500;

		public NFeICMSSN900310VO ICMSSN900;
	}

	/// <summary>
	/// Fields for base mode, base, rate and amount, with no ST or relief fields.
	/// </summary>
	public class NFeICMS00310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string modBC = string.Empty;

		public string vBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMS = string.Empty;
	}

	/// <summary>
	/// Same first six fields as ICMS00, followed by a block of six ST fields from modBCST to
	/// vICMSST.
	/// </summary>
	public class NFeICMS10310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string modBC = string.Empty;

		public string vBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMS = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;
	}

	/// <summary>
	/// Adds pRedBC and the vICMSDeson/motDesICMS pair, which also appears in ICMS30, 40, 70 and 90.
	/// </summary>
	public class NFeICMS20310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string modBC = string.Empty;

		public string pRedBC = string.Empty;

		public string vBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMS = string.Empty;

		public string vICMSDeson = string.Empty;

		public string motDesICMS = string.Empty;
	}

	/// <summary>
	/// Carries only the ST block and the relief pair, with no own base, rate or amount fields.
	/// </summary>
	public class NFeICMS30310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;

		public string vICMSDeson = string.Empty;

		public string motDesICMS = string.Empty;
	}

	/// <summary>
	/// Origin, CST and the relief pair only; no base or amount fields.
	/// </summary>
	public class NFeICMS40310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string vICMSDeson = string.Empty;

		public string motDesICMS = string.Empty;
	}

	/// <summary>
	/// Keeps vICMSOp, pDif and vICMSDif next to vICMS as separate strings; nothing here derives one
	/// from another.
	/// </summary>
	public class NFeICMS51310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string modBC = string.Empty;

		public string pRedBC = string.Empty;

		public string vBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMSOp = string.Empty;

		public string pDif = string.Empty;

		public string vICMSDif = string.Empty;

		public string vICMS = string.Empty;
	}

	/// <summary>
	/// Holds the retained ST base and amount (Ret suffix) instead of the ST block used by ICMS10,
	/// 30 and 70.
	/// </summary>
	public class NFeICMS60310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string vBCSTRet = string.Empty;

		public string vICMSSTRet = string.Empty;
	}

	/// <summary>
	/// Combines ICMS20's fields with the ICMS10 ST block: reduced base, own ICMS, ST block and
	/// relief pair.
	/// </summary>
	public class NFeICMS70310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string modBC = string.Empty;

		public string pRedBC = string.Empty;

		public string vBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMS = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;

		public string vICMSDeson = string.Empty;

		public string motDesICMS = string.Empty;
	}

	/// <summary>
	/// Widest CST variant; its fields are ordered differently from ICMS70, with the relief pair
	/// right after CST and pRedBC after vBC, so watch the order when copying between the two.
	/// </summary>
	public class NFeICMS90310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string vICMSDeson = string.Empty;

		public string motDesICMS = string.Empty;

		public string modBC = string.Empty;

		public string vBC = string.Empty;

		public string pRedBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMS = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;
	}

	/// <summary>
	/// ICMS70's fields without the relief pair, plus pBCOp and UFST at the end.
	/// </summary>
	public class NFeICMSPart310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string modBC = string.Empty;

		public string vBC = string.Empty;

		public string pRedBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMS = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;

		public string pBCOp = string.Empty;

		public string UFST = string.Empty;
	}

	/// <summary>
	/// Pairs retained ST values (vBCSTRet, vICMSSTRet) with destination values (vBCSTDest,
	/// vICMSSTDest).
	/// </summary>
	public class NFeICMSST310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CST = string.Empty;

		public string vBCSTRet = string.Empty;

		public string vICMSSTRet = string.Empty;

		public string vBCSTDest = string.Empty;

		public string vICMSSTDest = string.Empty;
	}

	/// <summary>
	/// Simples Nacional variants use CSOSN instead of CST; this one adds the credit pair pCredSN
	/// and vCredICMSSN.
	/// </summary>
	public class NFeICMSSN101310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CSOSN = string.Empty;

		public string pCredSN = string.Empty;

		public string vCredICMSSN = string.Empty;
	}

	/// <summary>
	/// Smallest variant: origin and CSOSN only.
	/// </summary>
	public class NFeICMSSN102310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CSOSN = string.Empty;
	}

	/// <summary>
	/// The six-field ST block plus the Simples Nacional credit pair.
	/// </summary>
	public class NFeICMSSN201310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CSOSN = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;

		public string pCredSN = string.Empty;

		public string vCredICMSSN = string.Empty;
	}

	/// <summary>
	/// Same fields as ICMSSN201 without the credit pair.
	/// </summary>
	public class NFeICMSSN202310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CSOSN = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;
	}

	/// <summary>
	/// Simples Nacional counterpart of ICMS60, holding the retained ST base and amount.
	/// </summary>
	public class NFeICMSSN500310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CSOSN = string.Empty;

		public string vBCSTRet = string.Empty;

		public string vICMSSTRet = string.Empty;
	}

	/// <summary>
	/// Widest Simples Nacional variant: own base and amount, ST block and credit pair, but no
	/// relief pair.
	/// </summary>
	public class NFeICMSSN900310VO : XmlDataBaseClass
	{
		public string orig = string.Empty;

		public string CSOSN = string.Empty;

		public string modBC = string.Empty;

		public string vBC = string.Empty;

		public string pRedBC = string.Empty;

		public string pICMS = string.Empty;

		public string vICMS = string.Empty;

		public string modBCST = string.Empty;

		public string pMVAST = string.Empty;

		public string pRedBCST = string.Empty;

		public string vBCST = string.Empty;

		public string pICMSST = string.Empty;

		public string vICMSST = string.Empty;

		public string pCredSN = string.Empty;

		public string vCredICMSSN = string.Empty;
	}

	/// <summary>
	/// Holds two alternatives, IPITrib and IPINT, both null by default, next to string fields that
	/// sit outside either alternative.
	/// </summary>
	public class NFeIPI310VO : XmlDataBaseClass
	{
		public NFeIPITrib310VO IPITrib;

		public NFeIPINT310VO IPINT;

		public string clEnq = string.Empty;

		public string CNPJProd = string.Empty;

		public string cSelo = string.Empty;

		public string qSelo = string.Empty;

		public string cEnq = string.Empty;
	}

	/// <summary>
	/// Holds both a rate pair (vBC, pIPI) and a per-unit pair (qUnid, vUnid) in one class; the
	/// caller decides which pair to fill.
	/// </summary>
	public class NFeIPITrib310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public string vBC = string.Empty;

		public string pIPI = string.Empty;

		public string qUnid = string.Empty;

		public string vUnid = string.Empty;

		public string vIPI = string.Empty;
	}

	/// <summary>
	/// Only a CST, with no amount fields.
	/// </summary>
	public class NFeIPINT310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
	}

	/// <summary>
	/// Four string amounts with no CST and no nested groups.
	/// </summary>
	public class NFeII310VO : XmlDataBaseClass
	{
		public string vBC = string.Empty;

		public string vDespAdu = string.Empty;

		public string vII = string.Empty;

		public string vIOF = string.Empty;
	}

	/// <summary>
	/// Flat group with no alternatives; nine fields carry their own descriptions and the last seven
	/// hold codes and indicators as raw strings.
	/// </summary>
	public class NFeISSQN310VO : XmlDataBaseClass
	{
		/// <summary>
		/// Valor da BC do ISSQN
		/// </summary>
		public string vBC = string.Empty;

		/// <summary>
		///  Alíquota do ISSQN
		/// </summary>
		public string vAliq = string.Empty;

		/// <summary>
		/// Valor da ISSQN
		/// </summary>
		public string vISSQN = string.Empty;

		/// <summary>
		/// Código do município do fato gerador
		/// </summary>
		public string cMunFG = string.Empty;

		/// <summary>
		/// 1-Lista de serviços anexo LC 116/03 2-Lista de serviços anexo à LC
		/// 56/87 3-Lista de serviços anexo ao Decreto-Lei 406/68 Campo
		/// obrigatório se item do imposto for ISSQN
		/// </summary>
		public string cListServ = string.Empty;

		/// <summary>
		///  Dedução para redução da Base de Cálculo, valor a deduzir do
		///  valor do serviço:
		/// </summary>
		public string vDeducao = string.Empty;

		/// <summary>
		/// Outras Retenções
		/// </summary>
		public string vOutro = string.Empty;

		/// <summary>
		/// Desconto Incondicionado
		/// </summary>
		public string vDescIncond = string.Empty;

		/// <summary>
		/// Desconto Condicionado
		/// </summary>
		public string vDescCond = string.Empty;

		public string vISSRet = string.Empty;

		public string indISS = string.Empty;

		public string cServico = string.Empty;

		public string cMun = string.Empty;

		public string cPais = string.Empty;

		public string nProcesso = string.Empty;

		public string indIncentivo = string.Empty;
	}

	/// <summary>
	/// Four alternative PIS groups, all null by default; NFeCofins310VO has the same shape.
	/// </summary>
	public class NFePis310VO : XmlDataBaseClass
	{
		public NFePisAliq310VO PISAliq;

		public NFePisQtde310VO PISQtde;

		public NFePisNT310VO PISNT;

		public NFePisOutr310VO PISOutr;
	}

	/// <summary>
	/// Rate form with base, percentage and amount; the amount is stored as given, not derived.
	/// </summary>
	public class NFePisAliq310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public string vBC = string.Empty;

		public string pPIS = string.Empty;

		public string vPIS = string.Empty;
	}

	/// <summary>
	/// Quantity form, using qBCProd and vAliqProd in place of base and percentage.
	/// </summary>
	public class NFePisQtde310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public string qBCProd = string.Empty;

		public string vAliqProd = string.Empty;

		public string vPIS = string.Empty;
	}

	/// <summary>
	/// CST only.
	/// </summary>
	public class NFePisNT310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
	}

	/// <summary>
	/// Holds the fields of both the rate and the quantity forms, so either pair can be filled.
	/// </summary>
	public class NFePisOutr310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public string vBC = string.Empty;

		public string pPIS = string.Empty;

		public string qBCProd = string.Empty;

		public string vAliqProd = string.Empty;

		public string vPIS = string.Empty;
	}

	/// <summary>
	/// Unlike the PIS alternatives it has no CST, and it hangs directly off NFeImposto310VO rather
	/// than inside NFePis310VO.
	/// </summary>
	public class NFePISST310VO : XmlDataBaseClass
	{
		public string vBC = string.Empty;

		public string pPIS = string.Empty;

		public string qBCProd = string.Empty;

		public string vAliqProd = string.Empty;

		public string vPIS = string.Empty;
	}

	/// <summary>
	/// Mirrors NFePis310VO, with COFINS-named alternatives.
	/// </summary>
	public class NFeCofins310VO : XmlDataBaseClass
	{
		public NFeCofinsAliq310VO COFINSAliq;

		public NFeCofinsQtde310VO COFINSQtde;

		public NFeCofinsNT310VO COFINSNT;

		public NFeCofinsOutr310VO COFINSOutr;
	}

	/// <summary>
	/// Rate form for COFINS: base, percentage and amount.
	/// </summary>
	public class NFeCofinsAliq310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public string vBC = string.Empty;

		public string pCOFINS = string.Empty;

		public string vCOFINS = string.Empty;
	}

	/// <summary>
	/// Quantity form for COFINS.
	/// </summary>
	public class NFeCofinsQtde310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public string qBCProd = string.Empty;

		public string vAliqProd = string.Empty;

		public string vCOFINS = string.Empty;
	}

	/// <summary>
	/// CST only.
	/// </summary>
	public class NFeCofinsNT310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;
	}

	/// <summary>
	/// Holds both the rate and quantity fields, like NFePisOutr310VO.
	/// </summary>
	public class NFeCofinsOutr310VO : XmlDataBaseClass
	{
		public string CST = string.Empty;

		public string vBC = string.Empty;

		public string pCOFINS = string.Empty;

		public string qBCProd = string.Empty;

		public string vAliqProd = string.Empty;

		public string vCOFINS = string.Empty;
	}

	/// <summary>
	/// Like NFePISST310VO, it has no CST and sits directly on NFeImposto310VO.
	/// </summary>
	public class NFeCofinsST310VO : XmlDataBaseClass
	{
		public string vBC = string.Empty;

		public string pCOFINS = string.Empty;

		public string qBCProd = string.Empty;

		public string vAliqProd = string.Empty;

		public string vCOFINS = string.Empty;
	}

	/// <summary>
	/// Parâmetros da partilha da arrecadação do ICMS no caso do contribuinte que
	/// não é do Simples Nacional
	/// </summary>
	public class ICMSUFDest310VO : XmlDataBaseClass
	{
		/// <summary>
		/// All the rate fields that follow are text, so vICMSUFDest and vICMSUFRemet are not worked
		/// out from them here.
		/// </summary>
		public string vBCUFDest = string.Empty;

		public string pFCPUFDest = string.Empty;

		public string pICMSUFDest = string.Empty;

		public string pICMSInter = string.Empty;

		public string pICMSInterPart = string.Empty;

		/// <summary>
		/// Amount that goes with pFCPUFDest; stored as supplied.
		/// </summary>
		public string vFCPUFDest = string.Empty;

		/// <summary>
		/// Valor do ICMS de partilha para a UF do destinatário
		/// </summary>
		public string vICMSUFDest = string.Empty;

		///<summary>
		///Valor do ICMS de partilha para a UF do remetente
		///</summary>
		public string vICMSUFRemet = string.Empty;
	}
}
