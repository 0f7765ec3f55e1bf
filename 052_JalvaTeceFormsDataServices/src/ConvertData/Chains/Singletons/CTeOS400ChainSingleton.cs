/*
 * Builds field-check chains for each record of a CTeOS 4.00 input layout and registers them with
 * the shared ChainSingleton instance, keyed by the Type of the command class that handles that
 * record. RegisterAll is the only public entry point; it calls each private builder once, and each
 * builder constructs one nested IVerifyChain and passes it to ChainSingleton.Instance.Register.
 * Every chain node gets a record number, a tag, a field name, a flag and a format constant or a
 * pair of bounds. Each node takes the node built before it as its first argument, and null closes
 * the innermost end. Most chains are wrapped in RecordNumberChain; the footer records use
 * JumpRecordChain instead.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.CTe;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    /// <summary>
    /// The class has no fields and no static constructor, so nothing is registered until a caller
    /// invokes RegisterAll. Every other member is a private static builder, reachable only through
    /// RegisterAll, and none of them returns a value. Their only effect is the Register call each
    /// one makes on the singleton.
    /// </summary>
    public static class CTeOS400ChainSingleton
    {
        /// <summary> 
        /// Método que registra todos os comandos das cadeias de verificação criados para o CTeOS versão 4.00
        /// </summary>
        public static void RegisterAll()
        {
            // The builders run in the order listed, each exactly once. Apart from the two address
            // builders, which get their chains from ChainSingleton.Instance, each builder only
            // creates new chain objects and makes one Register call. The list order is therefore
            // the order in which registrations reach the singleton. No builder reads anything left
            // behind by an earlier one, so a new builder can go anywhere in the list, as long as
            // it is added here.
            RegisterHeaderCommand();
            RegisterLoteCommand();
            // From this call on, the records belong to the infCte block. The infCte header record
            // 11000 comes first, then the ide records 11100, 11110 and 11200, each registered
            // under its own command Type.
            RegisterCTeHeaderCommand();
            RegisterCTeIdeHeaderCommand();
            RegisterCTeIdeInfPercursoCommand();
            RegisterCTeIdeContingencyCommand();
            RegisterCTeComplHeaderCommand();
            RegisterCTeComplObsContCommand();
            RegisterCTeComplObsFiscoCommand();
            // These are the emitter records. The header and the footer both use record number
            // 12000; the footer goes through JumpRecordChain. The address record 12010 gets a
            // chain built by the singleton rather than by this class.
            RegisterCTeEmitHeaderCommand();
            RegisterCTeEmitFooterCommand();
            RegisterCTeEmitEnderEmitCommand();
            // The taker records follow the same pattern as the emitter: header and footer share
            // 12500, and the address record 12510 is built by the singleton.
            RegisterCTeTomaHeaderCommand();
            RegisterCTeTomaFooterCommand();
            RegisterCTeTomaEnderTomaCommand();
            // These are the vPrest totals record 14000 and its component lines in record 13110.
            RegisterCTeVPrestHeaderCommand();
            RegisterCTeVPrestCompCommand();
            // The tax-situation builders from here through ICMSSN each register a chain for a
            // different ICMS group: ICMS00, ICMS20, ICMS45, ICMS90, ICMSOutraUF and ICMSSN. Each
            // goes under its own command Type, and several of them share the same inner node for
            // cBenef and vICMSDeson.
            RegisterCTeImpIcms00Command();
            RegisterCTeImpIcms20Command();
            RegisterCTeImpIcms45Command();
            RegisterCTeImpIcms90Command();
            RegisterCTeImpIcmsOutraUfCommand();
            RegisterCTeImpICMSSNCommand();
            // These are the imp middle record, the ICMSUFFim chain and the federal tax record
            // 14500, all under the imp block.
            RegisterCTeImpMiddleCommand();
            RegisterCTeImpICMSUFFimCommand();
            RegisterCTeImpInfTribFedCommand();
            // The infCTeNorm middle record 15000 and the invoice and duplicate records 23100 and
            // 23200 are registered here, before the service records 15100 and 15110.
            RegisterCTeInfCTeNormMiddleCommand();
            RegisterCTeInfCTeNormCobrFatCommand();
            RegisterCTeInfCTeNormCobrDupCommand();
            RegisterCTeInfCTeNormInfServicoHeaderCommand();
            RegisterCTeInfCTeNormInfServicoInfQHeaderCommand();
            RegisterCTeInfCTeNormInfDocRefCommand();
            RegisterCTeInfCTeNormSegCommand();
            // These are the modal header and the rodoOS records: 16000 header, 16200 vehicle,
            // 16400 owner, the 16200 vehicle footer and 17000 fretamento.
            RegisterCTeInfCTeNormInfModalCommand();
            RegisterCTeInfCTeNormInfModalRodoOSHeaderCommand();
            RegisterCTeInfCTeNormInfModalRodoOSVeicHeaderCommand();
            RegisterCTeInfCTeNormInfModalRodoOSVeicPropCommand();
            RegisterCTeInfCTeNormInfModalRodoOSVeicFooterCommand();
            RegisterCTeInfCTeNormInfModalRodoOSInfFretamentoCommand();            
            // These are the infCteSub records: header 22000, refCteAnu 22100, and the three
            // reference variants refNFe 22200, refNF 22230 and refCte 22260.
            RegisterCTeInfCTeNormInfCteSubHeaderCommand();
            RegisterCTeInfCTeNormInfCteSubRefCteAnuCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefCteCommand();
            // These are the complement key record 24000, the authorized-party record 25500 and the
            // technical contact record 26000.
            RegisterCTeInfCTeCompHeaderCommand();
            RegisterCTeInfCTeAutXmlCommand();
            RegisterCTeInfRespTecCommand();
            // The dadosAdic records run from 50100 to 50290. They use CharactersChain, EnumChain,
            // PathChain, ObsChain, TagChain and TagValueChain instead of the pattern chains used
            // above.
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
            // These are the documento records 61100 and 61150 and the tag and valor pair, all
            // checked with TagValueChain and TagChain.
            RegisterCTeDocumentoFormularioCommand();
            RegisterCTeDocumentoCodigoBarraCommand();
            RegisterCTeDocumentoDadosCommand();
        }

        ///Adicionar o comando da cadeia da enviCTe à lista da cadeia singleton        
        static void RegisterHeaderCommand()
        {
            // Both nodes use record 00000 and tag <enviCTe>. The inner EnumChain checks tpOperacao
            // against EnumXServEnvi. The RegexPatternChain around it checks the enviCTe field
            // against TVerCTe400, and the infCte header in record 11000 reuses that same pattern
            // for versao. Both fields are flagged false.
            IVerifyChain endCheaderChain = new RecordNumberChain(new RegexPatternChain(new EnumChain(null,
                                                                                                "00000",
                                                                                                "<enviCTe>",
                                                                                                "tpOperacao",false, ChainsConstants.EnumXServEnvi),
                                                                                        "00000",
                                                                                        "<enviCTe>",
                                                                                        "enviCTe", false, ChainsConstants.TVerCTe400, ChainsConstants.msgTVerCTe400));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSHeaderCommand), endCheaderChain);
        }

        ///Adicionar o comando da cadeia do lote da enviCTe à lista da cadeia singleton        
        static void RegisterLoteCommand()
        {

            // This is a single-field chain for record 00001: idLote is checked against TIdLoteCTe
            // with msgTIdLoteCTe. The RegexPatternChain gets null as its first argument, so the
            // only wrapper around it is RecordNumberChain.
            IVerifyChain endCTeTACKProcChain = new RecordNumberChain(new RegexPatternChain(null,
                                                                                            "00001",
                                                                                            "<enviCTe>",
                                                                                            "idLote",false, ChainsConstants.TIdLoteCTe, ChainsConstants.msgTIdLoteCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSLoteCommand), endCTeTACKProcChain);
        }

        /// <summary>
        /// Record 11000 under tag &lt;infCte&gt; has two checks. The outer RegexPatternChain checks
        /// versao against TVerCTe400. The inner CteKeyChain checks Id with no pattern argument, so
        /// all rules for that field come from CteKeyChain itself. The same class is reused for
        /// refCTeCanc in record 15000.
        /// </summary>
        static void RegisterCTeHeaderCommand()
        {
            // CteKeyChain gets null, so Id is the innermost node and versao encloses it. Both are
            // flagged false. Changing TVerCTe400 also changes the check on the enviCTe field of
            // record 00000.
            IVerifyChain endCTeHeaderChain = new RecordNumberChain(new RegexPatternChain(new CteKeyChain(null,
                                                                                            "11000",
                                                                                            "<infCte>",
                                                                                            "Id", false),
                                                                                            "11000",
                                                                                            "<infCte>",
                                                                                            "versao", false, ChainsConstants.TVerCTe400, ChainsConstants.msgTVerCTe400));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSHeaderCommand), endCTeHeaderChain);
        }

        /// <summary>
        /// Record 11100 is built from the last field listed up to the first. UFFim is created with
        /// null, and each later node takes the previous one as its first argument. So cUF, built
        /// last and wrapped in RecordNumberChain, is the outermost link. UFEnv, UFIni and UFFim
        /// share TUfCTeEnum, and the three municipality codes share TCodMunIBGECTe. The
        /// municipality names take 2 and 60, verProc takes 1 and 20, and natOp takes 1 and 60.
        /// Every node in this record is flagged false.
        /// </summary>
        static void RegisterCTeIdeHeaderCommand()
        {
            //UFFim
            IVerifyChain endCTeIdeUFFimChain = new EnumChain(null,
                                                            "11100",
                                                            "<ide>",
                                                            "UFFim", false, ChainsConstants.TUfCTeEnum);

            //xMunFim
            IVerifyChain endCTeIdexMunFimChain = new CharactersRegexPatternChain(endCTeIdeUFFimChain,
                                                            "11100",
                                                            "<ide>",
                                                            "xMunFim", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe);

            //cMunFim
            IVerifyChain endCTeIdecMunFimChain = new RegexPatternChain(endCTeIdexMunFimChain,
                                                            "11100",
                                                            "<ide>",
                                                            "cMunFim", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe);

            //UFIni
            IVerifyChain endCTeIdeUFIniChain = new EnumChain(endCTeIdecMunFimChain,
                                                            "11100",
                                                            "<ide>",
                                                            "UFIni", false, ChainsConstants.TUfCTeEnum);

            //xMunIni
            IVerifyChain endCTeIdexMunIniChain = new CharactersRegexPatternChain(endCTeIdeUFIniChain,
                                                            "11100",
                                                            "<ide>",
                                                            "xMunIni", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe);

            //cMunIni
            IVerifyChain endCTeIdecMunIniChain = new RegexPatternChain(endCTeIdexMunIniChain,
                                                            "11100",
                                                            "<ide>",
                                                            "cMunIni", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe);

            //indIEToma (Novo no 400)
            IVerifyChain endCTeIdeindIETomaChain = new EnumChain(endCTeIdecMunIniChain,
                                                            "11100",
                                                            "<ide>",
                                                            "indIEToma", false, ChainsConstants.TindIETomaCTeEnum);

            //tpServ
            IVerifyChain endCTeIdetpServChain = new EnumChain(endCTeIdeindIETomaChain,
                                                            "11100",
                                                            "<ide>",
                                                            "tpServ", false, ChainsConstants.TtpServCTeEnum);

            //modal
            IVerifyChain endCTeIdemodalChain = new EnumChain(endCTeIdetpServChain,
                                                            "11100",
                                                            "<ide>",
                                                            "modal", false, ChainsConstants.TModTranspCTeEnum);

            //UFEnv
            IVerifyChain endCTeIdeUFEnvChain = new EnumChain(endCTeIdemodalChain,
                                                            "11100",
                                                            "<ide>",
                                                            "UFEnv", false, ChainsConstants.TUfCTeEnum);

            //xMunEnv
            IVerifyChain endCTeIdexMunEnvChain = new CharactersRegexPatternChain(endCTeIdeUFEnvChain,
                                                            "11100",
                                                            "<ide>",
                                                            "xMunEnv", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe);

            //cMunEnv
            IVerifyChain endCTeIdecMunEnvChain = new RegexPatternChain(endCTeIdexMunEnvChain,
                                                            "11100",
                                                            "<ide>",
                                                            "cMunEnv", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe);

            //verProc
            IVerifyChain endCTeIdeverProcChain = new CharactersRegexPatternChain(endCTeIdecMunEnvChain,
                                                            "11100",
                                                            "<ide>",
                                                            "verProc", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe);

            //procEmi
            IVerifyChain endCTeIdeprocEmiChain = new EnumChain(endCTeIdeverProcChain,
                                                            "11100",
                                                            "<ide>",
                                                            "procEmi", false, ChainsConstants.TProcEmiCTeEnum);

            //tpCTe
            IVerifyChain endCTeIdetpCTeChain = new EnumChain(endCTeIdeprocEmiChain,
                                                            "11100",
                                                            "<ide>",
                                                            "tpCTe", false, ChainsConstants.TFinCTe400Enum);

            //tpAmb
            IVerifyChain endCTeIdetpAmbChain = new EnumChain(endCTeIdetpCTeChain,
                                                            "11100",
                                                            "<ide>",
                                                            "tpAmb", false, ChainsConstants.TAmbCTeEnum);

            //cDV
            IVerifyChain endCTeIdecDVChain = new RegexPatternChain(endCTeIdetpAmbChain,
                                                            "11100",
                                                            "<ide>",
                                                            "cDV", false, ChainsConstants.TcDVCTe, ChainsConstants.msgTcDVCTe);

            //tpEmis
            IVerifyChain endCTeIdetpEmisChain = new EnumChain(endCTeIdecDVChain,
                                                            "11100",
                                                            "<ide>",
                                                            "tpEmis", false, ChainsConstants.TtpEmisCTeEnum);

            //tpImp
            IVerifyChain endCTeIdeTpImpChain = new EnumChain(endCTeIdetpEmisChain,
                                                            "11100",
                                                            "<ide>",
                                                            "tpImp", false, ChainsConstants.TtpImpCTeEnum);

            //dhEmi
            IVerifyChain endCTeIdedhEmiChain = new RegexPatternChain(endCTeIdeTpImpChain,
                                                            "11100",
                                                            "<ide>",
                                                            "dhEmi", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe);

            //nCT
            IVerifyChain endCTeIdenCTChain = new RegexPatternChain(endCTeIdedhEmiChain,
                                                            "11100",
                                                            "<ide>",
                                                            "nCT", false, ChainsConstants.TNFCTe, ChainsConstants.msgTNFCTe);

            //serie
            IVerifyChain endCTeIdeserieChain = new RegexPatternChain(endCTeIdenCTChain,
                                                            "11100",
                                                            "<ide>",
                                                            "serie", false, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe);

            //mod
            IVerifyChain endCTeIdemodChain = new EnumChain(endCTeIdeserieChain,
                                                            "11100",
                                                            "<ide>",
                                                            "mod", false, ChainsConstants.TModCTCTeEnum);

            //natOp
            IVerifyChain endCTeIdenatOpChain = new CharactersRegexPatternChain(endCTeIdemodChain,
                                                            "11100",
                                                            "<ide>",
                                                            "natOp", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe);

            //CFOP
            IVerifyChain endCTeIdeCFOPChain = new RegexPatternChain(endCTeIdenatOpChain,
                                                            "11100",
                                                            "<ide>",
                                                            "CFOP", false, ChainsConstants.TCFOPCTe, ChainsConstants.msgTCFOPCTe);

            //cCT
            IVerifyChain endCTeIdecCTChain = new RegexPatternChain(endCTeIdeCFOPChain,
                                                            "11100",
                                                            "<ide>",
                                                            "cCT", false, ChainsConstants.TcCTCTe, ChainsConstants.msgTcCTCTe);

            //cUF
            IVerifyChain endCTeIdecUFChain = new RecordNumberChain(new EnumChain(endCTeIdecCTChain,
                                                            "11100",
                                                            "<ide>",
                                                            "cUF", false, ChainsConstants.TCodUfIBGECTeEnum));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeIdeHeaderCommand), endCTeIdecUFChain);
        }

        /// <summary>
        /// Record 11110 holds one route state per record and is checked against the state
        /// abbreviation list, TUfCTeEnum, the same list used in record 11100.
        /// </summary>
        static void RegisterCTeIdeInfPercursoCommand()
        {
            // EnumChain gets null, so UFPer is the only field check in this record, and
            // RecordNumberChain wraps it as it does the other non-footer records. The record is
            // registered under its own command Type, CTeOSInfCTeIdeInfPercursoCommand, not under
            // the ide header's Type.
            IVerifyChain endCTeIdeInfPercursoRecChain = new RecordNumberChain(new EnumChain(null,
                                                                                            "11110",
                                                                                            "<ide>",
                                                                                            "UFPer", false, ChainsConstants.TUfCTeEnum));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeIdeInfPercursoCommand), endCTeIdeInfPercursoRecChain);
        }

        /// <summary>
        /// Record 11200 under &lt;ide&gt; holds a pair of checks. The outer node is dhCont, checked
        /// with TDateTimeUTCCTe, the same pattern record 11100 applies to dhEmi. The inner node is
        /// the justification text.
        /// </summary>
        static void RegisterCTeIdeContingencyCommand()
        {
            // The justification text takes 15 and 256 with TStringCTe. That is the highest lower
            // value among the text checks of the ide records, where the municipality names start
            // at 2 and verProc and natOp start at 1.
            IVerifyChain endCTeIdeContingencyRecChain = new RecordNumberChain(new RegexPatternChain(new CharactersRegexPatternChain(null,
                                                                                    "11200",
                                                                                    "<ide>",
                                                                                    "xJust ",
                                                                                    false, 15, 256, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                   "11200",
                                                                                   "<ide>",
                                                                                   "dhCont", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeIdeContingencyCommand), endCTeIdeContingencyRecChain);
        }
        /// <summary>
        /// Record 11300 under &lt;compl&gt; has four text fields, all passed true. The ObsCont and
        /// ObsFisco records that follow pass false for both of their fields.
        /// </summary>
        static void RegisterCTeComplHeaderCommand()
        {
            // From the inside out, the nodes are xObs, xEmi, xCaracSer and xCaracAd. With
            // TStringCTe they take 1 and 2000, 1 and 20, 1 and 30, and 1 and 15. So xCaracAd, the
            // outermost node, has the lowest upper value and xObs the highest.
            IVerifyChain endCTeComplRecChain = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null,
                                                                                    "11300",
                                                                                    "<compl>",
                                                                                    "xObs",  
                                                                                    true, 1, 2000, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                    "11300",
                                                                                    "<compl>",
                                                                                    "xEmi",
                                                                                    true, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                    "11300",
                                                                                    "<compl>",
                                                                                    "xCaracSer", 
                                                                                    true, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                   "11300",
                                                                                   "<compl>",
                                                                                   "xCaracAd", 
                                                                                   true, 1, 15, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe)
                                                                                   );

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeComplHeaderCommand), endCTeComplRecChain);
        }
        /// <summary>
        /// Record 11340 under tag &lt;ObsCont&gt;. The xCampo node encloses the xTexto node, and
        /// both are flagged false.
        /// </summary>
        static void RegisterCTeComplObsContCommand()
        {
            // xTexto takes 1 and 160 and xCampo takes 1 and 20. The ObsFisco builder below repeats
            // this shape as a separate expression, so a change here does not carry over to record
            // 11350.
            IVerifyChain endCTeComplRecChain = new RecordNumberChain(new CharactersRegexPatternChain(
                                                                               new CharactersRegexPatternChain(null,
                                                                                   "11340",
                                                                                   "<ObsCont>",
                                                                                   "xTexto",
                                                                                   false, 1, 160, ChainsConstants.TStringCTe, ChainsConstants.msgTTimeCTe),
                                                                                   "11340",
                                                                                   "<ObsCont>",
                                                                                   "xCampo",
                                                                                   false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTTimeCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeComplObsContCommand), endCTeComplRecChain);
        }
        /// <summary>
        /// This has the same two-field shape as ObsCont, but for record 11350 and tag
        /// &lt;ObsFisco&gt;. The local name endCTeComplRecChain is reused across these builders,
        /// which is allowed because each is a method-scoped local.
        /// </summary>
        static void RegisterCTeComplObsFiscoCommand()
        {
            // xTexto takes 1 and 60 here, against 160 in ObsCont; xCampo takes 1 and 20 in both.
            IVerifyChain endCTeComplRecChain = new RecordNumberChain(new CharactersRegexPatternChain(
                                                                               new CharactersRegexPatternChain(null,
                                                                                   "11350",
                                                                                   "<ObsFisco>",
                                                                                   "xTexto",
                                                                                   false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTTimeCTe),
                                                                                   "11350",
                                                                                   "<ObsFisco>",
                                                                                   "xCampo",
                                                                                   false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTTimeCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeComplObsFiscoCommand), endCTeComplRecChain);
        }
        /// <summary>
        /// Record 12000 under &lt;emit&gt;. The outermost node inside RecordNumberChain is
        /// CnpjCpfChain on the field named CNPJ, with no pattern argument. Inside it, IE and IEST
        /// share TIeCTe, and xNome and xFant share TStringCTe with 2 and 60.
        /// </summary>
        static void RegisterCTeEmitHeaderCommand()
        {
            // IEST and xFant are flagged true, while CNPJ, IE and xNome are flagged false. xFant
            // is built with null, so it is the innermost node. CRT from the same record number is
            // not checked here; it is checked in the footer chain registered by
            // RegisterCTeEmitFooterCommand.
            IVerifyChain endCteEmitxNomeChain = new RecordNumberChain(new CnpjCpfChain(new RegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain( null,
                                                                                                                    "12000",
                                                                                                                    "<emit>",
                                                                                                                    "xFant", true, 2,60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                                                   "12000",
                                                                                                                   "<emit>",
                                                                                                                   "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                                                   "12000",
                                                                                                                   "<emit>",
                                                                                                                   "IEST", true, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                                                                                                                   "12000",
                                                                                                                   "<emit>",
                                                                                                                   "IE", false, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                                                                                    "12000",
                                                                                     "<emit>",
                                                                                     "CNPJ", false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeEmitHeaderCommand), endCteEmitxNomeChain);
        }
        /// <summary>
        /// This builder builds no chain of its own. It asks
        /// ChainSingleton.Instance.ExecuteAddressEmitCte300 for a chain, given record 12010 and tag
        /// &lt;enderEmit&gt;, and registers the result. The emitter address rules therefore live in
        /// ChainSingleton, and the taker address comes from a different builder method there.
        /// </summary>
        static void RegisterCTeEmitEnderEmitCommand()
        {
            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeEmitEnderEmitCommand), ChainSingleton.Instance.ExecuteAddressEmitCte300("12010", "<enderEmit>"));
        }
        /// <summary>
        /// The emitter footer reuses record number 12000 and tag &lt;emit&gt; from the header, but
        /// it is wrapped in JumpRecordChain with 6 instead of RecordNumberChain. Its only field
        /// check is CRT against EnumEmitCRT400, flagged false.
        /// </summary>
        static void RegisterCTeEmitFooterCommand()
        {
            // The taker footer for record 12500 uses the same JumpRecordChain wrapper with 6, and
            // the vehicle footer for 16200 passes 3. Each value is written separately in its own
            // builder, so changing one leaves the others as they are.
            IVerifyChain endCTeEmitFooterRecChain = new JumpRecordChain(new EnumChain(
                                                                                null,
                                                                                "12000",
                                                                                "<emit>",
                                                                                 "CRT", 
                                                                                 false, ChainsConstants.EnumEmitCRT400), 6);                                                             

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeEmitFooterCommand), endCTeEmitFooterRecChain);
        }
        /// <summary>
        /// Record 12500 under &lt;toma&gt;. The outermost node is CnpjCpfChain on a field named
        /// CNPJ/CPF, whereas the emitter header uses the same class on a field named CNPJ.
        /// </summary>
        static void RegisterCTeTomaHeaderCommand()
        {
            // From the innermost node out: fone (TFoneCTe, true), xFant (2 and 60, true), xNome (2
            // and 60, false), IE (TIeCTe, false) and CNPJ/CPF (false). Unlike the emitter header,
            // there is no IEST node, and email is checked by the footer chain.
            IVerifyChain endCTeTomaHeaderChain = new RecordNumberChain(
                                                                        new CnpjCpfChain(
                                                                                    new RegexPatternChain(
                                                                                            new CharactersRegexPatternChain(
                                                                                                new CharactersRegexPatternChain(
                                                                                                    new RegexPatternChain(
                                                                                                        null,
                                                                                                        "12500",
                                                                                                        "<toma>",
                                                                                                        "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe),
                                                                                                    "12500",
                                                                                                    "<toma>",
                                                                                                    "xFant", true,2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                                "12500",
                                                                                                "<toma>",
                                                                                                "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                        "12500",
                                                                                        "<toma>",
                                                                                        "IE", false, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                                                                                    "12500",
                                                                                    "<toma>",
                                                                                    "CNPJ/CPF", false));                                                                                      

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeTomaHeaderCommand), endCTeTomaHeaderChain);
        }
        /// <summary>
        /// The taker footer reuses 12500 and &lt;toma&gt;, wrapped in JumpRecordChain with 6 like
        /// the emitter footer. It checks only email, flagged true, with 1 and 60 and TStringCTe.
        /// </summary>
        static void RegisterCTeTomaFooterCommand()
        {
            IVerifyChain endCTeTomaFooterChain = new JumpRecordChain(new CharactersRegexPatternChain(
                                                                                    null,
                                                                                    "12500",
                                                                                    "<toma>",
                                                                                    "email", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 6);

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeTomaFooterCommand), endCTeTomaFooterChain);
        }
        /// <summary>
        /// As with the emitter address, this chain comes from the singleton, here from
        /// ExecuteAddressCte300 with record 12510 and tag &lt;enderToma&gt;. Replacing it with a
        /// locally built chain would skip whatever nodes that method puts together.
        /// </summary>
        static void RegisterCTeTomaEnderTomaCommand()
        {
            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeTomaEnderTomaCommand), ChainSingleton.Instance.ExecuteAddressCte300("12510", "<enderToma>"));
        }
        /// <summary>
        /// Record 14000 under &lt;vPrest&gt;. vTPrest is the outer node and vRec the inner one;
        /// both are checked against TDec_1302CTe and both are flagged false.
        /// </summary>
        static void RegisterCTeVPrestHeaderCommand()
        {
            // TDec_1302CTe with msgTDec_1302CTe is the pattern for most value fields in this
            // class. These include vPrest, the ICMS v fields, vDoc, valor in refNF, the invoice
            // and duplicate values and the federal taxes, so changing that constant affects all of
            // them together.
            IVerifyChain endCTeVPrestHeaderChain = new RecordNumberChain(new RegexPatternChain(
                                                                                        new RegexPatternChain(
                                                                                                null,
                                                                                                "14000",
                                                                                                "<vPrest>",
                                                                                                "vRec", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                        "14000",
                                                                                        "<vPrest>",
                                                                                        "vTPrest", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeVPrestHeaderCommand), endCTeVPrestHeaderChain);
        }
        /// <summary>
        /// Component lines use record 13110 under &lt;Comp&gt;. xNome is the outer node and takes 1
        /// and 15, tighter than the 2 and 60 given to xNome in the emitter and taker headers. vComp
        /// inside it uses TDec_1302CTe.
        /// </summary>
        static void RegisterCTeVPrestCompCommand()
        {
            IVerifyChain endCTeVPrestCompChain = new RecordNumberChain(new CharactersRegexPatternChain(
                                                                                        new RegexPatternChain(
                                                                                                null,
                                                                                                "13110",
                                                                                                "<Comp>",
                                                                                                "vComp", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                        "13110",
                                                                                        "<Comp>",
                                                                                        "xNome", false, 1, 15, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeVPrestCompCommand), endCTeVPrestCompChain);
        }
        /// <summary>
        /// Record 14100 under &lt;ICMS00&gt;. CST is the outermost node, an EnumChain on
        /// TCST00CTeEnum, and vBC, pICMS and vICMS sit inside it; all four are flagged false. This
        /// is the only ICMS group here without the cBenef and vICMSDeson pair.
        /// </summary>
        static void RegisterCTeImpIcms00Command()
        {
            // pICMS uses TDec_0302CTe, while vBC and vICMS use TDec_1302CTe. The same split
            // between the 0302 and 1302 patterns for p and v fields recurs in ICMS20, ICMS90,
            // ICMSOutraUF and ICMSUFFim.
            IVerifyChain endCteImpIcms00Chain = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(
                                                                                         null,
                                                                                         "14100",
                                                                                         "<ICMS00>",
                                                                                         "vICMS", false, ChainsConstants.TDec_1302CTe,ChainsConstants.msgTDec_1302CTe), "14100", "<ICMS00>", "pICMS", false, ChainsConstants.TDec_0302CTe,ChainsConstants.msgTDec_0302CTe), "14100", "<ICMS00>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                         "14100",
                                                                                         "<ICMS00>",
                                                                                         "CST", false, ChainsConstants.TCST00CTeEnum));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS00Command), endCteImpIcms00Chain);

        }
        /// <summary>
        /// Record 14120 under &lt;ICMS20&gt;, with CST checked against TCST20CTeEnum. Compared with
        /// ICMS00, it adds pRedBC, checked with TDec_0302OpcCTe rather than TDec_0302CTe, and the
        /// vICMSDeson and cBenef pair at the innermost end.
        /// </summary>
        static void RegisterCTeImpIcms20Command()
        {
            // From the innermost node: cBenef (cBenefCTePattern, true), then IcmsDesonCTeChain on
            // vICMSDeson with Length15, Length2 and true, then vICMS, pICMS, vBC, pRedBC and
            // finally CST. pRedBC is flagged false here, while the ICMS90 and ICMSOutraUF builders
            // pass true for their pRedBC fields.
            IVerifyChain endCteImpIcms20Chain = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new IcmsDesonCTeChain(
                                                                                        new RegexPatternChain(
                                                                                         null,
                                                                                         "14120",
                                                                                         "<ICMS20>",
                                                                                         "cBenef", true, ChainsConstants.cBenefCTePattern, ChainsConstants.cBenefMsgCTe),
                                                                                        "14120",
                                                                                        "<ICMS20>",
                                                                                        "vICMSDeson", true, ChainsConstants.Length15, ChainsConstants.Length2), "14120", "<ICMS20>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14120", "<ICMS20>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14120", "<ICMS20>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14120", "<ICMS20>", "pRedBC", false, ChainsConstants.TDec_0302OpcCTe,ChainsConstants.msgTDec_0302OpcCTe),
                                                                                         "14120",
                                                                                         "<ICMS20>",
                                                                                         "CST", false, ChainsConstants.TCST20CTeEnum));
            
            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS20Command), endCteImpIcms20Chain);

        }
        /// <summary>
        /// Record 14145 under &lt;ICMS45&gt; checks only CST (TCST45CTeEnum) and the vICMSDeson and
        /// cBenef pair. No p or v value fields are checked in this group.
        /// </summary>
        static void RegisterCTeImpIcms45Command()
        {
            // The vICMSDeson and cBenef pair is built the same way in ICMS20, ICMS45, ICMS90 and
            // ICMSOutraUF: a RegexPatternChain with cBenefCTePattern and null, wrapped by
            // IcmsDesonCTeChain with Length15 and Length2, both flagged true. Each builder writes
            // it out separately, so a change to the pair has to be repeated in all four.
            IVerifyChain endCteImpIcms45Chain = new RecordNumberChain(new EnumChain(
                                                                                         new IcmsDesonCTeChain(
                                                                                         new RegexPatternChain(
                                                                                         null,
                                                                                         "14145",
                                                                                         "<ICMS45>",
                                                                                         "cBenef", true, ChainsConstants.cBenefCTePattern, ChainsConstants.cBenefMsgCTe),
                                                                                        "14145",
                                                                                        "<ICMS45>",
                                                                                        "vICMSDeson", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                                                         "14145",
                                                                                         "<ICMS45>",
                                                                                         "CST", false, ChainsConstants.TCST45CTeEnum));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS45Command), endCteImpIcms45Chain);

        }
        /// <summary>
        /// This is the &lt;ICMS90&gt; chain, with CST checked against TCST90CTeEnum. Compared with
        /// ICMS20, it adds vCred, flagged true and checked with TDec_1302CTe, between vICMSDeson
        /// and vICMS.
        /// </summary>
        static void RegisterCTeImpIcms90Command()
        {
            // From the innermost node: cBenef, vICMSDeson, vCred, vICMS, pICMS, vBC, pRedBC and
            // CST. Of these, cBenef, vICMSDeson, vCred and pRedBC are flagged true and the others
            // false. pRedBC uses TDec_0302OpcCTe with msgTDec_0302OpcCTe.
            IVerifyChain endCteImpIcms90Chain = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new IcmsDesonCTeChain(
                                                                                        new RegexPatternChain(
                                                                                         null,
                                                                                         "14180",
                                                                                         "<ICMS90>",
                                                                                         "cBenef", true, ChainsConstants.cBenefCTePattern, ChainsConstants.cBenefMsgCTe),
                                                                                        "14180",
                                                                                        "<ICMS90>",
                                                                                        "vICMSDeson", true, ChainsConstants.Length15, ChainsConstants.Length2), "14180", "<ICMS90>", "vCred", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14190", "<ICMS90>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14190", "<ICMS90>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14190", "<ICMS90>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14190", "<ICMS90>", "pRedBC", true, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe),
                                                                                         "14190",
                                                                                         "<ICMS90>",
                                                                                         "CST", false, ChainsConstants.TCST90CTeEnum));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMS90Command), endCteImpIcms90Chain);

        }
        /// <summary>
        /// Record 14200 under &lt;ICMSOutraUF&gt; has the same seven-node shape as ICMS20, but with
        /// the OutraUF-suffixed fields. CST is checked against TCST90CTeEnum, the enum that ICMS90
        /// and ICMSSN also use.
        /// </summary>
        static void RegisterCTeImpIcmsOutraUfCommand()
        {
            // pRedBCOutraUF is flagged true and uses TDec_0302OpcCTe, as pRedBC does in ICMS90.
            // vICMSOutraUF and vBCOutraUF use TDec_1302CTe, pICMSOutraUF uses TDec_0302CTe, and
            // these three plus CST are flagged false.
            IVerifyChain endCteImpIcmsOutraUfChain = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new IcmsDesonCTeChain(
                                                                                        new RegexPatternChain(
                                                                                         null,
                                                                                         "14200",
                                                                                         "<ICMSOutraUF>",
                                                                                         "cBenef", true, ChainsConstants.cBenefCTePattern, ChainsConstants.cBenefMsgCTe),
                                                                                        "14200",
                                                                                        "<ICMSOutraUF>",
                                                                                        "vICMSDeson", true, ChainsConstants.Length15, ChainsConstants.Length2), "14200", "<ICMSOutraUF>", "vICMSOutraUF", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14200", "<ICMSOutraUF>", "pICMSOutraUF", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14200", "<ICMSOutraUF>", "vBCOutraUF", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14200", "<ICMSOutraUF>", "pRedBCOutraUF", true, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe),
                                                                                         "14200",
                                                                                         "<ICMSOutraUF>",
                                                                                         "CST", false, ChainsConstants.TCST90CTeEnum));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMSOutraUFCommand), endCteImpIcmsOutraUfChain);

        }
        /// <summary>
        /// Record 14210 under &lt;ICMSSN&gt; has two enum checks: CST against TCST90CTeEnum as the
        /// outer node, and indSN against TIndSNCTeEnum inside it, both flagged false. This record
        /// has no value fields.
        /// </summary>
        static void RegisterCTeImpICMSSNCommand()
        {
            IVerifyChain endCteCteCteImpChain = new RecordNumberChain(new EnumChain(new EnumChain(null,
                                                                                         "14210",
                                                                                         "<ICMSSN>",
                                                                                         "indSN", false, ChainsConstants.TIndSNCTeEnum),
                                                                                         "14210",
                                                                                         "<ICMSSN>",
                                                                                         "CST", false, ChainsConstants.TCST90CTeEnum));


            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMSSNCommand),endCteCteCteImpChain);
        }
        /// <summary>
        /// Record 14400 under &lt;imp&gt;. vTotTrib, checked with TDec_1302CTe, encloses
        /// infAdFisco, which uses its own infAdFiscoPattern and infAdFiscoMsg. Both nodes are
        /// flagged true.
        /// </summary>
        static void RegisterCTeImpMiddleCommand()
        {
            IVerifyChain endCteCteImpMidChain = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(
                                                                                         null,
                                                                                         "14400",
                                                                                         "<imp>",
                                                                                         "infAdFisco" , true, ChainsConstants.infAdFiscoPattern, ChainsConstants.infAdFiscoMsg),
                                                                                         "14400",
                                                                                         "<imp>",
                                                                                         "vTotTrib", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpMiddleCommand), endCteCteImpMidChain);
        }
        /// <summary>
        /// There are eight RegexPatternChain nodes under &lt;ICMSUFFim&gt;. From the innermost:
        /// vICMSUFIni, vICMSUFFim, vFCPUFFim, pICMSInterPart, pICMSInter, pICMSUFFim, pFCPUFFim and
        /// vBCUFFim. Fields starting with v use TDec_1302CTe and those starting with p use
        /// TDec_0302CTe; only pICMSInterPart is flagged true.
        /// </summary>
        static void RegisterCTeImpICMSUFFimCommand()
        {
            // The whole chain is one nested expression. To add a field, put a new
            // RegexPatternChain( at the front and its argument group at the matching depth. The
            // closing parentheses at the end must then match the eight node constructors plus
            // RecordNumberChain.
            IVerifyChain endCTeImpICMSUFFimChain = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(
                                                                                      null,
                                                                                      "14400",
                                                                                      "<ICMSUFFim>",
                                                                                      "vICMSUFIni", false, ChainsConstants.TDec_1302CTe,ChainsConstants.msgTDec_1302CTe), "14400", "<ICMSUFFim>", "vICMSUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14400", "<ICMSUFFim>", "vFCPUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14400", "<ICMSUFFim>", "pICMSInterPart", true, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "pICMSInter", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "pICMSUFFim", false, ChainsConstants.TDec_0302CTe,ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "pFCPUFFim", false, ChainsConstants.TDec_0302CTe,ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "vBCUFFim", false, ChainsConstants.TDec_1302CTe,ChainsConstants.msgTDec_1302CTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeImpICMSUFFimCommand), endCTeImpICMSUFFimChain);
        }
        /// <summary>
        /// All five federal tax values in record 14500 are optional, and all of them use the amount
        /// pattern TDec_1302CTe.
        /// </summary>
        static void RegisterCTeImpInfTribFedCommand()
        {
            // P02 - vCSLL
            IVerifyChain endCTeImpInfTribFedChain = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(
                                                                                    null,
                                                                                   "14500",
                                                                                   "<infTribFed>",
                                                                                   "vCSLL", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                   "14500",
                                                                                   "<infTribFed>",
                                                                                   "vINSS", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                   "14500",
                                                                                   "<infTribFed>",
                                                                                   "vIR", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                   "14500",
                                                                                   "<infTribFed>",
                                                                                   "vCOFINS", true, ChainsConstants.TDec_1302CTe,ChainsConstants.msgTDec_1302CTe),
                                                                                   "14500",
                                                                                   "<infTribFed>",
                                                                                   "vPIS", true, ChainsConstants.TDec_1302CTe,ChainsConstants.msgTDec_1302CTe));


            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeimpInfTribFedCommand), endCTeImpInfTribFedChain);
        }        
        /// <summary>
        /// Record 15100 under &lt;infServico&gt; checks only xDescServ, flagged true, with 1 and 30
        /// and TStringCTe.
        /// </summary>
        static void RegisterCTeInfCTeNormInfServicoHeaderCommand()
        {            
            IVerifyChain endCTeInfCTeNormInfServicoHeaderRecChain = new RecordNumberChain(new CharactersRegexPatternChain(
                                                                                    null,
                                                                                    "15100",
                                                                                    "<infServico>",
                                                                                    "xDescServ", true, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfServicoHeaderCommand), endCTeInfCTeNormInfServicoHeaderRecChain);
        }
        /// <summary>
        /// Record 15110 under &lt;infQ&gt; checks qCarga with TDec_1104CTe, flagged false. This is
        /// the only use of that pattern in the class; the other value fields use TDec_1302CTe.
        /// </summary>
        static void RegisterCTeInfCTeNormInfServicoInfQHeaderCommand()
        {
            IVerifyChain endCTeInfCTeNormInfServicoInfQHeaderRecChain = new RecordNumberChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "15110",
                                                                                    "<infQ>",
                                                                                    "qCarga", false, ChainsConstants.TDec_1104CTe, ChainsConstants.msgTDec_1104CTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfServicoInfQCommand), endCTeInfCTeNormInfServicoInfQHeaderRecChain);
        }
        /// <summary>
        /// Record 15200 under &lt;infDocRef&gt; has five nodes. From the innermost: vDoc
        /// (TDec_1302CTe, false), dEmi (TDataCTe, true), subserie and serie (1 and 3, true), and
        /// nDoc (1 and 20, false) as the outermost.
        /// </summary>
        static void RegisterCTeInfCTeNormInfDocRefCommand()
        {
            // TDataCTe, which also checks dEmi in refNF and dVenc in the duplicate record, is a
            // separate constant from TDateTimeUTCCTe, which checks dhEmi, dhCont and dhViagem. The
            // two groups of fields therefore change independently.
            IVerifyChain endCTeInfCTeNormInfDocRefRecChain = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "15200",
                                                                                    "<infDocRef>",
                                                                                    "vDoc",false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                    "15200",
                                                                                    "<infDocRef>",
                                                                                    "dEmi",true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe),
                                                                                    "15200",
                                                                                    "<infDocRef>",
                                                                                    "subserie", true, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                   "15200",
                                                                                   "<infDocRef>",
                                                                                   "serie", true, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                   "15200",
                                                                                   "<infDocRef>",
                                                                                   "nDoc",false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfDocRefCommand), endCTeInfCTeNormInfDocRefRecChain);
        }
        /// <summary>
        /// Record 15400 under &lt;seg&gt; has three nodes: nApol (1 and 20), xSeg (1 and 30) and
        /// respSeg (1 and 1), all flagged false and all with TStringCTe. respSeg is the outermost
        /// node, and its pair of 1 and 1 is the narrowest pair in the class.
        /// </summary>
        static void RegisterCTeInfCTeNormSegCommand()
        {
            IVerifyChain endCTeInfCTeNormSegRecChain = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(
                                                                                null,
                                                                                "15400",
                                                                                "<seg>",
                                                                                "nApol", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                "15400",
                                                                                "<seg>",
                                                                                "xSeg", false, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                               "15400",
                                                                               "<seg>",
                                                                               "respSeg", false, 1, 1,ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormSegCommand), endCTeInfCTeNormSegRecChain);
        }
        /// <summary>
        /// The modal header checks versaoModal under &lt;infModal&gt; with TVersaoModalCTe400 and
        /// msgVersaoModalCTe400. This constant is separate from TVerCTe400, which checks the
        /// document version in records 00000 and 11000.
        /// </summary>
        static void RegisterCTeInfCTeNormInfModalCommand()
        {
            IVerifyChain endCTeInfCTeNormChain = new RecordNumberChain(new RegexPatternChain(null,
                                                                                    "15400",
                                                                                    "<infModal>",
                                                                                    "versaoModal", false, ChainsConstants.TVersaoModalCTe400, ChainsConstants.msgVersaoModalCTe400));
            

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalHeaderCommand), endCTeInfCTeNormChain);
        }
        /// <summary>
        /// Record 16000 under &lt;rodoOS&gt; has a single TAF_NroRegEstadualChain node, on a field
        /// whose name joins two identifiers with a slash. The same chain class is reused for the
        /// owner in record 16400.
        /// </summary>
        static void RegisterCTeInfCTeNormInfModalRodoOSHeaderCommand()
        {
            IVerifyChain endCTeInfCTeNormInfModaRodoOSlHeaderRecChain = new RecordNumberChain(new TAF_NroRegEstadualChain(
                                                                                    null,
                                                                                    "16000",
                                                                                    "<rodoOS>",
                                                                                    "TAF/NroRegEstadual", false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand), endCTeInfCTeNormInfModaRodoOSlHeaderRecChain);
        }
        /// <summary>
        /// Record 16200 under &lt;veic&gt;. placa (TPlacaCTe, false) encloses RENAVAM, which is
        /// flagged true and takes 9 and 11 with TStringCTe. The vehicle's UF is checked separately,
        /// by the footer chain built for the same record number.
        /// </summary>
        static void RegisterCTeInfCTeNormInfModalRodoOSVeicHeaderCommand()
        {
            IVerifyChain endCTeInfCTeNormInfModalcRodoOSVeicHeaderChain = new RecordNumberChain(new RegexPatternChain(new CharactersRegexPatternChain(
                                                                                    null,
                                                                                    "16200",
                                                                                    "<veic>",
                                                                                    "RENAVAM", true, 9, 11, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                    "16200",
                                                                                   "<veic>",
                                                                                   "placa", false, ChainsConstants.TPlacaCTe, ChainsConstants.msgTPlacaCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand), endCTeInfCTeNormInfModalcRodoOSVeicHeaderChain);
        }
        /// <summary>
        /// Record 16400 under &lt;prop&gt; has six nodes. From the innermost: tpProp (1 and 60,
        /// false), UF (TUfCTeEnum, true), IE (TIeCTe, true), xNome (2 and 60, false),
        /// TAF/NroRegEstadual (false) and CNPJ/CPF (false). It combines the two chain classes
        /// already used for the taker header and the rodoOS header.
        /// </summary>
        static void RegisterCTeInfCTeNormInfModalRodoOSVeicPropCommand()
        {
            IVerifyChain endCTeInfCTeNormInfModaRodoOSlVeicPropRecChain = new RecordNumberChain(new CnpjCpfChain(new TAF_NroRegEstadualChain(new CharactersRegexPatternChain(new RegexPatternChain(
                                                                                                                                            new EnumChain(
                                                                                                                                               new CharactersRegexPatternChain(
                                                                                                                                                null,
                                                                                                                                                "16400",
                                                                                                                                                "<prop>",
                                                                                                                                                "tpProp", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                                                                                "16400",
                                                                                                                                                "<prop>",
                                                                                                                                                "UF", true, ChainsConstants.TUfCTeEnum),
                                                                                                                                            "16400",
                                                                                                                                            "<prop>",
                                                                                                                                            "IE", true, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe),
                                                                                                                                        "16400",
                                                                                                                                        "<prop>",
                                                                                                                                        "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                                                                        "16400",
                                                                                                                                        "<prop>",
                                                                                                                                        "TAF/NroRegEstadual", false),
                                                                                    "16400",
                                                                                     "<prop>",
                                                                                     "CNPJ/CPF", false));

                            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
                            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand),endCTeInfCTeNormInfModaRodoOSlVeicPropRecChain);
        }
        /// <summary>
        /// The vehicle footer reuses 16200 and &lt;veic&gt; in a JumpRecordChain with 3. It checks
        /// only UF, flagged true, against TUfCTeEnum, the same list used for the state fields of
        /// record 11100.
        /// </summary>
        static void RegisterCTeInfCTeNormInfModalRodoOSVeicFooterCommand()
        {
            IVerifyChain endCTeInfCTeNormInfModalRodoOSVeicFooterRecChain = new JumpRecordChain(new EnumChain(
                                                                               null,
                                                                               "16200",
                                                                               "<veic>",
                                                                               "UF", true, ChainsConstants.TUfCTeEnum), 3);

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand),endCTeInfCTeNormInfModalRodoOSVeicFooterRecChain);
        }
        /// <summary>
        /// Record 17000 under &lt;infFretamento&gt;. dhViagem uses TDateTimeUTCCTe and encloses
        /// tpFretamento, which is checked by NumericIntegerWithoutZeroChain with 1 and false
        /// instead of a pattern. Casting null to IVerifyChain fixes the argument's static type,
        /// which overload resolution uses to choose among the constructors.
        /// </summary>
        static void RegisterCTeInfCTeNormInfModalRodoOSInfFretamentoCommand()
        {
            IVerifyChain endCTeInfCTeNormInfModalRodoOSInfFretamentoRecChain = new RecordNumberChain(new RegexPatternChain(new NumericIntegerWithoutZeroChain(
                                                                               (IVerifyChain)null,
                                                                               "17000",
                                                                               "<infFretamento>",
                                                                               "tpFretamento", false, 1, false), 
                                                                               "17000",
                                                                               "<infFretamento>",
                                                                               "dhViagem", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand), endCTeInfCTeNormInfModalRodoOSInfFretamentoRecChain);
        }
        /// <summary>
        /// Record 22000 under &lt;infCteSub&gt; checks chCte with TChNFeCTe. The same key pattern
        /// is reused for refCteAnu, refNFe, refCte and the complement key in record 24000, so
        /// changing it changes all five checks.
        /// </summary>
        static void RegisterCTeInfCTeNormInfCteSubHeaderCommand()
        {
            IVerifyChain endCTeInfCTeNormInfCteSubHeaderRecChain = new RecordNumberChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "22000",
                                                                                    "<infCteSub>",
                                                                                    "chCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand), endCTeInfCTeNormInfCteSubHeaderRecChain);
        }
        /// <summary>
        /// Record 22100 uses the tag &lt;infCteSub&gt; and checks refCteAnu with TChNFeCTe, flagged
        /// false. It is its own one-node chain, registered under its own command Type.
        /// </summary>
        static void RegisterCTeInfCTeNormInfCteSubRefCteAnuCommand()
        {
            IVerifyChain endCTeInfCTeNormInfCteSubRefCteAnuRecChain = new RecordNumberChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "22100",
                                                                                    "<infCteSub>",
                                                                                    "refCteAnu", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand), endCTeInfCTeNormInfCteSubRefCteAnuRecChain);
        }
        /// <summary>
        /// Record 22200 under &lt;refNFe&gt; checks a single key field, refNFe, with TChNFeCTe,
        /// flagged false.
        /// </summary>
        static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand()
        {
            IVerifyChain endCTeInfCTeNormInfCteSubTomaICMSRefNFeRecChain = new RecordNumberChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "22200",
                                                                                    "<refNFe>",
                                                                                    "refNFe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand), endCTeInfCTeNormInfCteSubTomaICMSRefNFeRecChain);
        }
        /// <summary>
        /// Record 22230 under &lt;refNF&gt; has seven nodes. From the innermost: dEmi (TDataCTe),
        /// valor (TDec_1302CTe), nro (TnroCTe), subserie and serie (both TSerieCTe, the pattern
        /// serie also uses in 11100), mod (TModDocCTeEnum), then CNPJ/CPF through CnpjCpfChain.
        /// Only subserie is flagged true.
        /// </summary>
        static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFCommand()
        {
            IVerifyChain endCTeInfCTeNormInfCteSubTomaICMSRefNFRecChain = new RecordNumberChain(new CnpjCpfChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "22230",
                                                                                    "<refNF>",
                                                                                    "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe),
                                                                                   "22230",
                                                                                   "<refNF>",
                                                                                   "valor", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                   "22230",
                                                                                   "<refNF>",
                                                                                   "nro", false, ChainsConstants.TnroCTe, ChainsConstants.msgTnroCTe),
                                                                                   "22230",
                                                                                   "<refNF>",
                                                                                   "subserie", true, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe),
                                                                                   "22230",
                                                                                   "<refNF>",
                                                                                   "serie", false, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe),
                                                                                   "22230",
                                                                                   "<refNF>",
                                                                                   "mod", false, ChainsConstants.TModDocCTeEnum),
                                                                                "22230",
                                                                                "<refNF>",
                                                                                "CNPJ/CPF", false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand), endCTeInfCTeNormInfCteSubTomaICMSRefNFRecChain);
        }
        /// <summary>
        /// Record 22260 under &lt;refCte&gt; checks refCte with TChNFeCTe, flagged false,
        /// completing the three reference variants alongside refNFe and refNF.
        /// </summary>
        static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefCteCommand()
        {
            IVerifyChain endCTeInfCTeNormInfCteSubTomaICMSRefCteRecChain = new RecordNumberChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "22260",
                                                                                    "<refCte>",
                                                                                    "refCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand), endCTeInfCTeNormInfCteSubTomaICMSRefCteRecChain);
        }
        /// <summary>
        /// Record 15000 under &lt;infCTeNorm&gt; checks refCTeCanc with CteKeyChain, the class
        /// record 11000 uses for Id, rather than the TChNFeCTe pattern used by the infCteSub key
        /// fields. refCTeCanc is flagged true, while Id is flagged false.
        /// </summary>
        static void RegisterCTeInfCTeNormMiddleCommand()
        {
            // refCTeCanc
            IVerifyChain endCTeInfCTeNormChain =
                                    new RecordNumberChain(new CteKeyChain(
                                            null,
                                            "15000",
                                            "<infCTeNorm>",
                                            "refCTeCanc", true));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormMiddleCommand), endCTeInfCTeNormChain);
        }
        

        
        /// <summary>
        /// Record 23100 under &lt;fat&gt;. vLiq, vDesc and vOrig use TDec_1302CTe. nFat, the
        /// outermost node, is a CharactersChain with Length1 and Length60 and no pattern. All four
        /// nodes are flagged true.
        /// </summary>
        static void RegisterCTeInfCTeNormCobrFatCommand()
        {
            // The cast to IVerifyChain on the inner chain fixes its static type for
            // CharactersChain's overload resolution. The same cast appears on the first argument
            // of every CharactersChain, TagValueChain, CSRTChain and HashCSRTChain in this class.
            IVerifyChain endCTeInfCTeCobrFatRecChain = new RecordNumberChain(new CharactersChain((IVerifyChain)new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(
                                                                                null,
                                                                                "23100",
                                                                                "<fat>",
                                                                                "vLiq", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                "23100",
                                                                                "<fat>",
                                                                                "vDesc", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                "23100",
                                                                                "<fat>",
                                                                                "vOrig", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                "23100",
                                                                                "<fat>",
                                                                                "nFat", true, ChainsConstants.Length1, ChainsConstants.Length60));


            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormCobrFatCommand),endCTeInfCTeCobrFatRecChain);
        }
        
        /// <summary>
        /// Record 23200 under &lt;dup&gt;: vDup (TDec_1302CTe), dVenc (TDataCTe) and nDup, a
        /// CharactersChain with Length1 and Length20. All three are flagged true. This is the
        /// invoice record's shape with a lower upper bound on the number field than nFat's
        /// Length60.
        /// </summary>
        static void RegisterCTeInfCTeNormCobrDupCommand()
        {
            IVerifyChain endCTeInfCTeCobrDupRecChain = new RecordNumberChain(new CharactersChain((IVerifyChain)new RegexPatternChain(new RegexPatternChain(
                                                                                null,
                                                                                "23200",
                                                                                "<dup>",
                                                                                "vDup", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe),
                                                                                "23200",
                                                                                "<dup>",
                                                                                "dVenc", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe),
                                                                                "23200",
                                                                                "<dup>",
                                                                                "nDup", true, ChainsConstants.Length1, ChainsConstants.Length20));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeNormCobrDupCommand),endCTeInfCTeCobrDupRecChain);
        }
        
        /// <summary>
        /// Record 24000 under &lt;infCteComp&gt; checks chCTe against the TChNFeCTe key pattern,
        /// flagged false, as a single node inside RecordNumberChain.
        /// </summary>
        static void RegisterCTeInfCTeCompHeaderCommand()
        {
            IVerifyChain endCTeInfCTeCompRecChain = new RecordNumberChain(new RegexPatternChain(
                                                                                    null,
                                                                                    "24000",
                                                                                    "<infCteComp>",
                                                                                    "chCTe",false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfCTeCompCommand), endCTeInfCTeCompRecChain);
        }
        /// <summary>
        /// Record 25500 has a single CnpjCpfChain on the CNPJ/CPF field, flagged false, with no
        /// pattern or bounds passed.
        /// </summary>
        static void RegisterCTeInfCTeAutXmlCommand()
        {
            IVerifyChain endCTeInfCTeAutXmlRecChain = new RecordNumberChain(new CnpjCpfChain(
                                                                                    null,
                                                                                    "25500",
                                                                                    "infCTe",
                                                                                    "CNPJ/CPF", false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeAutXMLCommand), endCTeInfCTeAutXmlRecChain);
        }
        /// <summary>
        /// Record 26000 under &lt;InfRespTec&gt;. From the innermost: hashCSRT (HashCSRTChain,
        /// Length1 to Length100, true), idCSRT (CSRTChain, Length3 and Length3, true, then false),
        /// fone (TFoneCTe), email (Length1, Length60 and TStringCTe), xContato (CharactersChain,
        /// Length2 and Length60) and CNPJ. The four outer fields are flagged false.
        /// </summary>
        static void RegisterCTeInfRespTecCommand()
        {
            // CNPJ here goes through CnpjChain, while the taker, owner, refNF and authorized-party
            // records use CnpjCpfChain. Swapping the class changes the rules applied to this
            // field. idCSRT is given Length3 for both of its bounds.
            IVerifyChain endCTeInfCTeInfRespTecRecChain = new RecordNumberChain(new CnpjChain(new CharactersChain((IVerifyChain)new CharactersRegexPatternChain(new RegexPatternChain(new CSRTChain((IVerifyChain)new HashCSRTChain(
                                                                                    (IVerifyChain)null,
                                                                                    "26000",
                                                                                    "<InfRespTec>",
                                                                                    "hashCSRT", true, ChainsConstants.Length1, ChainsConstants.Length100), "26000", "<InfRespTec>", "idCSRT", true, ChainsConstants.Length3,ChainsConstants.Length3, false), "26000", "<InfRespTec>", "fone", false, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe),
                                                                                    "26000",
                                                                                    "<InfRespTec>",
                                                                                    "email", false, ChainsConstants.Length1, ChainsConstants.Length60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe),
                                                                                    "26000",
                                                                                    "<InfRespTec>",
                                                                                    "xContato", false, ChainsConstants.Length2, ChainsConstants.Length60),
                                                                                    "26000",
                                                                                    "<InfRespTec>",
                                                                                    "CNPJ", false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSInfCTeInfRespTecCommand), endCTeInfCTeInfRespTecRecChain);
        }
      
        /// <summary>
        /// Record 50100 under &lt;dadosAdic&gt; checks the field B2B twice. The inner node is an
        /// ObsChain with false and Length1 to Length5000; the outer node is a CharactersChain with
        /// true and Length1 to Length20. Both nodes check the same value, so their bounds have to
        /// be weighed together.
        /// </summary>
        static void RegisterCTeDadosAdicB2BCommand()
        {
            IVerifyChain endCTeDadosAdicB2BRecChain = new RecordNumberChain(new CharactersChain((IVerifyChain)new ObsChain(
                                                                                    null,
                                                                                    "50100",
                                                                                    "<dadosAdic>",
                                                                                    "B2B", false, ChainsConstants.Length1, ChainsConstants.Length5000), 
                                                                                    "50100",
                                                                                    "<dadosAdic>",
                                                                                    "B2B", true, ChainsConstants.Length1,ChainsConstants.Length20)
                                                                                    );

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BCommand), endCTeDadosAdicB2BRecChain);
        }
        /// <summary>
        /// Record 50110 checks B2BFileType against EnumB2BFileType, flagged false, as a single node
        /// inside RecordNumberChain.
        /// </summary>
        static void RegisterCTeDadosAdicB2BFileTypeCommand()
        {
            IVerifyChain endCTeDadosAdicB2BFileTypeRecChain = new RecordNumberChain(new EnumChain(
                                                                                    null,
                                                                                    "50110",
                                                                                    "<dadosAdic>",
                                                                                    "B2BFileType", false, ChainsConstants.EnumB2BFileType));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BFileTypeCommand), endCTeDadosAdicB2BFileTypeRecChain);
        }
        /// <summary>
        /// Record 50150 uses PathChain on B2BDirectory with no pattern or bounds passed, so its
        /// rules come from PathChain itself.
        /// </summary>
        static void RegisterCTeDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain endCTeDadosAdicB2BDirectoryRecChain = new RecordNumberChain(new PathChain(
                                                                                    null,
                                                                                    "50150",
                                                                                    "<dadosAdic>",
                                                                                    "B2BDirectory", false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BDirectoryCommand), endCTeDadosAdicB2BDirectoryRecChain);
        }
        /// <summary>
        /// This has the same PathChain shape as 50150, for record 50160 and the field
        /// B2BPDFDirectory. The two builders differ only in record number, field name and command
        /// Type.
        /// </summary>
        static void RegisterCTeDadosAdicB2BPDFDirectoryCommand()
        {
            IVerifyChain endCTeDadosAdicB2BPDFDirectoryRecChain = new RecordNumberChain(new PathChain(
                                                                                    null,
                                                                                    "50160",
                                                                                    "<dadosAdic>",
                                                                                    "B2BPDFDirectory", false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicB2BPDFDirectoryCommand), endCTeDadosAdicB2BPDFDirectoryRecChain);
        }
        /// <summary>
        /// Record 50200 checks obsDadosAdic with two nodes. Inside is a TagValueChain with Length1
        /// to Length5000 and a final false; outside is a TagChain with Length1 to Length60. The
        /// documento data record at the end of the class uses the same
        /// TagChain-around-TagValueChain shape.
        /// </summary>
        static void RegisterCTeDadosAdicObsDadosAdicCommand()
        {
            IVerifyChain endCTeDadosAdicObsDadosAdicRecChain = new RecordNumberChain(new TagChain(new TagValueChain(
                                                                                    (IVerifyChain)null,
                                                                                    "50200",
                                                                                    "<dadosAdic>",
                                                                                    "obsDadosAdic", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length5000, false),
                                                                                    "50200",
                                                                                    "<dadosAdic>",
                                                                                    "obsDadosAdic", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length60)
                                                                                    );

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicObsDadosAdicCommand), endCTeDadosAdicObsDadosAdicRecChain);
        }
        /// <summary>
        /// Record 50240 checks ErpControl with a CharactersChain, Length1 to Length50. It is
        /// flagged true, unlike the PrinterKey, ContingencyPrinterKey, ePrintServerAddress and
        /// BaseForm checks that follow.
        /// </summary>
        static void RegisterCTeDadosAdicErpControlCommand()
        {
            IVerifyChain endCTeDadosAdicErpControlRecChain = new RecordNumberChain(new CharactersChain(
                                                                                    (IVerifyChain)null,
                                                                                    "50240",
                                                                                    "<dadosAdic>",
                                                                                    "ErpControl", 
                                                                                    true, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length50));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicErpControlCommand), endCTeDadosAdicErpControlRecChain);
        }
        /// <summary>
        /// Record 50250 checks PrinterKey with a CharactersChain, Length1 to Length256, flagged
        /// false. The contingency key in 50260 is given the same bounds.
        /// </summary>
        static void RegisterCTeDadosAdicPrinterKeyCommand()
        {
            IVerifyChain endCTeDadosAdicPrinterKeyRecChain = new RecordNumberChain(new CharactersChain(
                                                                                    (IVerifyChain)null,
                                                                                    "50250",
                                                                                    "<dadosAdic>",
                                                                                    "PrinterKey", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length256));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicPrinterKeyCommand), endCTeDadosAdicPrinterKeyRecChain);
        }
        /// <summary>
        /// Record 50260 matches 50250 except for the field name, ContingencyPrinterKey, and the
        /// command Type it is registered under.
        /// </summary>
        static void RegisterCTeDadosAdicContingencyPrinterKeyCommand()
        {
            IVerifyChain endCteDadosAdicContingencyPrinterKeyRecChain = new RecordNumberChain(new CharactersChain(
                                                                                    (IVerifyChain)null,
                                                                                    "50260",
                                                                                    "<dadosAdic>",
                                                                                    "ContingencyPrinterKey", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length256));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicContingencyPrinterKeyCommand), endCteDadosAdicContingencyPrinterKeyRecChain);
        }
        /// <summary>
        /// Record 50280 checks ePrintServerAddress with Length1 to Length255, one below the
        /// Length256 given to the printer keys. BaseForm in 50290 uses the same Length255.
        /// </summary>
        static void RegisterCTeDadosAdicEPrintServerAddressCommand()
        {
            IVerifyChain endCteDadosAdicEPrintServerAddressRecChain = new RecordNumberChain(new CharactersChain(
                                                                                    (IVerifyChain)null,
                                                                                    "50280",
                                                                                    "<dadosAdic>",
                                                                                    "ePrintServerAddress", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length255));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicEPrintServerAddressCommand), endCteDadosAdicEPrintServerAddressRecChain);
        }
        /// <summary>
        /// Record 50290 checks BaseForm with a CharactersChain, Length1 to Length255, flagged
        /// false. It is the last dadosAdic builder called by RegisterAll.
        /// </summary>
        static void RegisterCTeDadosAdicBaseFormCommand()
        {
            IVerifyChain endCTeDadosAdicBaseFormRecChain = new RecordNumberChain(new CharactersChain(
                                                                                    (IVerifyChain)null,
                                                                                    "50290",
                                                                                    "<dadosAdic>",
                                                                                    "BaseForm", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length255));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDadosAdicBaseFormCommand), endCTeDadosAdicBaseFormRecChain);
        }
        /// <summary>
        /// Record 61100 under &lt;documento&gt; has a single TagValueChain on formulario, with
        /// Length1 to Length5000 and a final false. Unlike the obsDadosAdic record, no TagChain
        /// wraps it.
        /// </summary>
        static void RegisterCTeDocumentoFormularioCommand()
        {
            IVerifyChain endCteDocumentoFormularioRecChain = new RecordNumberChain(new TagValueChain(
                                                                                    (IVerifyChain)null,
                                                                                    "61100",
                                                                                    "<documento>",
                                                                                    "formulario", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length5000, false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDocumentoFormularioCommand), endCteDocumentoFormularioRecChain);
        }
        /// <summary>
        /// Record 61150 under &lt;codigoBarra&gt; has three TagValueChain nodes: tipo innermost,
        /// then codigo, then campo. Each takes Length1 to Length5000, is flagged false and ends
        /// with false.
        /// </summary>
        static void RegisterCTeDocumentoCodigoBarraCommand()
        {
            IVerifyChain endCteDocumentoCodigoBarraRecChain = new RecordNumberChain(new TagValueChain(
                                                                                    (IVerifyChain)new TagValueChain(
                                                                                    (IVerifyChain)new TagValueChain(
                                                                                    (IVerifyChain)null,
                                                                                        "61150",
                                                                                        "<codigoBarra>",
                                                                                        "tipo", 
                                                                                        false, 
                                                                                        ChainsConstants.Length1,
                                                                                        ChainsConstants.Length5000, false),
                                                                                    "61150",
                                                                                    "<codigoBarra>",
                                                                                    "codigo", 
                                                                                    false, 
                                                                                    ChainsConstants.Length1,
                                                                                    ChainsConstants.Length5000, false),
                                                                                "61150",
                                                                                "<codigoBarra>",
                                                                                "campo", 
                                                                                false, 
                                                                                ChainsConstants.Length1,
                                                                                ChainsConstants.Length5000, false));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDocumentoCodigoBarraCommand), endCteDocumentoCodigoBarraRecChain);
        }
        /// <summary>
        /// The documento data chain pairs a TagChain on tag (Length1 to Length60) with a
        /// TagValueChain on valor (Length1 to Length5000). valor is the only TagValueChain in the
        /// class whose final argument is true; formulario, obsDadosAdic and the three codigoBarra
        /// fields pass false.
        /// </summary>
        static void RegisterCTeDocumentoDadosCommand()
        {
            IVerifyChain endCteDocumentoDadosRecChain = new RecordNumberChain(new TagChain(
                                                                                    new TagValueChain(
                                                                                        (IVerifyChain)null,
                                                                                        "61200",
                                                                                        "<documento>",
                                                                                        "valor", 
                                                                                        false, 
                                                                                        ChainsConstants.Length1,
                                                                                        ChainsConstants.Length5000, true),
                                                                                        "60200",
                                                                                        "<documento>",
                                                                                        "tag", 
                                                                                        false, 
                                                                                        ChainsConstants.Length1,
                                                                                        ChainsConstants.Length60));

            // Adiciona comando de verificacao da cadeia para a lista do Singleton 
            ChainSingleton.Instance.Register(typeof(CTeOSDocumentoCamposCommand), endCteDocumentoDadosRecChain);
        }
    }
}
