/*
 * Builds field-validation chains for the NFe 4.00 record layout and registers each one with
 * ChainSingleton.Instance under the type of the command that handles that record. RegisterAll is
 * the entry point and calls one registration method per command type, running from the batch
 * envelope through identification, parties, items, taxes, totals, transport, payment, additional
 * data, printing and Pix records, then the cancellation and inutilização records. Each
 * registration method builds nested chain objects, where most links carry a record code, a group
 * tag, a field name, a boolean flag and the limits or constant to check. The innermost link
 * receives null, so the nesting ends there, and only the outermost object is stored. The only
 * shared state these methods touch is the ChainSingleton registry, written through Register.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.B2b;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Cana;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Compra;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.DadosAdicionais;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Global;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Ide;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Pag;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Shared;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Transp;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Impressao;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Exibicao;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.NFeRecopi;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Pix;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Cancelamento;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Inutilizacao;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        #region <NFe>
        /// <summary>
        /// Fills the shared registry by calling every registration method once, in the order
        /// written. Each call builds one chain and stores it under one command type. The calls run
        /// back to back with no guard between them, so an exception thrown while building any chain
        /// stops every registration listed after it.
        /// </summary>
        public static void RegisterAll()
        {
            // Batch-level records come first: the envelope header on record 0000, the lot on 1000,
            // the nfe header on 2000, and the note record.
            RegisterHeaderCommand();
            RegisterLoteCommand();
            RegisterNfeHeaderCommand();
            RegisterNotaCommand();
            // Identification records follow: the header and middle chains share record code 2100,
            // then contingency data on 2180, government purchase, advance payment and the
            // referenced-document records.
            RegisterNFeIdeHeaderCommand();
            RegisterNFeIdeMiddleCommand();
            RegisterNFeIdeContingencyCommand();
            RegisterNFeIdeCompraGovCommand();
            RegisterNFeIdeCompraGovrefDFeAntCommand();
            RegisterNFeIdePagAntecipadoCommand();
            RegisterNFeIdeRefNFeCommand();
            RegisterNFeIdeRefNFeSigCommand();
            RegisterNFeIdeRefNFCommand();
            RegisterNFeIdeRefNFPCommand();
            RegisterNFeIdeRefCTeCommand();
            RegisterNFeIdeRefECFCommand();
            // Issuer and recipient each get a header, a footer and an address registration,
            // followed by the separate-issue, authorized-XML, pickup and delivery records.
            RegisterNFeEmitHeaderCommand();
            RegisterNFeEmitFooterCommand();
            RegisterNFeEmitExecuteAddress();
            RegisterNFeAvulsaCommand();
            RegisterNFeAutXMLCommand();
            RegisterNFeDestHeaderCommand();
            RegisterNFeDestFooterCommand();
            RegisterNFeDestExecuteAddress();
            RegisterNFeRetiradaCommand();
            RegisterNFeEntregaCommand();
            // Item product records, with their import-declaration, traceability, vehicle,
            // medicine, weapon, fuel and Recopi sub-records.
            RegisterNFeDetProdHeaderCommand();
            RegisterNFeDetProdDIHeaderCommand();
            RegisterNFeDetProdDIAdiCommand();
            RegisterNFeDetProdMiddleCommand();
            RegisterNFeDetProdRastroCommand();
            RegisterNFeDetProdVeicProdCommand();
            RegisterNFeDetProdMedCommand();
            RegisterNFeDetProdArmaCommand();
            RegisterNFeDetProdCombHeaderCommand();
            RegisterNFeDetProdCombCideCommand();
            RegisterNFeDetProdCombEncerranteCommand();
            RegisterNFeDetProdCombOrigCombCommand();
            RegisterNFeDetProdNRecopiCommand();
            // Item tax records begin with the total tax value, then one registration per ICMS
            // variant and per ICMSSN variant, followed by IPI, II and ISSQN. PIS and COFINS each
            // get the Aliq, Qtde, Nt, OutrA, OutrB, StA and StB forms.
            RegisterNFeDetImpostoVTotTribCommand();
            RegisterNFeDetImpostoIcmsIcms00Command();
            RegisterNFeDetImpostoIcmsIcms02Command();
            RegisterNFeDetImpostoIcmsIcms10Command();
            RegisterNFeDetImpostoIcmsIcms15Command();
            RegisterNFeDetImpostoIcmsIcms20Command();
            RegisterNFeDetImpostoIcmsIcms30Command();
            RegisterNFeDetImpostoIcmsIcms40HeaderCommand();
            RegisterNFeDetImpostoIcmsIcms51Command();
            RegisterNFeDetImpostoIcmsIcms53Command();
            RegisterNFeDetImpostoIcmsIcms60HeaderCommand();
            RegisterNFeDetImpostoIcmsIcms61Command();
            RegisterNFeDetImpostoIcmsIcms70Command();
            RegisterNFeDetImpostoIcmsIcms90HeaderCommand();
            RegisterNFeDetImpostoIcmsIcms90ACommand();
            RegisterNFeDetImpostoIcmsIcms90BCommand();
            RegisterNFeDetImpostoIcmsIcmsPartCommand();
            RegisterNFeDetImpostoIcmsIcmsSTCommand();
            RegisterNFeDetImpostoIcmsIcmsSN101Command();
            RegisterNFeDetImpostoIcmsIcmsSN102Command();
            RegisterNFeDetImpostoIcmsIcmsSN201Command();
            RegisterNFeDetImpostoIcmsIcmsSN202Command();
            RegisterNFeDetImpostoIcmsIcmsSN500HeaderCommand();
            RegisterNFeDetImpostoIcmsIcmsSN900Command();
            RegisterNFeDetImpostoIcmsIcmsSN900ACommand();
            RegisterNFeDetImpostoIcmsIcmsSN900BCommand();
            RegisterNFeDetImpostoIcmsIcmsSN900CCommand();
            RegisterNFeDetImpostoICMSPrevistoPagtoAntecipCommand();
            RegisterNFeDetImpostoIpiHeaderCommand();
            RegisterNFeDetImpostoIpiIpiTribACommand();
            RegisterNFeDetImpostoIpiIpiTribBCommand();
            RegisterNFeDetImpostoIpiIpiNtCommand();
            RegisterNFeDetImpostoIiCommand();
            RegisterNFeDetImpostoIssqnCommand();
            RegisterNFeDetImpostoPisPisAliqCommand();
            RegisterNFeDetImpostoPisPisQtdeCommand();
            RegisterNFeDetImpostoPisPisNtCommand();
            RegisterNFeDetImpostoPisPisOutrACommand();
            RegisterNFeDetImpostoPisPisOutrBCommand();
            RegisterNFeDetImpostoPisStACommand();
            RegisterNFeDetImpostoPisStBCommand();
            RegisterNFeDetImpostoCofinsCofinsAliqCommand();
            RegisterNFeDetImpostoCofinsCofinsQtdeCommand();
            RegisterNFeDetImpostoCofinsCofinsNtCommand();
            RegisterNFeDetImpostoCofinsCofinsOutrACommand();
            RegisterNFeDetImpostoCofinsCofinsOutrBCommand();
            RegisterNFeDetImpostoCofinsStACommand();
            RegisterNFeDetImpostoCofinsStBCommand();
            // Interstate destination ICMS, then the IS and IBS/CBS groups with their state,
            // municipal and CBS parts and the deferral, returned-tax, reduction, credit, monophase
            // and Simples Nacional sub-records.
            RegisterNFeDetImpostoICMSUFDestCommand();
            RegisterNFeDetImpostoISHeaderCommand();
            RegisterNFeDetImpostoISMiddleCommand();
            RegisterNFeDetImpostoISFooterCommand();
            RegisterNFeDetImpostoISTribCommand();
            RegisterNFeDetImpostoIBSCBSCommand();
            RegisterNFeDetImpostoIBSCBSgIBSCBSCommand();
            RegisterNFeDetImpostogIBSCBSgIBSUFCommand();
            RegisterNFeDetImpostogIBSCBSgIBSUFFooterCommand();
            RegisterNFeDetImpostogIBSCBSgIBSUFgDifCommand();
            RegisterNFeDetImpostogIBSCBSgIBSUFgDevTribCommand();
            RegisterNFeDetImpostogIBSCBSgIBSUFgRedCommand();
            RegisterNFeDetImpostogIBSCBSgIBSMunCommand();
            RegisterNFeDetImpostogIBSCBSgIBSMunFooterCommand();
            RegisterNFeDetImpostogIBSCBSgIBSMungDifCommand();
            RegisterNFeDetImpostogIBSCBSgIBSMungDevTribCommand();
            RegisterNFeDetImpostogIBSCBSgIBSMungRedCommand();
            RegisterNFeDetImpostogIBSCBSvIBSCommand();
            RegisterNFeDetImpostogIBSCBSgCBSCommand();
            RegisterNFeDetImpostogIBSCBSgCBSFooterCommand();
            RegisterNFeDetImpostogIBSCBSgCBSgDifCommand();
            RegisterNFeDetImpostogIBSCBSgCBSgDevTribCommand();
            RegisterNFeDetImpostogIBSCBSgCBSgRedCommand();
            RegisterNFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand();
            RegisterNFeDetImpostogIBSCBSgTribRegularCommand();
            RegisterNFeDetImpostoGIBSCBSgTribCompraGovCommand();
            RegisterNFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand();
            RegisterNFeDetImpostoIBSCBSgMonoPadraoCommand();
            RegisterNFeDetImpostoIBSCBSgMonoRetenCommand();
            RegisterNFeDetImpostoIBSCBSgMonoRetCommand();
            RegisterNFeDetImpostoIBSCBSgMonoDifCommand();
            RegisterNFeDetImpostoDevolHeaderCommand();
            RegisterNFeDetImpostoIBSCBSgTransfCredCommand();
            RegisterNFeDetImpostoIBSCBSgAjusteCompetCommand();
            RegisterNFeDetImpostoIBSCBSgEstornoCredCommand();
            RegisterNFeDetImpostoIBSCBSgCredPresOperCommand();
            RegisterNFeDetImpostogIBSCBSgIBSCredPresCommand();
            RegisterNFeDetImpostogIBSCBSgCBSgCredPresCommand();
            RegisterNFeDetImpostoIBSCBSgCredPresIBSZFMCommand();
            RegisterNFeDetImpostoIBSCBSgTribSNgIBSSNCommand();
            RegisterNFeDetImpostoIBSCBSgTribSNgCBSSNCommand();
            RegisterNFeDetImpostoDevolIPICommand();
            RegisterNFeDetFooterCommand();
            // Sixteen monophase registrations follow, one for each mix of IBS or CBS, ad rem or ad
            // valorem, and the MonoPadrao, MonoReten, MonoRet or pBioDiferenca group.
            RegisterNFeDetImpostogIBSMonoAdRemgMonoPadraoCommand();
            RegisterNFeDetImpostogIBSMonoAdRemgMonoRetenCommand();
            RegisterNFeDetImpostogIBSMonoAdRemgMonoRetCommand();
            RegisterNFeDetImpostogIBSMonoAdRemgpBioDiferencaCommand();
            RegisterNFeDetImpostogIBSMonoAdValoremgMonoPadraoCommand();
            RegisterNFeDetImpostogIBSMonoAdValoremgMonoRetenCommand();
            RegisterNFeDetImpostogIBSMonoAdValoremgMonoRetCommand();
            RegisterNFeDetImpostogIBSMonoAdValoremgpBioDiferencaCommand();
            RegisterNFeDetImpostogCBSMonoAdRemgMonoPadraoCommand();
            RegisterNFeDetImpostogCBSMonoAdRemgMonoRetenCommand();
            RegisterNFeDetImpostogCBSMonoAdRemgMonoRetCommand();
            RegisterNFeDetImpostogCBSMonoAdRemgpBioDiferencaCommand();
            RegisterNFeDetImpostogCBSMonoAdValoremgMonoPadraoCommand();
            RegisterNFeDetImpostogCBSMonoAdValoremgMonoRetenCommand();
            RegisterNFeDetImpostogCBSMonoAdValoremgMonoRetCommand();
            RegisterNFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand();
            // Item observations and the referenced DFe come next, then the invoice totals for
            // ICMS, ISSQN, retained taxes, IS, and the IBS/CBS total with its IBS, CBS, monophase,
            // credit-reversal and Simples Nacional parts.
            RegisterNFeObsItemObsContCommand();
            RegisterNFeObsItemObsFiscoCommand();
            RegisterNFeDFeReferenciadoCommand();
            RegisterNFeTotalCommand();
            RegisterNFeTotalIcmsCommand();
            RegisterNFeTotalISSQNtotCommand();
            RegisterNFeTotalRetTribTotCommand();
            RegisterNFeTotalISTotCommand();
            RegisterNFeTotalIBSCBSTotCommand();
            RegisterNFeTotalIBSCBSTotgIBSFooterCommand();
            RegisterNFeTotalIBSCBSTotgIBSgIBSUFCommand();
            RegisterNFeTotalIBSCBSTotgIBSgIBSMunCommand();
            RegisterNFeTotalIBSCBSTotgCBSCommand();
            RegisterNFeTotalIBSCBSTotgMonoCommand();
            RegisterNFeTotalIBSCBSTotgEstornoCred();
            RegisterNFeTotalIBSCBSTotgTribSN();
            RegisterNFevItemCommand();
            RegisterNFeTotalvNFTotCommand();
            // Transport records cover the carrier, retained transport tax, vehicle, trailer,
            // wagon, ferry, volumes and seals. They are followed by the billing invoice and its
            // installments.
            RegisterNFeTranspHeaderCommand();
            RegisterNFeTranspTransportaCommand();
            RegisterNFeTranspRetTranspCommand();
            RegisterNFeTranspVeicTranspCommand();
            RegisterNFeTranspReboqueCommand();
            RegisterNFeTranspVagaoCommand();
            RegisterNFeTranspBalsaCommand();
            RegisterNFeTranspVolHeaderCommand();
            RegisterNFeTranspVolLacresCommand();
            RegisterNFeCobrFatCommand();
            RegisterNFeCobrDupCommand();
            // Payment header, intermediary, payment detail with card data and payment footer come
            // next, then the additional-information, export, purchase and sugar-cane records.
            RegisterNFePagHeaderCommand();
            RegisterNFeInfIntermedHeaderCommand();
            RegisterNFeDetPagHeaderCommand();
            RegisterNFeDetPagCardCommand();
            RegisterNFePagFooterCommand();
            RegisterNFeInfAdicHeaderCommand();
            RegisterNFeInfAdicObsContCommand();
            RegisterNFeInfAdicObsFiscoCommand();
            RegisterNFeInfAdicProcRefCommand();
            RegisterNFeExportaCommand();
            RegisterNFeCompraCommand();
            RegisterNFeCanaHeaderCommand();
            RegisterNFeCanaMiddleCommand();
            RegisterNFeCanaFooterCommand();
            RegisterNFeCanaForDiaCommand();
            RegisterNFeCanaDeducCommand();
            RegisterDefensivoCommand();
            RegisterGuiaTransitoCommand();
            RegistergPgtoVincgPgtoCommand();
            // B2B delivery settings, ERP control, barcode, printer keys, print server address and
            // base form. After them come controlled printing, the technical responsible party, and
            // the boleto and document layouts.
            RegisterNFeDadosAdicB2BCommand();
            RegisterNFeDadosAdicB2BFileTypeCommand();
            RegisterNFeDadosAdicB2BDirectoryCommand();
            RegisterNFeDadosAdicB2BPDFDirectoryCommand();
            RegisterNFeDadosAdicObsDadosAdicCommand();
            RegisterNFeDadosAdicErpControlCommand();
            RegisterNFeDadosAdicCodigoBarraCommand();
            RegisterNFeDadosAdicPrinterKeyCommand();
            RegisterNFeDadosAdicContingencyPrinterKeyCommand();
            RegisterNFeDadosAdicEPrintServerAddressCommand();
            RegisterNFeDadosAdicBaseFormCommand();
            RegisterNFeImpressaoControladaCommand();
            RegisterNFeResponsavelTecnicoCommand();
            RegisterNFeBoletoFormularioCommand();
            RegisterNFeBoletoCodigoBarraCommand();
            RegisterNFeBoletoCodigoBarra2Command();
            RegisterNFeBoletoQrcodeCommand();
            RegisterNFeBoletoDadosCommand();
            RegisterNFeBoletoDadosPrimeiraViaCommand();
            RegisterNFeDocumentoFormularioCommand();
            RegisterNFeDocumentoCodigoBarraCommand();
            RegisterNFeDocumentoDadosCommand();
            // Dynamic items, item export data and the Recopi request records, followed by the Pix
            // general data and scheduling headers.
            RegisterNFeItensDinamicosItemCommand();
            RegisterNFeDetExportHeaderCommand();
            RegisterNFeDetExportExportIndCommand();
            RegisterNFeRecopiHeaderCommand();
            RegisterNFeRecopiRequestItemCommand();
            RegisterNFeRecopiRequestNFCommand();
            RegisterNFePixDadosGeraisHeaderCommand();
            RegisterNFePixAgendamentoDesc1HeaderCommand();
            RegisterNFePixAgendamentoDesc2HeaderCommand();
            RegisterNFePixAgendamentoMultaHeaderCommand();
            RegisterNFePixAgendamentoJurosHeaderCommand();
            RegisterNFePixAgendamentoAbatimentoHeaderCommand();
            RegisterNFePixAgendamentoCalendarioHeaderCommand();

            // Eventos
            RegisterNFeCancHeaderCommand();
            // The cancellation records are a header, an inf header and body, B2B data and
            // directory, and a time-limit record.
            RegisterNFeCancInfHeaderCommand();
            RegisterNFeCancInfBodyCommand();
            RegisterNFeCancDadosAdicB2BCommand();
            RegisterNFeCancDadosAdicB2BDirectoryCommand();
            RegisterNFeCancTempoLimiteCommand();

            // Inutilização
            RegisterNFeInutHeaderCommand();
            // The inutilização chains follow the same header, inf header and body shape as the
            // cancellation block. The CanInu registrations add B2B data, directory and time-limit
            // records.
            RegisterNFeInutInfHeaderCommand();
            RegisterNFeInutInfBodyCommand();
            RegisterNFeCanInuCommand();
            RegisterNFeCanInuDadosAdicB2BCommand();
            RegisterNFeCanInuDadosAdicB2BDirectoryCommand();
            RegisterNFeCanInuTempoLimiteCommand();
        }

        /// <summary>
        /// Builds the chain for record 0000 under the &lt;enviNFe&gt; group tag.
        /// </summary>
        private static void RegisterHeaderCommand()
        {
            // Read the nesting from the inside out. The EnumChain checks tpOperacao against
            // ChainsConstants.EnumXServEnvi and gets null as its next link. The
            // AutomaticFieldsChain for the enviNFe field receives it as its first argument. The
            // RecordNumberChain wraps both, and only that outermost object is kept in c.
            IVerifyChain c = new RecordNumberChain(
                new AutomaticFieldsChain(
                    new EnumChain(
                        null,
                        "0000",
                        "<enviNFe>",
                        "tpOperacao",
                        false,
                        ChainsConstants.EnumXServEnvi),
                    "0000",
                    "<enviNFe>",
                    "enviNFe",
                    false));

            // Keyed by the EnviNFeHeaderCommand type. Register is the only point where this method
            // writes shared state.
            ChainSingleton.Instance.Register(typeof(EnviNFeHeaderCommand), c);
        }

        /// <summary>
        /// Builds the chain for record 1000. It holds a single automatic field, idLote, with no
        /// enum, numeric or pattern check.
        /// </summary>
        private static void RegisterLoteCommand()
        {
            IVerifyChain c = new RecordNumberChain(
                new AutomaticFieldsChain(null,
                    "1000",
                    "<enviNFe>",
                    "idLote",
                    false));

            ChainSingleton.Instance.Register(typeof(NFeLoteCommand), c);
        }

        /// <summary>
        /// Builds the chain for record 2000.
        /// </summary>
        private static void RegisterNfeHeaderCommand()
        {
            // An NfeKeyChain and an AutomaticFieldsChain both name the group <nfe> and the field
            // nfe, so that one field goes through two different kinds of link.
            IVerifyChain c = new RecordNumberChain(
                new AutomaticFieldsChain(new NfeKeyChain(null,
                    "2000",
                    "<nfe>",
                    "nfe",
                    false),
                    "2000",
                    "<nfe>",
                    "nfe",
                    false));

            ChainSingleton.Instance.Register(typeof(NFeHeaderCommand), c);
        }

        /// <summary>
        /// NotaCommand gets only a RecordNumberChain whose inner link is null, so no field-level
        /// check is attached to it here.
        /// </summary>
        private static void RegisterNotaCommand()
        {
            IVerifyChain c = new RecordNumberChain(null);

            ChainSingleton.Instance.Register(typeof(NotaCommand), c);
        }

        #endregion

        #region <ide>

        /// <summary>
        /// Builds the header chain for record 2100 under &lt;ide&gt;. It has eleven field links,
        /// nested from cMunFG innermost to cUF outermost inside one RecordNumberChain.
        /// </summary>
        private static void RegisterNFeIdeHeaderCommand()
        {
            // dhSaiEnt is the only field here that passes true in the flag after its name; all ten
            // others pass false. dhEmi and dhSaiEnt share FullDateTimeWithTimeZonePattern and its
            // message. cMunFG passes Length7 as both limits, and cNF passes Length8 as both, so
            // their two limits match. nNF and serie both use NumericIntegerWithoutZeroChain: nNF
            // passes Length9, Length1 and a trailing false, while serie passes Length3, Length1
            // and a trailing true. The explicit IVerifyChain casts fix which constructor overload
            // the compiler picks.
            IVerifyChain c = new RecordNumberChain(
                new EnumChain(
                    new NumericIntegerWithZeroChain(
                        new CharactersChain(
                            (IVerifyChain)new EnumChain(
                                new NumericIntegerWithoutZeroChain(
                                    (IVerifyChain)new NumericIntegerWithoutZeroChain(
                                        (IVerifyChain)new RegexPatternChain(
                                            new RegexPatternChain(
                                                new EnumChain(
                                                    new EnumChain(
                                                        new NumericIntegerWithZeroChain(
                                                            null,
                                                            "2100",
                                                            "<ide>",
                                                            "cMunFG",
                                                            false
                                                            , ChainsConstants.Length7
                                                            , ChainsConstants.Length7
                                                            ),
                                                        "2100",
                                                        "<ide>",
                                                        "idDest",
                                                        false,
                                                        ChainsConstants.EnumIdDestNFe400),
                                                    "2100",
                                                    "<ide>",
                                                    "tpNF",
                                                    false,
                                                    ChainsConstants.EnumTpNf),
                                                "2100",
                                                "<ide>",
                                                "dhSaiEnt",
                                                true,
                                                ChainsConstants.FullDateTimeWithTimeZonePattern,
                                                ChainsConstants.FullDateTimeWithTimeZoneMsg),
                                            "2100",
                                            "<ide>",
                                            "dhEmi",
                                            false,
                                            ChainsConstants.FullDateTimeWithTimeZonePattern,
                                            ChainsConstants.FullDateTimeWithTimeZoneMsg),
                                        "2100",
                                        "<ide>",
                                        "nNF",
                                        false
                                        , ChainsConstants.Length9
                                        , ChainsConstants.Length1,
                                        false),
                                    "2100",
                                    "<ide>",
                                    "serie",
                                    false
                                    , ChainsConstants.Length3
                                    , ChainsConstants.Length1,
                                    true),
                                "2100",
                                "<ide>",
                                "mod",
                                false,
                                ChainsConstants.EnumMod), 
                            "2100",
                            "<ide>",
                            "natOp",
                            false
                            , ChainsConstants.Length1
                            , ChainsConstants.Length60), 
                        "2100",
                        "<ide>",
                        "cNF",
                        false
                        , ChainsConstants.Length8
                        , ChainsConstants.Length8), 
                    "2100",
                    "<ide>",
                    "cUF",
                    false,
                    ChainsConstants.EnumCUf));

            // Registered under NFeIdeHeaderCommand. The rest of record 2100 goes to a separate
            // chain under NFeIdeMiddleCommand.
            ChainSingleton.Instance.Register(typeof(NFeIdeHeaderCommand), c);
        }

        /// <summary>
        /// Builds the second chain for record code 2100. It has fifteen field links, nested from
        /// cIndOp innermost to tpImp outermost, all tagged &lt;ide&gt;.
        /// </summary>
        private static void RegisterNFeIdeMiddleCommand()
        {
            // The outermost link here is a JumpRecordChain that takes 12 as its last argument, not
            // a RecordNumberChain. The six innermost fields, cIndOp through indIntermed, pass true
            // in the flag after the field name; the other nine pass false. verProc, procEmi and
            // tpAmb go through AutomaticFieldsChain rather than a value check. dPrevEntrega uses
            // DateChain, cMunFGIBS passes Length7 as both limits as cMunFG does, and cDV uses the
            // NumericIntegerWithoutZeroChain overload with one Length1 limit and a trailing true.
            IVerifyChain c = new JumpRecordChain(
                new EnumChain(
                    new EnumChain(
                        new NumericIntegerWithoutZeroChain(
                            (IVerifyChain)new AutomaticFieldsChain(
                                new EnumChain(
                                    new EnumChain(
                                        new EnumChain(
                                            new AutomaticFieldsChain(
                                                new AutomaticFieldsChain(
                                                    new EnumChain(
                                                        new NumericIntegerWithZeroChain(
                                                            new EnumChain(
                                                                new EnumChain(
                                                                    new DateChain(
                                                                        new NumericIntegerWithZeroChain(
                                                                            null,
                                                                            "2100",
                                                                            "<ide>",
                                                                            "cIndOp",
                                                                            true,
                                                                            ChainsConstants.Length6,
                                                                            ChainsConstants.Length6),
                                                                        "2100",
                                                                        "<ide>",
                                                                        "dPrevEntrega",
                                                                        true),
                                                                    "2100",
                                                                    "<ide>",
                                                                    "tpNFCredito",
                                                                    true,
                                                                    ChainsConstants.EnumTpNFCreditoNFe),
                                                                "2100",
                                                                "<ide>",
                                                                "tpNFDebito",
                                                                true,
                                                                ChainsConstants.EnumTpNFDebitoNFe),
                                                            "2100",
                                                            "<ide>",
                                                            "cMunFGIBS",
                                                            true
                                                            , ChainsConstants.Length7
                                                            , ChainsConstants.Length7
                                                            ),
                                                        "2100",
                                                        "<ide>",
                                                        "indIntermed",
                                                        true,
                                                        ChainsConstants.EnumIndIntermedNFe400),
                                                    "2100",
                                                    "<ide>",
                                                    "verProc",
                                                    false),
                                                "2100",
                                                "<ide>",
                                                "procEmi",
                                                false),
                                            "2100",
                                            "<ide>",
                                            "indPres",
                                            false,
                                            ChainsConstants.EnumIndPresNFe400), 
                                        "2100",
                                        "<ide>",
                                        "indFinal", 
                                        false,
                                        ChainsConstants.EnumIndFinalNFe400), 
                                    "2100",
                                    "<ide>",
                                    "finNFe",
                                    false,
                                    ChainsConstants.EnumFinNFe400), 
                                "2100",
                                "<ide>",
                                "tpAmb",
                                false), 
                            "2100",
                            "<ide>",
                            "cDV",
                            false
                            , ChainsConstants.Length1,
                            true), 
                        "2100",
                        "<ide>",
                        "tpEmis",
                        false,
                        ChainsConstants.EnumTpEmisNFe400), 
                    "2100",
                    "<ide>",
                    "tpImp",
                    false,
                    ChainsConstants.EnumTpImpNFe400),
                12);

            // Keyed by NFeIdeMiddleCommand.
            ChainSingleton.Instance.Register(typeof(NFeIdeMiddleCommand), c);
        }

        /// <summary>
        /// Builds the chain for record 2110 under &lt;NFRef&gt;.
        /// </summary>
        private static void RegisterNFeIdeRefNFeCommand()
        {
            // refNFe is matched against ChainsConstants.TChDFeRTC and reported with msgTChDFeRTC.
            // refNFeSig on 2160 and refCTe on 2140 use the same pair, so changing either constant
            // changes all three checks.
            IVerifyChain c = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "2110",
                    "<NFRef>",
                    "refNFe",
                    false,
                    ChainsConstants.TChDFeRTC, 
                    ChainsConstants.msgTChDFeRTC
                    
                    ));

            ChainSingleton.Instance.Register(typeof(NFeIdeRefNFeCommand), c);
        }

        /// <summary>
        /// Builds the chain for record 2160 under the same &lt;NFRef&gt; tag as record 2110, with
        /// the same key pattern on the refNFeSig field.
        /// </summary>
        private static void RegisterNFeIdeRefNFeSigCommand()
        {
            IVerifyChain c = new RecordNumberChain(
                new RegexPatternChain(
                null,
                "2160",
                "<NFRef>",
                "refNFeSig",
                false,
                ChainsConstants.TChDFeRTC, 
                ChainsConstants.msgTChDFeRTC
                
                ));

            // The command type is written with its namespace path, so the name resolves to the Ide
            // type whatever other namespaces are imported.
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.Ide.NFeIdeRefNFeSigCommand), c);
        }

        /// <summary>
        /// Builds the chain for record 2120 under &lt;refNF&gt;. It has six links, nested from nNF
        /// innermost to cUF outermost.
        /// </summary>
        private static void RegisterNFeIdeRefNFCommand()
        {
            // nNF and serie use the NumericIntegerWithoutZeroChain overload that takes one limit
            // and a boolean: Length9 with false, and Length3 with true. mod is checked against
            // EnumModIdeRfNfNFe400, CNPJ goes through CnpjChain and AAMM through DateAAMMChain.
            // cUF uses the same EnumCUf list as the ide header. The innermost null is cast to
            // IVerifyChain so the call binds to one overload.
            IVerifyChain c = new RecordNumberChain(
                new EnumChain(
                    new DateAAMMChain(
                        new CnpjChain(
                            new EnumChain(
                                new NumericIntegerWithoutZeroChain(
                                    (IVerifyChain)new NumericIntegerWithoutZeroChain(
                                            (IVerifyChain)null,
                                            "2120",
                                            "<refNF>",
                                            "nNF",
                                            false
                                            , ChainsConstants.Length9
                                            ,false),
                                    "2120",
                                    "<refNF>",
                                    "serie",
                                    false
                                    , ChainsConstants.Length3
                                    , true),
                                "2120",
                                "<refNF>",
                                "mod",
                                false,
                                ChainsConstants.EnumModIdeRfNfNFe400),
                            "2120",
                            "<refNF>",
                            "CNPJ",
                            false),
                        "2120",
                        "<refNF>",
                        "AAMM",
                        false),
                    "2120",
                    "<refNF>",
                    "cUF",
                    false,
                    ChainsConstants.EnumCUf));

            // Keyed by NFeIdeRefNFCommand.
            ChainSingleton.Instance.Register(typeof(NFeIdeRefNFCommand), c);
        }

        /// <summary>
        /// Builds the chain for record 2130 under &lt;refNFP&gt;. It has the same shape as the
        /// refNF chain plus an IE link between mod and the document number.
        /// </summary>
        private static void RegisterNFeIdeRefNFPCommand()
        {
            // IE is matched against TIeDestPattern with TIeDestMsg. The document number uses
            // CnpjCpfChain with the field name "CNPJ/CPF" rather than the CNPJ-only link used for
            // refNF. mod here is checked against EnumModIdeRefNFP, which is a separate enum from
            // the one in the refNF chain.
            IVerifyChain c = new RecordNumberChain(
                new EnumChain(
                    new DateAAMMChain(
                        new CnpjCpfChain(
                            new RegexPatternChain(
                                new EnumChain(
                                    new NumericIntegerWithoutZeroChain(
                                        (IVerifyChain)new NumericIntegerWithoutZeroChain(
                                            (IVerifyChain)null,
                                                "2130",
                                                "<refNFP>",
                                                "nNF",
                                                false
                                                , ChainsConstants.Length9
                                                , false),
                                        "2130",
                                        "<refNFP>",
                                        "serie",
                                        false
                                        , ChainsConstants.Length3
                                        , true),
                                    "2130",
                                    "<refNFP>",
                                    "mod",
                                    false,
                                    ChainsConstants.EnumModIdeRefNFP),
                                "2130",
                                "<refNFP>",
                                "IE",
                                false,
                                ChainsConstants.TIeDestPattern,
                                ChainsConstants.TIeDestMsg),
                            "2130",
                            "<refNFP>",
                             "CNPJ/CPF",
                            false),
                        "2130",
                        "<refNFP>",
                        "AAMM",
                        false),
                    "2130",
                    "<refNFP>",
                    "cUF",
                    false,
                    ChainsConstants.EnumCUf));

            // Keyed by NFeIdeRefNFPCommand.
            ChainSingleton.Instance.Register(typeof(NFeIdeRefNFPCommand), c);
        }

        /// <summary>
        /// Builds the chain for record 2140, checking refCTe against the same key pattern and
        /// message as refNFe.
        /// </summary>
        private static void RegisterNFeIdeRefCTeCommand()
        {
            IVerifyChain c = new RecordNumberChain(
                new RegexPatternChain(
                    null,
                    "2140",
                    "<NFRef>",
                    "refCTe",
                    false,
                    ChainsConstants.TChDFeRTC,
                    ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(NFeIdeRefCTeCommand), c);
        }
        /// <summary>
        /// Builds the chain for record 2150 under &lt;refECF&gt;. Its three links are nCOO
        /// innermost, then nECF, then mod.
        /// </summary>
        private static void RegisterNFeIdeRefECFCommand()
        {
            // nCOO passes Length1 and Length6 and nECF passes Length1 and Length3, both through
            // NumericIntegerWithZeroChain. mod is checked against EnumModIdeRefECF.
            IVerifyChain c = new RecordNumberChain(
                new EnumChain(
                    new NumericIntegerWithZeroChain(
                        new NumericIntegerWithZeroChain(
                             null,
                                                 "2150",
                                                 "<refECF>",
                                                 "nCOO",
                                                 false
                                                 , ChainsConstants.Length1
                                                 , ChainsConstants.Length6),
                        "2150",
                        "<refECF>",
                        "nECF",
                        false
                        , ChainsConstants.Length1
                        , ChainsConstants.Length3),
                    "2150",
                    "<refECF>",
                    "mod",
                    false,
                    ChainsConstants.EnumModIdeRefECF));

            ChainSingleton.Instance.Register(typeof(NFeIdeRefECFCommand), c);
        }
        /// <summary>
        /// Builds the chain for record 2180 under &lt;ide&gt;, with two links.
        /// </summary>
        private static void RegisterNFeIdeContingencyCommand()
        {
            // dhCont uses the same FullDateTimeWithTimeZonePattern and message as dhEmi, so the
            // two date fields follow one format. xJust goes through CharactersChain with Length15
            // and Length256.
            IVerifyChain c = new RecordNumberChain(
                new RegexPatternChain(
                    new CharactersChain(
                                (IVerifyChain)null,
                                "2180",
                                "<ide>",
                                "xJust",
                                false
                                , ChainsConstants.Length15
                                , ChainsConstants.Length256),
                    "2180",
                    "<ide>",
                    "dhCont",
                    false,
                    ChainsConstants.FullDateTimeWithTimeZonePattern,
                    ChainsConstants.FullDateTimeWithTimeZoneMsg));

            // Keyed by NFeIdeContingencyCommand.
            ChainSingleton.Instance.Register(typeof(NFeIdeContingencyCommand), c);
        }

        #endregion
    }
}
