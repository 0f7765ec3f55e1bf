/*
 * Configures log4net once from a logger.xml placed beside the assembly, and redirects every
 * rolling file appender into a per-service folder under the PathWorkFolder registry value. The
 * first read of Instance builds the singleton. Its constructor loads and watches logger.xml, then
 * walks all repositories. For each rolling appender it computes the target path with
 * GetWorkFolderLog and, when the folder differs, rewrites logger.xml so the log4net watcher
 * reloads it with the new path. The static CurrentService field drives both the registry key and
 * the folder choice, so it has to be set before Instance is first read; GetLogger then hands out
 * named loggers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository;
using Microsoft.Win32;
using JalvaTec.Util.Manager;

namespace JalvaTec.Util.Log
{
    /// <summary>
    /// Lazily created singleton; only the private constructor runs the log4net setup, and the
    /// folder computed during that setup is kept in _logPathWorkFolder for the life of the
    /// instance.
    /// </summary>
    public class LogFactory
    {
        /// <summary>
        /// Created on the first read of Instance and never replaced afterwards.
        /// </summary>
        private static LogFactory _instance;
        private static readonly object lockObject = new object();

        /// <summary>
        /// Read while the singleton is being built (registry key, log folder, license log);
        /// changing it after the first Instance read does not move the logs, because the folder is
        /// already cached by then.
        /// </summary>
        public static CurrentService CurrentService = CurrentService.ConnectorService;

        /// <summary>
        /// Creation happens inside the lock, so concurrent first readers build only one LogFactory
        /// and the log4net setup runs once; later reads still take the lock before returning the
        /// shared instance.
        /// </summary>
        public static LogFactory Instance
        {
            get
            {
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new LogFactory();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Fixed logger-name strings for callers; GetLogger accepts any string, and log4net returns
        /// the same logger object for the same name, so passing these constants keeps names
        /// consistent.
        /// </summary>
        public static readonly string SendLog = "Envio";
        public static readonly string CancelLog = "Cancelamento";
        public static readonly string NullifyLog = "Inutilizacao";
        public static readonly string FormsLog = "Forms";
        public static readonly string ColdLog = "Cold";
        public static readonly string FdfLog = "ArmazenamentoFDF";
        public static readonly string SettingsLog = "Interface";
        public static readonly string IntegrationLog = "Integracao";
        public static readonly string InputEntryLog = "EntradaDocumentos";
        public static readonly string ManagementLog = "Gerenciamento";
        public static readonly string DPSLog = "DPS";
        public static readonly string FPSLog = "FPS";
        public static readonly string FilterLog = "Filtro";
        public static readonly string ReceiveLog = "Recebimento";
        public static readonly string ContingencyLog = "Contingencia";
        public static readonly string DataBaseConversion = "ConversaoBase";
        public static readonly string WebServices = "WebServices";
        public static readonly string Remoting = "Remoto";
        public static readonly string WayLog = "ImpressaoControlada";
        public static readonly string PrintControl = "ControleImpressao";
        public static readonly string DetailPrintControl = "ControleImpressaoDetalhado";
        public static readonly string Repository = "Repositorio";
        public static readonly string XmlData = "XMLData";
        public static readonly string EletronicDocumentEntry = "EntradaDocumentoEletronico";
        public static readonly string Consult = "Consulta";
        public static readonly string SendPendingLotsManager = "GerenciadorLotesPendentesEnvio";
        public static readonly string CancelOrInut = "CancelamentoInutilizacao";
        public static readonly string ColdDetails = "ColdDetalhado";
        public static readonly string DPEC = "DPEC";
        public static readonly string EPEC = "EPEC";
        public static readonly string WSParams = "ParametrosWebService";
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
        public static readonly string EntryDocuments = "DocumentosdeEntrada";
        public static readonly string GenerateNewDocumens = "GeracaoNovosDocumentos";
        public static readonly string EntryRecepcaoProc = "RecepcaoProc";
        public static readonly string EntryRecepcaoProcCanc = "RecepcaoProcCanc";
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
        public static readonly string DFeUnprocessedEventsManager = "GerenciadorDeLimpezaEventosNaoProcessadosDFe";
        public static readonly string DFeNSURecapManager = "GerenciadorDeRepescagemDeNSUDFe";
        public static readonly string DFeConsultSEFAZManager = "GerenciadorDeConsultaDFeSEFAZ";
        public static readonly string DFeManager = "GerenciadorDFe";
        public static readonly string EntryConsultAlert = "GerenciadorDeConsultasEmAlerta";
        public static readonly string ServiceTools = "FerramentasServico";
        public static readonly string BoletoNFe = "BoletoNFe";
        public static readonly string RecopiSendManager = "RecopiSendManager";
        public static readonly string FSDAPrintBlockerManager = "FSDAPrintBlockerManager";
        public static readonly string DocNumberFailureManager = "DocNumberFailureManager";
        public static readonly string NFePixManager = "NFePixManager";
        public static readonly string PowerBIManager = "PowerBIManager";
        public static readonly string EPrintManagerService = "EPrintManagerService";
        public static readonly string WinSpoolService = "WinSpoolService";
        public static readonly string PrinterThreadService = "PrinterThreadService";
        public static readonly string PclBuilderService = "PclBuilderService";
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
        public static readonly string TaskRunnerService = "TaskRunnerService";
        /// <summary>
        /// Work folder with a trailing separator, filled by the first GetWorkFolderLog call and
        /// reused afterwards; an empty value means it has not been computed yet.
        /// </summary>
        string _logPathWorkFolder;
        /// <summary>
        /// Looks for logger.xml in the folder of the executing assembly's CodeBase; for an assembly
        /// loaded from C:\App the file read is C:\App\logger.xml.
        /// </summary>
        LogFactory()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            var codeBase = new Uri(asm.CodeBase).LocalPath;
            ChangeLogPath(Path.Combine(Path.GetDirectoryName(codeBase), "logger.xml"));
        }

        /// <summary>
        /// Applies the given log4net configuration and redirects the rolling appenders only if the
        /// file exists; a missing file means no configuration is applied here, and that is only
        /// reported in the Windows Event Log under source Logger.
        /// </summary>
        void ChangeLogPath(string fileName)
        {
            if (File.Exists(fileName))
            {
                // ConfigureAndWatch keeps watching the file, so later rewrites of it by
                // ChangeRollingFile are reloaded by log4net; the redirection relies on this, since
                // the appender's File property itself is never assigned here.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(fileName));
                SetRollingFilePath(fileName);
            }
            else
            {
                EventLog eLog = new EventLog();
                eLog.Source = "Logger";
                eLog.WriteEntry(string.Format("Não foi possível carregar o arquivo {0} pois o mesmo não estava na pasta", fileName));
            }
        }

        /// <summary>
        /// Visits every rolling file appender in every log4net repository and moves its output to
        /// the folder from GetWorkFolderLog; fileName is the logger.xml path, used both as the file
        /// to rewrite and to locate LicenseLogger.xml next to it.
        /// </summary>
        void SetRollingFilePath(string fileName)
        {
            // Used only as a set of appenders already handled, so an appender reached twice is
            // processed once.
            IDictionary<RollingFileAppender, RollingFileAppender> Dictionary = new Dictionary<RollingFileAppender, RollingFileAppender>();
            ILoggerRepository[] repositories = LogManager.GetAllRepositories();
            foreach (ILoggerRepository repository in repositories)
            {
                // Configured is cleared while this repository's appenders are inspected and set
                // back to true after its loop.
                repository.Configured = false;
                var Appenders = repository.GetAppenders();
                foreach (var appender in Appenders)
                {
                    // Other appender types keep whatever output they were configured with.
                    if (appender is RollingFileAppender)
                    {
                        RollingFileAppender rolling = (RollingFileAppender)appender;
                        if (!Dictionary.ContainsKey(rolling))
                        {
                            string logFile = GetWorkFolderLog(rolling);
                            string actualDirectory = Path.GetDirectoryName(rolling.File);
                            string destinyDirectory = Path.GetDirectoryName(logFile);

                            // A rewrite happens only when the folders differ. Example: File
                            // C:\App\log.txt and target C:\Work\log\Cold Service\log.txt compare
                            // C:\App with C:\Work\log\Cold Service, so logger.xml is rewritten;
                            // after the reload the folders match and nothing is written. When
                            // GetDirectoryName returns null, as for a null File, no rewrite is
                            // tried.
                            if (actualDirectory != null && !actualDirectory.Equals(destinyDirectory))
                                ChangeRollingFile(logFile, rolling, fileName);

                            // Only the connector, connector services, connector settings and entry
                            // documents services also point LicenseLogger.xml, read from the
                            // folder of logger.xml, at the computed log folder; this runs for each
                            // new appender whether or not logger.xml was rewritten.
                            if(CurrentService.IsEqualsAny(CurrentService.ConnectorService, CurrentService.ConnectorServices, CurrentService.ConnectorSettings, CurrentService.EntryDocumentsService))
                            {
                                ChangeRollingFileLicense(Path.Combine(Path.GetDirectoryName(fileName), "LicenseLogger.xml"), logFile);
                            }

                            Dictionary.Add(rolling, rolling);
                        }
                    }
                }

                repository.Configured = true;
            }
        }

        /// <summary>
        /// Rewrites logger.xml in place, swapping every exact occurrence of the appender's current
        /// File text for the new path; text that spells the path differently is left as is, and the
        /// file is then written back unchanged.
        /// </summary>
        void ChangeRollingFile(string rollingFile, RollingFileAppender rolling, string fileName)
        {
            string text;
            using (var reader = new StreamReader(fileName))
            {
                //read all file to text
                text = reader.ReadToEnd();
                //replace path into text
                text = text.Replace(rolling.File, rollingFile);
            }

            //save text to file (same file)
            using (var writer = new StreamWriter(fileName))
            {
                writer.Write(text);
            }

            // Blocks the calling thread for two seconds after the rewrite; this runs while the
            // singleton is still being built inside the Instance lock, so other first readers of
            // Instance wait as well.
            Thread.Sleep(2000);
        }

        /// <summary>
        /// Points the file element of LicenseLogger.xml at a licenseLog.txt beside the main log and
        /// saves only when the value changes; any failure (missing or malformed file, failed save)
        /// is written to the Event Log instead of thrown.
        /// </summary>
        void ChangeRollingFileLicense(string licenseLogPath, string rollingFile)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no XmlResolver, external DTDs or entities referenced by the document are
                // not fetched while loading.
                doc.XmlResolver = null;

                doc.Load(licenseLogPath);

                // Example: C:\Work\log\Entry Service\log.txt becomes C:\Work\log\Entry
                // Service\licenseLog.txt; every occurrence is replaced, and a path without log.txt
                // is used unchanged.
                rollingFile = rollingFile.Replace("log.txt", "licenseLog.txt");
                // The XPath is relative to the document node, so it needs a root element named
                // JalvaTec.License.Log with appender/file below it; only the first match is used,
                // and with no match nothing changes.
                XmlElement newFile = (XmlElement)doc.SelectSingleNode("JalvaTec.License.Log/appender/file");
                if (newFile != null)
                {
                    var currentFile = newFile.GetAttribute("value");
                    if (currentFile != rollingFile)
                    {
                        newFile.SetAttribute("value", rollingFile);
                        doc.Save(licenseLogPath);
                    }
                }
            }
            catch
            {
                // The message is the same as for a missing file, whatever exception was caught.
                EventLog eLog = new EventLog();
                eLog.Source = "Logger";
                eLog.WriteEntry(string.Format("Não foi possível carregar o arquivo {0} pois o mesmo não estava na pasta", licenseLogPath));
            }
        }

        /// <summary>
        /// Returns the work folder plus the appender file name. For example, with PathWorkFolder
        /// "C:\Work" and a ConnectorService executable named
        /// "JalvaTec.eForms.ConnectorService.2.exe", "app\log.txt" becomes "C:\Work\log\Connector
        /// Service 2\log.txt".
        /// </summary>
        public string GetWorkFolderLog(RollingFileAppender appender)
        {
            // The folder is worked out on the first call only; each later appender reuses it and
            // differs only in file name.
            if (string.IsNullOrEmpty(_logPathWorkFolder))
            {
                RegistryKey localMachine;
                // Chooses the registry key. The domain-aware VirtualPath is used for all services
                // except SelderixSellersService, which reads a fixed key.
                switch (CurrentService)
                {
                    case CurrentService.SelderixSellersService:
                        localMachine = Registry.LocalMachine.OpenSubKey("SOFTWARE\\JALVATEC\\PORTALAVON");
                        break;
                    // The impression control and forms services read under VirtualPath\Forms, and
                    // every other value except SelderixSellersService reads under
                    // VirtualPath\Connector, e.g. Software\JalvaTec\eForms\Connector under
                    // HKEY_LOCAL_MACHINE when no domain is set.
                    case CurrentService.ImpressionControlService:
                    case CurrentService.FormsService:
                        localMachine = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Forms");
                        break;
                    default:
                        localMachine = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector");
                        break;
                }

                // Both the key and its PathWorkFolder value must exist; otherwise the fallback in
                // the else branch is used.
                if (localMachine != null && localMachine.GetValue("PathWorkFolder") != null)
                {
                    // PathWorkFolder is known to be present here, so EndsWith is never called on
                    // null.
                    _logPathWorkFolder = (string) (localMachine.GetValue("PathWorkFolder"));
                    // The cast above requires a string registry value. Example: C:\Work becomes
                    // C:\Work\, so the folder names below can be appended directly.
                    if (!_logPathWorkFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        _logPathWorkFolder = _logPathWorkFolder + Path.DirectorySeparatorChar;

                    // Picks a subfolder per service. PowerBIReport, Administrator and
                    // TIC_WayThread have no case, so their logs go straight into the work folder,
                    // e.g. C:\Work\log.txt.
                    switch (CurrentService)
                    {
                        case CurrentService.ConnectorService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\";

                            // Stays -1 when no matching executable is found, its name carries no
                            // number, or the scan throws; then no instance subfolder is added and
                            // logs go to log\ itself.
                            long instanceId = -1;
                            try
                            {
                                var assembly = Assembly.GetExecutingAssembly();
                                var directory = Path.GetDirectoryName(assembly.Location);
                                // Scans the executables in the assembly's own folder and stops at
                                // the first whose name starts with the domain-adjusted prefix,
                                // whether or not that name has a number.
                                var files = Directory.GetFiles(directory, "*.exe");

                                foreach (var file in files)
                                {
                                    var filename = Path.GetFileName(file);

                                    if (filename.StartsWith(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ConnectorService.")))
                                    {
                                        // The pattern needs digits right before the extension, so
                                        // JalvaTec.eForms.ConnectorService.exe does not match and
                                        // keeps -1; the first match is run through OnlyNumerics
                                        // and parsed as the instance id.
                                        if (Regex.IsMatch(filename, "\\.[0-9]+.exe"))
                                            instanceId =
                                                long.Parse(Regex.Matches(filename, "\\.[0-9]+.exe")[0].Value.OnlyNumerics());

                                        // Leaves only the foreach; the switch case goes on below
                                        // with the id found so far.
                                        break;
                                    }
                                }
                            }
                            catch {}

                            if (instanceId > -1)
                                _logPathWorkFolder = _logPathWorkFolder + "Connector Service " + instanceId + "\\";

                            break;

                        // Builds log\Connector Services 3\ for instance 3, or log\Connector
                        // Services\ when none is found; the number is joined by a space, not put
                        // in a separate folder.
                        case CurrentService.ConnectorServices:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\Connector Services";

                            long connectorSrvInstanceId = -1;
                            try
                            {
                                var assembly = Assembly.GetExecutingAssembly();
                                var directory = Path.GetDirectoryName(assembly.Location);
                                var files = Directory.GetFiles(directory, "*.exe");

                                foreach (var file in files)
                                {
                                    var filename = Path.GetFileName(file);

                                    if (filename.StartsWith(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.Connector.Services.")))
                                    {
                                        if (Regex.IsMatch(filename, "\\.[0-9]+.exe"))
                                            connectorSrvInstanceId =
                                                long.Parse(Regex.Matches(filename, "\\.[0-9]+.exe")[0].Value.OnlyNumerics());

                                        break;
                                    }
                                }
                            }
                            catch { }

                            if (connectorSrvInstanceId > -1)
                                _logPathWorkFolder = _logPathWorkFolder + " " + connectorSrvInstanceId;

                            _logPathWorkFolder += "\\";
                            break;

                        // Same scan as the connector case with the ColdService prefix, except that
                        // a failure is passed to uUtil.WriteLogOnEventViewer instead of ignored;
                        // the folder is Cold Service N, or Cold Service without a number.
                        case CurrentService.ColdService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\";
                            long instanceIdCold = -1;

                            try
                            {
                                var assembly = Assembly.GetExecutingAssembly();
                                var directory = Path.GetDirectoryName(assembly.Location);
                                var files = Directory.GetFiles(directory, "*.exe");

                                foreach (var file in files)
                                {
                                    var filename = Path.GetFileName(file);

                                    if (filename.StartsWith(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ColdService.")))
                                    {
                                        if (Regex.IsMatch(filename, "\\.[0-9]+.exe"))
                                            instanceIdCold =
                                            long.Parse(Regex.Matches(filename, "\\.[0-9]+.exe")[0].Value.OnlyNumerics());

                                        break;
                                    }
                                }
                            }
                            catch (Exception err) 
                            {
                                uUtil.WriteLogOnEventViewer(err.Message);
                            }
                            
                            _logPathWorkFolder += instanceIdCold > -1 ? "Cold Service " + instanceIdCold + "\\" : "Cold Service\\";

                            break;

                        // Same scan for the entry documents service: log\Entry Service 2\ for
                        // instance 2, log\Entry Service\ otherwise, with scan errors sent to
                        // uUtil.WriteLogOnEventViewer.
                        case CurrentService.EntryDocumentsService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\";

                            long instanceIdEntry = -1;
                            try
                            {
                                var assembly = Assembly.GetExecutingAssembly();
                                var directory = Path.GetDirectoryName(assembly.Location);
                                var files = Directory.GetFiles(directory, "*.exe");

                                foreach (var file in files)
                                {
                                    var filename = Path.GetFileName(file);

                                    if (filename.StartsWith(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.EntryDocumentsService.")))
                                    {
                                        if (Regex.IsMatch(filename, "\\.[0-9]+.exe"))
                                            instanceIdEntry = 
                                            long.Parse(Regex.Matches(filename, "\\.[0-9]+.exe")[0].Value.OnlyNumerics());

                                        break;
                                    }
                                }
                                
                            }
                            catch (Exception err)
                            {
                                uUtil.WriteLogOnEventViewer(err.Message);
                            }
                            
                            _logPathWorkFolder += instanceIdEntry > -1 ? "Entry Service " + instanceIdEntry + "\\" : "Entry Service\\";
                            break;

                        // These services get a fixed subfolder under log; no executable scan is
                        // done for them.
                        case CurrentService.ERPPrintService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\ERPPrintService\\";
                            break;
                        case CurrentService.DPECService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\DPECService\\";
                            break;
                        case CurrentService.EPECService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\EPECService\\";
                            break;
                        case CurrentService.ConnectorSettings:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\ConnectorSettings\\";
                            break;
                        case CurrentService.MessagesService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\MessagesService\\";
                            break;
                        case CurrentService.ImportData:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\ImportData\\";
                            break;
                        case CurrentService.B2BService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\B2BService\\";
                            break;
                        case CurrentService.SelderixSellersService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\SelderixService\\";
                            break;
                        case CurrentService.XmlImportService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\XmlImportService\\";
                            break;
                        case CurrentService.ColdRequestDistributorService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\ColdRequestDistributor\\";
                            break;
                        case CurrentService.ImpressionControlService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\ImpressionControlService\\";
                            break;
                        case CurrentService.ColdFileGeneratorService:
                            // Uses GetInstanceIdByFilename, which takes the whole rest of the file
                            // name after the prefix as the number.
                            long instanceIdGenColdFile = GetInstanceIdByFilename(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ColdFileGenerator.Service."));

                            // Instance 5 gives log\ColdFileGenerator Service 5\; when no id is
                            // found the value is -1 and the folder name ends in -1.
                            _logPathWorkFolder = _logPathWorkFolder + "log\\ColdFileGenerator Service " + instanceIdGenColdFile + "\\";
                            break;
                        case CurrentService.Tool:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\Ferramentas\\";
                            break;
                        case CurrentService.FormsService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\FormsService\\";
                            break;
                        case CurrentService.eMonitor:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\eMonitor\\";
                            break;
                        // Like Connector Services: log\DFeService 2\ for instance 2, or
                        // log\DFeService\ when no number is found, with scan errors ignored.
                        case CurrentService.DFeService:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\DFeService";

                            long instanceIdDFe = -1;
                            try
                            {
                                var assembly = Assembly.GetExecutingAssembly();
                                var directory = Path.GetDirectoryName(assembly.Location);
                                var files = Directory.GetFiles(directory, "*.exe");

                                foreach (var file in files)
                                {
                                    var filename = Path.GetFileName(file);
                                    if (filename.StartsWith(DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.DFeService.")))
                                    {
                                        if (Regex.IsMatch(filename, "\\.[0-9]+.exe"))
                                            instanceIdDFe =
                                                long.Parse(Regex.Matches(filename, "\\.[0-9]+.exe")[0].Value.OnlyNumerics());

                                        break;
                                    }
                                }
                            }
                            catch {}
                            
                            if (instanceIdDFe > -1)
                                _logPathWorkFolder = _logPathWorkFolder + " " + instanceIdDFe;

                            _logPathWorkFolder += "\\";
                            break;
                        case CurrentService.UpdateDatabase:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\UpdateDatabase\\";
                            break;
                        case CurrentService.TaskRunner:
                            _logPathWorkFolder = _logPathWorkFolder + "log\\TaskRunnerService\\";
                            break;
                    }

                    // CreateDirectory also makes any missing parent folders, such as log.
                    if (!Directory.Exists(_logPathWorkFolder))
                    {
                        Directory.CreateDirectory(_logPathWorkFolder);
                    }
                }
                else
                {
                    // When the registry key or its PathWorkFolder value is missing, logs go to the root of the current drive,
                    // for example "C:\", and the reason is written to the Event Log.
                    EventLog eventLog = new EventLog();
                    eventLog.Source = "Logger";
                    eventLog.WriteEntry("Faltou criar o caminho no registro do windows 'PathWorkFolder'. Os arquivos de log serão gerados diretamente no diretório raiz");
                    // The fallback root is cached like a normal result, so this instance does not
                    // read the registry again.
                    _logPathWorkFolder = Path.GetPathRoot(Environment.CurrentDirectory);
                }
            }
            // Only the file name of the configured path is kept: File C:\App\logs\app.txt with
            // work folder C:\Work\log\eMonitor\ gives C:\Work\log\eMonitor\app.txt.
            return _logPathWorkFolder + Path.GetFileName(appender.File);
        }

        /// <summary>
        /// Returns the number that follows the prefix in the first executable of the assembly
        /// folder whose name starts with it, or -1 when there is none or the rest is not a number.
        /// </summary>
        static long GetInstanceIdByFilename(string filename)
        {
            long instanceId = -1;
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                var directory = Path.GetDirectoryName(assembly.Location);
                var files = Directory.GetFiles(directory, "*.exe");

                foreach (var file in files)
                {
                    var _filename = Path.GetFileName(file);

                    if (_filename.StartsWith(filename))
                    {
                        // Example: prefix JalvaTec.eForms.ColdFileGenerator.Service. and file
                        // JalvaTec.eForms.ColdFileGenerator.Service.3.exe leave 3. A name ending
                        // in Service.exe leaves an empty string, long.Parse throws, and the catch
                        // ends the scan with -1 even if a later file would match.
                        instanceId = long.Parse(_filename.Replace(filename, string.Empty).Replace(".exe", string.Empty));
                        break;
                    }
                }
            }
            catch {}
            
            return instanceId;
        }

        /// <summary>
        /// As an instance method it is reached through Instance, so logger.xml, when present, has
        /// been loaded before the first logger is handed out; the key goes to log4net as the logger
        /// name.
        /// </summary>
        public ILog GetLogger(string key)
        {
            return LogManager.GetLogger(key);
        }
    }
}
