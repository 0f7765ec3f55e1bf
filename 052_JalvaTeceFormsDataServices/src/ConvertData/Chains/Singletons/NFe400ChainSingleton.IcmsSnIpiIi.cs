/*
 * Builds field-validation chains for the ICMSSN, ICMS prepaid, IPI and II records of an NFe item
 * and registers each chain in ChainSingleton.Instance under its command type. Every chain is one
 * nested constructor expression. Each link takes the next link as its first argument, the
 * innermost link gets null, and RecordNumberChain wraps the whole. A link's own arguments come
 * after its inner link closes, so in source the fields read innermost first. Within one method
 * every link shares the same record code and XML tag, and the methods share no state beyond the
 * singleton registry.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
		
		/// <summary>
		/// Builds the chain for record 3136 with tag &lt;ICMSSN101&gt; and registers it. The method
		/// takes no input and returns nothing, so its only effect is the Register call.
		/// </summary>
		private static void RegisterNFeDetImpostoIcmsIcmsSN101Command()
		{
			// By argument order, the innermost NumericDecimalPlacesChain checks vCredICMSSN and
			// the next checks pCredSN. The inner EnumChain checks CSOSN against EnumCSOSNICMSSN101
			// and the outer EnumChain checks orig. Amounts pass Length15 and Length2. Rates pass
			// Length7 and Length4 plus an extra true, Length3, Length2 group.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumCSOSNICMSSN101
			   new EnumChain(//EnumChain ChainsConstants.EnumOrigNFe400
				new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				null, "3136", "<ICMSSN101>", "vCredICMSSN", false, ChainsConstants.Length15, ChainsConstants.Length2), "3136", "<ICMSSN101>", "pCredSN", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3136", "<ICMSSN101>", "CSOSN", false, ChainsConstants.EnumCSOSNICMSSN101), "3136", "<ICMSSN101>", "orig", false, ChainsConstants.EnumOrigNFe400));

            // Register is keyed by the command's Type, not by the record code 3136 that each link
            // receives.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN101Command), chain);
        }
		
		/// <summary>
		/// Record 3140 has the smallest ICMSSN chain here: only the two enum fields.
		/// </summary>
		private static void RegisterNFeDetImpostoIcmsIcmsSN102Command()
		{
			// The inner EnumChain checks CSOSN against EnumCSOSNICMSSN102 and the outer checks
			// orig. Unlike SN101, orig passes true for the flag after the field name.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumCSOSNICMSSN102
			   new EnumChain(//EnumChain ChainsConstants.EnumOrigNFe400
				null, "3140", "<ICMSSN102>", "CSOSN", false, ChainsConstants.EnumCSOSNICMSSN102), "3140", "<ICMSSN102>", "orig", true, ChainsConstants.EnumOrigNFe400));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN102Command), chain);
        }
		
		/// <summary>
		/// Record 3143 gets fourteen links: RecordNumberChain, three EnumChain, seven
		/// NumericDecimalPlacesChain and three IcmsSN201vBCFCPSTpFCPSTvFCPSTChain.
		/// </summary>
		private static void RegisterNFeDetImpostoIcmsIcmsSN201Command()
		{
			// Innermost first, the links check vCredICMSSN and pCredSN. Next come vFCPST, pFCPST
			// and vBCFCPST through the three SN201-specific links, then vICMSST, pICMSST, vBCST,
			// pRedBCST and pMVAST. The enums modBCST, CSOSN and orig come last, with orig
			// outermost. The three FCP-ST fields, pRedBCST and pMVAST pass true after the field
			// name, and the rest pass false.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumModBcSt
				 new EnumChain(//EnumChain ChainsConstants.EnumCSOSNICMSSN201
				new EnumChain(//EnumChain ChainsConstants.EnumOrigNFe400
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				  new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				   new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					 	new IcmsSN201vBCFCPSTpFCPSTvFCPSTChain(
					 	 new IcmsSN201vBCFCPSTpFCPSTvFCPSTChain(
					 	  new IcmsSN201vBCFCPSTpFCPSTvFCPSTChain(
						new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
						new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
						null, "3143", "<ICMSSN201>", "vCredICMSSN", false, ChainsConstants.Length15, ChainsConstants.Length2), "3143", "<ICMSSN201>", "pCredSN", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3143", "<ICMSSN201>", "vFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2), "3143", "<ICMSSN201>", "pFCPST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3143", "<ICMSSN201>", "vBCFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2), "3143", "<ICMSSN201>", "vICMSST", false, ChainsConstants.Length15, ChainsConstants.Length2), "3143", "<ICMSSN201>", "pICMSST", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3143", "<ICMSSN201>", "vBCST", false, ChainsConstants.Length15, ChainsConstants.Length2), "3143", "<ICMSSN201>", "pRedBCST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3143", "<ICMSSN201>", "pMVAST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3143", "<ICMSSN201>", "modBCST", false, ChainsConstants.EnumModBcSt), "3143", "<ICMSSN201>", "CSOSN", false, ChainsConstants.EnumCSOSNICMSSN201), "3143", "<ICMSSN201>", "orig", false, ChainsConstants.EnumOrigNFe400));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN201Command), chain);
        }
		
		/// <summary>
		/// Record 3146 has the SN201 field layout minus the two credit fields vCredICMSSN and
		/// pCredSN.
		/// </summary>
		private static void RegisterNFeDetImpostoIcmsIcmsSN202Command()
		{
			// The innermost link is the IcmsSN202vBCFCPSTpFCPSTvFCPSTChain for vFCPST. Field
			// order, flags and length shapes then match SN201 from vFCPST outward, ending with
			// modBCST, CSOSN against EnumCSOSNICMSSN202, and orig.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumModBcSt
				 new EnumChain(//EnumChain ChainsConstants.EnumCSOSNICMSSN202
				new EnumChain(//EnumChain ChainsConstants.EnumOrigNFe400
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				  new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				   new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					 	new IcmsSN202vBCFCPSTpFCPSTvFCPSTChain(
					 	 new IcmsSN202vBCFCPSTpFCPSTvFCPSTChain(
					 	  new IcmsSN202vBCFCPSTpFCPSTvFCPSTChain(
						null, "3146", "<ICMSSN202>", "vFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2), "3146", "<ICMSSN202>", "pFCPST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3146", "<ICMSSN202>", "vBCFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2), "3146", "<ICMSSN202>", "vICMSST", false, ChainsConstants.Length15, ChainsConstants.Length2), "3146", "<ICMSSN202>", "pICMSST", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3146", "<ICMSSN202>", "vBCST", false, ChainsConstants.Length15, ChainsConstants.Length2), "3146", "<ICMSSN202>", "pRedBCST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3146", "<ICMSSN202>", "pMVAST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3146", "<ICMSSN202>", "modBCST", false, ChainsConstants.EnumModBcSt), "3146", "<ICMSSN202>", "CSOSN", false, ChainsConstants.EnumCSOSNICMSSN202), "3146", "<ICMSSN202>", "orig", false, ChainsConstants.EnumOrigNFe400));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN202Command), chain);
        }
		
		/// <summary>
		/// Record 3150 validates retained-ST, FCP-ST-retained and effective-base fields alongside
		/// CSOSN and orig.
		/// </summary>
		private static void RegisterNFeDetImpostoIcmsIcmsSN500HeaderCommand()
		{
			// Innermost first: an IcmsSt400Chain checks vICMSSubstituto. Four
			// IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain links check vICMSEfet, pICMSEfet,
			// vBCEfet and pRedBCEfet. Three IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain links check
			// vFCPSTRet, pFCPSTRet and vBCFCPSTRet. Plain numeric links check vICMSSTRet and pST,
			// and a second IcmsSt400Chain checks vBCSTRet. CSOSN and orig close the chain. Every
			// field except CSOSN and orig passes true after the field name.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
			 new EnumChain(//EnumChain ChainsConstants.EnumCSOSNICMSSN500
			  new EnumChain(//EnumChain ChainsConstants.EnumOrigNFe400
			   new IcmsSt400Chain(
				new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				 	new IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(
					 new IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(
					  new IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(
					   new IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
						new IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(//IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
						 new IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
						  new IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
						 	new IcmsSt400Chain(
						null, "3150", "<ICMSSN500>", "vICMSSubstituto", true, ChainsConstants.Length15, ChainsConstants.Length2), "3150", "<ICMSSN500>", "vICMSEfet", true, ChainsConstants.Length15, ChainsConstants.Length2), "3150", "<ICMSSN500>", "pICMSEfet", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3150", "<ICMSSN500>", "vBCEfet", true, ChainsConstants.Length15, ChainsConstants.Length2), "3150", "<ICMSSN500>", "pRedBCEfet", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3150", "<ICMSSN500>", "vFCPSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2), "3150", "<ICMSSN500>", "pFCPSTRet", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3150", "<ICMSSN500>", "vBCFCPSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2), "3150", "<ICMSSN500>", "vICMSSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2), "3150", "<ICMSSN500>", "pST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3150", "<ICMSSN500>", "vBCSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2), "3150", "<ICMSSN500>", "CSOSN", false, ChainsConstants.EnumCSOSNICMSSN500), "3150", "<ICMSSN500>", "orig", false, ChainsConstants.EnumOrigNFe400));

            // The registered command type carries the Header suffix, unlike the method name's
            // neighbours SN101 to SN202.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN500HeaderCommand), chain);
        }
		
		/// <summary>
		/// ICMSSN900 data is spread over records 3153, 3154, 3155 and 3156. All four use the
		/// &lt;ICMSSN900&gt; tag, but each has its own chain and command type.
		/// </summary>
		private static void RegisterNFeDetImpostoIcmsIcmsSN900Command()
		{
			// Record 3153 checks only CSOSN, against EnumCSOSNICMSSN900, and orig, which passes
			// true as in SN102.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumCSOSNICMSSN900
			   new EnumChain(//EnumChain ChainsConstants.EnumOrigNFe400
				null, "3153", "<ICMSSN900>", "CSOSN", false, ChainsConstants.EnumCSOSNICMSSN900), "3153", "<ICMSSN900>", "orig", true, ChainsConstants.EnumOrigNFe400));

            // Although the method name has no Header suffix, the chain is registered under
            // NFeDetImpostoIcmsIcmsSN900HeaderCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN900HeaderCommand), chain);
        }
		
		private static void RegisterNFeDetImpostoIcmsIcmsSN900ACommand()
		{
			// Innermost first: vICMS, pICMS, pRedBC and vBC as numeric links, then modBC against
			// EnumModBc. There is no CSOSN or orig link, and only pRedBC passes true after the
			// field name.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumModBc
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				  new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				   new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					 null, "3154", "<ICMSSN900>", "vICMS", false, ChainsConstants.Length15, ChainsConstants.Length2), "3154", "<ICMSSN900>", "pICMS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3154", "<ICMSSN900>", "pRedBC", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3154", "<ICMSSN900>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2), "3154", "<ICMSSN900>", "modBC", false, ChainsConstants.EnumModBc));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN900ACommand), chain);
        }
		
		private static void RegisterNFeDetImpostoIcmsIcmsSN900BCommand()
		{
			// Uses the same ST and FCP-ST fields, order and flags as the SN202 chain, with
			// IcmsSN900BvBCFCPSTpFCPSTvFCPSTChain for vFCPST, pFCPST and vBCFCPST. It drops the
			// CSOSN and orig enums, so modBCST, checked against EnumModBcSt, is the outermost
			// field link.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumModBcSt
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				  new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				   new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					 	new IcmsSN900BvBCFCPSTpFCPSTvFCPSTChain(
					 	 new IcmsSN900BvBCFCPSTpFCPSTvFCPSTChain(
					 	  new IcmsSN900BvBCFCPSTpFCPSTvFCPSTChain(
						null, "3155", "<ICMSSN900>", "vFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2), "3155", "<ICMSSN900>", "pFCPST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3155", "<ICMSSN900>", "vBCFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2), "3155", "<ICMSSN900>", "vICMSST", false, ChainsConstants.Length15, ChainsConstants.Length2), "3155", "<ICMSSN900>", "pICMSST", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3155", "<ICMSSN900>", "vBCST", false, ChainsConstants.Length15, ChainsConstants.Length2), "3155", "<ICMSSN900>", "pRedBCST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3155", "<ICMSSN900>", "pMVAST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3155", "<ICMSSN900>", "modBCST", false, ChainsConstants.EnumModBcSt));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN900BCommand), chain);
        }
		
		private static void RegisterNFeDetImpostoIcmsIcmsSN900CCommand()
		{
			// Checks pCredSN in the outer link and vCredICMSSN in the inner one, with the same
			// credit fields and length shapes as the innermost links of SN101 and SN201.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				null, "3156", "<ICMSSN900>", "vCredICMSSN", false, ChainsConstants.Length15, ChainsConstants.Length2), "3156", "<ICMSSN900>", "pCredSN", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcmsSN900CCommand), chain);
        }
		
		private static void RegisterNFeDetImpostoICMSPrevistoPagtoAntecipCommand()
		{
			// A single numeric link checks vICMSPrevisto as an amount with Length15 and Length2
			// under record 3160.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				null, "3160", "<ICMSPrevistoPagtoAntecip>", "vICMSPrevisto", false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoICMSPrevistoPagtoAntecipCommand), chain);
        }
		
		/// <summary>
		/// Record 3180 holds the IPI header fields. The tax values themselves sit in records 3181,
		/// 3182 and 3190 below.
		/// </summary>
		private static void RegisterNFeDetImpostoIpiHeaderCommand()
		{
			// Innermost first: cEnq is checked as characters with Length1 and Length3. qSelo goes
			// through NumericIntegerWithZeroChain with Length1 and Length12, and cSelo is checked
			// as characters with Length1 and Length60. CNPJProd goes through CnpjChain, which
			// takes no length arguments, and clEnq is checked as characters with Length1 and
			// Length5. Only cEnq passes false after the field name.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
			 new CharactersChain(//CharactersChain
			  new CnpjChain(
			  new CharactersChain(//CharactersChain
			   new NumericIntegerWithZeroChain(//NumericIntegerWithZeroChain
				new CharactersChain(//CharactersChain
				null, "3180", "<IPI>", "cEnq", false, ChainsConstants.Length1, ChainsConstants.Length3), "3180", "<IPI>", "qSelo", true, ChainsConstants.Length1, ChainsConstants.Length12), "3180", "<IPI>", "cSelo", true, ChainsConstants.Length1, ChainsConstants.Length60), "3180", "<IPI>", "CNPJProd", true), "3180", "<IPI>", "clEnq", true, ChainsConstants.Length1, ChainsConstants.Length5));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIpiHeaderCommand), chain);
        }
		
		private static void RegisterNFeDetImpostoIpiIpiTribACommand()
		{
			// Innermost first: vIPI, pIPI and vBC, then CST against EnumCstIpi. pIPI uses the rate
			// shape and both amounts use Length15 and Length2, all passing false.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumCstIpi
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				  new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				   new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					null, "3181", "<IPITrib>", "vIPI", false, ChainsConstants.Length15, ChainsConstants.Length2), "3181", "<IPITrib>", "pIPI", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), "3181", "<IPITrib>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2), "3181", "<IPITrib>", "CST", false, ChainsConstants.EnumCstIpi));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIpiIpiTribACommand), chain);
        }
		
		private static void RegisterNFeDetImpostoIpiIpiTribBCommand()
		{
			// Shares the <IPITrib> tag and EnumCstIpi with record 3181 but replaces pIPI and vBC
			// with unit fields. vUnid passes Length15, Length4, true, Length11 and qUnid passes
			// Length16, Length4, both differing from the amount and rate shapes used elsewhere
			// here.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumCstIpi
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				  new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				   new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					null, "3182", "<IPITrib>", "vIPI", false, ChainsConstants.Length15, ChainsConstants.Length2), "3182", "<IPITrib>", "vUnid", false, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11), "3182", "<IPITrib>", "qUnid", false, ChainsConstants.Length16, ChainsConstants.Length4), "3182", "<IPITrib>", "CST", false, ChainsConstants.EnumCstIpi));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIpiIpiTribBCommand), chain);
        }
		
		private static void RegisterNFeDetImpostoIpiIpiNtCommand()
		{
			// Record 3190 carries one field, CST, checked against EnumCstIpiNt rather than the
			// EnumCstIpi of the IPITrib records.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
				new EnumChain(//EnumChain ChainsConstants.EnumCstIpiNt
				null, "3190", "<IPINT>", "CST", false, ChainsConstants.EnumCstIpiNt));

            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIpiIpiNtCommand), chain);
        }
		
		private static void RegisterNFeDetImpostoIiCommand()
		{
			// Innermost first: vIOF, vII, vDespAdu and vBC. All are amounts with Length15 and
			// Length2, and all pass false after the field name.
			IVerifyChain chain =
			new RecordNumberChain(//RecordNumberChain
			   new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				 new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
				  new NumericDecimalPlacesChain(//NumericDecimalPlacesChain  
					null, "3195", "<II>", "vIOF", false, ChainsConstants.Length15, ChainsConstants.Length2), "3195", "<II>", "vII", false, ChainsConstants.Length15, ChainsConstants.Length2), "3195", "<II>", "vDespAdu", false, ChainsConstants.Length15, ChainsConstants.Length2), "3195", "<II>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2));

            // This chain uses no EnumChain link, so the II record is checked for numeric fields
            // only.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIiCommand), chain);
        }
    }
}
