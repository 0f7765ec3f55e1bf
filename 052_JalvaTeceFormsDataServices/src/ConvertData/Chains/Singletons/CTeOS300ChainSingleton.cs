/*
 * Builds the field-check chains for each record of the CTe OS 3.00 text layout and registers each
 * chain in ChainSingleton.Instance under the command type that handles that record. Each chain is
 * a nest of IVerifyChain objects: every constructor takes the next chain as its first argument,
 * with null ending the nest, then the record number, the tag the record maps to, the field name, a
 * flag and the pattern, length bounds or enum set for that field. Most chains are wrapped in
 * RecordNumberChain, and three footer chains in JumpRecordChain. RegisterAll drives every private
 * Register method, and the ChainSingleton registry is the only state they touch.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.CTe;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    /// <summary>
    /// Holds no fields of its own: each Register method builds fresh chain objects on every call
    /// and hands them to ChainSingleton.Instance, so the results live only in that shared registry.
    /// </summary>
    public static class CTeOS300ChainSingleton
    {

        #region TXT

        /// <summary>
        /// Registers one chain per record type by calling each private method once, in the order
        /// below; call it before relying on any of these command types being present in
        /// ChainSingleton.Instance.
        /// </summary>
        public static void RegisterAll()
        {
            // The request envelope records 00000 and 00001 come first, followed by the infCte
            // header (11000) and the ide group (11100 to 11200).
            RegisterHeaderCommand();
            RegisterLoteCommand();
            RegisterCTeHeaderCommand();
            RegisterCTeIdeHeaderCommand();
            RegisterCTeIdeInfPercursoCommand();
            RegisterCTeIdeContingencyCommand();
            // The compl group covers records 11300, 11340 and 11350, which map to the <compl>,
            // <ObsCont> and <ObsFisco> tags.
            RegisterCTeComplHeaderCommand();
            RegisterCTeComplObsContCommand();
            RegisterCTeComplObsFiscoCommand();
            // The emit records are registered as header, footer, then address, which is not the
            // order the methods are declared in below.
            RegisterCTeEmitHeaderCommand();
            RegisterCTeEmitFooterCommand();
            RegisterCTeEmitEnderEmitCommand();
            // The taker follows the same header, footer, address sequence as emit, with records
            // 12500 and 12510.
            RegisterCTeTomaHeaderCommand();
            RegisterCTeTomaFooterCommand();
            RegisterCTeTomaEnderTomaCommand();
            // vPrest uses records 13000 and 13110; the imp group runs from 14100 to 14500.
            RegisterCTeVPrestHeaderCommand();
            RegisterCTeVPrestCompCommand();
            // There is one chain per ICMS group (ICMS00, ICMS20, ICMS45, ICMS90, ICMSOutraUF,
            // ICMSSN), each built with its own record number and its own CST enum set, except that
            // the last three share TCST90CTeEnum.
            RegisterCTeImpIcms00Command();
            RegisterCTeImpIcms20Command();
            RegisterCTeImpIcms45Command();
            RegisterCTeImpIcms90Command();
            RegisterCTeImpIcmsOutraUfCommand();
            RegisterCTeImpICMSSNCommand();
            RegisterCTeImpMiddleCommand();
            RegisterCTeImpICMSUFFimCommand();
            RegisterCTeImpInfTribFedCommand();
            // The infCTeNorm record 15000 is registered here, ahead of cobr, infServico,
            // infDocRef, seg and infModal, although its method is declared further down after the
            // infCteSub methods.
            RegisterCTeInfCTeNormMiddleCommand();
            RegisterCTeInfCTeNormCobrFatCommand();
            RegisterCTeInfCTeNormCobrDupCommand();
            RegisterCTeInfCTeNormInfServicoHeaderCommand();
            RegisterCTeInfCTeNormInfServicoInfQHeaderCommand();
            RegisterCTeInfCTeNormInfDocRefCommand();
            RegisterCTeInfCTeNormSegCommand();
            RegisterCTeInfCTeNormInfModalCommand();
            // These are the rodoOS modal records: 16000 for rodoOS, 16200 for veic and its footer,
            // 16400 for prop and 17000 for infFretamento.
            RegisterCTeInfCTeNormInfModalRodoOSHeaderCommand();
            RegisterCTeInfCTeNormInfModalRodoOSVeicHeaderCommand();
            RegisterCTeInfCTeNormInfModalRodoOSVeicPropCommand();
            RegisterCTeInfCTeNormInfModalRodoOSVeicFooterCommand();
            RegisterCTeInfCTeNormInfModalRodoOSInfFretamentoCommand();
            // The infCteSub records run from 22000 to 22260, one chain per referenced document
            // kind.
            RegisterCTeInfCTeNormInfCteSubHeaderCommand();
            RegisterCTeInfCTeNormInfCteSubRefCteAnuCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefCteCommand();
            // These are records 23000, 25000, 25500 and 26000, followed by the dadosAdic records
            // in the 50xxx range.
            RegisterCTeInfCTeCompHeaderCommand();
            RegisterCTeInfCTeAnuCommand();
            RegisterCTeInfCTeAutXmlCommand();
            RegisterCTeInfRespTecCommand();
            RegisterCTeDadosAdicB2BCommand();
            RegisterCTeDadosAdicB2BFileTypeCommand();
            RegisterCTeDadosAdicB2BDirectoryCommand();
            RegisterCTeDadosAdicB2BPDFDirectoryCommand();
            RegisterCTeDadosAdicObsDadosAdicCommand();
            RegisterCTeDadosAdicErpControlCommand();
            RegisterCTeDadosAdicPrinterKeyCommand();
            RegisterCTeDadosAdicContingencyPrinterKeyCommand();
            RegisterCTeDadosAdicEPrintServerAddressCommand();
            RegisterCTeDadosAdicBaseFormCommand();
            // The documento records come last, in the 61xxx range.
            RegisterCTeDocumentoFormularioCommand();
            RegisterCTeDocumentoCodigoBarraCommand();
            RegisterCTeDocumentoDadosCommand();
        }

        #region Request

        /// <summary>
        /// Record 00000 maps to &lt;enviCTe&gt;. Its outer link is given the TVerCTe pattern for
        /// the enviCTe field, and its inner link checks tpOperacao against the EnumXServEnvi set.
        /// </summary>
        private static void RegisterHeaderCommand()
        {
            // Reading the argument lists from the bottom up gives the outer-to-inner order, so
            // here the enviCTe link wraps the tpOperacao link, which in turn ends in null.
            IVerifyChain chain = new RecordNumberChain(
                   new RegexPatternChain(
                       new EnumChain(
                           null, "00000", "<enviCTe>", "tpOperacao", false, ChainsConstants.EnumXServEnvi),
                       "00000", "<enviCTe>", "enviCTe", false, ChainsConstants.TVerCTe, ChainsConstants.msgTVerCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSHeaderCommand), chain);
        }

        /// <summary>
        /// Record 00001 carries a single field, idLote, which is checked with the TIdLoteCTe
        /// pattern and reported with msgTIdLoteCTe.
        /// </summary>
        private static void RegisterLoteCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new RegexPatternChain(
                    null, "00001", "<enviCTe>", "idLote", false, ChainsConstants.TIdLoteCTe, ChainsConstants.msgTIdLoteCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSLoteCommand), chain);
        }

        #endregion

        #region Header

        /// <summary>
        /// Record 11000 maps to &lt;infCte&gt;. versao is checked with the same TVerCTe pattern as
        /// enviCTe, while Id goes through CteKeyChain. CteKeyChain takes no pattern argument, so
        /// its rules for the key live in that class.
        /// </summary>
        private static void RegisterCTeHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new RegexPatternChain(
                       new CteKeyChain(
                           null, "11000", "<infCte>", "Id", false),
                       "11000", "<infCte>", "versao", false, ChainsConstants.TVerCTe, ChainsConstants.msgTVerCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSHeaderCommand), chain);
        }

        /// <summary>
        /// The ide record carries 27 fields, all under record 11100 and &lt;ide&gt;, and every link
        /// passes false as the flag. Each city appears as a triple: a code with TCodMunIBGECTe, a
        /// name of 2 to 60 characters and a state from TUfCTeEnum. There is one triple each for the
        /// Env, Ini and Fim points.
        /// </summary>
        private static void RegisterCTeIdeHeaderCommand()
        {
            // cUF is the outermost link and UFFim the innermost one, whose next is null. To add a
            // field, place a new chain at the matching depth. Each level closes with its own
            // argument list, so the parentheses and the argument lines have to be moved together.
            IVerifyChain chain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                new EnumChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new EnumChain(
                                                    new EnumChain(
                                                        new RegexPatternChain(
                                                            new EnumChain(
                                                                new EnumChain(
                                                                    new EnumChain(
                                                                        new CharactersRegexPatternChain(
                                                                            new RegexPatternChain(
                                                                                new CharactersRegexPatternChain(
                                                                                    new EnumChain(
                                                                                        new EnumChain(
                                                                                            new EnumChain(
                                                                                                new EnumChain(
                                                                                                    new RegexPatternChain(
                                                                                                        new CharactersRegexPatternChain(
                                                                                                            new EnumChain(
                                                                                                                new RegexPatternChain(
                                                                                                                    new CharactersRegexPatternChain(
                                                                                                                        new EnumChain(
                                                                                                                            null, "11100", "<ide>", "UFFim", false, ChainsConstants.TUfCTeEnum),
                                                                                                                        "11100", "<ide>", "xMunFim", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                                                    "11100", "<ide>", "cMunFim", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe),
                                                                                                                "11100", "<ide>", "UFIni", false, ChainsConstants.TUfCTeEnum),
                                                                                                            "11100", "<ide>", "xMunIni", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                                        "11100", "<ide>", "cMunIni", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe),
                                                                                                    "11100", "<ide>", "indIEToma", false, ChainsConstants.TindIETomaCTeEnum),
                                                                                                "11100", "<ide>", "tpServ", false, ChainsConstants.TtpServCTeEnum),
                                                                                            "11100", "<ide>", "modal", false, ChainsConstants.TModTranspCTeEnum),
                                                                                        "11100", "<ide>", "UFEnv", false, ChainsConstants.TUfCTeEnum),
                                                                                    "11100", "<ide>", "xMunEnv", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                "11100", "<ide>", "cMunEnv", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe),
                                                                            "11100", "<ide>", "verProc", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                        "11100", "<ide>", "procEmi", false, ChainsConstants.TProcEmiCTeEnum),
                                                                    "11100", "<ide>", "tpCTe", false, ChainsConstants.TFinCTeEnum),
                                                                "11100", "<ide>", "tpAmb", false, ChainsConstants.TAmbCTeEnum),
                                                            "11100", "<ide>", "cDV", false, ChainsConstants.TcDVCTe, ChainsConstants.msgTcDVCTe),
                                                        "11100", "<ide>", "tpEmis", false, ChainsConstants.TtpEmisCTeEnum),
                                                    "11100", "<ide>", "tpImp", false, ChainsConstants.TtpImpCTeEnum),
                                                "11100", "<ide>", "dhEmi", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe),
                                            "11100", "<ide>", "nCT", false, ChainsConstants.TNFCTe, ChainsConstants.msgTNFCTe),
                                        "11100", "<ide>", "serie", false, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe),
                                    "11100", "<ide>", "mod", false, ChainsConstants.TModCTCTeEnum),
                                "11100", "<ide>", "natOp", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                            "11100", "<ide>", "CFOP", false, ChainsConstants.TCFOPCTe, ChainsConstants.msgTCFOPCTe),
                        "11100", "<ide>", "cCT", false, ChainsConstants.TcCTCTe, ChainsConstants.msgTcCTCTe),
                    "11100", "<ide>", "cUF", false, ChainsConstants.TCodUfIBGECTeEnum));
            // RecordNumberChain takes only the inner chain, so the record number appears solely in
            // the arguments of each link.
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeIdeHeaderCommand), chain);
        }

        private static void RegisterCTeIdeInfPercursoCommand()
        {
            // UFPer is checked against the state-abbreviation set, the same set used by UFIni and
            // UFFim.
            IVerifyChain chain = new RecordNumberChain(
                 new EnumChain(
                     null, "11110", "<ide>", "UFPer", false, ChainsConstants.TUfCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeIdeInfPercursoCommand), chain);
        }

        /// <summary>
        /// Record 11200 holds two fields. dhCont uses the same TDateTimeUTCCTe pattern as dhEmi.
        /// xJust goes through CharactersRegexPatternChain with a length of 15 to 256 characters as
        /// well as the TStringCTe pattern.
        /// </summary>
        private static void RegisterCTeIdeContingencyCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                   new RegexPatternChain(
                       new CharactersRegexPatternChain(
                           null, "11200", "<ide>", "xJust ", false, 15, 256, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                       "11200", "<ide>", "dhCont", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeIdeContingencyCommand), chain);
        }

        /// <summary>
        /// Record 11300 maps to &lt;compl&gt;. All four text links pass true as the flag, unlike
        /// every link in ide. The limits are 1 to 15 characters for xCaracAd, 1 to 30 for
        /// xCaracSer, 1 to 20 for xEmi and 1 to 2000 for xObs.
        /// </summary>
        private static void RegisterCTeComplHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    null, "11300", "<compl>", "xObs", true, 1, 2000, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                "11300", "<compl>", "xEmi", true, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                            "11300", "<compl>", "xCaracSer", true, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                        "11300", "<compl>", "xCaracAd", true, 1, 15, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeComplHeaderCommand), chain);
        }

        /// <summary>
        /// Record 11340 pairs xCampo, limited to 1 to 20 characters, with xTexto, limited to 1 to
        /// 160. Both links pass false as the flag and both use TStringCTe.
        /// </summary>
        private static void RegisterCTeComplObsContCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                        null, "11340", "<ObsCont>", "xTexto", false, 1, 160, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                    "11340", "<ObsCont>", "xCampo", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeComplObsContCommand), chain);
        }

        /// <summary>
        /// Record 11350 has the same shape as ObsCont, but xTexto is capped at 60 characters
        /// instead of 160.
        /// </summary>
        private static void RegisterCTeComplObsFiscoCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                        null, "11350", "<ObsFisco>", "xTexto", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                    "11350", "<ObsFisco>", "xCampo", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeComplObsFiscoCommand), chain);
        }

        /// <summary>
        /// Record 12000 maps to &lt;emit&gt;. CNPJ is the outermost link and goes through
        /// CnpjCpfChain, which takes no pattern. IE and IEST share the TIeCTe pattern. xNome and
        /// xFant both allow 2 to 60 characters. IEST and xFant pass true as the flag, and the other
        /// three pass false.
        /// </summary>
        private static void RegisterCTeEmitHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                   new CnpjCpfChain(
                       new RegexPatternChain(
                           new RegexPatternChain(
                               new CharactersRegexPatternChain(
                                   new CharactersRegexPatternChain(
                                       null, "12000", "<emit>", "xFant", true, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                   "12000", "<emit>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                               "12000", "<emit>", "IEST", true, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                           "12000", "<emit>", "IE", false, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                       "12000", "<emit>", "CNPJ", false));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeEmitHeaderCommand), chain);
        }

        /// <summary>
        /// The chain for record 12010 is built by ExecuteAddressEmitCte300, which is a separate
        /// method from the ExecuteAddressCte300 used for enderToma. The address fields it checks
        /// are defined in ChainSingleton, not here.
        /// </summary>
        private static void RegisterCTeEmitEnderEmitCommand()
        {
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeEmitEnderEmitCommand),
                ChainSingleton.Instance.ExecuteAddressEmitCte300("12010", "<enderEmit>"));
        }

        /// <summary>
        /// The footer checks CRT against EnumEmitCRT under record number 12000, the same number the
        /// emit header uses. It is wrapped in JumpRecordChain with 6 instead of RecordNumberChain,
        /// and the meaning of that 6 lies in JumpRecordChain.
        /// </summary>
        private static void RegisterCTeEmitFooterCommand()
        {
            IVerifyChain chain = new JumpRecordChain(
                  new EnumChain(
                      null, "12000", "<emit>", "CRT", true, ChainsConstants.EnumEmitCRT), 6);
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeEmitFooterCommand), chain);
        }

        private static void RegisterCTeTomaHeaderCommand()
        {
            // The taker checks fone, xFant, xNome, IE and the CNPJ/CPF identifier. xFant and
            // xNome each accept 2 to 60 characters.
            IVerifyChain chain = new RecordNumberChain(
                  new CnpjCpfChain(
                      new RegexPatternChain(
                              new CharactersRegexPatternChain(
                                  new CharactersRegexPatternChain(
                                      new RegexPatternChain(
                                          null, "12500", "<toma>", "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe),
                                      "12500", "<toma>", "xFant", true, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                  "12500", "<toma>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                          "12500", "<toma>", "IE", false, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                      "12500", "<toma>", "CNPJ/CPF", false));
            // Here CNPJ/CPF is the outermost link and fone the innermost. fone uses the TFoneCTe
            // pattern, the same one InfRespTec applies to its own fone field.
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeTomaHeaderCommand), chain);
        }

        /// <summary>
        /// The taker footer mirrors the emit footer. It reuses record number 12500 from the taker
        /// header and is wrapped in JumpRecordChain with 6. Its only field is email, limited to 1
        /// to 60 characters with the flag set to true.
        /// </summary>
        private static void RegisterCTeTomaFooterCommand()
        {
            IVerifyChain chain = new JumpRecordChain(
                        new CharactersRegexPatternChain(
                            null, "12500", "<toma>", "email", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 6);
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeTomaFooterCommand), chain);
        }

        /// <summary>
        /// Record 12510 takes its chain from ExecuteAddressCte300 rather than the emit-specific
        /// builder, so changing one address builder leaves the other unchanged.
        /// </summary>
        private static void RegisterCTeTomaEnderTomaCommand()
        {
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeTomaEnderTomaCommand),
                ChainSingleton.Instance.ExecuteAddressCte300("12510", "<enderToma>"));
        }

        /// <summary>
        /// Record 13000 checks vTPrest (outer) and vRec (inner) with the same TDec_1302CTe pattern,
        /// and both pass false as the flag.
        /// </summary>
        private static void RegisterCTeVPrestHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        null, "13000", "<vPrest>", "vRec", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                        "13000", "<vPrest>", "vTPrest", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeVPrestHeaderCommand), chain);
        }

        /// <summary>
        /// Record 13110 is a component line: xNome allows 1 to 15 characters and vComp uses
        /// TDec_1302CTe. Both pass false as the flag.
        /// </summary>
        private static void RegisterCTeVPrestCompCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        null, "13110", "<Comp>", "vComp", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                        "13110", "<Comp>", "xNome", false, 1, 15, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeVPrestCompCommand), chain);
        }

        /// <summary>
        /// Record 14100 maps to &lt;ICMS00&gt;. CST is checked against TCST00CTeEnum. vBC and vICMS
        /// use TDec_1302CTe, while pICMS uses TDec_0302CTe. Every link passes false as the flag.
        /// </summary>
        private static void RegisterCTeImpIcms00Command()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        null, "14100", "<ICMS00>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                    "14100", "<ICMS00>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                                "14100", "<ICMS00>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                            "14100", "<ICMS00>", "CST", false, ChainsConstants.TCST00CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS00Command), chain);
        }

        /// <summary>
        /// Record 14120 has the ICMS00 fields plus pRedBC, which uses TDec_0302OpcCTe and passes
        /// false as the flag. CST is checked against TCST20CTeEnum.
        /// </summary>
        private static void RegisterCTeImpIcms20Command()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            null, "14120", "<ICMS20>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                        "14120", "<ICMS20>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                                    "14120", "<ICMS20>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                "14120", "<ICMS20>", "pRedBC", false, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe),
                                    "14120", "<ICMS20>", "CST", false, ChainsConstants.TCST20CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS20Command), chain);
        }

        /// <summary>
        /// Record 14145 has only the CST field, checked against TCST45CTeEnum, so its chain is a
        /// single link.
        /// </summary>
        private static void RegisterCTeImpIcms45Command()
        {
            IVerifyChain chain = new RecordNumberChain(
                            new EnumChain(
                                null, "14145", "<ICMS45>", "CST", false, ChainsConstants.TCST45CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS45Command), chain);
        }

        /// <summary>
        /// For ICMS90, CST uses TCST90CTeEnum. pRedBC uses TDec_0302OpcCTe with the flag set to
        /// true. vBC, pICMS and vICMS are built like ICMS00, and vCred is the innermost link with
        /// the flag set to true.
        /// </summary>
        private static void RegisterCTeImpIcms90Command()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                    null, "14180", "<ICMS90>", "vCred", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                "14190", "<ICMS90>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                            "14190", "<ICMS90>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                                        "14190", "<ICMS90>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                    "14190", "<ICMS90>", "pRedBC", true, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe),
                                    "14190", "<ICMS90>", "CST", false, ChainsConstants.TCST90CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS90Command), chain);
        }

        /// <summary>
        /// Record 14200 has the same layout as ICMS90 but with OutraUF-suffixed names. Its CST
        /// shares TCST90CTeEnum, and pRedBCOutraUF is the only link that passes true as the flag.
        /// </summary>
        private static void RegisterCTeImpIcmsOutraUfCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            null, "14200", "<ICMSOutraUF>", "vICMSOutraUF", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                        "14200", "<ICMSOutraUF>", "pICMSOutraUF", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                                    "14200", "<ICMSOutraUF>", "vBCOutraUF", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                "14200", "<ICMSOutraUF>", "pRedBCOutraUF", true, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe),
                                    "14200", "<ICMSOutraUF>", "CST", false, ChainsConstants.TCST90CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMSOutraUFCommand), chain);
        }

        /// <summary>
        /// Record 14210 checks CST against TCST90CTeEnum, the set used by ICMS90 and ICMSOutraUF,
        /// and checks indSN against TIndSNCTeEnum.
        /// </summary>
        private static void RegisterCTeImpICMSSNCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new EnumChain(
                            new EnumChain(
                               null, "14210", "<ICMSSN>", "indSN", false, ChainsConstants.TIndSNCTeEnum),
                        "14210", "<ICMSSN>", "CST", false, ChainsConstants.TCST90CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMSSNCommand), chain);
        }

        /// <summary>
        /// Record 14300 maps to &lt;imp&gt;. vTotTrib uses TDec_1302CTe and infAdFisco allows 2 to
        /// 2000 characters. Both pass true as the flag.
        /// </summary>
        private static void RegisterCTeImpMiddleCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                    null, "14300", "<imp>", "infAdFisco", true, 2, 2000, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                "14300", "<imp>", "vTotTrib", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpMiddleCommand), chain);
        }

        /// <summary>
        /// Record 14400 chains eight fields, with vBCUFFim outermost and vICMSUFIni innermost. The
        /// v-prefixed fields use TDec_1302CTe and the p-prefixed fields use TDec_0302CTe. Only
        /// pICMSInterPart passes true as the flag.
        /// </summary>
        private static void RegisterCTeImpICMSUFFimCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new RegexPatternChain(
                                                    new RegexPatternChain(
                                                        null, "14400", "<ICMSUFFim>", "vICMSUFIni", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                    "14400", "<ICMSUFFim>", "vICMSUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                "14400", "<ICMSUFFim>", "vFCPUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                            "14400", "<ICMSUFFim>", "pICMSInterPart", true, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                                        "14400", "<ICMSUFFim>", "pICMSInter", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                                    "14400", "<ICMSUFFim>", "pICMSUFFim", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                                "14400", "<ICMSUFFim>", "pFCPUFFim", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe),
                            "14400", "<ICMSUFFim>", "vBCUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMSUFFimCommand), chain);
        }

        private static void RegisterCTeImpInfTribFedCommand()
        {
            // vPIS, vCOFINS, vIR, vINSS and vCSLL are all checked with the amount pattern
            // TDec_1302.
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            null, "14500", "<infTribFed>", "vCSLL", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                        "14500", "<infTribFed>", "vINSS", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                    "14500", "<infTribFed>", "vIR", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                "14500", "<infTribFed>", "vCOFINS", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                            "14500", "<infTribFed>", "vPIS", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            // Every link in this chain passes true as the flag, and the chain is registered under
            // CTeOSInfCTeimpInfTribFedCommand exactly as that type is spelled.
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeimpInfTribFedCommand), chain);
        }

        /// <summary>
        /// Record 15100 maps to &lt;infServico&gt;. Its single field, xDescServ, allows 1 to 30
        /// characters and passes true as the flag.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfServicoHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null, "15100", "<infServico>", "xDescServ", true, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfServicoHeaderCommand), chain);
        }

        /// <summary>
        /// Record 15110 checks qCarga with TDec_1104CTe, the only use of that pattern in this file.
        /// It is registered under CTeOSInfCTeInfCTeNormInfServicoInfQCommand.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfServicoInfQHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            null, "15110", "<infQ>", "qCarga", false, ChainsConstants.TDec_1104CTe, ChainsConstants.msgTDec_1104CTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfServicoInfQCommand), chain);
        }

        /// <summary>
        /// In record 15200, nDoc allows 1 to 20 characters. serie and subserie are 1 to 3 character
        /// strings with the flag set to true. dEmi uses TDataCTe with the flag set to true, and
        /// vDoc uses TDec_1302CTe with the flag set to false.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfDocRefCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            null, "15200", "<infDocRef>", "vDoc", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                        "15200", "<infDocRef>", "dEmi", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe),
                                    "15200", "<infDocRef>", "subserie", true, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                "15200", "<infDocRef>", "serie", true, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                            "15200", "<infDocRef>", "nDoc", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfDocRefCommand), chain);
        }

        /// <summary>
        /// In record 15300, respSeg has equal minimum and maximum lengths of 1, so exactly one
        /// character passes. xSeg allows 1 to 30 characters and nApol 1 to 20.
        /// </summary>
        private static void RegisterCTeInfCTeNormSegCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    null, "15300", "<seg>", "nApol", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                "15300", "<seg>", "xSeg", false, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                            "15300", "<seg>", "respSeg", false, 1, 1, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormSegCommand), chain);
        }

        /// <summary>
        /// Record 15400 checks only versaoModal with TVersaoModalCTe and is registered under the
        /// InfModalHeader command type.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfModalCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            null, "15400", "<infModal>", "versaoModal", false, ChainsConstants.TVersaoModalCTe, ChainsConstants.msgTVersaoModalCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalHeaderCommand), chain);
        }

        /// <summary>
        /// Record 16000 has one field named TAF/NroRegEstadual, handled by TAF_NroRegEstadualChain.
        /// That chain takes no pattern or bounds here, so its rules live in that class.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfModalRodoOSHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new TAF_NroRegEstadualChain(
                    null, "16000", "<rodoOS>", "TAF/NroRegEstadual", false));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand), chain);
        }

        /// <summary>
        /// In record 16200, placa uses TPlacaCTe, and RENAVAM is limited to 9 to 11 characters with
        /// the flag set to true.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfModalRodoOSVeicHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                null, "16200", "<veic>", "RENAVAM", true, 9, 11, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                            "16200", "<veic>", "placa", false, ChainsConstants.TPlacaCTe, ChainsConstants.msgTPlacaCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand), chain);
        }

        /// <summary>
        /// Record 16400 chains six fields, from CNPJ/CPF (outermost) down to tpProp (innermost). It
        /// reuses TAF_NroRegEstadualChain as rodoOS does. IE and UF pass true as the flag, and
        /// xNome allows 2 to 60 characters.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfModalRodoOSVeicPropCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CnpjCpfChain(
                            new TAF_NroRegEstadualChain(
                                new CharactersRegexPatternChain(
                                    new RegexPatternChain(
                                        new EnumChain(
                                            new CharactersRegexPatternChain(
                                                null, "16400", "<prop>", "tpProp", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                            "16400", "<prop>", "UF", true, ChainsConstants.TUfCTeEnum),
                                        "16400", "<prop>", "IE", true, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                                    "16400", "<prop>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                "16400", "<prop>", "TAF/NroRegEstadual", false),
                            "16400", "<prop>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand), chain);
        }

        /// <summary>
        /// The veic footer reuses record number 16200 from the veic header and checks UF against
        /// TUfCTeEnum with the flag set to true. It is wrapped in JumpRecordChain with 3, where the
        /// emit and taker footers use 6.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfModalRodoOSVeicFooterCommand()
        {
            IVerifyChain chain = new JumpRecordChain(
                  new EnumChain(
                      null, "16200", "<veic>", "UF", true, ChainsConstants.TUfCTeEnum), 3);
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand), chain);
        }

        /// <summary>
        /// In record 17000, dhViagem uses the UTC date-time pattern. tpFretamento goes through
        /// NumericIntegerWithoutZeroChain with the extra arguments 1 and false.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfModalRodoOSInfFretamentoCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            new NumericIntegerWithoutZeroChain(
                                null, "17000", "<infFretamento>", "tpFretamento", false, 1, false),
                            "17000", "<infFretamento>", "dhViagem", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand), chain);
        }

        /// <summary>
        /// Record 22000 checks chCte with TChNFeCTe. The same pattern serves every reference key in
        /// the 22xxx, 23000 and 25000 records, whereas the infCte Id and refCTeCanc use CteKeyChain
        /// instead.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCteSubHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                   new RegexPatternChain(
                       null, "22000", "<infCteSub>", "chCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand), chain);
        }

        /// <summary>
        /// Record 22100 has one field, refCteAnu, under the &lt;infCteSub&gt; tag, and it is
        /// checked with the same key pattern as chCte.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCteSubRefCteAnuCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            null, "22100", "<infCteSub>", "refCteAnu", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand), chain);
        }
        /// <summary>
        /// Record 22200 has one field, refNFe, under &lt;refNFe&gt;, and it is checked with
        /// TChNFeCTe.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            null, "22200", "<refNFe>", "refNFe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand), chain);
        }

        /// <summary>
        /// Record 22230 chains seven fields, with CNPJ/CPF outermost and dEmi innermost. Here serie
        /// and subserie both use the TSerieCTe pattern rather than the 1 to 3 character strings
        /// used in infDocRef. Only subserie passes true as the flag.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CnpjCpfChain(
                            new EnumChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new RegexPatternChain(
                                                    null, "22230", "<refNF>", "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe),
                                                "22230", "<refNF>", "valor", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                            "22230", "<refNF>", "nro", false, ChainsConstants.TnroCTe, ChainsConstants.msgTnroCTe),
                                        "22230", "<refNF>", "subserie", true, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe),
                                    "22230", "<refNF>", "serie", false, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe),
                                "22230", "<refNF>", "mod", false, ChainsConstants.TModDocCTeEnum),
                            "22230", "<refNF>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand), chain);
        }

        /// <summary>
        /// Record 22260 has one field, refCte, under &lt;refCte&gt;, and it uses the same TChNFeCTe
        /// pattern as the other reference keys.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefCteCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            null, "22260", "<refCte>", "refCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand), chain);
        }

        /// <summary>
        /// Record 15000 has one link: refCTeCanc goes through CteKeyChain with the flag set to
        /// true.
        /// </summary>
        private static void RegisterCTeInfCTeNormMiddleCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CteKeyChain(null, "15000", "<infCTeNorm>", "refCTeCanc", true));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormMiddleCommand), chain);
        }


        /// <summary>
        /// In record 23100, nFat goes through CharactersChain, which takes bounds of Length1 to
        /// Length60 but no pattern. vOrig, vDesc and vLiq use TDec_1302CTe, and all four links pass
        /// true as the flag.
        /// </summary>
        private static void RegisterCTeInfCTeNormCobrFatCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        null, "23100", "<fat>", "vLiq", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                    "23100", "<fat>", "vDesc", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                "23100", "<fat>", "vOrig", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                             "23100", "<fat>", "nFat", true, ChainsConstants.Length1, ChainsConstants.Length60));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormCobrFatCommand), chain);
        }

        /// <summary>
        /// Record 23200 follows the fat shape. nDup takes only the bounds Length1 to Length20,
        /// dVenc uses TDataCTe and vDup uses TDec_1302CTe. Every link passes true as the flag.
        /// </summary>
        private static void RegisterCTeInfCTeNormCobrDupCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    null, "23200", "<dup>", "vDup", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                "23200", "<dup>", "dVenc", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe),
                        "23200", "<dup>", "nDup", true, ChainsConstants.Length1, ChainsConstants.Length20));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormCobrDupCommand), chain);
        }

        /// <summary>
        /// Record 23000 checks chCTe, written with a capital T here, against TChNFeCTe. It is
        /// registered under CTeOSInfCTeInfCTeCompCommand.
        /// </summary>
        private static void RegisterCTeInfCTeCompHeaderCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            null, "23000", "<infCteComp>", "chCTe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeCompCommand), chain);
        }

        /// <summary>
        /// In record 25000, chCte is the outer link, using the key pattern, and dEmi is the inner
        /// link, using TDataCTe. Both pass false as the flag.
        /// </summary>
        private static void RegisterCTeInfCTeAnuCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null, "25000", "<infCteAnu>", "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe),
                            "25000", "<infCteAnu>", "chCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeAnuCommand), chain);
        }

        /// <summary>
        /// Record 25500 has a single CNPJ/CPF link through CnpjCpfChain and is registered under
        /// CTeOSInfCTeAutXMLCommand.
        /// </summary>
        private static void RegisterCTeInfCTeAutXmlCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new CnpjCpfChain(
                    null, "25500", "infCTe", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeAutXMLCommand), chain);
        }

        /// <summary>
        /// Record 26000 has CNPJ outermost, through CnpjChain rather than CnpjCpfChain. xContato
        /// uses CharactersChain with Length2 to Length60. email has both bounds and TStringCTe, and
        /// fone uses TFoneCTe. idCSRT has equal bounds of Length3 and a trailing false. hashCSRT,
        /// innermost, allows Length1 to Length100. Only idCSRT and hashCSRT pass true as the flag.
        /// </summary>
        private static void RegisterCTeInfRespTecCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CnpjChain(
                            new CharactersChain(
                                new CharactersRegexPatternChain(
                                    new RegexPatternChain(
                                        new CSRTChain(
                                            new HashCSRTChain(
                                                null, "26000", "<InfRespTec>", "hashCSRT", true, ChainsConstants.Length1, ChainsConstants.Length100),
                                            "26000", "<InfRespTec>", "idCSRT", true, ChainsConstants.Length3, ChainsConstants.Length3, false),
                                        "26000", "<InfRespTec>", "fone", false, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe),
                                    "26000", "<InfRespTec>", "email", false, ChainsConstants.Length1, ChainsConstants.Length60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                "26000", "<InfRespTec>", "xContato", false, ChainsConstants.Length2, ChainsConstants.Length60),
                            "26000", "<InfRespTec>", "CNPJ", false));
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfRespTecCommand), chain);
        }

        #endregion

        #region Dados Adic

        #region B2B

        /// <summary>
        /// Record 50100 wraps two links on the same field name, B2B. The outer CharactersChain is
        /// bounded Length1 to Length20 with the flag set to true. The inner ObsChain is bounded
        /// Length1 to Length5000 with the flag set to false.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            new ObsChain(
                             null, "50100", "<dadosAdic>", "B2B", false, ChainsConstants.Length1, ChainsConstants.Length5000),
                            "50100", "<dadosAdic>", "B2B", true, ChainsConstants.Length1, ChainsConstants.Length20));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BCommand), chain);
        }

        /// <summary>
        /// Record 50110 checks B2BFileType against the EnumB2BFileType set.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BFileTypeCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new EnumChain(
                    null, "50110", "<dadosAdic>", "B2BFileType", false, ChainsConstants.EnumB2BFileType));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BFileTypeCommand), chain);
        }

        /// <summary>
        /// Record 50150 passes B2BDirectory to PathChain, which takes no bounds or pattern here, so
        /// its rules live in that class.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new PathChain(
                            null, "50150", "<dadosAdic>", "B2BDirectory", false));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BDirectoryCommand), chain);
        }

        /// <summary>
        /// Record 50160 is built the same way as B2BDirectory, with PathChain applied to
        /// B2BPDFDirectory.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BPDFDirectoryCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new PathChain(
                           null, "50160", "<dadosAdic>", "B2BPDFDirectory", false));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BPDFDirectoryCommand), chain);
        }

        #endregion

        /// <summary>
        /// Record 50200 pairs an outer TagChain, bounded Length1 to Length60, with an inner
        /// TagValueChain, bounded Length1 to Length5000 and ending in false. Both links name
        /// obsDadosAdic. The documento dados record uses the same pairing but ends the inner link
        /// with true.
        /// </summary>
        private static void RegisterCTeDadosAdicObsDadosAdicCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new TagChain(
                        new TagValueChain(
                            null, "50200", "<dadosAdic>", "obsDadosAdic", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                            "50200", "<dadosAdic>", "obsDadosAdic", false, ChainsConstants.Length1, ChainsConstants.Length60));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicObsDadosAdicCommand), chain);
        }

        /// <summary>
        /// Record 50240 bounds ErpControl with CharactersChain from Length1 to Length50 and passes
        /// true as the flag, unlike the printer and server fields that follow.
        /// </summary>
        private static void RegisterCTeDadosAdicErpControlCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            null, "50240", "<dadosAdic>", "ErpControl", true, ChainsConstants.Length1, ChainsConstants.Length50));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicErpControlCommand), chain);
        }

        /// <summary>
        /// Record 50250 bounds PrinterKey from Length1 to Length256 with the flag set to false.
        /// </summary>
        private static void RegisterCTeDadosAdicPrinterKeyCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            null, "50250", "<dadosAdic>", "PrinterKey", false, ChainsConstants.Length1, ChainsConstants.Length256));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicPrinterKeyCommand), chain);
        }
        /// <summary>
        /// Record 50260 builds ContingencyPrinterKey exactly like PrinterKey, with the same bounds
        /// and flag.
        /// </summary>
        private static void RegisterCTeDadosAdicContingencyPrinterKeyCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            null, "50260", "<dadosAdic>", "ContingencyPrinterKey", false, ChainsConstants.Length1, ChainsConstants.Length256));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicContingencyPrinterKeyCommand), chain);
        }
        /// <summary>
        /// Record 50280 bounds ePrintServerAddress from Length1 to Length255, not the Length256
        /// used by the printer keys.
        /// </summary>
        private static void RegisterCTeDadosAdicEPrintServerAddressCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            null, "50280", "<dadosAdic>", "ePrintServerAddress", false, ChainsConstants.Length1, ChainsConstants.Length255));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicEPrintServerAddressCommand), chain);
        }
        /// <summary>
        /// Record 50290 bounds BaseForm from Length1 to Length255 with the flag set to false.
        /// </summary>
        private static void RegisterCTeDadosAdicBaseFormCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new CharactersChain(
                            null, "50290", "<dadosAdic>", "BaseForm", false, ChainsConstants.Length1, ChainsConstants.Length255));
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicBaseFormCommand), chain);
        }
        #endregion

        #region Documento Formulario
        /// <summary>
        /// Record 61100 holds one formulario link through TagValueChain, bounded Length1 to
        /// Length5000 and ending in false.
        /// </summary>
        private static void RegisterCTeDocumentoFormularioCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new TagValueChain(
                    null, "61100", "<documento>", "formulario", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));
            ChainSingleton.Instance.Register(typeof(CTeOSDocumentoFormularioCommand), chain);
        }
        #endregion

        #region CodigoBarra

        /// <summary>
        /// Record 61150 nests three TagValueChain links with identical bounds and trailing false:
        /// campo outermost, then codigo, then tipo innermost.
        /// </summary>
        private static void RegisterCTeDocumentoCodigoBarraCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                        new TagValueChain(
                            new TagValueChain(
                                new TagValueChain(
                                    null, "61150", "<codigoBarra>", "tipo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                "61150", "<codigoBarra>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                    "61150", "<codigoBarra>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));
            ChainSingleton.Instance.Register(typeof(CTeOSDocumentoCodigoBarraCommand), chain);

        }

        #endregion

        #region Documento Dados

        /// <summary>
        /// Here TagChain checks the tag field with bounds Length1 to Length60 and wraps a
        /// TagValueChain for valor, bounded to Length5000 with a trailing true. The chain is
        /// registered under CTeOSDocumentoCamposCommand.
        /// </summary>
        private static void RegisterCTeDocumentoDadosCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                   new TagChain(
                       new TagValueChain(
                           null, "61200", "<documento>", "valor", false, ChainsConstants.Length1, ChainsConstants.Length5000, true),
                           "60200", "<documento>", "tag", false, ChainsConstants.Length1, ChainsConstants.Length60));
            ChainSingleton.Instance.Register(typeof(CTeOSDocumentoCamposCommand), chain);
        }

        #endregion

        #endregion
    }
}
