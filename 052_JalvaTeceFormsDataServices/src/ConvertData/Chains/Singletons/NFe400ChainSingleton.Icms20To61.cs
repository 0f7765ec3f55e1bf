/*
 * Builds a nested validation chain for each ICMS group of an NFe item (ICMS20, 30, 40, 51, 53, 60
 * and 61) and registers it in the shared ChainSingleton under the matching command type. Each
 * chain is built inside out. The innermost link gets null as its successor, each outer link wraps
 * the one built before it, and RecordNumberChain is the outermost wrapper. All links in one chain
 * share one code string and one group tag, and each adds the name of the field it checks. Read
 * from bottom to top, those names give the field order: orig, CST and onward. The methods keep no
 * state of their own; the only shared state is ChainSingleton.Instance.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        #region Impostos
        #region ICMS
        /// <summary>
        /// Assembles and registers the ICMS20 chain. Read bottom up, EnumChain links check orig,
        /// CST and modBC. NumericDecimalPlacesChain links check pRedBC, vBC, pICMS and vICMS.
        /// Icms20vBCFCPpFCPvFCPChain links check vBCFCP, pFCP and vFCP. IcmsDesonChain links check
        /// vICMSDeson, motDesICMS and indDeduzDeson, which is the innermost link with a null
        /// successor.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms20Command()
        {
            // The boolean after each field name is false for orig through vICMS and true for the
            // FCP and Deson fields. Value fields pass Length15 and Length2. Rate fields such as
            // pRedBC and pICMS pass the longer form: Length7, Length4, true, Length3, Length2. A
            // new field must be wrapped at the depth that puts its name in the right place in the
            // bottom-up listing, or it will sit out of order among the others.
            IVerifyChain chainNFeDetImpostoIcmsIcms20Command =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new EnumChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new NumericDecimalPlacesChain(
                                                new Icms20vBCFCPpFCPvFCPChain(
                                                    new Icms20vBCFCPpFCPvFCPChain(
                                                        new Icms20vBCFCPpFCPvFCPChain(
                                                            new IcmsDesonChain(
                                                                new IcmsDesonChain(
                                                                    new IcmsDesonChain(null, "3106", "<ICMS20>", "indDeduzDeson", true, ChainsConstants.EnumIndDeduzDesonICMSNFe400),
                                                                "3106", "<ICMS20>", "motDesICMS", true, ChainsConstants.EnumMotDesICMS20NFe400),
                                                            "3106", "<ICMS20>", "vICMSDeson", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                        "3106", "<ICMS20>", "vFCP", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                    "3106", "<ICMS20>", "pFCP", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                                "3106", "<ICMS20>", "vBCFCP", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                            "3106", "<ICMS20>", "vICMS", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                        "3106", "<ICMS20>", "pICMS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                    "3106", "<ICMS20>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                "3106", "<ICMS20>", "pRedBC", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                            "3106", "<ICMS20>", "modBC", false, ChainsConstants.EnumModBc),
                        "3106", "<ICMS20>", "CST", false, ChainsConstants.EnumCst20),
                    "3106", "<ICMS20>", "orig", false, ChainsConstants.EnumOrigNFe400)
                );
            // Hands only the outermost RecordNumberChain to the singleton, keyed by the
            // NFeDetImpostoIcmsIcms20Command type. After this method returns, no other reference
            // to the chain remains here.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms20Command), chainNFeDetImpostoIcmsIcms20Command);
        }

        /// <summary>
        /// Assembles and registers the ICMS30 chain, using code "3110". Unlike ICMS20, it checks
        /// modBCST against EnumModBcSt and has no modBC, vBC or pICMS. It validates five ST numeric
        /// fields, followed by the FCPST trio and the three Deson fields. The motDesICMS link here
        /// uses EnumMotDesICMS30NFe400, not the ICMS20 enum.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms30Command()
        {
            // Bottom-up order: orig, CST, modBCST, pMVAST, pRedBCST, vBCST, pICMSST, vICMSST,
            // vBCFCPST, pFCPST, vFCPST, vICMSDeson, motDesICMS, indDeduzDeson. pMVAST and pRedBCST
            // are flagged true, while vBCST, pICMSST and vICMSST are flagged false. So the five
            // numeric links do not all share one setting.
            IVerifyChain chainNFeDetImpostoIcmsIcms30Command =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new EnumChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new NumericDecimalPlacesChain(
                                                new NumericDecimalPlacesChain(
                                                    new Icms30vBCFCPSTpFCPSTvFCPSTChain(
                                                        new Icms30vBCFCPSTpFCPSTvFCPSTChain(
                                                            new Icms30vBCFCPSTpFCPSTvFCPSTChain(
                                                                new IcmsDesonChain(
                                                                    new IcmsDesonChain(
                                                                        new IcmsDesonChain(null, "3110", "<ICMS30>", "indDeduzDeson", true, ChainsConstants.EnumIndDeduzDesonICMSNFe400),
                                                                    "3110", "<ICMS30>", "motDesICMS", true, ChainsConstants.EnumMotDesICMS30NFe400),
                                                                "3110", "<ICMS30>", "vICMSDeson", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                            "3110", "<ICMS30>", "vFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                        "3110", "<ICMS30>", "pFCPST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                                    "3110", "<ICMS30>", "vBCFCPST", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                "3110", "<ICMS30>", "vICMSST", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                            "3110", "<ICMS30>", "pICMSST", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                        "3110", "<ICMS30>", "vBCST", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                    "3110", "<ICMS30>", "pRedBCST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                "3110", "<ICMS30>", "pMVAST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                            "3110", "<ICMS30>", "modBCST", false, ChainsConstants.EnumModBcSt),
                        "3110", "<ICMS30>", "CST", false, ChainsConstants.EnumCst30),
                    "3110", "<ICMS30>", "orig", false, ChainsConstants.EnumOrigNFe400)
                    );
            // Registers the ICMS30 chain under NFeDetImpostoIcmsIcms30Command.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms30Command), chainNFeDetImpostoIcmsIcms30Command);
        }

        /// <summary>
        /// Assembles and registers the ICMS40 header chain, which is the shortest here. It holds
        /// only orig, CST (EnumCst40) and the three IcmsDesonChain links, with no base, rate or
        /// value fields.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms40HeaderCommand()
        {
            // The nesting has five links under RecordNumberChain: two EnumChain links outside
            // three IcmsDesonChain links. indDeduzDeson is innermost, and motDesICMS uses
            // EnumMotDesICMS40NFe400.
            IVerifyChain chainNFeDetImpostoIcmsIcms40HeaderCommand =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new IcmsDesonChain(
                                    new IcmsDesonChain(
                                        new IcmsDesonChain(null, "3113", "<ICMS40>", "indDeduzDeson", true, ChainsConstants.EnumIndDeduzDesonICMSNFe400),
                                    "3113", "<ICMS40>", "motDesICMS", true, ChainsConstants.EnumMotDesICMS40NFe400),
                                "3113", "<ICMS40>", "vICMSDeson", true, ChainsConstants.Length15, ChainsConstants.Length2),
                            "3113", "<ICMS40>", "CST", false, ChainsConstants.EnumCst40),
                    "3113", "<ICMS40>", "orig", false, ChainsConstants.EnumOrigNFe400)
                    );
            // Registers the ICMS40 chain under the header command type
            // NFeDetImpostoIcmsIcms40HeaderCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms40HeaderCommand), chainNFeDetImpostoIcmsIcms40HeaderCommand);
        }


        /// <summary>
        /// Assembles and registers the ICMS51 chain, code "3116". Most value and rate fields go
        /// through RegexPatternChain, each with a pattern constant and a message constant, not
        /// through NumericDecimalPlacesChain. Here modBC is flagged true, while ICMS20 flags it
        /// false. After the FCP and FCP deferral trios, the innermost link is a CharactersChain for
        /// cBenefRBC, given Length8 and Length10.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms51Command()
        {
            // Several regex links share constants. vBC, vICMSOp, vICMSDif and vICMS all use
            // vICMSOpvBCvICMSDifvICMSvAFRMM310 with its message. pRedBC and pICMS share
            // pRedBCpICMS310, and pDif uses pDifPattern. Editing one of these constants therefore
            // changes every field that uses it, including pDif in ICMS53.
            IVerifyChain chainNFeDetImpostoIcmsIcms51Command =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new EnumChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new RegexPatternChain(
                                                    new RegexPatternChain(
                                                        new RegexPatternChain(
                                                            new Icms51vBCFCPpFCPvFCPChain(
                                                                new Icms51vBCFCPpFCPvFCPChain(
                                                                    new Icms51vBCFCPpFCPvFCPChain(
                                                                        new Icms51pFCPDifvFCPDifvFCPEfetChain(
                                                                            new Icms51pFCPDifvFCPDifvFCPEfetChain(
                                                                                new Icms51pFCPDifvFCPDifvFCPEfetChain(
                                                                                    new CharactersChain(null, "3116", "<ICMS51>", "cBenefRBC", true, ChainsConstants.Length8, ChainsConstants.Length10),
                                                                                "3116", "<ICMS51>", "vFCPEfet", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                                            "3116", "<ICMS51>", "vFCPDif", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                                        "3116", "<ICMS51>", "pFCPDif", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                                                    "3116", "<ICMS51>", "vFCP", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                                "3116", "<ICMS51>", "pFCP", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                                            "3116", "<ICMS51>", "vBCFCP", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                        "3116", "<ICMS51>", "vICMS", true, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMM310, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMMMessage310),
                                                    "3116", "<ICMS51>", "vICMSDif", true, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMM310, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMMMessage310),
                                                "3116", "<ICMS51>", "pDif", true, ChainsConstants.pDifPattern, ChainsConstants.pDifMessage),
                                            "3116", "<ICMS51>", "vICMSOp", true, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMM310, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMMMessage310),
                                        "3116", "<ICMS51>", "pICMS", true, ChainsConstants.pRedBCpICMS310, ChainsConstants.pRedBCpICMSMessage310),
                                    "3116", "<ICMS51>", "vBC", true, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMM310, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMMMessage310),
                                "3116", "<ICMS51>", "pRedBC", true, ChainsConstants.pRedBCpICMS310, ChainsConstants.pRedBCpICMSMessage310),
                            "3116", "<ICMS51>", "modBC", true, ChainsConstants.EnumModBc),
                        "3116", "<ICMS51>", "CST", false, ChainsConstants.EnumCst51),
                    "3116", "<ICMS51>", "orig", false, ChainsConstants.EnumOrigNFe400)
            );

            // Registers the ICMS51 chain under NFeDetImpostoIcmsIcms51Command.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms51Command), chainNFeDetImpostoIcmsIcms51Command);
        }

        /// <summary>
        /// Assembles and registers the ICMS53 chain, code "3118". It has no modBC: after orig and
        /// CST (EnumCst53), it mixes NumericDecimalPlacesChain and RegexPatternChain links. It uses
        /// no group-specific chain types and no Deson links.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms53Command()
        {
            // Bottom-up order: orig, CST, qBCMono, adRemICMS, vICMSMonoOp, pDif, vICMSMonoDif,
            // vICMSMono, qBCMonoDif, and adRemICMSDif innermost. Every field after CST is flagged
            // true. qBCMono passes Length15, Length4, true, Length11, Length0, the same shape as
            // qBCMonoRet in ICMS61. vICMSMonoOp uses TDec_1302CTe and qBCMonoDif uses TDec_1104v,
            // each with its own message constant.
            IVerifyChain chainNFeDetImpostoIcmsIcms53Command =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new NumericDecimalPlacesChain(
                                                new NumericDecimalPlacesChain(
                                                    new RegexPatternChain(
                                                        new NumericDecimalPlacesChain(
                                                            null, "3118", "<ICMS53>", "adRemICMSDif", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                                        "3118", "<ICMS53>", "qBCMonoDif", true, ChainsConstants.TDec_1104v, ChainsConstants.msgTDec_1104v),
                                                    "3118", "<ICMS53>", "vICMSMono", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                "3118", "<ICMS53>", "vICMSMonoDif", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                            "3118", "<ICMS53>", "pDif", true, ChainsConstants.pDifPattern, ChainsConstants.pDifMessage),
                                        "3118", "<ICMS53>", "vICMSMonoOp", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                    "3118", "<ICMS53>", "adRemICMS", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                "3118", "<ICMS53>", "qBCMono", true, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11, ChainsConstants.Length0),
                            "3118", "<ICMS53>", "CST", false, ChainsConstants.EnumCst53),
                        "3118", "<ICMS53>", "orig", false, ChainsConstants.EnumOrigNFe400)
                    );
            // Registers the ICMS53 chain under NFeDetImpostoIcmsIcms53Command.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms53Command), chainNFeDetImpostoIcmsIcms53Command);
        }

        /// <summary>
        /// Assembles and registers the ICMS60 header chain, code "3120". After the two enums, every
        /// link is flagged true. vBCSTRet is checked by IcmsSt400Chain, pST and vICMSSTRet by
        /// NumericDecimalPlacesChain, and the FCPSTRet trio by
        /// Icms60vBCFCPSTRetpFCPSTRetvFCPSTRetChain.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms60HeaderCommand()
        {
            // Five links share the Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain type:
            // pRedBCEfet, vBCEfet, pICMSEfet, vICMSEfet and the innermost vICMSSubstituto.
            // vICMSSubstituto uses that type even though its name is not part of the type name.
            // Rate fields pass the long argument form, and value fields pass Length15 and Length2.
            IVerifyChain chainNFeDetImpostoIcmsIcms60HeaderCommand =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new IcmsSt400Chain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new Icms60vBCFCPSTRetpFCPSTRetvFCPSTRetChain(
                                            new Icms60vBCFCPSTRetpFCPSTRetvFCPSTRetChain(
                                                new Icms60vBCFCPSTRetpFCPSTRetvFCPSTRetChain(
                                                    new Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
                                                        new Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
                                                            new Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
                                                                new Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(
                                                                    new Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(null, "3120", "<ICMS60>", "vICMSSubstituto", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                                "3120", "<ICMS60>", "vICMSEfet", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                            "3120", "<ICMS60>", "pICMSEfet", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                                        "3120", "<ICMS60>", "vBCEfet", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                    "3120", "<ICMS60>", "pRedBCEfet", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                                "3120", "<ICMS60>", "vFCPSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                            "3120", "<ICMS60>", "pFCPSTRet", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                        "3120", "<ICMS60>", "vBCFCPSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                    "3120", "<ICMS60>", "vICMSSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                "3120", "<ICMS60>", "pST", true, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                            "3120", "<ICMS60>", "vBCSTRet", true, ChainsConstants.Length15, ChainsConstants.Length2),
                        "3120", "<ICMS60>", "CST", false, ChainsConstants.EnumCst60),
                    "3120", "<ICMS60>", "orig", false, ChainsConstants.EnumOrigNFe400)
                    );
            // Registers the ICMS60 chain under NFeDetImpostoIcmsIcms60HeaderCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms60HeaderCommand), chainNFeDetImpostoIcmsIcms60HeaderCommand);
        }

        /// <summary>
        /// Assembles and registers the ICMS61 chain, code "3121": orig, CST (EnumCst61), then three
        /// NumericDecimalPlacesChain links. adRemICMSRet and vICMSMonoRet are flagged false, like
        /// the core fields of ICMS20, while qBCMonoRet, innermost, is flagged true.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms61Command()
        {
            // qBCMonoRet takes Length15, Length4, true, Length11, Length0, the same arguments as
            // qBCMono in ICMS53. adRemICMSRet uses the rate form shared with the other percentage
            // fields, and vICMSMonoRet uses the two-constant value form.
            IVerifyChain chainNFeDetImpostoIcmsIcms61Command =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        null, "3121", "<ICMS61>", "qBCMonoRet", true, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11, ChainsConstants.Length0),
                                    "3121", "<ICMS61>", "vICMSMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                "3121", "<ICMS61>", "adRemICMSRet", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                            "3121", "<ICMS61>", "CST", false, ChainsConstants.EnumCst61),
                        "3121", "<ICMS61>", "orig", false, ChainsConstants.EnumOrigNFe400)
                    );
            // Registers the ICMS61 chain under NFeDetImpostoIcmsIcms61Command, the last
            // registration in this part of the class.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms61Command), chainNFeDetImpostoIcmsIcms61Command);
        }
        #endregion
        #endregion
    }
}
