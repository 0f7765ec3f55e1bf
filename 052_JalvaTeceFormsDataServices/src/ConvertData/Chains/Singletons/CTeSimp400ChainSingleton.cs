/*
 * Builds one field-validation chain per CTe simplified 4.00 record command and registers each
 * chain under its command type in the shared ChainSingleton.Instance registry. Most builders nest
 * chain constructors. The innermost link is built first on a null terminator, and each link gets a
 * record code, a tag, a field name, a flag and rule arguments taken from the statically imported
 * ChainsConstants. The outermost wrapper is a RecordNumberChain, or a JumpRecordChain with an
 * integer where a record reuses an earlier record's code. RegisterAll runs the builders in a fixed
 * order, which matters where the send, cancellation and cancel/inutilization builders register the
 * same command type.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.CTe;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send;
using static JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons;

/// <summary>
/// Class for register chain of comands CteSimp400
/// </summary>
public static class CTeSimp400ChainSingleton
{
    /// <summary>
    /// A method to register all chain command from CteSimp400
    /// </summary>
    public static void RegisterAll()
    {
        // Calls run from top to bottom: the send header, the send body records grouped by XML
        // section, the additional-data and document records, then the cancellation and
        // cancel/inutilization records. Each builder hands a freshly built chain to
        // ChainSingleton.Instance.Register, so running RegisterAll again hands every command type
        // a second chain.
        RegisterHeaderCommand();
        RegisterCTeIdeHeaderCommand();
        RegisterCTeIdeContingencyCommand();
        RegisterCTeIdeCompraGovHeaderCommand();
        RegisterCTeIdeCompraGovRefDFeAntCommand();
        RegisterCTeIdePagAntecipadoCommand();
        RegisterCTeComplHeaderCommand();
        RegisterCTeComplFluxoHeaderCommand();
        RegisterCTeComplFluxoPassCommand();
        RegisterCTeComplFluxoFooterCommand();
        RegisterCTeComplBodyCommand();
        RegisterCTeComplObsContCommand();
        RegisterCTeComplObsFiscoCommand();
        RegisterCTeEmitHeaderCommand();
        RegisterCTeEmitEnderEmitCommand();
        RegisterCTeEmitFooterCommand();
        // The taker group repeats the issuer pattern: a header chain on record 13000, an address
        // chain from a factory on the singleton, and a footer chain that reuses 13000 under
        // JumpRecordChain.
        RegisterCTeTomaHeaderCommand();
        RegisterCTeTomaEnderTomaCommand();
        RegisterCTeTomaFooterCommand();
        RegisterCTeInfCTeNormInfCargaHeaderCommand();
        RegisterCTeInfCTeNormInfCargaInfQHeaderCommand();
        RegisterCTeInfCTeNormInfCargaFooterCommand();
        // The det group starts with its own header and components, then follows the nesting of
        // infNFe, unit-of-cargo and unit-of-transport records, then the previous-document records.
        RegisterCTeDetHeaderCommand();
        RegisterCTeRegisterCTeDetCompCommand();
        RegisterCTeDetInfNFeHeaderCommand();
        RegisterCTeDetInfInfUnidCargaNFeHeaderCommand();
        RegisterCTeDetInfInfUnidCargaLacUnidCargaCommand();
        RegisterCTeDetInfInfUnidCargaNFeFooterCommand();
        // These six calls follow the nesting of the records: 15120 header, 15121 seal, 15122 inner
        // cargo header, 15123 inner seal, 15122 footer, then the 15120 footer last.
        RegisterCTeDetInfUnidTranspNFeHeaderCommand();
        RegisterCTeDetInfUnidTranspLacUnidTranspCommand();
        RegisterCTeDetInfUnidTranspInfUnidCargaNFeHeaderCommand();
        RegisterCTeDetInfUnidTranspInfUnidCargaLacUnidCargaCommand();
        RegisterCTeDetInfUnidTranspInfUnidCargaNFeFooterCommand();
        RegisterCTeDetInfUnidTranspNFeFooterCommand();
        RegisterCTeDetInfDocAntNFeHeaderCommand();
        RegisterCTeDetInfDocAntinfNFeTranspParcialCommand();
        // The modal records start here. 15900 carries the modal version, followed by the road
        // (16xxx), air (17xxx) and waterway (18xxx) groups.
        RegisterCTeInfCTeNormInfModalCommand();
        RegisterCTeInfCTeNormRodoHeaderCommand();
        RegisterCTeInfCTeNormRodoOccHeaderCommand();
        RegisterCTeInfCTeNormRodoOccEmiOccCommand();
        RegisterCTeInfCTeNormAereoHeaderCommand();
        RegisterCTeInfCTeNormAereoNatCargaCommand();
        RegisterCTeInfCTeNormAereoNatCargaCInfManuCommand();
        RegisterCTeInfCTeNormAereoTarifaCommand();
        RegisterCTeInfCTeNormAereoPeriCommand();
        RegisterCTeInfCTeNormAereoPeriInfTotAPCommand();
        RegisterCTeInfCTeNormAquavHeaderCommand();
        RegisterCTeInfCTeNormAquavMiddleCommand();
        RegisterCTeInfCTeNormAquavBalsaCommand();
        RegisterCTeInfCTeNormAquavDetContHeaderCommand();
        RegisterCTeInfCTeNormAquavDetContLacreCommand();
        RegisterCTeInfCTeNormAquavDetContInfDocInfNFCommand();
        RegisterCTeInfCTeNormAquavDetContInfDocInfNFeCommand();
        // Billing records 19010 and 19020 come after the modal groups and before the
        // substitute-CTe record 20000.
        RegisterCTeCobrFatHeaderCommand();
        RegisterCTeCobrDupHeaderCommand();
        RegisterCTeInfCTeNormInfCteSubHeaderCommand();
        RegisterCTeImpInfAdFiscoCommand();
        // Each ICMS situation has its own record code, from 21100 for ICMS00 up to 21800 for
        // ICMSUFFim, and its own command type.
        RegisterCTeImpIcmsCst00Command();
        RegisterCTeImpIcmsCst20Command();
        RegisterCTeImpIcmsCst45Command();
        RegisterCTeImpIcmsCst60Command();
        RegisterCTeImpIcmsCst90Command();
        RegisterCTeImpIcmsOutraUfCommand();
        RegisterCTeImpICMSSNCommand();
        RegisterCTeImpICMSUFFimCommand();
        // The IBS/CBS builders from here to the payment record are public, unlike most builders in
        // the class. They can be called directly, and each call hands Register a new chain for its
        // type.
        RegisterCTeImpIBSCBSCommand();
        RegisterCTeImpGIBSCBSCommand();
        RegisterCTeImpGIBSCBSgIBSUFHeaderCommand();
        RegisterCTeImpGIBSCBSgIBSUFFooterCommand();
        RegisterCTeImpGIBSCBSgIBSUFgDifCommand();
        RegisterCTeImpGIBSCBSgIBSUFgDevTribCommand();
        RegisterCTeImpGIBSCBSgIBSUFgRedCommand();
        RegisterCTeImpGIBSCBSgIBSMunHeaderCommand();
        RegisterCTeImpGIBSCBSgIBSMunFooterCommand();
        RegisterCTeImpGIBSCBSgIBSMungDifCommand();
        RegisterCTeImpGIBSCBSgIBSMungDevTribCommand();
        RegisterCTeImpGIBSCBSgIBSMungRedCommand();
        RegisterCTeImpGIBSCBSvIBSCommand();
        RegisterCTeImpGIBSCBSgCBSHeaderCommand();
        RegisterCTeImpGIBSCBSgCBSFooterCommand();
        RegisterCTeImpGIBSCBSgCBSgDifCommand();
        RegisterCTeImpGIBSCBSgCBSgDevTribCommand();
        RegisterCTeImpGIBSCBSgCBSgRedCommand();
        RegisterCTeImpGIBSCBSgCBSgALCZFMCBSCommand();
        RegisterCTeImpGIBSCBSgTribRegularCommand();
        RegisterCTeImpGIBSCBSgTribCompraGovCommand();
        RegisterCTePgtoVincPgtoCommand();
        RegisterCTeTotalHeaderCommand();
        RegisterCTeInfCTeAutXmlCommand();
        RegisterCTeInfRespTecCommand();
        // RegisterCTeDadosAdicB2BCommand, RegisterCTeCancDadosAdicB2BCommand and
        // RegisterCTeCanInuDadosAdicB2BCommand all register under typeof(CTeDadosAdicB2BCommand).
        // With this order, the chain from the CanInu builder is the last one passed to Register
        // for that type.
        RegisterCTeDadosAdicB2BCommand();
        RegisterCTeDadosAdicB2BFileTypeCommand();
        // RegisterCTeCancDadosAdicB2BDirectoryCommand and
        // RegisterCTeCanInuDadosAdicB2BDirectoryCommand build the same PathChain and register
        // under typeof(CTeDadosAdicB2BDirectoryCommand) as this call does.
        RegisterCTeDadosAdicB2BDirectoryCommand();
        RegisterCTeDadosAdicB2BPDFDirectoryCommand();
        RegisterCTeDadosAdicObsDadosAdicCommand();
        RegisterCTeDadosAdicCodigoBarraCommand();
        RegisterCTeDadosAdicErpControlCommand();
        RegisterCTeDadosAdicPrinterKeyCommand();
        RegisterCTeDadosAdicContingencyPrinterKeyCommand();
        RegisterCTeDadosAdicEPrintServerAddressCommand();
        RegisterCTeDadosAdicBaseFormCommand();
        RegisterCTeResponsavelTecnicoCommand();
        RegisterCTeDocumentoFormularioCommand();
        RegisterCTeDocumentoCodigoBarraCommand();
        RegisterCTeDocumentoDadosCommand();
        // The cancellation builders start here. Their header reuses record code 00000 but with the
        // <cancCTe> tag, and it registers its own command type, CTeCancHeaderCommand.
        RegisterCTeCancHeaderCommand();
        RegisterCTeCancInfCommand();
        RegisterCTeCancDadosAdicB2BCommand();
        RegisterCTeCancDadosAdicB2BDirectoryCommand();
        // RegisterCTeCanInuTempoLimiteCommand, called last, builds an identical chain and
        // registers it under the same CTeCancTempoLimiteCommand type.
        RegisterCTeCancTempoLimiteCommand();
        // The cancel/inutilization record also uses code 00000, this time with its own
        // CTeCanInuCommand type, so it does not share a registration with the send or cancellation
        // headers.
        RegisterCTeCanInuCommand();
        RegisterCTeCanInuDadosAdicB2BCommand();
        RegisterCTeCanInuDadosAdicB2BDirectoryCommand();
        RegisterCTeCanInuTempoLimiteCommand();
    }

    /// <summary>
    /// Builds the chain for the opening record 00000 of a send. Id goes through CteKeyChain as the
    /// innermost link, tpOperacao through an EnumChain limited to EnumXServEnviCTeSimp, and versao
    /// through a RegexPatternChain on TVerCTe400 with msgTVerCTe400. RecordNumberChain wraps all
    /// three. All three flags are false.
    /// </summary>
    private static void RegisterHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new RegexPatternChain(
                    new EnumChain(
                        new CteKeyChain(null, "00000", "<infCte>", "Id", false),
                        "00000", "<infCte>", "tpOperacao", false, EnumXServEnviCTeSimp),
                    "00000", "<infCte>", "versao", false, TVerCTe400, msgTVerCTe400));

        // The type passed to Register is the key these rules are stored under. Pointing it at
        // another command type would register the chain for that command instead.
        ChainSingleton.Instance.Register(typeof(CTeHeaderCommand), chain);
    }

    /// <summary>
    /// Holds the longest chain in the class, 25 field links for record 10000, all tagged
    /// &lt;ide&gt;. Read from the outermost link inward, the fields are cUF, cCT, CFOP, natOp, mod,
    /// serie, nCT, dhEmi, tpImp, tpEmis, cDV, tpAmb, tpCTe, procEmi, verProc, cMunEnv, xMunEnv,
    /// UFEnv, modal, UFIni, UFFim, retira, xDetRetira and tpPagAnt. Only tpPagAnt and xDetRetira
    /// are flagged true.
    /// </summary>
    private static void RegisterCTeIdeHeaderCommand()
    {
        // The argument lines close in reverse order of the constructors. The line right after null
        // belongs to the innermost EnumChain (tpPagAnt), and the last line (cUF) belongs to the
        // outermost EnumChain. To add a field, insert a constructor at the chosen depth and its
        // argument line at the mirrored position on the way out.
        IVerifyChain chain =
            new RecordNumberChain(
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
                                                                                                    new EnumChain(
                                                                                                        new EnumChain(
                                                                                                            new CharactersRegexPatternChain(
                                                                                                                new EnumChain(
                                                                                                                    null,
                                                                                                                    "10000", "<ide>", "tpPagAnt", true, EnumTpPagAnt),
                                                                                                                "10000", "<ide>", "xDetRetira", true, 1, 160, TStringCTe, msgTStringCTe),
                                                                                                            "10000", "<ide>", "retira", false, TretiraCTeEnum),
                                                                                                        "10000", "<ide>", "UFFim", false, TUfCTeEnum),
                                                                                                    "10000", "<ide>", "UFIni", false, TUfCTeEnum),
                                                                                                "10000", "<ide>", "tpServ", false, TtpServCTeSimpEnum),
                                                                                            "10000", "<ide>", "modal", false, TModTranspCTeSimpEnum),
                                                                                        "10000", "<ide>", "UFEnv", false, TUfCTeEnum),
                                                                                    "10000", "<ide>", "xMunEnv", false, 2, 60, TStringCTe, msgTStringCTe),
                                                                                "10000", "<ide>", "cMunEnv", false, TCodMunIBGECTe, msgTCodMunIBGECTe),
                                                                            "10000", "<ide>", "verProc", false, 1, 20, TStringCTe, msgTStringCTe),
                                                                        "10000", "<ide>", "procEmi", false, TProcEmiCTe400Enum),
                                                                    "10000", "<ide>", "tpCTe", false, TFinCTeSimp400Enum),
                                                                "10000", "<ide>", "tpAmb", false, TAmbCTeEnum),
                                                            "10000", "<ide>", "cDV", false, TcDVCTe, msgTcDVCTe),
                                                        "10000", "<ide>", "tpEmis", false, TtpEmisCTeSimpEnum),
                                                    "10000", "<ide>", "tpImp", false, TtpImpCTeEnum),
                                                "10000", "<ide>", "dhEmi", false, TDateTimeUTCCTe, msgTDateTimeUTCCTe),
                                            "10000", "<ide>", "nCT", false, TNFCTe, msgTNFCTe),
                                        "10000", "<ide>", "serie", false, TSerieCTe, msgTSerieCTe),
                                    "10000", "<ide>", "mod", false, TModCTCTeEnum),
                                "10000", "<ide>", "natOp", false, 1, 60, TStringCTe, msgTStringCTe),
                            "10000", "<ide>", "CFOP", false, TCFOPCTe, msgTCFOPCTe),
                        "10000", "<ide>", "cCT", false, TcCTCTe, msgTcCTCTe),
                    "10000", "<ide>", "cUF", false, TCodUfIBGECTeEnum)
        );

        // Where a simplified-CTe set exists, the enum links use it (TtpServCTeSimpEnum,
        // TModTranspCTeSimpEnum, TtpEmisCTeSimpEnum, TFinCTeSimp400Enum, TProcEmiCTe400Enum).
        // Elsewhere they use the general CTe sets, such as TUfCTeEnum for UFEnv, UFIni and UFFim.
        ChainSingleton.Instance.Register(typeof(CTeIdeHeaderCommand), chain);
    }

    /// <summary>
    /// Record 10100 carries the contingency pair for &lt;ide&gt;. dhCont is checked by the outer
    /// RegexPatternChain against TDateTimeUTCCTe. The justification text is checked by the inner
    /// CharactersRegexPatternChain with the integer pair 15 and 256 on TStringCTe.
    /// </summary>
    private static void RegisterCTeIdeContingencyCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(new RegexPatternChain(
                new CharactersRegexPatternChain(
                    null,
                    "10100", "<ide>", "xJust ", false, 15, 256, TStringCTe, msgTStringCTe),
                "10100", "<ide>", "dhCont", false, TDateTimeUTCCTe, msgTDateTimeUTCCTe)
        );

        ChainSingleton.Instance.Register(typeof(CTeIdeContingencyCommand), chain);
    }

    /// <summary>
    /// Record 10200 opens &lt;gCompraGov&gt; with three links: tpEnteGov (EnumTpEnteGov) outermost,
    /// pRedutor in the middle on Validate3in2_4Decimal with its own message constant, and tpOperGov
    /// (EnumTpOperGov) innermost. All three are flagged false.
    /// </summary>
    private static void RegisterCTeIdeCompraGovHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(new EnumChain(
                new RegexPatternChain(
                    new EnumChain(
                        null,
                        "10200", "<gCompraGov>", "tpOperGov", false, EnumTpOperGov),
                    "10200", "<gCompraGov>", "pRedutor", false, Validate3in2_4Decimal, MensagemValidate3in2_4Decimal),

                "10200", "<gCompraGov>", "tpEnteGov", false, EnumTpEnteGov)
        );

        ChainSingleton.Instance.Register(typeof(CTeIdeCompraGovHeaderCommand), chain);
    }

    /// <summary>
    /// The previous-document reference has its own record, 10201, next to the 10200
    /// &lt;gCompraGov&gt; header. It has a single RegexPatternChain link that checks refDFeAnt
    /// against TChDFeRTC.
    /// </summary>
    private static void RegisterCTeIdeCompraGovRefDFeAntCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "10201", "<gCompraGov>", "refDFeAnt", false, TChDFeRTC, msgTChDFeRTC)
        );

        ChainSingleton.Instance.Register(typeof(CTeIdeCompraGovRefDFeAntCommand), chain);
    }

    /// <summary>
    /// Record 10210 checks chDFePagAnt against TChDFeRTC. The type it registers is
    /// CTeIdeChPagAntecipadoCommand, a different name from this builder's, so search by the type
    /// name when tracing which command uses these rules.
    /// </summary>
    private static void RegisterCTeIdePagAntecipadoCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "10210", "<gPagAntecipado>", "chDFePagAnt", false, TChDFeRTC, msgTChDFeRTC)
        );

        ChainSingleton.Instance.Register(typeof(CTeIdeChPagAntecipadoCommand), chain);
    }

    /// <summary>
    /// Record 11000 opens &lt;compl&gt; with two CharactersRegexPatternChain links on TStringCTe,
    /// both flagged true: xCaracAd with the pair 1 and 15 outside, and xCaracSer with 1 and 30
    /// inside.
    /// </summary>
    private static void RegisterCTeComplHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11000", "<compl>", "xCaracSer", true, 1, 30, TStringCTe, msgTStringCTe),
                    "11000", "<compl>", "xCaracAd", true, 1, 15, TStringCTe, msgTStringCTe)
        );

        ChainSingleton.Instance.Register(typeof(CTeComplHeaderCommand), chain);
    }

    /// <summary>
    /// Record 11110 opens &lt;fluxo&gt; with xOrig alone, flagged true, pair 1 and 60. The closing
    /// fields of the same code are registered separately by RegisterCTeComplFluxoFooterCommand.
    /// </summary>
    private static void RegisterCTeComplFluxoHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "11110", "<fluxo>", "xOrig", true, 1, 60, TStringCTe, msgTStringCTe)
        );
        ChainSingleton.Instance.Register(typeof(CTeComplFluxoHeaderCommand), chain);
    }


    /// <summary>
    /// Each pass point is its own record 11111 under &lt;pass&gt;, holding only xPass with the pair
    /// 1 and 15, flagged true.
    /// </summary>
    private static void RegisterCTeComplFluxoPassCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "11111", "<pass>", "xPass", true, 1, 15, TStringCTe, msgTStringCTe)
        );
        ChainSingleton.Instance.Register(typeof(CTeComplFluxoPassCommand), chain);
    }


    /// <summary>
    /// The footer reuses code 11110 and tag &lt;fluxo&gt; from the flow header. It is wrapped in
    /// JumpRecordChain with 2 instead of RecordNumberChain and checks xDest (pair 1 and 60) and
    /// xRota (pair 1 and 10), both flagged true.
    /// </summary>
    private static void RegisterCTeComplFluxoFooterCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11110", "<fluxo>", "xRota", true, 1, 10, TStringCTe, msgTStringCTe),
                    "11110", "<fluxo>", "xDest", true, 1, 60, TStringCTe, msgTStringCTe),
                2);
        ChainSingleton.Instance.Register(typeof(CTeComplFluxoFooterCommand), chain);
    }

    /// <summary>
    /// The observation text shares code 11000 with the compl header but is a separate command. It
    /// is wrapped in JumpRecordChain with 3 and has one xObs link, flagged true, with the pair 1
    /// and 2000.
    /// </summary>
    private static void RegisterCTeComplBodyCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "11000", "<compl>", "xObs", true, 1, 2000, TStringCTe, msgTStringCTe),
                3);
        ChainSingleton.Instance.Register(typeof(CTeComplBodyCommand), chain);
    }


    /// <summary>
    /// Record 11200 under &lt;ObsCont&gt; checks xCampo (pair 1 and 20) outside and xTexto (pair 1
    /// and 160) inside. Both are flagged false.
    /// </summary>
    private static void RegisterCTeComplObsContCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11200", "<ObsCont>", "xTexto", false, 1, 160, TStringCTe, msgTStringCTe),
                    "11200", "<ObsCont>", "xCampo", false, 1, 20, TStringCTe, msgTStringCTe)
        );
        ChainSingleton.Instance.Register(typeof(CTeComplObsContCommand), chain);
    }

    /// <summary>
    /// Same shape as the ObsCont chain, but on record 11300 and tag &lt;ObsFisco&gt;, and xTexto
    /// uses the narrower pair 1 and 60. A change to one of these two chains is not picked up by the
    /// other.
    /// </summary>
    private static void RegisterCTeComplObsFiscoCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11300", "<ObsFisco>", "xTexto", false, 1, 60, TStringCTe, msgTStringCTe),
                    "11300", "<ObsFisco>", "xCampo", false, 1, 20, TStringCTe, msgTStringCTe)
        );
        ChainSingleton.Instance.Register(typeof(CTeComplObsFiscoCommand), chain);
    }

    /// <summary>
    /// Record 12000 opens &lt;emit&gt;. CNPJ goes through CnpjCpfChain outermost, then IE and IEST
    /// both on TIeCTe and flagged true, then xNome (flag false) and xFant (flag true), both with
    /// the pair 2 and 60.
    /// </summary>
    private static void RegisterCTeEmitHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    null,
                                    "12000", "<emit>", "xFant", true, 2, 60, TStringCTe, msgTStringCTe),
                                "12000", "<emit>", "xNome", false, 2, 60, TStringCTe, msgTStringCTe),
                            "12000", "<emit>", "IEST", true, TIeCTe, msgTIeCTe),
                        "12000", "<emit>", "IE", true, TIeCTe, msgTIeCTe),
                    "12000", "<emit>", "CNPJ", false)
                );

        ChainSingleton.Instance.Register(typeof(CTeEmitHeaderCommand), chain);
    }

    /// <summary>
    /// No chain is built locally. ChainSingleton.Instance.ExecuteAddressEmitCte300 builds it for
    /// code 12010 and tag &lt;enderEmit&gt;, so the address field rules live in that method, and
    /// changes there reach every caller of it.
    /// </summary>
    private static void RegisterCTeEmitEnderEmitCommand()
    {
        ChainSingleton.Instance.Register(
            typeof(CTeEmitEnderEmitCommand),
            ChainSingleton.Instance.ExecuteAddressEmitCte300("12010", "<enderEmit>"));
    }

    /// <summary>
    /// The emitter footer reuses code 12000 under JumpRecordChain with 6. CRT is limited to
    /// EnumEmitCRT400CTeSimp, and ISUFEmit, flagged true, goes through NumericIntegerWithZeroChain
    /// with Length8 and Length9.
    /// </summary>
    private static void RegisterCTeEmitFooterCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                new EnumChain(
                    new NumericIntegerWithZeroChain(
                        null,
                        "12000", "<emit>", "ISUFEmit", true, Length8, Length9),
                    "12000", "<emit>", "CRT", false, EnumEmitCRT400CTeSimp),
                6
            ); ;

        ChainSingleton.Instance.Register(typeof(CTeEmitFooterCommand), chain);
    }

    /// <summary>
    /// Record 13000 opens &lt;toma&gt; with eight links, from the outside in: toma
    /// (TTomaCTeSimpEnum), indIEToma (TindIETomaCTeEnum), CNPJ/CPF through CnpjCpfChain, IE on
    /// TIeDestCTe rather than the TIeCTe used for the issuer, xNome with the pair 2 and 60, then
    /// ISUF, fone and email, which are flagged true.
    /// </summary>
    private static void RegisterCTeTomaHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new CnpjCpfChain(
                                new RegexPatternChain(
                                    new CharactersRegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new CharactersRegexPatternChain(
                                                    null,
                                                    "13000", "<toma>", "email", true, 1, 60, TStringCTe, msgTStringCTe),
                                                "13000", "<toma>", "fone", true, TFoneCTe, msgTFoneCTe),
                                            "13000", "<toma>", "ISUF", true, TISUFCTe, msgTISUFCTe),
                                        "13000", "<toma>", "xNome", false, 2, 60, TStringCTe, msgTStringCTe),
                                    "13000", "<toma>", "IE", true, TIeDestCTe, msgTIeDestCTe),
                                "13000", "<toma>", "CNPJ/CPF", false),
                            "13000", "<toma>", "indIEToma", false, TindIETomaCTeEnum),
                         "13000", "<toma>", "toma", false, TTomaCTeSimpEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeTomaHeaderCommand), chain);
    }

    /// <summary>
    /// Like the issuer address, this chain is produced by the singleton. It uses
    /// ExecuteAddressCte300, not the ExecuteAddressEmitCte300 factory used for &lt;enderEmit&gt;,
    /// with code 13010 and tag &lt;enderToma&gt;.
    /// </summary>
    private static void RegisterCTeTomaEnderTomaCommand()
    {
        ChainSingleton.Instance.Register(
            typeof(CTeTomaEnderTomaCommand),
            ChainSingleton.Instance.ExecuteAddressCte300("13010", "<enderToma>"));
    }

    /// <summary>
    /// The taker footer reuses code 13000 under JumpRecordChain with 6 and checks only email. It
    /// uses the same rule as the innermost email link of the taker header, so a change to email's
    /// rule needs both chains edited.
    /// </summary>
    private static void RegisterCTeTomaFooterCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "13000", "<toma>", "email", true, 1, 60, TStringCTe, msgTStringCTe),
                6
            );

        ChainSingleton.Instance.Register(typeof(CTeTomaFooterCommand), chain);
    }

    /// <summary>
    /// Record 14000 opens &lt;infCarga&gt;: vCarga on TDec_1302CTe outermost, proPred with the pair
    /// 1 and 60 flagged false, and xOutCat with the pair 1 and 30 flagged true.
    /// </summary>
    private static void RegisterCTeInfCTeNormInfCargaHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            null,
                            "14000", "<infCarga>", "xOutCat", true, 1, 30, TStringCTe, msgTStringCTe),
                        "14000", "<infCarga>", "proPred", false, 1, 60, TStringCTe, msgTStringCTe),
                    "14000", "<infCarga>", "vCarga", false, TDec_1302CTe, msgTDec_1302CTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaHeaderCommand), chain);
    }

    /// <summary>
    /// Each quantity line is record 14010 under &lt;infQ&gt;: cUnid limited to TcUnidCTeEnum, tpMed
    /// limited to TctpMedCTeSimpEnum, and qCarga on TDec_1104CTe. All are flagged false.
    /// </summary>
    private static void RegisterCTeInfCTeNormInfCargaInfQHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new EnumChain(
                    new EnumChain(
                        new RegexPatternChain(
                            null,
                            "14010", "<infQ>", "qCarga", false, TDec_1104CTe, msgTDec_1104CTe),
                        "14010", "<infQ>", "tpMed", false, TctpMedCTeSimpEnum),
                    "14010", "<infQ>", "cUnid", false, TcUnidCTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaInfQHeaderCommand), chain);
    }

    /// <summary>
    /// The cargo footer reuses code 14000 under JumpRecordChain with 4 and checks vCargaAverb,
    /// flagged true, on TDec_1302OpcCTe, the Opc variant of the pattern the header uses for vCarga.
    /// </summary>
    private static void RegisterCTeInfCTeNormInfCargaFooterCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                new RegexPatternChain(
                    null,
                    "14000", "<infCarga>", "vCargaAverb", true, TDec_1302OpcCTe, msgTDec_1302OpcCTe),
                4);

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaFooterCommand), chain);
    }

    /// <summary>
    /// Record 15000 opens &lt;det&gt; with six links, from the outside in: cMunIni, xMunIni,
    /// cMunFim, xMunFim, vPrest, vRec. Municipality codes use TCodMunIBGECTe, names use the pair 2
    /// and 60, values use TDec_1302CTe, and every flag is false.
    /// </summary>
    private static void RegisterCTeDetHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                new CharactersRegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            null,
                                            "15000", "<det>", "vRec", false, TDec_1302CTe, msgTDec_1302CTe),
                                        "15000", "<det>", "vPrest", false, TDec_1302CTe, msgTDec_1302CTe),
                                    "15000", "<det>", "xMunFim", false, 2, 60, TStringCTe, msgTStringCTe),
                                "15000", "<det>", "cMunFim", false, TCodMunIBGECTe, msgTCodMunIBGECTe),
                            "15000", "<det>", "xMunIni", false, 2, 60, TStringCTe, msgTStringCTe),
                        "15000", "<det>", "cMunIni", false, TCodMunIBGECTe, msgTCodMunIBGECTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetHeaderCommand), chain);
    }

    /// <summary>
    /// The builder name repeats "RegisterCTe", but the type registered is CTeDetCompCommand. Record
    /// 15010 under &lt;Comp&gt; checks xNome (pair 1 and 15) outside and vComp on TDec_1302CTe
    /// inside.
    /// </summary>
    private static void RegisterCTeRegisterCTeDetCompCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        null,
                        "15010", "<Comp>", "vComp", false, TDec_1302CTe, msgTDec_1302CTe),
                    "15010", "<Comp>", "xNome", false, 1, 15, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetCompCommand), chain);
    }

    /// <summary>
    /// Record 15100 under &lt;infNFe&gt;: chNFe on TChDFeRTC, flagged false, outermost, then PIN on
    /// TPINCTe and dPrev on TDataCTe, both flagged true.
    /// </summary>
    private static void RegisterCTeDetInfNFeHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "15100", "<infNFe>", "dPrev", true, TDataCTe, msgTDataCTe),
                        "15100", "<infNFe>", "PIN", true, TPINCTe, msgTPINCTe),
                    "15100", "<infNFe>", "chNFe", false, TChDFeRTC, msgTChDFeRTC)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfNFeHeaderCommand), chain);
    }

    /// <summary>
    /// Record 15110 opens a unit of cargo inside &lt;infNFe&gt;: tpUnidCarga limited to
    /// TtipoUnidCargaCTeEnum outside, and idUnidCarga on TContainerCTe inside.
    /// </summary>
    private static void RegisterCTeDetInfInfUnidCargaNFeHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new RegexPatternChain(
                            null,
                            "15110", "<infUnidCarga>", "idUnidCarga", false, TContainerCTe, msgTContainerCTe),
                        "15110", "<infUnidCarga>", "tpUnidCarga", false, TtipoUnidCargaCTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfInfUnidCargaNFeHeaderCommand), chain);
    }

    /// <summary>
    /// Each seal of that cargo unit is record 15111 with one nLacre link, pair 1 and 20, flagged
    /// false.
    /// </summary>
    private static void RegisterCTeDetInfInfUnidCargaLacUnidCargaCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "15111", "<lacUnidCarga>", "nLacre", false, 1, 20, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfInfUnidCargaLacUnidCargaCommand), chain);
    }

    /// <summary>
    /// The cargo unit footer reuses 15110 under JumpRecordChain with 6 and checks qtdRat, flagged
    /// true, on TDec_0302_0303CTe.
    /// </summary>
    private static void RegisterCTeDetInfInfUnidCargaNFeFooterCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                    new RegexPatternChain(
                        null,
                        "15110", "<infUnidCarga>", "qtdRat", true, TDec_0302_0303CTe, msgTDec_0302_0303CTe),
                    6);

        ChainSingleton.Instance.Register(typeof(CTeDetInfInfUnidCargaNFeFooterCommand), chain);
    }

    /// <summary>
    /// Record 15120 opens a unit of transport: tpUnidTransp limited to the simplified set
    /// TtipoUnidTranspCTeSimpEnum, and idUnidTransp on TContainerCTe.
    /// </summary>
    private static void RegisterCTeDetInfUnidTranspNFeHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new RegexPatternChain(
                            null,
                            "15120", "<infUnidTransp>", "idUnidTransp", false, TContainerCTe, msgTContainerCTe),
                        "15120", "<infUnidTransp>", "tpUnidTransp", false, TtipoUnidTranspCTeSimpEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfUnidTranspNFeHeaderCommand), chain);
    }

    /// <summary>
    /// Seals of the transport unit are record 15121, with the same nLacre rule (pair 1 and 20) as
    /// the 15111 cargo seals.
    /// </summary>
    private static void RegisterCTeDetInfUnidTranspLacUnidTranspCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "15121", "<lacUnidTransp>", "nLacre", false, 1, 20, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfUnidTranspLacUnidTranspCommand), chain);
    }

    /// <summary>
    /// A cargo unit nested inside a transport unit gets the same two rules as 15110, but under code
    /// 15122 and its own command type, so the two cargo-unit headers can be changed independently.
    /// </summary>
    private static void RegisterCTeDetInfUnidTranspInfUnidCargaNFeHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new EnumChain(
                        new RegexPatternChain(
                            null,
                            "15122", "<infUnidCarga>", "idUnidCarga", false, TContainerCTe, msgTContainerCTe),
                        "15122", "<infUnidCarga>", "tpUnidCarga", false, TtipoUnidCargaCTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfUnidTranspInfUnidCargaNFeHeaderCommand), chain);
    }

    /// <summary>
    /// The nested cargo unit's seals are record 15123 with the same nLacre rule as 15111 and 15121.
    /// </summary>
    private static void RegisterCTeDetInfUnidTranspInfUnidCargaLacUnidCargaCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        null,
                        "15123", "<lacUnidCarga>", "nLacre", false, 1, 20, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfUnidTranspInfUnidCargaLacUnidCargaCommand), chain);
    }

    /// <summary>
    /// Footer of the nested cargo unit: it reuses 15122 under JumpRecordChain with 6 and checks
    /// qtdRat on TDec_0302_0303CTe.
    /// </summary>
    private static void RegisterCTeDetInfUnidTranspInfUnidCargaNFeFooterCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                    new RegexPatternChain(
                        null,
                        "15122", "<infUnidCarga>", "qtdRat", true, TDec_0302_0303CTe, msgTDec_0302_0303CTe),
                    6);

        ChainSingleton.Instance.Register(typeof(CTeDetInfUnidTranspInfUnidCargaNFeFooterCommand), chain);
    }

    /// <summary>
    /// Footer of the transport unit: it reuses 15120 with the same JumpRecordChain count of 6 and
    /// the same qtdRat rule as the two cargo-unit footers.
    /// </summary>
    private static void RegisterCTeDetInfUnidTranspNFeFooterCommand()
    {
        IVerifyChain chain =
            new JumpRecordChain(
                    new RegexPatternChain(
                        null,
                        "15120", "<infUnidTransp>", "qtdRat", true, TDec_0302_0303CTe, msgTDec_0302_0303CTe),
                    6);

        ChainSingleton.Instance.Register(typeof(CTeDetInfUnidTranspNFeFooterCommand), chain);
    }

    /// <summary>
    /// Record 15200 under &lt;infDocAnt&gt; checks chCTe against TChDFeRTC outside and tpPrest
    /// limited to TpPrestCTeSimpEnum inside.
    /// </summary>
    private static void RegisterCTeDetInfDocAntNFeHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new RegexPatternChain(
                        new EnumChain(
                            null,
                            "15200", "<infDocAnt>", "tpPrest", false, TpPrestCTeSimpEnum),
                        "15200", "<infDocAnt>", "chCTe", false, TChDFeRTC, msgTChDFeRTC)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfDocAntNFeHeaderCommand), chain);
    }

    /// <summary>
    /// Record 15210 under &lt;infNFeTranspParcial&gt; has one chNFe link on TChDFeRTC, the same key
    /// pattern used for chNFe in 15100.
    /// </summary>
    private static void RegisterCTeDetInfDocAntinfNFeTranspParcialCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new RegexPatternChain(
                        null,
                        "15210", "<infNFeTranspParcial>", "chNFe", false, TChDFeRTC, msgTChDFeRTC)
                );

        ChainSingleton.Instance.Register(typeof(CTeDetInfDocAntinfNFeTranspParcialCommand), chain);
    }

    /// <summary>
    /// Record 15900 checks versaoModal against TVersaoModalCTe400 and registers as
    /// CTeInfModalHeaderCommand.
    /// </summary>
    private static void RegisterCTeInfCTeNormInfModalCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new RegexPatternChain(
                        null,
                        "15900", "<infModal>", "versaoModal", false, TVersaoModalCTe400, msgVersaoModalCTe400)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfModalHeaderCommand), chain);
    }

    /// <summary>
    /// The road modal header 16000 has a single RNTRC link on TRNTRCCTe.
    /// </summary>
    private static void RegisterCTeInfCTeNormRodoHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new RegexPatternChain(
                        null,
                        "16000", "<rodo>", "RNTRC", false, TRNTRCCTe, msgTRNTRCCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoHeaderCommand), chain);
    }

    /// <summary>
    /// Record 16200 under &lt;occ&gt;: serie (pair 1 and 3, flagged true) outermost, then nOcc on
    /// TnOccCTe and dEmi on TDataCTe, both flagged false.
    /// </summary>
    private static void RegisterCTeInfCTeNormRodoOccHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null,
                                "16200", "<occ>", "dEmi", false, TDataCTe, msgTDataCTe),
                            "16200", "<occ>", "nOcc", false, TnOccCTe, msgTnOccCTe),
                        "16200", "<occ>", "serie", true, 1, 3, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoOccHeaderCommand), chain);
    }

    /// <summary>
    /// Record 16210 under &lt;emiOcc&gt; uses CnpjChain rather than the CnpjCpfChain used for emit
    /// and toma. Inside it come cInt (pair 1 and 10, flagged true), IE on TIeCTe flagged false (the
    /// emit header flags IE true), UF on TUfCTeEnum, and fone on TFoneCTe flagged true.
    /// </summary>
    private static void RegisterCTeInfCTeNormRodoOccEmiOccCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new CnpjChain(
                        new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                        new EnumChain(
                                            new RegexPatternChain(
                                                null,
                                                "16210", "<emiOcc>", "fone", true, TFoneCTe, msgTFoneCTe),
                                            "16210", "<emiOcc>", "UF", false, TUfCTeEnum),
                                        "16210", "<emiOcc>", "IE", false, TIeCTe, msgTIeCTe),
                            "16210", "<emiOcc>", "cInt", true, 1, 10, TStringCTe, msgTStringCTe),
                    "16210", "<emiOcc>", "CNPJ", false)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoOccEmiOccCommand), chain);
    }

    /// <summary>
    /// Record 17000 opens &lt;aereo&gt;: nMinu and nOCA, both flagged true, and the innermost
    /// dPrevAereo on TDataCTe, flagged false.
    /// </summary>
    private static void RegisterCTeInfCTeNormAereoHeaderCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null,
                                "17000", "<aereo>", "dPrevAereo", false, TDataCTe, msgTDataCTe),
                            "17000", "<aereo>", "nOCA", true, TnOCACTe, msgTnOCACTe),
                        "17000", "<aereo>", "nMinu", true, TnMinuCTe, msgTnMinuCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoHeaderCommand), chain);
    }

    /// <summary>
    /// Record 17100 checks xDime with the pair 5 and 14, flagged true, and registers as
    /// CTeInfCTeNormNatCargaHeaderCommand.
    /// </summary>
    private static void RegisterCTeInfCTeNormAereoNatCargaCommand()
    {
        IVerifyChain chain =
            new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        null,
                        "17100", "<natCarga>", "xDime", true, 5, 14, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormNatCargaHeaderCommand), chain);
    }

    /// <summary>
    /// Each handling code is record 17110, still tagged &lt;natCarga&gt;, with cInfManu limited to
    /// TCInfManuCTeEnum.
    /// </summary>
    private static void RegisterCTeInfCTeNormAereoNatCargaCInfManuCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            null,
                            "17110", "<natCarga>", "cInfManu", false, TCInfManuCTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormNatCargaCInfManuCommand), chain);
    }

    /// <summary>
    /// Record 17200 under &lt;tarifa&gt;: CL limited to TClCTeEnum outermost, cTar with the pair 1
    /// and 4 flagged true, and vTar checked against TDec_1302CTe.
    /// </summary>
    private static void RegisterCTeInfCTeNormAereoTarifaCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    null,
                                    "17200", "<tarifa>", "vTar", false, TDec_1302CTe, msgTDec_1302OpcCTe),
                                "17200", "<tarifa>", "cTar", true, 1, 4, TStringCTe, msgTStringCTe),
                            "17200", "<tarifa>", "CL", false, TClCTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoTarifaCommand), chain);
    }

    /// <summary>
    /// Record 17300 under &lt;peri&gt;: nONU on TnONUCTe outside, and qTotEmb checked as text with
    /// the pair 1 and 20 inside.
    /// </summary>
    private static void RegisterCTeInfCTeNormAereoPeriCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                null,
                                "17300", "<peri>", "qTotEmb", false, 1, 20, TStringCTe, msgTStringCTe),
                            "17300", "<peri>", "nONU", false, TnONUCTe, msgTnONUCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoPeriHeaderCommand), chain);
    }

    /// <summary>
    /// Record 17310 under &lt;infTotAP&gt;: qTotProd on TDec_1104CTe outside, and uniAP limited to
    /// TUniAPCTeEnum inside.
    /// </summary>
    private static void RegisterCTeInfCTeNormAereoPeriInfTotAPCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new EnumChain(
                                null,
                                "17310", "<infTotAP>", "uniAP", false, TUniAPCTeEnum),
                            "17310", "<infTotAP>", "qTotProd", false, TDec_1104CTe, msgTDec_1104CTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoPeriInfTotAPCommand), chain);
    }

    /// <summary>
    /// Record 18000 opens &lt;aquav&gt;: vPrest and vAFRMM on TDec_1302CTe, and the innermost
    /// xNavio with the pair 1 and 60. All are flagged false.
    /// </summary>
    private static void RegisterCTeInfCTeNormAquavHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new CharactersRegexPatternChain(
                                    null,
                                    "18000", "<aquav>", "xNavio", false, 1, 60, TStringCTe, msgTStringCTe),
                                "18000", "<aquav>", "vAFRMM", false, TDec_1302CTe, msgTDec_1302CTe),
                            "18000", "<aquav>", "vPrest", false, TDec_1302CTe, msgTDec_1302CTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavHeaderCommand), chain);
    }

    /// <summary>
    /// The waterway middle part reuses 18000 under JumpRecordChain with 4. It checks nViag on
    /// TnViagCTe (flagged true), direc limited to TDirecCTeEnum, irin with the pair 1 and 10, and
    /// tpNav from EnumTpNav (flagged true).
    /// </summary>
    private static void RegisterCTeInfCTeNormAquavMiddleCommand()
    {
        IVerifyChain chain =
                    new JumpRecordChain(
                        new RegexPatternChain(
                            new EnumChain(
                                new CharactersRegexPatternChain(
                                    new EnumChain(
                                        null,
                                        "18000", "<aquav>", "tpNav", true, EnumTpNav),
                                    "18000", "<aquav>", "irin", false, 1, 10, TStringCTe, msgTStringCTe),
                                "18000", "<aquav>", "direc", false, TDirecCTeEnum),
                            "18000", "<aquav>", "nViag", true, TnViagCTe, msgTnViagCTe),
                        4);

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavMiddleCommand), chain);
    }

    /// <summary>
    /// Each barge is record 18050 with a single xBalsa link, pair 1 and 60.
    /// </summary>
    private static void RegisterCTeInfCTeNormAquavBalsaCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        null,
                        "18050", "<balsa>", "xBalsa", false, 1, 60, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavBalsaCommand), chain);
    }

    /// <summary>
    /// Record 18100 opens a container with one nCont link, pair 1 and 20. The tag string is
    /// &lt;nCont&gt;, the same as the field name.
    /// </summary>
    private static void RegisterCTeInfCTeNormAquavDetContHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new CharactersRegexPatternChain(
                            null,
                            "18100", "<nCont>", "nCont", false, 1, 20, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContHeaderCommand), chain);
    }

    /// <summary>
    /// Container seals are record 18110 with nLacre, pair 1 and 20, the same rule as the det seal
    /// records.
    /// </summary>
    private static void RegisterCTeInfCTeNormAquavDetContLacreCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new CharactersRegexPatternChain(
                            null,
                            "18110", "<nLacre>", "nLacre", false, 1, 20, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContLacreCommand), chain);
    }

    /// <summary>
    /// Record 18123 under &lt;infNF&gt;: serie (pair 1 and 3) and nDoc (pair 1 and 20), both
    /// flagged false, and unidRat on TDec_0302_0303CTe, flagged true.
    /// </summary>
    private static void RegisterCTeInfCTeNormAquavDetContInfDocInfNFCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    null,
                                    "18123", "<infNF>", "unidRat", true, TDec_0302_0303CTe, msgTDec_0302_0303CTe),
                                "18123", "<infNF>", "nDoc", false, 1, 20, TStringCTe, msgTStringCTe),
                            "18123", "<infNF>", "serie", false, 1, 3, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContInfDocInfNFCommand), chain);
    }

    /// <summary>
    /// Record 18126 under &lt;infNFe&gt;: chave on TChDFeRTC outside, and unidRat, with the same
    /// rule as in 18123, inside.
    /// </summary>
    private static void RegisterCTeInfCTeNormAquavDetContInfDocInfNFeCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null,
                                "18126", "<infNFe>", "unidRat", true, TDec_0302_0303CTe, msgTDec_0302_0303CTe),
                            "18126", "<infNFe>", "chave", false, TChDFeRTC, msgTChDFeRTC)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContInfDocInfNFeCommand), chain);
    }

    /// <summary>
    /// Every link in invoice record 19010 is flagged true: nFat (pair 1 and 60), and vOrig, vDesc
    /// and vLiq, all on TDec_1302OpcCTe.
    /// </summary>
    private static void RegisterCTeCobrFatHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        null,
                                        "19010", "<fat>", "vLiq", true, TDec_1302OpcCTe, msgTDec_1302OpcCTe),
                                    "19010", "<fat>", "vDesc", true, TDec_1302OpcCTe, msgTDec_1302OpcCTe),
                                "19010", "<fat>", "vOrig", true, TDec_1302OpcCTe, msgTDec_1302OpcCTe),
                            "19010", "<fat>", "nFat", true, 1, 60, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormCobrFatCommand), chain);
    }

    /// <summary>
    /// Every link in installment record 19020 is flagged true: nDup (pair 1 and 60), dVenc on
    /// TDataCTe, and vDup on TDec_1302OpcCTe.
    /// </summary>
    private static void RegisterCTeCobrDupHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    null,
                                    "19020", "<dup>", "vDup", true, TDec_1302OpcCTe, msgTDec_1302OpcCTe),
                                "19020", "<dup>", "dVenc", true, TDataCTe, msgTDataCTe),
                            "19020", "<dup>", "nDup", true, 1, 60, TStringCTe, msgTStringCTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCTeNormCobrDupCommand), chain);
    }

    /// <summary>
    /// Record 20000 under &lt;infCteSub&gt;: chCte on TChDFeRTC, flagged false, outside, and
    /// indAlteraToma, flagged true, limited to TIndAlteraTomaCTeEnum.
    /// </summary>
    private static void RegisterCTeInfCTeNormInfCteSubHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new EnumChain(
                                null,
                                "20000", "<infCteSub>", "indAlteraToma", true, TIndAlteraTomaCTeEnum),
                            "20000", "<infCteSub>", "chCte", false, TChDFeRTC, msgTChDFeRTC)
                );

        ChainSingleton.Instance.Register(typeof(CTeInfCteSubHeaderCommand), chain);
    }

    /// <summary>
    /// Record 21000 under &lt;imp&gt;: vTotTrib on TDec_1302CTe and infAdFisco on infAdFiscoPattern
    /// with infAdFiscoMsg. Both are flagged true.
    /// </summary>
    private static void RegisterCTeImpInfAdFiscoCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null,
                                "21000", "<imp>", "infAdFisco", true, infAdFiscoPattern, infAdFiscoMsg),
                            "21000", "<imp>", "vTotTrib", true, TDec_1302CTe, msgTDec_1302CTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpInfAdFiscoCommand), chain);
    }

    /// <summary>
    /// Record 21100 for ICMS00: CST limited to TCST00CTeEnum outermost, then vBC and vICMS on
    /// TDec_1302CTe, and pICMS on TDec_0302CTe. All are flagged false.
    /// </summary>
    private static void RegisterCTeImpIcmsCst00Command()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                       null,
                                        "21100", "<ICMS00>", "vICMS", false, TDec_1302CTe, msgTDec_1302CTe),
                                    "21100", "<ICMS00>", "pICMS", false, TDec_0302CTe, msgTDec_0302CTe),
                                "21100", "<ICMS00>", "vBC", false, TDec_1302CTe, msgTDec_1302CTe),
                            "21100", "<ICMS00>", "CST", false, TCST00CTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS00Command), chain);
    }

    /// <summary>
    /// Record 21200 for ICMS20 adds pRedBC (TDec_0302OpcCTe, flagged false) to the ICMS00 fields.
    /// The innermost pair, vICMSDeson through IcmsDesonCTeChain with Length15 and Length2 and
    /// cBenef on cBenefCTePattern, is repeated with only code and tag changed in the ICMS45,
    /// ICMS60, ICMS90 and ICMSOutraUF chains.
    /// </summary>
    private static void RegisterCTeImpIcmsCst20Command()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new IcmsDesonCTeChain(
                                                new RegexPatternChain(
                                                    null,
                                                    "21200", "<ICMS20>", "cBenef", true, cBenefCTePattern, cBenefMsgCTe),
                                                "21200", "<ICMS20>", "vICMSDeson", true, Length15, Length2),
                                            "21200", "<ICMS20>", "vICMS", false, TDec_1302CTe, msgTDec_1302CTe),
                                        "21200", "<ICMS20>", "pICMS", false, TDec_0302CTe, msgTDec_0302CTe),
                                    "21200", "<ICMS20>", "vBC", false, TDec_1302CTe, msgTDec_1302CTe),
                                "21200", "<ICMS20>", "pRedBC", false, TDec_0302OpcCTe, msgTDec_0302OpcCTe),
                            "21200", "<ICMS20>", "CST", false, TCST20CTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS20Command), chain);
    }

    /// <summary>
    /// ICMS45 on record 21300 needs only CST, limited to TCST45CTeEnum, plus the shared vICMSDeson
    /// and cBenef pair, both flagged true.
    /// </summary>
    private static void RegisterCTeImpIcmsCst45Command()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new IcmsDesonCTeChain(
                                new RegexPatternChain(
                                    null,
                                    "21300", "<ICMS45>", "cBenef", true, cBenefCTePattern, cBenefMsgCTe),
                                "21300", "<ICMS45>", "vICMSDeson", true, Length15, Length2),
                            "21300", "<ICMS45>", "CST", false, TCST45CTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS45Command), chain);
    }

    /// <summary>
    /// Record 21400 for ICMS60: CST limited to TCST60CTeEnum, then vBCSTRet, vICMSSTRet and
    /// pICMSSTRet (flagged false), vCred (flagged true), and the vICMSDeson and cBenef pair.
    /// </summary>
    private static void RegisterCTeImpIcmsCst60Command()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new IcmsDesonCTeChain(
                                                new RegexPatternChain(
                                                    null,
                                                    "21400", "<ICMS60>", "cBenef", true, cBenefCTePattern, cBenefMsgCTe),
                                                "21400", "<ICMS60>", "vICMSDeson", true, Length15, Length2),
                                            "21400", "<ICMS60>", "vCred", true, TDec_1302CTe, msgTDec_1302CTe),
                                        "21400", "<ICMS60>", "pICMSSTRet", false, TDec_0302CTe, msgTDec_0302CTe),
                                    "21400", "<ICMS60>", "vICMSSTRet", false, TDec_1302CTe, msgTDec_1302CTe),
                                "21400", "<ICMS60>", "vBCSTRet", false, TDec_1302CTe, msgTDec_1302CTe),
                            "21400", "<ICMS60>", "CST", false, TCST60CTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS60Command), chain);
    }

    /// <summary>
    /// Record 21500 for ICMS90 has the same fields as ICMS20 plus vCred. Here pRedBC is flagged
    /// true, where the ICMS20 chain flags it false.
    /// </summary>
    private static void RegisterCTeImpIcmsCst90Command()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new IcmsDesonCTeChain(
                                                    new RegexPatternChain(
                                                        null,
                                                        "21500", "<ICMS90>", "cBenef", true, cBenefCTePattern, cBenefMsgCTe),
                                                    "21500", "<ICMS90>", "vICMSDeson", true, Length15, Length2),
                                                "21500", "<ICMS90>", "vCred", true, TDec_1302CTe, msgTDec_1302CTe),
                                            "21500", "<ICMS90>", "vICMS", false, TDec_1302CTe, msgTDec_1302CTe),
                                        "21500", "<ICMS90>", "pICMS", false, TDec_0302CTe, msgTDec_0302CTe),
                                    "21500", "<ICMS90>", "vBC", false, TDec_1302CTe, msgTDec_1302CTe),
                                "21500", "<ICMS90>", "pRedBC", true, TDec_0302OpcCTe, msgTDec_0302OpcCTe),
                            "21500", "<ICMS90>", "CST", false, TCST90CTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS90Command), chain);
    }

    /// <summary>
    /// Record 21600 for ICMSOutraUF checks CST against TCST90CTeEnum, the same set ICMS90 uses. The
    /// base, rate, value and reduction fields carry the OutraUF suffix, followed by the shared
    /// vICMSDeson and cBenef pair.
    /// </summary>
    private static void RegisterCTeImpIcmsOutraUfCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new IcmsDesonCTeChain(
                                                new RegexPatternChain(
                                                    null,
                                                    "21600", "<ICMSOutraUF>", "cBenef", true, cBenefCTePattern, cBenefMsgCTe),
                                                "21600", "<ICMSOutraUF>", "vICMSDeson", true, Length15, Length2),
                                            "21600", "<ICMSOutraUF>", "vICMSOutraUF", false, TDec_1302CTe, msgTDec_1302CTe),
                                        "21600", "<ICMSOutraUF>", "pICMSOutraUF", false, TDec_0302CTe, msgTDec_0302CTe),
                                    "21600", "<ICMSOutraUF>", "vBCOutraUF", false, TDec_1302CTe, msgTDec_1302CTe),
                                "21600", "<ICMSOutraUF>", "pRedBCOutraUF", true, TDec_0302OpcCTe, msgTDec_0302OpcCTe),
                            "21600", "<ICMSOutraUF>", "CST", false, TCST90CTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMSOutraUfCommand), chain);
    }

    /// <summary>
    /// Record 21700 for ICMSSN also limits CST to TCST90CTeEnum, and limits indSN to TIndSNCTeEnum.
    /// </summary>
    private static void RegisterCTeImpICMSSNCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new EnumChain(
                            new EnumChain(
                                null,
                                "21700", "<ICMSSN>", "indSN", false, TIndSNCTeEnum),
                            "21700", "<ICMSSN>", "CST", false, TCST90CTeEnum)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMSSNCommand), chain);
    }

    /// <summary>
    /// Record 21800 for ICMSUFFim is seven RegexPatternChain links, from the outside in: vBCUFFim,
    /// pFCPUFFim, pICMSUFFim, pICMSInter, vFCPUFFim, vICMSUFFim, vICMSUFIni. Every p field uses
    /// TDec_0302CTe and every v field uses TDec_1302CTe.
    /// </summary>
    private static void RegisterCTeImpICMSUFFimCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new RegexPatternChain(
                                                    null,
                                                    "21800", "<ICMSUFFim>", "vICMSUFIni", false, TDec_1302CTe, msgTDec_1302CTe),
                                                "21800", "<ICMSUFFim>", "vICMSUFFim", false, TDec_1302CTe, msgTDec_1302CTe),
                                            "21800", "<ICMSUFFim>", "vFCPUFFim", false, TDec_1302CTe, msgTDec_1302CTe),
                                        "21800", "<ICMSUFFim>", "pICMSInter", false, TDec_0302CTe, msgTDec_0302CTe),
                                    "21800", "<ICMSUFFim>", "pICMSUFFim", false, TDec_0302CTe, msgTDec_0302CTe),
                                "21800", "<ICMSUFFim>", "pFCPUFFim", false, TDec_0302CTe, msgTDec_0302CTe),
                            "21800", "<ICMSUFFim>", "vBCUFFim", false, TDec_1302CTe, msgTDec_1302CTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpICMSUFFimCommand), chain);
    }

    /// <summary>
    /// Record 21900 opens &lt;IBSCBS&gt;: CST through NumericIntegerWithZeroChain with Length3 and
    /// Length3, cClassTrib with Length6 and Length6, and indDoacao, flagged true, limited to
    /// TindDoacaoEnum.
    /// </summary>
    public static void RegisterCTeImpIBSCBSCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericIntegerWithZeroChain(
                            new NumericIntegerWithZeroChain(
                                new EnumChain(
                                    null,
                                    "21900", "<IBSCBS>", "indDoacao", true, TindDoacaoEnum),
                                "21900", "<IBSCBS>", "cClassTrib", false, Length6, Length6),
                            "21900", "<IBSCBS>", "CST", false, Length3, Length3)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIBSCBSCommand), chain);
    }

    /// <summary>
    /// Record 21910 under &lt;gIBSCBS&gt; holds only vBC, checked against TDec_1302CTe, unlike the
    /// sibling IBS/CBS records, which use NumericDecimalPlacesChain.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new RegexPatternChain(
                                null,
                                "21910", "<gIBSCBS>", "vBC", false, TDec_1302CTe, msgTDec_1302CTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSCommand), chain);
    }

    /// <summary>
    /// The state share header 21920 holds pIBSUF through the longer NumericDecimalPlacesChain form
    /// (Length7, Length4, true, Length3, Length2). Every rate-style p field in the IBS/CBS groups
    /// uses that same form.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSUFHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21920", "<gIBSUF>", "pIBSUF", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFHeaderCommand), chain);
    }

    /// <summary>
    /// The state share footer reuses 21920 under JumpRecordChain with 2 and checks vIBSUF through
    /// the short form, Length15 and Length2, which every value-style v field in these groups uses.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSUFFooterCommand()
    {
        IVerifyChain chain =
                    new JumpRecordChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21920", "<gIBSUF>", "vIBSUF", false, Length15, Length2),
                                2)
                ;

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFFooterCommand), chain);
    }

    /// <summary>
    /// Record 21922 under &lt;gDif&gt;: pDif in the long form outside, and vDif in the short form
    /// inside.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSUFgDifCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21922", "<gDif>", "vDif", false, Length15, Length2),
                            "21922", "<gDif>", "pDif", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFgDifCommand), chain);
    }

    /// <summary>
    /// Record 21926 under &lt;gDevTrib&gt;: vDevTrib, flagged false, outside, and pDevTrib, flagged
    /// true, inside.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSUFgDevTribCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21926", "<gDevTrib>", "pDevTrib", true, Length7, Length4, true, Length3, Length2),
                            "21926", "<gDevTrib>", "vDevTrib", false, Length15, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFgDevTribCommand), chain);
    }

    /// <summary>
    /// Record 21928 under &lt;gRed&gt; checks two rates in the long form: pRedAliq outside and
    /// pAliqEfet inside.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSUFgRedCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21928", "<gRed>", "pAliqEfet", false, Length7, Length4, true, Length3, Length2),
                            "21928", "<gRed>", "pRedAliq", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFgRedCommand), chain);
    }

    /// <summary>
    /// The municipal share repeats the state share with record codes ten higher. 21920, 21922,
    /// 21926 and 21928 become 21930, 21932, 21936 and 21938, and the CBS group below uses 21940,
    /// 21942, 21946 and 21948. This header holds pIBSMun in the long form.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSMunHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21930", "<gIBSMun>", "pIBSMun", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMunHeaderCommand), chain);
    }

    /// <summary>
    /// The municipal footer reuses 21930 under JumpRecordChain with 2 and checks vIBSMun in the
    /// short form.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSMunFooterCommand()
    {
        IVerifyChain chain =
                    new JumpRecordChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21930", "<gIBSMun>", "vIBSMun", false, Length15, Length2),
                            2)
                ;

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMunFooterCommand), chain);
    }

    /// <summary>
    /// Municipal deferral record 21932, with the same rules as the state 21922 chain.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSMungDifCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21932", "<gDif>", "vDif", false, Length15, Length2),
                            "21932", "<gDif>", "pDif", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMungDifCommand), chain);
    }

    /// <summary>
    /// Municipal return record 21936, with the same rules and flags as the state 21926 chain.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSMungDevTribCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21936", "<gDevTrib>", "pDevTrib", true, Length7, Length4, true, Length3, Length2),
                            "21936", "<gDevTrib>", "vDevTrib", false, Length15, Length2));

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMungDevTribCommand), chain);
    }

    /// <summary>
    /// Municipal reduction record 21938, with the same two long-form rates as 21928.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgIBSMungRedCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21938", "<gRed>", "pAliqEfet", false, Length7, Length4, true, Length3, Length2),
                                "21938", "<gRed>", "pRedAliq", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMungRedCommand), chain);
    }

    /// <summary>
    /// Record 21939, tagged &lt;gIBSCBS&gt;, holds only vIBS in the short form, between the
    /// municipal group and the CBS group.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSvIBSCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new NumericDecimalPlacesChain(
                                    null,
                                    "21939", "<gIBSCBS>", "vIBS", false, Length15, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSvIBSCommand), chain);
    }

    /// <summary>
    /// The CBS header 21940 holds pCBS in the long form.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgCBSHeaderCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new NumericDecimalPlacesChain(
                                    null,
                                    "21940", "<gCBS>", "pCBS", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSHeaderCommand), chain);
    }

    /// <summary>
    /// The CBS footer reuses 21940 under JumpRecordChain with 2 and checks vCBS in the short form.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgCBSFooterCommand()
    {
        IVerifyChain chain =
                    new JumpRecordChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21940", "<gCBS>", "vCBS", false, Length15, Length2),
                            2)
                ;

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSFooterCommand), chain);
    }

    /// <summary>
    /// CBS deferral record 21942, with the same rules as 21922 and 21932.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgCBSgDifCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21942", "<gDif>", "vDif", false, Length15, Length2),
                            "21942", "<gDif>", "pDif", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgDifCommand), chain);
    }

    /// <summary>
    /// CBS return record 21946, with the same rules as 21926 and 21936.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgCBSgDevTribCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                null,
                                "21946", "<gDevTrib>", "pDevTrib", true, Length7, Length4, true, Length3, Length2),
                            "21946", "<gDevTrib>", "vDevTrib", false, Length15, Length2));

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgDevTribCommand), chain);
    }

    /// <summary>
    /// CBS reduction record 21948, with the same rules as 21928 and 21938.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgCBSgRedCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21948", "<gRed>", "pAliqEfet", false, Length7, Length4, true, Length3, Length2),
                                "21948", "<gRed>", "pRedAliq", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgRedCommand), chain);
    }

    /// <summary>
    /// Record 21949 under &lt;gALCZFMCBS&gt;: pAliqEfetRegCBS in the long form outside, and
    /// vTribRegCBS in the short form inside.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgCBSgALCZFMCBSCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21949", "<gALCZFMCBS>", "vTribRegCBS", false, Length15, Length2),
                                "21949", "<gALCZFMCBS>", "pAliqEfetRegCBS", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgALCZFMCBSCommand), chain);
    }

    /// <summary>
    /// Record 21950 under &lt;gTribRegular&gt; has eight links. CSTReg and cClassTribReg use the
    /// same NumericIntegerWithZeroChain bounds as CST and cClassTrib in 21900 (Length3 and
    /// Length6). They are followed by rate and value pairs for IBSUF, IBSMun and CBS, in that order
    /// from the outside in.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgTribRegularCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new NumericIntegerWithZeroChain(
                                new NumericIntegerWithZeroChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new NumericDecimalPlacesChain(
                                                new NumericDecimalPlacesChain(
                                                    new NumericDecimalPlacesChain(
                                                        new NumericDecimalPlacesChain(
                                                            null,
                                                            "21950", "<gTribRegular>", "vTribRegCBS", false, Length15, Length2),
                                                        "21950", "<gTribRegular>", "pAliqEfetRegCBS", false, Length7, Length4, true, Length3, Length2),
                                                    "21950", "<gTribRegular>", "vTribRegIBSMun", false, Length15, Length2),
                                                "21950", "<gTribRegular>", "pAliqEfetRegIBSMun", false, Length7, Length4, true, Length3, Length2),
                                            "21950", "<gTribRegular>", "vTribRegIBSUF", false, Length15, Length2),
                                        "21950", "<gTribRegular>", "pAliqEfetRegIBSUF", false, Length7, Length4, true, Length3, Length2),
                                    "21950", "<gTribRegular>", "cClassTribReg", false, Length6, Length6),
                                "21950", "<gTribRegular>", "CSTReg", false, Length3, Length3));

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgTribRegularCommand), chain);
    }

    /// <summary>
    /// Record 21985 under &lt;gTribCompraGov&gt; has six links, three long-form rate and short-form
    /// value pairs for IBSUF, IBSMun and CBS from the outside in. All are flagged false.
    /// </summary>
    public static void RegisterCTeImpGIBSCBSgTribCompraGovCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new NumericDecimalPlacesChain(
                                                null,
                                                "21985", "<gTribCompraGov>", "vTribCBS", false, Length15, Length2),
                                            "21985", "<gTribCompraGov>", "pAliqCBS", false, Length7, Length4, true, Length3, Length2),
                                        "21985", "<gTribCompraGov>", "vTribIBSMun", false, Length15, Length2),
                                    "21985", "<gTribCompraGov>", "pAliqIBSMun", false, Length7, Length4, true, Length3, Length2),
                                "21985", "<gTribCompraGov>", "vTribIBSUF", false, Length15, Length2),
                            "21985", "<gTribCompraGov>", "pAliqIBSUF", false, Length7, Length4, true, Length3, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgTribCompraGovCommand), chain);
    }

    public static void RegisterCTeImpGIBSCBSgEstornoCredCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    null,
                                    "21990", "<gEstornoCred>", "vCBSEstCred", false, Length15, Length2),
                                "21990", "<gEstornoCred>", "vIBSEstCred", false, Length15, Length2)
                );

        ChainSingleton.Instance.Register(typeof(CTeImpIBSCBSgEstornoCredCommand), chain);
    }

    /// <summary>
    /// Record 21995 under &lt;pgto&gt;: nPag on TnPag outermost, idTransacao with the pair 2 and
    /// 35, tpMeioPgto on TMeioPgto, CNPJReceb through CnpjChain, and CNPJBasePSP on TCnpjBaseRTC
    /// innermost.
    /// </summary>
    public static void RegisterCTePgtoVincPgtoCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    new CnpjChain(
                                        new RegexPatternChain(
                                                null,
                                                "21995", "<pgto>", "CNPJBasePSP", false, TCnpjBaseRTC, msgTCnpjBaseRTC),
                                        "21995", "<pgto>", "CNPJReceb", false),
                                    "21995", "<pgto>", "tpMeioPgto", false, TMeioPgto, msgTMeioPgto),
                                "21995", "<pgto>", "idTransacao", false, 2, 35, TStringCTe, msgTStringCTe),
                            "21995", "<pgto>", "nPag", false, TnPag, msgTnPag)
                );

        ChainSingleton.Instance.Register(typeof(CTePgtoVincPgtoCommand), chain);
    }

    /// <summary>
    /// Record 22000 under &lt;total&gt; mixes two link kinds: vTPrest and vTRec use
    /// RegexPatternChain with TDec_1302CTe, and vTotDFe, flagged true, uses
    /// NumericDecimalPlacesChain with Length15 and Length2. The chain registers as
    /// CTeVPrestHeaderCommand.
    /// </summary>
    private static void RegisterCTeTotalHeaderCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new NumericDecimalPlacesChain(
                                        null,
                                        "22000", "<total>", "vTotDFe", true, Length15, Length2),
                                    "22000", "<total>", "vTRec", false, TDec_1302CTe, msgTDec_1302CTe),
                                "22000", "<total>", "vTPrest", false, TDec_1302CTe, msgTDec_1302CTe)
                );

        ChainSingleton.Instance.Register(typeof(CTeVPrestHeaderCommand), chain);
    }

    /// <summary>
    /// Record 23000 has a single CnpjCpfChain link on the CNPJ/CPF field.
    /// </summary>
    private static void RegisterCTeInfCTeAutXmlCommand()
    {
        IVerifyChain chain =
                            new RecordNumberChain(
                                new CnpjCpfChain(
                                    null,
                                    "23000", "infCTe", "CNPJ/CPF", false));

        ChainSingleton.Instance.Register(typeof(CTeInfCTeAutXmlCommand), chain);
    }

    /// <summary>
    /// Record 24000 under &lt;InfRespTec&gt;, from the outside in: CNPJ through CnpjChain, xContato
    /// through CharactersChain (Length2 and Length60), email through CharactersRegexPatternChain,
    /// fone on TFoneCTe, idCSRT through CSRTChain, and hashCSRT through HashCSRTChain. Only the
    /// idCSRT and hashCSRT links are flagged true.
    /// </summary>
    private static void RegisterCTeInfRespTecCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                                new CnpjChain(
                                    new CharactersChain(
                                        new CharactersRegexPatternChain(
                                            new RegexPatternChain(
                                                new CSRTChain(
                                                   new HashCSRTChain(
                                                        null,
                                                        "24000", "<InfRespTec>", "hashCSRT", true, Length1, Length100),
                                                "24000", "<InfRespTec>", "idCSRT", true, Length3, Length3, false),
                                            "24000", "<InfRespTec>", "fone", false, TFoneCTe, msgTFoneCTe),
                                        "24000", "<InfRespTec>", "email", false, Length1, Length60, TStringCTe, msgTStringCTe),
                                        "24000", "<InfRespTec>", "xContato", false, Length2, Length60),
                                    "24000", "<InfRespTec>", "CNPJ", false));

        ChainSingleton.Instance.Register(typeof(CTeInfRespTecCommand), chain);
    }

    /// <summary>
    /// Record 50100 checks the one field B2B twice. The outer CharactersChain is flagged true with
    /// Length1 and Length20, and the inner ObsChain is flagged false with Length1 and Length5000.
    /// Keep both links when changing the B2B rules.
    /// </summary>
    private static void RegisterCTeDadosAdicB2BCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                new CharactersChain(
                                    new ObsChain(
                                        null,
                                        "50100", "<dadosAdic>", "B2B", false, Length1, Length5000),
                                        "50100", "<dadosAdic>", "B2B", true, Length1, Length20));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), chain);
    }

    /// <summary>
    /// Record 50110 limits B2BFileType to EnumB2BFileType.
    /// </summary>
    private static void RegisterCTeDadosAdicB2BFileTypeCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                            new EnumChain(
                                    null,
                                    "50110", "<dadosAdic>", "B2BFileType", false, EnumB2BFileType));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BFileTypeCommand), chain);
    }

    /// <summary>
    /// Record 50150 passes B2BDirectory to PathChain, which takes no bounds or pattern arguments
    /// here.
    /// </summary>
    private static void RegisterCTeDadosAdicB2BDirectoryCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                    new PathChain(
                                        null,
                                        "50150", "<dadosAdic>", "B2BDirectory", false));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), chain);
    }

    /// <summary>
    /// Record 50160 applies the same PathChain rule to B2BPDFDirectory.
    /// </summary>
    private static void RegisterCTeDadosAdicB2BPDFDirectoryCommand()
    {
        IVerifyChain chain =
                            new RecordNumberChain(
                                        new PathChain(
                                            null,
                                            "50160", "<dadosAdic>", "B2BPDFDirectory", false));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BPDFDirectoryCommand), chain);
    }

    /// <summary>
    /// Record 50200 checks obsDadosAdic with two links: an outer TagChain with Length1 and
    /// Length60, and an inner TagValueChain with Length1 and Length5000 and a trailing false.
    /// </summary>
    private static void RegisterCTeDadosAdicObsDadosAdicCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                    new TagChain(
                                        new TagValueChain(
                                        null,
                                        "50200", "<dadosAdic>", "obsDadosAdic", false, Length1, Length5000,
                                            false), "50200", "<dadosAdic>", "obsDadosAdic", false, Length1, Length60));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicObsDadosAdicCommand), chain);
    }

    /// <summary>
    /// Record 20210 under &lt;dadosAdicCodigoBarra&gt; checks campo, codigo and tipo with
    /// TagValueChain bounded by Length1 and Length5000. It uses the constructor without a trailing
    /// flag, while the document barcode chain 61150 passes false to each link.
    /// </summary>
    private static void RegisterCTeDadosAdicCodigoBarraCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                            new TagValueChain(
                                new TagValueChain(
                                    new TagValueChain(
                                        null,
                                        "20210", "<dadosAdicCodigoBarra>", "tipo", false, Length1, Length5000),
                                    "20210", "<dadosAdicCodigoBarra>", "codigo", false, Length1, Length5000),
                                "20210", "<dadosAdicCodigoBarra>", "campo", false, Length1, Length5000));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicCodigoBarraCommand), chain);
    }

    /// <summary>
    /// Record 50240 checks ErpControl through CharactersChain, flagged true, with Length1 and
    /// Length50.
    /// </summary>
    private static void RegisterCTeDadosAdicErpControlCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                    new CharactersChain(
                                        null,
                                        "50240", "<dadosAdic>", "ErpControl", true, Length1, Length50));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicErpControlCommand), chain);
    }

    /// <summary>
    /// Record 50250 checks PrinterKey, flagged false, with Length1 and Length256.
    /// </summary>
    private static void RegisterCTeDadosAdicPrinterKeyCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                    new CharactersChain(
                                        null,
                                        "50250", "<dadosAdic>", "PrinterKey", false, Length1, Length256));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicPrinterKeyCommand), chain);
    }

    /// <summary>
    /// Record 50260 applies the same CharactersChain bounds as PrinterKey to ContingencyPrinterKey.
    /// </summary>
    private static void RegisterCTeDadosAdicContingencyPrinterKeyCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                    new CharactersChain(
                                        null,
                                        "50260", "<dadosAdic>", "ContingencyPrinterKey", false, Length1, Length256));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicContingencyPrinterKeyCommand), chain);
    }

    /// <summary>
    /// Record 50280 checks ePrintServerAddress through CharactersChain with Length1 and Length255.
    /// </summary>
    private static void RegisterCTeDadosAdicEPrintServerAddressCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                            new CharactersChain(
                                        null,
                                        "50280", "<dadosAdic>", "ePrintServerAddress", false, Length1, Length255));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicEPrintServerAddressCommand), chain);
    }

    /// <summary>
    /// Record 50290 checks BaseForm with the same Length1 and Length255 bounds.
    /// </summary>
    private static void RegisterCTeDadosAdicBaseFormCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                    new CharactersChain(
                                        null,
                                        "50290", "<dadosAdic>", "BaseForm", false, Length1, Length255));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicBaseFormCommand), chain);
    }

    /// <summary>
    /// Record 50295 under &lt;RespTecContingencias&gt;: chave on TChDFeRTC, hashCSRT flagged false
    /// here (24000 flags it true), and tpEmis limited to the general TtpEmisCTeEnum rather than the
    /// TtpEmisCTeSimpEnum used in &lt;ide&gt;. It registers as
    /// CTeDadosAdicResponsavelTecnicoCommand.
    /// </summary>
    private static void RegisterCTeResponsavelTecnicoCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                            new RegexPatternChain(
                                   new HashCSRTChain(
                                        new EnumChain(
                                                null,
                                                "50295", "<RespTecContingencias>", "tpEmis", false, TtpEmisCTeEnum),
                                        "50295", "<RespTecContingencias>", "hashCSRT", false, Length1, Length100),
                                    "50295", "<RespTecContingencias>", "chave", false, TChDFeRTC, msgTChDFeRTC));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicResponsavelTecnicoCommand), chain);
    }

    /// <summary>
    /// Record 61100 under &lt;documento&gt; has one TagValueChain link on formulario with Length1
    /// and Length5000 and a trailing false.
    /// </summary>
    private static void RegisterCTeDocumentoFormularioCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                        new TagValueChain(
                                    null,
                                    "61100", "<documento>", "formulario", false, Length1, Length5000,
                                        false));

        ChainSingleton.Instance.Register(typeof(CTeDocumentoFormularioCommand), chain);
    }

    /// <summary>
    /// Record 61150 under &lt;codigoBarra&gt; checks campo, codigo and tipo, each through
    /// TagValueChain with Length1, Length5000 and a trailing false.
    /// </summary>
    private static void RegisterCTeDocumentoCodigoBarraCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                            new TagValueChain(
                                new TagValueChain(
                                    new TagValueChain(
                                        null,
                                        "61150", "<codigoBarra>", "tipo", false, Length1, Length5000, false),
                                    "61150", "<codigoBarra>", "codigo", false, Length1, Length5000, false),
                                "61150", "<codigoBarra>", "campo", false, Length1, Length5000, false));

        ChainSingleton.Instance.Register(typeof(CTeDocumentoCodigoBarraCommand), chain);
    }

    /// <summary>
    /// The valor link passes a trailing true, where the formulario link in 61100 passes false, and
    /// the outer TagChain bounds the tag field with Length1 and Length60. The chain registers as
    /// CTeDocumentoCamposCommand.
    /// </summary>
    private static void RegisterCTeDocumentoDadosCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                                    new TagChain(
                                        new TagValueChain(
                                        null,
                                        "61200", "<documento>", "valor", false, Length1, Length5000,
                                            true), "60200", "<documento>", "tag", false, Length1, Length60));

        ChainSingleton.Instance.Register(typeof(CTeDocumentoCamposCommand), chain);
    }

    /// <summary>
    /// The cancellation header limits both fields to enums: versao to EnumVersionCancCte400 and
    /// tpOperacao to EnumTpOperationCan. The send header checks versao with a regex pattern
    /// instead.
    /// </summary>
    private static void RegisterCTeCancHeaderCommand()
    {
        IVerifyChain chain =
                new RecordNumberChain(
                        new EnumChain(
                            new EnumChain(
                                    null,
                                    "00000", "<cancCTe>", "tpOperacao", false, EnumTpOperationCan),
                            "00000", "<cancCTe>", "versao", false, EnumVersionCancCte400));

        ChainSingleton.Instance.Register(typeof(CTeCancHeaderCommand), chain);
    }

    /// <summary>
    /// Record 00010 under &lt;infCanc&gt; places CteKeyChain on id as the outermost field link,
    /// while the send header has it innermost. Inside it come tpAmb, xServ (EnumXServCanc), chCTe,
    /// nProt on TProtCTe, and xJust with the pair 15 and 255.
    /// </summary>
    private static void RegisterCTeCancInfCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new CteKeyChain(
                                new EnumChain(
                                    new EnumChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new CharactersRegexPatternChain(
                                                    null,
                                                    "00010", "<infCanc>", "xJust", false, 15, 255, TStringCTe, msgTStringCTe),
                                                "00010", "<infCanc>", "nProt", false, TProtCTe, msgTProtCTe),
                                            "00010", "<infCanc>", "chCTe", false, TChDFeRTC, msgTChDFeRTC),
                                        "00010", "<infCanc>", "xServ", false, EnumXServCanc),
                                    "00010", "<infCanc>", "tpAmb", false, TAmbCTeEnum),
                                "00010", "<infCanc>", "id", false));

        ChainSingleton.Instance.Register(typeof(CTeCancInfCommand), chain);
    }

    /// <summary>
    /// Builds the same two-link B2B chain as the send builder and registers it under the same
    /// CTeDadosAdicB2BCommand type.
    /// </summary>
    private static void RegisterCTeCancDadosAdicB2BCommand()
    {
        IVerifyChain chain =
                            new RecordNumberChain(
                                    new CharactersChain(
                                        new ObsChain(
                                            null,
                                            "50100", "<dadosAdic>", "B2B", false, Length1, Length5000),
                                            "50100", "<dadosAdic>", "B2B", true, Length1, Length20));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), chain);
    }

    /// <summary>
    /// Builds the same PathChain on B2BDirectory as the send builder and registers it under the
    /// same CTeDadosAdicB2BDirectoryCommand type.
    /// </summary>
    private static void RegisterCTeCancDadosAdicB2BDirectoryCommand()
    {
        IVerifyChain chain =
                            new RecordNumberChain(
                                        new PathChain(
                                            null,
                                            "50150", "<dadosAdic>", "B2BDirectory", false));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), chain);
    }

    /// <summary>
    /// Checks tempoLimite with a single RegexPatternChain on TempoLimiteCancPattern, with
    /// TempoLimiteCancMsg as its message.
    /// </summary>
    private static void RegisterCTeCancTempoLimiteCommand()
    {
        IVerifyChain chain =
                        new RecordNumberChain(
                                    new RegexPatternChain(
                                        null,
                                        "110000", "<tempoLimite>", "tempoLimite", false, TempoLimiteCancPattern, TempoLimiteCancMsg));

        ChainSingleton.Instance.Register(typeof(CTeCancTempoLimiteCommand), chain);
    }

    /// <summary>
    /// The cancel/inutilization record checks tpOperacao against EnumTpOperationCanInu outermost,
    /// then chCTe on TChDFeRTC, then both reason texts with the pair 15 and 255. xMotivoCanc is
    /// flagged false and xMotivoInut is flagged true.
    /// </summary>
    private static void RegisterCTeCanInuCommand()
    {
        IVerifyChain chain =
                    new RecordNumberChain(
                            new EnumChain(
                                new RegexPatternChain(
                                    new CharactersRegexPatternChain(
                                        new CharactersRegexPatternChain(
                                            null,
                                            "00000", "<cteCancInut>", "xMotivoInut", true, 15, 255, TStringCTe, msgTStringCTe),
                                        "00000", "<cteCancInut>", "xMotivoCanc", false, 15, 255, TStringCTe, msgTStringCTe),
                                    "00000", "<cteCancInut>", "chCTe", false, TChDFeRTC, msgTChDFeRTC),
                                "00000", "<nfeCacteCancInutncInut>", "tpOperacao", false, EnumTpOperationCanInu)
                );

        ChainSingleton.Instance.Register(typeof(CTeCanInuCommand), chain);
    }

    /// <summary>
    /// This B2B variant uses two CharactersRegexPatternChain links on TStringCTe instead of
    /// CharactersChain and ObsChain, with the same integer pairs and flags. It is the last of the
    /// three B2B builders RegisterAll calls for CTeDadosAdicB2BCommand.
    /// </summary>
    private static void RegisterCTeCanInuDadosAdicB2BCommand()
    {
        IVerifyChain chain =
                                new RecordNumberChain(
                                        new CharactersRegexPatternChain(
                                            new CharactersRegexPatternChain(
                                                null,
                                                "50100", "<dadosAdic>", "B2B", false, 1, 5000, TStringCTe, msgTStringCTe),
                                                "50100", "<dadosAdic>", "B2B", true, 1, 20, TStringCTe, msgTStringCTe));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), chain);
    }

    /// <summary>
    /// Builds the same PathChain on B2BDirectory a third time, for the same
    /// CTeDadosAdicB2BDirectoryCommand type.
    /// </summary>
    private static void RegisterCTeCanInuDadosAdicB2BDirectoryCommand()
    {
        IVerifyChain chain =
                                new RecordNumberChain(
                                            new PathChain(
                                                null,
                                                "50150", "<dadosAdic>", "B2BDirectory", false));

        ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), chain);
    }

    /// <summary>
    /// Builds the same tempoLimite chain as the cancellation builder and registers it under the
    /// same CTeCancTempoLimiteCommand type.
    /// </summary>
    private static void RegisterCTeCanInuTempoLimiteCommand()
    {
        IVerifyChain chain =
                                new RecordNumberChain(
                                            new RegexPatternChain(
                                                null,
                                                "110000", "<tempoLimite>", "tempoLimite", false, TempoLimiteCancPattern, TempoLimiteCancMsg));

        ChainSingleton.Instance.Register(typeof(CTeCancTempoLimiteCommand), chain);
    }


}
