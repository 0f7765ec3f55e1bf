/*
 * Builds one validation chain per NFe400 tax-detail record type (ISSQN, PIS, COFINS, their ST
 * variants, ICMSUFDest and IS) and registers each with ChainSingleton.Instance, keyed by the
 * command's Type. A chain is a nest of IVerifyChain links: each field checker takes the next link
 * as its first argument, a null next ends the nest, and a RecordNumberChain wraps the whole.
 * Within one method, every link repeats the same record code string and group tag, then gives a
 * field name, a flag and the limits its checker type needs. Because constructors nest, the field
 * written first in the source holds the null terminator, and the field written last sits directly
 * under RecordNumberChain.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
	public static partial class NFe400ChainSingleton
	{
		/// <summary>
		/// Builds the longest chain here, sixteen field links for record code 3197 under the
		/// "&lt;ISSQN&gt;" tag, mixing enum, character, regex, integer and decimal checkers.
		/// </summary>
		private static void RegisterNFeDetImpostoIssqnCommand()
		{
			// Read from the inside out: indIncentivo is the innermost EnumChain and vBC is the
			// link just under RecordNumberChain. cMun and cMunFG get Length7 for both length
			// arguments. nProcesso and cServico take Length1 with Length30 or Length20. cPais is
			// matched against a ChainsConstants pattern with its own message rather than by
			// length. The five adjustment values from vDeducao to vISSRet each take Length15 and
			// Length2.
			IVerifyChain c = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericIntegerWithZeroChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new EnumChain(new CharactersChain(new NumericIntegerWithZeroChain(new RegexPatternChain(new CharactersChain(new EnumChain(null, "3197", "<ISSQN>", "indIncentivo", false, ChainsConstants.EnumIndIncentivoNFe400), "3197", "<ISSQN>", "nProcesso", true, ChainsConstants.Length1, ChainsConstants.Length30), "3197", "<ISSQN>", "cPais", true, ChainsConstants.cPaisPattern, ChainsConstants.cPaisMsg), "3197", "<ISSQN>", "cMun", true, ChainsConstants.Length7, ChainsConstants.Length7), "3197", "<ISSQN>", "cServico", true, ChainsConstants.Length1, ChainsConstants.Length20), "3197", "<ISSQN>", "indISS", false, ChainsConstants.EnumIndISSNFe400), "3197", "<ISSQN>", "vISSRet", true, ChainsConstants.Length15, ChainsConstants.Length2), "3197", "<ISSQN>", "vDescCond", true, ChainsConstants.Length15, ChainsConstants.Length2), "3197", "<ISSQN>", "vDescIncond", true, ChainsConstants.Length15, ChainsConstants.Length2), "3197", "<ISSQN>", "vOutro", true, ChainsConstants.Length15, ChainsConstants.Length2), "3197", "<ISSQN>", "vDeducao", true, ChainsConstants.Length15, ChainsConstants.Length2), "3197", "<ISSQN>", "cListServ", false, ChainsConstants.EnumCListServ310), "3197", "<ISSQN>", "cMunFG", false, ChainsConstants.Length7, ChainsConstants.Length7), "3197", "<ISSQN>", "vISSQN", false, ChainsConstants.Length15, ChainsConstants.Length2), "3197", "<ISSQN>", "vAliq", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3197", "<ISSQN>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2));
			// The command's Type is the key, so the chain built above is the one registered for
			// NFeDetImpostoIssqnCommand.
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoIssqnCommand), c);
		}

		/// <summary>
		/// PIS by percentage, record 3200: CST is the outer link, checked against EnumCstPisAliq,
		/// followed by vBC, pPIS and finally vPIS.
		/// </summary>
		private static void RegisterNFeDetImpostoPisPisAliqCommand()
		{
			// The rate field pPIS passes Length7, Length4, true, Length3, Length2, whereas the
			// value fields vBC and vPIS pass only Length15 and Length2. Every Length7/Length4
			// field in this file follows that same five-argument form.
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3200", "<PISAliq>", "vPIS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3200", "<PISAliq>", "pPIS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3200", "<PISAliq>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2), "3200", "<PISAliq>", "CST", false, ChainsConstants.EnumCstPisAliq));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoPisPisAliqCommand), c);
		}

		/// <summary>
		/// PIS by quantity, record 3210: this chain swaps vBC and pPIS for qBCProd and vAliqProd
		/// but keeps the CST enum link outermost.
		/// </summary>
		private static void RegisterNFeDetImpostoPisPisQtdeCommand()
		{
			// qBCProd takes Length16, Length4, true, Length12, and vAliqProd takes Length15,
			// Length4, true, Length11. vPIS stays at Length15 and Length2.
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3210", "<PISQtde>", "vPIS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3210", "<PISQtde>", "vAliqProd", false, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11), "3210", "<PISQtde>", "qBCProd", false, ChainsConstants.Length16, ChainsConstants.Length4, true, ChainsConstants.Length12), "3210", "<PISQtde>", "CST", false, ChainsConstants.EnumCstPisQtde));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoPisPisQtdeCommand), c);
		}

		/// <summary>
		/// Builds the shortest chain: a single EnumChain on CST, with a null next, checked against
		/// EnumCstPisNt310 for record 3220.
		/// </summary>
		private static void RegisterNFeDetImpostoPisPisNtCommand()
		{
			IVerifyChain c = new RecordNumberChain(new EnumChain(null, "3220", "<PISNT>", "CST", false, ChainsConstants.EnumCstPisNt310));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoPisPisNtCommand), c);
		}

		/// <summary>
		/// Record 3230 has the same link layout as the percentage chain for 3200, but CST is
		/// checked against EnumCstPisOutr.
		/// </summary>
		private static void RegisterNFeDetImpostoPisPisOutrACommand()
		{
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3230", "<PISOutr>", "vPIS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3230", "<PISOutr>", "pPIS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3230", "<PISOutr>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2), "3230", "<PISOutr>", "CST", false, ChainsConstants.EnumCstPisOutr));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoPisPisOutrACommand), c);
		}

		/// <summary>
		/// Record 3231 shares the "&lt;PISOutr&gt;" tag and CST enum with 3230 but uses the
		/// quantity fields. On the shared fields CST and vPIS, the two methods differ only in the
		/// record code string.
		/// </summary>
		private static void RegisterNFeDetImpostoPisPisOutrBCommand()
		{
			// The qBCProd and vAliqProd limits match those of the quantity chain for 3210.
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3231", "<PISOutr>", "vPIS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3231", "<PISOutr>", "vAliqProd", false, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11), "3231", "<PISOutr>", "qBCProd", false, ChainsConstants.Length16, ChainsConstants.Length4, true, ChainsConstants.Length12), "3231", "<PISOutr>", "CST", false, ChainsConstants.EnumCstPisOutr));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoPisPisOutrBCommand), c);
		}

		/// <summary>
		/// PIS ST by percentage, record 3240: this chain has no CST link. The innermost link is
		/// indSomaPISST, with flag true, checked against EnumIndSomaPIS.
		/// </summary>
		private static void RegisterNFeDetImpostoPisStACommand()
		{
			// vPIS and vBC add a trailing false after Length15 and Length2, which the value fields
			// in the non-ST chains do not pass. pPIS keeps the usual rate form.
			IVerifyChain c = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new EnumChain(null, "3240", "<PISST>", "indSomaPISST", true, ChainsConstants.EnumIndSomaPIS), "3240", "<PISST>", "vPIS", false, ChainsConstants.Length15, ChainsConstants.Length2, false), "3240", "<PISST>", "pPIS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3240", "<PISST>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2, false));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoPisStACommand), c);
		}

		/// <summary>
		/// PIS ST by quantity, record 3250, under the same "&lt;PISST&gt;" tag as 3240: it has the
		/// same indSomaPISST and vPIS links, with quantity fields in place of vBC and pPIS.
		/// </summary>
		private static void RegisterNFeDetImpostoPisStBCommand()
		{
			// Here vAliqProd passes only Length15 and Length4, while qBCProd passes Length16,
			// Length4, true, Length12.
			IVerifyChain c = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new EnumChain(null, "3250", "<PISST>", "indSomaPISST", true, ChainsConstants.EnumIndSomaPIS), "3250", "<PISST>", "vPIS", false, ChainsConstants.Length15, ChainsConstants.Length2, false), "3250", "<PISST>", "vAliqProd", false, ChainsConstants.Length15, ChainsConstants.Length4), "3250", "<PISST>", "qBCProd", false, ChainsConstants.Length16, ChainsConstants.Length4, true, ChainsConstants.Length12));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoPisStBCommand), c);
		}

		/// <summary>
		/// COFINS by percentage, record 3300, mirrors 3200 with vCOFINS and pCOFINS, and CST is
		/// checked against EnumCstCofinsAliq.
		/// </summary>
		private static void RegisterNFeDetImpostoCofinsCofinsAliqCommand()
		{
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3300", "<COFINSAliq>", "vCOFINS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3300", "<COFINSAliq>", "pCOFINS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3300", "<COFINSAliq>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2), "3300", "<COFINSAliq>", "CST", false, ChainsConstants.EnumCstCofinsAliq));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoCofinsCofinsAliqCommand), c);
		}

		/// <summary>
		/// COFINS by quantity, record 3310, mirrors 3210, with CST checked against
		/// EnumCstCofinsQtde and the same qBCProd and vAliqProd limits.
		/// </summary>
		private static void RegisterNFeDetImpostoCofinsCofinsQtdeCommand()
		{
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3310", "<COFINSQtde>", "vCOFINS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3310", "<COFINSQtde>", "vAliqProd", false, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11), "3310", "<COFINSQtde>", "qBCProd", false, ChainsConstants.Length16, ChainsConstants.Length4, true, ChainsConstants.Length12), "3310", "<COFINSQtde>", "CST", false, ChainsConstants.EnumCstCofinsQtde));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoCofinsCofinsQtdeCommand), c);
		}

		/// <summary>
		/// A single CST link for record 3320, checked against EnumCstCofinsNt310.
		/// </summary>
		private static void RegisterNFeDetImpostoCofinsCofinsNtCommand()
		{
			IVerifyChain c = new RecordNumberChain(new EnumChain(null, "3320", "<COFINSNT>", "CST", false, ChainsConstants.EnumCstCofinsNt310));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoCofinsCofinsNtCommand), c);
		}

		/// <summary>
		/// Record 3330 mirrors the percentage layout of 3230, with vCOFINS and pCOFINS as its value
		/// and rate fields.
		/// </summary>
		private static void RegisterNFeDetImpostoCofinsCofinsOutrACommand()
		{
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3330", "<COFINSOutr>", "vCOFINS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3330", "<COFINSOutr>", "pCOFINS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3330", "<COFINSOutr>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2), "3330", "<COFINSOutr>", "CST", false, ChainsConstants.EnumCstPisOutr));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoCofinsCofinsOutrACommand), c);
		}

		/// <summary>
		/// Record 3331 shares the "&lt;COFINSOutr&gt;" tag with 3330 and uses the quantity layout
		/// of 3231.
		/// </summary>
		private static void RegisterNFeDetImpostoCofinsCofinsOutrBCommand()
		{
			IVerifyChain c = new RecordNumberChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3331", "<COFINSOutr>", "vCOFINS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3331", "<COFINSOutr>", "vAliqProd", false, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11), "3331", "<COFINSOutr>", "qBCProd", false, ChainsConstants.Length16, ChainsConstants.Length4, true, ChainsConstants.Length12), "3331", "<COFINSOutr>", "CST", false, ChainsConstants.EnumCstPisOutr));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoCofinsCofinsOutrBCommand), c);
		}

		/// <summary>
		/// COFINS ST by percentage, record 3400: the innermost link is indSomaCOFINSST, checked
		/// against EnumIndSomaPIS. As in 3240, vCOFINS and vBC pass a trailing false.
		/// </summary>
		private static void RegisterNFeDetImpostoCofinsStACommand()
		{
			IVerifyChain c = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new EnumChain(null, "3400", "<PISST>", "indSomaCOFINSST", true, ChainsConstants.EnumIndSomaPIS), "3400", "<COFINSST>", "vCOFINS", false, ChainsConstants.Length15, ChainsConstants.Length2, false), "3400", "<COFINSST>", "pCOFINS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3400", "<COFINSST>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2, false));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoCofinsStACommand), c);
		}

		/// <summary>
		/// COFINS ST by quantity, record 3401: vAliqProd and qBCProd here each pass only two
		/// limits, Length15 or Length16 with Length4.
		/// </summary>
		private static void RegisterNFeDetImpostoCofinsStBCommand()
		{
			IVerifyChain c = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new EnumChain(null, "3401", "<PISST>", "indSomaCOFINSST", true, ChainsConstants.EnumIndSomaPIS), "3401", "<COFINSST>", "vCOFINS", false, ChainsConstants.Length15, ChainsConstants.Length2, false), "3401", "<COFINSST>", "vAliqProd", false, ChainsConstants.Length15, ChainsConstants.Length4), "3401", "<COFINSST>", "qBCProd", false, ChainsConstants.Length16, ChainsConstants.Length4));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoCofinsStBCommand), c);
		}

		/// <summary>
		/// Builds nine field links for record 3450. From outermost to innermost they are vBCUFDest,
		/// vBCFCPUFDest, pFCPUFDest, pICMSUFDest, pICMSInter, pICMSInterPart, vFCPUFDest,
		/// vICMSUFDest and vICMSUFRemet.
		/// </summary>
		private static void RegisterNFeDetImpostoICMSUFDestCommand()
		{
			// pICMSInter is checked by an EnumChain against EnumPICMSInterNFe400, not by decimal
			// limits like the other rates. The three FCP fields (vBCFCPUFDest, pFCPUFDest,
			// vFCPUFDest) are the only links here whose flag is true.
			IVerifyChain c = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new EnumChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3450", "<ICMSUFDest>", "vICMSUFRemet", false, ChainsConstants.Length15, ChainsConstants.Length2), "3450", "<ICMSUFDest>", "vICMSUFDest", false, ChainsConstants.Length15, ChainsConstants.Length2), "3450", "<ICMSUFDest>", "vFCPUFDest", true, ChainsConstants.Length15, ChainsConstants.Length2), "3450", "<ICMSUFDest>", "pICMSInterPart", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3450", "<ICMSUFDest>", "pICMSInter", false, ChainsConstants.EnumPICMSInterNFe400), "3450", "<ICMSUFDest>", "pICMSUFDest", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3450", "<ICMSUFDest>", "pFCPUFDest", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3450", "<ICMSUFDest>", "vBCFCPUFDest", true, ChainsConstants.Length15, ChainsConstants.Length2), "3450", "<ICMSUFDest>", "vBCUFDest", false, ChainsConstants.Length15, ChainsConstants.Length2));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoICMSUFDestCommand), c);
		}

		/// <summary>
		/// Record 3460 is the first of two "&lt;IS&gt;" records. It holds two integer links: CSTIS,
		/// with Length3 for both length arguments, and cClassTribIS, with Length6 for both.
		/// </summary>
		private static void RegisterNFeDetImpostoISHeaderCommand()
		{
			IVerifyChain c = new RecordNumberChain(new NumericIntegerWithZeroChain(new NumericIntegerWithZeroChain(null, "3460", "<IS>", "cClassTribIS", false, ChainsConstants.Length6, ChainsConstants.Length6), "3460", "<IS>", "CSTIS", false, ChainsConstants.Length3, ChainsConstants.Length3));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoISHeaderCommand), c);
		}

		/// <summary>
		/// Record 3461 is the second "&lt;IS&gt;" record. Its links are vBCIS (outermost, Length15
		/// and Length2), then pIS, then adRemIS (innermost). The two rates use the five-argument
		/// rate form, and only adRemIS has its flag set to true.
		/// </summary>
		private static void RegisterNFeDetImpostoISMiddleCommand()
		{
			IVerifyChain c = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, "3461", "<IS>", "adRemIS", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3461", "<IS>", "pIS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3461", "<IS>", "vBCIS", false, ChainsConstants.Length15, ChainsConstants.Length2));
			ChainSingleton.Instance.Register(typeof(NFeDetImpostoISMiddleCommand), c);
		}
	}
}
