/*
 * Builds the field-validation chains for each record of the CTe 4.00 text layout that this class
 * knows, and registers each chain in ChainSingleton.Instance under the command type that handles
 * that record. RegisterAll is the single entry point. It calls the per-record methods in a fixed
 * order. Each method composes IVerifyChain links by passing the inner link as the first
 * constructor argument, with null ending the chain, and wraps the result in RecordNumberChain or
 * JumpRecordChain. Each link receives a record id, a tag, a field name, a flag and the pattern,
 * enum or length arguments that check that field. A few helpers compute record ids from a base id,
 * so one set of builders serves NF, NFe and other documents; after registration the chains live in
 * the singleton.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.CTe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Inut;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    /// <summary>
    /// Holds no fields of its own, so everything it produces ends up in ChainSingleton.Instance.
    /// Calling RegisterAll a second time builds new chain objects and registers them again for the
    /// same command types, and the outcome depends on how Register treats a type it already holds.
    /// Adding a record means writing a Register method here and adding its call to RegisterAll; a
    /// method that is never called from RegisterAll registers nothing unless some other code calls
    /// it, which only the public methods allow.
    /// </summary>
    public static class CTe400ChainSingleton
    {
        /// <summary>
        /// Calls the send-layout records first: header, lote, infCte, ide, compl, the parties,
        /// values, ICMS and IBS/CBS taxes, payment, the infCTeNorm groups, the modal groups, the
        /// documents and unit records, then the supplementary, technician and extra-data records.
        /// The cancellation, inutilization and combined cancel/inut records come after those.
        /// CTeDadosAdicB2BCommand and CTeDadosAdicB2BDirectoryCommand are each registered by three
        /// methods, and CTeCancTempoLimiteCommand by two. Which chain stays in force for those
        /// types therefore depends on this call order together with Register's handling of a
        /// repeated type.
        /// </summary>
        public static void RegisterAll()
        {
            // Registers the send header on record 00000 under <enviCTe>.
            // RegisterCTeCancHeaderCommand, RegisterCTeInutHeaderCommand and
            // RegisterCTeCanInuCommand further down also use record 00000, under their own tags
            // and command types.
            RegisterHeaderCommand();
            // Registers record 00001, the idLote record, immediately after the header it follows.
            RegisterLoteCommand();
            // Registers record 11000 (infCte). The ide record 11100 and its sub-records, 11110
            // through 11220, come next.
            RegisterCTeHeaderCommand();
            RegisterCTeIdeHeaderCommand();
            // toma3 (11110) and toma4 (11120 and 11121) each check a toma field, but against
            // different enums: TToma3CTeEnum and TToma4CTeEnum.
            RegisterCTeIdeToma3Command();
            RegisterCTeIdeToma4HeaderCommand();
            // Registers the toma4 address between the toma4 header and footer. The header and
            // footer share record 11120, and the address uses 11121.
            RegisterCTeIdeToma4EnderTomaCommand();
            RegisterCTeIdeToma4FooterCommand();
            // Registers the contingency record 11200, then the gCompraGov pair 11210/11211, then
            // the gPagAntecipado record 11220.
            RegisterCTeIdeContingencyCommand();
            RegisterCTeIdeCompraGovHeaderCommand();
            RegisterCTeIdeCompraGovRefDFeAntCommand();
            RegisterCTeIdePagAntecipadoCommand();
            // compl uses record 11300 for both a header and a body chain. Around them sit the
            // fluxo records (11310 and 11311), the delivery records (11321 to 11329) and the
            // ObsCont and ObsFisco records (11340 and 11350).
            RegisterCTeComplHeaderCommand();
            RegisterCTeComplBodyCommand();
            RegisterCTeComplFluxoHeaderCommand();
            RegisterCTeComplFluxoFooterCommand();
            RegisterCTeComplFluxoPassCommand();
            // Six delivery registrations follow. Three are date variants (11321, 11322, 11323) and
            // three are time variants (11327, 11328, 11329).
            RegisterCTeComplEntregaSemDataCommand();
            RegisterCTeComplEntregaComDataCommand();
            RegisterCTeComplEntregaNoPeriodoCommand();
            RegisterCTeComplEntregaSemHoraCommand();
            RegisterCTeComplEntregaComHoraCommand();
            RegisterCTeComplEntregaNoInterCommand();
            RegisterCTeComplObsContCommand();
            RegisterCTeComplObsFiscoCommand();
            // Party groups, emitter first. emit, rem, exped, receb and dest each have a header and
            // a footer on one record id, plus an address record ten higher. For example, emit uses
            // 12000 and enderEmit uses 12010; dest uses 12400 and 12410.
            RegisterCTeEmitHeaderCommand();
            RegisterCTeEmitFooterCommand();
            RegisterCTeEmitEnderEmitCommand();
            RegisterCTeRemHeaderCommand();
            RegisterCTeRemFooterCommand();
            RegisterCTeRemEnderRemeCommand();
            RegisterCTeExpedHeaderCommand();
            RegisterCTeExpedEnderExpedCommand();
            RegisterCTeExpedFooterCommand();
            RegisterCTeRecebHeaderCommand();
            RegisterCTeRecebEnderRecebCommand();
            RegisterCTeRecebFooterCommand();
            RegisterCTeDestHeaderCommand();
            RegisterCTeDestEnderDestCommand();
            RegisterCTeDestFooterCommand();
            // Registers the service value record 13000 and its component record 13110.
            RegisterCTeVPrestHeaderCommand();
            RegisterCTeVPrestCompCommand();
            // Registers the ICMS variants: ICMS00, ICMS20, ICMS45, ICMS60, ICMS90, OutraUF, ICMSSN
            // and gICMSPrevistoPagtoAntecip. Each has its own command type. ICMS90, ICMSOutraUF
            // and ICMSSN all take their CST from TCST90CTeEnum.
            RegisterCTeImpIcmsCst00Command();
            RegisterCTeImpIcmsCst20Command();
            RegisterCTeImpIcmsCst45Command();
            RegisterCTeImpIcmsCst60Command();
            RegisterCTeImpIcmsCst90Command();
            RegisterCTeImpIcmsOutraUfCommand();
            RegisterCTeImpICMSSNCommand();
            RegisterCTeImpICMSPrevistoPagtoAntecipCommand();
            // Registers infAdFisco/vTotTrib, then vTotDFe (14305), then ICMSUFFim, all after the
            // ICMS variants.
            RegisterCTeImpInfAdFiscoCommand();
            RegisterCTeImpVTotDFeCommand();
            RegisterCTeImpICMSUFFimCommand();
            // IBS/CBS group order: 14450 and 14460 first. Then three sub-groups: UF (14462 to
            // 14468), municipal (14470 to 14478, including vIBS) and CBS (14480 to 14488,
            // including gALCZFMCBS). Last come 14490, 14505 and 14510.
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
            RegisterCTeImpGIBSCBSvIBSCommand();
            RegisterCTeImpGIBSCBSgIBSMungRedCommand();
            RegisterCTeImpGIBSCBSgCBSHeaderCommand();
            RegisterCTeImpGIBSCBSgCBSFooterCommand();
            RegisterCTeImpGIBSCBSgCBSgDifCommand();
            RegisterCTeImpGIBSCBSgCBSgDevTribCommand();
            RegisterCTeImpGIBSCBSgCBSgRedCommand();
            RegisterCTeImpGIBSCBSgCBSgALCZFMCBSCommand();
            RegisterCTeImpGIBSCBSgTribRegularCommand();
            RegisterCTeImpGIBSCBSgTribCompraGovCommand();
            RegisterCTeImpGIBSCBSgEstornoCredCommand();
            // Registers the payment record 14900. Its chain is the only one here that checks
            // CNPJBasePSP.
            RegisterCTePgtoVincPgtoCommand();
            // Registers cargo record 15100 as a header and a footer, followed by the infQ record
            // 15110.
            RegisterCTeInfCTeNormInfCargaHeaderCommand();
            RegisterCTeInfCTeNormInfCargaFooterCommand();
            RegisterCTeInfCTeNormInfCargaInfQHeaderCommand();
            // Previous-document group: emiDocAnt 15310, idDocAntPap 15321 and idDocAntEle 15322.
            RegisterCTeInfCTeNormDocAntEmiHeaderCommand();
            RegisterCTeInfCTeNormDocAntEmiIdPapCommand();
            RegisterCTeInfCTeNormDocAntEmiIdEleCommand();
            // Modal groups by id range: rodo 16000 to 16210, aereo 17000 to 17400, aquav 18000 to
            // 18126, ferrov 19000 to 19111, duto 20000, and multimodal 20500/20510.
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
            RegisterCTeInfCTeNormFerrovHeaderCommand();
            RegisterCTeInfCTeNormFerrovFerroSubHeaderCommand();
            RegisterCTeInfCTeNormFerrovFerroSubEnderFerroCommand();
            RegisterCTeInfCTeNormFerrovFooterCommand();
            RegisterCTeInfCTeNormFerrovTrafMutCommand();
            RegisterCTeInfCTeNormDutoCommand();
            RegisterCTeInfCTeNormMultimodalCommand();
            RegisterCTeInfCTeNormMultimodalSegCommand();
            // Registers veicNovos 22000, then infCteSub 22100 (header and footer), infModal 15900,
            // and the billing records fat 22052 and dup 22056.
            RegisterCTeInfCTeNormVeicNovosCommand();
            RegisterCTeInfCTeNormInfCteSubHeaderCommand();
            RegisterCTeInfCTeNormInfCteSubFooterCommand();
            RegisterCTeInfCTeNormInfModalCommand();
            RegisterCTeInfCTeNormCobrFatCommand();
            RegisterCTeInfCTeNormCobrDupCommand();
            // Each document header (infNF, infNFe, infOutros) is followed by the transport-unit
            // registrations derived from that document's base id.
            RegisterCTeRemInfNFHeaderCommand();
            // Passes the NF base id from AbstractTransformToXmlCTe400, converted to int so the
            // helper can add offsets. If that constant is text, Convert.ToInt32 parses it:
            // non-numeric text throws FormatException, and leading zeros are lost. For example,
            // "01210" becomes 1210, and the derived ids are then written without a leading zero.
            RegisterCTeInfCTeInfCTeNormInfNFInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlCTe400.ConhecimentoInfDocInfNF));
            RegisterCTeRemInfNFeCommand();
            RegisterCTeInfCTeInfCTeNormInfNFeInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlCTe400.ConhecimentoInfDocInfNFe));
            RegisterCTeRemInfOutrosCommand();
            RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlCTe400.ConhecimentoInfDocInfOutros));
            // Registers the cargo-unit records, after all three transport-unit calls. They reuse
            // the same three base ids with offsets 10 and 12. Together with the transport-unit
            // calls, each document kind takes base+2 through base+12 in steps of two.
            RegisterCTeInfCTeInfCTeNormInfNFInfUnidCargaCommand(Convert.ToInt32(AbstractTransformToXmlCTe400.ConhecimentoInfDocInfNF));
            RegisterCTeInfCTeInfCTeNormInfNFeInfUnidCargaCommand(Convert.ToInt32(AbstractTransformToXmlCTe400.ConhecimentoInfDocInfNFe));
            RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidCargaCommand(Convert.ToInt32(AbstractTransformToXmlCTe400.ConhecimentoInfDocInfOutros));
            // Registers infGlobalizado 22200, infServVinc 22310, infDCe 15290, infCTeSupl 40000,
            // infCteComp 24000, autXML 25500 and the technician record 26000.
            RegisterCTeInfCTeNormInfGlobalizadoCommand();
            RegisterCTeInfCTeNormInfServVincCommand();
            CTeInfCTeNormInfDocInfDCeCommand();
            RegisterCTeInfCTeSuplCommand();
            RegisterCTeInfCTeCompHeaderCommand();
            RegisterCTeInfCTeAutXmlCommand();
            RegisterCTeInfRespTecCommand();
            // Registers the dadosAdic records 50100 to 50295, then the documento records 61100 to
            // 61200.
            RegisterCTeDadosAdicB2BCommand();
            RegisterCTeDadosAdicB2BFileTypeCommand();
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
            // Cancellation layout: header 00000 and body 00010. Then come B2B, B2BDirectory and
            // tempoLimite registrations for command types that the send layout or the cancel/inut
            // layout also registers.
            RegisterCTeCancHeaderCommand();
            RegisterCTeCancInfCommand();
            RegisterCTeCancDadosAdicB2BCommand();
            RegisterCTeCancDadosAdicB2BDirectoryCommand();
            RegisterCTeCancTempoLimiteCommand();
            // Inutilization header and body use record ids 00000 and 00010, the same ids as the
            // cancellation layout. Only the command types keep them apart.
            RegisterCTeInutHeaderCommand();
            RegisterCTeInutInfCommand();
            // Combined cancel/inut layout, called last in RegisterAll. Its B2B, B2BDirectory and
            // tempoLimite calls are the final registrations RegisterAll makes for those three
            // command types.
            RegisterCTeCanInuCommand();
            RegisterCTeCanInuDadosAdicB2BCommand();
            RegisterCTeCanInuDadosAdicB2BDirectoryCommand();
            RegisterCTeCanInuTempoLimiteCommand();
        }

        /// <summary>
        /// Record 00000, tag &lt;enviCTe&gt;. The outer RegexPatternChain checks the field named
        /// enviCTe against the version pattern TVerCTe400. The inner EnumChain checks tpOperacao
        /// against EnumXServEnvi. The inutilization header checks a field named versao with the
        /// same pattern constant.
        /// </summary>
        private static void RegisterHeaderCommand()
        {
            // Links nest inner-first: the first argument of each constructor is the next link, and
            // null ends the chain. RecordNumberChain wraps the outermost link of each record-level
            // registration. Its constructor takes only that chain, with no record id of its own.
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                new EnumChain(null, "00000", "<enviCTe>", "tpOperacao", false, ChainsConstants.EnumXServEnvi),
                "00000",
                "<enviCTe>",
                "enviCTe",
                false,
                ChainsConstants.TVerCTe400,
                ChainsConstants.msgTVerCTe400));

            // Registration is by command Type. That is what lets EnviCTeHeaderCommand,
            // CTeCancHeaderCommand, CTeInutHeaderCommand and CTeCanInuCommand each validate a
            // record 00000 with a different chain.
            ChainSingleton.Instance.Register(typeof(EnviCTeHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Single-field record 00001 under &lt;enviCTe&gt;. idLote is checked against TIdLoteCTe,
        /// with msgTIdLoteCTe as the message constant passed beside the pattern.
        /// </summary>
        private static void RegisterLoteCommand()
        {
            // The innermost, and only, link gets null as its next link, so the chain ends after
            // idLote.
            IVerifyChain verifyChain = new RecordNumberChain(
                                        new RegexPatternChain(
                                            null,
                                            "00001",
                                            "<enviCTe>",
                                            "idLote",
                                            false,
                                            ChainsConstants.TIdLoteCTe,
                                            ChainsConstants.msgTIdLoteCTe));

            ChainSingleton.Instance.Register(typeof(CTeLoteCommand), verifyChain);
        }

        /// <summary>
        /// Record 11000, tag &lt;infCte&gt;. The outer link checks versao against TVerCTe400, the
        /// same pattern as the send header. The inner CteKeyChain checks the Id field.
        /// </summary>
        private static void RegisterCTeHeaderCommand()
        {
            // CteKeyChain receives no pattern or message constants, only the next link, record id,
            // tag, field name and flag. How Id is validated is therefore decided entirely inside
            // that class.
            IVerifyChain verifyChain = new RecordNumberChain(
                                        new RegexPatternChain(
                                            new CteKeyChain(
                                                null,
                                                "11000",
                                                "<infCte>",
                                                "Id",
                                                false),
                                            "11000",
                                            "<infCte>",
                                            "versao",
                                            false,
                                            ChainsConstants.TVerCTe400,
                                            ChainsConstants.msgTVerCTe400));

            // CTeHeaderCommand is the command type bound to record 11000.
            ChainSingleton.Instance.Register(typeof(CTeHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 11100, tag &lt;ide&gt;, 31 links. From the outermost EnumChain inward the fields
        /// are: cUF, cCT, CFOP, natOp, mod, serie, nCT, dhEmi, tpImp, tpEmis, cDV, tpAmb, tpCTe,
        /// procEmi, verProc, indGlobalizado; then cMunEnv, xMunEnv, UFEnv, modal, tpServ; then the
        /// Ini and Fim municipality/UF triples; then retira, xDetRetira, indIEToma and tpPagAnt
        /// innermost. Only tpPagAnt, xDetRetira and indGlobalizado are passed true as the flag. The
        /// nesting is the only place this order is written, so a new field must go in at the
        /// matching depth.
        /// </summary>
        private static void RegisterCTeIdeHeaderCommand()
        {
            // EnumChain links pass one enum constant where the regex links pass a pattern and
            // message pair. CharactersRegexPatternChain links pass two numbers before the pattern:
            // natOp gets 1 and 60, verProc 1 and 20, and the three xMun fields and xDetRetira get
            // 2 and 60.
            IVerifyChain verifyChain = new RecordNumberChain(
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
                                                                            new EnumChain(
                                                                                new RegexPatternChain(
                                                                                    new CharactersRegexPatternChain(
                                                                                        new EnumChain(
                                                                                            new EnumChain(
                                                                                                new EnumChain(
                                                                                                    new RegexPatternChain(
                                                                                                        new CharactersRegexPatternChain(
                                                                                                            new EnumChain(
                                                                                                                new RegexPatternChain(
                                                                                                                    new CharactersRegexPatternChain(
                                                                                                                        new EnumChain(
                                                                                                                            new EnumChain(
                                                                                                                                new CharactersRegexPatternChain(
                                                                                                                                    new EnumChain(
                                                                                                                                        new EnumChain(
                                                                                                                                            null,
                                                                                                                                            "11100",
                                                                                                                                            "<ide>",
                                                                                                                                            "tpPagAnt",
                                                                                                                                            true,
                                                                                                                                            ChainsConstants.EnumTpPagAnt),
                                                                                                                                        "11100",
                                                                                                                                        "<ide>",
                                                                                                                                        "indIEToma",
                                                                                                                                        false,
                                                                                                                                        ChainsConstants.TindIETomaCTeEnum),
                                                                                                                                    "11100",
                                                                                                                                    "<ide>",
                                                                                                                                    "xDetRetira",
                                                                                                                                    true,
                                                                                                                                    2,
                                                                                                                                    60,
                                                                                                                                    ChainsConstants.TStringCTe,
                                                                                                                                    ChainsConstants.msgTStringCTe),
                                                                                                                                "11100",
                                                                                                                                "<ide>",
                                                                                                                                "retira",
                                                                                                                                false,
                                                                                                                                ChainsConstants.TretiraCTeEnum),
                                                                                                                            "11100",
                                                                                                                            "<ide>",
                                                                                                                            "UFFim",
                                                                                                                            false,
                                                                                                                            ChainsConstants.TUfCTeEnum),
                                                                                                                        "11100",
                                                                                                                        "<ide>",
                                                                                                                        "xMunFim",
                                                                                                                        false,
                                                                                                                        2,
                                                                                                                        60,
                                                                                                                        ChainsConstants.TStringCTe,
                                                                                                                        ChainsConstants.msgTStringCTe),
                                                                                                                    "11100",
                                                                                                                    "<ide>",
                                                                                                                    "cMunFim",
                                                                                                                    false,
                                                                                                                    ChainsConstants.TCodMunIBGECTe,
                                                                                                                    ChainsConstants.msgTCodMunIBGECTe),
                                                                                                                "11100",
                                                                                                                "<ide>",
                                                                                                                "UFIni",
                                                                                                                false,
                                                                                                                ChainsConstants.TUfCTeEnum),
                                                                                                            "11100",
                                                                                                            "<ide>",
                                                                                                            "xMunIni",
                                                                                                            false,
                                                                                                            2,
                                                                                                            60,
                                                                                                            ChainsConstants.TStringCTe,
                                                                                                            ChainsConstants.msgTStringCTe),
                                                                                                        "11100",
                                                                                                        "<ide>",
                                                                                                        "cMunIni",
                                                                                                        false,
                                                                                                        ChainsConstants.TCodMunIBGECTe,
                                                                                                        ChainsConstants.msgTCodMunIBGECTe),
                                                                                                    "11100",
                                                                                                    "<ide>",
                                                                                                    "tpServ",
                                                                                                    false,
                                                                                                    ChainsConstants.TtpServCTeEnum),
                                                                                                "11100",
                                                                                                "<ide>",
                                                                                                "modal",
                                                                                                false,
                                                                                                ChainsConstants.TModTranspCTeEnum),
                                                                                            "11100",
                                                                                            "<ide>",
                                                                                            "UFEnv",
                                                                                            false,
                                                                                            ChainsConstants.TUfCTeEnum),
                                                                                        "11100",
                                                                                        "<ide>",
                                                                                        "xMunEnv",
                                                                                        false,
                                                                                        2,
                                                                                        60,
                                                                                        ChainsConstants.TStringCTe,
                                                                                        ChainsConstants.msgTStringCTe),
                                                                                    "11100",
                                                                                    "<ide>",
                                                                                    "cMunEnv",
                                                                                    false,
                                                                                    ChainsConstants.TCodMunIBGECTe,
                                                                                    ChainsConstants.msgTCodMunIBGECTe),
                                                                                "11100",
                                                                                "<ide>",
                                                                                "indGlobalizado",
                                                                                true,
                                                                                ChainsConstants.TindGlobalizadoCTeEnum),
                                                                            "11100",
                                                                            "<ide>",
                                                                            "verProc",
                                                                            false,
                                                                            1,
                                                                            20,
                                                                            ChainsConstants.TStringCTe,
                                                                            ChainsConstants.msgTStringCTe),
                                                                        "11100",
                                                                        "<ide>",
                                                                        "procEmi",
                                                                        false,
                                                                        ChainsConstants.TProcEmiCTe400Enum),
                                                                    "11100",
                                                                    "<ide>",
                                                                    "tpCTe",
                                                                    false,
                                                                    ChainsConstants.TFinCTe400Enum),
                                                                "11100",
                                                                "<ide>",
                                                                "tpAmb",
                                                                false,
                                                                ChainsConstants.TAmbCTeEnum),
                                                            "11100",
                                                            "<ide>",
                                                            "cDV",
                                                            false,
                                                            ChainsConstants.TcDVCTe,
                                                            ChainsConstants.msgTcDVCTe),
                                                        "11100",
                                                        "<ide>",
                                                        "tpEmis",
                                                        false,
                                                        ChainsConstants.TtpEmisCTeEnum),
                                                    "11100",
                                                    "<ide>",
                                                    "tpImp",
                                                    false,
                                                    ChainsConstants.TtpImpCTeEnum),
                                                "11100",
                                                "<ide>",
                                                "dhEmi",
                                                false,
                                                ChainsConstants.TDateTimeUTCCTe,
                                                ChainsConstants.msgTDateTimeUTCCTe),
                                            "11100",
                                            "<ide>",
                                            "nCT",
                                            false,
                                            ChainsConstants.TNFCTe,
                                            ChainsConstants.msgTNFCTe),
                                        "11100",
                                        "<ide>",
                                        "serie",
                                        false,
                                        ChainsConstants.TSerieCTe,
                                        ChainsConstants.msgTSerieCTe),
                                    "11100",
                                    "<ide>",
                                    "mod",
                                    false,
                                    ChainsConstants.TModCTCTeEnum),
                                "11100",
                                "<ide>",
                                "natOp",
                                false,
                                1,
                                60,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "11100",
                            "<ide>",
                            "CFOP",
                            false,
                            ChainsConstants.TCFOPCTe,
                            ChainsConstants.msgTCFOPCTe),
                        "11100",
                        "<ide>",
                        "cCT",
                        false,
                        ChainsConstants.TcCTCTe,
                        ChainsConstants.msgTcCTCTe),
                    "11100",
                    "<ide>",
                    "cUF",
                    false,
                    ChainsConstants.TCodUfIBGECTeEnum));

            // Binds CTeIdeHeaderCommand to this 31-link chain. A change to any ide field rule is
            // made inside the nesting above.
            ChainSingleton.Instance.Register(typeof(CTeIdeHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 11110, tag &lt;toma3&gt;, with one field, toma. toma is restricted to
        /// TToma3CTeEnum, a different enum from the one the toma4 header uses for its field of the
        /// same name.
        /// </summary>
        private static void RegisterCTeIdeToma3Command()
        {
            // A single EnumChain with null as its next link; RecordNumberChain adds the
            // record-level wrapper.
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    null,
                    "11110",
                    "<toma3>",
                    "toma",
                    false,
                    ChainsConstants.TToma3CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeIdeToma3Command), verifyChain);
        }

        /// <summary>
        /// Record 11120, tag &lt;toma4&gt;. From the outside in: toma (TToma4CTeEnum), CNPJ/CPF, IE
        /// (TIeDestCTe), xNome (2 and 60), xFant (2 and 60) and fone (TFoneCTe). IE, xFant and fone
        /// are passed true. That is six links, and the matching footer jumps by 7.
        /// </summary>
        private static void RegisterCTeIdeToma4HeaderCommand()
        {
            // CnpjCpfChain takes a single field name, CNPJ/CPF, and no pattern. One link therefore
            // covers both document kinds, and its rules live in that class.
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new CnpjCpfChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    new RegexPatternChain(
                                        null,
                                        "11120",
                                        "<toma4>",
                                        "fone",
                                        true,
                                        ChainsConstants.TFoneCTe,
                                        ChainsConstants.msgTFoneCTe),
                                    "11120",
                                    "<toma4>",
                                    "xFant",
                                    true,
                                    2,
                                    60,
                                    ChainsConstants.TStringCTe,
                                    ChainsConstants.msgTStringCTe),
                                "11120",
                                "<toma4>",
                                "xNome",
                                false,
                                2,
                                60,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "11120",
                            "<toma4>",
                            "IE",
                            true,
                            ChainsConstants.TIeDestCTe,
                            ChainsConstants.msgTIeDestCTe),
                        "11120",
                        "<toma4>",
                        "CNPJ/CPF",
                        false),
                    "11120",
                    "<toma4>",
                    "toma",
                    false,
                    ChainsConstants.TToma4CTeEnum));

            // The header and footer are registered under separate command types,
            // CTeIdeToma4HeaderCommand and CTeIdeToma4FooterCommand, even though they describe the
            // same record id.
            ChainSingleton.Instance.Register(typeof(CTeIdeToma4HeaderCommand), verifyChain);
        }

        /// <summary>
        /// Address record 11121, tag &lt;enderToma&gt;. Its chain comes from
        /// ChainSingleton.ExecuteAddressCte300, the same builder used for the rem, exped, receb and
        /// dest addresses. Changing that builder changes all five.
        /// </summary>
        private static void RegisterCTeIdeToma4EnderTomaCommand()
        {
            // The chain returned by ExecuteAddressCte300 is registered directly, with no local
            // wrapper.
            ChainSingleton.Instance.Register(typeof(CTeIdeToma4EnderTomaCommand), ChainSingleton.Instance.ExecuteAddressCte300("11121", "<enderToma>"));
        }

        /// <summary>
        /// Checks email (length arguments 1 and 60, flag true) on record 11120, the header's id.
        /// Each header/footer pair in this class has a jump count one higher than the header's link
        /// count. Here the header has six links, so the count is 7.
        /// </summary>
        private static void RegisterCTeIdeToma4FooterCommand()
        {
            // Footer-style registrations are wrapped in JumpRecordChain with a count, rather than
            // RecordNumberChain. The count must change if a link is added to or removed from the
            // toma4 header.
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "11120",
                    "<toma4>",
                    "email",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe),
                7);

            // Binds CTeIdeToma4FooterCommand to the jump-wrapped email chain.
            ChainSingleton.Instance.Register(typeof(CTeIdeToma4FooterCommand), verifyChain);
        }


        /// <summary>
        /// Record 11200, tag &lt;ide&gt;. dhCont is the outer link and is checked by
        /// TDateTimeUTCCTe, the pattern dhEmi also uses. xJust is the inner link, with length
        /// arguments 15 and 256.
        /// </summary>
        private static void RegisterCTeIdeContingencyCommand()
        {
            // The contingency fields are a record of their own, not part of the 31-link ide chain,
            // even though both use the tag <ide>.
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11200",
                        "<ide>",
                        "xJust ",
                        false,
                        15,
                        256,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "11200",
                    "<ide>",
                    "dhCont",
                    false,
                    ChainsConstants.TDateTimeUTCCTe,
                    ChainsConstants.msgTDateTimeUTCCTe));

            ChainSingleton.Instance.Register(typeof(CTeIdeContingencyCommand), verifyChain);
        }

        /// <summary>
        /// Record 11210, tag &lt;gCompraGov&gt;. From the outside in: tpEnteGov (EnumTpEnteGov),
        /// pRedutor (Validate3in2_4Decimal with MensagemValidate3in2_4Decimal) and tpOperGov
        /// (EnumTpOperGov). All three are passed false. The refDFeAnt record 11211 has its own
        /// registration.
        /// </summary>
        private static void RegisterCTeIdeCompraGovHeaderCommand()
        {
            // The three links mix two enum links with one pattern link; each link is the only one
            // that checks its field.
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new EnumChain(
                            null,
                            "11210",
                            "<gCompraGov>",
                            "tpOperGov",
                            false,
                            ChainsConstants.EnumTpOperGov),
                        "11210",
                        "<gCompraGov>",
                        "pRedutor",
                        false,
                        ChainsConstants.Validate3in2_4Decimal,
                        ChainsConstants.MensagemValidate3in2_4Decimal),
                    "11210",
                    "<gCompraGov>",
                    "tpEnteGov",
                    false,
                    ChainsConstants.EnumTpEnteGov));

            ChainSingleton.Instance.Register(typeof(CTeIdeCompraGovHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 11211 checks refDFeAnt with TChDFeRTC. The same key pattern is used in this class
        /// for chDFePagAnt, the infNFe chave, chCTe, chCte, chCTeMultimodal, chCTeFerroOrigem and
        /// the other key fields.
        /// </summary>
        private static void RegisterCTeIdeCompraGovRefDFeAntCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "11211",
                    "<gCompraGov>",
                    "refDFeAnt",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(CTeIdeCompraGovRefDFeAntCommand), verifyChain);
        }

        /// <summary>
        /// Record 11220, tag &lt;gPagAntecipado&gt;: one field, chDFePagAnt, checked against
        /// TChDFeRTC and passed false.
        /// </summary>
        private static void RegisterCTeIdePagAntecipadoCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "11220",
                    "<gPagAntecipado>",
                    "chDFePagAnt",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            // The registered type is CTeIdeChPagAntecipadoCommand; it carries a Ch that the method
            // name lacks, so search by the type name.
            ChainSingleton.Instance.Register(typeof(CTeIdeChPagAntecipadoCommand), verifyChain);
        }

        /// <summary>
        /// Record 11300, tag &lt;compl&gt;. From the outside in: xCaracAd (1 and 15), xCaracSer (1
        /// and 30) and xEmi (1 and 20), each passed true. Three links, so the body chain on the
        /// same record jumps by 4.
        /// </summary>
        private static void RegisterCTeComplHeaderCommand()
        {
            // All three links are CharactersRegexPatternChain with TStringCTe and msgTStringCTe;
            // only the field names and length arguments differ.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            null,
                            "11300",
                            "<compl>",
                            "xEmi",
                            true,
                            1,
                            20,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "11300",
                        "<compl>",
                        "xCaracSer",
                        true,
                        1,
                        30,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "11300",
                    "<compl>",
                    "xCaracAd",
                    true,
                    1,
                    15,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeComplHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Second chain on record 11300. origCalc is outermost (2 and 40), then destCalc (2 and
        /// 40), then xObs (1 and 2000). All three are passed true.
        /// </summary>
        private static void RegisterCTeComplBodyCommand()
        {
            // The jump count 4 is the header's three links plus one, the relation every
            // footer-style chain in this class keeps with its header.
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            null,
                            "11300",
                            "<compl>",
                            "xObs",
                            true,
                            1,
                            2000,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "11300",
                        "<compl>",
                        "destCalc",
                        true,
                        2,
                        40,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "11300",
                    "<compl>",
                    "origCalc",
                    true,
                    2,
                    40,
                    ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 4);

            ChainSingleton.Instance.Register(typeof(CTeComplBodyCommand), verifyChain);
        }

        /// <summary>
        /// Record 11310, tag &lt;fluxo&gt;, holds only xOrig (1 and 60, flag true) in its header.
        /// The footer on the same id and the pass records on 11311 have their own registrations.
        /// </summary>
        private static void RegisterCTeComplFluxoHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "11310",
                    "<fluxo>",
                    "xOrig",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeComplFluxoHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Footer on record 11310. xDest (1 and 60) is outer and xRota (1 and 10) inner, both
        /// passed true.
        /// </summary>
        private static void RegisterCTeComplFluxoFooterCommand()
        {
            // Jump 2 is the header's single xOrig link plus one. Adding a second field to the
            // fluxo header would break that relation.
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11310",
                        "<fluxo>",
                        "xRota",
                        true,
                        1,
                        10,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "11310",
                    "<fluxo>",
                    "xDest",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe),
                2);

            ChainSingleton.Instance.Register(typeof(CTeComplFluxoFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 11311, tag &lt;pass&gt;: one xPass field with length arguments 1 and 15 and flag
        /// true.
        /// </summary>
        private static void RegisterCTeComplFluxoPassCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "11311",
                    "<pass>",
                    "xPass",
                    true,
                    1,
                    15,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeComplFluxoPassCommand), verifyChain);
        }

        /// <summary>
        /// Record 11321, tag &lt;semData&gt;. It holds only tpPer, from TtpPerSemDataCTeEnum. The
        /// three delivery-date records (11321, 11322, 11323) each use their own tpPer enum, so a
        /// value accepted for one variant can be rejected for another.
        /// </summary>
        private static void RegisterCTeComplEntregaSemDataCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    null,
                    "11321",
                    "<semData>",
                    "tpPer",
                    false,
                    ChainsConstants.TtpPerSemDataCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeComplEntregaSemDataCommand), verifyChain);
        }

        /// <summary>
        /// Record 11322, tag &lt;comData&gt;. tpPer (TtpPerComDataCTeEnum) is outermost and dProg
        /// (TDataCTe) innermost; both are passed false.
        /// </summary>
        private static void RegisterCTeComplEntregaComDataCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        null,
                        "11322",
                        "<comData>",
                        "dProg",
                        false,
                        ChainsConstants.TDataCTe,
                        ChainsConstants.msgTDataCTe),
                    "11322",
                    "<comData>",
                    "tpPer",
                    false,
                    ChainsConstants.TtpPerComDataCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeComplEntregaComDataCommand), verifyChain);
        }

        /// <summary>
        /// Record 11323, tag &lt;noPeriodo&gt;. tpPer (TtpPerNoPeriodoCTeEnum) comes first, then
        /// dIni and dFim, each with only the TDataCTe pattern. No argument here relates dIni to
        /// dFim.
        /// </summary>
        private static void RegisterCTeComplEntregaNoPeriodoCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "11323",
                            "<noPeriodo>",
                            "dFim",
                            false,
                            ChainsConstants.TDataCTe,
                            ChainsConstants.msgTDataCTe),
                        "11323",
                        "<noPeriodo>",
                        "dIni",
                        false,
                        ChainsConstants.TDataCTe,
                        ChainsConstants.msgTDataCTe),
                    "11323",
                    "<noPeriodo>",
                    "tpPer",
                    false,
                    ChainsConstants.TtpPerNoPeriodoCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeComplEntregaNoPeriodoCommand), verifyChain);
        }

        /// <summary>
        /// Record 11327, tag &lt;semHora&gt;: tpHor only, from TtpHorSemHoraCTeEnum. Like the date
        /// variants, each of the three time variants uses its own tpHor enum.
        /// </summary>
        private static void RegisterCTeComplEntregaSemHoraCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    null,
                    "11327",
                    "<semHora>",
                    "tpHor",
                    false,
                    ChainsConstants.TtpHorSemHoraCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeComplEntregaSemHoraCommand), verifyChain);
        }

        /// <summary>
        /// Record 11328, tag &lt;comHora&gt;. tpHor (TtpHorComHoraCTeEnum) is outer and hProg
        /// inner, hProg checked against TTimeCTe.
        /// </summary>
        private static void RegisterCTeComplEntregaComHoraCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        null,
                        "11328",
                        "<comHora>",
                        "hProg",
                        false,
                        ChainsConstants.TTimeCTe,
                        ChainsConstants.msgTTimeCTe),
                    "11328",
                    "<comHora>",
                    "tpHor",
                    false, ChainsConstants.TtpHorComHoraCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeComplEntregaComHoraCommand), verifyChain);
        }

        /// <summary>
        /// Record 11329, tag &lt;noInter&gt;. tpHor (TtpHorNoInterCTeEnum) comes first, then hIni
        /// and hFim, each with TTimeCTe alone. As with the period dates, nothing passed here orders
        /// hIni before hFim.
        /// </summary>
        private static void RegisterCTeComplEntregaNoInterCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "11329",
                            "<noInter>",
                            "hFim",
                            false,
                            ChainsConstants.TTimeCTe,
                            ChainsConstants.msgTTimeCTe),
                        "11329",
                        "<noInter>",
                        "hIni",
                        false,
                        ChainsConstants.TTimeCTe,
                        ChainsConstants.msgTTimeCTe),
                    "11329",
                    "<noInter>",
                    "tpHor",
                    false,
                    ChainsConstants.TtpHorNoInterCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeComplEntregaNoInterCommand), verifyChain);
        }

        /// <summary>
        /// Record 11340, tag &lt;ObsCont&gt;. xCampo (1 and 20) is outer and xTexto (1 and 160)
        /// inner, both passed false. ObsFisco has the same shape with a different xTexto limit.
        /// </summary>
        private static void RegisterCTeComplObsContCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11340",
                        "<ObsCont>",
                        "xTexto",
                        false,
                        1,
                        160,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "11340",
                    "<ObsCont>",
                    "xCampo",
                    false,
                    1,
                    20,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeComplObsContCommand), verifyChain);
        }

        /// <summary>
        /// Record 11350, tag &lt;ObsFisco&gt;. Same two fields as ObsCont, but xTexto gets length
        /// arguments 1 and 60 instead of 160.
        /// </summary>
        private static void RegisterCTeComplObsFiscoCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "11350",
                        "<ObsFisco>",
                        "xTexto",
                        false,
                        1,
                        60,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "11350",
                    "<ObsFisco>",
                    "xCampo",
                    false,
                    1,
                    20,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeComplObsFiscoCommand), verifyChain);
        }

        /// <summary>
        /// Record 12000, tag &lt;emit&gt;. From the outside in: a CnpjCpfChain named CNPJ, IE
        /// (TIeCTe, false), IEST (TIeCTe, true), xNome (2 and 60, false) and xFant (2 and 60,
        /// true). Five links, so the emit footer jumps by 6. Unlike the other party headers, this
        /// chain has no fone link.
        /// </summary>
        private static void RegisterCTeEmitHeaderCommand()
        {
            // The outer link is a CnpjCpfChain like the other parties', but it is given the field
            // name CNPJ rather than CNPJ/CPF.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    null,
                                    "12000",
                                    "<emit>",
                                    "xFant",
                                    true,
                                    2,
                                    60,
                                    ChainsConstants.TStringCTe,
                                    ChainsConstants.msgTStringCTe),
                                "12000",
                                "<emit>",
                                "xNome",
                                false,
                                2,
                                60,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "12000",
                            "<emit>",
                            "IEST",
                            true,
                            ChainsConstants.TIeCTe,
                            ChainsConstants.msgTIeCTe),
                        "12000",
                        "<emit>",
                        "IE",
                        false,
                        ChainsConstants.TIeCTe,
                        ChainsConstants.msgTIeCTe),
                    "12000",
                    "<emit>",
                    "CNPJ",
                    false));

            // Registers the header chain only. The emitter's CRT and ISUFEmit are checked by the
            // footer chain, which shares this record id.
            ChainSingleton.Instance.Register(typeof(CTeEmitHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 12010 uses ExecuteAddressEmitCte300, not the ExecuteAddressCte300 used for the
        /// other five addresses. Emitter address rules are therefore changed in that builder alone.
        /// </summary>
        private static void RegisterCTeEmitEnderEmitCommand()
        {
            // The builder receives the record id and tag as plain strings. A wrong id here is not
            // caught by anything in this class.
            ChainSingleton.Instance.Register(typeof(CTeEmitEnderEmitCommand), ChainSingleton.Instance.ExecuteAddressEmitCte300("12010", "<enderEmit>"));
        }

        /// <summary>
        /// Footer on record 12000. CRT (EnumEmitCRT400, false) is outer. ISUFEmit is inner, checked
        /// by NumericIntegerWithZeroChain with Length8 and Length9 and passed true.
        /// </summary>
        private static void RegisterCTeEmitFooterCommand()
        {
            // Jump 6 is the five header links plus one. ISUFEmit is the only party field in this
            // class checked by NumericIntegerWithZeroChain.
            IVerifyChain verifyChain = new JumpRecordChain(
                new EnumChain(
                    new NumericIntegerWithZeroChain(
                        null,
                        "12000",
                        "<emit>",
                        "ISUFEmit",
                        true,
                        ChainsConstants.Length8,
                        ChainsConstants.Length9),
                    "12000",
                    "<emit>",
                    "CRT",
                    false,
                    ChainsConstants.EnumEmitCRT400),
                6);

            ChainSingleton.Instance.Register(typeof(CTeEmitFooterCommand), verifyChain);
        }


        /// <summary>
        /// Record 12100, tag &lt;rem&gt;. From the outside in: CNPJ/CPF, IE (TIeDestCTe, true),
        /// xNome (2 and 60), xFant (2 and 60, true) and fone (TFoneCTe, true). Five links, footer
        /// jump 6. TIeDestCTe is the IE pattern for the toma4, rem, exped, receb and dest chains;
        /// the emitter uses TIeCTe.
        /// </summary>
        private static void RegisterCTeRemHeaderCommand()
        {
            // The link order here (CNPJ/CPF, IE, xNome, xFant, fone) matches the toma4 header's,
            // minus the toma enum that toma4 has outermost.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    null,
                                    "12100",
                                    "<rem>",
                                    "fone",
                                    true,
                                    ChainsConstants.TFoneCTe,
                                    ChainsConstants.msgTFoneCTe),
                                "12100",
                                "<rem>",
                                "xFant",
                                true,
                                2,
                                60,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "12100",
                            "<rem>",
                            "xNome",
                            false,
                            2,
                            60,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "12100",
                        "<rem>",
                        "IE",
                        true,
                        ChainsConstants.TIeDestCTe,
                        ChainsConstants.msgTIeDestCTe),
                    "12100",
                    "<rem>",
                    "CNPJ/CPF",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeRemHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Checks email on record 12100, with length arguments 1 and 60 and flag true.
        /// </summary>
        private static void RegisterCTeRemFooterCommand()
        {
            // Jump 6 matches the five rem header links plus one.
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "12100",
                    "<rem>",
                    "email",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe),
                6);

            ChainSingleton.Instance.Register(typeof(CTeRemFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 12110, tag &lt;enderReme&gt;, built by the shared ExecuteAddressCte300 builder.
        /// </summary>
        private static void RegisterCTeRemEnderRemeCommand()
        {
            ChainSingleton.Instance.Register(typeof(CTeRemEnderRemeCommand),
                                            ChainSingleton.Instance.ExecuteAddressCte300("12110", "<enderReme>"));
        }

        /// <summary>
        /// Record 12200, tag &lt;exped&gt;. The fields are CNPJ/CPF, IE, xNome and fone. There is
        /// no xFant link, unlike rem and toma4, so this header has four links and its footer jumps
        /// by 5.
        /// </summary>
        private static void RegisterCTeExpedHeaderCommand()
        {
            // The fone link is innermost and passed true; IE is also true and xNome is false.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                null,
                                "12200",
                                "<exped>",
                                "fone",
                                true,
                                ChainsConstants.TFoneCTe,
                                ChainsConstants.msgTFoneCTe),
                            "12200",
                            "<exped>",
                            "xNome",
                            false,
                            2,
                            60,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "12200",
                        "<exped>",
                        "IE",
                        true,
                        ChainsConstants.TIeDestCTe,
                        ChainsConstants.msgTIeDestCTe),
                    "12200",
                    "<exped>",
                    "CNPJ/CPF",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeExpedHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 12210, tag &lt;enderExped&gt;, built by the shared address builder.
        /// </summary>
        private static void RegisterCTeExpedEnderExpedCommand()
        {
            ChainSingleton.Instance.Register(typeof(CTeExpedEnderExpedCommand), ChainSingleton.Instance.ExecuteAddressCte300("12210", "<enderExped>"));
        }

        /// <summary>
        /// Checks email on record 12200, with length arguments 1 and 60.
        /// </summary>
        private static void RegisterCTeExpedFooterCommand()
        {
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "12200",
                    "<exped>",
                    "email",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe),
                5);

            ChainSingleton.Instance.Register(typeof(CTeExpedFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 12300, tag &lt;receb&gt;. Same four-link shape as exped (CNPJ/CPF, IE, xNome,
        /// fone), which is why the receb footer also jumps by 5.
        /// </summary>
        private static void RegisterCTeRecebHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                null,
                                "12300",
                                "<receb>",
                                "fone",
                                true,
                                ChainsConstants.TFoneCTe,
                                ChainsConstants.msgTFoneCTe),
                            "12300",
                            "<receb>",
                            "xNome",
                            false,
                            2,
                            60,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "12300",
                        "<receb>",
                        "IE",
                        true,
                        ChainsConstants.TIeDestCTe,
                        ChainsConstants.msgTIeDestCTe),
                    "12300",
                    "<receb>",
                    "CNPJ/CPF",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeRecebHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 12310, tag &lt;enderReceb&gt;, through ExecuteAddressCte300.
        /// </summary>
        private static void RegisterCTeRecebEnderRecebCommand()
        {
            ChainSingleton.Instance.Register(typeof(CTeRecebEnderRecebCommand), ChainSingleton.Instance.ExecuteAddressCte300("12310", "<enderReceb>"));
        }

        /// <summary>
        /// Checks email on record 12300. The jump of 5 is four header links plus one.
        /// </summary>
        private static void RegisterCTeRecebFooterCommand()
        {
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "12300",
                    "<receb>",
                    "email",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe),
                5);

            ChainSingleton.Instance.Register(typeof(CTeRecebFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 12400, tag &lt;dest&gt;. From the outside in: CNPJ/CPF, IE, xNome, fone and ISUF
        /// (TISUFCTe, true). Five links, footer jump 6. dest is the only party header in this class
        /// with an ISUF link; the emitter checks ISUFEmit in its footer instead.
        /// </summary>
        private static void RegisterCTeDestHeaderCommand()
        {
            // xNome is passed false, and IE, fone and ISUF are passed true.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    null,
                                    "12400",
                                    "<dest>",
                                    "ISUF",
                                    true,
                                    ChainsConstants.TISUFCTe,
                                    ChainsConstants.msgTISUFCTe),
                                "12400",
                                "<dest>",
                                "fone",
                                true,
                                ChainsConstants.TFoneCTe,
                                ChainsConstants.msgTFoneCTe),
                            "12400",
                            "<dest>",
                            "xNome",
                            false,
                            2,
                            60,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "12400",
                        "<dest>",
                        "IE",
                        true,
                        ChainsConstants.TIeDestCTe,
                        ChainsConstants.msgTIeDestCTe),
                    "12400",
                    "<dest>",
                    "CNPJ/CPF",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeDestHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 12410, tag &lt;enderDest&gt;, built by the shared address builder.
        /// </summary>
        private static void RegisterCTeDestEnderDestCommand()
        {
            ChainSingleton.Instance.Register(typeof(CTeDestEnderDestCommand), ChainSingleton.Instance.ExecuteAddressCte300("12410", "<enderDest>"));
        }

        /// <summary>
        /// Checks email on record 12400, with length arguments 1 and 60.
        /// </summary>
        private static void RegisterCTeDestFooterCommand()
        {
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "12400",
                    "<dest>",
                    "email",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe),
                6);

            ChainSingleton.Instance.Register(typeof(CTeDestFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 13000, tag &lt;vPrest&gt;. vTPrest and vRec are passed false and vTPrestLiq true,
        /// all checked by TDec_1302CTe. Each value is matched only against the pattern, so vRec
        /// 200.00 with vTPrest 150.00 is not rejected by these arguments.
        /// </summary>
        private static void RegisterCTeVPrestHeaderCommand()
        {
            // Three RegexPatternChain links sharing one pattern constant; only the field names and
            // flags differ.
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "13000",
                            "<vPrest>",
                            "vTPrestLiq",
                            true,
                            ChainsConstants.TDec_1302CTe,
                            ChainsConstants.msgTDec_1302CTe),
                        "13000",
                        "<vPrest>",
                        "vRec",
                        false,
                        ChainsConstants.TDec_1302CTe,
                        ChainsConstants.msgTDec_1302CTe),
                    "13000",
                    "<vPrest>",
                    "vTPrest",
                    false,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe));

            ChainSingleton.Instance.Register(typeof(CTeVPrestHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 13110, tag &lt;Comp&gt;. xNome (1 and 15) is outer and vComp (TDec_1302CTe)
        /// inner, both passed false.
        /// </summary>
        private static void RegisterCTeVPrestCompCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        null,
                        "13110",
                        "<Comp>",
                        "vComp",
                        false,
                        ChainsConstants.TDec_1302CTe,
                        ChainsConstants.msgTDec_1302CTe),
                    "13110",
                    "<Comp>",
                    "xNome",
                    false,
                    1,
                    15,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeVPrestCompCommand), verifyChain);
        }

        /// <summary>
        /// Record 14100, tag &lt;ICMS00&gt;. CST comes first (TCST00CTeEnum), then vBC and vICMS
        /// (TDec_1302CTe) and pICMS (TDec_0302CTe). Nothing passed here recomputes vICMS from vBC
        /// and pICMS: vBC 100.00, pICMS 12.00 and vICMS 5.00 each match their patterns.
        /// </summary>
        private static void RegisterCTeImpIcmsCst00Command()
        {
            // The amount fields share TDec_1302CTe, while the rate uses TDec_0302CTe. Swapping the
            // constants would change which values pass.
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "14100",
                            "<ICMS00>",
                            "vICMS",
                            false,
                            ChainsConstants.TDec_1302CTe,
                            ChainsConstants.msgTDec_1302CTe),
                        "14100",
                        "<ICMS00>",
                        "pICMS",
                        false,
                        ChainsConstants.TDec_0302CTe,
                        ChainsConstants.msgTDec_0302CTe),
                    "14100",
                    "<ICMS00>",
                    "vBC",
                    false,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe),
                   "14100",
                   "<ICMS00>",
                   "CST",
                   false,
                   ChainsConstants.TCST00CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS00Command), verifyChain);
        }

        /// <summary>
        /// Record 14120, tag &lt;ICMS20&gt;. CST (TCST20CTeEnum), pRedBC (TDec_0302OpcCTe, false),
        /// vBC, pICMS and vICMS come first. Then an IcmsDesonCTeChain checks vICMSDeson with
        /// Length15 and Length2, and cBenef (cBenefCTePattern) is innermost. vICMSDeson and cBenef
        /// are passed true.
        /// </summary>
        private static void RegisterCTeImpIcmsCst20Command()
        {
            // The same vICMSDeson/cBenef tail appears in ICMS45, ICMS60, ICMS90 and ICMSOutraUF. A
            // change to it has to be made in each of those five chains.
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new IcmsDesonCTeChain(
                                        new RegexPatternChain(
                                            null,
                                            "14120",
                                            "<ICMS20>",
                                            "cBenef",
                                            true,
                                            ChainsConstants.cBenefCTePattern,
                                            ChainsConstants.cBenefMsgCTe),
                                                    "14120",
                                                    "<ICMS20>",
                                                    "vICMSDeson",
                                                    true,
                                                    ChainsConstants.Length15,
                                                    ChainsConstants.Length2),
                                    "14120",
                                    "<ICMS20>",
                                    "vICMS",
                                    false,
                                    ChainsConstants.TDec_1302CTe,
                                    ChainsConstants.msgTDec_1302CTe),
                                "14120",
                                "<ICMS20>",
                                "pICMS",
                                false,
                                ChainsConstants.TDec_0302CTe,
                                ChainsConstants.msgTDec_0302CTe),
                            "14120",
                            "<ICMS20>",
                            "vBC",
                            false,
                            ChainsConstants.TDec_1302CTe,
                            ChainsConstants.msgTDec_1302CTe),
                        "14120",
                        "<ICMS20>",
                        "pRedBC",
                        false,
                        ChainsConstants.TDec_0302OpcCTe,
                        ChainsConstants.msgTDec_0302OpcCTe),
                    "14120",
                    "<ICMS20>",
                    "CST",
                    false,
                    ChainsConstants.TCST20CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS20Command), verifyChain);
        }

        /// <summary>
        /// Record 14145, tag &lt;ICMS45&gt;. CST (TCST45CTeEnum) is followed directly by the
        /// vICMSDeson/cBenef tail. There are no base, rate or amount fields.
        /// </summary>
        private static void RegisterCTeImpIcmsCst45Command()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new IcmsDesonCTeChain(
                        new RegexPatternChain(
                            null,
                            "14145",
                            "<ICMS45>",
                            "cBenef",
                            true,
                            ChainsConstants.cBenefCTePattern,
                            ChainsConstants.cBenefMsgCTe),
                        "14145",
                        "<ICMS45>",
                        "vICMSDeson",
                        true,
                        ChainsConstants.Length15,
                        ChainsConstants.Length2),
                    "14145",
                    "<ICMS45>",
                    "CST",
                    false,
                    ChainsConstants.TCST45CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS45Command), verifyChain);
        }


        /// <summary>
        /// Record 14160, tag &lt;ICMS60&gt;. The fields are CST (TCST60CTeEnum), vBCSTRet,
        /// vICMSSTRet, pICMSSTRet, vCred (passed true), then the vICMSDeson/cBenef tail.
        /// </summary>
        private static void RegisterCTeImpIcmsCst60Command()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new IcmsDesonCTeChain(
                                        new RegexPatternChain(
                                            null,
                                            "14160",
                                            "<ICMS60>",
                                            "cBenef",
                                            true,
                                            ChainsConstants.cBenefCTePattern,
                                            ChainsConstants.cBenefMsgCTe),
                                        "14160",
                                        "<ICMS60>",
                                        "vICMSDeson",
                                        true,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2),
                                    "14160",
                                    "<ICMS60>",
                                    "vCred",
                                    true,
                                    ChainsConstants.TDec_1302CTe,
                                    ChainsConstants.msgTDec_1302CTe),
                                "14160",
                                "<ICMS60>",
                                "pICMSSTRet",
                                false,
                                ChainsConstants.TDec_0302CTe,
                                ChainsConstants.msgTDec_0302CTe),
                            "14160",
                            "<ICMS60>",
                            "vICMSSTRet",
                            false,
                            ChainsConstants.TDec_1302CTe,
                            ChainsConstants.msgTDec_1302CTe),
                        "14160",
                        "<ICMS60>",
                        "vBCSTRet",
                        false,
                        ChainsConstants.TDec_1302CTe,
                        ChainsConstants.msgTDec_1302CTe),
                    "14160",
                    "<ICMS60>",
                    "CST",
                    false,
                    ChainsConstants.TCST60CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS60Command), verifyChain);
        }

        /// <summary>
        /// Tag &lt;ICMS90&gt;. The fields are CST (TCST90CTeEnum), pRedBC, vBC, pICMS, vICMS,
        /// vCred, vICMSDeson and cBenef. Unlike ICMS20, pRedBC is passed true here.
        /// </summary>
        private static void RegisterCTeImpIcmsCst90Command()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new IcmsDesonCTeChain(
                                            new RegexPatternChain(
                                                null,
                                                "14180",
                                                "<ICMS90>",
                                                "cBenef",
                                                true,
                                                ChainsConstants.cBenefCTePattern,
                                                ChainsConstants.cBenefMsgCTe),
                                            "14180",
                                            "<ICMS90>",
                                            "vICMSDeson",
                                            true,
                                            ChainsConstants.Length15,
                                            ChainsConstants.Length2),
                                        "14180",
                                        "<ICMS90>",
                                        "vCred",
                                        true,
                                        ChainsConstants.TDec_1302CTe,
                                        ChainsConstants.msgTDec_1302CTe),
                                    "14190",
                                    "<ICMS90>",
                                    "vICMS",
                                    false,
                                    ChainsConstants.TDec_1302CTe,
                                    ChainsConstants.msgTDec_1302CTe),
                                "14190",
                                "<ICMS90>",
                                "pICMS",
                                false,
                                ChainsConstants.TDec_0302CTe,
                                ChainsConstants.msgTDec_0302CTe),
                            "14190",
                            "<ICMS90>",
                            "vBC",
                            false,
                            ChainsConstants.TDec_1302CTe,
                            ChainsConstants.msgTDec_1302CTe),
                        "14190",
                        "<ICMS90>",
                        "pRedBC",
                        true,
                        ChainsConstants.TDec_0302OpcCTe,
                        ChainsConstants.msgTDec_0302OpcCTe),
                    "14190",
                    "<ICMS90>",
                    "CST",
                    false,
                    ChainsConstants.TCST90CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS90Command), verifyChain);
        }

        /// <summary>
        /// Record 14200, tag &lt;ICMSOutraUF&gt;. The fields are CST (TCST90CTeEnum, the enum
        /// ICMS90 uses), pRedBCOutraUF (true), vBCOutraUF, pICMSOutraUF, vICMSOutraUF, then the
        /// vICMSDeson/cBenef tail.
        /// </summary>
        private static void RegisterCTeImpIcmsOutraUfCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new IcmsDesonCTeChain(
                                        new RegexPatternChain(
                                            null,
                                            "14200",
                                            "<ICMSOutraUF>",
                                            "cBenef",
                                            true,
                                            ChainsConstants.cBenefCTePattern,
                                            ChainsConstants.cBenefMsgCTe),
                                        "14200",
                                        "<ICMSOutraUF>",
                                        "vICMSDeson",
                                        true,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2),
                                    "14200",
                                    "<ICMSOutraUF>",
                                    "vICMSOutraUF",
                                    false,
                                    ChainsConstants.TDec_1302CTe,
                                    ChainsConstants.msgTDec_1302CTe),
                                "14200",
                                "<ICMSOutraUF>",
                                "pICMSOutraUF",
                                false,
                                ChainsConstants.TDec_0302CTe,
                                ChainsConstants.msgTDec_0302CTe),
                            "14200",
                            "<ICMSOutraUF>",
                            "vBCOutraUF",
                            false,
                            ChainsConstants.TDec_1302CTe,
                            ChainsConstants.msgTDec_1302CTe),
                        "14200",
                        "<ICMSOutraUF>",
                        "pRedBCOutraUF",
                        true,
                        ChainsConstants.TDec_0302OpcCTe,
                        ChainsConstants.msgTDec_0302OpcCTe),
                    "14200",
                    "<ICMSOutraUF>",
                    "CST",
                    false,
                    ChainsConstants.TCST90CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMSOutraUfCommand), verifyChain);
        }

        /// <summary>
        /// Record 14210, tag &lt;ICMSSN&gt;. Two enum links: CST, also from TCST90CTeEnum, and
        /// indSN from TIndSNCTeEnum.
        /// </summary>
        private static void RegisterCTeImpICMSSNCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new EnumChain(
                        null,
                        "14210",
                        "<ICMSSN>",
                        "indSN",
                        false,
                        ChainsConstants.TIndSNCTeEnum),
                    "14210",
                    "<ICMSSN>",
                    "CST",
                    false,
                    ChainsConstants.TCST90CTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMSSNCommand), verifyChain);
        }

        /// <summary>
        /// Record 14220, tag &lt;gICMSPrevistoPagtoAntecip&gt;: one amount, vICMSPrevisto, checked
        /// by TDec_1302CTe and passed false.
        /// </summary>
        private static void RegisterCTeImpICMSPrevistoPagtoAntecipCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "14220",
                    "<gICMSPrevistoPagtoAntecip>",
                    "vICMSPrevisto",
                    false,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe));

            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMSPrevistoPagtoAntecipCommand), verifyChain);
        }

        /// <summary>
        /// Record 14400, tag &lt;imp&gt;. vTotTrib (TDec_1302CTe) is outer and infAdFisco
        /// (infAdFiscoPattern with infAdFiscoMsg) inner, both passed true.
        /// </summary>
        private static void RegisterCTeImpInfAdFiscoCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        null,
                        "14400",
                        "<imp>",
                        "infAdFisco",
                        true,
                        ChainsConstants.infAdFiscoPattern,
                        ChainsConstants.infAdFiscoMsg),
                    "14400",
                    "<imp>",
                    "vTotTrib",
                    true,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe));

            ChainSingleton.Instance.Register(typeof(CTeImpInfAdFiscoCommand), verifyChain);
        }

        /// <summary>
        /// Tag &lt;ICMSUFFim&gt;, eight links. From the outside in: vBCUFFim, pFCPUFFim,
        /// pICMSUFFim, pICMSInter, pICMSInterPart (true), vFCPUFFim, vICMSUFFim and vICMSUFIni.
        /// Apart from pICMSInterPart, all are passed false. The amounts use TDec_1302CTe.
        /// </summary>
        private static void RegisterCTeImpICMSUFFimCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                null,
                                                "14400",
                                                "<ICMSUFFim>",
                                                "vICMSUFIni",
                                                false,
                                                ChainsConstants.TDec_1302CTe,
                                                ChainsConstants.msgTDec_1302CTe),
                                            "14400",
                                            "<ICMSUFFim>",
                                            "vICMSUFFim",
                                            false,
                                            ChainsConstants.TDec_1302CTe,
                                            ChainsConstants.msgTDec_1302CTe),
                                        "14400",
                                        "<ICMSUFFim>",
                                        "vFCPUFFim",
                                        false,
                                        ChainsConstants.TDec_1302CTe,
                                        ChainsConstants.msgTDec_1302CTe),
                                    "14400",
                                    "<ICMSUFFim>",
                                    "pICMSInterPart",
                                    true,
                                    ChainsConstants.TStringCTe,
                                    ChainsConstants.msgTDec_0302CTe),
                                "14400",
                                "<ICMSUFFim>",
                                "pICMSInter",
                                false,
                                ChainsConstants.TDec_0302CTe,
                                ChainsConstants.msgTDec_0302CTe),
                            "14400",
                            "<ICMSUFFim>",
                            "pICMSUFFim",
                            false,
                            ChainsConstants.TDec_0302CTe,
                            ChainsConstants.msgTDec_0302CTe),
                        "14400",
                        "<ICMSUFFim>",
                        "pFCPUFFim",
                        false,
                        ChainsConstants.TDec_0302CTe,
                        ChainsConstants.msgTDec_0302CTe),
                    "14400",
                    "<ICMSUFFim>",
                    "vBCUFFim",
                    false,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe));

            ChainSingleton.Instance.Register(typeof(CTeImpICMSUFFimCommand), verifyChain);
        }
        /// <summary>
        /// Public, unlike the ICMS methods, so code outside RegisterAll can call it. Each call
        /// builds and registers a new chain. Record 14450: CST (Length3, Length3) and cClassTrib
        /// (Length6, Length6) are checked by NumericIntegerWithZeroChain, and indDoacao
        /// (TindDoacaoEnum, true) is innermost.
        /// </summary>
        public static void RegisterCTeImpIBSCBSCommand()
        {
            // The two numeric links take a pair of Length constants in place of a pattern. CSTReg
            // and cClassTribReg in gTribRegular use the same pairs.
            IVerifyChain verifyChain = new RecordNumberChain(
                new NumericIntegerWithZeroChain(
                    new NumericIntegerWithZeroChain(
                        new EnumChain(
                            null,
                            "14450",
                            "<IBSCBS>",
                            "indDoacao",
                            true,
                            ChainsConstants.TindDoacaoEnum),
                        "14450",
                        "<IBSCBS>",
                        "cClassTrib",
                        false,
                        ChainsConstants.Length6,
                        ChainsConstants.Length6),
                    "14450",
                    "<IBSCBS>",
                    "CST",
                    false,
                    ChainsConstants.Length3,
                    ChainsConstants.Length3));

            ChainSingleton.Instance.Register(typeof(CTeImpIBSCBSCommand), verifyChain);
        }

        /// <summary>
        /// Record 14460, tag &lt;gIBSCBS&gt;: only vBC, checked by TDec_1302CTe. The sub-group
        /// records from 14462 on each have their own public registration method.
        /// </summary>
        public static void RegisterCTeImpGIBSCBSCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "14460",
                    "<gIBSCBS>",
                    "vBC",
                    false,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe));

            ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSCommand), verifyChain);
        }
        /// <summary>
        /// Record 14462, tag &lt;gIBSUF&gt;: pIBSUF through NumericDecimalPlacesChain. In the
        /// IBS/CBS group, the percentage fields pass Length7, Length4 followed by true, Length3,
        /// Length2. The value fields pass only Length15, Length2.
        /// </summary>
        public static void RegisterCTeImpGIBSCBSgIBSUFHeaderCommand()
                {
                    // The cast gives null the static type IVerifyChain, so overload resolution
                    // picks the constructor whose first parameter is IVerifyChain. It has no
                    // effect at run time.
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)null,
                            "14462",
                            "<gIBSUF>",
                            "pIBSUF",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFHeaderCommand), verifyChain);
                }
                /// <summary>
                /// Footer on record 14462 checking vIBSUF with Length15 and Length2. Jump 2 is the
                /// single pIBSUF header link plus one.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSUFFooterCommand()
                {
                    IVerifyChain verifyChain = new JumpRecordChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)null,
                            "14462",
                            "<gIBSUF>",
                            "vIBSUF",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2),
                        2);

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFFooterCommand), verifyChain);
                }
                /// <summary>
                /// Record 14464, tag &lt;gDif&gt;. pDif (percentage arguments) is outer and vDif
                /// (value arguments) inner. The municipal and CBS gDif records, 14472 and 14482,
                /// are built the same way apart from the id.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSUFgDifCommand()
                {
                    // Casting the inner NumericDecimalPlacesChain to IVerifyChain steers overload
                    // resolution the same way the cast on null does.
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14464",
                                "<gDif>",
                                "vDif",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "14464",
                            "<gDif>",
                            "pDif",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFgDifCommand), verifyChain);
                }
                /// <summary>
                /// Record 14466, tag &lt;gDevTrib&gt;. vDevTrib is outer and pDevTrib inner;
                /// pDevTrib alone is passed true. Records 14474 and 14484 repeat this shape.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSUFgDevTribCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14466",
                                "<gDevTrib>",
                                "pDevTrib",
                                true,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "14466",
                            "<gDevTrib>",
                            "vDevTrib",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFgDevTribCommand), verifyChain);
                }
                /// <summary>
                /// Record 14468, tag &lt;gRed&gt;. pRedAliq is outer and pAliqEfet inner, both with
                /// the percentage arguments and both passed false. Records 14476 and 14486 repeat
                /// it.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSUFgRedCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14468",
                                "<gRed>",
                                "pAliqEfet",
                                false,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "14468",
                            "<gRed>",
                            "pRedAliq",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSUFgRedCommand), verifyChain);
                }
                /// <summary>
                /// Record 14470, tag &lt;gIBSMun&gt;: pIBSMun with the percentage arguments. Its
                /// footer jumps by 2.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSMunHeaderCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)null,
                            "14470",
                            "<gIBSMun>",
                            "pIBSMun",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMunHeaderCommand), verifyChain);
                }
                /// <summary>
                /// Footer on record 14470 checking vIBSMun. Jump 2 is one header link plus one.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSMunFooterCommand()
                {
                    IVerifyChain verifyChain = new JumpRecordChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)null,
                            "14470",
                            "<gIBSMun>",
                            "vIBSMun",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2),
                        2);

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMunFooterCommand), verifyChain);
                }
                /// <summary>
                /// Record 14472: the municipal gDif, identical in shape to 14464.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSMungDifCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14472",
                                "<gDif>",
                                "vDif",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "14472",
                            "<gDif>",
                            "pDif",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMungDifCommand), verifyChain);
                }
                /// <summary>
                /// Record 14474: the municipal gDevTrib, where only pDevTrib is passed true.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSMungDevTribCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14474",
                                "<gDevTrib>",
                                "pDevTrib",
                                true,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "14474",
                            "<gDevTrib>",
                            "vDevTrib",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMungDevTribCommand), verifyChain);
                }
                /// <summary>
                /// Record 14478, tag &lt;gIBSCBS&gt;: vIBS with Length15 and Length2. RegisterAll
                /// calls this between the municipal gDevTrib (14474) and gRed (14476)
                /// registrations.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSvIBSCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)null,
                            "14478",
                            "<gIBSCBS>",
                            "vIBS",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSvIBSCommand), verifyChain);
                }
                /// <summary>
                /// Record 14476: the municipal gRed, with pRedAliq and pAliqEfet.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgIBSMungRedCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14476",
                                "<gRed>",
                                "pAliqEfet",
                                false,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "14476",
                            "<gRed>",
                            "pRedAliq",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgIBSMungRedCommand), verifyChain);
                }
                /// <summary>
                /// Record 14480, tag &lt;gCBS&gt;: pCBS with the percentage arguments. Its footer
                /// jumps by 2.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgCBSHeaderCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)null,
                            "14480",
                            "<gCBS>",
                            "pCBS",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSHeaderCommand), verifyChain);
                }
                /// <summary>
                /// Footer on record 14480 checking vCBS. Jump 2 is one header link plus one.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgCBSFooterCommand()
                {
                    IVerifyChain verifyChain = new JumpRecordChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)null,
                            "14480",
                            "<gCBS>",
                            "vCBS",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2),
                        2);

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSFooterCommand), verifyChain);
                }
                /// <summary>
                /// Record 14482: the CBS gDif, same shape as 14464 and 14472.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgCBSgDifCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14482",
                                "<gDif>",
                                "vDif",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "14482",
                            "<gDif>",
                            "pDif",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgDifCommand), verifyChain);
                }
                /// <summary>
                /// Record 14484: the CBS gDevTrib, with pDevTrib passed true.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgCBSgDevTribCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14484",
                                "<gDevTrib>",
                                "pDevTrib",
                                true,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "14484",
                            "<gDevTrib>",
                            "vDevTrib",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgDevTribCommand), verifyChain);
                }
                /// <summary>
                /// Record 14486: the CBS gRed, with two percentage links.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgCBSgRedCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14486",
                                "<gRed>",
                                "pAliqEfet",
                                false,
                                ChainsConstants.Length7,
                                ChainsConstants.Length4,
                                true,
                                ChainsConstants.Length3,
                                ChainsConstants.Length2),
                            "14486",
                            "<gRed>",
                            "pRedAliq",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgRedCommand), verifyChain);
                }
                /// <summary>
                /// Record 14488, tag &lt;gALCZFMCBS&gt;. pAliqEfetRegCBS (percentage) is outer and
                /// vTribRegCBS (value) inner. These are the same field names that end the
                /// gTribRegular chain on 14490.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgCBSgALCZFMCBSCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14488",
                                "<gALCZFMCBS>",
                                "vTribRegCBS",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "14488",
                            "<gALCZFMCBS>",
                            "pAliqEfetRegCBS",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgCBSgALCZFMCBSCommand), verifyChain);
                }
                /// <summary>
                /// Record 14490, tag &lt;gTribRegular&gt;, eight links. CSTReg (Length3, Length3)
                /// and cClassTribReg (Length6, Length6) are checked by NumericIntegerWithZeroChain.
                /// Then, from the outside in, come rate/value pairs for IBSUF, IBSMun and CBS. All
                /// eight are passed false.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgTribRegularCommand()
                {
                    // Each rate link passes the percentage arguments (Length7, Length4, true,
                    // Length3, Length2) and each value link passes Length15 and Length2,
                    // alternating down to vTribRegCBS innermost.
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericIntegerWithZeroChain(
                                new NumericIntegerWithZeroChain(
                                    new NumericDecimalPlacesChain(
                                        (IVerifyChain)new NumericDecimalPlacesChain(
                                            (IVerifyChain)new NumericDecimalPlacesChain(
                                                (IVerifyChain)new NumericDecimalPlacesChain(
                                                    (IVerifyChain)new NumericDecimalPlacesChain(
                                                        (IVerifyChain)new NumericDecimalPlacesChain(
                                                            (IVerifyChain)null,
                                                            "14490",
                                                            "<gTribRegular>",
                                                            "vTribRegCBS",
                                                            false,
                                                            ChainsConstants.Length15,
                                                            ChainsConstants.Length2),
                                                        "14490",
                                                        "<gTribRegular>",
                                                        "pAliqEfetRegCBS",
                                                        false,
                                                        ChainsConstants.Length7,
                                                        ChainsConstants.Length4,
                                                        true,
                                                        ChainsConstants.Length3,
                                                        ChainsConstants.Length2),
                                                    "14490",
                                                    "<gTribRegular>",
                                                    "vTribRegIBSMun",
                                                    false,
                                                    ChainsConstants.Length15,
                                                    ChainsConstants.Length2),
                                                "14490",
                                                "<gTribRegular>",
                                                "pAliqEfetRegIBSMun",
                                                false,
                                                ChainsConstants.Length7,
                                                ChainsConstants.Length4,
                                                true,
                                                ChainsConstants.Length3,
                                                ChainsConstants.Length2),
                                            "14490",
                                            "<gTribRegular>",
                                            "vTribRegIBSUF",
                                            false,
                                            ChainsConstants.Length15,
                                            ChainsConstants.Length2),
                                        "14490",
                                        "<gTribRegular>",
                                        "pAliqEfetRegIBSUF",
                                        false,
                                        ChainsConstants.Length7,
                                        ChainsConstants.Length4,
                                        true,
                                        ChainsConstants.Length3,
                                        ChainsConstants.Length2),
                                    "14490",
                                    "<gTribRegular>",
                                    "cClassTribReg",
                                    false,
                                    ChainsConstants.Length6,
                                    ChainsConstants.Length6),
                                "14490",
                                "<gTribRegular>",
                                "CSTReg",
                                false,
                                ChainsConstants.Length3,
                                ChainsConstants.Length3));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgTribRegularCommand), verifyChain);
                }
                /// <summary>
                /// Record 14505, tag &lt;gTribCompraGov&gt;. Six links form rate/value pairs for
                /// IBSUF, IBSMun and CBS, in the same order as gTribRegular, but without the CST
                /// and class links.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgTribCompraGovCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)new NumericDecimalPlacesChain(
                                    (IVerifyChain)new NumericDecimalPlacesChain(
                                        (IVerifyChain)new NumericDecimalPlacesChain(
                                            (IVerifyChain)new NumericDecimalPlacesChain(
                                                (IVerifyChain)null,
                                                "14505",
                                                "<gTribCompraGov>",
                                                "vTribCBS",
                                                false,
                                                ChainsConstants.Length15,
                                                ChainsConstants.Length2),
                                            "14505",
                                            "<gTribCompraGov>",
                                            "pAliqCBS",
                                            false,
                                            ChainsConstants.Length7,
                                            ChainsConstants.Length4,
                                            true,
                                            ChainsConstants.Length3,
                                            ChainsConstants.Length2),
                                        "14505",
                                        "<gTribCompraGov>",
                                        "vTribIBSMun",
                                        false,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2),
                                    "14505",
                                    "<gTribCompraGov>",
                                    "pAliqIBSMun",
                                    false,
                                    ChainsConstants.Length7,
                                    ChainsConstants.Length4,
                                    true,
                                    ChainsConstants.Length3,
                                    ChainsConstants.Length2),
                                "14505",
                                "<gTribCompraGov>",
                                "vTribIBSUF",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "14505",
                            "<gTribCompraGov>",
                            "pAliqIBSUF",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2));

                    ChainSingleton.Instance.Register(typeof(CTeImpGIBSCBSgTribCompraGovCommand), verifyChain);
                }
                /// <summary>
                /// Record 14510, tag &lt;gEstornoCred&gt;. vIBSEstCred is outer and vCBSEstCred
                /// inner, both value fields with Length15 and Length2.
                /// </summary>
                public static void RegisterCTeImpGIBSCBSgEstornoCredCommand()
                {
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            (IVerifyChain)new NumericDecimalPlacesChain(
                                (IVerifyChain)null,
                                "14510",
                                "<gEstornoCred>",
                                "vCBSEstCred",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2),
                            "14510",
                            "<gEstornoCred>",
                            "vIBSEstCred",
                            false,
                            ChainsConstants.Length15,
                            ChainsConstants.Length2));

                    // The type registered is CTeImpIBSCBSgEstornoCredCommand, whose name differs
                    // from this method's GIBSCBS wording.
                    ChainSingleton.Instance.Register(typeof(CTeImpIBSCBSgEstornoCredCommand), verifyChain);
                }
        /// <summary>
        /// Record 14305, tag &lt;imp&gt;: vTotDFe as a value field with Length15 and Length2,
        /// passed false.
        /// </summary>
        public static void RegisterCTeImpVTotDFeCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new NumericDecimalPlacesChain(
                    (IVerifyChain)null,
                    "14305",
                    "<imp>",
                    "vTotDFe",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2));

            ChainSingleton.Instance.Register(typeof(CTeImpVTotDFeCommand), verifyChain);
        }

        /// <summary>
        /// Record 14900, tag &lt;pgto&gt;. From the outside in: nPag (TnPag), idTransacao (2 and
        /// 35), tpMeioPgto (TMeioPgto), CNPJReceb and CNPJBasePSP (TCnpjBaseRTC). All are passed
        /// false.
        /// </summary>
        public static void RegisterCTePgtoVincPgtoCommand()
                {
                    // CNPJReceb goes through CnpjChain, while CNPJBasePSP is matched only by the
                    // TCnpjBaseRTC pattern. The two identifiers are therefore validated by
                    // different mechanisms.
                    IVerifyChain verifyChain = new RecordNumberChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    new CnpjChain(
                                        new RegexPatternChain(
                                            null,
                                            "14900",
                                            "<pgto>",
                                            "CNPJBasePSP",
                                            false,
                                            ChainsConstants.TCnpjBaseRTC,
                                            ChainsConstants.msgTCnpjBaseRTC),
                                        "14900",
                                        "<pgto>",
                                        "CNPJReceb",
                                        false),
                                    "14900",
                                    "<pgto>",
                                    "tpMeioPgto",
                                    false,
                                    ChainsConstants.TMeioPgto,
                                    ChainsConstants.msgTMeioPgto),
                                "14900",
                                "<pgto>",
                                "idTransacao",
                                false,
                                2,
                                35,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "14900",
                            "<pgto>",
                            "nPag",
                            false,
                            ChainsConstants.TnPag,
                            ChainsConstants.msgTnPag));

                    ChainSingleton.Instance.Register(typeof(CTePgtoVincPgtoCommand), verifyChain);
                }

        /// <summary>
        /// Record 15100, tag &lt;infCarga&gt;. vCarga (TDec_1302CTe, true) is outermost, then
        /// proPred (1 and 60, false), then xOutCat (1 and 30, true). Three links, so the footer
        /// jumps by 4.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCargaHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            null,
                            "15100",
                            "<infCarga>",
                            "xOutCat",
                            true,
                            1,
                            30,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "15100",
                        "<infCarga>",
                        "proPred",
                        false,
                        1,
                        60,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "15100",
                    "<infCarga>",
                    "vCarga",
                    true,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 15110, tag &lt;infQ&gt;. The fields are cUnid (TcUnidCTeEnum), tpMed (1 and 20)
        /// and qCarga. qCarga is checked by TDec_1104CTe rather than the TDec_1302CTe used for
        /// money values.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCargaInfQHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new CharactersRegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "15110",
                            "<infQ>",
                            "qCarga",
                            false,
                            ChainsConstants.TDec_1104CTe,
                            ChainsConstants.msgTDec_1104CTe),
                        "15110",
                        "<infQ>",
                        "tpMed",
                        false,
                        1,
                        20,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "15110",
                    "<infQ>",
                    "cUnid",
                    false,
                    ChainsConstants.TcUnidCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaInfQHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Footer on record 15100 checking vCargaAverb with TDec_1302OpcCTe, passed true. Jump 4 is
        /// the three header links plus one.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCargaFooterCommand()
        {
            IVerifyChain verifyChain = new JumpRecordChain(
                new RegexPatternChain(
                    null,
                    "15100",
                    "<infCarga>",
                    "vCargaAverb",
                    true,
                    ChainsConstants.TDec_1302OpcCTe,
                    ChainsConstants.msgTDec_1302OpcCTe),
                4);

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 15210, tag &lt;infNF&gt;, 16 links. From the outside in: nRoma and nPed (1 and
        /// 20, true), mod (TModNFCTeEnum), serie (1 and 3), nDoc (1 and 20), dEmi, vBC, vICMS,
        /// vBCST, vST, vProd, vNF, nCFOP, nPeso (TDec_1203OpcCTe, true), PIN (true) and dPrev
        /// (true) innermost.
        /// </summary>
        private static void RegisterCTeRemInfNFHeaderCommand()
        {
            // The five money fields vBC to vNF share TDec_1302CTe. nCFOP reuses TCFOPCTe, the same
            // pattern as the ide CFOP.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        new EnumChain(
                            new CharactersRegexPatternChain(
                                new CharactersRegexPatternChain(
                                    new RegexPatternChain(
                                        new RegexPatternChain(
                                            new RegexPatternChain(
                                                new RegexPatternChain(
                                                    new RegexPatternChain(
                                                        new RegexPatternChain(
                                                            new RegexPatternChain(
                                                                new RegexPatternChain(
                                                                    new RegexPatternChain(
                                                                        new RegexPatternChain(
                                                                            new RegexPatternChain(
                                                                                null,
                                                                                "15210",
                                                                                "<infNF>",
                                                                                "dPrev",
                                                                                true,
                                                                                ChainsConstants.TDataCTe,
                                                                                ChainsConstants.msgTDataCTe),
                                                                            "15210",
                                                                            "<infNF>",
                                                                            "PIN",
                                                                            true,
                                                                            ChainsConstants.TPINCTe,
                                                                            ChainsConstants.msgTPINCTe),
                                                                        "15210",
                                                                        "<infNF>",
                                                                        "nPeso",
                                                                        true,
                                                                        ChainsConstants.TDec_1203OpcCTe,
                                                                        ChainsConstants.msgTDec_1203OpcCTe),
                                                                    "15210",
                                                                    "<infNF>",
                                                                    "nCFOP",
                                                                    false,
                                                                    ChainsConstants.TCFOPCTe,
                                                                    ChainsConstants.msgTCFOPCTe),
                                                                "15210",
                                                                "<infNF>",
                                                                "vNF",
                                                                false,
                                                                ChainsConstants.TDec_1302CTe,
                                                                ChainsConstants.msgTDec_1302CTe),
                                                            "15210",
                                                            "<infNF>",
                                                            "vProd",
                                                            false,
                                                            ChainsConstants.TDec_1302CTe,
                                                            ChainsConstants.msgTDec_1302CTe),
                                                        "15210",
                                                        "<infNF>",
                                                        "vST",
                                                        false,
                                                        ChainsConstants.TDec_1302CTe,
                                                        ChainsConstants.msgTDec_1302CTe),
                                                    "15210",
                                                    "<infNF>",
                                                    "vBCST",
                                                    false,
                                                    ChainsConstants.TDec_1302CTe,
                                                    ChainsConstants.msgTDec_1302CTe),
                                                "15210",
                                                "<infNF>",
                                                "vICMS",
                                                false,
                                                ChainsConstants.TDec_1302CTe,
                                                ChainsConstants.msgTDec_1302CTe),
                                            "15210",
                                            "<infNF>",
                                            "vBC",
                                            false,
                                            ChainsConstants.TDec_1302CTe,
                                            ChainsConstants.msgTDec_1302CTe),
                                        "15210",
                                        "<infNF>",
                                        "dEmi",
                                        false,
                                        ChainsConstants.TDataCTe,
                                        ChainsConstants.msgTDataCTe),
                                    "15210",
                                    "<infNF>",
                                    "nDoc",
                                    false,
                                    1,
                                    20,
                                    ChainsConstants.TStringCTe,
                                    ChainsConstants.msgTStringCTe),
                                "15210",
                                "<infNF>",
                                "serie",
                                false,
                                1,
                                3,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "15210",
                            "<infNF>",
                            "mod",
                            false,
                            ChainsConstants.TModNFCTeEnum),
                        "15210",
                        "<infNF>",
                        "nPed",
                        true,
                        1,
                        20,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "15210",
                    "<infNF>",
                    "nRoma",
                    true,
                    1,
                    20,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            // Bound to CTeInfCTeNormInfDocInfNFHeaderCommand, although the method name uses Rem.
            // Its transport-unit records derive from the NF base id.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 15240. chave (TChDFeRTC, false) is outermost, PIN (true) comes next, and dPrev
        /// (TDataCTe, true) is innermost.
        /// </summary>
        private static void RegisterCTeRemInfNFeCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "15240",
                            "<infNF>",
                            "dPrev",
                            true,
                            ChainsConstants.TDataCTe,
                            ChainsConstants.msgTDataCTe),
                        "15240",
                        "<infNFe>",
                        "PIN",
                        true,
                        ChainsConstants.TPINCTe,
                        ChainsConstants.msgTPINCTe),
                    "15240",
                    "<infNFe>",
                    "chave",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            // Bound to CTeInfCTeNormInfDocInfNFeHeaderCommand. The NFe transport-unit records use
            // the NFe base id.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 15270, tag &lt;infOutros&gt;. tpDoc (TTpDocInfOutrosCTeEnum) is the only link
        /// passed false. descOutros (1 and 100), nDoc (1 and 20), dEmi, vDocFisc (TDec_1302OpcCTe)
        /// and dPrev are all passed true.
        /// </summary>
        private static void RegisterCTeRemInfOutrosCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        null,
                                        "15270",
                                        "<infNF>",
                                        "dPrev",
                                        true,
                                        ChainsConstants.TDataCTe,
                                        ChainsConstants.msgTDataCTe),
                                    "15270",
                                    "<infOutros>",
                                    "vDocFisc",
                                    true,
                                    ChainsConstants.TDec_1302OpcCTe,
                                    ChainsConstants.msgTDec_1302OpcCTe),
                                "15270",
                                "<infOutros>",
                                "dEmi",
                                true,
                                ChainsConstants.TDataCTe,
                                ChainsConstants.msgTDataCTe),
                            "15270",
                            "<infOutros>",
                            "nDoc",
                            true,
                            1,
                            20,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "15270",
                        "<infOutros>",
                        "descOutros",
                        true,
                        1,
                        100,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "15270",
                    "<infOutros>",
                    "tpDoc",
                    false,
                    ChainsConstants.TTpDocInfOutrosCTeEnum));

            // Bound to CTeInfCTeNormInfDocInfOutrosHeaderCommand. Its unit records use the
            // infOutros base id.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 15290, tag &lt;infDCe&gt;: one key, chave, checked by TChDFeRTC and passed true.
        /// The method name has no Register prefix, but RegisterAll calls it like the others.
        /// </summary>
        private static void CTeInfCTeNormInfDocInfDCeCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                   null,
                   "15290",
                   "<infDCe>",
                   "chave",
                   true,
                   ChainsConstants.TChDFeRTC,
                   ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfDCeCommand), verifyChain);
        }

        /// <summary>
        /// Derives four record ids from the NF base id: base+2 for the transport-unit header, +4
        /// for its seals, +6 for the nested cargo-unit header and +8 for that cargo unit's seals.
        /// For a base of 100 that gives "102", "104", "106" and "108". Integer ToString writes
        /// plain digits with no padding, so a base of 15 yields "17".
        /// </summary>
        private static void RegisterCTeInfCTeInfCTeNormInfNFInfUnidTranspCommand(int id)
        {
            // Each helper call constructs a new chain, so the three document kinds never share
            // chain objects even though their rules are identical.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspHeader((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand), ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp((id + 4).ToString()));
            // The cargo-unit builders used here are the same ones the InfUnidCarga methods call
            // with offsets 10 and 12. Only the record id separates a cargo unit inside a transport
            // unit from one directly under the document.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 6).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 8).ToString()));
        }

        /// <summary>
        /// Applies the same +2 to +8 offsets to the NFe base id. The resulting chains differ from
        /// the NF ones only in record id and command type.
        /// </summary>
        private static void RegisterCTeInfCTeInfCTeNormInfNFeInfUnidTranspCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspHeader((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand), ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp((id + 4).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 6).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 8).ToString()));
        }

        /// <summary>
        /// Applies the same offsets to the infOutros base id, for transport units listed under an
        /// infOutros document.
        /// </summary>
        private static void RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidTranspCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspHeader((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand), ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp((id + 4).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 6).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 8).ToString()));
        }

        /// <summary>
        /// Uses offsets 10 and 12 for cargo units directly under an NF document. For a base of 100
        /// the ids are "110" and "112", clear of the 102 to 108 the transport-unit records take.
        /// </summary>
        private static void RegisterCTeInfCTeInfCTeNormInfNFInfUnidCargaCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 10).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 12).ToString()));
        }

        /// <summary>
        /// Uses offsets 10 and 12 on the NFe base id, with the same two cargo-unit builders.
        /// </summary>
        private static void RegisterCTeInfCTeInfCTeNormInfNFeInfUnidCargaCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 10).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 12).ToString()));
        }

        /// <summary>
        /// Uses offsets 10 and 12 on the infOutros base id. This completes the six derived ids for
        /// that document kind.
        /// </summary>
        private static void RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidCargaCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 10).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 12).ToString()));
        }

        /// <summary>
        /// Returns a freshly built chain on each call. From the outside in: tpUnidTransp
        /// (TtipoUnidTranspCTeEnum, false), idUnidTransp (TContainerCTe, false) and qtdRat
        /// (TDec_0302_0303CTe, true). The computed id is passed to every link.
        /// </summary>
        private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspHeader(string id)
        {
            // Here the tag argument repeats the bare field name instead of an angle-bracketed
            // group tag, unlike the fixed-id registrations. The record id is the only string that
            // varies between callers.
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            id,
                            "qtdRat",
                            "qtdRat",
                            true,
                            ChainsConstants.TDec_0302_0303CTe,
                            ChainsConstants.msgTDec_0302_0303CTe),
                        id,
                        "idUnidTransp",
                        "idUnidTransp",
                        false,
                        ChainsConstants.TContainerCTe,
                        ChainsConstants.msgTContainerCTe),
                    id,
                    "tpUnidTransp",
                    "tpUnidTransp",
                    false,
                    ChainsConstants.TtipoUnidTranspCTeEnum));

            // The chain is returned unregistered; the caller decides which command type it is
            // bound to.
            return verifyChain;
        }

        /// <summary>
        /// Builds a one-link chain for nLacre under tag lacUnidTransp, with length arguments 1 and
        /// 20, passed false. Callers use it at offset 4.
        /// </summary>
        private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp(string id)
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        null,
                        id,
                        "lacUnidTransp",
                        "nLacre",
                        false,
                        1,
                        20,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe));
            return verifyChain;
        }

        /// <summary>
        /// Mirrors the transport-unit header builder with tpUnidCarga (TtipoUnidCargaCTeEnum),
        /// idUnidCarga and qtdRat. It serves cargo units nested in a transport unit (offset 6) and
        /// cargo units directly under the document (offset 10).
        /// </summary>
        private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader(string id)
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            id,
                            "qtdRat",
                            "qtdRat",
                            true,
                            ChainsConstants.TDec_0302_0303CTe,
                            ChainsConstants.msgTDec_0302_0303CTe),
                        id,
                        "idUnidCarga",
                        "idUnidCarga",
                        false,
                        ChainsConstants.TContainerCTe,
                        ChainsConstants.msgTContainerCTe),
                    id,
                    "tpUnidCarga",
                    "tpUnidCarga",
                    false,
                    ChainsConstants.TtipoUnidCargaCTeEnum));

            return verifyChain;
        }

        /// <summary>
        /// Builds nLacre under tag lacUnidCarga, with length arguments 1 and 20. Used at offsets 8
        /// and 12.
        /// </summary>
        private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga(string id)
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                    new CharactersRegexPatternChain(
                        null,
                        id,
                        "lacUnidCarga",
                        "nLacre",
                        false,
                        1,
                        20,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe));

            return verifyChain;
        }

        /// <summary>
        /// Record 15310, tag &lt;emiDocAnt&gt;. From the outside in: CNPJ/CPF, IE (TIeCTe), UF
        /// (TUfCTeEnum) and xNome (1 and 60). All are passed false, so IE is false here where the
        /// party headers pass true.
        /// </summary>
        private static void RegisterCTeInfCTeNormDocAntEmiHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjCpfChain(
                    new RegexPatternChain(
                        new EnumChain(
                            new CharactersRegexPatternChain(
                                null,
                                "15310",
                                "<emiDocAnt>",
                                "xNome",
                                false,
                                1,
                                60,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "15310",
                            "<emiDocAnt>",
                            "UF",
                            false,
                            ChainsConstants.TUfCTeEnum),
                        "15310",
                        "<emiDocAnt>",
                        "IE",
                        false,
                        ChainsConstants.TIeCTe,
                        ChainsConstants.msgTIeCTe),
                    "15310",
                    "<emiDocAnt>",
                    "CNPJ/CPF",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDocAntEmiHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 15321, tag &lt;idDocAntPap&gt;. The fields are tpDoc (TTpDocIdDocAntPapCTeEnum),
        /// serie (1 and 3), subser (1 and 2, true), nDoc (1 and 30) and dEmi (TDataCTe). Only
        /// subser is passed true.
        /// </summary>
        private static void RegisterCTeInfCTeNormDocAntEmiIdPapCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    null,
                                    "15321",
                                    "<idDocAntPap>",
                                    "dEmi",
                                    false,
                                    ChainsConstants.TDataCTe,
                                    ChainsConstants.msgTDataCTe),
                                "15321",
                                "<idDocAntPap>",
                                "nDoc",
                                false,
                                1,
                                30,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "15321",
                            "<idDocAntPap>",
                            "subser",
                            true,
                            1,
                            2,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "15321",
                        "<idDocAntPap>",
                        "serie",
                        false,
                        1,
                        3,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "15321",
                    "<idDocAntPap>",
                    "tpDoc",
                    false,
                    ChainsConstants.TTpDocIdDocAntPapCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDocAntEmiIdPapCommand), verifyChain);
        }

        /// <summary>
        /// Record 15322, tag &lt;idDocAntEle&gt;: chCTe alone, checked by TChDFeRTC.
        /// </summary>
        private static void RegisterCTeInfCTeNormDocAntEmiIdEleCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                    new RegexPatternChain(
                        null,
                        "15322",
                        "<idDocAntEle>",
                        "chCTe",
                        false,
                        ChainsConstants.TChDFeRTC,
                        ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDocAntEmiIdEleCommand), verifyChain);
        }

        /// <summary>
        /// Record 15900, tag &lt;infModal&gt;: versaoModal checked by TVersaoModalCTe400 with
        /// msgVersaoModalCTe400.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfModalCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                    new RegexPatternChain(
                        null,
                        "15900",
                        "<infModal>",
                        "versaoModal",
                        false,
                        ChainsConstants.TVersaoModalCTe400,
                        ChainsConstants.msgVersaoModalCTe400));

            // Bound to CTeInfModalHeaderCommand, a type name without the InfCTeNorm segment the
            // method name has.
            ChainSingleton.Instance.Register(typeof(CTeInfModalHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 16000, tag &lt;rodo&gt;: RNTRC checked by TRNTRCCTe, passed false.
        /// </summary>
        private static void RegisterCTeInfCTeNormRodoHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                    new RegexPatternChain(
                        null,
                        "16000",
                        "<rodo>",
                        "RNTRC",
                        false,
                        ChainsConstants.TRNTRCCTe,
                        ChainsConstants.msgTRNTRCCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 16200, tag &lt;occ&gt;. serie (1 and 3, true) is outer, then nOcc (TnOccCTe),
        /// then dEmi (TDataCTe) innermost.
        /// </summary>
        private static void RegisterCTeInfCTeNormRodoOccHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "16200",
                            "<occ>",
                            "dEmi",
                            false,
                            ChainsConstants.TDataCTe,
                            ChainsConstants.msgTDataCTe),
                        "16200",
                        "<occ>",
                        "nOcc",
                        false,
                        ChainsConstants.TnOccCTe,
                        ChainsConstants.msgTnOccCTe),
                    "16200",
                    "<occ>",
                    "serie",
                    true,
                    1,
                    3,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoOccHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 16210, tag &lt;emiOcc&gt;. From the outside in: CNPJ (CnpjChain, which accepts
        /// only a CNPJ field name), cInt (1 and 10, true), IE (TIeCTe), UF and fone (true).
        /// </summary>
        private static void RegisterCTeInfCTeNormRodoOccEmiOccCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjChain(
                    new CharactersRegexPatternChain(
                        new RegexPatternChain(
                            new EnumChain(
                                new RegexPatternChain(
                                    null,
                                    "16210",
                                    "<emiOcc>",
                                    "fone",
                                    true,
                                    ChainsConstants.TFoneCTe,
                                    ChainsConstants.msgTFoneCTe),
                                "16210",
                                "<emiOcc>",
                                "UF",
                                false,
                                ChainsConstants.TUfCTeEnum),
                            "16210",
                            "<emiOcc>",
                            "IE",
                            false,
                            ChainsConstants.TIeCTe,
                            ChainsConstants.msgTIeCTe),
                        "16210",
                        "<emiOcc>",
                        "cInt",
                        true,
                        1,
                        10,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "16210",
                    "<emiOcc>",
                    "CNPJ",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoOccEmiOccCommand), verifyChain);
        }

        /// <summary>
        /// Record 17000, tag &lt;aereo&gt;. nMinu (TnMinuCTe, true) is outer, then nOCA (TnOCACTe,
        /// true), then dPrevAereo (TDataCTe, false) innermost.
        /// </summary>
        private static void RegisterCTeInfCTeNormAereoHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "17000",
                            "<aereo>",
                            "dPrevAereo",
                            false,
                            ChainsConstants.TDataCTe,
                            ChainsConstants.msgTDataCTe),
                        "17000",
                        "<aereo>",
                        "nOCA",
                        true,
                        ChainsConstants.TnOCACTe,
                        ChainsConstants.msgTnOCACTe),
                    "17000",
                    "<aereo>",
                    "nMinu",
                    true,
                    ChainsConstants.TnMinuCTe,
                    ChainsConstants.msgTnMinuCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 17100, tag &lt;natCarga&gt;: xDime with length arguments 5 and 14, passed true.
        /// These are the only 5 and 14 arguments in this class.
        /// </summary>
        private static void RegisterCTeInfCTeNormAereoNatCargaCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(

                new CharactersRegexPatternChain(
                    null,
                    "17100",
                    "<natCarga>",
                    "xDime",
                    true,
                    5,
                    14,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            // Bound to CTeInfCTeNormNatCargaHeaderCommand; the type name has no Aereo segment.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormNatCargaHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 17110, also tag &lt;natCarga&gt;: cInfManu from TCInfManuCTeEnum, passed false.
        /// </summary>
        private static void RegisterCTeInfCTeNormAereoNatCargaCInfManuCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(

                new EnumChain(
                    null,
                    "17110",
                    "<natCarga>",
                    "cInfManu",
                    false,
                    ChainsConstants.TCInfManuCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormNatCargaCInfManuCommand), verifyChain);
        }

        /// <summary>
        /// Record 17200, tag &lt;tarifa&gt;. CL (TClCTeEnum) is outer, cTar (1 and 4, true) comes
        /// next, and vTar (TDec_1302CTe, false) is innermost.
        /// </summary>
        private static void RegisterCTeInfCTeNormAereoTarifaCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new CharactersRegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "17200",
                            "<tarifa>",
                            "vTar",
                            false,
                            ChainsConstants.TDec_1302CTe,
                            ChainsConstants.msgTDec_1302OpcCTe),
                        "17200",
                        "<tarifa>",
                        "cTar",
                        true,
                        1,
                        4,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "17200",
                    "<tarifa>",
                    "CL",
                    false,
                    ChainsConstants.TClCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoTarifaCommand), verifyChain);
        }

        /// <summary>
        /// Record 17400, tag &lt;peri&gt;. nONU (TnONUCTe) is outer and qTotEmb (1 and 20) inner.
        /// qTotEmb is checked as text, not as a number.
        /// </summary>
        private static void RegisterCTeInfCTeNormAereoPeriCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "17400",
                        "<peri>",
                        "qTotEmb",
                        false,
                        1,
                        20,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "17400",
                    "<peri>",
                    "nONU",
                    false,
                    ChainsConstants.TnONUCTe,
                    ChainsConstants.msgTnONUCTe));

            // Bound to CTeInfCTeNormAereoPeriHeaderCommand.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoPeriHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 17310, tag &lt;infTotAP&gt;. qTotProd (TDec_1104CTe) is outer and uniAP
        /// (TUniAPCTeEnum) inner, both passed false.
        /// </summary>
        private static void RegisterCTeInfCTeNormAereoPeriInfTotAPCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new EnumChain(
                        null,
                        "17310",
                        "<infTotAP>",
                        "uniAP",
                        false,
                        ChainsConstants.TUniAPCTeEnum),
                    "17310",
                    "<infTotAP>",
                    "qTotProd",
                    false,
                    ChainsConstants.TDec_1104CTe,
                    ChainsConstants.msgTDec_1104CTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoPeriInfTotAPCommand), verifyChain);
        }

        /// <summary>
        /// Record 18000, tag &lt;aquav&gt;. vPrest and vAFRMM (TDec_1302CTe) are outer and xNavio
        /// (1 and 60) inner, all passed false. Three links, so the middle chain on this record
        /// jumps by 4.
        /// </summary>
        private static void RegisterCTeInfCTeNormAquavHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            null,
                            "18000",
                            "<aquav>",
                            "xNavio",
                            false,
                            1,
                            60,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "18000",
                        "<aquav>",
                        "vAFRMM",
                        false,
                        ChainsConstants.TDec_1302CTe,
                        ChainsConstants.msgTDec_1302CTe),
                    "18000",
                    "<aquav>",
                    "vPrest",
                    false,
                    ChainsConstants.TDec_1302CTe,
                    ChainsConstants.msgTDec_1302CTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Second chain on record 18000. nViag (TnViagCTe, true) is outer, then direc
        /// (TDirecCTeEnum), irin (1 and 10) and tpNav (EnumTpNav, true).
        /// </summary>
        private static void RegisterCTeInfCTeNormAquavMiddleCommand()
        {
            // Jump 4 is the three aquav header links plus one, the same relation the footers keep
            // with their headers.
            IVerifyChain verifyChain = new JumpRecordChain(
                new RegexPatternChain(
                        new EnumChain(
                                new CharactersRegexPatternChain(
                                        new EnumChain(
                                                null,
                                                "18000",
                                                "<aquav>",
                                                "tpNav",
                                                true,
                                                ChainsConstants.EnumTpNav),
                                        "18000",
                                        "<aquav>",
                                        "irin",
                                        false,
                                        1,
                                        10,
                                        ChainsConstants.TStringCTe,
                                        ChainsConstants.msgTStringCTe),
                                "18000",
                                "<aquav>",
                                "direc",
                                false,
                                ChainsConstants.TDirecCTeEnum),
                        "18000",
                        "<aquav>",
                        "nViag",
                        true,
                        ChainsConstants.TnViagCTe,
                        ChainsConstants.msgTnViagCTe),
                    4);

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavMiddleCommand), verifyChain);
        }

        /// <summary>
        /// Record 18050, tag &lt;balsa&gt;: xBalsa with length arguments 1 and 60.
        /// </summary>
        private static void RegisterCTeInfCTeNormAquavBalsaCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "18050",
                    "<balsa>",
                    "xBalsa",
                    false,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavBalsaCommand), verifyChain);
        }

        /// <summary>
        /// Record 18100, tag &lt;nCont&gt;: nCont with length arguments 1 and 20.
        /// </summary>
        private static void RegisterCTeInfCTeNormAquavDetContHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "18100",
                    "<nCont>",
                    "nCont",
                    false,
                    1,
                    20,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 18110, tag &lt;nLacre&gt;: nLacre with 1 and 20, the same limits the unit-seal
        /// builders use.
        /// </summary>
        private static void RegisterCTeInfCTeNormAquavDetContLacreCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "18110",
                    "<nLacre>",
                    "nLacre",
                    false,
                    1,
                    20,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContLacreCommand), verifyChain);
        }

        /// <summary>
        /// Record 18123, tag &lt;infNF&gt;. serie (1 and 3) is outer, nDoc (1 and 20) next, and
        /// unidRat (TDec_0302_0303CTe, true) innermost.
        /// </summary>
        private static void RegisterCTeInfCTeNormAquavDetContInfDocInfNFCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "18123",
                            "<infNF>",
                            "unidRat",
                            true,
                            ChainsConstants.TDec_0302_0303CTe,
                            ChainsConstants.msgTDec_0302_0303CTe),
                        "18123",
                        "<infNF>",
                        "nDoc",
                        false,
                        1,
                        20,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "18123",
                    "<infNF>",
                    "serie",
                    false,
                    1,
                    3,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContInfDocInfNFCommand), verifyChain);
        }

        /// <summary>
        /// Record 18126, tag &lt;infNFe&gt;. chave (TChDFeRTC) is outer and unidRat (true) inner.
        /// </summary>
        private static void RegisterCTeInfCTeNormAquavDetContInfDocInfNFeCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        null,
                        "18126",
                        "<infNFe>",
                        "unidRat",
                        true,
                        ChainsConstants.TDec_0302_0303CTe,
                        ChainsConstants.msgTDec_0302_0303CTe),
                    "18126",
                    "<infNFe>",
                    "chave",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContInfDocInfNFeCommand), verifyChain);
        }

        /// <summary>
        /// Record 19000, tag &lt;ferrov&gt;: tpTraf (TTpTrafCTeEnum) only. The footer on the same
        /// id jumps by 2.
        /// </summary>
        private static void RegisterCTeInfCTeNormFerrovHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    null,
                    "19000",
                    "<ferrov>",
                    "tpTraf",
                    false,
                    ChainsConstants.TTpTrafCTeEnum));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Footer on record 19000 checking fluxo (1 and 10). Jump 2 is the single tpTraf link plus
        /// one.
        /// </summary>
        private static void RegisterCTeInfCTeNormFerrovFooterCommand()
        {
            IVerifyChain verifyChain = new JumpRecordChain(
                new CharactersRegexPatternChain(
                    null,
                    "19000",
                    "<ferrov>",
                    "fluxo",
                    false,
                    1,
                    10,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe),
                2);

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 19100, tag &lt;trafMut&gt;. From the outside in: respFat (TRespTrafCTeEnum),
        /// ferrEmi (TFerrEmiCTeEnum), vFrete (TDec_1302CTe) and chCTeFerroOrigem (TChDFeRTC, true).
        /// </summary>
        private static void RegisterCTeInfCTeNormFerrovTrafMutCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                    new EnumChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    null,
                                    "19100",
                                    "<trafMut>",
                                    "chCTeFerroOrigem",
                                    true,
                                    ChainsConstants.TChDFeRTC,
                                    ChainsConstants.msgTChDFeRTC),
                                "19100",
                                "<trafMut>",
                                "vFrete",
                                false,
                                ChainsConstants.TDec_1302CTe,
                                ChainsConstants.msgTDec_1302CTe),
                            "19100",
                            "<trafMut>",
                            "ferrEmi ",
                            false,
                            ChainsConstants.TFerrEmiCTeEnum),
                        "19100",
                        "<trafMut>",
                        "respFat ",
                        false,
                        ChainsConstants.TRespTrafCTeEnum));

            // Bound to CTeInfCTeNormFerrovTrafMutHeaderCommand.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovTrafMutHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 19110, tag &lt;ferroEnv&gt;. CNPJ (CnpjChain) is outer, then cInt (1 and 10,
        /// true), IE (TIeCTe, true) and xNome (2 and 60) innermost.
        /// </summary>
        private static void RegisterCTeInfCTeNormFerrovFerroSubHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjChain(
                    new CharactersRegexPatternChain(
                        new RegexPatternChain(
                            new CharactersRegexPatternChain(
                                null,
                                "19110",
                                "<ferroEnv>",
                                "xNome",
                                false,
                                2,
                                60,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "19110",
                            "<ferroEnv>",
                            "IE",
                            true,
                            ChainsConstants.TIeCTe,
                            ChainsConstants.msgTIeCTe),
                        "19110",
                        "<ferroEnv>",
                        "cInt",
                        true,
                        1,
                        10,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "19110",
                    "<ferroEnv>",
                    "CNPJ",
                    false));

            // Bound to CTeInfCTeNormFerrovFerroEnvHeaderCommand, although the method name says
            // FerroSub.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovFerroEnvHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 19111, tag &lt;enderFerro&gt;, eight links built here rather than through
        /// ExecuteAddressCte300. From the outside in: xLgr (2 and 255), nro (1 and 60, true), xCpl
        /// (1 and 60, true), xBairro (2 and 60, true), cMun (TCodMunIBGECTe), xMun (2 and 60), CEP
        /// (TCEPCTe) and UF (TUfCTeEnum).
        /// </summary>
        private static void RegisterCTeInfCTeNormFerrovFerroSubEnderFerroCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    new CharactersRegexPatternChain(
                                        new RegexPatternChain(
                                            new EnumChain(
                                                null,
                                                "19111",
                                                "<enderFerro>",
                                                "UF",
                                                false,
                                                ChainsConstants.TUfCTeEnum),
                                            "19111",
                                            "<enderFerro>",
                                            "CEP",
                                            false,
                                            ChainsConstants.TCEPCTe,
                                            ChainsConstants.msgTCEPCTe),
                                        "19111",
                                        "<enderFerro>",
                                        "xMun",
                                        false,
                                        2,
                                        60,
                                        ChainsConstants.TStringCTe,
                                        ChainsConstants.msgTStringCTe),
                                    "19111",
                                    "<enderFerro>",
                                    "cMun",
                                    false,
                                    ChainsConstants.TCodMunIBGECTe,
                                    ChainsConstants.msgTCodMunIBGECTe),
                                "19111",
                                "<enderFerro>",
                                "xBairro",
                                true,
                                2,
                                60,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "19111",
                            "<enderFerro>",
                            "xCpl",
                            true,
                            1,
                            60,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "19111",
                        "<enderFerro>",
                        "nro",
                        true,
                        1,
                        60,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "19111",
                    "<enderFerro>",
                    "xLgr",
                    false,
                    2,
                    255,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            // Changes to the shared address builder do not reach this chain; its rules are kept
            // only in the nesting above.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovFerroEnvEnderFerroCommand), verifyChain);
        }

        /// <summary>
        /// Record 20000, tag &lt;duto&gt;, eight links. From the outside in: vTar (TDec_0906OpcCTe,
        /// true), dIni and dFim (TDataCTe, false), classDuto and tpContratacao (enums, true), and
        /// codPontoEntrada, codPontoSaida and nContrato (2 and 20, true). dIni and dFim are each
        /// checked alone.
        /// </summary>
        private static void RegisterCTeInfCTeNormDutoCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new EnumChain(
                                new EnumChain(
                                    new CharactersRegexPatternChain(
                                        new CharactersRegexPatternChain(
                                            new CharactersRegexPatternChain(
                                                null,
                                                "20000",
                                                "<duto>",
                                                "nContrato",
                                                true,
                                                2,
                                                20,
                                                ChainsConstants.TStringCTe,
                                                ChainsConstants.msgTStringCTe),
                                            "20000",
                                            "<duto>",
                                            "codPontoSaida",
                                            true,
                                            2,
                                            20,
                                            ChainsConstants.TStringCTe,
                                            ChainsConstants.msgTStringCTe),
                                        "20000",
                                        "<duto>",
                                        "codPontoEntrada",
                                        true,
                                        2,
                                        20,
                                        ChainsConstants.TStringCTe,
                                        ChainsConstants.msgTStringCTe),
                                    "20000",
                                    "<duto>",
                                    "tpContratacao",
                                    true,
                                    ChainsConstants.EnumTpContratacao),
                                "20000",
                                "<duto>",
                                "classDuto",
                                true,
                                ChainsConstants.EnumDutoClassDuto),
                            "20000",
                            "<duto>",
                            "dFim",
                            false,
                            ChainsConstants.TDataCTe,
                            ChainsConstants.msgTDataCTe),
                        "20000",
                        "<duto>",
                        "dIni",
                        false,
                        ChainsConstants.TDataCTe,
                        ChainsConstants.msgTDataCTe),
                    "20000",
                    "<duto>",
                    "vTar",
                    true,
                    ChainsConstants.TDec_0906OpcCTe,
                    ChainsConstants.msgTDec_0906OpcCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDutoCommand), verifyChain);
        }

        /// <summary>
        /// Record 20500, tag &lt;multimodal&gt;. COTM (1 and 20) is outer and indNegociavel
        /// (TindNegociavelCTeEnum) inner, both passed false.
        /// </summary>
        private static void RegisterCTeInfCTeNormMultimodalCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new EnumChain(
                        null,
                        "20500",
                        "<multimodal>",
                        "indNegociavel",
                        false,
                        ChainsConstants.TindNegociavelCTeEnum),
                    "20500",
                    "<multimodal>",
                    "COTM",
                    false,
                    1,
                    20,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormMultimodalHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 20510, tag &lt;seg&gt;. xSeg (1 and 30) is outer, then CNPJ (CnpjChain), nApol (1
        /// and 20) and nAver (1 and 20) innermost. All are passed false.
        /// </summary>
        private static void RegisterCTeInfCTeNormMultimodalSegCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CnpjChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                null,
                                "20510",
                                "<seg>",
                                "nAver",
                                false,
                                1,
                                20,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "20510",
                            "<seg>",
                            "nApol",
                            false,
                            1,
                            20,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "20510",
                        "<seg>",
                        "CNPJ",
                        false),
                    "20510",
                    "<seg>",
                    "xSeg",
                    false,
                    1,
                    30,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormMultimodalSegCommand), verifyChain);
        }

        /// <summary>
        /// Record 22000, tag &lt;veicNovos&gt;. From the outside in: chassi (TChassiCTe), cCor (1
        /// and 4), xCor (1 and 40), cMod (1 and 6), vUnit and vFrete (TDec_1302CTe).
        /// </summary>
        private static void RegisterCTeInfCTeNormVeicNovosCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersRegexPatternChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                new RegexPatternChain(
                                    new RegexPatternChain(
                                        null,
                                        "22000",
                                        "<veicNovos>",
                                        "vFrete",
                                        false,
                                        ChainsConstants.TDec_1302CTe,
                                        ChainsConstants.msgTDec_1302CTe),
                                    "22000",
                                    "<veicNovos>",
                                    "vUnit",
                                    false,
                                    ChainsConstants.TDec_1302CTe,
                                    ChainsConstants.msgTDec_1302CTe),
                                "22000",
                                "<veicNovos>",
                                "cMod",
                                false,
                                1,
                                6,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "22000",
                            "<veicNovos>",
                            "xCor",
                            false,
                            1,
                            40,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "22000",
                        "<veicNovos>",
                        "cCor",
                        false,
                        1,
                        4,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "22000",
                    "<veicNovos>",
                    "chassi",
                    false,
                    ChainsConstants.TChassiCTe,
                    ChainsConstants.msgTChassiCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormVeicNovosCommand), verifyChain);
        }

        /// <summary>
        /// Record 22052, tag &lt;fat&gt;. nFat (1 and 60) is outer, then vOrig, vDesc and vLiq, all
        /// passed true with TDec_1302OpcCTe. Nothing passed here ties vLiq to vOrig minus vDesc:
        /// vOrig 100.00, vDesc 10.00 and vLiq 95.00 each match.
        /// </summary>
        private static void RegisterCTeInfCTeNormCobrFatCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            new RegexPatternChain(
                                null,
                                "22052",
                                "<fat>",
                                "vLiq",
                                true,
                                ChainsConstants.TDec_1302OpcCTe,
                                ChainsConstants.msgTDec_1302OpcCTe),
                            "22052",
                            "<fat>",
                            "vDesc",
                            true,
                            ChainsConstants.TDec_1302OpcCTe,
                            ChainsConstants.msgTDec_1302OpcCTe),
                        "22052",
                        "<fat>",
                        "vOrig",
                        true,
                        ChainsConstants.TDec_1302OpcCTe,
                        ChainsConstants.msgTDec_1302OpcCTe),
                    "22052",
                    "<fat>",
                    "nFat",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormCobrFatCommand), verifyChain);
        }

        /// <summary>
        /// Record 22056, tag &lt;dup&gt;. nDup (1 and 60) is outer, then dVenc (TDataCTe) and vDup
        /// (TDec_1302OpcCTe). All three are passed true.
        /// </summary>
        private static void RegisterCTeInfCTeNormCobrDupCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new RegexPatternChain(
                        new RegexPatternChain(
                            null,
                            "22056",
                            "<dup>",
                            "vDup",
                            true,
                            ChainsConstants.TDec_1302OpcCTe,
                            ChainsConstants.msgTDec_1302OpcCTe),
                        "22056",
                        "<dup>",
                        "dVenc",
                        true,
                        ChainsConstants.TDataCTe,
                        ChainsConstants.msgTDataCTe),
                    "22056",
                    "<dup>",
                    "nDup",
                    true,
                    1,
                    60,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormCobrDupCommand), verifyChain);
        }

        /// <summary>
        /// Record 22100, tag &lt;infCteSub&gt;: chCte checked by TChDFeRTC. The footer on this id
        /// jumps by 2.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCteSubHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "22100",
                    "<infCteSub>",
                    "chCte",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Footer on record 22100 checking indAlteraToma (TIndAlteraTomaCTeEnum, true). Jump 2 is
        /// the single chCte link plus one.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfCteSubFooterCommand()
        {
            IVerifyChain verifyChain = new JumpRecordChain(
                new EnumChain(
                    null,
                    "22100",
                    "<infCteSub>",
                    "indAlteraToma",
                    true,
                    ChainsConstants.TIndAlteraTomaCTeEnum),
                    2);

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubFooterCommand), verifyChain);
        }

        /// <summary>
        /// Record 22200, tag &lt;infGlobalizado&gt;: xObs with length arguments 15 and 256, the
        /// same pair the contingency xJust uses.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfGlobalizadoCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    null,
                    "22200",
                    "<infGlobalizado>",
                    "xObs",
                    false,
                    15,
                    256,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfGlobalizadoCommand), verifyChain);
        }

        /// <summary>
        /// Record 22310, tag &lt;infCTeMultimodal&gt;: chCTeMultimodal checked by TChDFeRTC.
        /// </summary>
        private static void RegisterCTeInfCTeNormInfServVincCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "22310",
                    "<infCTeMultimodal>",
                    "chCTeMultimodal",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            // Bound to CTeInfCTeNormInfServVincInfCTeMultimodalCommand.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfServVincInfCTeMultimodalCommand), verifyChain);
        }

        /// <summary>
        /// Record 24000, tag &lt;infCteComp&gt;: chCTe checked by TChDFeRTC, passed false.
        /// </summary>
        private static void RegisterCTeInfCTeCompHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "24000",
                    "<infCteComp>",
                    "chCTe",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            // Bound to CTeInfCTeCompCommand, a type name without the Header suffix the method name
            // has.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeCompCommand), verifyChain);
        }

        /// <summary>
        /// Record 40000, tag &lt;infCTeSupl&gt;: QrCodeCTe matched against qrCodeLinkPatternCTe
        /// with msgLinkQrCode. The one chain built here is registered under two command types.
        /// </summary>
        private static void RegisterCTeInfCTeSuplCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "40000",
                    "<infCTeSupl>",
                    "QrCodeCTe",
                    false,
                    ChainsConstants.qrCodeLinkPatternCTe,
                    ChainsConstants.msgLinkQrCode));

            // QrCodeCommand and CTeInfCTeSuplCommand receive the same object, not copies. Any
            // state the chain or its links keep between checks is shared by both commands.
            ChainSingleton.Instance.Register(typeof(QrCodeCommand), verifyChain);
            // Building a second chain for CTeInfCTeSuplCommand would be needed if the two commands
            // must ever validate differently.
            ChainSingleton.Instance.Register(typeof(CTeInfCTeSuplCommand), verifyChain);
        }

        /// <summary>
        /// Record 25500: a single CnpjCpfChain on CNPJ/CPF, passed false, with tag infCTe.
        /// </summary>
        private static void RegisterCTeInfCTeAutXmlCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CnpjCpfChain(
                    null,
                    "25500",
                    "infCTe",
                    "CNPJ/CPF",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeInfCTeAutXmlCommand), verifyChain);
        }

        /// <summary>
        /// Record 26000, tag &lt;InfRespTec&gt;, six links. From the outside in: CNPJ (CnpjChain),
        /// xContato (CharactersChain, Length2 and Length60), email (Length1 and Length60), fone
        /// (TFoneCTe), idCSRT (CSRTChain, Length3, Length3, false) and hashCSRT (HashCSRTChain,
        /// Length1 and Length100). idCSRT and hashCSRT are passed true.
        /// </summary>
        private static void RegisterCTeInfRespTecCommand()
        {
            // CharactersChain and HashCSRTChain take casts on their first argument to select the
            // IVerifyChain constructor overload. CSRTChain receives an extra trailing false that
            // the other links lack.
            IVerifyChain verifyChain = new RecordNumberChain(
               new CnpjChain(
                   new CharactersChain(
                       (IVerifyChain)new CharactersRegexPatternChain(
                           new RegexPatternChain(
                               new CSRTChain(
                                   (IVerifyChain)new HashCSRTChain(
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
                               ChainsConstants.TFoneCTe,
                               ChainsConstants.msgTFoneCTe),
                           "26000",
                           "<InfRespTec>",
                           "email",
                           false,
                           ChainsConstants.Length1,
                           ChainsConstants.Length60,
                           ChainsConstants.TStringCTe,
                           ChainsConstants.msgTStringCTe),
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

            ChainSingleton.Instance.Register(typeof(CTeInfRespTecCommand), verifyChain);
        }

        /// <summary>
        /// Record 50100, tag &lt;dadosAdic&gt;. Two links both check the field B2B: CharactersChain
        /// outside (Length1 and Length20, true) and ObsChain inside (Length1 and Length5000,
        /// false). One value passes through two checks with different limits.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BCommand()
        {
            // The ObsChain is cast to IVerifyChain so the CharactersChain constructor overload
            // taking an IVerifyChain is chosen.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersChain(
                    (IVerifyChain)new ObsChain(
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

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), verifyChain);
        }

        /// <summary>
        /// Record 50110: B2BFileType from EnumB2BFileType, passed false.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BFileTypeCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    null,
                    "50110",
                    "<dadosAdic>",
                    "B2BFileType",
                    false,
                    ChainsConstants.EnumB2BFileType));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BFileTypeCommand), verifyChain);
        }

        /// <summary>
        /// Record 50150: PathChain on B2BDirectory. It takes no length or pattern arguments, so its
        /// rules live in PathChain.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new PathChain(
                    null,
                    "50150",
                    "<dadosAdic>",
                    "B2BDirectory",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), verifyChain);
        }

        /// <summary>
        /// Record 50160: PathChain on B2BPDFDirectory, the same shape as B2BDirectory.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BPDFDirectoryCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new PathChain(
                    null,
                    "50160",
                    "<dadosAdic>",
                    "B2BPDFDirectory",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BPDFDirectoryCommand), verifyChain);
        }

        /// <summary>
        /// Record 50200. TagChain (Length1 and Length60) and an inner TagValueChain (Length1 and
        /// Length5000, final false) both check the field named obsDadosAdic.
        /// </summary>
        private static void RegisterCTeDadosAdicObsDadosAdicCommand()
        {
            // The final bool on TagValueChain is false here, and true on the valor link of record
            // 61200.
            IVerifyChain verifyChain = new RecordNumberChain(
                new TagChain(
                    new TagValueChain(
                        (IVerifyChain)null,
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

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicObsDadosAdicCommand), verifyChain);
        }

        /// <summary>
        /// Record 20210, tag &lt;dadosAdicCodigoBarra&gt;. campo, codigo and tipo each use
        /// TagValueChain with Length1 and Length5000 and no final bool, unlike record 61150, which
        /// passes false.
        /// </summary>
        private static void RegisterCTeDadosAdicCodigoBarraCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new TagValueChain(
                    (IVerifyChain)new TagValueChain(
                        (IVerifyChain)new TagValueChain(
                            (IVerifyChain)null,
                            "20210",
                            "<dadosAdicCodigoBarra>",
                            "tipo",
                            false,
                            ChainsConstants.Length1,
                            ChainsConstants.Length5000),
                        "20210",
                        "<dadosAdicCodigoBarra>",
                        "codigo",
                        false,
                        ChainsConstants.Length1,
                        ChainsConstants.Length5000),
                    "20210",
                    "<dadosAdicCodigoBarra>",
                    "campo",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length5000));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicCodigoBarraCommand), verifyChain);
        }

        /// <summary>
        /// Record 50240: ErpControl through CharactersChain with Length1 and Length50, passed true.
        /// </summary>
        private static void RegisterCTeDadosAdicErpControlCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersChain(
                    (IVerifyChain)null,
                    "50240",
                    "<dadosAdic>",
                    "ErpControl",
                    true,
                    ChainsConstants.Length1,
                    ChainsConstants.Length50));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicErpControlCommand), verifyChain);
        }

        /// <summary>
        /// Record 50250: PrinterKey with Length1 and Length256, passed false.
        /// </summary>
        private static void RegisterCTeDadosAdicPrinterKeyCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersChain(
                    (IVerifyChain)null,
                    "50250",
                    "<dadosAdic>",
                    "PrinterKey",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length256));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicPrinterKeyCommand), verifyChain);
        }

        /// <summary>
        /// Record 50260: ContingencyPrinterKey with the same Length1 and Length256 as PrinterKey.
        /// </summary>
        private static void RegisterCTeDadosAdicContingencyPrinterKeyCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersChain(
                    (IVerifyChain)null,
                    "50260",
                    "<dadosAdic>",
                    "ContingencyPrinterKey",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length256));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicContingencyPrinterKeyCommand), verifyChain);
        }

        /// <summary>
        /// Record 50280: ePrintServerAddress with Length1 and Length255; it is checked only as
        /// characters.
        /// </summary>
        private static void RegisterCTeDadosAdicEPrintServerAddressCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersChain(
                    (IVerifyChain)null,
                    "50280",
                    "<dadosAdic>",
                    "ePrintServerAddress",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length255));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicEPrintServerAddressCommand), verifyChain);

        }

        /// <summary>
        /// Record 50290: BaseForm with Length1 and Length255, passed false.
        /// </summary>
        private static void RegisterCTeDadosAdicBaseFormCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersChain(
                    (IVerifyChain)null,
                    "50290",
                    "<dadosAdic>",
                    "BaseForm",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length255));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicBaseFormCommand), verifyChain);
        }

        /// <summary>
        /// Record 50295, tag &lt;RespTecContingencias&gt;. chave (TChDFeRTC) is outer, then
        /// hashCSRT (HashCSRTChain, passed false where record 26000 passes true), then tpEmis
        /// innermost, with the same TtpEmisCTeEnum the ide header uses.
        /// </summary>
        private static void RegisterCTeResponsavelTecnicoCommand()
        {
            // HashCSRTChain gets Length1 and Length100 here, the same as at record 26000; only the
            // flag differs.
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new HashCSRTChain(
                        (IVerifyChain)new EnumChain(
                            null,
                            "50295",
                            "<RespTecContingencias>",
                            "tpEmis",
                            false,
                            ChainsConstants.TtpEmisCTeEnum),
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

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicResponsavelTecnicoCommand), verifyChain);
        }

        /// <summary>
        /// Record 61100, tag &lt;documento&gt;: formulario through TagValueChain with Length1,
        /// Length5000 and final false.
        /// </summary>
        private static void RegisterCTeDocumentoFormularioCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new TagValueChain(
                    (IVerifyChain)null,
                    "61100",
                    "<documento>",
                    "formulario",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length5000,
                    false));

            ChainSingleton.Instance.Register(typeof(CTeDocumentoFormularioCommand), verifyChain);
        }

        /// <summary>
        /// Record 61150, tag &lt;codigoBarra&gt;. campo, codigo and tipo each use TagValueChain
        /// with Length1, Length5000 and final false.
        /// </summary>
        private static void RegisterCTeDocumentoCodigoBarraCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new TagValueChain(
                    (IVerifyChain)new TagValueChain(
                        (IVerifyChain)new TagValueChain(
                            (IVerifyChain)null,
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

            ChainSingleton.Instance.Register(typeof(CTeDocumentoCodigoBarraCommand), verifyChain);
        }

        /// <summary>
        /// Record 61200, tag &lt;documento&gt;. TagChain on tag (Length1 and Length60) is outside
        /// and TagValueChain on valor (Length1, Length5000, final true) inside.
        /// </summary>
        private static void RegisterCTeDocumentoDadosCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new TagChain(
                    new TagValueChain(
                        (IVerifyChain)null,
                        "61200",
                        "<documento>",
                        "valor",
                        false,
                        ChainsConstants.Length1,
                        ChainsConstants.Length5000,
                        true),
                    "61200",
                    "<documento>",
                    "tag",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length60));

            // Bound to CTeDocumentoCamposCommand, although the method name says Dados.
            ChainSingleton.Instance.Register(typeof(CTeDocumentoCamposCommand), verifyChain);
        }

        /// <summary>
        /// Record 00000, tag &lt;cancCTe&gt;. versao is checked as an enum (EnumVersionCancCte400)
        /// rather than with the TVerCTe400 pattern the send and inut headers use. tpOperacao comes
        /// from EnumTpOperationCan.
        /// </summary>
        private static void RegisterCTeCancHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new EnumChain(
                        null,
                        "00000",
                        "<cancCTe>",
                        "tpOperacao",
                        false,
                        ChainsConstants.EnumTpOperationCan),
                    "00000",
                    "<cancCTe>",
                    "versao",
                    false,
                    ChainsConstants.EnumVersionCancCte400));

            ChainSingleton.Instance.Register(typeof(CTeCancHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 00010, tag &lt;infCanc&gt;. From the outside in: id (CteKeyChain), tpAmb
        /// (TAmbCTeEnum), xServ (EnumXServCanc), chCTe (TChDFeRTC), nProt (TProtCTe) and xJust (15
        /// and 255). The inut body also uses record 00010, under a different command type.
        /// </summary>
        private static void RegisterCTeCancInfCommand()
        {
            // CteKeyChain also checks the infCte Id on record 11000, so both keys are validated by
            // the same class.
            IVerifyChain verifyChain = new RecordNumberChain(
                new CteKeyChain(
                    new EnumChain(
                        new EnumChain(
                            new RegexPatternChain(
                                new RegexPatternChain(
                                    new CharactersRegexPatternChain(
                                        null,
                                        "00010",
                                        "<infCanc>",
                                        "xJust",
                                        false,
                                        15,
                                        255,
                                        ChainsConstants.TStringCTe,
                                        ChainsConstants.msgTStringCTe),
                                    "00010",
                                    "<infCanc>",
                                    "nProt",
                                    false,
                                    ChainsConstants.TProtCTe,
                                    ChainsConstants.msgTProtCTe),
                                "00010",
                                "<infCanc>",
                                "chCTe",
                                false,
                                ChainsConstants.TChDFeRTC,
                                ChainsConstants.msgTChDFeRTC),
                            "00010",
                            "<infCanc>",
                            "xServ",
                            false,
                            ChainsConstants.EnumXServCanc),
                        "00010",
                        "<infCanc>",
                        "tpAmb",
                        false,
                        ChainsConstants.TAmbCTeEnum),
                    "00010",
                    "<infCanc>",
                    "id",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeCancInfCommand), verifyChain);
        }

        /// <summary>
        /// Same construction and the same command type, CTeDadosAdicB2BCommand, as
        /// RegisterCTeDadosAdicB2BCommand. RegisterAll calls this after it, so an equal chain is
        /// registered a second time for that type.
        /// </summary>
        private static void RegisterCTeCancDadosAdicB2BCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersChain(
                    (IVerifyChain)new ObsChain(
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

            // A third registration for CTeDadosAdicB2BCommand comes later from
            // RegisterCTeCanInuDadosAdicB2BCommand.
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), verifyChain);
        }

        /// <summary>
        /// Identical to the send-layout B2BDirectory registration, registered for the same type,
        /// CTeDadosAdicB2BDirectoryCommand.
        /// </summary>
        private static void RegisterCTeCancDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new PathChain(
                    null,
                    "50150",
                    "<dadosAdic>",
                    "B2BDirectory",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), verifyChain);
        }

        /// <summary>
        /// Record 110000 has six digits, unlike the five-digit ids elsewhere. tempoLimite is
        /// checked by TempoLimiteCancPattern. RegisterCTeCanInuTempoLimiteCommand registers an
        /// identical chain for the same type.
        /// </summary>
        private static void RegisterCTeCancTempoLimiteCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                   new RegexPatternChain(
                       null,
                       "110000",
                       "<tempoLimite>",
                       "tempoLimite",
                       false,
                       ChainsConstants.TempoLimiteCancPattern,
                       ChainsConstants.TempoLimiteCancMsg));

            ChainSingleton.Instance.Register(typeof(CTeCancTempoLimiteCommand), verifyChain);
        }

        /// <summary>
        /// Record 00000, tag &lt;inutCTe&gt;. versao is checked by TVerCTe400 (outer) and
        /// tpOperacao by EnumTpOperationInu (inner).
        /// </summary>
        private static void RegisterCTeInutHeaderCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new EnumChain(
                        null,
                        "00000",
                        "<inutCTe>",
                        "tpOperacao",
                        false,
                        ChainsConstants.EnumTpOperationInu),
                    "00000",
                    "<inutCTe>",
                    "versao",
                    false,
                    ChainsConstants.TVerCTe400,
                    ChainsConstants.msgTVerCTe400));

            ChainSingleton.Instance.Register(typeof(CTeInutHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Record 00010, tag &lt;infInut&gt;, eleven links. From the outside in: id (TChInutCTe),
        /// tpAmb, xServ (EnumXServInut), cUF, ano (TanoCTe), CNPJ (CnpjChain), mod
        /// (TModInutCTeEnum), serie, nCTIni, nCTFin and xJust (15 and 255). nCTIni and nCTFin are
        /// each matched alone against TNFCTe, so a range from 50 to 10 is not rejected by these
        /// arguments.
        /// </summary>
        private static void RegisterCTeInutInfCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new RegexPatternChain(
                    new EnumChain(
                        new EnumChain(
                            new EnumChain(
                                new RegexPatternChain(
                                    new CnpjChain(
                                        new EnumChain(
                                            new RegexPatternChain(
                                                new RegexPatternChain(
                                                    new RegexPatternChain(
                                                        new CharactersRegexPatternChain(
                                                            null,
                                                            "00010",
                                                            "<infInut>",
                                                            "xJust",
                                                            false,
                                                            15,
                                                            255,
                                                            ChainsConstants.TStringCTe,
                                                            ChainsConstants.msgTStringCTe),
                                                        "00010",
                                                        "<infInut>",
                                                        "nCTFin",
                                                        false,
                                                        ChainsConstants.TNFCTe,
                                                        ChainsConstants.msgTNFCTe),
                                                    "00010",
                                                    "<infInut>",
                                                    "nCTIni",
                                                    false,
                                                    ChainsConstants.TNFCTe,
                                                    ChainsConstants.msgTNFCTe),
                                                "00010",
                                                "<infInut>",
                                                "serie",
                                                false,
                                                ChainsConstants.TSerieCTe,
                                                ChainsConstants.msgTSerieCTe),
                                            "00010",
                                            "<infInut>",
                                            "mod",
                                            false,
                                            ChainsConstants.TModInutCTeEnum),
                                        "00010",
                                        "<infInut>",
                                        "CNPJ",
                                        false),
                                    "00010",
                                    "<infInut>",
                                    "ano",
                                    false,
                                    ChainsConstants.TanoCTe,
                                    ChainsConstants.msgTanoCTe),
                                "00010",
                                "<infInut>",
                                "cUF",
                                false,
                                ChainsConstants.TCodUfIBGECTeEnum),
                            "00010",
                            "<infInut>",
                            "xServ",
                            false,
                            ChainsConstants.EnumXServInut),
                        "00010",
                        "<infInut>",
                        "tpAmb",
                        false,
                        ChainsConstants.TAmbCTeEnum),
                    "00010",
                    "<infInut>",
                    "id",
                    false,
                    ChainsConstants.TChInutCTe,
                    ChainsConstants.msgTChInutCTe));

            ChainSingleton.Instance.Register(typeof(CTeInutInfCommand), verifyChain);
        }

        /// <summary>
        /// Record 00000, tag &lt;cteCancInut&gt;. From the outside in: tpOperacao
        /// (EnumTpOperationCanInu), chCTe (TChDFeRTC), xMotivoCanc (15 and 255, false) and
        /// xMotivoInut (15 and 255, true).
        /// </summary>
        private static void RegisterCTeCanInuCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new EnumChain(
                    new RegexPatternChain(
                        new CharactersRegexPatternChain(
                            new CharactersRegexPatternChain(
                                null,
                                "00000",
                                "<cteCancInut>",
                                "xMotivoInut",
                                true,
                                15,
                                255,
                                ChainsConstants.TStringCTe,
                                ChainsConstants.msgTStringCTe),
                            "00000",
                            "<cteCancInut>",
                            "xMotivoCanc",
                            false,
                            15,
                            255,
                            ChainsConstants.TStringCTe,
                            ChainsConstants.msgTStringCTe),
                        "00000",
                        "<cteCancInut>",
                        "chCTe",
                        false,
                        ChainsConstants.TChDFeRTC,
                        ChainsConstants.msgTChDFeRTC),
                    "00000",
                    "<cteCancInut>",
                    "tpOperacao",
                    false,
                    ChainsConstants.EnumTpOperationCanInu));

            ChainSingleton.Instance.Register(typeof(CTeCanInuCommand), verifyChain);
        }

        /// <summary>
        /// Registers CTeDadosAdicB2BCommand again, this time with two CharactersRegexPatternChain
        /// links using TStringCTe: 1 and 5000 inside, and 1 and 20 with flag true outside. This
        /// replaces CharactersChain over ObsChain, and it is the last B2B registration RegisterAll
        /// makes.
        /// </summary>
        private static void RegisterCTeCanInuDadosAdicB2BCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new CharactersRegexPatternChain(
                    new CharactersRegexPatternChain(
                        null,
                        "50100",
                        "<dadosAdic>",
                        "B2B",
                        false,
                        1,
                        5000,
                        ChainsConstants.TStringCTe,
                        ChainsConstants.msgTStringCTe),
                    "50100",
                    "<dadosAdic>",
                    "B2B",
                    true,
                    1,
                    20,
                    ChainsConstants.TStringCTe,
                    ChainsConstants.msgTStringCTe));

            // Because RegisterAll calls this method last among the three B2B registrations, this
            // string-pattern chain is the final one handed to Register for that type.
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), verifyChain);
        }

        /// <summary>
        /// The third identical B2BDirectory registration, again for
        /// CTeDadosAdicB2BDirectoryCommand.
        /// </summary>
        private static void RegisterCTeCanInuDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                new PathChain(
                    null,
                    "50150",
                    "<dadosAdic>",
                    "B2BDirectory",
                    false));

            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), verifyChain);
        }

        /// <summary>
        /// The same chain as the cancellation tempoLimite registration, record 110000 with
        /// TempoLimiteCancPattern.
        /// </summary>
        private static void RegisterCTeCanInuTempoLimiteCommand()
        {
            IVerifyChain verifyChain = new RecordNumberChain(
                  new RegexPatternChain(
                      null,
                      "110000",
                      "<tempoLimite>",
                      "tempoLimite",
                      false,
                      ChainsConstants.TempoLimiteCancPattern,
                      ChainsConstants.TempoLimiteCancMsg));

            // The second registration of CTeCancTempoLimiteCommand, and the last call RegisterAll
            // makes.
            ChainSingleton.Instance.Register(typeof(CTeCancTempoLimiteCommand), verifyChain);
        }
    }
}
