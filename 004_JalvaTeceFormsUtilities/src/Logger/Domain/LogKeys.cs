/*
 * Holds the string keys used to request loggers; IoService, for one, passes LogKeys.IoService to
 * LogFactoryService.Instance.GetLogger. Nothing here validates the values or checks them for
 * duplicates, so two fields holding the same text would request the same key.
 */
namespace JalvaTec.eForms.Utilities.Logger.Domain
{
    /// <summary>
    /// The members are static readonly rather than const. Assemblies that reference them read each
    /// value at run time instead of copying it in at compile time, so a changed value reaches those
    /// callers without rebuilding them.
    /// </summary>
    public class LogKeys
    {
        /// <summary>
        /// Many values differ from their field names; for example, SendLog holds "Envio". The
        /// value, not the field name, is what reaches GetLogger, so renaming a field leaves the key
        /// alone, but editing a value changes it.
        /// </summary>
        public static readonly string SendLog = "Envio";
        public static readonly string CancelLog = "Cancelamento";
        public static readonly string NullifyLog = "Inutilizacao";
        public static readonly string FormsLog = "Forms";
        public static readonly string ColdLog = "Cold";
        public static readonly string SettingsLog = "Interface";
        public static readonly string IntegrationLog = "Integracao";
        public static readonly string InputEntryLog = "EntradaDocumentos";
        public static readonly string ManagementLog = "Gerenciamento";
        public static readonly string DPSLog = "DPS";
        public static readonly string FPSLog = "FPS";
        public static readonly string FilterLog = "Filtro";
        public static readonly string ReceiveLog = "Recebimento";
        public static readonly string ContingencyLog = "Contingencia";
        /// <summary>
        /// DataBaseConversion, WebServices and Remoting drop the Log suffix that the fields above
        /// carry. The suffix only ever appears in field names, never in values.
        /// </summary>
        public static readonly string DataBaseConversion = "ConversaoBase";
        public static readonly string WebServices = "WebServices";
        public static readonly string Remoting = "Remoto";
        public static readonly string WayLog = "ImpressaoControlada";
        public static readonly string PrintControl = "ControleImpressao";
        public static readonly string DetailPrintControl = "ControleImpressaoDetalhado";
        public static readonly string Repository = "Repositorio";
        /// <summary>
        /// XmlData holds "XMLData" in upper case, while XmlImport below holds "XmlImport". Any
        /// comparison with these keys sees them exactly as written, casing included.
        /// </summary>
        public static readonly string XmlData = "XMLData";
        public static readonly string EletronicDocumentEntry = "EntradaDocumentoEletronico";
        public static readonly string Consult = "Consulta";
        public static readonly string SendPendingLotsManager = "GerenciadorLotesPendentesEnvio";
        public static readonly string CancelOrInut = "CancelamentoInutilizacao";
        public static readonly string ColdDetails = "ColdDetalhado";
        public static readonly string DPEC = "DPEC";
        public static readonly string EPEC = "EPEC";
        public static readonly string WSParams = "ParametrosWebService";
        /// <summary>
        /// MessagesService, ImportData, FormsService, eMonitor and UpdateDatabase share their names
        /// with CurrentServiceEnum members. These are strings, though, and nothing in this code
        /// converts between the two.
        /// </summary>
        public static readonly string MessagesService = "MessagesService";
        public static readonly string ImportData = "ImportData";
        public static readonly string DPECPrintManager = "GerenciadorImpressaoDPEC";
        public static readonly string EPECPrintManager = "GerenciadorImpressaoEPEC";
        public static readonly string ParserLog = "Parser";
        public static readonly string B2B = "B2B";
        public static readonly string SELDERIX = "SELDERIX";
        public static readonly string XmlImport = "XmlImport";
        public static readonly string ExportConfig = "ExportConfig";

        public static readonly string Abort = "Abort";

        public static readonly string ShortMemory = "ShortMemory";

        /// <summary>
        /// EntryDocuments holds "DocumentosdeEntrada", while InputEntryLog above holds
        /// "EntradaDocumentos". The two values differ, so they are separate keys.
        /// </summary>
        public static readonly string EntryDocuments = "DocumentosdeEntrada";
        public static readonly string GenerateNewDocumens = "GeracaoNovosDocumentos";
        public static readonly string EntryRecepcaoProc = "RecepcaoProc";
        public static readonly string EntryRecepcaoProcCanc = "RecepcaoProcCanc";

