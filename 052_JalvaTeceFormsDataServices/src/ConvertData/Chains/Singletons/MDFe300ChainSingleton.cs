/*
 * Builds one validation chain per MDFe 3.00 command type and stores it in ChainSingleton.Instance
 * under that command's Type. Each chain is a nest of links, and each link names a record code, an
 * XML tag and one field, plus the check it runs on that field. RegisterAll is the only entry
 * point. It calls each registration method once, except the Peri registration, which it calls
 * three times with different record codes. Every chain's outermost link is a RecordNumberChain or
 * a JumpRecordChain. Four private helpers build chains for a record code passed in by the caller,
 * so the CTe, NFe and transported-MDFe branches share one definition.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.MDFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    /// <summary>
    /// Static and without fields: building the chains and handing them to
    /// ChainSingleton.Instance.Register is the class's only effect, so any state lives in that
    /// singleton.
    /// </summary>
    public static class MDFe300ChainSingleton
    {
        /// <summary>
        /// Every chain is built new on each call, so a second call hands Register fresh chain
        /// objects for types that are already registered. Whether those replace the first ones or
        /// are rejected is decided inside ChainSingleton.
        /// </summary>
        public static void RegisterAll()
        {
            // Records 00000 and 00001 come first, both under the <enviMDFe> tag. After them the
            // calls are grouped by record code, mostly in ascending order.
            RegisterHeaderCommandMDFe();
            RegisterLoteCommandMDFe();

            // Record 11000 under <infMDFe>.
            RegisterMDFeHeaderCommand();

            // Record 12000 is split between a header chain and a footer chain, followed by records
            // 12100 and 12200.
            RegisterMDFeIdeHeaderCommand();
            RegisterMDFeIdeFooterCommand();
            RegisterMDFeIdeInfMunCarregaCommand();
            RegisterMDFeIdeInfPercursoCommand();

            // Emitter records 13000 and 13100.
            RegisterMDFeEmitHeaderCommand();
            RegisterMDFeEmitEnderEmitCommand();

            // Record 13900 opens the modal section. Road records from 14000 to 14400 follow,
            // including the 1414x payment group that shares 14140 across three chains.
            RegisterMDFeInfModalHeaderCommand();
            RegisterMDFeInfModalRodoHeaderCommand();
            RegisterMDFeInfModalRodoInfANTTCommand();
            RegisterMDFeInfModalRodoInfANTTInfCIOTCommand();
            RegisterMDFeInfModalRodoInfANTTValePedDispCommand();
            RegisterMDFeInfModalRodoInfANTTValePedCommand();
            RegisterMDFeInfModalRodoInfANTTInfContratanteCommand();
            RegisterMDFeInfModalRodoInfANTTInfContratanteInfContratoCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagHeaderCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagMiddleCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagCompCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagInfPrazoCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagTpAntecipCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagInfBancCodCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagInfBancCnpjIpefCommand();
            RegisterMDFeInfModalRodoInfANTTInfPagInfBancPixCommand();
            RegisterMDFeInfModalRodoVeicTracaoHeaderCommand();
            RegisterMDFeInfModalRodoVeicTracaoFooterCommand();
            RegisterMDFeInfModalRodoVeicTracaoPropCommand();
            RegisterMDFeInfModalRodoVeicTracaoCondutorCommand();
            RegisterMDFeInfModalRodoVeicReboqueHeaderCommand();
            RegisterMDFeInfModalRodoVeicReboqueFooterCommand();
            RegisterMDFeInfModalRodoVeicReboquePropCommand();
            RegisterMDFeInfModalRodoLacRodoCommand();

            // Air record 15000.
            RegisterMDFeInfModalAereoCommand();

            // Waterway records 16000 to 16500. Record 16000 is split between a header chain and a
            // footer chain.
            RegisterMDFeInfModalAquavCommand();
            RegisterMDFeInfModalAquavInfTermCarregCommand();
            RegisterMDFeInfModalAquavInfTermDescarregCommand();
            RegisterMDFeInfModalAquavInfEmbCombCommand();
            RegisterMDFeInfModalAquavInfUnidCargaVaziaCommand();
            RegisterMDFeInfModalAquavInfUnidTranspVaziaCommand();
            RegisterMDFeInfModalAquavFooterCommand();

            // Rail records 17100 and 17200.
            RegisterMDFeInfModalFerrovTremCommand();
            RegisterMDFeInfModalFerrovVagCommand();

            // Unloading-document records from 18100 upward. The unit and hazardous-product records
            // take their codes from constants of AbstractTransformToXmlMDFe300 instead of
            // literals.
            RegisterMDFeInfDocInfMunDescargaCommand();
            RegisterMDFeInfDocInfMunDescargaInfCTeCommand();
            // Convert.ToInt32 turns the constant into an int so offsets can be added to it. If the
            // value cannot be converted, Convert throws and RegisterAll stops at this point,
            // leaving the later registrations undone.
            RegisterMDFeInfDocInfCTeInfMunDescargaInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfCTe));
            // The same Peri command type is registered here and again on the two later Peri lines,
            // each time with a different record code.
            RegisterMDFeInfDocInfMunDescargaPeriCommand(Convert.ToInt32(AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfCTePeri));
            RegisterMDFeInfDocInfMunDescargaInfCTeIndPrestacaoParcialCommand();
            RegisterMDFeInfDocInfMunDescargaInfCTeInfNFePrestParcialCommand();

            // NFe branch: same shape as the CTe branch above, with its own base constants.
            RegisterMDFeInfDocInfMunDescargaInfNFeCommand();
            RegisterMDFeInfDocInfNFeInfMunDescargaInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfNFe));
            RegisterMDFeInfDocInfMunDescargaPeriCommand(Convert.ToInt32(AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfNFePeri));

            // Transported-MDFe branch, again with its own base constants.
            RegisterMDFeInfDocInfMunDescargaInfMDFeTranspCommand();
            RegisterMDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfMDFeTransp));
            RegisterMDFeInfDocInfMunDescargaPeriCommand(Convert.ToInt32(AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfMDFeTranspPeri));

            // Insurance records 18500 to 18530.
            RegisterMDFeSegMiddleCommand();
            RegisterMDFeSegInfRespCommand();
            RegisterMDFeSegInfSegCommand();
            RegisterMDFeSegNAverCommand();

            // Predominant-product record 18700 and its loading and unloading location records
            // 18711, 18712, 18715 and 18716.
            RegisterMDFeProdPredCommand();
            RegisterMDFeInfLocalCarregaCepCommand();
            RegisterMDFeInfLocalCarregaLatLongCommand();
            RegisterMDFeInfLocalDescarregaCepCommand();
            RegisterMDFeInfLocalDescarregaLatLongCommand();

            // Totals record 19000.
            RegisterMDFeTotCommand();

            // Seal record 20000 and authorized-XML record 20500.
            RegisterMDFeLacresCommand();
            RegisterMDFeAutXMLCommand();

            // Additional-information record 21000 and responsible-technician record 26000.
            RegisterMDFeInfAdicCommand();
            RegisterMDFeInfRespTecCommand();

            // Record 30000, then the 50xxx additional-data records and the 61xxx document records.
            RegisterMDFeInfMDFeSuplCommand();
            RegisterMDFeDadosAdicB2BCommand();
            RegisterMDFeDadosAdicB2BFileTypeCommand();
            RegisterMDFeDadosAdicB2BDirectoryCommand();
            RegisterMDFeDadosAdicB2BPDFDirectoryCommand();
            RegisterMDFeDadosAdicObsDadosAdicCommand();
            RegisterMDFeDadosAdicErpControlCommand();
            RegisterMDFeDadosAdicEPrintServerAddressCommand();
            RegisterMDFeDadosAdicBaseFormCommand();
            RegisterMDFeResponsavelTecnicoCommand();
            RegisterMDFeDocumentoFormularioCommand();
            RegisterMDFeDocumentoCodigoBarraCommand();
            RegisterMDFeDocumentoDadosCommand();
        }

        /// <summary>
        /// Record 00000 gets two links. The outer RegexPatternChain matches the field named
        /// enviMDFe against ChainsConstants.TVerMDe, with msgTVerMDe as its message. The inner
        /// EnumChain checks tpOperacao against EnumXServEnvi.
        /// </summary>
        private static void RegisterHeaderCommandMDFe()
        {
            // Links are built inside-out: each constructor's first argument is the next link, and
            // null ends the chain. After it come the record code, the tag, the field name and a
            // boolean flag, then whatever that link type needs: a pattern and message, an enum
            // constant, or an integer pair.
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new EnumChain(null, "00000", "<enviMDFe>", "tpOperacao", false, ChainsConstants.EnumXServEnvi),
                            "00000", "<enviMDFe>", "enviMDFe", false, ChainsConstants.TVerMDe, ChainsConstants.msgTVerMDe));

            // The key is the command's Type; no command instance is created here.
            ChainSingleton.Instance.Register(typeof(EnviMDFeHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 00001 carries only idLote, matched against TIdLoteMDFe.
        /// </summary>
        private static void RegisterLoteCommandMDFe()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(null,
                    "00001", "<enviMDFe>",
                    "idLote", false, ChainsConstants.TIdLoteMDFe, ChainsConstants.msgTIdLoteMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeLoteCommand), responsible);
        }

        /// <summary>
        /// Record 11000: versao is matched with the same TVerMDe pattern used for the enviMDFe
        /// field of record 00000. Id goes through MDFeKeyChain, which takes no pattern argument
        /// here.
        /// </summary>
        private static void RegisterMDFeHeaderCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new MDFeKeyChain(null, "11000", "<infMDFe>", "Id", false),
                            "11000", "<infMDFe>", "versao", false, ChainsConstants.TVerMDe, ChainsConstants.msgTVerMDe));
            ChainSingleton.Instance.Register(typeof(MDFeHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 12000 is validated in two pieces. This chain covers sixteen fields, from cUF in
        /// the outermost link to UFFim in the innermost, and the footer chain covers three more.
        /// tpTransp is the only field here whose flag is true. verProc is the only field checked
        /// with CharactersRegexPatternChain, with the pair 1, 20; the others use enums or patterns.
        /// </summary>
        private static void RegisterMDFeIdeHeaderCommand()
        {
            // Because the links nest, the argument lists close in reverse order. The first list
            // after null belongs to the innermost EnumChain (UFFim), and the last, ending in
            // TCodUfIBGEMDFeEnum, belongs to the outermost (cUF). To add a field, insert a
            // constructor and its argument list at the same depth; otherwise every later list
            // moves onto the wrong link.
            IVerifyChain responsible = new RecordNumberChain(
                new EnumChain(
                    new EnumChain(
                        new EnumChain(
                            new EnumChain(
                                new EnumChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new RegexPatternChain(
                                                    new EnumChain(
                                                        new RegexPatternChain(
                                                            new EnumChain(
                                                                new EnumChain(
                                                                    new CharactersRegexPatternChain(
                                                                        new EnumChain(
                                                                            new EnumChain(
                      null, "12000", "<ide>", "UFFim", false, ChainsConstants.TUfMDFeEnum), "12000", "<ide>", "UFIni", false, ChainsConstants.TUfMDFeEnum), "12000", "<ide>", "verProc", false, 1, 20, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe), "12000", "<ide>", "procEmi", false, ChainsConstants.TProcEmiMDFeEnum), "12000", "<ide>", "tpEmis", false, ChainsConstants.TtpEmisMDFeEnum), "12000", "<ide>", "dhEmi", false, ChainsConstants.TDateTimeUTCMDFe, ChainsConstants.msgTDateTimeUTCMDFe), "12000", "<ide>", "modal", false, ChainsConstants.TModalMDMDFe), "12000", "<ide>", "cDV", false, ChainsConstants.TcDVMDFe, ChainsConstants.msgTcDVMDFe), "12000", "<ide>", "cMDF", false, ChainsConstants.TcMDFMDFe, ChainsConstants.msgTcMDFMDFe), "12000", "<ide>", "nMDF", false, ChainsConstants.TNFMDFe, ChainsConstants.msgTNFMDFe), "12000", "<ide>", "serie", false, ChainsConstants.TSerieMDFe, ChainsConstants.msgTSerieMDFe), "12000", "<ide>", "mod", false, ChainsConstants.TModMDMDFeEnum), "12000", "<ide>", "tpTransp", true, ChainsConstants.TTranspMDFeEnum), "12000", "<ide>", "tpEmit", false, ChainsConstants.TEmitMDFeEnum), "12000", "<ide>", "tpAmb", false, ChainsConstants.TAmbMDFeEnum), "12000", "<ide>", "cUF", false, ChainsConstants.TCodUfIBGEMDFeEnum));

            // Registered under the ide header command. The footer for the same record is
            // registered separately.
            ChainSingleton.Instance.Register(typeof(MDFeIdeHeaderCommand), responsible);
        }

        /// <summary>
        /// Continues record 12000 with dhIniViagem in the outer link, then indCanalVerde, then
        /// indCarregaPosterior innermost. All three have the flag set to true, unlike most header
        /// fields.
        /// </summary>
        private static void RegisterMDFeIdeFooterCommand()
        {
            // The count 17 is one more than the sixteen fields the header chain checks for record
            // 12000. Every JumpRecordChain in this class shows the same relation to the fields
            // already checked for its record (3, 7, 7, 8 and 10 elsewhere). Adding or removing a
            // header field breaks that relation unless this count changes with it.
            IVerifyChain responsible = new JumpRecordChain(
                new RegexPatternChain(
                    new EnumChain(
                        new EnumChain(
                                null, "12000", "<ide>", "indCarregaPosterior", true, ChainsConstants.TIndCarregaPosterior), 
                                        "12000", "<ide>", "indCanalVerde", true, ChainsConstants.TIndCanalVerde),
                                    "12000", "<ide>", "dhIniViagem", true, ChainsConstants.TDateTimeUTCMDFe, ChainsConstants.msgTDateTimeUTCMDFe),
                17);
            ChainSingleton.Instance.Register(typeof(MDFeIdeFooterCommand), responsible);
        }

        /// <summary>
        /// Record 12100: cMunCarrega is matched against TCodMunIBGEMDFe in the outer link, and
        /// xMunCarrega is checked with the pair 2, 60. Record 18100 uses the same shape for the
        /// unloading municipality.
        /// </summary>
        private static void RegisterMDFeIdeInfMunCarregaCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersRegexPatternChain(null, "12100", "<infMunCarrega>", "xMunCarrega", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                        "12100", "<infMunCarrega>", "cMunCarrega", false, ChainsConstants.TCodMunIBGEMDFe, ChainsConstants.msgTCodMunIBGEMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeIdeInfMunCarregaCommand), responsible);
        }

        /// <summary>
        /// Record 12200 has the single field UFPer. It uses the same TUfMDFeEnum as UFIni and UFFim
        /// in record 12000, and as the UF fields of the emitter, vehicle and owner records.
        /// </summary>
        private static void RegisterMDFeIdeInfPercursoCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new EnumChain(
                null, "12200", "<infPercurso>", "UFPer", false, ChainsConstants.TUfMDFeEnum));
            ChainSingleton.Instance.Register(typeof(MDFeIdeInfPercursoCommand), responsible);
        }

        /// <summary>
        /// Record 13000 uses three link types. CnpjCpfChain handles the combined CNPJ/CPF field in
        /// the outer link and takes no pattern. IE is matched against TIeMDFe. xNome uses the pair
        /// 2, 60, and xFant uses 1, 60 with its flag true.
        /// </summary>
        private static void RegisterMDFeEmitHeaderCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                 new CnpjCpfChain(
                     new RegexPatternChain(
                         new CharactersRegexPatternChain(
                              new CharactersRegexPatternChain(null, "13000", "<emit>", "xFant", true, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                       "13000", "<emit>", "xNome", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                               "13000", "<emit>", "IE", false, ChainsConstants.TIeMDFe, ChainsConstants.msgTIeMDFe),
                                                        "13000", "<emit>", "CNPJ/CPF", false));

            // Only the emitter header is registered here. The address record 13100 has its own
            // chain and command.
            ChainSingleton.Instance.Register(typeof(MDFeEmitHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 13100 has ten fields, from xLgr outermost to email innermost. Free-text fields
        /// share TStringMDFe: xLgr, xBairro and xMun use the pair 2, 60, while nro, xCpl and email
        /// use 1, 60. cMun, CEP and fone have their own patterns, and UF uses the enum. The flag is
        /// true only for xCpl, CEP, fone and email.
        /// </summary>
        private static void RegisterMDFeEmitEnderEmitCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                   new CharactersRegexPatternChain(
                       new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                     new CharactersRegexPatternChain(
                                        new RegexPatternChain(
                                            new EnumChain(
                                               new RegexPatternChain(
                                                  new CharactersRegexPatternChain(null,
                                "13100", "<enderEmit>", "email",
                                true, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                        "13100", "<enderEmit>", "fone", true, ChainsConstants.TFoneMDFe, ChainsConstants.msgTFoneMDFe),
                                                "13100", "<enderEmit>", "UF", false, ChainsConstants.TUfMDFeEnum),
                                        "13100", "<enderEmit>", "CEP", true, ChainsConstants.TCEPMDFe, ChainsConstants.msgTCEPMDFe),
                                            "13100", "<enderEmit>", "xMun", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                                "13100", "<enderEmit>", "cMun", false, ChainsConstants.TCodMunIBGEMDFe, ChainsConstants.msgTCodMunIBGEMDFe),
                                            "13100", "<enderEmit>", "xBairro", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                        "13100", "<enderEmit>", "xCpl", true, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                    "13100", "<enderEmit>", "nro", false, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                "13100", "<enderEmit>", "xLgr", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeEmitEnderEmitCommand), responsible);
        }

        /// <summary>
        /// Record 13900 carries only versaoModal, matched against TVersaoModalMDFe.
        /// </summary>
        private static void RegisterMDFeInfModalHeaderCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(null, "13900", "<infModal>", "versaoModal", false, ChainsConstants.TVersaoModalMDFe, ChainsConstants.msgTVersaoModalMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 14000 carries only codAgPorto. Its integer pair is 0, 16, the only pair in this
        /// class that starts at 0.
        /// </summary>
        private static void RegisterMDFeInfModalRodoHeaderCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
               new CharactersRegexPatternChain(null, "14000", "<rodo>", "codAgPorto", true, 0, 16, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoMiddleCommand), responsible);
        }

        /// <summary>
        /// Record 14100: RNTRC is matched against TRNTRCMDFe, the same pattern used for RNTRC in
        /// the owner records 14210 and 14310. Here its flag is true; there it is false.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new RegexPatternChain(null, "14100", "<infANTT>", "RNTRC", true, ChainsConstants.TRNTRCMDFe, ChainsConstants.msgTRNTRCMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 14110: the outer link matches CIOT against TCIOTMDFe with the flag true. The
        /// inner CnpjCpfChain checks the combined CNPJ/CPF field with the flag false.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfCIOTCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new CnpjCpfChain(null,
                        "14110", "<infCIOT>",
                        "CNPJ/CPF", false),
                "14110", "<infCIOT>",
                "CIOT", true, ChainsConstants.TCIOTMDFe, ChainsConstants.msgTCIOTMDFe));


            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfCIOTCommand), responsible);
        }

        /// <summary>
        /// Record 14121 has five fields. CNPJForn goes through CnpjChain, which takes only a
        /// CNPJ-style field name. CNPJPg/CPFPg goes through CnpjCpfChain. nCompra and vValePed are
        /// pattern-checked, and tpValePed is checked against its enum innermost. vValePed uses
        /// TDec_1302MDFe, the decimal pattern also used for vContrato, vAdiant, vComp, vParcela and
        /// vCarga.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTValePedDispCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CnpjChain(
                    new CnpjCpfChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new EnumChain(
                                    null, "14121", "<disp>",
                                    "tpValePed", true, ChainsConstants.TtpValePedMDFeEnum),
                                        "14121", "<disp>",
                                        "vValePed", false, ChainsConstants.TDec_1302MDFe, ChainsConstants.msgTDec_1302MDFe),
                                        "14121", "<disp>",
                                        "nCompra", true, ChainsConstants.TnCompraMDFe, ChainsConstants.msgTnCompraMDFe),
                                        "14121", "<disp>",
                                        "CNPJPg/CPFPg", true),
                                "14121", "<disp>",
                                "CNPJForn", false));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTValePedDispCommand), responsible);
        }

        /// <summary>
        /// Record 14122 has the single enum field categCombVeic, with its flag true.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTValePedCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new EnumChain(null, "14122", "<valePed>",
                    "categCombVeic", true, ChainsConstants.TtpcategCombVeicMDFeEnum));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTValePedCommand), responsible);
        }

        /// <summary>
        /// Record 14130: CnpjCpfIdEstChain handles the field named CNPJ/CPF/idEstrangeiro in the
        /// outer link, and xNome (2, 60) is innermost. Both flags are true.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfContratanteCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CnpjCpfIdEstChain(
                    new CharactersRegexPatternChain(null,
                        "14130", "<infContratante>",
                        "xNome", true, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                "14130", "<infContratante>",
                "CNPJ/CPF/idEstrangeiro", true));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfContratanteCommand), responsible);
        }

        /// <summary>
        /// Record 14131: NroContrato (1, 20, TNroContrato) is outermost and vContratoGlobal (1, 16,
        /// TvContratoGlobal) is innermost. Both flags are false.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfContratanteInfContratoCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(null,
                        "14131", "<infContrato>",
                        "vContratoGlobal", false, 1, 16, ChainsConstants.TvContratoGlobal, ChainsConstants.msgTvContratoGlobal),
                "14131", "<infContrato>",
                "NroContrato", false, 1, 20, ChainsConstants.TNroContrato, ChainsConstants.msgNumericIntegerWithZeroOptional));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfContratanteInfContratoCommand), responsible);
        }

        /// <summary>
        /// First of three chains for record 14140. Here xNome is the outer link and
        /// CNPJ/CPF/idEstrangeiro the inner one, the reverse of the nesting in record 14130.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagHeaderCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CnpjCpfIdEstChain(null,
                        "14140", "<infPag>",
                        "CNPJ/CPF/idEstrangeiro", true),
                "14140", "<infPag>",
                "xNome", true, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagHeaderCommand), responsible);
        }

        /// <summary>
        /// Middle part of record 14140. From outermost: vContrato, indPag, indAltoDesemp, vAdiant
        /// and indAntecipaAdiant. The count 3 is one more than the two fields the header chain
        /// checks.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagMiddleCommand()
        {
            IVerifyChain responsible = new JumpRecordChain(
                new RegexPatternChain(
                    new EnumChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new EnumChain(
                                    null,
                                "14140", "<infPag>",
                                "indAntecipaAdiant", true, ChainsConstants.TindAntecipaAdiantEnum),
                                "14140", "<infPag>",
                                "vAdiant", true, ChainsConstants.TDec_1302MDFe, ChainsConstants.msgTDec_1302MDFe),
                                "14140", "<infPag>",
                                "indAltoDesemp", true, ChainsConstants.TindAltoDesempMDFeEnum),
                                "14140", "<infPag>",
                                "indPag", false, ChainsConstants.TindPagMDFeEnum),
                                "14140", "<infPag>",
                                "vContrato", false, ChainsConstants.TDec_1302MDFe, ChainsConstants.msgTDec_1302MDFe),
                3);
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagMiddleCommand), responsible);
        }

        /// <summary>
        /// Record 14141: tpComp (enum) is outermost, vComp (TDec_1302MDFe) is in the middle and
        /// xComp (2, 60, flag true) is innermost.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagCompCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(null,
                            "14141", "<Comp>",
                            "xComp", true, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                "14141", "<Comp>",
                "vComp", false, ChainsConstants.TDec_1302MDFe, ChainsConstants.msgTDec_1302MDFe),
                "14141", "<Comp>",
                "tpComp", false, ChainsConstants.TtpCompMDFeEnum));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagCompCommand), responsible);
        }

        /// <summary>
        /// Record 14142: nParcela, then dVenc matched against TDataMDFe, then vParcela innermost.
        /// All three flags are false.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagInfPrazoCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(null,
                            "14142", "<infPrazo>",
                            "vParcela", false, ChainsConstants.TDec_1302MDFe, ChainsConstants.msgTDec_1302MDFe),
                "14142", "<infPrazo>",
                "dVenc", false, ChainsConstants.TDataMDFe, ChainsConstants.msgTDataMDFe),
                "14142", "<infPrazo>",
                "nParcela", false, ChainsConstants.TnParcelaMDFe, ChainsConstants.msgTParcelaMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagInfPrazoCommand), responsible);
        }

        /// <summary>
        /// Third chain for record 14140, with the single field tpAntecip. The count 8 equals the
        /// header's two fields plus the middle's five, plus one.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagTpAntecipCommand()
        {
            IVerifyChain responsible = new JumpRecordChain(
                new EnumChain(null,
                    "14140", "<infPag>",
                    "tpAntecip", true, ChainsConstants.TtpAntecipEnum),
                    8);
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagTpAntecipCommand), responsible);
        }

        /// <summary>
        /// Record 14143: codBanco (3, 5) is the outer link and codAgencia (1, 10) the inner one.
        /// Both use the TcodBancoMDFe pattern but report different messages.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagInfBancCodCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(null,
                        "14143", "<infBanco>",
                        "codAgencia", true, 1, 10, ChainsConstants.TcodBancoMDFe, ChainsConstants.msgTCodAgenciaMDFe),
                "14143", "<infBanco>",
                "codBanco", true, 3, 5, ChainsConstants.TcodBancoMDFe, ChainsConstants.msgTCodBancoMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagInfBancCodCommand), responsible);
        }

        /// <summary>
        /// Record 14144 uses the same &lt;infBanco&gt; tag as 14143 and 14145. Its CNPJIPEF field
        /// is matched with the TCnpjOpc pattern rather than going through CnpjChain.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagInfBancCnpjIpefCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(null,
                    "14144", "<infBanco>",
                    "CNPJIPEF", true, ChainsConstants.TCnpjOpc, ChainsConstants.msgTCnpjOpc));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagInfBancCnpjIpefCommand), responsible);
        }

        /// <summary>
        /// Record 14145 has the single field PIX, checked with the pair 2, 60 and the flag true.
        /// </summary>
        private static void RegisterMDFeInfModalRodoInfANTTInfPagInfBancPixCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(null,
                    "14145", "<infBanco>",
                    "PIX", true, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoInfANTTInfPagInfBancPixCommand), responsible);
        }

        /// <summary>
        /// Record 14200 header has six fields, from cInt outermost to capM3 innermost. RENAVAM is
        /// checked with the pair 9, 11. The flag is true for cInt, RENAVAM, capKG and capM3, and
        /// false for placa and tara.
        /// </summary>
        private static void RegisterMDFeInfModalRodoVeicTracaoHeaderCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(null,
                                "14200", "<veicTracao>",
                                "capM3", true, ChainsConstants.TcapM3MDFe, ChainsConstants.msgTcapM3MDFe),
                                "14200", "<veicTracao>",
                                "capKG", true, ChainsConstants.TcapKGMDFe, ChainsConstants.msgTcapKGMDFe),
                                "14200", "<veicTracao>",
                                "tara", false, ChainsConstants.TTaraMDFe, ChainsConstants.msgTTaraMDFe),
                            "14200", "<veicTracao>",
                            "RENAVAM", true, 9, 11, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                            "14200", "<veicTracao>",
                            "placa", false, ChainsConstants.TPlacaMDFe, ChainsConstants.msgTPlacaMDFe),
                            "14200", "<veicTracao>",
                            "cInt", true, 1, 10, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoVeicTracaoHeaderCommand), responsible);
        }

        /// <summary>
        /// Footer for record 14200 with tpRod, tpCar and UF. The count 7 is one more than the six
        /// header fields.
        /// </summary>
        private static void RegisterMDFeInfModalRodoVeicTracaoFooterCommand()
        {
            IVerifyChain responsible = new JumpRecordChain(
                  new EnumChain(
                      new EnumChain(
                          new EnumChain(
                              null, "14200", "<veicTracao>",
                              "UF", true, ChainsConstants.TUfMDFeEnum),
                                      "14200", "<veicTracao>",
                                      "tpCar", false, ChainsConstants.TtpCarMDFeEnum),
                                      "14200", "<veicTracao>",
                                      "tpRod", false, ChainsConstants.TtpRodMDFeEnum),
                7);
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoVeicTracaoFooterCommand), responsible);
        }

        /// <summary>
        /// Record 14210 has six fields. CNPJ/CPF is outermost, then RNTRC, xNome (2, 60), IE, UF
        /// and tpProp innermost. IE is matched against TIeDestMDFe, not the TIeMDFe used for the
        /// emitter in record 13000.
        /// </summary>
        private static void RegisterMDFeInfModalRodoVeicTracaoPropCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                             new RegexPatternChain(
                                 new EnumChain(
                                     new EnumChain(
                                     null, "14210", "<prop>",
                                     "tpProp", false, ChainsConstants.TtpPropMDFeEnum),
                                     "14210", "<prop>",
                                     "UF", true, ChainsConstants.TUfMDFeEnum),
                                     "14210", "<prop>",
                                     "IE", true, ChainsConstants.TIeDestMDFe, ChainsConstants.msgTIeDestMDFe),
                                     "14210", "<prop>",
                                     "xNome", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                     "14210", "<prop>",
                                     "RNTRC", false, ChainsConstants.TRNTRCMDFe, ChainsConstants.msgTRNTRCMDFe),
                                     "14210", "<prop>",
                                     "CNPJ/CPF", false));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoVeicTracaoPropCommand), responsible);
        }

        /// <summary>
        /// Record 14220: xNome (2, 60) is the outer link. The inner CnpjCpfChain receives the field
        /// name CPF alone instead of CNPJ/CPF.
        /// </summary>
        private static void RegisterMDFeInfModalRodoVeicTracaoCondutorCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        new CnpjCpfChain(
                            null, "14220", "<condutor>",
                            "CPF", false), "14220", "<condutor>",
                        "xNome", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoVeicTracaoCondutorCommand), responsible);
        }

        /// <summary>
        /// Record 14300 differs from the 14200 header only in its code, its tag and the flag on
        /// capKG, which is false here.
        /// </summary>
        private static void RegisterMDFeInfModalRodoVeicReboqueHeaderCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(null,
                                "14300", "<veicReboque>",
                                "capM3", true, ChainsConstants.TcapM3MDFe, ChainsConstants.msgTcapM3MDFe),
                                "14300", "<veicReboque>",
                                "capKG", false, ChainsConstants.TcapKGMDFe, ChainsConstants.msgTcapKGMDFe),
                                "14300", "<veicReboque>",
                                "tara", false, ChainsConstants.TTaraMDFe, ChainsConstants.msgTTaraMDFe),
                            "14300", "<veicReboque>",
                            "RENAVAM", true, 9, 11, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                            "14300", "<veicReboque>",
                            "placa", false, ChainsConstants.TPlacaMDFe, ChainsConstants.msgTPlacaMDFe),
                            "14300", "<veicReboque>", 
                            "cInt", true, 1, 10, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoVeicReboqueHeaderCommand), responsible);
        }

        /// <summary>
        /// Footer for record 14300 with UF and tpCar only; it has no tpRod link, unlike the 14200
        /// footer. The count 7 again follows the six header fields.
        /// </summary>
        private static void RegisterMDFeInfModalRodoVeicReboqueFooterCommand()
        {
            IVerifyChain responsible = new JumpRecordChain(
                          new EnumChain(
                             new EnumChain(null,
                                        "14300", "<veicReboque>",
                                        "UF", true, ChainsConstants.TUfMDFeEnum),
                                        "14300", "<veicReboque>",
                                        "tpCar", false, ChainsConstants.TtpCarMDFeEnum),
                        7);
            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoVeicReboqueFooterCommand), responsible);
        }

        /// <summary>
        /// Record 14310 matches the 14210 owner chain field for field; only the record code
        /// differs.
        /// </summary>
        private static void RegisterMDFeInfModalRodoVeicReboquePropCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                             new RegexPatternChain(
                               new EnumChain(
                                 new EnumChain(
                                        null, "14310", "<prop>",
                                        "tpProp", false, ChainsConstants.TtpPropMDFeEnum),
                                        "14310", "<prop>",
                                        "UF", true, ChainsConstants.TUfMDFeEnum), 
                                        "14310", "<prop>",
                                        "IE", true, ChainsConstants.TIeDestMDFe, ChainsConstants.msgTIeDestMDFe),
                                        "14310", "<prop>",
                                        "xNome", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                        "14310", "<prop>",
                                        "RNTRC", false, ChainsConstants.TRNTRCMDFe, ChainsConstants.msgTRNTRCMDFe),
                                        "14310", "<prop>",
                                        "CNPJ/CPF", false));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoVeicReboquePropCommand), responsible);
        }

        /// <summary>
        /// Record 14400 has the single field nLacre, checked with the pair 1, 20.
        /// </summary>
        private static void RegisterMDFeInfModalRodoLacRodoCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
               new CharactersRegexPatternChain(null,
                  "14400", "<lacRodo>",
                  "nLacre", false, 1, 20, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeInfModalRodoLacRodoCommand), responsible);
        }

        /// <summary>
        /// Record 15000 has six fields, from nac (1, 4) outermost through matr (1, 6), nVoo (5, 9),
        /// cAerEmb (3, 4) and cAerDes (3, 4) to dVoo innermost. dVoo uses TDataMDFe; all flags are
        /// false.
        /// </summary>
        private static void RegisterMDFeInfModalAereoCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                         new CharactersRegexPatternChain(
                             new CharactersRegexPatternChain(
                                 new CharactersRegexPatternChain(
                                     new RegexPatternChain(null,
                                         "15000", "<aereo>",
                                         "dVoo", false, ChainsConstants.TDataMDFe, ChainsConstants.msgTDataMDFe),
                                         "15000", "<aereo>",
                                         "cAerDes", false, 3, 4, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                         "15000", "<aereo>",
                                         "cAerEmb", false, 3, 4, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                         "15000", "<aereo>",
                                         "nVoo", false, 5, 9, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                     "15000", "<aereo>",
                                     "matr", false, 1, 6, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                             "15000", "<aereo>",
                             "nac", false, 1, 4, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAereoCommand), responsible);
        }

        /// <summary>
        /// Record 16000 header has nine fields, from irin outermost to tpNav innermost. Only
        /// prtTrans and tpNav have the flag true. It is registered under the Aquav header command.
        /// </summary>
        private static void RegisterMDFeInfModalAquavCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                     new CharactersRegexPatternChain(
                                         new CharactersRegexPatternChain(
                                             new CharactersRegexPatternChain(
                                                 new EnumChain(null,
                                     "16000", "<aquav>",
                                     "tpNav", true, ChainsConstants.TtpNavMDFeEnum),
                                     "16000", "<aquav>",
                                     "prtTrans", true, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                     "16000", "<aquav>",
                                     "cPrtDest", false, 1, 5, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                     "16000", "<aquav>",
                                     "cPrtEmb", false, 1, 5, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                 "16000", "<aquav>",
                                 "nViag", false, ChainsConstants.TnViagMDFe, ChainsConstants.msgTnViagMDFe),
                             "16000", "<aquav>",
                             "xEmbar", false, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                             "16000", "<aquav>",
                             "cEmbar", false, 1, 10, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                             "16000", "<aquav>",
                             "tpEmb", false, ChainsConstants.TtpEmbMDFe, ChainsConstants.msgTtpEmbMDFe),
                         "16000", "<aquav>",
                         "irin", false, 1, 10, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAquavHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 16100: cTermCarreg (1, 8) is outermost and xTermCarreg (1, 60) innermost.
        /// </summary>
        private static void RegisterMDFeInfModalAquavInfTermCarregCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(null,
                        "16100", "<infTermCarreg>",
                        "xTermCarreg", false, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                "16100", "<infTermCarreg>",
                "cTermCarreg", false, 1, 8, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAquavInfTermCarregCommand), responsible);
        }

        /// <summary>
        /// Record 16200 repeats the 16100 shape for the unloading terminal.
        /// </summary>
        private static void RegisterMDFeInfModalAquavInfTermDescarregCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(null,
                        "16200", "<infTermDescarreg>",
                        "xTermDescarreg", false, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                "16200", "<infTermDescarreg>",
                "cTermDescarreg", false, 1, 8, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAquavInfTermDescarregCommand), responsible);
        }

        /// <summary>
        /// Record 16300: cEmbComb (1, 10) is the outer link and xBalsa (1, 60) the inner one.
        /// </summary>
        private static void RegisterMDFeInfModalAquavInfEmbCombCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(null,
                        "16300", "<infEmbComb>",
                        "xBalsa", false, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                "16300", "<infEmbComb>",
                "cEmbComb", false, 1, 10, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAquavInfEmbCombCommand), responsible);
        }

        /// <summary>
        /// Record 16400: idUnidCargaVazia is matched against TContainerMDFe, and the type field is
        /// checked against its enum.
        /// </summary>
        private static void RegisterMDFeInfModalAquavInfUnidCargaVaziaCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new EnumChain(null,
                        "16400", "<infUnidCargaVazia>",
                        "tpUnidCargaVazia", false, ChainsConstants.TtpUnidCargaVaziaMDFeEnum),
                "16400", "<infUnidCargaVazia>",
                "idUnidCargaVazia", false, ChainsConstants.TContainerMDFe, ChainsConstants.msgTContainerMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAquavInfUnidCargaVaziaCommand), responsible);
        }

        /// <summary>
        /// Record 16500 repeats the 16400 shape with the empty-transport-unit enum.
        /// </summary>
        private static void RegisterMDFeInfModalAquavInfUnidTranspVaziaCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new EnumChain(null,
                        "16500", "<infUnidTranspVazia>",
                        "tpUnidTranspVazia", false, ChainsConstants.TtpUnidTranspVaziaMDFeEnum),
                "16500", "<infUnidTranspVazia>",
                "idUnidTranspVazia", false, ChainsConstants.TContainerMDFe, ChainsConstants.msgTContainerMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAquavInfUnidTranspVaziaCommand), responsible);
        }

        /// <summary>
        /// Footer for record 16000 with the single field MMSI. The count 10 is one more than the
        /// nine header fields.
        /// </summary>
        private static void RegisterMDFeInfModalAquavFooterCommand()
        {
            IVerifyChain responsible = new JumpRecordChain(
                new RegexPatternChain(null,
                    "16000", "<aquav>",
                    "MMSI", true, ChainsConstants.TMMSIMDFe, ChainsConstants.msgTMMSIMDFe),
                10);
            ChainSingleton.Instance.Register(typeof(MDFeInfModalAquavFooterCommand), responsible);
        }

        /// <summary>
        /// Record 17100 has five fields, from xPref (1, 10) outermost through dhTrem, xOri (1, 3)
        /// and nViag (1, 3) to qVag innermost. dhTrem uses TDateTimeUTCMDFe, like dhEmi, and is the
        /// only field here with the flag true.
        /// </summary>
        private static void RegisterMDFeInfModalFerrovTremCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                  new CharactersRegexPatternChain(
                      new RegexPatternChain(
                          new CharactersRegexPatternChain(
                              new CharactersRegexPatternChain(
                                  new RegexPatternChain(null,
                                "17100", "<trem>",
                                "qVag", false, ChainsConstants.TqVagMDFe, ChainsConstants.msgTqVagMDFe),
                                "17100", "<trem>",
                                "nViag", false, 1, 3, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                "17100", "<trem>",
                                "xOri", false, 1, 3, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                            "17100", "<trem>",
                            "dhTrem", true, ChainsConstants.TDateTimeUTCMDFe, ChainsConstants.msgTDateTimeUTCMDFe),
                            "17100", "<trem>",
                            "xPref", false, 1, 10, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalFerrovTremCommand), responsible);

        }

        /// <summary>
        /// Record 17200 has seven fields, from pesoBC outermost to TU innermost. pesoBC and pesoR
        /// use TDec_0303MDFe, and TU uses TDec_0302_0303MDFe. tpVag and serie use the equal pair 3,
        /// 3. The flag is true only for tpVag and nSeq.
        /// </summary>
        private static void RegisterMDFeInfModalFerrovVagCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(null,
                                "17200", "<vag>",
                                "TU", false, ChainsConstants.TDec_0302_0303MDFe, ChainsConstants.msgTDec_0302_0303MDFe),
                                "17200", "<vag>",
                                "nSeq", true, ChainsConstants.TnSeqMDFe, ChainsConstants.msgTnSeqMDFe),
                                "17200", "<vag>",
                                "nVag", false, ChainsConstants.TnVagMDFe, ChainsConstants.msgTnVagMDFe),
                                "17200", "<vag>",
                                "serie", false, 3, 3, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                            "17200", "<vag>",
                            "tpVag", true, 3, 3, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                            "17200", "<vag>",
                            "pesoR", false, ChainsConstants.TDec_0303MDFe, ChainsConstants.msgTDec_0303MDFe),
                            "17200", "<vag>",
                            "pesoBC", false, ChainsConstants.TDec_0303MDFe, ChainsConstants.msgTDec_0303MDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfModalFerrovVagCommand), responsible);
        }

        /// <summary>
        /// Record 18100: cMunDescarga is matched against TCodMunIBGEMDFe, and xMunDescarga is
        /// checked with the pair 2, 60.
        /// </summary>
        private static void RegisterMDFeInfDocInfMunDescargaCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersRegexPatternChain(
                        null, "18100", "<infMunDescarga>", "xMunDescarga", false, 2, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                        "18100", "<infMunDescarga>",
                        "cMunDescarga", false, ChainsConstants.TCodMunIBGEMDFe, ChainsConstants.msgTCodMunIBGEMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMunDescargaHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 18110: chCTe is matched against TChDFeRTC outermost, then SegCodBarra, then
        /// indReentrega (enum) innermost. Both inner fields have the flag true.
        /// </summary>
        private static void RegisterMDFeInfDocInfMunDescargaInfCTeCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                         new EnumChain(null,
                                     "18110", "<infCTe>",
                         "indReentrega", true, ChainsConstants.TIndReentregaMDFeEnum),
                                     "18110", "<infCTe>",
                         "SegCodBarra", true, ChainsConstants.TSegCodBarraMDFe, ChainsConstants.msgTSegCodBarraMDFe),
                                     "18110", "<infCTe>",
                                     "chCTe", false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMunDescargaInfCTeCommand), responsible);
        }

        /// <summary>
        /// Record 18123 reuses the &lt;infCTe&gt; tag and carries only indPrestacaoParcial, with
        /// its flag false.
        /// </summary>
        private static void RegisterMDFeInfDocInfMunDescargaInfCTeIndPrestacaoParcialCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new EnumChain(
                    null,
                     "18123", "<infCTe>", "indPrestacaoParcial",
                     false, ChainsConstants.TIndPrestacaoParcialMDFeEnum));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMunDescargaInfCTeIndPrestacaoParcialCommand), chain);
        }

        /// <summary>
        /// Record 18124: chNFe is matched against the same TChDFeRTC pattern used for the chCTe,
        /// chNFe and chMDFe keys elsewhere.
        /// </summary>
        private static void RegisterMDFeInfDocInfMunDescargaInfCTeInfNFePrestParcialCommand()
        {
            IVerifyChain chain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "18124", "<infNFePrestParcial>", "chNFe",
                    false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMunDescargaInfCTeInfNFePrestParcialCommand), chain);
        }

        /// <summary>
        /// Record 18130 mirrors record 18110, with chNFe in place of chCTe.
        /// </summary>
        private static void RegisterMDFeInfDocInfMunDescargaInfNFeCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                         new EnumChain(null,
                                     "18130", "<infNFe>",
                         "indReentrega", true, ChainsConstants.TIndReentregaMDFeEnum),
                                     "18130", "<infNFe>",
                         "SegCodBarra", true, ChainsConstants.TSegCodBarraMDFe, ChainsConstants.msgTSegCodBarraMDFe),
                                     "18130", "<infNFe>",
                                     "chNFe", false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMunDescargaInfNFeCommand), responsible);
        }

        /// <summary>
        /// Record 18150 has only chMDFe and indReentrega; unlike 18110 and 18130 it has no
        /// SegCodBarra link.
        /// </summary>
        private static void RegisterMDFeInfDocInfMunDescargaInfMDFeTranspCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
               new RegexPatternChain(
                   new EnumChain(null,
                               "18150", "<infMDFeTransp>",
                      "indReentrega", true, ChainsConstants.TIndReentregaMDFeEnum),
                               "18150", "<infMDFeTransp>",
                               "chMDFe", false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMunDescargaInfMDFeTranspCommand), responsible);
        }

        /// <summary>
        /// Registers four command types with consecutive record codes above the given base. If id
        /// is 18110, they get 18111, 18112, 18113 and 18114, in the order unit, unit seal, cargo
        /// unit, cargo-unit seal.
        /// </summary>
        private static void RegisterMDFeInfDocInfCTeInfMunDescargaInfUnidTranspCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfCTeInfMunDescargaInfUnidTranspCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTransp((id + 1).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfCTeInfMunDescargaInfUnidTranspLacUnidTranspCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspLacUnidTransp((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCarga((id + 3).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCarga((id + 4).ToString()));
        }

        /// <summary>
        /// Same four helpers and offsets as the CTe variant; only the four command types differ,
        /// and RegisterAll passes the NFe base.
        /// </summary>
        private static void RegisterMDFeInfDocInfNFeInfMunDescargaInfUnidTranspCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfNFeInfMunDescargaInfUnidTranspCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTransp((id + 1).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfNFeInfMunDescargaInfUnidTranspLacUnidTranspCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspLacUnidTransp((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfNFeInfMunDescargaInfUnidTranspInfUnidCargaCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCarga((id + 3).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfNFeInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCarga((id + 4).ToString()));
        }

        /// <summary>
        /// Same four helpers and offsets again, with the transported-MDFe command types and base.
        /// </summary>
        private static void RegisterMDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTransp((id + 1).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspLacUnidTranspCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspLacUnidTransp((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCarga((id + 3).ToString()));
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand),
                ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCarga((id + 4).ToString()));

        }

        /// <summary>
        /// Unlike the unit registrations, the id is used as the record code with no offset.
        /// </summary>
        private static void RegisterMDFeInfDocInfMunDescargaPeriCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(MDFeInfDocInfMunDescargaPeriCommand), ExecuteMDFeInfDocInfMunDescargaPeri(id.ToString()));

        }

        /// <summary>
        /// Returns a new chain on each call, so each of the three branches holds its own object.
        /// tpUnidTransp (enum) is outermost, idUnidTransp is matched against TContainerMDFe, and
        /// qtdRat (TDec_0302_0303MDFe, flag true) is innermost.
        /// </summary>
        private static IVerifyChain ExecuteMDFeInfDocInfMunDescargaInfUnidTransp(string id)
        {
            return new RecordNumberChain(
                    new EnumChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null, id, "<infUnidTransp>",
                                 "qtdRat", true, ChainsConstants.TDec_0302_0303MDFe, ChainsConstants.msgTDec_0302_0303MDFe),
                            id, "<infUnidTransp>",
                            "idUnidTransp", false, ChainsConstants.TContainerMDFe, ChainsConstants.msgTContainerMDFe),
                        id, "<infUnidTransp>", "tpUnidTransp", false, ChainsConstants.TtipoUnidTranspMDFeEnum));
        }

        /// <summary>
        /// A single nLacre link with the pair 1, 20, under the caller's record code and the
        /// &lt;lacUnidTransp&gt; tag.
        /// </summary>
        private static IVerifyChain ExecuteMDFeInfDocInfMunDescargaInfUnidTranspLacUnidTransp(string id)
        {
            return new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        null,
               id, "<lacUnidTransp>", "nLacre", false, 1, 20, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
        }

        /// <summary>
        /// Mirrors the transport-unit helper under &lt;infUnidCarga&gt;: tpUnidCarga, idUnidCarga
        /// and qtdRat, using the cargo-unit enum.
        /// </summary>
        private static IVerifyChain ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCarga(string id)
        {
            return new RecordNumberChain(
                            new EnumChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        null, id, "<infUnidCarga>",
                                         "qtdRat", true, ChainsConstants.TDec_0302_0303MDFe, ChainsConstants.msgTDec_0302_0303MDFe),
                                    id, "<infUnidCarga>",
                                    "idUnidCarga", false, ChainsConstants.TContainerMDFe, ChainsConstants.msgTContainerMDFe),
                                id, "<infUnidCarga>",
                                "tpUnidCarga", false, ChainsConstants.TtipoUnidCargaMDFeEnum));
        }

        /// <summary>
        /// A single nLacre link with the pair 1, 20, under the &lt;lacUnidCarga&gt; tag.
        /// </summary>
        private static IVerifyChain ExecuteMDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCarga(string id)
        {
            return new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
               id, "<lacUnidCarga>",
              "nLacre", false, 1, 20, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
        }

        /// <summary>
        /// Builds six links for the &lt;peri&gt; tag. From outermost: nONU, matched against
        /// TnONUMDFe; xNomeAE (1, 150); xClaRisco (1, 40); grEmb (1, 6); qTotProd (1, 20); and
        /// qVolTipo (1, 60) innermost. Only nONU and qTotProd have the flag false.
        /// </summary>
        private static IVerifyChain ExecuteMDFeInfDocInfMunDescargaPeri(string id)
        {
            return new RecordNumberChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    new CharactersRegexPatternChain(
                                        new CharactersRegexPatternChain(
                                        null,
             id, "<peri>",
             "qVolTipo",
                        true, 1, 60,
                                        ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                                id, "<peri>",
                                                "qTotProd",
                        false, 1, 20, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                            id, "<peri>",
                                            "grEmb",
                           true, 1, 6,
                                                ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                        id, "<peri>",
                                        "xClaRisco",
                           true, 1, 40,
                                            ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                    id, "<peri>",
                                    "xNomeAE",
                           true, 1, 150, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                                id, "<peri>",
                                "nONU",
                                false, ChainsConstants.TnONUMDFe, ChainsConstants.msgTnONUMDFe));
        }

        /// <summary>
        /// Record 18500 carries only nApol, checked with the pair 1, 20 and the flag true.
        /// </summary>
        private static void RegisterMDFeSegMiddleCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null, "18500", "<seg>", "nApol", true, 1, 20, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeSegMiddleCommand), responsible);
        }

        /// <summary>
        /// Record 18510: respSeg (enum) is outermost, and the combined CNPJ/CPF field is innermost
        /// with its flag true.
        /// </summary>
        private static void RegisterMDFeSegInfRespCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new EnumChain(
                        new CnpjCpfChain(
                            null, "18510", "<infResp>", "CNPJ/CPF", true),
                    "18510", "<infResp>",
                    "respSeg", false, ChainsConstants.TrespSegMDFeEnum));
            ChainSingleton.Instance.Register(typeof(MDFeSegInfRespCommand), responsible);
        }

        /// <summary>
        /// Record 18520: xSeg (1, 30) is outermost. The inner CnpjCpfChain receives the field name
        /// CNPJ alone.
        /// </summary>
        private static void RegisterMDFeSegInfSegCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        new CnpjCpfChain(
                            null, "18520", "<infSeg>", "CNPJ", false),
                        "18520", "<infSeg>",
                        "xSeg", false, 1, 30, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeSegInfSegCommand), responsible);
        }

        /// <summary>
        /// Record 18530 reuses the &lt;seg&gt; tag and carries only nAver, checked with the pair 1,
        /// 40.
        /// </summary>
        private static void RegisterMDFeSegNAverCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null, "18530", "<seg>", "nAver", true, 1, 40, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeSegNAverCommand), responsible);
        }

        /// <summary>
        /// Record 18700 has four fields: tpCarga (enum) outermost, xProd (2, 120), cEAN
        /// (TcEANProdpredMDFe) and NCM innermost. Only cEAN and NCM have the flag true.
        /// </summary>
        private static void RegisterMDFeProdPredCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new EnumChain(
                    new CharactersRegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null, "18700", "<prodPred >", "NCM", true, ChainsConstants.TNCMMDFe, ChainsConstants.msgTNCMMDFe),
                        "18700", "<prodPred >", "cEAN", true, ChainsConstants.TcEANProdpredMDFe, ChainsConstants.msgTcEANMDFe),
                    "18700", "<prodPred >", "xProd", false, 2, 120, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe), "18700", "<prodPred >", "tpCarga", false, ChainsConstants.TtpCargaMDFeEnum));

            ChainSingleton.Instance.Register(typeof(MDFeProdPredHeaderCommand), responsible);
        }

        /// <summary>
        /// Record 18711 carries only CEP, matched against TCEPMDFe, the same pattern as the
        /// emitter's CEP in record 13100.
        /// </summary>
        private static void RegisterMDFeInfLocalCarregaCepCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(null, "18711", "<infLocalCarrega >", "CEP", false, ChainsConstants.TCEPMDFe, ChainsConstants.msgTCEPMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeProdPredInfLotacaoInfCargaCepCommand), responsible);
        }

        /// <summary>
        /// Record 18712: latitude (TLatMDFe) is outer and longitude (TLongMDFe) inner. Both report
        /// the shared msgTLatLongMDFe message.
        /// </summary>
        private static void RegisterMDFeInfLocalCarregaLatLongCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        null,
                "18712", "<infLocalCarrega >",
                "longitude", false, ChainsConstants.TLongMDFe, ChainsConstants.msgTLatLongMDFe),
                "18712", "<infLocalCarrega >",
                "latitude", false, ChainsConstants.TLatMDFe, ChainsConstants.msgTLatLongMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeProdPredInfLotacaoInfCargaLatLongCommand), responsible);
        }

        /// <summary>
        /// Record 18715 is the unloading counterpart of 18711, with a single CEP link.
        /// </summary>
        private static void RegisterMDFeInfLocalDescarregaCepCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "18715", "<infLocalCarrega >",
                    "CEP", false, ChainsConstants.TCEPMDFe, ChainsConstants.msgTCEPMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeProdPredInfLotacaoInfDescargaCepCommand), responsible);
        }

        /// <summary>
        /// Record 18716 is the unloading counterpart of 18712: latitude outer, longitude inner.
        /// </summary>
        private static void RegisterMDFeInfLocalDescarregaLatLongCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        null,
                        "18716", "<infLocalDescarrega >",
                    "longitude", false, ChainsConstants.TLongMDFe, ChainsConstants.msgTLatLongMDFe),
                    "18716", "<infLocalDescarrega >",
                    "latitude", false, ChainsConstants.TLatMDFe, ChainsConstants.msgTLatLongMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeProdPredInfLotacaoInfDescargaLatLongCommand), responsible);
        }

        /// <summary>
        /// Record 19000 has six fields. qCTe, qNFe and qMDFe are the three outer links and the only
        /// ones with the flag true. Then come vCarga (TDec_1302MDFe), cUnid (enum) and qCarga
        /// (TDec_1104MDFe) innermost.
        /// </summary>
        private static void RegisterMDFeTotCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new EnumChain(
                                    new RegexPatternChain(
                                        null, "19000", "<tot>", "qCarga", false, ChainsConstants.TDec_1104MDFe, ChainsConstants.msgTDec_1104MDFe),
                                "19000", "<tot>", "cUnid", false, ChainsConstants.TcUnidMDFeEnum),
                                "19000", "<tot>", "vCarga", false, ChainsConstants.TDec_1302MDFe, ChainsConstants.msgTDec_1302MDFe),
                                "19000", "<tot>", "qMDFe", true, ChainsConstants.TqMDFeMDFe, ChainsConstants.msgTqMDFeMDFe),
                                "19000", "<tot>", "qNFe", true, ChainsConstants.TqNFeMDFe, ChainsConstants.msgTqNFeMDFe),
                            "19000", "<tot>", "qCTe", true, ChainsConstants.TqCTeMDFe, ChainsConstants.msgTqCTeMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeTotCommand), responsible);
        }

        /// <summary>
        /// Record 20000 checks nLacre with the pair 1, 60, wider than the 1, 20 used for the road
        /// and unit seal records.
        /// </summary>
        private static void RegisterMDFeLacresCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
               new CharactersRegexPatternChain(null,
                 "20000", "<lacres>", "nLacre", false, 1, 60, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));

            ChainSingleton.Instance.Register(typeof(MDFeLacresCommand), responsible);
        }

        /// <summary>
        /// Record 20500 is a single CnpjCpfChain link for the combined CNPJ/CPF field.
        /// </summary>
        private static void RegisterMDFeAutXMLCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CnpjCpfChain(
                    null,
                "20500", "<autXML>",
                "CNPJ/CPF", false
                ));
            ChainSingleton.Instance.Register(typeof(MDFeAutXmlCommand), responsible);
        }

        /// <summary>
        /// Record 21000: infAdFisco (1, 2000) is outermost and infCpl (1, 5000) innermost. Both
        /// flags are true.
        /// </summary>
        private static void RegisterMDFeInfAdicCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "21000", "<infAdic>", "infCpl", true, 1, 5000, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe),
                    "21000", "<infAdic>", "infAdFisco", true, 1, 2000, ChainsConstants.TStringMDFe, ChainsConstants.msgTStringMDFe));
            ChainSingleton.Instance.Register(typeof(MDFeInfAdicCommand), responsible);
        }

        private static void RegisterMDFeInfRespTecCommand()
        {
            // Record 26000 has six links, from the CNPJ link (CnpjChain) outermost to hashCSRT
            // (HashCSRTChain, Length1 to Length100) innermost. In between are xContato
            // (CharactersChain without a pattern), email, fone, and idCSRT (CSRTChain, Length3 to
            // Length3 plus a trailing false). Bounds are passed as named ChainsConstants, where
            // other methods write literal numbers. The cast gives the innermost null the
            // IVerifyChain type for overload resolution.
            IVerifyChain responsible =
                new RecordNumberChain(
                    new CnpjChain(
                        new CharactersChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    new CSRTChain(
                                        new HashCSRTChain(
                                            (IVerifyChain)null,
                                            "26000",
                                            "<InfRespTec>",
                                            "hashCSRT",
                                            true,
                                            ChainsConstants.Length1,
                                            ChainsConstants.Length100),
                                        "26000",
                                        "<InfRespTec>",
                                        "idCSRT",
                                        true,
                                        ChainsConstants.Length3,
                                        ChainsConstants.Length3,
                                        false),
                                    "26000",
                                    "<InfRespTec>",
                                    "fone",
                                    false,
                                    ChainsConstants.TFoneMDFe,
                                    ChainsConstants.msgTFoneMDFe),
                                "26000",
                                "<InfRespTec>",
                                "email",
                                false,
                                ChainsConstants.Length1,
                                ChainsConstants.Length60,
                                ChainsConstants.TStringMDFe,
                                ChainsConstants.msgTStringMDFe),
                            "26000",
                            "<InfRespTec>",
                            "xContato",
                            false,
                            ChainsConstants.Length2,
                            ChainsConstants.Length60),
                        "26000",
                        "<InfRespTec>",
                        "CNPJ",
                        false));
            ChainSingleton.Instance.Register(typeof(MDFeInfRespTecCommand), responsible);
        }

        /// <summary>
        /// Record 30000 carries only qrCodMDFe, matched against qrCodeLinkPatternMDFe.
        /// </summary>
        private static void RegisterMDFeInfMDFeSuplCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "30000",
                    "<infMDFeSupl>",
                    "qrCodMDFe",
                    true,
                    ChainsConstants.qrCodeLinkPatternMDFe, ChainsConstants.msgLinkQrCode));
            ChainSingleton.Instance.Register(typeof(MDFeInfMDFeSuplCommand), responsible);
            // The same chain object is registered under a second command type. Both keys share one
            // instance, so any state a link keeps is seen through both.
            ChainSingleton.Instance.Register(typeof(QrCodeCommand), responsible);
        }

        /// <summary>
        /// Record 50100 checks the field B2B twice. The outer CharactersChain uses 1, 20 with the
        /// flag true. The inner ObsChain uses 1, 5000 with the flag false.
        /// </summary>
        private static void RegisterMDFeDadosAdicB2BCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersChain(
                    new ObsChain(
                        null,
                  "50100",
                  "<dadosAdic>",
                  "B2B",
                  false,
                        ChainsConstants.Length1,
                                       ChainsConstants.Length5000),
                                   "50100",
                                    "<dadosAdic>",
                                    "B2B",
                                    true,
                                                              ChainsConstants.Length1,
                                                              ChainsConstants.Length20));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicB2BCommand), responsible);
        }

        /// <summary>
        /// Record 50110 checks B2BFileType against EnumB2BFileType.
        /// </summary>
        private static void RegisterMDFeDadosAdicB2BFileTypeCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new EnumChain(
                    null,
                    "50110",
                    "<dadosAdic>",
                    "B2BFileType",
                    false,
                ChainsConstants.EnumB2BFileType));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicB2BFileTypeCommand), responsible);
        }

        /// <summary>
        /// Record 50150 checks B2BDirectory through PathChain, which takes no pattern or bounds
        /// here.
        /// </summary>
        private static void RegisterMDFeDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new PathChain(
                    null,
                    "50150",
                    "<dadosAdic>",
                    "B2BDirectory",
                    false));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicB2BDirectoryCommand), responsible);
        }

        /// <summary>
        /// Record 50160 repeats the 50150 shape for B2BPDFDirectory.
        /// </summary>
        private static void RegisterMDFeDadosAdicB2BPDFDirectoryCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new PathChain(
                    null,
                    "50160",
                    "<dadosAdic>",
                    "B2BPDFDirectory",
                    false));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicB2BPDFDirectoryCommand), responsible);
        }

        /// <summary>
        /// Record 50200 checks obsDadosAdic with two links. The outer TagChain uses Length1 to
        /// Length60, and the inner TagValueChain uses Length1 to Length5000 with its trailing flag
        /// false.
        /// </summary>
        private static void RegisterMDFeDadosAdicObsDadosAdicCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new TagChain(
                    new TagValueChain(
                        null,
                        "50200",
                        "<dadosAdic>",
                        "obsDadosAdic",
                        false,
                        ChainsConstants.Length1,
                        ChainsConstants.Length5000,
                        false),
                    "50200",
                    "<dadosAdic>",
                    "obsDadosAdic",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length60));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicObsDadosAdicCommand), responsible);
        }

        /// <summary>
        /// Record 50240 checks ErpControl with CharactersChain, Length1 to Length50, flag true.
        /// </summary>
        private static void RegisterMDFeDadosAdicErpControlCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersChain(
                    null,
                    "50240",
                    "<dadosAdic>",
                    "ErpControl",
                    true,
                    ChainsConstants.Length1,
                    ChainsConstants.Length50));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicErpControlCommand), responsible);
        }

        /// <summary>
        /// Record 50280 checks ePrintServerAddress with CharactersChain, Length1 to Length255, flag
        /// false.
        /// </summary>
        private static void RegisterMDFeDadosAdicEPrintServerAddressCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersChain(
                    null,
                    "50280",
                    "<dadosAdic>",
                    "ePrintServerAddress",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length255));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicEPrintServerAddressCommand), responsible);
        }

        /// <summary>
        /// Record 50290 repeats the 50280 shape for BaseForm.
        /// </summary>
        private static void RegisterMDFeDadosAdicBaseFormCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new CharactersChain(
                    null,
                    "50290",
                    "<dadosAdic>",
                    "BaseForm",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length255));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicBaseFormCommand), responsible);
        }

        /// <summary>
        /// Record 50295 under &lt;RespTecContingencias&gt;: chave is matched against TChDFeRTC
        /// outermost, hashCSRT goes through HashCSRTChain with Length1 to Length100, and tpEmis is
        /// checked against EnumTpEmisMDFe innermost.
        /// </summary>
        private static void RegisterMDFeResponsavelTecnicoCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                new RegexPatternChain(
                    new HashCSRTChain(
                        new EnumChain(
                            null,
                    "50295",
                    "<RespTecContingencias>",
                    "tpEmis",
                    false,
                    ChainsConstants.EnumTpEmisMDFe),
                "50295",
                "<RespTecContingencias>",
                "hashCSRT",
                false,
               ChainsConstants.Length1,
               ChainsConstants.Length100),
                    "50295",
                    "<RespTecContingencias>",
                    "chave",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));
            ChainSingleton.Instance.Register(typeof(MDFeDadosAdicResponsavelTecnicoCommand), responsible);
        }

        /// <summary>
        /// Record 61100 has one TagValueChain link for formulario, with Length1 to Length5000 and
        /// the trailing flag false.
        /// </summary>
        private static void RegisterMDFeDocumentoFormularioCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new TagValueChain(
                        null,
                        "61100",
                        "<documento>",
                        "formulario",
                        false,
                        ChainsConstants.Length1,
                        ChainsConstants.Length5000,
                        false));
            ChainSingleton.Instance.Register(typeof(MDFeDocumentoFormularioCommand), responsible);
        }

        /// <summary>
        /// Record 61150 has three TagValueChain links on &lt;codigoBarra&gt;: campo outermost,
        /// codigo, and tipo innermost. All use Length1 to Length5000 with the trailing flag false.
        /// </summary>
        private static void RegisterMDFeDocumentoCodigoBarraCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new TagValueChain(
                        new TagValueChain(
                            new TagValueChain(
                                null,
                                "61150",
                                "<codigoBarra>",
                                "tipo",
                                false,
                                ChainsConstants.Length1,
                                ChainsConstants.Length5000,
                                false),
                            "61150",
                            "<codigoBarra>",
                            "codigo",
                            false,
                            ChainsConstants.Length1,
                            ChainsConstants.Length5000,
                            false),
                        "61150",
                        "<codigoBarra>",
                        "campo",
                        false,
                        ChainsConstants.Length1,
                        ChainsConstants.Length5000,
                        false));
            ChainSingleton.Instance.Register(typeof(MDFeDocumentoCodigoBarraCommand), responsible);
        }

        /// <summary>
        /// Pairs a TagChain for the field tag (Length1 to Length60) with a TagValueChain for valor.
        /// This is the only TagValueChain in the class whose trailing flag is true. It is
        /// registered under MDFeDocumentoCamposCommand.
        /// </summary>
        private static void RegisterMDFeDocumentoDadosCommand()
        {
            IVerifyChain responsible = new RecordNumberChain(
                    new TagChain(
                        new TagValueChain(
                            null,
                            "61200",
                            "<documento>",
                            "valor",
                            false,
                            ChainsConstants.Length1,
                            ChainsConstants.Length5000,
                            true),
                    "60200",
                        "<documento>",
                        "tag",
                        false,
                        ChainsConstants.Length1,
                        ChainsConstants.Length60));
            ChainSingleton.Instance.Register(typeof(MDFeDocumentoCamposCommand), responsible);
        }
    }
}
