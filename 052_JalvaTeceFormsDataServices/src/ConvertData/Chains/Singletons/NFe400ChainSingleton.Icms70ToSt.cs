/*
 * Builds one nested IVerifyChain for each of several ICMS send commands (ICMS70, the ICMS90
 * header, A and B parts, ICMSPart and ICMSST) and stores each one in ChainSingleton.Instance,
 * keyed by the command's Type. Each chain is a single expression in which every node takes the
 * next node as its first constructor argument. Reading from the outside in therefore gives the
 * field order, and the innermost node is the one passed null. RecordNumberChain is always
 * outermost and takes only its next node. Every field node also gets a code string, a group tag, a
 * field name, a boolean and constants that depend on its kind.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFce;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe.Nfe400;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe.Nfe400.Nfce;
using ChainNFe = JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using Chains = JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using CommandsNFe400Send = JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using CommandNFe400 = JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
using CommandNFe400Nfce = JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Nfce;
using CommandNFce400Send = JalvaTec.eForms.DataServices.ConvertData.Commands.NFce400.Send;
using Commands = JalvaTec.eForms.DataServices.ConvertData.Commands;
using CommandsNfce400Send = JalvaTec.eForms.DataServices.ConvertData.Commands.NFce400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        #region Singleton Methods

        /// <summary>
        /// Builds the chain for NFeDetImpostoIcmsIcms70Command and registers it. All 24 field nodes
        /// repeat "3123" and "&lt;ICMS70&gt;", so changing either one means editing every node. The
        /// constants follow a fixed pattern. pICMS passes Length7, Length4, true, Length3, Length2,
        /// which is the form every p-prefixed field in this file uses except pDif. vICMS passes
        /// Length15, Length2, like every v-prefixed field. Enum fields pass a single
        /// ChainsConstants enum, such as EnumCst70 for CST or EnumModBc for modBC.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms70Command()
        {
            // From the outside in, the fields are orig, CST, modBC, pRedBC, vBC, pICMS, vICMS,
            // vBCFCP, pFCP, vFCP, modBCST, pMVAST, pRedBCST, vBCST, pICMSST, vICMSST, vBCFCPST,
            // pFCPST, vFCPST, vICMSDeson, motDesICMS, vICMSSTDeson, motDesICMSST, indDeduzDeson.
            // The boolean is false for orig, CST, modBC, pRedBC, vBC, pICMS, vICMS, modBCST,
            // vBCST, pICMSST and vICMSST, and true for the rest. The two FCP trios and the Deson
            // fields use dedicated classes that accept the same argument shapes as the generic
            // ones, so swapping a class still compiles.
            IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new EnumChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new NumericDecimalPlacesChain(
                                                new Icms70vBCFCPpFCPvFCPChain(
                                                    new Icms70vBCFCPpFCPvFCPChain(
                                                        new Icms70vBCFCPpFCPvFCPChain(
                                                            new EnumChain(
                                                                new NumericDecimalPlacesChain(
                                                                    new NumericDecimalPlacesChain(
                                                                        new NumericDecimalPlacesChain(
                                                                            new NumericDecimalPlacesChain(
                                                                                new NumericDecimalPlacesChain(
                                                                                    new Icms70vBCFCPSTpFCPSTvFCPSTChain(
                                                                                        new Icms70vBCFCPSTpFCPSTvFCPSTChain(
                                                                                            new Icms70vBCFCPSTpFCPSTvFCPSTChain(
                                                                                                new IcmsDesonChain(
                                                                                                    new IcmsDesonChain(
                                                                                                        new IcmsStDesonChain(
                                                                                                            new IcmsStDesonChain(
                                                                                                                new IcmsDesonChain(
                                                                                                                    null,
                                                                                                                    "3123",
                                                                                                                    "<ICMS70>",
                                                                                                                    "indDeduzDeson",
                                                                                                                    true,
                                                                                                                    ChainsConstants.EnumIndDeduzDesonICMSNFe400),
                                                                                                                "3123",
                                                                                                                "<ICMS70>",
                                                                                                                "motDesICMSST",
                                                                                                                true,
                                                                                                                ChainsConstants.EnumMotDesICMS10NFe400),
                                                                                                            "3123",
                                                                                                            "<ICMS70>",
                                                                                                            "vICMSSTDeson",
                                                                                                            true,
                                                                                                            ChainsConstants.Length15,
                                                                                                            ChainsConstants.Length2),
                                                                                                        "3123",
                                                                                                        "<ICMS70>",
                                                                                                        "motDesICMS",
                                                                                                        true,
                                                                                                        ChainsConstants.EnumMotDesICMS70NFe400),
                                                                                                    "3123",
                                                                                                    "<ICMS70>",
                                                                                                    "vICMSDeson",
                                                                                                    true,
                                                                                                    ChainsConstants.Length15,
                                                                                                    ChainsConstants.Length2),
                                                                                                "3123",
                                                                                                "<ICMS70>",
                                                                                                "vFCPST",
                                                                                                true,
                                                                                                ChainsConstants.Length15,
                                                                                                ChainsConstants.Length2),
                                                                                            "3123",
                                                                                            "<ICMS70>",
                                                                                            "pFCPST",
                                                                                            true,
                                                                                            ChainsConstants.Length7,
                                                                                            ChainsConstants.Length4,
                                                                                            true,
                                                                                            ChainsConstants.Length3,
                                                                                            ChainsConstants.Length2),
                                                                                        "3123",
                                                                                        "<ICMS70>",
                                                                                        "vBCFCPST",
                                                                                        true,
                                                                                        ChainsConstants.Length15,
                                                                                        ChainsConstants.Length2),
                                                                                    "3123",
                                                                                    "<ICMS70>",
                                                                                    "vICMSST",
                                                                                    false,
                                                                                    ChainsConstants.Length15,
                                                                                    ChainsConstants.Length2),
                                                                                "3123",
                                                                                "<ICMS70>",
                                                                                "pICMSST",
                                                                                false,
                                                                                ChainsConstants.Length7,
                                                                                ChainsConstants.Length4,
                                                                                true,
                                                                                ChainsConstants.Length3,
                                                                                ChainsConstants.Length2),
                                                                            "3123",
                                                                            "<ICMS70>",
                                                                            "vBCST",
                                                                            false,
                                                                            ChainsConstants.Length15,
                                                                            ChainsConstants.Length2),
                                                                        "3123",
                                                                        "<ICMS70>",
                                                                        "pRedBCST",
                                                                        true,
                                                                        ChainsConstants.Length7,
                                                                        ChainsConstants.Length4,
                                                                        true,
                                                                        ChainsConstants.Length3,
                                                                        ChainsConstants.Length2),
                                                                    "3123",
                                                                    "<ICMS70>",
                                                                    "pMVAST",
                                                                    true,
                                                                    ChainsConstants.Length7,
                                                                    ChainsConstants.Length4,
                                                                    true,
                                                                    ChainsConstants.Length3,
                                                                    ChainsConstants.Length2),
                                                                "3123",
                                                                "<ICMS70>",
                                                                "modBCST",
                                                                false,
                                                                ChainsConstants.EnumModBcSt),
                                                            "3123",
                                                            "<ICMS70>",
                                                            "vFCP",
                                                            true,
                                                            ChainsConstants.Length15,
                                                            ChainsConstants.Length2),
                                                        "3123",
                                                        "<ICMS70>",
                                                        "pFCP",
                                                        true,
                                                        ChainsConstants.Length7,
                                                        ChainsConstants.Length4,
                                                        true,
                                                        ChainsConstants.Length3,
                                                        ChainsConstants.Length2),
                                                    "3123",
                                                    "<ICMS70>",
                                                    "vBCFCP",
                                                    true,
                                                    ChainsConstants.Length15,
                                                    ChainsConstants.Length2),
                                                "3123",
                                                "<ICMS70>",
                                                "vICMS",
                                                false,
                                                ChainsConstants.Length15,
                                                ChainsConstants.Length2),
                                            "3123",
                                            "<ICMS70>",
                                            "pICMS",
                                            false,
                                            ChainsConstants.Length7,
                                            ChainsConstants.Length4,
                                            true,
                                            ChainsConstants.Length3,
                                            ChainsConstants.Length2),
                                        "3123",
                                        "<ICMS70>",
                                        "vBC",
                                        false,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2),
                                    "3123",
                                    "<ICMS70>",
                                    "pRedBC",
                                    false,
                                    ChainsConstants.Length7,
                                    ChainsConstants.Length4,
                                    true,
                                    ChainsConstants.Length3,
                                    ChainsConstants.Length2),
                                "3123",
                                "<ICMS70>",
                                "modBC",
                                false,
                                ChainsConstants.EnumModBc),
                            "3123",
                            "<ICMS70>",
                            "CST",
                            false,
                            ChainsConstants.EnumCst70),
                        "3123",
                        "<ICMS70>",
                        "orig",
                        false,
                        ChainsConstants.EnumOrigNFe400));

            // Register receives the finished chain together with the Type of
            // NFeDetImpostoIcmsIcms70Command. The key is the command class, not the "<ICMS70>"
            // tag. Because of this, the ICMS90 header, A and B commands below each get their own
            // entry even though all three share the "<ICMS90>" tag. The local chain is not used
            // again after this call.
            ChainSingleton.Instance.Register(typeof(CommandsNFe400Send.NFeDetImpostoIcmsIcms70Command), chain);
        }

        /// <summary>
        /// Builds the chain for the ICMS90 header command, which carries only orig, CST and the
        /// five Deson fields under code "3126". ICMS90 fields are spread over three commands: this
        /// header ("3126"), part A ("3127") and part B ("3128"). Each is registered on its own, and
        /// all three use the tag "&lt;ICMS90&gt;". Here motDesICMS takes EnumMotDesICMS90NFe400,
        /// while motDesICMSST takes EnumMotDesICMS10NFe400, the same enum constant that the ICMS70
        /// chain passes for that field.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms90HeaderCommand()
        {
            // From the outside in, the fields are orig, CST, vICMSDeson, motDesICMS, vICMSSTDeson,
            // motDesICMSST, indDeduzDeson. orig and CST pass false, and all five Deson fields pass
            // true. IcmsDesonChain and IcmsStDesonChain are each built in two shapes: with
            // Length15, Length2 for the value fields and with a single enum constant for the
            // motive and indicator fields. This Deson tail matches the ICMS70 tail in order and
            // constants, except for motDesICMS's enum, so a change to it belongs in both methods.
            IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new IcmsDesonChain(
                                new IcmsDesonChain(
                                    new IcmsStDesonChain(
                                        new IcmsStDesonChain(
                                            new IcmsDesonChain(
                                                null,
                                                "3126", "<ICMS90>",
                                                "indDeduzDeson",
                                                true,
                                                ChainsConstants.EnumIndDeduzDesonICMSNFe400),
                                            "3126", "<ICMS90>",
                                            "motDesICMSST",
                                            true,
                                            ChainsConstants.EnumMotDesICMS10NFe400),
                                        "3126", "<ICMS90>",
                                        "vICMSSTDeson",
                                        true,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2),
                                    "3126", "<ICMS90>",
                                    "motDesICMS",
                                    true,
                                    ChainsConstants.EnumMotDesICMS90NFe400),
                                "3126", "<ICMS90>",
                                "vICMSDeson",
                                true,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "3126", "<ICMS90>",
                            "CST",
                            false,
                            ChainsConstants.EnumCst90),
                        "3126", "<ICMS90>",
                        "orig",
                        false,
                        ChainsConstants.EnumOrigNFe400));

            // Stores the header chain under the Type of NFeDetImpostoIcmsIcms90HeaderCommand. Part
            // A and part B register under their own command types, so a lookup by this type
            // returns only the seven header fields.
            ChainSingleton.Instance.Register(typeof(CommandsNFe400Send.NFeDetImpostoIcmsIcms90HeaderCommand), chain);
        }

        /// <summary>
        /// Builds the chain for ICMS90 part A under code "3127". This chain has no orig or CST
        /// node; it starts at modBC. It covers the base ICMS values, then the vBCFCP/pFCP/vFCP trio
        /// through Icms90AvBCFCPpFCPvFCPChain, then cBenefRBC through CharactersChain with Length8
        /// and Length10. After that come the vICMSOp/pDif/vICMSDif trio through
        /// Icms90AvICMSOppDifvICMSDifChain and the pFCPDif/vFCPDif/vFCPEfet trio through
        /// Icms90ApFCPDifvFCPDifvFCPEfetChain.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms90ACommand()
        {
            // From the outside in, the fields are modBC, vBC, pRedBC, pICMS, vICMS, vBCFCP, pFCP,
            // vFCP, cBenefRBC, vICMSOp, pDif, vICMSDif, pFCPDif, vFCPDif, vFCPEfet. The boolean is
            // false only for modBC, vBC, pICMS and vICMS. pRedBC passes true here, whereas pRedBC
            // in the ICMS70 chain passes false. pDif is the only p-prefixed field that takes
            // TDec0302a04Max100NFe and msgTDec0302a04Max100NFe instead of the five Length
            // constants.
            IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new Icms90AvBCFCPpFCPvFCPChain(
                                            new Icms90AvBCFCPpFCPvFCPChain(
                                                new Icms90AvBCFCPpFCPvFCPChain(
                                                    new CharactersChain(
                                                        new Icms90AvICMSOppDifvICMSDifChain(
                                                            new Icms90AvICMSOppDifvICMSDifChain(
                                                                new Icms90AvICMSOppDifvICMSDifChain(
                                                                    new Icms90ApFCPDifvFCPDifvFCPEfetChain(
                                                                        new Icms90ApFCPDifvFCPDifvFCPEfetChain(
                                                                            new Icms90ApFCPDifvFCPDifvFCPEfetChain(
                                                                                null,
                                                                                "3127",
                                                                                "<ICMS90>",
                                                                                "vFCPEfet",
                                                                                true,
                                                                                ChainsConstants.Length15,
                                                                                ChainsConstants.Length2),
                                                                            "3127",
                                                                            "<ICMS90>",
                                                                            "vFCPDif",
                                                                            true,
                                                                            ChainsConstants.Length15,
                                                                            ChainsConstants.Length2),
                                                                        "3127",
                                                                        "<ICMS90>",
                                                                        "pFCPDif",
                                                                        true,
                                                                        ChainsConstants.Length7,
                                                                        ChainsConstants.Length4,
                                                                        true,
                                                                        ChainsConstants.Length3,
                                                                        ChainsConstants.Length2),
                                                                    "3127",
                                                                    "<ICMS90>",
                                                                    "vICMSDif",
                                                                    true,
                                                                    ChainsConstants.Length15,
                                                                    ChainsConstants.Length2),
                                                                "3127",
                                                                "<ICMS90>",
                                                                "pDif",
                                                                true,
                                                                ChainsConstants.TDec0302a04Max100NFe,
                                                                ChainsConstants.msgTDec0302a04Max100NFe),
                                                            "3127",
                                                            "<ICMS90>",
                                                            "vICMSOp",
                                                            true,
                                                            ChainsConstants.Length15,
                                                            ChainsConstants.Length2),
                                                        "3127",
                                                        "<ICMS90>",
                                                        "cBenefRBC",
                                                        true, ChainsConstants.Length8, ChainsConstants.Length10),
                                                    "3127",
                                                    "<ICMS90>",
                                                    "vFCP",
                                                    true,
                                                    ChainsConstants.Length15,
                                                    ChainsConstants.Length2),
                                                "3127",
                                                "<ICMS90>",
                                                "pFCP",
                                                true,
                                                ChainsConstants.Length7,
                                                ChainsConstants.Length4,
                                                true,
                                                ChainsConstants.Length3,
                                                ChainsConstants.Length2),
                                            "3127",
                                            "<ICMS90>",
                                            "vBCFCP",
                                            true,
                                            ChainsConstants.Length15,
                                            ChainsConstants.Length2),
                                        "3127",
                                        "<ICMS90>",
                                        "vICMS",
                                        false,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2),
                                    "3127",
                                    "<ICMS90>",
                                    "pICMS",
                                    false,
                                    ChainsConstants.Length7,
                                    ChainsConstants.Length4,
                                    true,
                                    ChainsConstants.Length3,
                                    ChainsConstants.Length2),
                                "3127",
                                "<ICMS90>",
                                "pRedBC",
                                true,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "3127",
                            "<ICMS90>",
                            "vBC",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2),
                        "3127",
                        "<ICMS90>",
                        "modBC",
                        false,
                        ChainsConstants.EnumModBc));

            // Stores the part A chain under the Type of NFeDetImpostoIcmsIcms90ACommand. It is a
            // separate entry from the header and part B, even though all three share the
            // "<ICMS90>" tag.
            ChainSingleton.Instance.Register(typeof(CommandsNFe400Send.NFeDetImpostoIcmsIcms90ACommand), chain);
        }

        /// <summary>
        /// Builds the chain for ICMS90 part B under code "3128", covering only the ST block from
        /// modBCST through vFCPST. Its vBCFCPST/pFCPST/vFCPST trio uses
        /// Icms90BvBCFCPSTpFCPSTvFCPSTChain, while the ICMS70 chain uses its own Icms70 trio class
        /// for the same three fields.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms90BCommand()
        {
            // From the outside in, the fields are modBCST, pMVAST, pRedBCST, vBCST, pICMSST,
            // vICMSST, vBCFCPST, pFCPST, vFCPST. The boolean is false for modBCST, vBCST, pICMSST
            // and vICMSST, and true for the other five. This sequence and its constants match the
            // ICMS70 chain's segment from modBCST to vFCPST. The only differences are the code,
            // the tag and the trio class, so an edit to one segment likely applies to the other.
            IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new Icms90BvBCFCPSTpFCPSTvFCPSTChain(
                                                new Icms90BvBCFCPSTpFCPSTvFCPSTChain(
                                                    new Icms90BvBCFCPSTpFCPSTvFCPSTChain(
                                                        null,
                                                        "3128",
                                                        "<ICMS90>",
                                                        "vFCPST",
                                                        true,
                                                        ChainsConstants.Length15,
                                                        ChainsConstants.Length2),
                                                    "3128",
                                                    "<ICMS90>",
                                                    "pFCPST",
                                                    true,
                                                    ChainsConstants.Length7,
                                                    ChainsConstants.Length4,
                                                    true,
                                                    ChainsConstants.Length3,
                                                    ChainsConstants.Length2),
                                                "3128",
                                                "<ICMS90>",
                                                "vBCFCPST",
                                                true,
                                                ChainsConstants.Length15,
                                                ChainsConstants.Length2),
                                            "3128",
                                            "<ICMS90>",
                                            "vICMSST",
                                            false,
                                            ChainsConstants.Length15,
                                            ChainsConstants.Length2),
                                        "3128",
                                        "<ICMS90>",
                                        "pICMSST",
                                        false,
                                        ChainsConstants.Length7,
                                        ChainsConstants.Length4,
                                        true,
                                        ChainsConstants.Length3,
                                        ChainsConstants.Length2),
                                    "3128",
                                    "<ICMS90>",
                                    "vBCST",
                                    false,
                                    ChainsConstants.Length15,
                                    ChainsConstants.Length2),
                                "3128",
                                "<ICMS90>",
                                "pRedBCST",
                                true,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "3128",
                            "<ICMS90>",
                            "pMVAST",
                            true,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2),
                        "3128",
                        "<ICMS90>",
                        "modBCST",
                        false,
                        ChainsConstants.EnumModBcSt));

            // Stores the part B chain under the Type of NFeDetImpostoIcmsIcms90BCommand,
            // completing the three separate ICMS90 entries.
            ChainSingleton.Instance.Register(typeof(CommandsNFe400Send.NFeDetImpostoIcmsIcms90BCommand), chain);
        }

        /// <summary>
        /// Builds the chain for NFeDetImpostoIcmsIcmsPartCommand, with 21 field nodes that all
        /// carry "3130" and "&lt;ICMSPart&gt;". CST takes EnumCstICMSPartNFe400, and motDesICMS
        /// takes EnumMotDesICMSPartNFe400. There are no vICMSSTDeson or motDesICMSST nodes, so the
        /// only Deson fields are vICMSDeson, motDesICMS and indDeduzDeson. The FCPST trio uses
        /// IcmsPartBvBCFCPSTpFCPSTvFCPSTChain.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcmsPartCommand()
        {
            // From the outside in, the fields are orig, CST, modBC, vBC, pRedBC, pICMS, vICMS,
            // modBCST, pMVAST, pRedBCST, vBCST, pICMSST, vICMSST, pBCOp, UFST, vBCFCPST, pFCPST,
            // vFCPST, vICMSDeson, motDesICMS, indDeduzDeson. Here vBC comes before pRedBC, the
            // reverse of the ICMS70 chain. UFST is an EnumChain over EnumUfNFe400. The boolean is
            // false for orig, CST, modBC, vBC, pICMS, vICMS, modBCST, vBCST, pICMSST, vICMSST,
            // pBCOp and UFST, and true for the rest.
            IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new EnumChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new NumericDecimalPlacesChain(
                                                new EnumChain(
                                                    new NumericDecimalPlacesChain(
                                                        new NumericDecimalPlacesChain(
                                                            new NumericDecimalPlacesChain(
                                                                new NumericDecimalPlacesChain(
                                                                    new NumericDecimalPlacesChain(
                                                                        new NumericDecimalPlacesChain(
                                                                            new EnumChain(
                                                                                new IcmsPartBvBCFCPSTpFCPSTvFCPSTChain(
                                                                                    new IcmsPartBvBCFCPSTpFCPSTvFCPSTChain(
                                                                                        new IcmsPartBvBCFCPSTpFCPSTvFCPSTChain(
                                                                                            new IcmsDesonChain(
                                                                                                new IcmsDesonChain(
                                                                                                    new IcmsDesonChain(
                                                                                                        null,
                                                                                                        "3130",
                                                                                                        "<ICMSPart>",
                                                                                                        "indDeduzDeson",
                                                                                                        true,
                                                                                                        ChainsConstants.EnumIndDeduzDesonICMSNFe400),
                                                                                                    "3130",
                                                                                                    "<ICMSPart>",
                                                                                                    "motDesICMS",
                                                                                                    true,
                                                                                                    ChainsConstants.EnumMotDesICMSPartNFe400),
                                                                                                "3130",
                                                                                                "<ICMSPart>",
                                                                                                "vICMSDeson",
                                                                                                true,
                                                                                                ChainsConstants.Length15,
                                                                                                ChainsConstants.Length2),
                                                                                            "3130",
                                                                                            "<ICMSPart>",
                                                                                            "vFCPST",
                                                                                            true,
                                                                                            ChainsConstants.Length15,
                                                                                            ChainsConstants.Length2),
                                                                                        "3130",
                                                                                        "<ICMSPart>",
                                                                                        "pFCPST",
                                                                                        true,
                                                                                        ChainsConstants.Length7,
                                                                                        ChainsConstants.Length4,
                                                                                        true,
                                                                                        ChainsConstants.Length3,
                                                                                        ChainsConstants.Length2),
                                                                                    "3130",
                                                                                    "<ICMSPart>",
                                                                                    "vBCFCPST",
                                                                                    true,
                                                                                    ChainsConstants.Length15,
                                                                                    ChainsConstants.Length2),
                                                                                "3130",
                                                                                "<ICMSPart>",
                                                                                "UFST",
                                                                                false,
                                                                                ChainsConstants.EnumUfNFe400),
                                                                            "3130",
                                                                            "<ICMSPart>",
                                                                            "pBCOp",
                                                                            false,
                                                                            ChainsConstants.Length7,
                                                                            ChainsConstants.Length4,
                                                                            true,
                                                                            ChainsConstants.Length3,
                                                                            ChainsConstants.Length2),
                                                                        "3130",
                                                                        "<ICMSPart>",
                                                                        "vICMSST",
                                                                        false,
                                                                        ChainsConstants.Length15,
                                                                        ChainsConstants.Length2),
                                                                    "3130",
                                                                    "<ICMSPart>",
                                                                    "pICMSST",
                                                                    false,
                                                                    ChainsConstants.Length7,
                                                                    ChainsConstants.Length4,
                                                                    true,
                                                                    ChainsConstants.Length3,
                                                                    ChainsConstants.Length2),
                                                                "3130",
                                                                "<ICMSPart>",
                                                                "vBCST",
                                                                false,
                                                                ChainsConstants.Length15,
                                                                ChainsConstants.Length2),
                                                            "3130",
                                                            "<ICMSPart>",
                                                            "pRedBCST",
                                                            true,
                                                            ChainsConstants.Length7,
                                                            ChainsConstants.Length4,
                                                            true,
                                                            ChainsConstants.Length3,
                                                            ChainsConstants.Length2),
                                                        "3130",
                                                        "<ICMSPart>",
                                                        "pMVAST",
                                                        true,
                                                        ChainsConstants.Length7,
                                                        ChainsConstants.Length4,
                                                        true,
                                                        ChainsConstants.Length3,
                                                        ChainsConstants.Length2),
                                                    "3130",
                                                    "<ICMSPart>",
                                                    "modBCST",
                                                    false,
                                                    ChainsConstants.EnumModBcSt),
                                                "3130",
                                                "<ICMSPart>",
                                                "vICMS",
                                                false,
                                                ChainsConstants.Length15,
                                                ChainsConstants.Length2),
                                            "3130",
                                            "<ICMSPart>",
                                            "pICMS",
                                            false,
                                            ChainsConstants.Length7,
                                            ChainsConstants.Length4,
                                            true,
                                            ChainsConstants.Length3,
                                            ChainsConstants.Length2),
                                        "3130",
                                        "<ICMSPart>",
                                        "pRedBC",
                                        true,
                                        ChainsConstants.Length7,
                                        ChainsConstants.Length4,
                                        true,
                                        ChainsConstants.Length3,
                                        ChainsConstants.Length2),
                                    "3130",
                                    "<ICMSPart>",
                                    "vBC",
                                    false,
                                    ChainsConstants.Length15,
                                    ChainsConstants.Length2),
                                "3130",
                                "<ICMSPart>",
                                "modBC",
                                false,
                                ChainsConstants.EnumModBc),
                            "3130",
                            "<ICMSPart>",
                            "CST",
                            false,
                            ChainsConstants.EnumCstICMSPartNFe400),
                        "3130",
                        "<ICMSPart>",
                        "orig",
                        false,
                        ChainsConstants.EnumOrigNFe400));

            // Stores the ICMSPart chain under the Type of NFeDetImpostoIcmsIcmsPartCommand. Its
            // code "3130" and tag "<ICMSPart>" are not used by any other chain in this class.
            ChainSingleton.Instance.Register(typeof(CommandsNFe400Send.NFeDetImpostoIcmsIcmsPartCommand), chain);
        }

        /// <summary>
        /// Builds the chain for NFeDetImpostoIcmsIcmsSTCommand, with 15 field nodes that all carry
        /// "3133" and "&lt;ICMSST&gt;". CST takes EnumCstICMSSTNFe400. Unlike the other groups, it
        /// has no modBC, pICMS or Deson fields. Instead it lists the Ret and Dest values, then the
        /// vBCFCPSTRet/pFCPSTRet/vFCPSTRet trio through IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain,
        /// then pST and vICMSSubstituto, and finally the four Efet fields.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcmsSTCommand()
        {
            // From the outside in, the fields are orig, CST, vBCSTRet, vICMSSTRet, vBCSTDest,
            // vICMSSTDest, vBCFCPSTRet, pFCPSTRet, vFCPSTRet, pST, vICMSSubstituto, pRedBCEfet,
            // vBCEfet, pICMSEfet, vICMSEfet. The boolean is false for orig, CST and the four
            // Ret/Dest values, and true for the nine after them. pST and vICMSSubstituto use the
            // generic NumericDecimalPlacesChain, between two dedicated groups. All four Efet
            // fields use IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain.
            IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(
                                                new IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(
                                                    new IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(
                                                        new NumericDecimalPlacesChain(
                                                            new NumericDecimalPlacesChain(
                                                                new IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain(
                                                                    new IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain(
                                                                        new IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain(
                                                                            new IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain(
                                                                                null,
                                                                                "3133",
                                                                                "<ICMSST>",
                                                                                "vICMSEfet",
                                                                                true,
                                                                                ChainsConstants.Length15,
                                                                                ChainsConstants.Length2),
                                                                            "3133",
                                                                            "<ICMSST>",
                                                                            "pICMSEfet",
                                                                            true,
                                                                            ChainsConstants.Length7,
                                                                            ChainsConstants.Length4,
                                                                            true,
                                                                            ChainsConstants.Length3,
                                                                            ChainsConstants.Length2),
                                                                        "3133",
                                                                        "<ICMSST>",
                                                                        "vBCEfet",
                                                                        true,
                                                                        ChainsConstants.Length15,
                                                                        ChainsConstants.Length2),
                                                                    "3133",
                                                                    "<ICMSST>",
                                                                    "pRedBCEfet",
                                                                    true,
                                                                    ChainsConstants.Length7,
                                                                    ChainsConstants.Length4,
                                                                    true,
                                                                    ChainsConstants.Length3,
                                                                    ChainsConstants.Length2),
                                                                "3133",
                                                                "<ICMSST>",
                                                                "vICMSSubstituto",
                                                                true,
                                                                ChainsConstants.Length15,
                                                                ChainsConstants.Length2),
                                                            "3133",
                                                            "<ICMSST>",
                                                            "pST",
                                                            true,
                                                            ChainsConstants.Length7,
                                                            ChainsConstants.Length4,
                                                            true,
                                                            ChainsConstants.Length3,
                                                            ChainsConstants.Length2),
                                                        "3133",
                                                        "<ICMSST>",
                                                        "vFCPSTRet",
                                                        true,
                                                        ChainsConstants.Length15,
                                                        ChainsConstants.Length2),
                                                    "3133",
                                                    "<ICMSST>",
                                                    "pFCPSTRet",
                                                    true,
                                                    ChainsConstants.Length7,
                                                    ChainsConstants.Length4,
                                                    true,
                                                    ChainsConstants.Length3,
                                                    ChainsConstants.Length2),
                                                "3133",
                                                "<ICMSST>",
                                                "vBCFCPSTRet",
                                                true,
                                                ChainsConstants.Length15,
                                                ChainsConstants.Length2),
                                            "3133",
                                            "<ICMSST>",
                                            "vICMSSTDest",
                                            false,
                                            ChainsConstants.Length15,
                                            ChainsConstants.Length2),
                                        "3133",
                                        "<ICMSST>",
                                        "vBCSTDest",
                                        false,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2),
                                    "3133",
                                    "<ICMSST>",
                                    "vICMSSTRet",
                                    false,
                                    ChainsConstants.Length15,
                                    ChainsConstants.Length2),
                                "3133",
                                "<ICMSST>",
                                "vBCSTRet",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "3133",
                            "<ICMSST>",
                            "CST",
                            false,
                            ChainsConstants.EnumCstICMSSTNFe400),
                        "3133",
                        "<ICMSST>",
                        "orig",
                        false,
                        ChainsConstants.EnumOrigNFe400));

            // Stores the ICMSST chain under the Type of NFeDetImpostoIcmsIcmsSTCommand. Like the
            // other four methods, it does nothing after registering, so the singleton entry is the
            // method's only effect.
            ChainSingleton.Instance.Register(typeof(CommandsNFe400Send.NFeDetImpostoIcmsIcmsSTCommand), chain);
        }
        #endregion
    }
}