        /// <summary>
        /// ColdSync holds "Sincronizacao", not anything built from ColdLog's "Cold"; each field is
        /// a complete literal of its own.
        /// </summary>
        public static readonly string ColdSync = "Sincronizacao";

        public static readonly string B2BAlertsManager = "GerenciadorAlertasB2B";
        public static readonly string CertificatesAlerts = "AlertasCertificados";
        public static readonly string DefaultIntegration = "DefaultIntegration";
        public static readonly string DatabaseIntegration = "DatabaseIntegration";
        public static readonly string ColdRequestDistributor = "DistribuicaoSolicitacoesCold";
        public static readonly string ColdFileGenerator = "GeracaoArquivosDownloadCold";
        public static readonly string DataBaseFailManager = "GerenciadorFalhasDeBanco";
        public static readonly string ExceptionConverter = "ConversorDeExcecoes";

        public static readonly string Spring = "Spring";

        public static readonly string ERPPrint = "ERPPrint";
        public static readonly string Adjust = "Ajuste";
        public static readonly string ImpressionControlLog = "ImpressionControl";
        public static readonly string FormsService = "FormsService";
        /// <summary>
        /// SendEventLog and SendCancelLog resemble SendLog's "Envio" only in text. None of them is
        /// built from another, so editing SendLog leaves them unchanged.
        /// </summary>
        public static readonly string SendEventLog = "EnvioEvento";
        public static readonly string SendCancelLog = "EnvioCancelamento";
        public static readonly string EventsLotsManager = "GerenciadorMontagemLotesEventos";
        public static readonly string PendencyQuery = "ConsultadePendencias";
        public static readonly string ManagementThreadLog = "GerenciamentodeThreads";
        public static readonly string ManagerVerificationStatus = "GerenciadorDeVerificacaoDeStatus";
        public static readonly string EntryEventsSearch = "BuscaDeEventos";
        public static readonly string DestConsultManager = "ConsultaDeDocumentosDestinados";
        public static readonly string EntryColdUpdateReport = "GerenciadorDeInsercoesInformacoesCold";
        public static readonly string EntryDestNegativeManifestation = "GerenciadorDeManifestacoesNegativasAutomaticas";
        public static readonly string DownloadBatchManager = "GerenciadorMontagemLotesDownloads";
        public static readonly string eMonitor = "eMonitor";
        public static readonly string ADe = "ADe";
        public static readonly string NHibernateProxy = "NHibernateProxy";
        public static readonly string AuditorNFe = "AuditorNFe";
        public static readonly string ConsultaDFe = "ConsultaDFe";
        public static readonly string UnstableConnectionManager = "UnstableConnectionManager";
        public static readonly string DFeCleanResultsManager = "GerenciadorDeLimpezaDFe";
        public static readonly string DFeConsultSEFAZManager = "GerenciadorDeConsultaDFeSEFAZ";
        public static readonly string DFeManager = "GerenciadorDFe";
        public static readonly string EntryConsultAlert = "GerenciadorDeConsultasEmAlerta";
        public static readonly string ServiceTools = "FerramentasServico";
        public static readonly string BoletoNFe = "BoletoNFe";
        public static readonly string RecopiSendManager = "RecopiSendManager";

        #region EPrintManager

        /// <summary>
        /// The EPrintManager region only groups these fields in the editor. In this group each
        /// value equals its field name, unlike most keys above.
        /// </summary>
        public static readonly string EPrintManagerService = "EPrintManagerService";
        public static readonly string WinSpoolService = "WinSpoolService";
        public static readonly string PrinterThreadService = "PrinterThreadService";
        public static readonly string PclBuilderService = "PclBuilderService";
        /// <summary>
        /// IoService's Log property requests its logger with this key, so changing this value
        /// changes the key that every IoService instance asks for.
        /// </summary>
        public static readonly string IoService = "IoService";
        public static readonly string GhostScriptService = "GhostScriptService";
        public static readonly string GeneratePdfService = "GeneratePdfService";
        public static readonly string EPrintService = "EPrintService";
        public static readonly string LinePrintRemoteService = "LinePrintRemoteService";
        public static readonly string EPrintConfigService = "EPrintConfigService";
        public static readonly string FileWatcherService = "FileWatcherService";
        public static readonly string RecoveryService = "RecoveryService";
        public static readonly string UpdateDatabase = "UpdateDatabase";
        public static readonly string PrintProcessService = "PrintProcessService";
        public static readonly string PrintProcessPclService = "PrintProcessPclService";

        #endregion EPrintManager
    }
}
