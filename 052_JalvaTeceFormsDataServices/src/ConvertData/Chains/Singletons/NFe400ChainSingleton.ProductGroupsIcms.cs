/*
 * Builds field validation chains for NFe 4.00 product groups and registers each one in
 * ChainSingleton.Instance under its command type. The product groups are vehicle, medicine,
 * weapon, and fuel with its CIDE, meter and origin subgroups; the detail tax records are vTotTrib
 * and ICMS00, 02, 10 and 15. Every method nests one chain object per field, ends at a null
 * innermost link, and wraps the result in a RecordNumberChain. Each method registers a different
 * command type, so none replaces another's chain here. The methods are private, so only code
 * inside NFe400ChainSingleton can call them.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.DFe;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe.Icms;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe.Ipi;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe.Issqn;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det.Prod;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {

         
        /// <summary>
        /// Every argument list in this chain repeats code "3010", tag "&lt;veicProd&gt;" and false,
        /// and only the field name and its bounds change from one list to the next.
        /// </summary>
        private static void RegisterNFeDetProdVeicProdCommand()
        {
            // Each constructor takes the next chain as its first argument, so the chain is built
            // inside out. The innermost constructor gets null and the first argument list below
            // it. Each constructor further out gets the next list in turn. The field lists
            // therefore read in the reverse of the constructor lines. Here the innermost EnumChain
            // pairs with the "tpRest" list, and the second EnumChain from the top pairs with
            // "tpOp". Adding or removing a constructor without the matching argument list shifts
            // every pairing after it. RecordNumberChain takes only the inner chain, so it has no
            // field list of its own.
            IVerifyChain chain =
               new RecordNumberChain(
               new EnumChain(
               new CharactersChain(
               new CharactersChain(
               new CharactersChain(
               new CharactersChain(
               new CharactersChain(
               new CharactersChain(
               new CharactersChain(
               new CharactersChain(
               new EnumChain(
               new CharactersChain(
               new CharactersChain(
               new CharactersChain(
               new NumericIntegerWithZeroChain(
               new NumericIntegerWithZeroChain(
               new CharactersChain(
               new NumericIntegerWithZeroChain(
               new NumericIntegerWithZeroChain(
               new EnumChain(
               new EnumChain(
               new NumericIntegerWithZeroChain(
               new NumericIntegerWithZeroChain(
               new NumericIntegerWithZeroChain(
               new EnumChain(null,
               "3010", "<veicProd>", "tpRest",false, ChainsConstants.EnumVeicProdTpRest),
               "3010", "<veicProd>", "lota",false, ChainsConstants.Length1,ChainsConstants.Length3),
               "3010", "<veicProd>", "cCorDENATRAN",false,ChainsConstants.Length1,ChainsConstants.Length2),
               "3010", "<veicProd>", "cMod",false,ChainsConstants.Length1,ChainsConstants.Length6),
                           "3010", "<veicProd>", "condVeic",false, ChainsConstants.EnumCondVeic),
                           "3010", "<veicProd>", "VIN",false, ChainsConstants.EnumVIN),
                           "3010", "<veicProd>", "espVeic",false,ChainsConstants.Length1,ChainsConstants.Length1),
                           "3010", "<veicProd>", "tpVeic",false, ChainsConstants.Length1,ChainsConstants.Length2),
                           "3010", "<veicProd>", "tpPint",false, ChainsConstants.Length1,ChainsConstants.Length1),
                           "3010", "<veicProd>", "anoFab",false, ChainsConstants.Length4,ChainsConstants.Length4),
                           "3010", "<veicProd>", "anoMod",false, ChainsConstants.Length4,ChainsConstants.Length4),
                           "3010", "<veicProd>", "dist", false, ChainsConstants.Length1,ChainsConstants.Length4),
                           "3010", "<veicProd>", "CMT",false, ChainsConstants.Length1,ChainsConstants.Length9),
                           "3010", "<veicProd>", "nMotor",false, ChainsConstants.Length1,ChainsConstants.Length21),
                           "3010", "<veicProd>", "tpComb",false, ChainsConstants.EnumTpCombNFe400),
                           "3010", "<veicProd>", "nSerie",false, ChainsConstants.Length1,ChainsConstants.Length9),
                           "3010", "<veicProd>", "pesoB",false, ChainsConstants.Length1,ChainsConstants.Length9),
                           "3010", "<veicProd>", "pesoL",false, ChainsConstants.Length1,ChainsConstants.Length9),
                           "3010", "<veicProd>", "cilin",false, ChainsConstants.Length1,ChainsConstants.Length4),
                           "3010", "<veicProd>", "pot",false, ChainsConstants.Length1,ChainsConstants.Length4),
                           "3010", "<veicProd>", "xCor",false, ChainsConstants.Length1,ChainsConstants.Length40),
                           "3010", "<veicProd>", "cCor",false, ChainsConstants.Length1,ChainsConstants.Length4),
                           "3010", "<veicProd>", "chassi",false, ChainsConstants.Length17,ChainsConstants.Length17),
                           "3010", "<veicProd>", "tpOp", false, ChainsConstants.EnumTpOp
                       ));

            // The registration key is the command type, not the "3010" code that each field list
            // repeats.
            ChainSingleton.Instance.Register(typeof(NFeDetProdVeicProdCommand), chain);
        }



        /// <summary>
        /// Medicine group under code "3020" and tag "&lt;med&gt;", built from three field links.
        /// </summary>
        private static void RegisterNFeDetProdMedCommand()
        {
            // Innermost first: CharactersChain gets xMotivoIsencao, NumericDecimalPlacesChain gets
            // vPMC with Length15 and Length2, and the outer RegexPatternChain gets cProdANVISA
            // with a pattern constant and its message constant. The argument shape follows the
            // link type: two length constants for the characters and decimal links, a pattern and
            // a message for the regex link. Only xMotivoIsencao passes true in the boolean
            // position.
            IVerifyChain chain =
                new RecordNumberChain(
                new RegexPatternChain(
                new NumericDecimalPlacesChain(
                new CharactersChain(null,
                            "3020", "<med>", "xMotivoIsencao", true, ChainsConstants.Length1,ChainsConstants.Length255),
                            "3020", "<med>", "vPMC", false, ChainsConstants.Length15,ChainsConstants.Length2),
                            "3020", "<med>", "cProdANVISA", false, ChainsConstants.cProdAnvisa400, ChainsConstants.cProdAnvisaMsg
                        ));
            // Registered under NFeDetProdMedCommand; the regex link for cProdANVISA sits directly
            // inside RecordNumberChain.
            ChainSingleton.Instance.Register(typeof(NFeDetProdMedCommand), chain);
        }

        /// <summary>
        /// Weapon group under code "3030" and tag "&lt;arma&gt;"; every list passes false.
        /// </summary>
        private static void RegisterNFeDetProdArmaCommand()
        {
            // Innermost first: descr, nCano and nSerie go to the three CharactersChain links, and
            // tpArma with its enum constant goes to the outer EnumChain. descr's upper bound,
            // Length256, is the largest length constant passed in this file.
            IVerifyChain chain =
                new RecordNumberChain(
                new EnumChain(
                new CharactersChain(
                new CharactersChain(
                new CharactersChain(null,
                            "3030", "<arma>", "descr", false, ChainsConstants.Length1,ChainsConstants.Length256),
                            "3030", "<arma>", "nCano", false, ChainsConstants.Length1,ChainsConstants.Length15),
                            "3030", "<arma>", "nSerie", false, ChainsConstants.Length1,ChainsConstants.Length15),
                            "3030", "<arma>", "tpArma", false, ChainsConstants.EnumTpArma
                        ));

            // Registered under NFeDetProdArmaCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetProdArmaCommand), chain);
        }



        /// <summary>
        /// Fuel header group under code "3040" and tag "&lt;comb&gt;", with ten field links.
        /// </summary>
        private static void RegisterNFeDetProdCombHeaderCommand()
        {
            // Innermost first: pBio goes to RegexPatternChain and UFCons to EnumChain. qTemp goes
            // to NumericDecimalPlacesChain with Length16 and Length4, and CODIF goes to
            // NumericIntegerWithoutZeroChain with Length21 and false. vPart is a decimal link, and
            // pGNi, pGNn and pGLP are regex links sharing one pattern and message. descANP is a
            // characters link from Length2 to Length95, and cProdANP is the outer regex link. Only
            // UFCons, descANP and cProdANP pass false; the other seven pass true.
            IVerifyChain chain =
                new RecordNumberChain(
                new RegexPatternChain(
                new CharactersChain(
                new RegexPatternChain(
                new RegexPatternChain(
                new RegexPatternChain(
                new NumericDecimalPlacesChain(
                new NumericIntegerWithoutZeroChain(
                new NumericDecimalPlacesChain(
                new EnumChain(
                new RegexPatternChain(null,
                            "3040", "<comb>", "pBio", true, ChainsConstants.TDec03v00a04Max100Opc, ChainsConstants.msgTDec03v00a04Max100Opc),
                            "3040", "<comb>", "UFCons", false, ChainsConstants.EnumUf),
                            "3040", "<comb>", "qTemp", true, ChainsConstants.Length16,ChainsConstants.Length4),
                            "3040", "<comb>", "CODIF", true, ChainsConstants.Length21, false),
                            "3040", "<comb>", "vPart", true, ChainsConstants.Length15,ChainsConstants.Length2),
                            "3040", "<comb>", "pGNi", true, ChainsConstants.TDec0302a04Max100NFe, ChainsConstants.msgTDec0302a04Max100NFe),
                            "3040", "<comb>", "pGNn", true, ChainsConstants.TDec0302a04Max100NFe, ChainsConstants.msgTDec0302a04Max100NFe),
                           "3040", "<comb>", "pGLP", true, ChainsConstants.TDec0302a04Max100NFe, ChainsConstants.msgTDec0302a04Max100NFe),
                           "3040", "<comb>", "descANP", false, ChainsConstants.Length2,ChainsConstants.Length95),
                           "3040", "<comb>", "cProdANP", false, ChainsConstants.cProdANP, ChainsConstants.cProdANPMessage
                           ));
            // Registered under NFeDetProdCombHeaderCommand; the CIDE, meter and origin subgroups
            // below get chains of their own.
            ChainSingleton.Instance.Register(typeof(NFeDetProdCombHeaderCommand), chain);
        }

        /// <summary>
        /// CIDE subgroup under code "3041"; its qTemp list uses Length15 and Length2 and false,
        /// unlike the qTemp in the "&lt;comb&gt;" chain, and the two chains are kept apart by their
        /// command types.
        /// </summary>
        private static void RegisterNFeDetProdCombCideCommand()
        {
            // Three decimal links, innermost first qTemp, vAliqProd and qBCProd. Only vAliqProd
            // adds the trailing arguments true and Length11, so NumericDecimalPlacesChain accepts
            // both the short and the extended argument list.
            IVerifyChain chain =
               new RecordNumberChain(
               new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(null,
                            "3041", "<CIDE>", "qTemp", false, ChainsConstants.Length15,ChainsConstants.Length2),
                            "3041", "<CIDE>", "vAliqProd", false,ChainsConstants.Length15,ChainsConstants.Length4,true, ChainsConstants.Length11),
                            "3041", "<CIDE>", "qBCProd", false, ChainsConstants.Length16,ChainsConstants.Length4));

            // Registered under NFeDetProdCombCideCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetProdCombCideCommand), chain);
        }


        /// <summary>
        /// Meter subgroup under code "3042" and tag "&lt;encerrante&gt;", with five field links.
        /// </summary>
        private static void RegisterNFeDetProdCombEncerranteCommand()
        {
            // Innermost first: vEncFin and vEncIni go to the two NumericDecimalPlacesChain links
            // with Length15 and Length3. nTanque, nBomba and nBico go to the three
            // NumericIntegerWithZeroChain links with Length1 to Length3. nBomba is the only list
            // passing true.
            IVerifyChain chain =
               new RecordNumberChain(
               new NumericIntegerWithZeroChain(
               new NumericIntegerWithZeroChain(
               new NumericIntegerWithZeroChain(
               new NumericDecimalPlacesChain(
               new NumericDecimalPlacesChain(null,
                           "3042", "<encerrante>", "vEncFin", false, ChainsConstants.Length15,ChainsConstants.Length3),
                           "3042", "<encerrante>", "vEncIni", false, ChainsConstants.Length15,ChainsConstants.Length3),
                           "3042", "<encerrante>", "nTanque", false, ChainsConstants.Length1,ChainsConstants.Length3),
                           "3042", "<encerrante>", "nBomba", true, ChainsConstants.Length1,ChainsConstants.Length3),
                           "3042", "<encerrante>", "nBico", false, ChainsConstants.Length1,ChainsConstants.Length3));

            // Registered under NFeDetProdCombEncerranteCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetProdCombEncerranteCommand), chain);
        }


        /// <summary>
        /// Origin subgroup under code "3043" and tag "&lt;origComb&gt;"; all three lists pass
        /// false.
        /// </summary>
        private static void RegisterNFeDetProdCombOrigCombCommand()
        {
            // Innermost first: pOrig goes to RegexPatternChain with the same pattern and message
            // constants as pBio in the "<comb>" chain, then cUFOrig and indImport go to the two
            // EnumChain links.
            IVerifyChain chain =
               new RecordNumberChain(
               new EnumChain(
               new EnumChain(
               new RegexPatternChain(null,
                           "3043", "<origComb>", "pOrig", false, ChainsConstants.TDec03v00a04Max100Opc, ChainsConstants.msgTDec03v00a04Max100Opc),
                           "3043", "<origComb>", "cUFOrig", false, ChainsConstants.EnumCUf),
                           "3043", "<origComb>", "indImport", false, ChainsConstants.EnumIndImport));

            // Registered under NFeDetProdCombOrigCombCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetProdCombOrigCombCommand), chain);
        }

        /// <summary>
        /// Tax total record under code "3090" and tag "&lt;imposto&gt;".
        /// </summary>
        private static void RegisterNFeDetImpostoVTotTribCommand()
        {
            // A single field still goes inside RecordNumberChain: vTotTrib is the only link, a
            // decimal one with Length15, Length2 and true.
            IVerifyChain chain =
               new RecordNumberChain(
               new NumericDecimalPlacesChain(null,
                           "3090", "<imposto>", "vTotTrib", true, ChainsConstants.Length15,ChainsConstants.Length2));

            // Registered under NFeDetImpostoVTotTribCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoVTotTribCommand), chain);
        }



        /// <summary>
        /// ICMS00 record under code "3100", with eight field links.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms00Command()
        {
            // Innermost first: vFCP and pFCP go to the two Icms00pFCPvFCPChain links instead of
            // the generic decimal link. vICMS, pICMS and vBC go to NumericDecimalPlacesChain, and
            // modBC, CST and orig go to the three EnumChain links. The p-prefixed lists pass
            // Length7, Length4, true, Length3, Length2, while the v-prefixed ones pass only
            // Length15, Length2. Only vFCP and pFCP pass true in the fourth position.
            IVerifyChain chain =
                new RecordNumberChain(
                new EnumChain(
                new EnumChain(
                new EnumChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new Icms00pFCPvFCPChain(
                new Icms00pFCPvFCPChain(null,
                                "3100", "<ICMS00>", "vFCP", true, ChainsConstants.Length15,ChainsConstants.Length2),
                                "3100", "<ICMS00>", "pFCP", true, ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                "3100", "<ICMS00>", "vICMS", false, ChainsConstants.Length15,ChainsConstants.Length2),
                                "3100", "<ICMS00>", "pICMS", false, ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                "3100", "<ICMS00>", "vBC", false, ChainsConstants.Length15,ChainsConstants.Length2),
                                "3100", "<ICMS00>", "modBC", false, ChainsConstants.EnumModBc),
                                "3100", "<ICMS00>", "CST", false, ChainsConstants.EnumCst00),
                                "3100", "<ICMS00>", "orig", false, ChainsConstants.EnumOrigNFe400));

            // Registered under NFeDetImpostoIcmsIcms00Command.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms00Command), chain);
        }

        /// <summary>
        /// ICMS02 record under code "3101", with five field links.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms02Command()
        {
            // Innermost first: qBCMono, vICMSMono and adRemICMS go to NumericDecimalPlacesChain,
            // then CST and orig go to EnumChain. The trailing pair after true differs per field
            // within one link type: Length11, Length0 for qBCMono and Length3, Length2 for
            // adRemICMS. Only qBCMono passes true in the fourth position.
            IVerifyChain chain =
                new RecordNumberChain(
                new EnumChain(
                new EnumChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(null,
                        "3101", "<ICMS02>", "qBCMono", true, ChainsConstants.Length15,ChainsConstants.Length4, true,  ChainsConstants.Length11, ChainsConstants.Length0),
                        "3101", "<ICMS02>", "vICMSMono", false, ChainsConstants.Length15,ChainsConstants.Length2),
                        "3101", "<ICMS02>", "adRemICMS", false, ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                        "3101", "<ICMS02>", "CST", false, ChainsConstants.EnumCst02),
                        "3101", "<ICMS02>", "orig", false, ChainsConstants.EnumOrigNFe400));

            // Registered under NFeDetImpostoIcmsIcms02Command.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms02Command), chain);
        }

        /// <summary>
        /// ICMS10 record under code "3103"; at twenty field links it is the deepest chain in this
        /// file after the vehicle one.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms10Command()
        {
            // Innermost first: motDesICMSST with an enum constant and vICMSSTDeson with two
            // lengths both go to IcmsStDesonChain, so that type takes both argument shapes.
            // vFCPST, pFCPST and vBCFCPST go to Icms10vBCFCPSTpFCPSTvFCPSTChain. vICMSST, pICMSST,
            // vBCST, pRedBCST and pMVAST go to decimal links, and modBCST goes to an EnumChain.
            // vFCP, pFCP and vBCFCP go to Icms10vBCFCPpFCPvFCPChain, vICMS, pICMS and vBC go to
            // decimal links, and modBC, CST and orig go to the outer three EnumChain links.
            IVerifyChain chain =
                new RecordNumberChain(
                new EnumChain(
                new EnumChain(
                new EnumChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new Icms10vBCFCPpFCPvFCPChain(
                new Icms10vBCFCPpFCPvFCPChain(
                new Icms10vBCFCPpFCPvFCPChain(
                new EnumChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new NumericDecimalPlacesChain(
                new Icms10vBCFCPSTpFCPSTvFCPSTChain(
                new Icms10vBCFCPSTpFCPSTvFCPSTChain(
                new Icms10vBCFCPSTpFCPSTvFCPSTChain(
                new IcmsStDesonChain(
                new IcmsStDesonChain(null,
                                        "3103", "<ICMS10>", "motDesICMSST", true,ChainsConstants.EnumMotDesICMS10NFe400),
                                        "3103", "<ICMS10>", "vICMSSTDeson", true,ChainsConstants.Length15,ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "vFCPST", true,ChainsConstants.Length15,ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "pFCPST", true,ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "vBCFCPST", true,ChainsConstants.Length15,ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "vICMSST", false,ChainsConstants.Length15,ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "pICMSST", false,ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "vBCST", false,ChainsConstants.Length15,ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "pRedBCST", true,ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "pMVAST", true,ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                        "3103", "<ICMS10>", "modBCST", false,ChainsConstants.EnumModBcSt),
                                "3103", "<ICMS10>", "vFCP", true,ChainsConstants.Length15,ChainsConstants.Length2),
                                "3103", "<ICMS10>", "pFCP", true,ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                "3103", "<ICMS10>", "vBCFCP", true,ChainsConstants.Length15,ChainsConstants.Length2),
                                "3103", "<ICMS10>", "vICMS", false,ChainsConstants.Length15,ChainsConstants.Length2),
                                "3103", "<ICMS10>", "pICMS", false,ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                                "3103", "<ICMS10>", "vBC", false,ChainsConstants.Length15,ChainsConstants.Length2),
                                "3103", "<ICMS10>", "modBC", false,ChainsConstants.EnumModBc),
                                "3103", "<ICMS10>", "CST", false,ChainsConstants.EnumCst10),
                                "3103", "<ICMS10>", "orig", false,ChainsConstants.EnumOrigNFe400));

            // Registered under NFeDetImpostoIcmsIcms10Command.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms10Command), chain);
        }

        /// <summary>
        /// ICMS15 record under code "3105", with ten field links.
        /// </summary>
        private static void RegisterNFeDetImpostoIcmsIcms15Command()
        {
            // Innermost first: motRedAdRem with an enum constant and pRedAdRem with a pattern and
            // message both go to IcmsAdRemChain, which therefore takes two argument shapes. The
            // six decimal links take qBCMonoReten, qBCMono, vICMSMonoReten, adRemICMSReten,
            // vICMSMono and adRemICMS, and CST and orig go to the two outer EnumChain links. Only
            // the four innermost lists pass true.
            IVerifyChain chain =
              new RecordNumberChain(
              new EnumChain(
              new EnumChain(
              new NumericDecimalPlacesChain(
              new NumericDecimalPlacesChain(
              new NumericDecimalPlacesChain(
              new NumericDecimalPlacesChain(
              new NumericDecimalPlacesChain(
              new NumericDecimalPlacesChain(
              new IcmsAdRemChain(
              new IcmsAdRemChain(null,
                "3105", "<ICMS15>", "motRedAdRem", true, ChainsConstants.EnummotRedAdRem),
                "3105", "<ICMS15>", "pRedAdRem", true, ChainsConstants.TDec_0302Max100, ChainsConstants.msgTDec_0302Max100),
                "3105", "<ICMS15>", "qBCMonoReten", true, ChainsConstants.Length15,ChainsConstants.Length4, true, ChainsConstants.Length11, ChainsConstants.Length0),
                "3105", "<ICMS15>", "qBCMono", true, ChainsConstants.Length15,ChainsConstants.Length4, true, ChainsConstants.Length11, ChainsConstants.Length0),
                "3105", "<ICMS15>", "vICMSMonoReten", false, ChainsConstants.Length15,ChainsConstants.Length2),
                "3105", "<ICMS15>", "adRemICMSReten", false, ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                "3105", "<ICMS15>", "vICMSMono", false, ChainsConstants.Length15,ChainsConstants.Length2),
                "3105", "<ICMS15>", "adRemICMS", false, ChainsConstants.Length7,ChainsConstants.Length4, true,  ChainsConstants.Length3, ChainsConstants.Length2),
                "3105", "<ICMS15>", "CST", false, ChainsConstants.EnumCst15),
                "3105", "<ICMS15>", "orig", false, ChainsConstants.EnumOrigNFe400));

            // Registered under NFeDetImpostoIcmsIcms15Command.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIcmsIcms15Command), chain);
        }

    }
}
