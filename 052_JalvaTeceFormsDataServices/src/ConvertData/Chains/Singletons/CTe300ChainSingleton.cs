/*
 * Builds the field-validation chains for the CTe 3.00 text-record layout and stores each one in
 * the shared ChainSingleton.Instance registry, keyed by the command type that handles that record.
 * RegisterAll is the only public entry point. It calls one private Register method per record
 * kind, covering the enviCTe, cancCTe, inutCTe and cteCancInut layouts. Each chain is a stack of
 * decorators built inside-out: every constructor takes the next chain as its first argument, and
 * null ends the stack. Most stacks are wrapped in a RecordNumberChain, or in a JumpRecordChain
 * with a field position when one record's fields are split across several commands. Each field
 * chain carries a record code string such as "11100", a tag and a field name. Some record codes
 * are derived by adding fixed offsets to constants from AbstractTransformToXmlCTe300.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.CTe;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Inut;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    /// <summary>
    /// Keeps no state of its own; everything it builds goes into ChainSingleton.Instance. A second
    /// RegisterAll call would therefore call Register again with freshly built chains for every
    /// command type, and the outcome depends on how Register treats a type it already holds.
    /// </summary>
    public static class CTe300ChainSingleton
    {
        /// <summary>
        /// Calls each Register method exactly once, in a fixed order. The enviCTe records come
        /// first, then the cancCTe, inutCTe and cteCancInut groups. The order matters wherever two
        /// methods register the same command type. CTeDadosAdicB2BCommand and
        /// CTeDadosAdicB2BDirectoryCommand are each registered three times, and
        /// CTeCancTempoLimiteCommand twice, with the later calls coming from the
        /// cancellation-related groups at the end.
        /// </summary>
        public static void RegisterAll() //Chains CTE 3.0
        {
            // Record code 00000 is reused later by the cancCTe, inutCTe and cteCancInut headers
            // under other command types. So a record code alone does not pick out a chain here;
            // the command type passed to Register does.
            RegisterHeaderCommand();
            RegisterLoteCommand();
            RegisterCTeHeaderCommand();
            RegisterCTeIdeHeaderCommand();
            RegisterCTeIdeToma3Command();
            RegisterCTeIdeToma4HeaderCommand();
            RegisterCTeIdeToma4EnderTomaCommand();
            RegisterCTeIdeToma4FooterCommand();
            RegisterCTeIdeContingencyCommand();
            RegisterCTeComplHeaderCommand();
            RegisterCTeComplBodyCommand();
            RegisterCTeComplFluxoHeaderCommand();
            RegisterCTeComplFluxoFooterCommand();
            RegisterCTeComplFluxoPassCommand();
            RegisterCTeComplEntregaSemDataCommand();
            RegisterCTeComplEntregaComDataCommand();
            RegisterCTeComplEntregaNoPeriodoCommand();
            RegisterCTeComplEntregaSemHoraCommand();
            RegisterCTeComplEntregaComHoraCommand();
            RegisterCTeComplEntregaNoInterCommand();
            RegisterCTeComplObsContCommand();
            RegisterCTeComplObsFiscoCommand();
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
            RegisterCTeVPrestHeaderCommand();
            RegisterCTeVPrestCompCommand();
            // The ICMS group uses record codes in the 14xxx range, one per CST variant, followed
            // by the imp-level fields (14300) and ICMSUFFim (14400).
            RegisterCTeImpIcmsCst00Command();
            RegisterCTeImpIcmsCst20Command();
            RegisterCTeImpIcmsCst45Command();
            RegisterCTeImpIcmsCst60Command();
            RegisterCTeImpIcmsCst90Command();
            RegisterCTeImpIcmsOutraUfCommand();
            RegisterCTeImpICMSSNCommand();
            RegisterCTeImpInfAdFiscoCommand();
            RegisterCTeImpICMSUFFimCommand();
            // From here the infCTeNorm records follow: infCarga (151xx), the document and
            // emiDocAnt groups (152xx, 153xx), and then one range per modal tag: rodo 16xxx, aereo
            // 17xxx, aquav 18xxx, ferrov 19xxx, duto 20000 and multimodal 20500.
            RegisterCTeInfCTeNormInfCargaHeaderCommand();
            RegisterCTeInfCTeNormInfCargaFooterCommand();
            RegisterCTeInfCTeNormInfCargaInfQHeaderCommand();
            RegisterCTeInfCTeNormDocAntEmiHeaderCommand();
            RegisterCTeInfCTeNormDocAntEmiIdPapCommand();
            RegisterCTeInfCTeNormDocAntEmiIdEleCommand();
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
            RegisterCTeInfCTeNormVeicNovosCommand();
            RegisterCTeInfCTeNormInfCteSubHeaderCommand();
            RegisterCTeInfCTeNormInfCteSubFooterCommand();
            RegisterCTeInfCTeNormInfCteSubRefCteAnuCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFCommand();
            RegisterCTeInfCTeNormInfCteSubTomaICMSRefCteCommand();
            RegisterCTeInfCTeNormInfModalCommand();
            RegisterCTeInfCTeNormCobrFatCommand();
            RegisterCTeInfCTeNormCobrDupCommand();
            // The document registrations interleave. Each header (infNF, infNFe, infOutros) is
            // followed by its infUnidTransp group, and the three infUnidCarga groups come after
            // all of them. Each group receives the document's base record code as an int and
            // derives its own codes from it.
            RegisterCTeRemInfNFHeaderCommand();
            // Convert.ToInt32 turns the constant into the base id. If the constant is a string, a
            // non-numeric value makes Convert.ToInt32 throw, and that exception leaves RegisterAll
            // with only the earlier registrations done.
            RegisterCTeInfCTeInfCTeNormInfNFInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF));
            RegisterCTeRemInfNFeCommand();
            RegisterCTeInfCTeInfCTeNormInfNFeInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe));
            RegisterCTeRemInfOutrosCommand();
            RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidTranspCommand(Convert.ToInt32(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutros));
            // The same three base constants are passed again here. The infUnidCarga methods add 10
            // and 12, while the infUnidTransp methods add 2 to 8, so the two groups for one
            // document kind get distinct record codes.
            RegisterCTeInfCTeInfCTeNormInfNFInfUnidCargaCommand(Convert.ToInt32(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF));
            RegisterCTeInfCTeInfCTeNormInfNFeInfUnidCargaCommand(Convert.ToInt32(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe));
            RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidCargaCommand(Convert.ToInt32(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutros));
            RegisterCTeInfCTeNormInfGlobalizadoCommand();
            RegisterCTeInfCTeNormInfServVincCommand();
            RegisterCTeInfCTeSuplCommand();
            RegisterCTeInfCTeCompHeaderCommand();
            RegisterCTeInfCTeAnuCommand();
            RegisterCTeInfCTeAutXmlCommand();
            RegisterCTeInfRespTecCommand();
            // The dadosAdic registrations use 50xxx codes (the barcode record is an exception at
            // 20210), and the documento records that follow use 61xxx codes.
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
            RegisterCTeDocumentoFormularioCommand();
            RegisterCTeDocumentoCodigoBarraCommand();
            RegisterCTeDocumentoDadosCommand();
            // The cancCTe group reuses record codes 00000 and 00010, which the inutCTe group below
            // also uses with different tags and command types.
            RegisterCTeCancHeaderCommand();
            RegisterCTeCancInfCommand();
            RegisterCTeCancDadosAdicB2BCommand();
            RegisterCTeCancDadosAdicB2BDirectoryCommand();
            RegisterCTeCancTempoLimiteCommand();
            RegisterCTeInutHeaderCommand();
            RegisterCTeInutInfCommand();
            // The cteCancInut group reuses the cancCTe B2B, B2BDirectory and tempoLimite command
            // types, so these calls run after the cancCTe ones for the same types.
            RegisterCTeCanInuCommand();
            RegisterCTeCanInuDadosAdicB2BCommand();
            RegisterCTeCanInuDadosAdicB2BDirectoryCommand();
            RegisterCTeCanInuTempoLimiteCommand();
        }

		/// <summary>
		/// Record 00000 under &lt;enviCTe&gt;. The outer RegexPatternChain checks enviCTe against
		/// TVerCTe with msgTVerCTe as its message, and the inner EnumChain checks tpOperacao
		/// against EnumXServEnvi.
		/// </summary>
		private static void RegisterHeaderCommand()
		{
            IVerifyChain chainHeader = new RecordNumberChain(new RegexPatternChain(new EnumChain(null, "00000", "<enviCTe>", "tpOperacao", false, ChainsConstants.EnumXServEnvi), "00000", "<enviCTe>", "enviCTe", false, ChainsConstants.TVerCTe, ChainsConstants.msgTVerCTe));
            ChainSingleton.Instance.Register(typeof(EnviCTeHeaderCommand), chainHeader);
        }

		/// <summary>
		/// Record 00001 has a single field, idLote, matched against TIdLoteCTe inside a
		/// RecordNumberChain.
		/// </summary>
		private static void RegisterLoteCommand()
		{
            IVerifyChain chainLote = new RecordNumberChain(new RegexPatternChain(null, "00001", "<enviCTe>", "idLote", false, ChainsConstants.TIdLoteCTe, ChainsConstants.msgTIdLoteCTe));
            ChainSingleton.Instance.Register(typeof(CTeLoteCommand), chainLote);
        }

		/// <summary>
		/// Record 11000 (&lt;infCte&gt;) checks versao with the same TVerCTe pattern as record
		/// 00000. Id goes through CteKeyChain, which is given no pattern or message arguments,
		/// unlike the regex chains.
		/// </summary>
		private static void RegisterCTeHeaderCommand()
		{
            IVerifyChain chainInfCTe = new RecordNumberChain(new RegexPatternChain(new CteKeyChain(null, "11000", "<infCte>", "Id", false), "11000", "<infCte>", "versao", false, ChainsConstants.TVerCTe, ChainsConstants.msgTVerCTe));
            ChainSingleton.Instance.Register(typeof(CTeHeaderCommand), chainInfCTe);
        }

		/// <summary>
		/// Record 11100 (&lt;ide&gt;) is the deepest stack in the class: thirty field chains.
		/// Reading from the outermost constructor inward, the fields run cUF, cCT, CFOP, natOp,
		/// mod, serie, nCT, dhEmi, tpImp, tpEmis, cDV, tpAmb, tpCTe, procEmi, verProc,
		/// indGlobalizado, then the Env, Ini and Fim municipality and UF fields, retira, xDetRetira
		/// and indIEToma. So the field whose arguments appear last in the source is the outermost
		/// one. When inserting a field, its constructor and its closing argument list must sit at
		/// mirrored depths. Only indGlobalizado and xDetRetira pass true as the boolean.
		/// </summary>
		private static void RegisterCTeIdeHeaderCommand()
		{
            IVerifyChain chainInfCTe = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new EnumChain(new EnumChain(new RegexPatternChain(new EnumChain(new EnumChain(new EnumChain(new CharactersRegexPatternChain(new EnumChain(new RegexPatternChain(new CharactersRegexPatternChain(new EnumChain(new EnumChain(new EnumChain(new RegexPatternChain(new CharactersRegexPatternChain(new EnumChain(new RegexPatternChain(new CharactersRegexPatternChain(new EnumChain(new EnumChain(new CharactersRegexPatternChain(new EnumChain(null, "11100", "<ide>", "indIEToma", false, ChainsConstants.TindIETomaCTeEnum), "11100", "<ide>", "xDetRetira", true, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11100", "<ide>", "retira", false, ChainsConstants.TretiraCTeEnum), "11100", "<ide>", "UFFim", false, ChainsConstants.TUfCTeEnum), "11100", "<ide>", "xMunFim", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11100", "<ide>", "cMunFim", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe), "11100", "<ide>", "UFIni", false, ChainsConstants.TUfCTeEnum), "11100", "<ide>", "xMunIni", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11100", "<ide>", "cMunIni", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe), "11100", "<ide>", "tpServ", false, ChainsConstants.TtpServCTeEnum), "11100", "<ide>", "modal", false, ChainsConstants.TModTranspCTeEnum), "11100", "<ide>", "UFEnv", false, ChainsConstants.TUfCTeEnum), "11100", "<ide>", "xMunEnv", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11100", "<ide>", "cMunEnv", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe), "11100", "<ide>", "indGlobalizado", true, ChainsConstants.TindGlobalizadoCTeEnum), "11100", "<ide>", "verProc", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11100", "<ide>", "procEmi", false, ChainsConstants.TProcEmiCTeEnum), "11100", "<ide>", "tpCTe", false, ChainsConstants.TFinCTeEnum), "11100", "<ide>", "tpAmb", false, ChainsConstants.TAmbCTeEnum), "11100", "<ide>", "cDV", false, ChainsConstants.TcDVCTe, ChainsConstants.msgTcDVCTe), "11100", "<ide>", "tpEmis", false, ChainsConstants.TtpEmisCTeEnum), "11100", "<ide>", "tpImp", false, ChainsConstants.TtpImpCTeEnum), "11100", "<ide>", "dhEmi", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe), "11100", "<ide>", "nCT", false, ChainsConstants.TNFCTe, ChainsConstants.msgTNFCTe), "11100", "<ide>", "serie", false, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe), "11100", "<ide>", "mod", false, ChainsConstants.TModCTCTeEnum), "11100", "<ide>", "natOp", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11100", "<ide>", "CFOP", false, ChainsConstants.TCFOPCTe, ChainsConstants.msgTCFOPCTe), "11100", "<ide>", "cCT", false, ChainsConstants.TcCTCTe, ChainsConstants.msgTcCTCTe), "11100", "<ide>", "cUF", false, ChainsConstants.TCodUfIBGECTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeIdeHeaderCommand), chainInfCTe);
        }

		/// <summary>
		/// Record 11110 (&lt;toma3&gt;) has one field, toma, checked against TToma3CTeEnum. Record
		/// 11120 checks the same field name against the separate TToma4CTeEnum.
		/// </summary>
		private static void RegisterCTeIdeToma3Command()
		{
            IVerifyChain chainToma3 = new RecordNumberChain(new EnumChain(null, "11110", "<toma3>", "toma", false, ChainsConstants.TToma3CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeIdeToma3Command), chainToma3);
        }

		/// <summary>
		/// Record 11120 (&lt;toma4&gt;) is split across two commands. This header chain covers six
		/// fields, outermost first: toma, CNPJ/CPF, IE, xNome, xFant and fone. The footer chain
		/// checks email on the same record. IE uses TIeDestCTe, as the rem, exped, receb and dest
		/// headers do. xNome and xFant pass the numeric pair 2 and 60.
		/// </summary>
		private static void RegisterCTeIdeToma4HeaderCommand()
        {
            IVerifyChain chainToma4 = new RecordNumberChain(new EnumChain(new CnpjCpfChain(new RegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "11120", "<toma4>", "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe), "11120", "<toma4>", "xFant", true, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11120", "<toma4>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11120", "<toma4>", "IE", true, ChainsConstants.TIeDestCTe, ChainsConstants.msgTIeDestCTe), "11120", "<toma4>", "CNPJ/CPF", false), "11120", "<toma4>", "toma", false, ChainsConstants.TToma4CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeIdeToma4HeaderCommand), chainToma4);
        }

		/// <summary>
		/// The address chain for record 11121 comes from
		/// ChainSingleton.Instance.ExecuteAddressCte300, given only the record code and tag. The
		/// same builder supplies the enderReme, enderExped, enderReceb and enderDest chains (12110,
		/// 12210, 12310, 12410), so their field rules change together.
		/// </summary>
		private static void RegisterCTeIdeToma4EnderTomaCommand()
		{
            ChainSingleton.Instance.Register(typeof(CTeIdeToma4EnderTomaCommand), ChainSingleton.Instance.ExecuteAddressCte300("11121", "<enderToma>"));
        }

		/// <summary>
		/// JumpRecordChain gets 7 for record 11120. The header chain for the same record checks six
		/// fields, so email is the seventh. The same header-count-plus-one value appears in the rem
		/// (6), exped (5), receb (5) and dest (6) footers. The correspondence holds only while each
		/// header and its footer are edited together.
		/// </summary>
		private static void RegisterCTeIdeToma4FooterCommand()
		{
            IVerifyChain chainSuf = new JumpRecordChain(new CharactersRegexPatternChain(null, "11120", "<toma4>", "email", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 7);
            ChainSingleton.Instance.Register(typeof(CTeIdeToma4FooterCommand), chainSuf);
        }

		/// <summary>
		/// Record 11200 is a second &lt;ide&gt; record, separate from 11100. It holds dhCont,
		/// checked with TDateTimeUTCCTe (the same pattern as dhEmi), and xJust, whose numeric pair
		/// 15 and 256 matches infGlobalizado's xObs.
		/// </summary>
		private static void RegisterCTeIdeContingencyCommand()
		{
            IVerifyChain chainIde = new RecordNumberChain(new RegexPatternChain(new CharactersRegexPatternChain(null, "11200", "<ide>", "xJust ", false, 15, 256, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11200", "<ide>", "dhCont", false, ChainsConstants.TDateTimeUTCCTe, ChainsConstants.msgTDateTimeUTCCTe));
            ChainSingleton.Instance.Register(typeof(CTeIdeContingencyCommand), chainIde);
        }

		/// <summary>
		/// Record 11300 (&lt;compl&gt;) is split like 11120. This header checks xCaracAd, xCaracSer
		/// and xEmi, outermost first, each passing true as the boolean. CTeComplBodyCommand's chain
		/// handles the remaining fields of the same record.
		/// </summary>
		private static void RegisterCTeComplHeaderCommand()
		{
            IVerifyChain chainCompl = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "11300", "<compl>", "xEmi", true, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11300", "<compl>", "xCaracSer", true, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11300", "<compl>", "xCaracAd", true, 1, 15, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeComplHeaderCommand), chainCompl);
        }

		/// <summary>
		/// The value 4 is one past the header's three fields, which places origCalc fourth, then
		/// destCalc and xObs. xObs passes the numeric pair 1 and 2000; among the CTe fields only
		/// infAdFisco shares that upper value.
		/// </summary>
		private static void RegisterCTeComplBodyCommand()
		{
            IVerifyChain chainCompl = new JumpRecordChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "11300", "<compl>", "xObs", true, 1, 2000, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11300", "<compl>", "destCalc", true, 2, 40, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11300", "<compl>", "origCalc", true, 2, 40, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 4);
            ChainSingleton.Instance.Register(typeof(CTeComplBodyCommand), chainCompl);
        }

		/// <summary>
		/// Record 11310 (&lt;fluxo&gt;) opens with xOrig alone, so the footer's jump value is 2.
		/// </summary>
		private static void RegisterCTeComplFluxoHeaderCommand()
		{
            IVerifyChain chainFluxo = new RecordNumberChain(new CharactersRegexPatternChain(null, "11310", "<fluxo>", "xOrig", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeComplFluxoHeaderCommand), chainFluxo);
        }

		/// <summary>
		/// With a one-field header, the footer's xDest is field two and xRota field three of record
		/// 11310. Record 11311 (&lt;pass&gt;) is registered separately under its own command.
		/// </summary>
		private static void RegisterCTeComplFluxoFooterCommand()
		{
            IVerifyChain chainFluxo = new JumpRecordChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "11310", "<fluxo>", "xRota", true, 1, 10, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11310", "<fluxo>", "xDest", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 2);
            ChainSingleton.Instance.Register(typeof(CTeComplFluxoFooterCommand), chainFluxo);
        }

		/// <summary>
		/// Record 11311 (&lt;pass&gt;) checks one field, xPass, with the numeric pair 1 and 15 and
		/// true as the boolean.
		/// </summary>
		private static void RegisterCTeComplFluxoPassCommand()
		{
            IVerifyChain chainFluxo = new RecordNumberChain(new CharactersRegexPatternChain(null, "11311", "<pass>", "xPass", true, 1, 15, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeComplFluxoPassCommand), chainFluxo);
        }

		/// <summary>
		/// Record 11321 (&lt;semData&gt;) checks only tpPer. Each delivery-date record (11321,
		/// 11322, 11323) has its own tpPer enum, so a code accepted by one record is not
		/// necessarily accepted by the others.
		/// </summary>
		private static void RegisterCTeComplEntregaSemDataCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new EnumChain(null, "11321", "<semData>", "tpPer", false, ChainsConstants.TtpPerSemDataCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeComplEntregaSemDataCommand), chainEntrega);
        }

		/// <summary>
		/// Record 11322 (&lt;comData&gt;) adds dProg, checked with TDataCTe, behind tpPer and its
		/// TtpPerComDataCTeEnum set.
		/// </summary>
		private static void RegisterCTeComplEntregaComDataCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new EnumChain(new RegexPatternChain(null, "11322", "<comData>", "dProg", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "11322", "<comData>", "tpPer", false, ChainsConstants.TtpPerComDataCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeComplEntregaComDataCommand), chainEntrega);
        }

		/// <summary>
		/// Record 11323 (&lt;noPeriodo&gt;) checks tpPer, then dIni and dFim, both with TDataCTe.
		/// Nothing in this chain compares the two dates with each other.
		/// </summary>
		private static void RegisterCTeComplEntregaNoPeriodoCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(null, "11323", "<noPeriodo>", "dFim", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "11323", "<noPeriodo>", "dIni", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "11323", "<noPeriodo>", "tpPer", false, ChainsConstants.TtpPerNoPeriodoCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeComplEntregaNoPeriodoCommand), chainEntrega);
        }

		/// <summary>
		/// Record 11327 (&lt;semHora&gt;) mirrors semData for the time part: a single tpHor field
		/// with its own enum.
		/// </summary>
		private static void RegisterCTeComplEntregaSemHoraCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new EnumChain(null, "11327", "<semHora>", "tpHor", false, ChainsConstants.TtpHorSemHoraCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeComplEntregaSemHoraCommand), chainEntrega);
        }

		/// <summary>
		/// Record 11328 (&lt;comHora&gt;) adds hProg, checked with TTimeCTe, behind tpHor.
		/// </summary>
		private static void RegisterCTeComplEntregaComHoraCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new EnumChain(new RegexPatternChain(null, "11328", "<comHora>", "hProg", false, ChainsConstants.TTimeCTe, ChainsConstants.msgTTimeCTe), "11328", "<comHora>", "tpHor", false, ChainsConstants.TtpHorComHoraCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeComplEntregaComHoraCommand), chainEntrega);
        }

		/// <summary>
		/// Record 11329 (&lt;noInter&gt;) checks tpHor, then hIni and hFim, both with TTimeCTe.
		/// </summary>
		private static void RegisterCTeComplEntregaNoInterCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(null, "11329", "<noInter>", "hFim", false, ChainsConstants.TTimeCTe, ChainsConstants.msgTTimeCTe), "11329", "<noInter>", "hIni", false, ChainsConstants.TTimeCTe, ChainsConstants.msgTTimeCTe), "11329", "<noInter>", "tpHor", false, ChainsConstants.TtpHorNoInterCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeComplEntregaNoInterCommand), chainEntrega);
        }

		/// <summary>
		/// Record 11340 (&lt;ObsCont&gt;) checks xCampo (numeric pair 1 and 20) and then xTexto (1
		/// and 160). ObsFisco has the same shape but a smaller xTexto upper value, so the two
		/// chains are not interchangeable.
		/// </summary>
		private static void RegisterCTeComplObsContCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "11340", "<ObsCont>", "xTexto", false, 1, 160, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11340", "<ObsCont>", "xCampo", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeComplObsContCommand), chainEntrega);
        }

		/// <summary>
		/// Record 11350 (&lt;ObsFisco&gt;) uses the same xCampo pair as ObsCont, but xTexto's upper
		/// value is 60.
		/// </summary>
		private static void RegisterCTeComplObsFiscoCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "11350", "<ObsFisco>", "xTexto", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "11350", "<ObsFisco>", "xCampo", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeComplObsFiscoCommand), chainEntrega);
        }

		/// <summary>
		/// Record 12000 (&lt;emit&gt;) checks, outermost first: CNPJ, IE, IEST, xNome, xFant and
		/// CRT. CNPJ is passed to CnpjCpfChain, whereas emiOcc, ferroEnv, seg, InfRespTec and
		/// infInut pass their CNPJ to CnpjChain. IE and IEST use TIeCTe, while the other parties'
		/// IE fields use TIeDestCTe.
		/// </summary>
		private static void RegisterCTeEmitHeaderCommand()
		{
            IVerifyChain chainEmit = new RecordNumberChain(new CnpjCpfChain(new RegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new EnumChain(null, "12000", "<emit>", "CRT", true, ChainsConstants.EnumEmitCRT), "12000", "<emit>", "xFant", true, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "12000", "<emit>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "12000", "<emit>", "IEST", true, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe), "12000", "<emit>", "IE", false, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe), "12000", "<emit>", "CNPJ", false));
            ChainSingleton.Instance.Register(typeof(CTeEmitHeaderCommand), chainEmit);
        }

		/// <summary>
		/// Uses ExecuteAddressEmitCte300 rather than ExecuteAddressCte300, so the record 12010
		/// address chain comes from its own builder and does not follow changes to the shared
		/// address builder.
		/// </summary>
		private static void RegisterCTeEmitEnderEmitCommand()
		{
            ChainSingleton.Instance.Register(typeof(CTeEmitEnderEmitCommand), ChainSingleton.Instance.ExecuteAddressEmitCte300("12010", "<enderEmit>"));
        }

		/// <summary>
		/// Unlike the other footers, this one rechecks a field the header already covers. CRT is
		/// the sixth field of the record 12000 header chain, and 6 is the jump value passed here.
		/// </summary>
		private static void RegisterCTeEmitFooterCommand()
		{
            IVerifyChain chainEmit = new JumpRecordChain(new EnumChain(null, "12000", "<emit>", "CRT", true, ChainsConstants.EnumEmitCRT), 6);
            ChainSingleton.Instance.Register(typeof(CTeEmitFooterCommand), chainEmit);
        }

		/// <summary>
		/// Record 12100 (&lt;rem&gt;) has five header fields, outermost first: CNPJ/CPF, IE, xNome,
		/// xFant and fone. email is left to the footer.
		/// </summary>
		private static void RegisterCTeRemHeaderCommand()
		{
            IVerifyChain chainRem = new RecordNumberChain(new CnpjCpfChain(new RegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "12100", "<rem>", "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe), "12100", "<rem>", "xFant", true, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "12100", "<rem>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "12100", "<rem>", "IE", true, ChainsConstants.TIeDestCTe, ChainsConstants.msgTIeDestCTe), "12100", "<rem>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeRemHeaderCommand), chainRem);
        }

		/// <summary>
		/// Jump value 6 is the five rem header fields plus one, which puts email sixth on record
		/// 12100.
		/// </summary>
		private static void RegisterCTeRemFooterCommand()
		{
            IVerifyChain chainRem = new JumpRecordChain(new CharactersRegexPatternChain(null, "12100", "<rem>", "email", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 6);
            ChainSingleton.Instance.Register(typeof(CTeRemFooterCommand), chainRem);
        }

		/// <summary>
		/// The record 12110 address chain comes from the shared ExecuteAddressCte300 builder.
		/// </summary>
		private static void RegisterCTeRemEnderRemeCommand()
		{
            ChainSingleton.Instance.Register(typeof(CTeRemEnderRemeCommand), ChainSingleton.Instance.ExecuteAddressCte300("12110", "<enderReme>"));
        }

		/// <summary>
		/// Record 12200 (&lt;exped&gt;) has four header fields: CNPJ/CPF, IE, xNome and fone. There
		/// is no xFant, which is why its footer value is 5 instead of rem's 6.
		/// </summary>
		private static void RegisterCTeExpedHeaderCommand()
		{
            IVerifyChain chainExped = new RecordNumberChain(new CnpjCpfChain(new RegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "12200", "<exped>", "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe), "12200", "<exped>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "12200", "<exped>", "IE", true, ChainsConstants.TIeDestCTe, ChainsConstants.msgTIeDestCTe), "12200", "<exped>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeExpedHeaderCommand), chainExped);
        }

		/// <summary>
		/// The record 12210 address chain comes from the shared ExecuteAddressCte300 builder.
		/// </summary>
		private static void RegisterCTeExpedEnderExpedCommand()
		{
            ChainSingleton.Instance.Register(typeof(CTeExpedEnderExpedCommand), ChainSingleton.Instance.ExecuteAddressCte300("12210", "<enderExped>"));
        }

		/// <summary>
		/// Jump value 5 is four exped header fields plus one, which puts email fifth on record
		/// 12200.
		/// </summary>
		private static void RegisterCTeExpedFooterCommand()
		{
            IVerifyChain chainExped = new JumpRecordChain(new CharactersRegexPatternChain(null, "12200", "<exped>", "email", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 5);
            ChainSingleton.Instance.Register(typeof(CTeExpedFooterCommand), chainExped);
        }

		/// <summary>
		/// Record 12300 (&lt;receb&gt;) has the same four-field shape as exped: CNPJ/CPF, IE, xNome
		/// and fone.
		/// </summary>
		private static void RegisterCTeRecebHeaderCommand()
		{
            IVerifyChain chainRec = new RecordNumberChain(new CnpjCpfChain(new RegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "12300", "<receb>", "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe), "12300", "<receb>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "12300", "<receb>", "IE", true, ChainsConstants.TIeDestCTe, ChainsConstants.msgTIeDestCTe), "12300", "<receb>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeRecebHeaderCommand), chainRec);
        }

		/// <summary>
		/// The record 12310 address chain comes from the shared ExecuteAddressCte300 builder.
		/// </summary>
		private static void RegisterCTeRecebEnderRecebCommand()
		{
            ChainSingleton.Instance.Register(typeof(CTeRecebEnderRecebCommand), ChainSingleton.Instance.ExecuteAddressCte300("12310", "<enderReceb>"));
        }

		/// <summary>
		/// Jump value 5 follows the four receb header fields, which puts email fifth on record
		/// 12300.
		/// </summary>
		private static void RegisterCTeRecebFooterCommand()
		{
            IVerifyChain chainReceb = new JumpRecordChain(new CharactersRegexPatternChain(null, "12300", "<receb>", "email", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 5);
            ChainSingleton.Instance.Register(typeof(CTeRecebFooterCommand), chainReceb);
        }

		/// <summary>
		/// Record 12400 (&lt;dest&gt;) adds ISUF, checked with TISUFCTe, after fone. That gives
		/// five header fields: CNPJ/CPF, IE, xNome, fone and ISUF.
		/// </summary>
		private static void RegisterCTeDestHeaderCommand()
		{
            IVerifyChain chainDest = new RecordNumberChain(new CnpjCpfChain(new RegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "12400", "<dest>", "ISUF", true, ChainsConstants.TISUFCTe, ChainsConstants.msgTISUFCTe), "12400", "<dest>", "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe), "12400", "<dest>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "12400", "<dest>", "IE", true, ChainsConstants.TIeDestCTe, ChainsConstants.msgTIeDestCTe), "12400", "<dest>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeDestHeaderCommand), chainDest);
        }

		/// <summary>
		/// The record 12410 address chain comes from the shared ExecuteAddressCte300 builder.
		/// </summary>
		private static void RegisterCTeDestEnderDestCommand()
		{
            ChainSingleton.Instance.Register(typeof(CTeDestEnderDestCommand), ChainSingleton.Instance.ExecuteAddressCte300("12410", "<enderDest>"));
        }

		/// <summary>
		/// Jump value 6 follows the five dest header fields, which puts email sixth on record
		/// 12400.
		/// </summary>
		private static void RegisterCTeDestFooterCommand()
		{
            IVerifyChain chainDest = new JumpRecordChain(new CharactersRegexPatternChain(null, "12400", "<dest>", "email", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 6);
            ChainSingleton.Instance.Register(typeof(CTeDestFooterCommand), chainDest);
        }

		/// <summary>
		/// Record 13000 (&lt;vPrest&gt;) checks vTPrest and vRec, both with TDec_1302CTe. The chain
		/// does not compare the two values.
		/// </summary>
		private static void RegisterCTeVPrestHeaderCommand()
		{
            IVerifyChain chainVPrest = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(null, "13000", "<vPrest>", "vRec", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "13000", "<vPrest>", "vTPrest", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeVPrestHeaderCommand), chainVPrest);
        }

		/// <summary>
		/// Record 13110 (&lt;Comp&gt;) checks xNome (numeric pair 1 and 15) and then vComp with
		/// TDec_1302CTe. Here xNome's pair differs from the parties' 2 and 60.
		/// </summary>
		private static void RegisterCTeVPrestCompCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "13110", "<Comp>", "vComp", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "13110", "<Comp>", "xNome", false, 1, 15, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeVPrestCompCommand), chainEntrega);
        }

		/// <summary>
		/// Record 14100 (&lt;ICMS00&gt;) checks CST against TCST00CTeEnum, then vBC, pICMS and
		/// vICMS. pICMS uses TDec_0302CTe, while the value fields use TDec_1302CTe, the split
		/// followed by every ICMS chain here.
		/// </summary>
		private static void RegisterCTeImpIcmsCst00Command()
		{
            IVerifyChain chainIcms = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "14100", "<ICMS00>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14100", "<ICMS00>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14100", "<ICMS00>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14100", "<ICMS00>", "CST", false, ChainsConstants.TCST00CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS00Command), chainIcms);
        }

		/// <summary>
		/// Record 14120 (&lt;ICMS20&gt;) has the ICMS00 shape plus pRedBC, which uses the
		/// TDec_0302OpcCTe pattern but still passes false as the boolean.
		/// </summary>
		private static void RegisterCTeImpIcmsCst20Command()
		{
            IVerifyChain chainIcms = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "14120", "<ICMS20>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14120", "<ICMS20>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14120", "<ICMS20>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14120", "<ICMS20>", "pRedBC", false, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe), "14120", "<ICMS20>", "CST", false, ChainsConstants.TCST20CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS20Command), chainIcms);
        }

		/// <summary>
		/// Record 14145 (&lt;ICMS45&gt;) has no amounts: CST alone, checked against TCST45CTeEnum.
		/// </summary>
		private static void RegisterCTeImpIcmsCst45Command()
		{
            IVerifyChain chainIcms = new RecordNumberChain(new EnumChain(null, "14145", "<ICMS45>", "CST", false, ChainsConstants.TCST45CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS45Command), chainIcms);
        }

		/// <summary>
		/// Record 14160 (&lt;ICMS60&gt;) checks CST, vBCSTRet, vICMSSTRet and pICMSSTRet, then
		/// vCred. vCred is the only field passing true.
		/// </summary>
		private static void RegisterCTeImpIcmsCst60Command()
		{
            IVerifyChain chainIcms = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "14160", "<ICMS60>", "vCred", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14160", "<ICMS60>", "pICMSSTRet", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14160", "<ICMS60>", "vICMSSTRet", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14160", "<ICMS60>", "vBCSTRet", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14160", "<ICMS60>", "CST", false, ChainsConstants.TCST60CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS60Command), chainIcms);
        }

		/// <summary>
		/// The ICMS90 chain checks CST against TCST90CTeEnum, then pRedBC (true), vBC, pICMS, vICMS
		/// and vCred (true).
		/// </summary>
		private static void RegisterCTeImpIcmsCst90Command()
		{
            IVerifyChain chainIcms = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "14180", "<ICMS90>", "vCred", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14190", "<ICMS90>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14190", "<ICMS90>", "pICMS", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14190", "<ICMS90>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14190", "<ICMS90>", "pRedBC", true, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe), "14190", "<ICMS90>", "CST", false, ChainsConstants.TCST90CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMS90Command), chainIcms);
        }

		/// <summary>
		/// Record 14200 (&lt;ICMSOutraUF&gt;) reuses TCST90CTeEnum for CST. It then checks
		/// pRedBCOutraUF (true), vBCOutraUF, pICMSOutraUF and vICMSOutraUF.
		/// </summary>
		private static void RegisterCTeImpIcmsOutraUfCommand()
		{
            IVerifyChain chainIcms = new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "14200", "<ICMSOutraUF>", "vICMSOutraUF", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14200", "<ICMSOutraUF>", "pICMSOutraUF", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14200", "<ICMSOutraUF>", "vBCOutraUF", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14200", "<ICMSOutraUF>", "pRedBCOutraUF", true, ChainsConstants.TDec_0302OpcCTe, ChainsConstants.msgTDec_0302OpcCTe), "14200", "<ICMSOutraUF>", "CST", false, ChainsConstants.TCST90CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMSOutraUfCommand), chainIcms);
        }

		/// <summary>
		/// Record 14210 (&lt;ICMSSN&gt;) checks CST, also against TCST90CTeEnum, and indSN against
		/// TIndSNCTeEnum.
		/// </summary>
		private static void RegisterCTeImpICMSSNCommand()
		{
            IVerifyChain chainImp = new RecordNumberChain(new EnumChain(new EnumChain(null, "14210", "<ICMSSN>", "indSN", false, ChainsConstants.TIndSNCTeEnum), "14210", "<ICMSSN>", "CST", false, ChainsConstants.TCST90CTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeImpIcmsICMSSNCommand), chainImp);
        }

		/// <summary>
		/// Record 14300 (&lt;imp&gt;) checks vTotTrib and infAdFisco, both passing true.
		/// infAdFisco's numeric pair is 2 and 2000.
		/// </summary>
		private static void RegisterCTeImpInfAdFiscoCommand()
		{
            IVerifyChain chainImp = new RecordNumberChain(new RegexPatternChain(new CharactersRegexPatternChain(null, "14300", "<imp>", "infAdFisco", true, 2, 2000, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "14300", "<imp>", "vTotTrib", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeImpInfAdFiscoCommand), chainImp);
        }

		/// <summary>
		/// Record 14400 (&lt;ICMSUFFim&gt;) chains eight fields, outermost first: vBCUFFim,
		/// pFCPUFFim, pICMSUFFim, pICMSInter, pICMSInterPart, vFCPUFFim, vICMSUFFim and vICMSUFIni.
		/// pICMSInterPart is the only one passing true.
		/// </summary>
		private static void RegisterCTeImpICMSUFFimCommand()
		{
            IVerifyChain chainImp = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "14400", "<ICMSUFFim>", "vICMSUFIni", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14400", "<ICMSUFFim>", "vICMSUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14400", "<ICMSUFFim>", "vFCPUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "14400", "<ICMSUFFim>", "pICMSInterPart", true, ChainsConstants.TStringCTe, ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "pICMSInter", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "pICMSUFFim", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "pFCPUFFim", false, ChainsConstants.TDec_0302CTe, ChainsConstants.msgTDec_0302CTe), "14400", "<ICMSUFFim>", "vBCUFFim", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeImpICMSUFFimCommand), chainImp);
        }

		/// <summary>
		/// Record 15100 (&lt;infCarga&gt;) header checks vCarga (true), proPred (1 to 60) and
		/// xOutCat (true, 1 to 30). vCargaAverb is left to the footer.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCargaHeaderCommand()
		{
            IVerifyChain chainInfCarga = new RecordNumberChain(new RegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "15100", "<infCarga>", "xOutCat", true, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15100", "<infCarga>", "proPred", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15100", "<infCarga>", "vCarga", true, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaHeaderCommand), chainInfCarga);
        }

		/// <summary>
		/// Record 15110 (&lt;infQ&gt;) checks cUnid against TcUnidCTeEnum, tpMed (numeric pair 1
		/// and 20) and qCarga, which uses TDec_1104CTe instead of the two-decimal pattern.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCargaInfQHeaderCommand()
		{
            IVerifyChain chainInfCarga = new RecordNumberChain(new EnumChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "15110", "<infQ>", "qCarga", false, ChainsConstants.TDec_1104CTe, ChainsConstants.msgTDec_1104CTe), "15110", "<infQ>", "tpMed", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15110", "<infQ>", "cUnid", false, ChainsConstants.TcUnidCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaInfQHeaderCommand), chainInfCarga);
        }

		/// <summary>
		/// Jump value 4 follows the three infCarga header fields, which puts vCargaAverb fourth on
		/// record 15100.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCargaFooterCommand()
		{
            IVerifyChain chainInfCarga = new JumpRecordChain(new RegexPatternChain(null, "15100", "<infCarga>", "vCargaAverb", true, ChainsConstants.TDec_1302OpcCTe, ChainsConstants.msgTDec_1302OpcCTe), 4);
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCargaFooterCommand), chainInfCarga);
        }

		/// <summary>
		/// Record 15210 (&lt;infNF&gt;) is registered under CTeInfCTeNormInfDocInfNFHeaderCommand.
		/// It checks sixteen fields, outermost first: nRoma, nPed, mod, serie, nDoc, dEmi, vBC,
		/// vICMS, vBCST, vST, vProd, vNF, nCFOP, nPeso, PIN and dPrev. nRoma, nPed, nPeso, PIN and
		/// dPrev pass true.
		/// </summary>
		private static void RegisterCTeRemInfNFHeaderCommand()
		{
            IVerifyChain chainInfNF = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new EnumChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "15210", "<infNF>", "dPrev", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "15210", "<infNF>", "PIN", true, ChainsConstants.TPINCTe, ChainsConstants.msgTPINCTe), "15210", "<infNF>", "nPeso", true, ChainsConstants.TDec_1203OpcCTe, ChainsConstants.msgTDec_1203OpcCTe), "15210", "<infNF>", "nCFOP", false, ChainsConstants.TCFOPCTe, ChainsConstants.msgTCFOPCTe), "15210", "<infNF>", "vNF", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "15210", "<infNF>", "vProd", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "15210", "<infNF>", "vST", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "15210", "<infNF>", "vBCST", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "15210", "<infNF>", "vICMS", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "15210", "<infNF>", "vBC", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "15210", "<infNF>", "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "15210", "<infNF>", "nDoc", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15210", "<infNF>", "serie", false, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15210", "<infNF>", "mod", false, ChainsConstants.TModNFCTeEnum), "15210", "<infNF>", "nPed", true, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15210", "<infNF>", "nRoma", true, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFHeaderCommand), chainInfNF);
        }

        /// <summary>
        /// Record 15240 checks chave with TChNFeCTe, then PIN and dPrev, both passing true. It is
        /// registered under CTeInfCTeNormInfDocInfNFeHeaderCommand.
        /// </summary>
        private static void RegisterCTeRemInfNFeCommand()
        {
            IVerifyChain chainInfNFe = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "15240", "<infNF>", "dPrev", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "15240", "<infNFe>", "PIN", true, ChainsConstants.TPINCTe, ChainsConstants.msgTPINCTe), "15240", "<infNFe>", "chave", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeHeaderCommand), chainInfNFe);
        }

		/// <summary>
		/// Record 15270 (&lt;infOutros&gt;) requires only tpDoc (false). descOutros, nDoc, dEmi,
		/// vDocFisc and dPrev all pass true.
		/// </summary>
		private static void RegisterCTeRemInfOutrosCommand()
		{
            IVerifyChain chainInfNF = new RecordNumberChain(new EnumChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "15270", "<infNF>", "dPrev", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "15270", "<infOutros>", "vDocFisc", true, ChainsConstants.TDec_1302OpcCTe, ChainsConstants.msgTDec_1302OpcCTe), "15270", "<infOutros>", "dEmi", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "15270", "<infOutros>", "nDoc", true, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15270", "<infOutros>", "descOutros", true, 1, 100, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15270", "<infOutros>", "tpDoc", false, ChainsConstants.TTpDocInfOutrosCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosHeaderCommand), chainInfNF);
        }

        /// <summary>
        /// Registers four chains for the infUnidTransp group under the infNF document, each at an
        /// even offset from id. The header is at id+2, lacUnidTransp at id+4, the nested
        /// infUnidCarga header at id+6 and its lacUnidCarga at id+8. For example, an id of 1000
        /// yields the codes "1002", "1004", "1006" and "1008".
        /// </summary>
        private static void RegisterCTeInfCTeInfCTeNormInfNFInfUnidTranspCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspHeader((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand), ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp((id + 4).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 6).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 8).ToString()));
        }

		/// <summary>
		/// Same offsets and builders as the infNF variant; only the command types differ. The
		/// infNFe units therefore share field rules with the other document kinds, but not record
		/// codes.
		/// </summary>
		private static void RegisterCTeInfCTeInfCTeNormInfNFeInfUnidTranspCommand(int id)
		{
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspHeader((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand), ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp((id + 4).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 6).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 8).ToString()));
        }

		/// <summary>
		/// Same offsets and builders again, for the infOutros command types.
		/// </summary>
		private static void RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidTranspCommand(int id)
		{
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspHeader((id + 2).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand), ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp((id + 4).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 6).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 8).ToString()));
        }

		/// <summary>
		/// Registers the infNF document's direct infUnidCarga chains at id+10 and id+12. It reuses
		/// the builders of the infUnidCarga chains nested under infUnidTransp (id+6, id+8), so both
		/// places share field rules but get distinct record codes.
		/// </summary>
		private static void RegisterCTeInfCTeInfCTeNormInfNFInfUnidCargaCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 10).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 12).ToString()));
        }

		/// <summary>
		/// Same as the infNF variant, for the infNFe command types, at id+10 and id+12.
		/// </summary>
		private static void RegisterCTeInfCTeInfCTeNormInfNFeInfUnidCargaCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 10).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 12).ToString()));
        }

		/// <summary>
		/// Same as the infNF variant, for the infOutros command types, at id+10 and id+12.
		/// </summary>
		private static void RegisterCTeInfCTeInfCTeNormInfOutrosInfUnidCargaCommand(int id)
        {
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader((id + 10).ToString()));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfDocInfOutrosInfUnidCargaLacUnidCargaCommand), ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga((id + 12).ToString()));
        }

        /// <summary>
        /// Returns a new chain on each call, checking tpUnidTransp (TtipoUnidTranspCTeEnum),
        /// idUnidTransp (TContainerCTe) and qtdRat (true, TDec_0302_0303CTe). The record code is
        /// the caller's computed string, and the tag argument repeats the field name instead of a
        /// bracketed tag. Because every call builds fresh objects, the three document kinds do not
        /// share chain instances.
        /// </summary>
        private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspHeader(string id)
        {
            return new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(null, id, "qtdRat", "qtdRat", true, ChainsConstants.TDec_0302_0303CTe, ChainsConstants.msgTDec_0302_0303CTe), id, "idUnidTransp", "idUnidTransp", false, ChainsConstants.TContainerCTe, ChainsConstants.msgTContainerCTe), id, "tpUnidTransp", "tpUnidTransp", false, ChainsConstants.TtipoUnidTranspCTeEnum));
        }

		/// <summary>
		/// Returns a new chain for a single nLacre field tagged lacUnidTransp, with the numeric
		/// pair 1 and 20.
		/// </summary>
		private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspLacUnidTransp(string id)
        {
            return new RecordNumberChain(new CharactersRegexPatternChain(null, id, "lacUnidTransp", "nLacre", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
        }

		/// <summary>
		/// Same shape as the infUnidTransp header, with tpUnidCarga checked against
		/// TtipoUnidCargaCTeEnum. idUnidCarga reuses TContainerCTe, and qtdRat again passes true.
		/// </summary>
		private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaHeader(string id)
        {
            return new RecordNumberChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(null, id, "qtdRat", "qtdRat", true, ChainsConstants.TDec_0302_0303CTe, ChainsConstants.msgTDec_0302_0303CTe), id, "idUnidCarga", "idUnidCarga", false, ChainsConstants.TContainerCTe, ChainsConstants.msgTContainerCTe), id, "tpUnidCarga", "tpUnidCarga", false, ChainsConstants.TtipoUnidCargaCTeEnum));
        }

		/// <summary>
		/// Returns a new chain for nLacre tagged lacUnidCarga, with the same numeric pair as the
		/// lacUnidTransp seal.
		/// </summary>
		private static IVerifyChain ExecuteInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCarga(string id)
        {
            return new RecordNumberChain(new CharactersRegexPatternChain(null, id, "lacUnidCarga", "nLacre", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
        }

		/// <summary>
		/// Record 15310 (&lt;emiDocAnt&gt;) checks CNPJ/CPF, IE (TIeCTe), UF and xNome. Here xNome
		/// starts at 1 instead of the parties' 2.
		/// </summary>
		private static void RegisterCTeInfCTeNormDocAntEmiHeaderCommand()
        {
            IVerifyChain chainDocAntEmi = new RecordNumberChain(new CnpjCpfChain(new RegexPatternChain(new EnumChain(new CharactersRegexPatternChain(null, "15310", "<emiDocAnt>", "xNome", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15310", "<emiDocAnt>", "UF", false, ChainsConstants.TUfCTeEnum), "15310", "<emiDocAnt>", "IE", false, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe), "15310", "<emiDocAnt>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDocAntEmiHeaderCommand), chainDocAntEmi);
        }

		/// <summary>
		/// Record 15321 (&lt;idDocAntPap&gt;) checks tpDoc, serie (1 to 3), subser (true, 1 to 2),
		/// nDoc (1 to 30) and dEmi.
		/// </summary>
		private static void RegisterCTeInfCTeNormDocAntEmiIdPapCommand()
        {
            IVerifyChain chainDocAntEmi = new RecordNumberChain(new EnumChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "15321", "<idDocAntPap>", "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "15321", "<idDocAntPap>", "nDoc", false, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15321", "<idDocAntPap>", "subser", true, 1, 2, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15321", "<idDocAntPap>", "serie", false, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "15321", "<idDocAntPap>", "tpDoc", false, ChainsConstants.TTpDocIdDocAntPapCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDocAntEmiIdPapCommand), chainDocAntEmi);
        }

		/// <summary>
		/// Record 15322 (&lt;idDocAntEle&gt;) checks chCTe against TChNFeCTe. That pattern is used
		/// here for every key field: chave, chCTe, chCte, refNFe, refCte, refCteAnu,
		/// chCTeMultimodal and chCTeFerroOrigem.
		/// </summary>
		private static void RegisterCTeInfCTeNormDocAntEmiIdEleCommand()
		{
            IVerifyChain chainDocAntEmi = new RecordNumberChain(new RegexPatternChain(null, "15322", "<idDocAntEle>", "chCTe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDocAntEmiIdEleCommand), chainDocAntEmi);
        }

		/// <summary>
		/// Record 15900 (&lt;infModal&gt;) checks versaoModal against TVersaoModalCTe.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfModalCommand()
		{
            IVerifyChain chainEntrega = new RecordNumberChain(new RegexPatternChain(null, "15900", "<infModal>", "versaoModal", false, ChainsConstants.TVersaoModalCTe, ChainsConstants.msgTVersaoModalCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfModalHeaderCommand), chainEntrega);
        }

		/// <summary>
		/// Record 16000 (&lt;rodo&gt;) checks RNTRC with TRNTRCCTe.
		/// </summary>
		private static void RegisterCTeInfCTeNormRodoHeaderCommand()
		{
            IVerifyChain chainRodo = new RecordNumberChain(new RegexPatternChain(null, "16000", "<rodo>", "RNTRC", false, ChainsConstants.TRNTRCCTe, ChainsConstants.msgTRNTRCCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoHeaderCommand), chainRodo);
        }

		/// <summary>
		/// Record 16200 (&lt;occ&gt;) checks serie (true, 1 to 3), nOcc (TnOccCTe) and dEmi.
		/// </summary>
		private static void RegisterCTeInfCTeNormRodoOccHeaderCommand()
		{
            IVerifyChain chainOcc = new RecordNumberChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "16200", "<occ>", "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "16200", "<occ>", "nOcc", false, ChainsConstants.TnOccCTe, ChainsConstants.msgTnOccCTe), "16200", "<occ>", "serie", true, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoOccHeaderCommand), chainOcc);
        }

		/// <summary>
		/// Record 16210 (&lt;emiOcc&gt;) checks CNPJ via CnpjChain, cInt (true, 1 to 10), IE, UF
		/// and fone (true).
		/// </summary>
		private static void RegisterCTeInfCTeNormRodoOccEmiOccCommand()
		{
            IVerifyChain chainOcc = new RecordNumberChain(new CnpjChain(new CharactersRegexPatternChain(new RegexPatternChain(new EnumChain(new RegexPatternChain(null, "16210", "<emiOcc>", "fone", true, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe), "16210", "<emiOcc>", "UF", false, ChainsConstants.TUfCTeEnum), "16210", "<emiOcc>", "IE", false, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe), "16210", "<emiOcc>", "cInt", true, 1, 10, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "16210", "<emiOcc>", "CNPJ", false));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormRodoOccEmiOccCommand), chainOcc);
        }

		/// <summary>
		/// Record 17000 (&lt;aereo&gt;) checks nMinu and nOCA (both true), then dPrevAereo with
		/// TDataCTe.
		/// </summary>
		private static void RegisterCTeInfCTeNormAereoHeaderCommand()
		{
            IVerifyChain chainAereo = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "17000", "<aereo>", "dPrevAereo", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "17000", "<aereo>", "nOCA", true, ChainsConstants.TnOCACTe, ChainsConstants.msgTnOCACTe), "17000", "<aereo>", "nMinu", true, ChainsConstants.TnMinuCTe, ChainsConstants.msgTnMinuCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoHeaderCommand), chainAereo);
        }

		/// <summary>
		/// Record 17100 is registered under CTeInfCTeNormNatCargaHeaderCommand. Its one field,
		/// xDime, passes true with the numeric pair 5 and 14.
		/// </summary>
		private static void RegisterCTeInfCTeNormAereoNatCargaCommand()
		{
            IVerifyChain chainAereo = new RecordNumberChain(new CharactersRegexPatternChain(null, "17100", "<natCarga>", "xDime", true, 5, 14, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormNatCargaHeaderCommand), chainAereo);
        }

		/// <summary>
		/// Record 17110 uses the &lt;natCarga&gt; tag and checks cInfManu against TCInfManuCTeEnum.
		/// </summary>
		private static void RegisterCTeInfCTeNormAereoNatCargaCInfManuCommand()
		{
            IVerifyChain chainAereo = new RecordNumberChain(new EnumChain(null, "17110", "<natCarga>", "cInfManu", false, ChainsConstants.TCInfManuCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormNatCargaCInfManuCommand), chainAereo);
        }

		/// <summary>
		/// Record 17200 (&lt;tarifa&gt;) checks CL against TClCTeEnum, cTar (true, 1 to 4) and vTar
		/// with TDec_1302CTe.
		/// </summary>
		private static void RegisterCTeInfCTeNormAereoTarifaCommand()
		{
            IVerifyChain chainAereo = new RecordNumberChain(new EnumChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "17200", "<tarifa>", "vTar", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302OpcCTe), "17200", "<tarifa>", "cTar", true, 1, 4, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "17200", "<tarifa>", "CL", false, ChainsConstants.TClCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoTarifaCommand), chainAereo);
        }

		/// <summary>
		/// Record 17300 (&lt;peri&gt;) checks nONU with TnONUCTe and qTotEmb as text (1 to 20).
		/// </summary>
		private static void RegisterCTeInfCTeNormAereoPeriCommand()
		{
            IVerifyChain chainAereo = new RecordNumberChain(new RegexPatternChain(new CharactersRegexPatternChain(null, "17300", "<peri>", "qTotEmb", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "17300", "<peri>", "nONU", false, ChainsConstants.TnONUCTe, ChainsConstants.msgTnONUCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoPeriHeaderCommand), chainAereo);
        }

		/// <summary>
		/// Record 17310 (&lt;infTotAP&gt;) checks qTotProd with TDec_1104CTe, the same pattern as
		/// qCarga, and uniAP against TUniAPCTeEnum.
		/// </summary>
		private static void RegisterCTeInfCTeNormAereoPeriInfTotAPCommand()
		{
            IVerifyChain chainAereo = new RecordNumberChain(new RegexPatternChain(new EnumChain(null, "17310", "<infTotAP>", "uniAP", false, ChainsConstants.TUniAPCTeEnum), "17310", "<infTotAP>", "qTotProd", false, ChainsConstants.TDec_1104CTe, ChainsConstants.msgTDec_1104CTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAereoPeriInfTotAPCommand), chainAereo);
        }

		/// <summary>
		/// Record 18000 (&lt;aquav&gt;) header checks vPrest, vAFRMM and xNavio (1 to 60). The
		/// middle command continues the same record.
		/// </summary>
		private static void RegisterCTeInfCTeNormAquavHeaderCommand()
		{
            IVerifyChain chainAquav = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(null, "18000", "<aquav>", "xNavio", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "18000", "<aquav>", "vAFRMM", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "18000", "<aquav>", "vPrest", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavHeaderCommand), chainAquav);
        }

		/// <summary>
		/// Jump value 4 follows the three aquav header fields. nViag (true) is fourth, then direc,
		/// irin (1 to 10) and tpNav (true). tpNav's enum is EnumTpNav, not one of the T...CTeEnum
		/// sets.
		/// </summary>
		private static void RegisterCTeInfCTeNormAquavMiddleCommand()
		{
            IVerifyChain chainInfNF = new JumpRecordChain(new RegexPatternChain(new EnumChain(new CharactersRegexPatternChain(new EnumChain(null, "18000", "<aquav>", "tpNav", true, ChainsConstants.EnumTpNav), "18000", "<aquav>", "irin", false, 1, 10, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "18000", "<aquav>", "direc", false, ChainsConstants.TDirecCTeEnum), "18000", "<aquav>", "nViag", true, ChainsConstants.TnViagCTe, ChainsConstants.msgTnViagCTe), 4);
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavMiddleCommand), chainInfNF);
        }

		/// <summary>
		/// Record 18050 (&lt;balsa&gt;) checks one field, xBalsa, with the numeric pair 1 and 60.
		/// </summary>
		private static void RegisterCTeInfCTeNormAquavBalsaCommand()
		{
            IVerifyChain chainAereo = new RecordNumberChain(new CharactersRegexPatternChain(null, "18050", "<balsa>", "xBalsa", false, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavBalsaCommand), chainAereo);
        }

		/// <summary>
		/// Record 18100 uses the &lt;nCont&gt; tag for its single nCont field (1 to 20).
		/// </summary>
		private static void RegisterCTeInfCTeNormAquavDetContHeaderCommand()
		{
            IVerifyChain chainAera = new RecordNumberChain(new CharactersRegexPatternChain(null, "18100", "<nCont>", "nCont", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContHeaderCommand), chainAera);
        }

		/// <summary>
		/// Record 18110 uses the &lt;nLacre&gt; tag for its single nLacre field (1 to 20).
		/// </summary>
		private static void RegisterCTeInfCTeNormAquavDetContLacreCommand()
		{
            IVerifyChain chainAera = new RecordNumberChain(new CharactersRegexPatternChain(null, "18110", "<nLacre>", "nLacre", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContLacreCommand), chainAera);
        }

		/// <summary>
		/// Record 18123 (&lt;infNF&gt;) checks serie (1 to 3), nDoc (1 to 20) and unidRat (true,
		/// TDec_0302_0303CTe).
		/// </summary>
		private static void RegisterCTeInfCTeNormAquavDetContInfDocInfNFCommand()
		{
            IVerifyChain chainAera = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(null, "18123", "<infNF>", "unidRat", true, ChainsConstants.TDec_0302_0303CTe, ChainsConstants.msgTDec_0302_0303CTe), "18123", "<infNF>", "nDoc", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "18123", "<infNF>", "serie", false, 1, 3, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContInfDocInfNFCommand), chainAera);
        }

		/// <summary>
		/// Record 18126 (&lt;infNFe&gt;) checks chave with TChNFeCTe, and unidRat with the same
		/// pattern as record 18123.
		/// </summary>
		private static void RegisterCTeInfCTeNormAquavDetContInfDocInfNFeCommand()
		{
            IVerifyChain chainAera = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(null, "18126", "<infNFe>", "unidRat", true, ChainsConstants.TDec_0302_0303CTe, ChainsConstants.msgTDec_0302_0303CTe), "18126", "<infNFe>", "chave", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormAquavDetContInfDocInfNFeCommand), chainAera);
        }

		/// <summary>
		/// Record 19000 (&lt;ferrov&gt;) opens with tpTraf alone, so the footer's jump value is 2.
		/// </summary>
		private static void RegisterCTeInfCTeNormFerrovHeaderCommand()
		{
            IVerifyChain chainFerrov = new RecordNumberChain(new EnumChain(null, "19000", "<ferrov>", "tpTraf", false, ChainsConstants.TTpTrafCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovHeaderCommand), chainFerrov);
        }

		/// <summary>
		/// With the one-field header, fluxo is field two of record 19000 and is checked as text
		/// with the numeric pair 1 and 10.
		/// </summary>
		private static void RegisterCTeInfCTeNormFerrovFooterCommand()
		{
            IVerifyChain chainFerrov = new JumpRecordChain(new CharactersRegexPatternChain(null, "19000", "<ferrov>", "fluxo", false, 1, 10, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), 2);
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovFooterCommand), chainFerrov);
        }

		/// <summary>
		/// Record 19100 (&lt;trafMut&gt;) checks respFat and ferrEmi against their enums, vFrete,
		/// and chCTeFerroOrigem, which is the only field passing true.
		/// </summary>
		private static void RegisterCTeInfCTeNormFerrovTrafMutCommand()
		{
            IVerifyChain chainFerrov = new RecordNumberChain(new EnumChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(null, "19100", "<trafMut>", "chCTeFerroOrigem", true, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe), "19100", "<trafMut>", "vFrete", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "19100", "<trafMut>", "ferrEmi ", false, ChainsConstants.TFerrEmiCTeEnum), "19100", "<trafMut>", "respFat ", false, ChainsConstants.TRespTrafCTeEnum));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovTrafMutHeaderCommand), chainFerrov);
        }

		/// <summary>
		/// Record 19110 (&lt;ferroEnv&gt;) is registered as
		/// CTeInfCTeNormFerrovFerroEnvHeaderCommand. It checks CNPJ via CnpjChain, cInt (true), IE
		/// (true) and xNome (2 to 60).
		/// </summary>
		private static void RegisterCTeInfCTeNormFerrovFerroSubHeaderCommand()
		{
            IVerifyChain chainFerroSub = new RecordNumberChain(new CnpjChain(new CharactersRegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(null, "19110", "<ferroEnv>", "xNome", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "19110", "<ferroEnv>", "IE", true, ChainsConstants.TIeCTe, ChainsConstants.msgTIeCTe), "19110", "<ferroEnv>", "cInt", true, 1, 10, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "19110", "<ferroEnv>", "CNPJ", false));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovFerroEnvHeaderCommand), chainFerroSub);
        }

		/// <summary>
		/// Unlike the other addresses, the record 19111 address chain is built inline rather than
		/// by ExecuteAddressCte300. It has eight fields: xLgr (2 to 255), nro, xCpl, xBairro, cMun,
		/// xMun, CEP and UF. Edits to the shared address builder do not reach it.
		/// </summary>
		private static void RegisterCTeInfCTeNormFerrovFerroSubEnderFerroCommand()
		{
            IVerifyChain chainFerroSub = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(new EnumChain(null, "19111", "<enderFerro>", "UF", false, ChainsConstants.TUfCTeEnum), "19111", "<enderFerro>", "CEP", false, ChainsConstants.TCEPCTe, ChainsConstants.msgTCEPCTe), "19111", "<enderFerro>", "xMun", false, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "19111", "<enderFerro>", "cMun", false, ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe), "19111", "<enderFerro>", "xBairro", true, 2, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "19111", "<enderFerro>", "xCpl", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "19111", "<enderFerro>", "nro", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "19111", "<enderFerro>", "xLgr", false, 2, 255, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormFerrovFerroEnvEnderFerroCommand), chainFerroSub);
        }

		/// <summary>
		/// Record 20000 (&lt;duto&gt;) checks vTar (true, TDec_0906OpcCTe), dIni and dFim. The
		/// chain does not compare the two dates.
		/// </summary>
		private static void RegisterCTeInfCTeNormDutoCommand()
		{
            IVerifyChain chainDuto = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "20000", "<duto>", "dFim", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "20000", "<duto>", "dIni", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "20000", "<duto>", "vTar", true, ChainsConstants.TDec_0906OpcCTe, ChainsConstants.msgTDec_0906OpcCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormDutoCommand), chainDuto);
        }

		/// <summary>
		/// Record 20500 (&lt;multimodal&gt;) checks COTM (1 to 20) and indNegociavel.
		/// </summary>
		private static void RegisterCTeInfCTeNormMultimodalCommand()
		{
            IVerifyChain chainMulti = new RecordNumberChain(new CharactersRegexPatternChain(new EnumChain(null, "20500", "<multimodal>", "indNegociavel", false, ChainsConstants.TindNegociavelCTeEnum), "20500", "<multimodal>", "COTM", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormMultimodalHeaderCommand), chainMulti);
        }

		/// <summary>
		/// Record 20510 (&lt;seg&gt;) checks xSeg (1 to 30), CNPJ via CnpjChain, nApol and nAver
		/// (each 1 to 20).
		/// </summary>
		private static void RegisterCTeInfCTeNormMultimodalSegCommand()
		{
            IVerifyChain chainMulti = new RecordNumberChain(new CharactersRegexPatternChain(new CnpjChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "20510", "<seg>", "nAver", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "20510", "<seg>", "nApol", false, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "20510", "<seg>", "CNPJ", false), "20510", "<seg>", "xSeg", false, 1, 30, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormMultimodalSegCommand), chainMulti);
        }

		/// <summary>
		/// Record 22000 (&lt;veicNovos&gt;) checks chassi (TChassiCTe), cCor (1 to 4), xCor (1 to
		/// 40), cMod (1 to 6), vUnit and vFrete.
		/// </summary>
		private static void RegisterCTeInfCTeNormVeicNovosCommand()
		{
            IVerifyChain chainVeic = new RecordNumberChain(new RegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "22000", "<veicNovos>", "vFrete", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "22000", "<veicNovos>", "vUnit", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "22000", "<veicNovos>", "cMod", false, 1, 6, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "22000", "<veicNovos>", "xCor", false, 1, 40, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "22000", "<veicNovos>", "cCor", false, 1, 4, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "22000", "<veicNovos>", "chassi", false, ChainsConstants.TChassiCTe, ChainsConstants.msgTChassiCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormVeicNovosCommand), chainVeic);
        }

		/// <summary>
		/// Record 22052 (&lt;fat&gt;) passes true for all four fields: nFat, vOrig, vDesc and vLiq.
		/// The amounts use the TDec_1302OpcCTe pattern.
		/// </summary>
		private static void RegisterCTeInfCTeNormCobrFatCommand()
		{
            IVerifyChain chainCobr = new RecordNumberChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "22052", "<fat>", "vLiq", true, ChainsConstants.TDec_1302OpcCTe, ChainsConstants.msgTDec_1302OpcCTe), "22052", "<fat>", "vDesc", true, ChainsConstants.TDec_1302OpcCTe, ChainsConstants.msgTDec_1302OpcCTe), "22052", "<fat>", "vOrig", true, ChainsConstants.TDec_1302OpcCTe, ChainsConstants.msgTDec_1302OpcCTe), "22052", "<fat>", "nFat", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormCobrFatCommand), chainCobr);
        }

		/// <summary>
		/// Record 22056 (&lt;dup&gt;) passes true for nDup, dVenc and vDup.
		/// </summary>
		private static void RegisterCTeInfCTeNormCobrDupCommand()
		{
            IVerifyChain chainVeic = new RecordNumberChain(new CharactersRegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "22056", "<dup>", "vDup", true, ChainsConstants.TDec_1302OpcCTe, ChainsConstants.msgTDec_1302OpcCTe), "22056", "<dup>", "dVenc", true, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "22056", "<dup>", "nDup", true, 1, 60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormCobrDupCommand), chainVeic);
        }

		/// <summary>
		/// Record 22100 (&lt;infCteSub&gt;) header checks chCte only, so its footer's jump value is
		/// 2.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCteSubHeaderCommand()
		{
            IVerifyChain chainVeic = new RecordNumberChain(new RegexPatternChain(null, "22100", "<infCteSub>", "chCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubHeaderCommand), chainVeic);
        }

		/// <summary>
		/// With the one-field header, indAlteraToma (true) is field two of record 22100.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCteSubFooterCommand()
		{
            IVerifyChain chainDuto = new JumpRecordChain(new EnumChain(null, "22100", "<infCteSub>", "indAlteraToma", true, ChainsConstants.TIndAlteraTomaCTeEnum), 2);
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubFooterCommand), chainDuto);
        }

		/// <summary>
		/// Record 22109 checks refCteAnu with TChNFeCTe under the &lt;infCteSub&gt; tag.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCteSubRefCteAnuCommand()
		{
            IVerifyChain chainVeic = new RecordNumberChain(new RegexPatternChain(null, "22109", "<infCteSub>", "refCteAnu", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubRefCteAnuCommand), chainVeic);
        }

		/// <summary>
		/// Record 22111 (&lt;refNFe&gt;) checks one key field, refNFe.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand()
		{
            IVerifyChain chainVeic = new RecordNumberChain(new RegexPatternChain(null, "22111", "<refNFe>", "refNFe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubTomaICMSRefNFeCommand), chainVeic);
        }

		/// <summary>
		/// Record 22112 (&lt;refNF&gt;) checks CNPJ/CPF, mod (TModDocCTeEnum), serie and subserie
		/// (true), nro, valor and dEmi. serie and subserie both use TSerieCTe.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefNFCommand()
		{
            IVerifyChain chainVeic = new RecordNumberChain(new CnpjCpfChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(null, "22112", "<refNF>", "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "22112", "<refNF>", "valor", false, ChainsConstants.TDec_1302CTe, ChainsConstants.msgTDec_1302CTe), "22112", "<refNF>", "nro", false, ChainsConstants.TnroCTe, ChainsConstants.msgTnroCTe), "22112", "<refNF>", "subserie", true, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe), "22112", "<refNF>", "serie", false, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe), "22112", "<refNF>", "mod", false, ChainsConstants.TModDocCTeEnum), "22112", "<refNF>", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubTomaICMSRefNFCommand), chainVeic);
        }

		/// <summary>
		/// Record 22113 (&lt;refCte&gt;) checks one key field, refCte.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfCteSubTomaICMSRefCteCommand()
		{
            IVerifyChain chainVeic = new RecordNumberChain(new RegexPatternChain(null, "22113", "<refCte>", "refCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfCteSubTomaICMSRefCteCommand), chainVeic);
        }

		/// <summary>
		/// Record 22200 (&lt;infGlobalizado&gt;) checks xObs with the numeric pair 15 and 256.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfGlobalizadoCommand()
		{
            IVerifyChain chainGlob = new RecordNumberChain(new CharactersRegexPatternChain(null, "22200", "<infGlobalizado>", "xObs", false, 15, 256, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfGlobalizadoCommand), chainGlob);
        }

		/// <summary>
		/// Record 22310 (&lt;infCTeMultimodal&gt;) checks chCTeMultimodal and is registered as
		/// CTeInfCTeNormInfServVincInfCTeMultimodalCommand.
		/// </summary>
		private static void RegisterCTeInfCTeNormInfServVincCommand()
		{
            IVerifyChain chainInfServVinc = new RecordNumberChain(new RegexPatternChain(null, "22310", "<infCTeMultimodal>", "chCTeMultimodal", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeNormInfServVincInfCTeMultimodalCommand), chainInfServVinc);
        }

		/// <summary>
		/// Record 23000 (&lt;infCteComp&gt;) checks chCTe and is registered under
		/// CTeInfCTeCompCommand.
		/// </summary>
		private static void RegisterCTeInfCTeCompHeaderCommand()
		{
            IVerifyChain chainInfComp = new RecordNumberChain(new RegexPatternChain(null, "23000", "<infCteComp>", "chCTe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeCompCommand), chainInfComp);
        }

		/// <summary>
		/// Record 25000 (&lt;infCteAnu&gt;) checks chCte and dEmi.
		/// </summary>
		private static void RegisterCTeInfCTeAnuCommand()
		{
            IVerifyChain chainInfAnu = new RecordNumberChain(new RegexPatternChain(new RegexPatternChain(null, "25000", "<infCteAnu>", "dEmi", false, ChainsConstants.TDataCTe, ChainsConstants.msgTDataCTe), "25000", "<infCteAnu>", "chCte", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeAnuCommand), chainInfAnu);
        }

		/// <summary>
		/// Record 30000 (&lt;infCTeSupl&gt;) checks QrCodeCTe against qrCodeLinkPatternCTe. The one
		/// chain object is registered under both QrCodeCommand and CTeInfCTeSuplCommand, so any
		/// state a chain keeps is shared between the two types.
		/// </summary>
		private static void RegisterCTeInfCTeSuplCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new RegexPatternChain(null, "30000", "<infCTeSupl>", "QrCodeCTe", false, ChainsConstants.qrCodeLinkPatternCTe, ChainsConstants.msgLinkQrCode));
            ChainSingleton.Instance.Register(typeof(QrCodeCommand), chain);
            ChainSingleton.Instance.Register(typeof(CTeInfCTeSuplCommand), chain);
        }

		/// <summary>
		/// Record 25500 passes the tag as "infCTe" without brackets. Its only field, CNPJ/CPF, goes
		/// through CnpjCpfChain.
		/// </summary>
		private static void RegisterCTeInfCTeAutXmlCommand()
		{
            IVerifyChain chainAutXml = new RecordNumberChain(new CnpjCpfChain(null, "25500", "infCTe", "CNPJ/CPF", false));
            ChainSingleton.Instance.Register(typeof(CTeInfCTeAutXmlCommand), chainAutXml);
        }

		/// <summary>
		/// Record 26000 (&lt;InfRespTec&gt;) uses ChainsConstants length constants instead of
		/// literals. It checks CNPJ via CnpjChain, xContato (CharactersChain), email, fone, idCSRT
		/// via CSRTChain (Length3 twice, plus a false) and hashCSRT via HashCSRTChain. idCSRT and
		/// hashCSRT pass true.
		/// </summary>
		private static void RegisterCTeInfRespTecCommand()
		{
            IVerifyChain chainInfRespTec = new RecordNumberChain(new CnpjChain(new CharactersChain(new CharactersRegexPatternChain(new RegexPatternChain(new CSRTChain(new HashCSRTChain(null, "26000", "<InfRespTec>", "hashCSRT", true, ChainsConstants.Length1, ChainsConstants.Length100), "26000", "<InfRespTec>", "idCSRT", true, ChainsConstants.Length3, ChainsConstants.Length3, false), "26000", "<InfRespTec>", "fone", false, ChainsConstants.TFoneCTe, ChainsConstants.msgTFoneCTe), "26000", "<InfRespTec>", "email", false, ChainsConstants.Length1, ChainsConstants.Length60, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "26000", "<InfRespTec>", "xContato", false, ChainsConstants.Length2, ChainsConstants.Length60), "26000", "<InfRespTec>", "CNPJ", false));
            ChainSingleton.Instance.Register(typeof(CTeInfRespTecCommand), chainInfRespTec);
        }

        /// <summary>
        /// Record 50100 checks B2B twice. The outer CharactersChain passes true with Length1 to
        /// Length20, and the inner ObsChain passes false with Length1 to Length5000.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersChain(new ObsChain(null, "50100", "<dadosAdic>", "B2B", false, ChainsConstants.Length1, ChainsConstants.Length5000), "50100", "<dadosAdic>", "B2B", true, ChainsConstants.Length1, ChainsConstants.Length20));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), chain);
        }

        /// <summary>
        /// Record 50110 checks B2BFileType against EnumB2BFileType.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BFileTypeCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new EnumChain(null, "50110", "<dadosAdic>", "B2BFileType", false, ChainsConstants.EnumB2BFileType));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BFileTypeCommand), chain);
        }

        /// <summary>
        /// Record 50150 checks B2BDirectory through PathChain, which is given no pattern or bounds.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new PathChain(null, "50150", "<dadosAdic>", "B2BDirectory", false));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), chain);
        }

        /// <summary>
        /// Record 50160 checks B2BPDFDirectory through PathChain, like B2BDirectory.
        /// </summary>
        private static void RegisterCTeDadosAdicB2BPDFDirectoryCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new PathChain(null, "50160", "<dadosAdic>", "B2BPDFDirectory", false));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BPDFDirectoryCommand), chain);
        }

        /// <summary>
        /// Record 50200 wraps a TagValueChain (Length1 to Length5000, trailing false) in a TagChain
        /// (Length1 to Length60), both for obsDadosAdic. The documento valor record uses the same
        /// pairing.
        /// </summary>
        private static void RegisterCTeDadosAdicObsDadosAdicCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new TagChain(new TagValueChain(null, "50200", "<dadosAdic>", "obsDadosAdic", false, ChainsConstants.Length1, ChainsConstants.Length5000, false), "50200", "<dadosAdic>", "obsDadosAdic", false, ChainsConstants.Length1, ChainsConstants.Length60));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicObsDadosAdicCommand), chain);
        }

        /// <summary>
        /// Record 20210 (&lt;dadosAdicCodigoBarra&gt;) checks campo, codigo and tipo, each a
        /// TagValueChain with Length1 to Length5000. These use the constructor without the trailing
        /// boolean that the documento barcode chain passes.
        /// </summary>
        private static void RegisterCTeDadosAdicCodigoBarraCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new TagValueChain(new TagValueChain(new TagValueChain(null, "20210", "<dadosAdicCodigoBarra>", "tipo", false, ChainsConstants.Length1, ChainsConstants.Length5000), "20210", "<dadosAdicCodigoBarra>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000), "20210", "<dadosAdicCodigoBarra>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length5000));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicCodigoBarraCommand), chain);
        }

        /// <summary>
        /// Record 50240 checks ErpControl with CharactersChain, passing true and Length1 to
        /// Length50.
        /// </summary>
        private static void RegisterCTeDadosAdicErpControlCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersChain(null, "50240", "<dadosAdic>", "ErpControl", true, ChainsConstants.Length1, ChainsConstants.Length50));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicErpControlCommand), chain);
        }

        /// <summary>
        /// Record 50250 checks PrinterKey with Length1 to Length256.
        /// </summary>
        private static void RegisterCTeDadosAdicPrinterKeyCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersChain(null, "50250", "<dadosAdic>", "PrinterKey", false, ChainsConstants.Length1, ChainsConstants.Length256));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicPrinterKeyCommand), chain);
        }

        /// <summary>
        /// Record 50260 checks ContingencyPrinterKey with the same bounds as PrinterKey.
        /// </summary>
        private static void RegisterCTeDadosAdicContingencyPrinterKeyCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersChain(null, "50260", "<dadosAdic>", "ContingencyPrinterKey", false, ChainsConstants.Length1, ChainsConstants.Length256));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicContingencyPrinterKeyCommand), chain);
        }

        /// <summary>
        /// Record 50280 checks ePrintServerAddress with Length1 to Length255.
        /// </summary>
        private static void RegisterCTeDadosAdicEPrintServerAddressCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersChain(null, "50280", "<dadosAdic>", "ePrintServerAddress", false, ChainsConstants.Length1, ChainsConstants.Length255));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicEPrintServerAddressCommand), chain);
        }

        /// <summary>
        /// Record 50290 checks BaseForm with Length1 to Length255.
        /// </summary>
        private static void RegisterCTeDadosAdicBaseFormCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersChain(null, "50290", "<dadosAdic>", "BaseForm", false, ChainsConstants.Length1, ChainsConstants.Length255));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicBaseFormCommand), chain);
        }

        /// <summary>
        /// Record 61100 (&lt;documento&gt;) checks formulario as a single TagValueChain with a
        /// trailing false.
        /// </summary>
        private static void RegisterCTeDocumentoFormularioCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new TagValueChain(null, "61100", "<documento>", "formulario", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));
            ChainSingleton.Instance.Register(typeof(CTeDocumentoFormularioCommand), chain);
        }

        /// <summary>
        /// Record 61150 (&lt;codigoBarra&gt;) checks campo, codigo and tipo as TagValueChains, each
        /// with a trailing false.
        /// </summary>
        private static void RegisterCTeDocumentoCodigoBarraCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new TagValueChain(new TagValueChain(new TagValueChain(null, "61150", "<codigoBarra>", "tipo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false), "61150", "<codigoBarra>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false), "61150", "<codigoBarra>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));
            ChainSingleton.Instance.Register(typeof(CTeDocumentoCodigoBarraCommand), chain);
        }

        /// <summary>
        /// Pairs a TagChain for tag (Length1 to Length60) with a TagValueChain for valor. This is
        /// the only TagValueChain here given a trailing true. The chain is registered under
        /// CTeDocumentoCamposCommand.
        /// </summary>
        private static void RegisterCTeDocumentoDadosCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new TagChain(new TagValueChain(null, "61200", "<documento>", "valor", false, ChainsConstants.Length1, ChainsConstants.Length5000, true), "60200", "<documento>", "tag", false, ChainsConstants.Length1, ChainsConstants.Length60));
            ChainSingleton.Instance.Register(typeof(CTeDocumentoCamposCommand), chain);
        }

        /// <summary>
        /// Record 00000 (&lt;cancCTe&gt;) checks versao against EnumVersionCancCte300, an enum,
        /// whereas the enviCTe and inutCTe headers check their version fields with the TVerCTe
        /// regex. tpOperacao uses EnumTpOperationCan.
        /// </summary>
        private static void RegisterCTeCancHeaderCommand()
        {
            IVerifyChain chainInfCanc = new RecordNumberChain(new EnumChain(new EnumChain(null, "00000", "<cancCTe>", "tpOperacao", false, ChainsConstants.EnumTpOperationCan), "00000", "<cancCTe>", "versao", false, ChainsConstants.EnumVersionCancCte300));
            ChainSingleton.Instance.Register(typeof(CTeCancHeaderCommand), chainInfCanc);
        }

        /// <summary>
        /// Record 00010 (&lt;infCanc&gt;) checks id through CteKeyChain on the outermost layer,
        /// then tpAmb, xServ (EnumXServCanc), chCTe, nProt (TProtCTe) and xJust (15 to 255).
        /// </summary>
        private static void RegisterCTeCancInfCommand()
        {
            IVerifyChain chainInfCanc = new RecordNumberChain(new CteKeyChain(new EnumChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(null, "00010", "<infCanc>", "xJust", false, 15, 255, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "00010", "<infCanc>", "nProt", false, ChainsConstants.TProtCTe, ChainsConstants.msgTProtCTe), "00010", "<infCanc>", "chCTe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe), "00010", "<infCanc>", "xServ", false, ChainsConstants.EnumXServCanc), "00010", "<infCanc>", "tpAmb", false, ChainsConstants.TAmbCTeEnum), "00010", "<infCanc>", "id", false));
            ChainSingleton.Instance.Register(typeof(CTeCancInfCommand), chainInfCanc);
        }

        /// <summary>
        /// Builds the same chain shape as RegisterCTeDadosAdicB2BCommand and registers it again
        /// under CTeDadosAdicB2BCommand.
        /// </summary>
        private static void RegisterCTeCancDadosAdicB2BCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersChain(new ObsChain(null, "50100", "<dadosAdic>", "B2B", false, ChainsConstants.Length1, ChainsConstants.Length5000), "50100", "<dadosAdic>", "B2B", true, ChainsConstants.Length1, ChainsConstants.Length20));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), chain);
        }

        /// <summary>
        /// Registers a new PathChain for record 50150 again under CTeDadosAdicB2BDirectoryCommand,
        /// matching the enviCTe one.
        /// </summary>
        private static void RegisterCTeCancDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new PathChain(null, "50150", "<dadosAdic>", "B2BDirectory", false));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), chain);
        }

        /// <summary>
        /// Record "110000" has six digits, unlike the five-digit codes elsewhere. tempoLimite is
        /// checked against TempoLimiteCancPattern with TempoLimiteCancMsg.
        /// </summary>
        private static void RegisterCTeCancTempoLimiteCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new RegexPatternChain(null, "110000", "<tempoLimite>", "tempoLimite", false, ChainsConstants.TempoLimiteCancPattern, ChainsConstants.TempoLimiteCancMsg));
            ChainSingleton.Instance.Register(typeof(CTeCancTempoLimiteCommand), chain);
        }

        /// <summary>
        /// Record 00000 (&lt;inutCTe&gt;) checks versao with the TVerCTe regex and tpOperacao with
        /// EnumTpOperationInu.
        /// </summary>
        private static void RegisterCTeInutHeaderCommand()
        {
            IVerifyChain chainInfInut = new RecordNumberChain(new RegexPatternChain(new EnumChain(null, "00000", "<inutCTe>", "tpOperacao", false, ChainsConstants.EnumTpOperationInu), "00000", "<inutCTe>", "versao", false, ChainsConstants.TVerCTe, ChainsConstants.msgTVerCTe));
            ChainSingleton.Instance.Register(typeof(CTeInutHeaderCommand), chainInfInut);
        }

        /// <summary>
        /// Record 00010 (&lt;infInut&gt;) has eleven fields, outermost first: id (TChInutCTe),
        /// tpAmb, xServ, cUF, ano, CNPJ, mod, serie, nCTIni, nCTFin and xJust. Here id is a regex
        /// match, while the infCanc id goes through CteKeyChain. nCTIni and nCTFin both use TNFCTe,
        /// the pattern of nCT in ide, and the chain does not compare them.
        /// </summary>
        private static void RegisterCTeInutInfCommand()
        {
            IVerifyChain chainInfInut = new RecordNumberChain(new RegexPatternChain(new EnumChain(new EnumChain(new EnumChain(new RegexPatternChain(new CnpjChain(new EnumChain(new RegexPatternChain(new RegexPatternChain(new RegexPatternChain(new CharactersRegexPatternChain(null, "00010", "<infInut>", "xJust", false, 15, 255, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "00010", "<infInut>", "nCTFin", false, ChainsConstants.TNFCTe, ChainsConstants.msgTNFCTe), "00010", "<infInut>", "nCTIni", false, ChainsConstants.TNFCTe, ChainsConstants.msgTNFCTe), "00010", "<infInut>", "serie", false, ChainsConstants.TSerieCTe, ChainsConstants.msgTSerieCTe), "00010", "<infInut>", "mod", false, ChainsConstants.TModInutCTeEnum), "00010", "<infInut>", "CNPJ", false), "00010", "<infInut>", "ano", false, ChainsConstants.TanoCTe, ChainsConstants.msgTanoCTe), "00010", "<infInut>", "cUF", false, ChainsConstants.TCodUfIBGECTeEnum), "00010", "<infInut>", "xServ", false, ChainsConstants.EnumXServInut), "00010", "<infInut>", "tpAmb", false, ChainsConstants.TAmbCTeEnum), "00010", "<infInut>", "id", false, ChainsConstants.TChInutCTe, ChainsConstants.msgTChInutCTe));
            ChainSingleton.Instance.Register(typeof(CTeInutInfCommand), chainInfInut);
        }

        /// <summary>
        /// The cteCancInut record checks tpOperacao (EnumTpOperationCanInu), chCTe, xMotivoCanc
        /// (false, 15 to 255) and xMotivoInut (true, 15 to 255).
        /// </summary>
        private static void RegisterCTeCanInuCommand()
        {
            IVerifyChain chainCanInut = new RecordNumberChain(new EnumChain(new RegexPatternChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "00000", "<cteCancInut>", "xMotivoInut", true, 15, 255, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "00000", "<cteCancInut>", "xMotivoCanc", false, 15, 255, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "00000", "<cteCancInut>", "chCTe", false, ChainsConstants.TChNFeCTe, ChainsConstants.msgTChNFeCTe), "00000", "<nfeCacteCancInutncInut>", "tpOperacao", false, ChainsConstants.EnumTpOperationCanInu));
            ChainSingleton.Instance.Register(typeof(CTeCanInuCommand), chainCanInut);
        }

        /// <summary>
        /// Registers CTeDadosAdicB2BCommand a third time. This version uses two
        /// CharactersRegexPatternChain layers with TStringCTe and literal numbers 1 and 5000, then
        /// 1 and 20, instead of the ObsChain and CharactersChain pair built by the other two B2B
        /// methods.
        /// </summary>
        private static void RegisterCTeCanInuDadosAdicB2BCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new CharactersRegexPatternChain(new CharactersRegexPatternChain(null, "50100", "<dadosAdic>", "B2B", false, 1, 5000, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe), "50100", "<dadosAdic>", "B2B", true, 1, 20, ChainsConstants.TStringCTe, ChainsConstants.msgTStringCTe));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BCommand), chain);
        }

        /// <summary>
        /// Registers a third PathChain for record 50150 under CTeDadosAdicB2BDirectoryCommand.
        /// </summary>
        private static void RegisterCTeCanInuDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new PathChain(null, "50150", "<dadosAdic>", "B2BDirectory", false));
            ChainSingleton.Instance.Register(typeof(CTeDadosAdicB2BDirectoryCommand), chain);
        }

        /// <summary>
        /// Registers a second tempoLimite chain, identical in construction to the cancCTe one,
        /// under CTeCancTempoLimiteCommand.
        /// </summary>
        private static void RegisterCTeCanInuTempoLimiteCommand()
        {
            IVerifyChain chain = new RecordNumberChain(new RegexPatternChain(null, "110000", "<tempoLimite>", "tempoLimite", false, ChainsConstants.TempoLimiteCancPattern, ChainsConstants.TempoLimiteCancMsg));
            ChainSingleton.Instance.Register(typeof(CTeCancTempoLimiteCommand), chain);
        }
    }
}
