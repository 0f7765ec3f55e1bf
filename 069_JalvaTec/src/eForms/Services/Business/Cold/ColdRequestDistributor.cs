/*
 * Runs a background service that turns pending cold download requests into package rows for
 * file-generator instances, sends requests of the e-mail type, and removes old requests and ZIP
 * files. StartProcess waits until both databases answer and the file-generator settings exist,
 * then starts four looping threads and the report generator. LoadConfigAndUpdateRequests rebuilds
 * the per-kind instance id lists every 10 minutes and moves or deletes packages whose instance is
 * gone. DistributeRequests waits for that first load, then splits each undistributed request into
 * packages and picks instances round-robin through GetNextInstanceID. _lockInstancesIds guards the
 * id lists and their cursors, and _lockDB wraps the cold-service writes and some reads made from
 * the threads.
 */
using log4net;
using Microsoft.Graph;
using MimeKit;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business;
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Text;
using System.Threading;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.OutputConnection;
using System.Collections.Concurrent;
using JalvaTec.eForms.GoogleMail;
using Attachment = Microsoft.Graph.Attachment;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Util;
using System.Threading.Tasks;
using Azure.Core;
using Azure.Identity;
using System.Linq;
using JalvaTec.eForms.VO;
using System.IO;
using System.Net;
using System.Data.SqlClient;

namespace JalvaTec.eForms.Services.Business.Cold
{
    /// <summary>
    /// Construct it, then call Start. Every worker thread runs an endless loop and no member
    /// signals them to end, so the service lives until the process exits.
    /// </summary>
    public class ColdRequestDistributor
    {
        /// <summary>
        /// Shared by every thread. Nearly all messages are written at Debug level, so the logger's
        /// level decides how much of the flow is visible.
        /// </summary>
        private ILog _log;
        private IColdFileGeneratorInstanceService _instancesService;
        private JalvaTec.Services.Business.Cold.IColdService _coldService;
        private IOutputConnectionService _outConnectionService;
        /// <summary>
        /// Round-robin cursors, one for each id list below. Each one indexes the next id to hand
        /// out and goes back to 0 after the last entry. All are reset to 0 whenever the lists are
        /// rebuilt, so a shorter list after a reload cannot leave a cursor out of range.
        /// </summary>
        private int _nextPdfInstancesIndex = 0;
        private int _nextXmlInstancesIndex = 0;
        private int _nextPdfSmalRequestsInstancesIndex = 0;
        private int _nextXmlSmalRequestsInstancesIndex = 0;
        private int _nextOthersInstancesIndex = 0;
        private int _nextReportsInstancesIndex = 0;
        /// <summary>
        /// DateTime.MinValue means the instance lists were never loaded. DistributeRequests does
        /// not start while the value is MinValue. Subtracting MinValue from now gives a huge span,
        /// so the first pass of LoadConfigAndUpdateRequests loads at once.
        /// </summary>
        private DateTime _lastInstanceConfigLoad = DateTime.MinValue;
        /// <summary>
        /// Both timestamps start at MinValue for the same reason, so the hourly request cleanup and
        /// the daily ZIP cleanup run on the first pass after startup.
        /// </summary>
        private DateTime _lastCleanRequests = DateTime.MinValue;
        private DateTime _lastZIPFilesDelete = DateTime.MinValue;
        /// <summary>
        /// Registered generator instance ids, one list per file kind. They are refilled under
        /// _lockInstancesIds from the instance table every 10 minutes and read by
        /// GetNextInstanceID.
        /// </summary>
        private List<long> _pdfInstancesIds = new List<long>();
        private List<long> _xmlInstancesIds = new List<long>();
        private List<long> _othersInstancesIds = new List<long>();
        private List<long> _reportsInstancesIds = new List<long>();
        private List<long> _pdfSmalRequestsInstancesIds = new List<long>();
        /// <summary>
        /// Idle instance ids. They are cleared and refilled under _lockInstancesIds by each PDF or
        /// XML package section in DistributeRequests. GetNextInstanceID reads only their Count, in
        /// its fallback branch for small requests.
        /// </summary>
        private List<long> _pdfInstancesIdsWithoutProcess = new List<long>();
        private List<long> _xmlInstancesIdsWithoutProcess = new List<long>();
        private List<long> _xmlSmalRequestsInstancesIds = new List<long>();
        /// <summary>
        /// Maps a cold connection id to the metadata kind found in that connection's metadata file.
        /// It is filled on first use and never emptied, so changing a connection's metadata needs a
        /// service restart to take effect. It is read and written only under _lockDB.
        /// </summary>
        private IDictionary<long, SpecialMetadataKind> _coldConnections = new Dictionary<long, SpecialMetadataKind>();
        /// <summary>
        /// Guards the id lists, the idle lists and the round-robin cursors. The lists are replaced
        /// in place, so readers must hold this lock to avoid seeing a half-built list.
        /// </summary>
        private object _lockInstancesIds = new object();
        /// <summary>
        /// Serializes the cold-service calls made by the four threads and by the up to ten parallel
        /// request bodies in DistributeRequests.
        /// </summary>
        private object _lockDB = new object();
        /// <summary>
        /// Size threshold for choosing a pool. A request with more than 30 documents always goes to
        /// the regular XML or PDF pool. With 30 or fewer, and a small-request pool that is not
        /// empty, it goes to the small-request selection. For example, 31 documents use the regular
        /// pool and 30 do not.
        /// </summary>
        private long _requestedItems = 30;
        /// <summary>
        /// True when a downloads address is configured. It adds a random number to package file
        /// names and keeps the "_parte1" suffix on single packages.
        /// </summary>
        private bool _downloadExternal;
        private IEmailService _emailService;
        /// <summary>
        /// Replaced by GetGraphApiClient before each Graph e-mail. Only the SendEmail thread uses
        /// it, so messages from different accounts never overlap.
        /// </summary>
        private GraphServiceClient _graphClient;
        /// <summary>
        /// Built after the worker threads start. Report packages created in DistributeRequests are
        /// queued on it directly.
        /// </summary>
        private ReportFileGenerator _reportGenerator;
        /// <summary>
        /// Set from the registry-configured generator directory in StartProcess and given to the
        /// report generator as its output folder.
        /// </summary>
        public String GeneratedFilesDirectory { get; set; }

        /// <summary>
        /// Registers the database providers, points logging at this service, and resolves the four
        /// business services from the service factory. No database is touched here; that waits for
        /// StartProcess.
        /// </summary>
        public ColdRequestDistributor()
        {
            // Runs before any service is resolved, because the services below may need a
            // registered provider when they are created.
            RegisterProviders.RegisterAllProviders();
            JalvaTec.Util.Log.LogFactory.CurrentService = JalvaTec.Util.Log.CurrentService.ColdRequestDistributorService;
            this._log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ColdRequestDistributor);
            this._instancesService = (IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);
            this._coldService = (JalvaTec.Services.Business.Cold.IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            this._outConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            this._emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
        }

        /// <summary>
        /// Returns at once. The database waits in StartProcess may last any length of time, so they
        /// run on their own thread and do not block the host.
        /// </summary>
        public void Start()
        {
            new Thread(new ThreadStart(this.StartProcess)).Start();
        }

        /// <summary>
        /// Startup sequence. It waits for the main database, waits for the file-generator settings,
        /// waits for the file-generator database, configures the cold service, and only then starts
        /// the worker threads. Each wait retries without limit.
        /// </summary>
        void StartProcess()
        {
            // The key under LocalMachine is built from the domain VirtualPath plus "\Connector".
            // OpenSubKey returns null when the key is missing, so a missing key or Version value
            // ends StartProcess with an exception before any worker starts.
            string currentVersion = Registry.LocalMachine.OpenSubKey(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + "\\Connector").GetValue("Version").ToString();
            this._log.Debug("Versão da Solução e-Forms: " + currentVersion);
            this._log.Debug("Iniciando Cold Request Distributor Service");
            this._log.Debug("Verificando disponibilidade do banco de dados do Connector...");
            // The flag is true while the database is still unreachable. It is cleared only after a
            // connection opens. Each failure is logged and retried after 10 seconds.
            bool availableDB = true;
            while (availableDB)
            {
                try
                {
                    this._log.Debug("Tentando conexão com o banco de dados do Connector...");
                    // Opening a connection is used only as a reachability probe; nothing is
                    // queried on it.
                    IDbConnection conn = DatabaseContext.Instance.Provider.CreateConnection(null);
                    DatabaseContext.Instance.Provider.OpenConnection(conn);
                    this._log.Debug("Banco de dados do Connector disponível");
                    availableDB = false;
                }
                catch (Exception ex)
                {
                    this._log.ErrorFormat("Banco de dados do Connector indisponível - Erro: " + ex.Message);
                    Thread.Sleep(10000);
                }
            }
            // GeneralSettings is reloaded every 20 seconds until the file-generator connection has
            // both a Database and a User. Either one empty counts as not configured.
            bool noKeysInDB = true;
            while (noKeysInDB)
            {
                GeneralSettings.Instance.Load();
                if (string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Database) || string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.User))
                {
                    this._log.Debug("Não foram encontradas configurações do Banco de dados do Cold File Generator Service nas configurações gerais Cold");
                    Thread.Sleep(20000);
                }
                else
                {
                    noKeysInDB = false;
                }
            }
            this._log.Debug("Verificando disponibilidade do banco de dados do Cold File Generator...");
            availableDB = true;
            while (availableDB)
            {
                try
                {
                    this._log.Debug("Tentando conexão com o banco de dados do Cold File Generator...");
                    // A separate provider is created for the file-generator database from the
                    // configured provider kind. The cast means it must be a DataBaseProvider; any
                    // other type throws, is logged, and is retried after 10 seconds like a
                    // connection failure.
                    JalvaTec.Core.DAL.IProvider newProvider = DatabaseContext.Instance.GetNewProvider(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider);
                    ((JalvaTec.Core.DAL.DataBaseProvider)newProvider).StringConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
                    IDbConnection conn = newProvider.CreateConnection(null);
                    newProvider.OpenConnection(conn);
                    this._log.Debug("Banco de dados do Cold File Generator disponível");
                    availableDB = false;
                }
                catch (Exception ex)
                {
                    this._log.ErrorFormat("Banco de dados do Cold File Generator indisponível - Erro: " + ex.Message);
                    Thread.Sleep(10000);
                }
            }
            // The cold service gets the file-generator connection string and provider kind before
            // any worker thread starts, so every thread sees them.
            this._coldService.ConnectionData = new ColdConnectionVO();
            this._coldService.ConnectionData.databaseConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            this._coldService.ConnectionData.providerKind = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;

            // Any non-empty DownloadsAddress turns on external downloads. The value itself is not
            // used in this class.
            _downloadExternal = !string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.DownloadsAddress);

            // Path.Combine with a single argument returns it unchanged, so this is just the
            // configured directory.
            this.GeneratedFilesDirectory = System.IO.Path.Combine(RegConfig.Instance.ColdFileGeneratorDirectory);

            // The event source must exist before the e-mail thread writes to the Application log.
            // Creating it needs administrative rights, and it happens only when the source is
            // missing.
            if (!System.Diagnostics.EventLog.SourceExists("Cold Request Distributor"))
                System.Diagnostics.EventLog.CreateEventSource("Cold Request Distributor", "Application");

            // The threads start in this order, but DistributeRequests does nothing until
            // LoadConfigAndUpdateRequests has finished its first instance load.
            Thread threadConfigAndUpds = new Thread(new ThreadStart(LoadConfigAndUpdateRequests));
            threadConfigAndUpds.Name = "TAC";
            threadConfigAndUpds.Start();

            Thread threadVerifyRequests = new Thread(new ThreadStart(DistributeRequests));
            threadVerifyRequests.Name = "TDR";
            threadVerifyRequests.Start();

            Thread threadEmail = new Thread(new ThreadStart(SendEmail));
            threadEmail.Name = "TEE";
            threadEmail.Start();

            // Forces a full collection every minute. The loop has no exception handling, so an
            // exception here would end only this thread.
            Thread threadGarbageCollector = new Thread(new ThreadStart(ExecuteGarbageCollector));
            threadGarbageCollector.Name = "TGB";
            threadGarbageCollector.Start();

            // The report generator runs its own processing, started after the worker threads. It
            // receives the same cold service, logger and output directory.
            _reportGenerator = new ReportFileGenerator(_coldService, _log, GeneratedFilesDirectory);
            _reportGenerator.Start();
        }

        /// <summary>
        /// Endless loop. It logs, calls GC.Collect, and sleeps 60 seconds.
        /// </summary>
        private void ExecuteGarbageCollector()
        {
            while (true)            
            {
                this._log.Debug("Executando Garbage Collector");
                GC.Collect();
                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Housekeeping loop that runs every 5 seconds. It reloads instances every 10 minutes,
        /// cleans requests every hour, calls FinishDownloadRequests on every pass, and deletes old
        /// ZIP files every 24 hours. Any exception skips the rest of the pass. Each timestamp is
        /// updated only after its job completes, so a failed job is retried on the next pass.
        /// </summary>
        private void LoadConfigAndUpdateRequests()
        {
            while (true)
            {
                try
                {
                    // Ten-minute gate. When _lastInstanceConfigLoad is MinValue the span is
                    // enormous, so the first pass always enters.
                    TimeSpan diffDates = DateTime.Now.Subtract(this._lastInstanceConfigLoad);
                    if (diffDates.TotalMinutes >= 10)
                    {
                        this._log.Debug("Carregando configurações de instâncias do Cold File Generator Service da base do Connector");
                        // The instance table is read before taking _lockInstancesIds, so the
                        // database call does not block GetNextInstanceID in the distribution
                        // thread.
                        List<ColdFileGeneratorInstanceVO> instances = this._instancesService.FindAllColdFileGeneratorInstances();
                        List<long> instancesIds = new List<long>();
                        // All lists are cleared and refilled, and all cursors reset, inside one
                        // lock. GetNextInstanceID therefore sees either the old set or the new
                        // set, never a mix.
                        lock (this._lockInstancesIds)
                        {
                            this._pdfInstancesIds.Clear();
                            this._xmlInstancesIds.Clear();
                            this._othersInstancesIds.Clear();
                            this._reportsInstancesIds.Clear();
                            this._nextPdfInstancesIndex = 0;
                            this._nextXmlInstancesIndex = 0;
                            this._nextOthersInstancesIndex = 0;
                            this._nextReportsInstancesIndex = 0;
                            this._pdfSmalRequestsInstancesIds.Clear();
                            this._xmlSmalRequestsInstancesIds.Clear();
                            this._nextPdfSmalRequestsInstancesIndex = 0;
                            this._nextXmlSmalRequestsInstancesIndex = 0;
                            foreach (ColdFileGeneratorInstanceVO instance in instances)
                            {
                                // Unregistered instances get no new work. Their ids are also left
                                // out of instancesIds, so packages still assigned to them count as
                                // orphans below.
                                if (instance.Registered)
                                {
                                    instancesIds.Add(instance.Id);
                                    // A kind with no case here is still counted as registered in
                                    // instancesIds but joins no pool, so it receives no new
                                    // packages.
                                    switch (instance.Kind)
                                    {
                                        case ColdFileGeneratorFileType.XML:
                                            this._xmlInstancesIds.Add(instance.Id);
                                            break;
                                        case ColdFileGeneratorFileType.PDF:
                                            this._pdfInstancesIds.Add(instance.Id);
                                            break;
                                        case ColdFileGeneratorFileType.Outros:
                                            this._othersInstancesIds.Add(instance.Id);
                                            break;
                                        case ColdFileGeneratorFileType.XMLSmallRequests:
                                            this._xmlSmalRequestsInstancesIds.Add(instance.Id);
                                            break;
                                        case ColdFileGeneratorFileType.PDFSmallRequests:
                                            this._pdfSmalRequestsInstancesIds.Add(instance.Id);
                                            break;
                                        case ColdFileGeneratorFileType.Report:
                                            this._reportsInstancesIds.Add(instance.Id);
                                            break;
                                    }
                                }
                            }
                            instances = null;
                        }
                        // Counts are logged after the lock is released. The small-request pools
                        // are not part of this message.
                        this._log.DebugFormat("-Total de instâncias carregadas - XML: {0} - PDF: {1} - Outros: {2} - Relatórios: {3}", this._xmlInstancesIds.Count, this._pdfInstancesIds.Count, this._othersInstancesIds.Count, this._reportsInstancesIds.Count);

                        //Exclui instâncias que não existem mais
                        List<RequestInstance> orphanInstances = this._coldService.FindLostRequestInstances(instancesIds);
                        // Packages whose instance is gone are either deleted, when no instance of
                        // their kind exists, or grouped by their new instance for reassignment.
                        List<long> instIdsToExclude = new List<long>();
                        IDictionary<long, List<long>> instIdToInclude = new Dictionary<long, List<long>>();
                        foreach (RequestInstance reqInstance in orphanInstances)
                        {
                            // The kind is inferred from the package file name. "_DANFES",
                            // "_DAMDFES", "_DACTES" or "_DOCS" means PDF, "_report" means Report,
                            // "_CSV" means Outros, and anything else is XML. For example,
                            // "ID42_procNFe_parte2.ZIP" matches none and goes to the XML pool.
                            // Orphans never go to the small-request pools.
                            ColdFileGeneratorFileType kindToReassign = ColdFileGeneratorFileType.XML;
                            if (reqInstance.FileName.Contains("_DANFES") || reqInstance.FileName.Contains("_DAMDFES") || reqInstance.FileName.Contains("_DACTES") || reqInstance.FileName.Contains("_DOCS"))
                                kindToReassign = ColdFileGeneratorFileType.PDF;
                            else if (reqInstance.FileName.Contains("_report"))
                                kindToReassign = ColdFileGeneratorFileType.Report;
                            else if (reqInstance.FileName.Contains("_CSV"))
                                kindToReassign = ColdFileGeneratorFileType.Outros;
                            long instanceId = -1;
                            // For these four kinds GetNextInstanceID needs no idle list. It
                            // returns -1 when the pool of that kind is empty.
                            instanceId = GetNextInstanceID(kindToReassign);
                            if (instanceId == -1)
                            {
                                instIdsToExclude.Add(reqInstance.RequestInstanceId);
                            }
                            else
                            {
                                // Orphans are grouped per target instance, so each instance gets a
                                // single ChangeInstanceIdOfRequestInstances call below, whatever
                                // number of packages it takes.
                                if (!instIdToInclude.ContainsKey(instanceId))
                                    instIdToInclude[instanceId] = new List<long>();
                                instIdToInclude[instanceId].Add(reqInstance.RequestInstanceId);
                            }
                        }
                        orphanInstances = null;
                        // The database changes are made only after every orphan has been
                        // classified. Each call is made under _lockDB so it cannot interleave with
                        // distribution writes.
                        if (instIdsToExclude.Count > 0)
                        {
                            lock (this._lockDB)
                            {
                                this._coldService.DeleteRequestInstances(instIdsToExclude);
                            }
                        }
                        foreach (long id in instIdToInclude.Keys)
                        {
                            lock (this._lockDB)
                            {
                                this._coldService.ChangeInstanceIdOfRequestInstances(id, instIdToInclude[id]);
                            }
                        }
                        instIdToInclude = null;
                        // Set only after the reload and reassignment succeed. The first time it is
                        // set also releases the waiting DistributeRequests thread.
                        this._lastInstanceConfigLoad = DateTime.Now;
                    }
                    diffDates = DateTime.Now.Subtract(this._lastCleanRequests);
                    // Hourly cleanup. Finished requests are deleted with DateTime.MinValue as the
                    // limit. The four other statuses use a cutoff 48 hours back; at 12:00 the
                    // cutoff is 12:00 two days earlier.
                    if (diffDates.TotalMinutes >= 60)
                    {
                        lock (this._lockDB)
                        {
                            this._coldService.DeleteDownloadRequests(RequestStatus.Finished, DateTime.MinValue);
                        }
                        DateTime limitDate = DateTime.Now.AddHours(-48);
                        lock (this._lockDB)
                        {
                            this._coldService.DeleteDownloadRequests(RequestStatus.FinishedOnDemand, limitDate);
                            this._coldService.DeleteDownloadRequests(RequestStatus.EmailSended, limitDate);
                            this._coldService.DeleteDownloadRequests(RequestStatus.ErrorSending, limitDate);
                            this._coldService.DeleteDownloadRequests(RequestStatus.ErrorEmailTry, limitDate);
                        }
                        this._lastCleanRequests = DateTime.Now;
                    }
                    lock (this._lockDB)
                    {
                        // Runs on every 5-second pass, not on a timer. It is locked so it cannot
                        // overlap package inserts or status updates.
                        this._coldService.FinishDownloadRequests();
                    }
                    diffDates = (DateTime.Now - this._lastZIPFilesDelete);
                    // Daily ZIP cleanup. It scans only the immediate subdirectories of the
                    // generator directory, not files at the top level and not deeper levels, and
                    // deletes "*.zip" files created more than two days ago.
                    if (diffDates.TotalHours >= 24)
                    {
                        DateTime fileLimitDate = DateTime.Now.AddDays(-2);
                        // A failure listing the top directory reaches the outer catch, so
                        // _lastZIPFilesDelete is not updated and the cleanup is tried again on the
                        // next pass.
                        String[] Directories = System.IO.Directory.GetDirectories(RegConfig.Instance.ColdFileGeneratorDirectory);
                        foreach (String currDir in Directories)
                        {
                            // Each directory has its own try, so one unreadable folder is logged
                            // and the rest are still cleaned.
                            try
                            {
                                String[] zipsOnDir = System.IO.Directory.GetFiles(currDir, "*.zip");
                                foreach (String zipFilePath in zipsOnDir)
                                {
                                    DateTime creationTime = System.IO.File.GetCreationTime(zipFilePath);
                                    // Uses creation time, not last write. A ZIP created 49 hours
                                    // ago is older than the two-day limit only after 48 hours have
                                    // passed, so it is deleted; one created 47 hours ago is kept.
                                    if (creationTime < fileLimitDate)
                                        System.IO.File.Delete(zipFilePath);
                                }
                            }
                            catch (Exception ex)
                            {
                                this._log.ErrorFormat("Falha ao tentar excluir arquivos ZIP antigos do diretório {0}. Detalhes: {1}", currDir, HelperXml.FormatExceptionMsg(ex));
                            }
                        }
                        this._lastZIPFilesDelete = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    this._log.ErrorFormat("Erro na thread de carga de configurações e atualização de requisições do Cold Request Distributor Service. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                }
                // The five-second pause also follows a failed pass, so errors are retried at the
                // same rate.
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Returns the next instance id for a file kind, or -1 when that kind's pool is empty. The
        /// pools for XML, PDF, Outros and Report work round-robin. The small-request kinds also
        /// take the idle instances of the matching regular pool and may return one of those
        /// instead. The whole choice happens under _lockInstancesIds, so parallel callers never
        /// receive ids from a half-updated cursor.
        /// </summary>
        private long GetNextInstanceID(ColdFileGeneratorFileType instanceKind, List<ColdFileGeneratorInstanceVO> instancesWithoutProcess = null)
        {
            long instanceId = -1;
            lock (this._lockInstancesIds)
            {
                switch (instanceKind)
                {
                    case ColdFileGeneratorFileType.XML:
                        // An empty pool leaves instanceId at -1, and no cursor moves.
                        if (this._xmlInstancesIds.Count > 0)
                        {
                            instanceId = this._xmlInstancesIds[this._nextXmlInstancesIndex];
                            // Advances the cursor, or wraps it to 0 after the last entry. With ids
                            // [7, 9, 12] and the cursor at 2, the call returns 12 and the cursor
                            // returns to 0, so the next call returns 7.
                            if (this._xmlInstancesIds.Count > this._nextXmlInstancesIndex + 1)
                                this._nextXmlInstancesIndex++;
                            else
                                this._nextXmlInstancesIndex = 0;
                        }
                        break;
                    case ColdFileGeneratorFileType.PDF:
                        if (this._pdfInstancesIds.Count > 0)
                        {
                            instanceId = this._pdfInstancesIds[this._nextPdfInstancesIndex];
                            if (this._pdfInstancesIds.Count > this._nextPdfInstancesIndex + 1)
                                this._nextPdfInstancesIndex++;
                            else
                                this._nextPdfInstancesIndex = 0;
                        }
                        break;
                    case ColdFileGeneratorFileType.Outros:
                        if (this._othersInstancesIds.Count > 0)
                        {
                            instanceId = this._othersInstancesIds[this._nextOthersInstancesIndex];
                            if (this._othersInstancesIds.Count > this._nextOthersInstancesIndex + 1)
                                this._nextOthersInstancesIndex++;
                            else
                                this._nextOthersInstancesIndex = 0;
                        }
                        break;
                    case ColdFileGeneratorFileType.XMLSmallRequests:
                        // The small-request pool is used only when no regular XML instance is
                        // idle. Otherwise the first idle instance passed in is returned.
                        if (this._xmlSmalRequestsInstancesIds.Count > 0 && instancesWithoutProcess.Count() == 0)
                        {
                            instanceId = this._xmlSmalRequestsInstancesIds[this._nextXmlSmalRequestsInstancesIndex];
                            if (this._xmlSmalRequestsInstancesIds.Count > this._nextXmlSmalRequestsInstancesIndex + 1)
                                this._nextXmlSmalRequestsInstancesIndex++;
                            else
                                this._nextXmlSmalRequestsInstancesIndex = 0;
                        }
                        else
                        {
                            // Each call with the same idle list returns the same first id, so
                            // every package of one section that reaches this branch goes to that
                            // instance. The regular XML cursor then moves based on the size of
                            // _xmlInstancesIdsWithoutProcess.
                            instanceId = instancesWithoutProcess[0].Id;
                            if (this._xmlInstancesIdsWithoutProcess.Count > this._nextXmlInstancesIndex + 1)
                                this._nextXmlInstancesIndex++;
                            else
                                this._nextXmlInstancesIndex = 0;
                        }
                        break;
                    case ColdFileGeneratorFileType.PDFSmallRequests:
                        // This is the same rule as for XML small requests, applied to the PDF
                        // pools and the idle PDF instances passed in.
                        if (this._pdfSmalRequestsInstancesIds.Count > 0 && instancesWithoutProcess.Count() == 0)
                        {
                            instanceId = this._pdfSmalRequestsInstancesIds[this._nextPdfSmalRequestsInstancesIndex];
                            if (this._pdfSmalRequestsInstancesIds.Count > this._nextPdfSmalRequestsInstancesIndex + 1)
                                this._nextPdfSmalRequestsInstancesIndex++;
                            else
                                this._nextPdfSmalRequestsInstancesIndex = 0;
                        }
                        else
                        {
                            // Same as the XML fallback. The first idle PDF instance is returned,
                            // and the regular PDF cursor moves based on the size of
                            // _pdfInstancesIdsWithoutProcess.
                            instanceId = instancesWithoutProcess[0].Id;
                            if (this._pdfInstancesIdsWithoutProcess.Count > this._nextPdfInstancesIndex + 1)
                                this._nextPdfInstancesIndex++;
                            else
                                this._nextPdfInstancesIndex = 0;
                        }
                        break;
                    case ColdFileGeneratorFileType.Report:
                        if (this._reportsInstancesIds.Count > 0)
                        {
                            instanceId = this._reportsInstancesIds[this._nextReportsInstancesIndex];
                            if (this._reportsInstancesIds.Count > this._nextReportsInstancesIndex + 1)
                                this._nextReportsInstancesIndex++;
                            else
                                this._nextReportsInstancesIndex = 0;
                        }
                        break;
                }
            }
            // -1 is returned for an empty pool and for any kind not covered by the switch.
            return instanceId;
        }

        /// <summary>
        /// Distribution loop. Every 2 seconds after the first instance load, it reads all
        /// undistributed requests and a snapshot of all instances, then handles up to ten requests
        /// at a time. Each request body writes its packages, then marks the request distributed or
        /// deletes it. An exception in any body stops Parallel.ForEach from starting new iterations
        /// and surfaces as an AggregateException in the outer catch. Requests already handled in
        /// that pass stay distributed.
        /// </summary>
        private void DistributeRequests()
        {
            while (true)
            {
                try
                {
                    // Polls every 2 seconds until LoadConfigAndUpdateRequests has filled the
                    // instance lists, so that no package is created against empty pools.
                    if (this._lastInstanceConfigLoad == DateTime.MinValue)
                    {
                        Thread.Sleep(2000);
                        continue;
                    }
                    this._log.DebugFormat("Buscando requisições não distribuidas");
                    // Not under _lockDB. Only the reads and writes inside the parallel bodies are
                    // serialized.
                    List<ColdRequestVO> requestsToDistribute = this._coldService.FindAllNotDistributedDownloadRequests();
                    int count = requestsToDistribute.Count;
                    this._log.DebugFormat("Encontrado {0} requisições não distribuidas", count);
                    // One snapshot per pass, shared read-only by all parallel bodies. It includes
                    // every instance, registered or not, of every kind.
                    List<ColdFileGeneratorInstanceVO> instancesList = this._instancesService.FindAllColdFileGeneratorInstances();
                    // At most ten requests are processed at once. Everything shared between bodies
                    // below is reached through the two locks or is the read-only snapshot.
                    Parallel.ForEach(requestsToDistribute, new ParallelOptions { MaxDegreeOfParallelism = 10 }, (request) =>
                    {
                        // Each request asks again which instances are busy, so requests later in
                        // the same pass see a newer busy set than earlier ones.
                        List<long> instanceInProcessing = new List<long>();
                        lock (_lockDB)
                        {
                            instanceInProcessing = this._coldService.FindAllInstanceInProcessing();
                        }
                        // An idle instance is one from the snapshot whose id is not in the busy
                        // list. The PDF and XML sections narrow it further to their own regular
                        // pool.
                        List<ColdFileGeneratorInstanceVO> instancesWithoutProcess = instancesList.Where(x => !instanceInProcessing.Contains(x.Id)).ToList(); 
                        SpecialMetadataKind kind = SpecialMetadataKind.None;
                        int numReqPackages = 0;
                        // File name template, where {0} is the package kind and {1} the part
                        // number. For RequestId 42 it gives "ID42_DANFES_parte1.ZIP".
                        string basePackageName = "ID" + request.RequestId.ToString() + "_{0}_parte{1}.ZIP";
                        // With external downloads, a signed 64-bit value from the first eight
                        // bytes of a new GUID is added. It may be negative, for example
                        // "ID42_DANFES_parte1_-815.ZIP". The value is drawn once per request and
                        // shared by all of its packages.
                        if (_downloadExternal)
                            basePackageName = "ID" + request.RequestId.ToString() + "_{0}_parte{1}_" + BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0).ToString() + ".ZIP";

                        // Called before any RequestData access below. Every section reads its
                        // options and documents from it.
                        request.DeserializeXmlData();
                        this._log.DebugFormat("Analisando requisição ID {0} para distribuição de pacotes", request.RequestId);
                        // The metadata kind decides the package names below. A request without a
                        // connection keeps SpecialMetadataKind.None, which falls to the last
                        // branch of each name choice.
                        if (request.ColdConnectionId > 0)
                        {
                            lock (this._lockDB)
                            {
                                // Check and insert happen under _lockDB, so parallel bodies load
                                // each connection only once.
                                if (!_coldConnections.ContainsKey(request.ColdConnectionId))
                                {
                                    ColdConnectionVO outCxConn = this._outConnectionService.FindColdByCode((int)request.ColdConnectionId);
                                    SpecialMetadataKind metadataKind;
                                    // Matching is done on the lower-cased metadata file and
                                    // includes the closing quote. specialKind="CTeOS" becomes
                                    // specialkind="cteos", which does not contain
                                    // specialkind="cte", so the order of the tests does not
                                    // matter. Any unmatched value is treated as MDFe.
                                    if (outCxConn.metadataFile.ToLower().Contains("specialkind=\"nfe\""))
                                        metadataKind = SpecialMetadataKind.NFe;
                                    else if (outCxConn.metadataFile.ToLower().Contains("specialkind=\"cte\""))
                                        metadataKind = SpecialMetadataKind.CTe;
                                    else if (outCxConn.metadataFile.ToLower().Contains("specialkind=\"cteos\""))
                                        metadataKind = SpecialMetadataKind.CTeOS;
                                    else if (outCxConn.metadataFile.ToLower().Contains("specialkind=\"cteentrada\""))
                                        metadataKind = SpecialMetadataKind.CTeEntrada;
                                    else
                                        metadataKind = SpecialMetadataKind.MDFe;
                                    this._coldConnections[request.ColdConnectionId] = metadataKind;
                                }
                                kind = this._coldConnections[request.ColdConnectionId];
                            }
                        }
                        //Packages com PDF
                        if (request.RequestData.Options.FiscalDocuments || request.RequestData.Options.AssociatedDocs || !string.IsNullOrEmpty(request.RequestData.Options.OtherPDFs))
                        {
                            // The PDF section runs when fiscal documents, associated documents or
                            // other PDFs are asked for. The shared idle list is cleared here and
                            // refilled below, so its Count reflects the latest section to run in
                            // any body.
                            lock (this._lockInstancesIds)
                            {
                                this._pdfInstancesIdsWithoutProcess.Clear();
                            }
                            this._log.DebugFormat("Criando pacotes PDF para requisição ID {0}", request.RequestId);
                            // Only the PDF-related flags are copied. All packages of this section
                            // share this single options object.
                            TPRequestDataOptions options = new TPRequestDataOptions();
                            options.AssociatedDocs = request.RequestData.Options.AssociatedDocs;
                            options.FiscalDocuments = request.RequestData.Options.FiscalDocuments;
                            options.IsReseller = request.RequestData.Options.IsReseller;
                            options.GroupPDFs = request.RequestData.Options.GroupPDFs;
                            options.EmailOptions = request.RequestData.Options.EmailOptions;
                            options.DirectoryOptions = request.RequestData.Options.DirectoryOptions;
                            options.OtherPDFs = request.RequestData.Options.OtherPDFs;
                            // Packages are cut from this working copy, so RemoveRange leaves
                            // request.RequestData.Documents whole for the later sections.
                            List<ColdRequestDocumentVO> docsToProcess = new List<ColdRequestDocumentVO>(request.RequestData.Documents);
                            // Idle instances that also belong to the regular PDF pool. Only the
                            // PDFSmallRequests selection uses them.
                            List<ColdFileGeneratorInstanceVO> pdfInstancesWithoutProcess = instancesWithoutProcess.Where(x => this._pdfInstancesIds.Contains(x.Id)).ToList();
                            lock (this._lockInstancesIds)
                            {
                                foreach (ColdFileGeneratorInstanceVO currInstance in pdfInstancesWithoutProcess)
                                {
                                    this._pdfInstancesIdsWithoutProcess.Add(currInstance.Id);
                                }
                            }
                            String kindOfPDF;
                            // Fiscal documents are named DANFES for NFe and DAMDFES for MDFe.
                            // Every other kind, including None, CTe, CTeOS and CTeEntrada, gives
                            // DACTES. Without fiscal documents the name is DOCS.
                            if (request.RequestData.Options.FiscalDocuments)
                                kindOfPDF = kind == SpecialMetadataKind.NFe ? "DANFES" : kind == SpecialMetadataKind.MDFe ? "DAMDFES" : "DACTES";
                            else
                                kindOfPDF = "DOCS";
                            int iCurrPack = 0;
                            // Cuts the documents into packages of at most nPDFPackage, which must
                            // be positive for the list to shrink. With 250 documents and
                            // nPDFPackage 100, the packages hold 100, 100 and 50 and are numbered
                            // parte1 to parte3.
                            while (docsToProcess.Count > 0)
                            {
                                iCurrPack++;
                                int numOfItemsToAdd = docsToProcess.Count > GeneralSettings.Instance.ColdConfig.nPDFPackage ? GeneralSettings.Instance.ColdConfig.nPDFPackage : docsToProcess.Count;
                                RequestInstance insInstance = new RequestInstance();
                                insInstance.RequestId = request.RequestId;
                                // The choice uses the request's total document count, not the
                                // remaining count. With 12 documents and at least one
                                // small-request PDF instance, it picks PDFSmallRequests. With 200
                                // documents, or no small-request instance, it picks the regular
                                // PDF pool.
                                var fileFromKind = ((request.RequestData.Documents.Count > _requestedItems) || (_pdfSmalRequestsInstancesIds.Count <= 0)) ? ColdFileGeneratorFileType.PDF : ColdFileGeneratorFileType.PDFSmallRequests;
                                // For the regular PDF kind the idle list is ignored and the
                                // round-robin cursor decides.
                                insInstance.InstanceId = GetNextInstanceID(fileFromKind, pdfInstancesWithoutProcess);
                                insInstance.FileName = string.Format(basePackageName, kindOfPDF, iCurrPack);
                                if (iCurrPack == 1 && docsToProcess.Count == 0 && !_downloadExternal)
                                    insInstance.FileName = insInstance.FileName.Replace("_parte1", "");
                                insInstance.RequestInstanceStatus = RequestInstanceStatus.Created;
                                insInstance.RequestData = new ColdRequestDataVO();
                                insInstance.RequestData.Versao = request.RequestData.Versao;
                                insInstance.RequestData.Options = options;
                                // GetRange returns the next slice, and RemoveRange then drops it
                                // from the working copy. Each document therefore lands in exactly
                                // one package.
                                insInstance.RequestData.Documents = docsToProcess.GetRange(0, numOfItemsToAdd);
                                docsToProcess.RemoveRange(0, numOfItemsToAdd);
                                // Each package row is inserted separately, so a failure partway
                                // leaves the earlier packages of this request in the database.
                                lock (this._lockDB)
                                {
                                    this._coldService.InsertRequestInstance(insInstance);
                                }
                                insInstance.RequestData = null;
                                insInstance = null;
                            }
                            docsToProcess = null;
                            this._log.DebugFormat("{0} pacotes PDF criados para requisição ID {1}", iCurrPack, request.RequestId);
                            // The total across all sections decides at the end whether the request
                            // is marked distributed or deleted.
                            numReqPackages += iCurrPack;
                        }

                        //Package proc de NFe, CTe e MDFe
                        if (request.RequestData.Options.ProcXml)
                        {
                            // The proc section uses the shared XML idle list. Like the other XML
                            // sections it clears the list first, so the list holds only this
                            // section's idle XML instances.
                            lock (this._lockInstancesIds)
                            {
                                this._xmlInstancesIdsWithoutProcess.Clear();
                            }
                            this._log.DebugFormat("Criando pacotes proc para requisição ID {0}", request.RequestId);
                            // ProcXml is set explicitly, not copied, and only header, e-mail, BI
                            // and directory options are carried over.
                            TPRequestDataOptions options = new TPRequestDataOptions();
                            options.ProcXml = true;
                            options.SimplifiedHeader = request.RequestData.Options.SimplifiedHeader;
                            options.EmailOptions = request.RequestData.Options.EmailOptions;
                            options.DownloadBI = request.RequestData.Options.DownloadBI;
                            options.DirectoryOptions = request.RequestData.Options.DirectoryOptions;
                            List<ColdRequestDocumentVO> docsToProcess = new List<ColdRequestDocumentVO>(request.RequestData.Documents);
                            // The idle XML ids are refilled under _lockInstancesIds for each proc section.
                            // They back the fallback path of the small-request selection.
                            List<ColdFileGeneratorInstanceVO> xmlInstancesWithoutProcess = instancesWithoutProcess.Where(x => this._xmlInstancesIds.Contains(x.Id)).ToList();
                            lock (this._lockInstancesIds)
                            {
                                foreach (ColdFileGeneratorInstanceVO currInstance in xmlInstancesWithoutProcess)
                                {
                                    this._xmlInstancesIdsWithoutProcess.Add(currInstance.Id);
                                }
                            }
                            // NFe gives procNFe, MDFe gives procMDFe and CTeOS gives procCTeOS.
                            // Every other kind, including None, CTe and CTeEntrada, gives procCTe.
                            String kindOfProc = kind == SpecialMetadataKind.NFe ? "procNFe" : (kind == SpecialMetadataKind.MDFe ? "procMDFe" : (kind == SpecialMetadataKind.CTeOS ? "procCTeOS" : "procCTe"));
                            int iCurrPack = 0;
                            while (docsToProcess.Count > 0)
                            {
                                iCurrPack++;
                                int numOfItemsToAdd = 0;
                                // When DownloadBI is set, every remaining document goes into one
                                // package and the loop runs once. Otherwise packages hold at most
                                // nXMLPackage; 45 documents with nXMLPackage 20 give 20, 20 and 5.
                                if (!string.IsNullOrEmpty(request.RequestData.Options.DownloadBI))
                                    numOfItemsToAdd = docsToProcess.Count;
                                else
                                    numOfItemsToAdd = docsToProcess.Count > GeneralSettings.Instance.ColdConfig.nXMLPackage ? GeneralSettings.Instance.ColdConfig.nXMLPackage : docsToProcess.Count;
                                RequestInstance insInstance = new RequestInstance();
                                insInstance.RequestId = request.RequestId;
                                // Same rule as for PDF. More than 30 documents, or no
                                // small-request XML instance, means the regular XML pool;
                                // otherwise the small-request selection runs with the idle XML
                                // instances.
                                var fileFromKind = ((request.RequestData.Documents.Count > _requestedItems) || (_xmlSmalRequestsInstancesIds.Count <= 0)) ? ColdFileGeneratorFileType.XML : ColdFileGeneratorFileType.XMLSmallRequests;
                                insInstance.InstanceId = GetNextInstanceID(fileFromKind, xmlInstancesWithoutProcess);
                                insInstance.FileName = string.Format(basePackageName, kindOfProc, iCurrPack);
                                if (iCurrPack == 1 && docsToProcess.Count == 0 && !_downloadExternal)
                                    insInstance.FileName = insInstance.FileName.Replace("_parte1", "");
                                insInstance.RequestInstanceStatus = RequestInstanceStatus.Created;
                                insInstance.RequestData = new ColdRequestDataVO();
                                insInstance.RequestData.Versao = request.RequestData.Versao;
                                insInstance.RequestData.Options = options;
                                insInstance.RequestData.Documents = docsToProcess.GetRange(0, numOfItemsToAdd);
                                docsToProcess.RemoveRange(0, numOfItemsToAdd);
                                lock (this._lockDB)
                                {
                                    this._coldService.InsertRequestInstance(insInstance);
                                }
                                insInstance.RequestData = null;
                                insInstance = null;
                            }
                            docsToProcess = null;
                            this._log.DebugFormat("{0} pacotes proc criados para requisição ID {1}", iCurrPack, request.RequestId);
                            numReqPackages += iCurrPack;
                        }
                        //Package procCanc de NFe, CTe e MDFe
                        if (request.RequestData.Options.ProcCancXml)
                        {
                            // The procCanc section refreshes the shared XML idle list in the same
                            // way as the proc section.
                            lock (this._lockInstancesIds)
                            {
                                this._xmlInstancesIdsWithoutProcess.Clear();
                            }
                            this._log.DebugFormat("Criando pacotes procCanc para requisição ID {0}", request.RequestId);
                            var options = new TPRequestDataOptions
                            {
                                ProcCancXml = true,
                                SimplifiedHeader = request.RequestData.Options.SimplifiedHeader,
                                EmailOptions = request.RequestData.Options.EmailOptions,
                                DownloadBI = request.RequestData.Options.DownloadBI,
                                DirectoryOptions = request.RequestData.Options.DirectoryOptions
                            };
                            List<ColdRequestDocumentVO> docsToProcess = new List<ColdRequestDocumentVO>(request.RequestData.Documents);
                            // Only documents whose Status equals 101 are kept. When none remain,
                            // no procCanc package is created and only a debug line is logged.
                            docsToProcess.RemoveAll(doc => doc.Status != 101);
                            List<ColdFileGeneratorInstanceVO> xmlInstancesWithoutProcess = instancesWithoutProcess.Where(x => this._xmlInstancesIds.Contains(x.Id)).ToList();
                            lock (this._lockInstancesIds)
                            {
                                foreach (ColdFileGeneratorInstanceVO currInstance in xmlInstancesWithoutProcess)
                                {
                                    this._xmlInstancesIdsWithoutProcess.Add(currInstance.Id);
                                }
                            }
                            if (docsToProcess.Count > 0)
                            {
                                // NFe gives procCancNFe and CTeOS gives procCancCTeOS. Every other
                                // kind, MDFe included, gives procCancCTe.
                                var kindOfProc = kind == SpecialMetadataKind.NFe ? "procCancNFe" : (kind == SpecialMetadataKind.CTeOS ? "procCancCTeOS" : "procCancCTe");
                                int iCurrPack = 0;
                                while (docsToProcess.Count > 0)
                                {
                                    iCurrPack++;
                                    var numOfItemsToAdd = 0;
                                    if (!string.IsNullOrEmpty(request.RequestData.Options.DownloadBI))
                                        numOfItemsToAdd = docsToProcess.Count;
                                    else
                                        numOfItemsToAdd = docsToProcess.Count > GeneralSettings.Instance.ColdConfig.nXMLPackage ? GeneralSettings.Instance.ColdConfig.nXMLPackage : docsToProcess.Count;

                                    // The instance is chosen inside the initializer, by the same
                                    // size rule as the proc section.
                                    var insInstance = new RequestInstance
                                    {
                                        RequestId = request.RequestId,
                                        InstanceId = GetNextInstanceID(((request.RequestData.Documents.Count > _requestedItems) || (_xmlSmalRequestsInstancesIds.Count <= 0)) ? ColdFileGeneratorFileType.XML : ColdFileGeneratorFileType.XMLSmallRequests, xmlInstancesWithoutProcess),
                                        FileName = string.Format(basePackageName, kindOfProc, iCurrPack),
                                        RequestInstanceStatus = RequestInstanceStatus.Created,
                                        RequestData = new ColdRequestDataVO
                                        {
                                            Versao = request.RequestData.Versao,
                                            Options = options,
                                            Documents = docsToProcess.GetRange(0, numOfItemsToAdd)
                                        }
                                    };
                                    if (iCurrPack == 1 && docsToProcess.Count == 0 && !_downloadExternal)
                                        insInstance.FileName = insInstance.FileName.Replace("_parte1", "");

                                    docsToProcess.RemoveRange(0, numOfItemsToAdd);
                                    lock (this._lockDB)
                                    {
                                        this._coldService.InsertRequestInstance(insInstance);
                                    }
                                    insInstance.RequestData = null;
                                    insInstance = null;
                                }
                                docsToProcess = null;
                                this._log.DebugFormat("{0} pacotes procCanc criados para requisição ID {1}", iCurrPack, request.RequestId);
                                numReqPackages += iCurrPack;
                            }
                            else
                            {
                                this._log.DebugFormat("Não haviam documentos cancelados para geração de pacotes procCanc na requisição ID {0}", request.RequestId);
                            }
                        }
                        //Package procEventoXml de NFe, CTe e MDFe
                        if (request.RequestData.Options.ProcEventoXml)
                        {
                            // The procEvento section refreshes the shared XML idle list and keeps
                            // every document of the request. Its empty branch is taken only when
                            // the request has no documents at all.
                            lock (this._lockInstancesIds)
                            {
                                this._xmlInstancesIdsWithoutProcess.Clear();
                            }
                            this._log.DebugFormat("Criando pacotes procEvento para requisição ID {0}", request.RequestId);
                            var options = new TPRequestDataOptions
                            {
                                ProcEventoXml = true,
                                SimplifiedHeader = request.RequestData.Options.SimplifiedHeader,
                                DownloadBI = request.RequestData.Options.DownloadBI,
                                DirectoryOptions = request.RequestData.Options.DirectoryOptions
                            };
                            List<ColdRequestDocumentVO> docsToProcess = new List<ColdRequestDocumentVO>(request.RequestData.Documents);

                            List<ColdFileGeneratorInstanceVO> xmlInstancesWithoutProcess = instancesWithoutProcess.Where(x => this._xmlInstancesIds.Contains(x.Id)).ToList();
                            lock (this._lockInstancesIds)
                            {
                                foreach (ColdFileGeneratorInstanceVO currInstance in xmlInstancesWithoutProcess)
                                {
                                    this._xmlInstancesIdsWithoutProcess.Add(currInstance.Id);
                                }
                            }
                            if (docsToProcess.Count > 0)
                            {
                                // NFe gives procEventoNFe, MDFe gives procEventoMDFe and CTeOS
                                // gives procEventoCTeOS. All other kinds give procEventoCTe.
                                var kindOfProc = kind == SpecialMetadataKind.NFe ? "procEventoNFe" : (kind == SpecialMetadataKind.MDFe ? "procEventoMDFe" : (kind == SpecialMetadataKind.CTeOS ? "procEventoCTeOS" : "procEventoCTe"));
                                int iCurrPack = 0;
                                while (docsToProcess.Count > 0)
                                {
                                    iCurrPack++;
                                    var numOfItemsToAdd = 0;
                                    if (!string.IsNullOrEmpty(request.RequestData.Options.DownloadBI))
                                        numOfItemsToAdd = docsToProcess.Count;
                                    else
                                        numOfItemsToAdd = docsToProcess.Count > GeneralSettings.Instance.ColdConfig.nXMLPackage ? GeneralSettings.Instance.ColdConfig.nXMLPackage : docsToProcess.Count;
                                    // Each package gets its own options object carrying AllEvents
                                    // and ProcEventoXml. Directory and e-mail options are attached
                                    // right after the object is built, before the insert.
                                    var insInstance = new RequestInstance
                                    {
                                        RequestId = request.RequestId,
                                        InstanceId = GetNextInstanceID(((request.RequestData.Documents.Count > _requestedItems) || (_xmlSmalRequestsInstancesIds.Count <= 0)) ? ColdFileGeneratorFileType.XML : ColdFileGeneratorFileType.XMLSmallRequests, xmlInstancesWithoutProcess),
                                        FileName = string.Format(basePackageName, kindOfProc, iCurrPack),
                                        RequestInstanceStatus = RequestInstanceStatus.Created,
                                        RequestData = new ColdRequestDataVO
                                        {
                                            Versao = request.RequestData.Versao,
                                            Options = new TPRequestDataOptions { AllEvents = request.RequestData.Options.AllEvents, ProcEventoXml = request.RequestData.Options.ProcEventoXml },
                                            Documents = docsToProcess.GetRange(0, numOfItemsToAdd)
                                        }
                                    };
                                    if (iCurrPack == 1 && docsToProcess.Count == 0 && !_downloadExternal)
                                        insInstance.FileName = insInstance.FileName.Replace("_parte1", "");

                                    docsToProcess.RemoveRange(0, numOfItemsToAdd);
                                    insInstance.RequestData.Options.DirectoryOptions = request.RequestData.Options.DirectoryOptions;
                                    insInstance.RequestData.Options.EmailOptions = request.RequestData.Options.EmailOptions;
                                    lock (this._lockDB)
                                    {
                                        this._coldService.InsertRequestInstance(insInstance);
                                    }
                                    insInstance.RequestData = null;
                                    insInstance = null;
                                }
                                docsToProcess = null;
                                this._log.DebugFormat("{0} pacotes procEvento criados para requisição ID {1}", iCurrPack, request.RequestId);
                                numReqPackages += iCurrPack;
                            }
                            else
                            {
                                this._log.DebugFormat("Não haviam documentos com eventos para geração de pacotes procEvento na requisição ID {0}", request.RequestId);
                            }
                        }
                        //Package procInutXml de NFe, CTe e MDFe
                        if (request.RequestData.Options.ProcInutXml)
                        {
                            // The procInut section refreshes the shared XML idle list in the same
                            // way as the other XML sections.
                            lock (this._lockInstancesIds)
                            {
                                this._xmlInstancesIdsWithoutProcess.Clear();
                            }
                            this._log.DebugFormat("Criando pacotes procInut para requisição ID {0}", request.RequestId);
                            TPRequestDataOptions options = new TPRequestDataOptions();
                            options.ProcInutXml = true;
                            options.SimplifiedHeader = request.RequestData.Options.SimplifiedHeader;
                            options.DownloadBI = request.RequestData.Options.DownloadBI;
                            options.DirectoryOptions = request.RequestData.Options.DirectoryOptions;
                            List<ColdRequestDocumentVO> docsToProcess = new List<ColdRequestDocumentVO>(request.RequestData.Documents);
                            List<ColdFileGeneratorInstanceVO> xmlInstancesWithoutProcess = instancesWithoutProcess.Where(x => this._xmlInstancesIds.Contains(x.Id)).ToList();
                            lock (this._lockInstancesIds)
                            {
                                foreach (ColdFileGeneratorInstanceVO currInstance in xmlInstancesWithoutProcess)
                                {
                                    this._xmlInstancesIdsWithoutProcess.Add(currInstance.Id);
                                }
                            }
                            if (docsToProcess.Count > 0)
                            {
                                // Checked in a different order from the other sections. NFe gives
                                // "ProcInutNFe" with a capital P, CTe gives procInutCTe, CTeOS
                                // gives procInutCTeOS, and every other kind, including None and
                                // CTeEntrada, gives procInutMDFe.
                                String kindOfProc = kind == SpecialMetadataKind.NFe ? "ProcInutNFe" : (kind == SpecialMetadataKind.CTe ? "procInutCTe" : (kind == SpecialMetadataKind.CTeOS ? "procInutCTeOS" : "procInutMDFe"));
                                int iCurrPack = 0;
                                while (docsToProcess.Count > 0)
                                {
                                    iCurrPack++;
                                    int numOfItemsToAdd = 0;
                                    if (!string.IsNullOrEmpty(request.RequestData.Options.DownloadBI))
                                        numOfItemsToAdd = docsToProcess.Count;
                                    else
                                        numOfItemsToAdd = docsToProcess.Count > GeneralSettings.Instance.ColdConfig.nXMLPackage ? GeneralSettings.Instance.ColdConfig.nXMLPackage : docsToProcess.Count;

                                    RequestInstance insInstance = new RequestInstance();
                                    insInstance.RequestId = request.RequestId;
                                    var fileFromKind = ((request.RequestData.Documents.Count > _requestedItems) || (_xmlSmalRequestsInstancesIds.Count <= 0)) ? ColdFileGeneratorFileType.XML : ColdFileGeneratorFileType.XMLSmallRequests;

                                    insInstance.InstanceId = GetNextInstanceID(fileFromKind, xmlInstancesWithoutProcess);
                                    insInstance.FileName = string.Format(basePackageName, kindOfProc, iCurrPack);
                                    if (iCurrPack == 1 && docsToProcess.Count == 0 && !_downloadExternal)
                                        insInstance.FileName = insInstance.FileName.Replace("_parte1", "");

                                    insInstance.RequestInstanceStatus = RequestInstanceStatus.Created;
                                    insInstance.RequestData = new ColdRequestDataVO();
                                    insInstance.RequestData.Versao = request.RequestData.Versao;
                                    // Each package gets a fresh options object with ProcInutXml,
                                    // and directory and e-mail options are copied in after the
                                    // documents are sliced.
                                    insInstance.RequestData.Options = new TPRequestDataOptions();
                                    insInstance.RequestData.Options.ProcInutXml = request.RequestData.Options.ProcInutXml;
                                    insInstance.RequestData.Documents = docsToProcess.GetRange(0, numOfItemsToAdd);
                                    docsToProcess.RemoveRange(0, numOfItemsToAdd);
                                    insInstance.RequestData.Options.DirectoryOptions = request.RequestData.Options.DirectoryOptions;
                                    insInstance.RequestData.Options.EmailOptions = request.RequestData.Options.EmailOptions;
                                    lock (this._lockDB)
                                    {
                                        this._coldService.InsertRequestInstance(insInstance);
                                    }
                                    insInstance.RequestData = null;
                                    insInstance = null;
                                }
                                docsToProcess = null;
                                this._log.DebugFormat("{0} pacotes procInut criados para requisição ID {1}", iCurrPack, request.RequestId);
                                numReqPackages += iCurrPack;
                            }
                            else
                            {
                                this._log.DebugFormat("Não haviam inutilizações para geração de pacotes procInut na requisição ID {0}", request.RequestId);
                            }
                        }

                        //Packages CSV
                        if (request.RequestData.Options.IsCSV)
                        {
                            // A CSV request always becomes exactly one package, never split and
                            // never checked against the document count. It always goes to the
                            // Outros pool.
                            this._log.DebugFormat("Criando pacote CSV para requisição ID {0}", request.RequestId);
                            RequestInstance insInstance = new RequestInstance();
                            TPRequestDataOptions options = new TPRequestDataOptions();
                            options.IsCSV = request.RequestData.Options.IsCSV;

                            // Monitor requests use a fixed name without the random suffix, for
                            // example "ID42_CSV.ZIP". They also carry the monitor filter and the
                            // column flags the other sources do not send.
                            if (request.RequestData.RequestSource == RequestSource.Monitor || request.RequestData.RequestSource == RequestSource.MonitorEntry)
                            {
                                insInstance.RequestId = request.RequestId;
                                insInstance.InstanceId = GetNextInstanceID(ColdFileGeneratorFileType.Outros);
                                insInstance.FileName = "ID" + request.RequestId.ToString() + "_CSV.ZIP";
                                insInstance.RequestInstanceStatus = RequestInstanceStatus.Created;
                                insInstance.RequestData = new ColdRequestDataVO();
                                insInstance.RequestData.Versao = request.RequestData.Versao;
                                insInstance.RequestData.Options = options;
                                insInstance.RequestData.CSVQuery = request.RequestData.CSVQuery;
                                insInstance.RequestData.RequestSource = request.RequestData.RequestSource;
                                insInstance.RequestData.MonitorFilter = request.RequestData.MonitorFilter;
                                insInstance.RequestData.ShowDestColumn = request.RequestData.ShowDestColumn;
                                insInstance.RequestData.ShowEmitCnpjColumn = request.RequestData.ShowEmitCnpjColumn;
                                insInstance.RequestData.ShowLastRejectionColumn = request.RequestData.ShowLastRejectionColumn;

                            }
                            else
                            {
                                options.ProcInutXml = request.RequestData.Options.ProcInutXml;
                                insInstance.RequestId = request.RequestId;
                                insInstance.InstanceId = GetNextInstanceID(ColdFileGeneratorFileType.Outros);
                                // Formatting the template with "CSV" and "1" and then removing
                                // "_parte1" gives "ID42_CSV.ZIP", or "ID42_CSV_-815.ZIP" with
                                // external downloads.
                                insInstance.FileName = string.Format(basePackageName, "CSV", "1").Replace("_parte1", "");
                                insInstance.RequestInstanceStatus = RequestInstanceStatus.Created;
                                insInstance.RequestData = new ColdRequestDataVO();
                                insInstance.RequestData.Versao = request.RequestData.Versao;
                                insInstance.RequestData.Options = options;
                                insInstance.RequestData.CSVQuery = request.RequestData.CSVQuery;
                            }
                            lock (this._lockDB)
                            {
                                this._coldService.InsertRequestInstance(insInstance);
                            }
                            this._log.DebugFormat("Pacote CSV criado com sucesso para a requisição ID {0}", request.RequestId);
                            numReqPackages++;
                        }

                        //REPORTS ##################################################################
                        if(request.RequestData.Options.IsReport)
                        {
                            // basePackageName is replaced here, so every report package of this
                            // request shares the name "ID{RequestId}_{RequestName}.xlsx". The
                            // instance picked on the next line only supplies DocLimitByRequest;
                            // each package picks its own instance in CreateNewPackage.
                            this._log.DebugFormat("Criando pacote de relatório para requisição ID {0}", request.RequestId);
                            basePackageName = "ID" + request.RequestId.ToString() + "_" + request.RequestName + ".xlsx";
                            ColdFileGeneratorInstanceVO currentGeneratorInstance = _instancesService.FindColdFileGeneratorInstanceById(GetNextInstanceID(ColdFileGeneratorFileType.Report));
                            // The request's own query text is changed once, before the loop. Its
                            // paging placeholder becomes an OFFSET/FETCH clause whose @@OFFSET@@
                            // and @@LIMITOFFSET@@ markers are filled separately for each package.
                            request.RequestData.reportQuery.Query.Text = request.RequestData.reportQuery.Query.Text.Replace("@@OFFSETQUERY@@", "OFFSET @@OFFSET@@ ROWS FETCH NEXT @@LIMITOFFSET@@ ROWS ONLY");
                            _log.DebugFormat("#### Realizando conta de quebra de pacote  {0} / {1}", request.RequestData.DocumentsCount, currentGeneratorInstance.DocLimitByRequest);
                            // Integer division with a floor of 1. With 2500 documents and a limit
                            // of 1000 the result is 2; with 500 documents it is max(1, 0) = 1.
                            var totalPacksToExec = Math.Max(1, request.RequestData.DocumentsCount / currentGeneratorInstance.DocLimitByRequest);
                            _log.DebugFormat("#### Resultado {0} ", totalPacksToExec);
                            // The loop bound is inclusive, so totalPacksToExec + 1 packages are
                            // created. For 2500 documents with a limit of 1000, packages 0, 1 and
                            // 2 read from offsets 0, 1000 and 2000, which covers all 2500 rows.
                            for (int i = 0; i <= totalPacksToExec; i++)
                            {
                                _log.DebugFormat("#### Criando pacote {0} ", i);
                                RequestInstance requestPackage = CreateNewPackage(request, currentGeneratorInstance, i, basePackageName);
                                lock (this._lockDB)
                                {
                                    // The id returned by the insert is stored on the package
                                    // before it is queued, so the report generator works with the
                                    // database row's id.
                                    requestPackage.RequestInstanceId = _coldService.InsertRequestInstance(requestPackage);
                                }
                                // Report packages are handed to the report generator right after
                                // their insert, in addition to being stored in the database.
                                _reportGenerator.AddRequestToProcessing(requestPackage);
                                numReqPackages++;
                            }
                            this._log.DebugFormat("Pacote de relatório criado com sucesso para a requisição ID {0}", request.RequestId);
                        }

                        //Mark request as distributed
                        if (numReqPackages > 0)
                        {
                            // At least one package means the request is marked distributed, so the
                            // next pass does not fetch it again.
                            lock (this._lockDB)
                            {
                                this._coldService.SetRequestDistributed(request.RequestId, true);
                            }
                            this._log.DebugFormat("Finalizada distribuição de pacotes para requisição ID {0}", request.RequestId);
                        }
                        else
                        {
                            this._log.DebugFormat("Não foram gerados pacotes para requisição ID {0}. Excuindo requisição da base", request.RequestId);
                            // No packages were produced, for example when only procCanc was asked
                            // for and no document had status 101, so the request is removed
                            // instead of being fetched again on every pass.
                            lock (this._lockDB)
                            {
                                this._coldService.DeleteDownloadRequest(request.RequestId);
                            }
                        }
                        // Clears the deserialized data and its XML from the in-memory request once
                        // its packages are written.
                        request.RequestData = null;
                        request.RequestDataXML = string.Empty;
                        requestsToDistribute = null;
                    });
                    this._log.DebugFormat("Encontrado {0} requisições não distribuidas", count);
                }
                catch (Exception ex)
                {
                    this._log.ErrorFormat("Erro na thread de distribuição do Cold Request Distributor Service. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                }
                // The two-second pause also follows a failed pass.
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Builds one report package. Its options carry IsReport, ReportType and ProcInutXml, and
        /// it works on the result of reportQuery.Clone(). The instance argument only supplies the
        /// page size; the package's InstanceId comes from a new round-robin pick in the Report
        /// pool. For package 2 with DocLimitByRequest 1000, the query gets offset "2000" and limit
        /// "1000". A null instance leaves both markers in the query text.
        /// </summary>
        private RequestInstance CreateNewPackage(ColdRequestVO request, ColdFileGeneratorInstanceVO instance, int numberOfPackage, string basePackageName)
        {
            TPRequestDataOptions options = new TPRequestDataOptions()
            {
                IsReport = request.RequestData.Options.IsReport,
                ReportType = request.RequestData.Options.ReportType,
                ProcInutXml = request.RequestData.Options.ProcInutXml
            };
            RequestInstance insInstance = new RequestInstance()
            {
                RequestId = request.RequestId,
                InstanceId = GetNextInstanceID(ColdFileGeneratorFileType.Report),
                FileName = basePackageName,
                RequestInstanceStatus = RequestInstanceStatus.Created,
                RequestData = new ColdRequestDataVO()
                {
                    Versao = request.RequestData.Versao,
                    Options = options,
                    reportQuery = request.RequestData.reportQuery.Clone()
                }
            };
            if (instance != null)
            {
                // The offset is the package number times the page size, and the fetch size is the
                // page size itself, so consecutive packages read adjacent row ranges.
                var offset = (numberOfPackage * instance.DocLimitByRequest).ToString();
                var limitOffset = (instance.DocLimitByRequest).ToString();
                insInstance.RequestData.reportQuery.Query.Text = insInstance.RequestData.reportQuery.Query.Text.Replace("@@OFFSET@@", offset).Replace("@@LIMITOFFSET@@", limitOffset);
            }
            return insInstance;
        }

        /// <summary>
        /// Only the address is set, with no display name.
        /// </summary>
        private Recipient GetGraphApiRecipientWithAddress(string email)
        {
            return new Recipient { EmailAddress = new EmailAddress { Address = email } };
        }

        /// <summary>
        /// E-mail loop, run every 10 seconds because the pause sits in finally. For each pending
        /// request of the Email type, it marks the request GeneratingEmail, sends through Microsoft
        /// Graph, Gmail OAuth or SMTP depending on the account, and then records EmailSended or
        /// ErrorSending. An exception ends the whole pass, leaves that request at GeneratingEmail,
        /// and is written to the log and the Application event log.
        /// </summary>
        private void SendEmail()
        {
            while (true)
            {
                try
                {
                    // Not under _lockDB. Only the status updates in this loop take the lock.
                    List<ColdRequestVO> emailsToSend = this._coldService.FindAllNotSendedEmailRequests();
                    foreach (ColdRequestVO request in emailsToSend)
                    {
                        // The query may return requests of other types, which are left untouched
                        // here.
                        if (request.RequestType != RequestType.Email)
                        {
                            continue;
                        }
                        // RequestData must be deserialized before reading the e-mail options,
                        // which also hold the account id.
                        request.DeserializeXmlData();
                        this._log.DebugFormat("Analisando requisição ID {0} de envio de e-mail para o(s) destinatário(s): \"{1}\"", request.RequestId, request.RequestData.Options.EmailOptions.DestinationAddress);
                        // The status changes before sending starts, so the status shows that the
                        // request is being worked on.
                        lock (this._lockDB)
                        {
                            this._coldService.UpdateRequestStatus(request.RequestId, RequestStatus.GeneratingEmail);
                        }
                        TPEmailOptions options = request.RequestData.Options.EmailOptions;
                        EmailAccountVO emailAccount = _emailService.FindEmailAccountById(options.EmailAccountId);
                        bool sucess = false;
                        // Graph path. A new client is made for the account, a draft is built with
                        // subject, body and recipients, attachments are added to the draft, and
                        // the draft is sent. Success means Graph answered 202 Accepted.
                        if (emailAccount.IsGraphApiClient)
                        {
                            this.GetGraphApiClient(emailAccount);
                            Message graphMessage = new Message();
                            this.GetGraphApiBodySubject(options, graphMessage);
                            this.GetGraphApiRecipients(options, graphMessage);
                            Message message = this.GetGraphApiAttachments(request, graphMessage, emailAccount);
                            sucess = this.SendGraphApiEmail(emailAccount, message);
                        }
                        else if (emailAccount.Server.Protocol == Protocol.GmailOAuth)
                        {
                            // Gmail path. Success is assumed once SendEmail returns, because any
                            // exception jumps to the outer catch.
                            GmailAccount gmailAccount = new GmailAccount();
                            gmailAccount.Email = emailAccount.Email;
                            gmailAccount.Credentials = emailAccount.GmailCredentials;
                            gmailAccount.Token = emailAccount.GmailToken;
                            TorrelioGmailService torrelioGmailService = new TorrelioGmailService(gmailAccount, _log);

                            MimeMessage message = CreateMessageGmail(emailAccount, options, request);
                            torrelioGmailService.SendEmail(message);
                            sucess = true;
                        }
                        else
                        {
                            // SMTP path. It builds a MailMessage from the options and attaches
                            // every stored document of the request.
                            System.Net.Mail.MailMessage m = new System.Net.Mail.MailMessage();
                            m.Subject = options.Subject;
                            m.Body = options.Body;
                            m.From = new System.Net.Mail.MailAddress(emailAccount.Email, emailAccount.DisplayName);
                            m.To.Add(options.DestinationAddress.Replace(";", ","));

                            // Each document's bytes are also decoded as UTF-8 text and passed to
                            // ReplaceDynamicData together with the message.
                            List<String> docsContent = new List<string>();

                            // Attachments are taken from every package of the request, one
                            // attachment per stored document, each named after its file name.
                            foreach (RequestInstance instance in this._coldService.LoadRequestInstanceStatus(request.RequestId))
                            {
                                foreach (var instanceItem in this._coldService.FindDocumentsByRequestInstanceId(instance.RequestInstanceId))
                                {
                                    docsContent.Add(Encoding.UTF8.GetString(instanceItem.DocumentData));
                                    m.Attachments.Add(new System.Net.Mail.Attachment(new System.IO.MemoryStream(instanceItem.DocumentData), instanceItem.FileName));
                                }
                            }

                            JalvaTec.eForms.Services.Business.B2BService.B2BHelper.ReplaceDynamicData(m, docsContent.ToArray());

                            // The client, SSL setting and credentials come from the account. SSL
                            // is only ever switched on here, never forced off.
                            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(emailAccount.Server.Address, emailAccount.Server.Port);
                            if (emailAccount.Server.EnableSsl)
                                smtp.EnableSsl = true;
                            smtp.Credentials = new System.Net.NetworkCredential(emailAccount.User, emailAccount.Password, emailAccount.Domain);
                            // The body counts as HTML only when it contains both "<html>" and
                            // "</html>", ignoring case. "<HTML><body>x</body></HTML>" is sent as
                            // HTML, while "<p>x</p>" stays plain text.
                            if (!string.IsNullOrWhiteSpace(m.Body) && m.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1 && m.Body.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                            {
                                m.IsBodyHtml = true;
                            }
                            // Up to three attempts with no delay between them. Fail, fail, succeed
                            // gives two logged errors and a sent e-mail; three failures leave
                            // sucess false.
                            int numberOfTries = 3;
                            while (numberOfTries > 0)
                            {
                                try
                                {
                                    smtp.Send(m);
                                    sucess = true;
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    StringBuilder sbError = new StringBuilder();
                                    sbError.AppendFormat("Erro enviando e-mail da requisição {0} do remetente: \"{1}\" para o(s) destinatário(s): \"{2}\".", request.RequestId, m.From.Address, request.RequestData.Options.EmailOptions.DestinationAddress);
                                    // The remaining-tries note is added only when another attempt
                                    // follows, so the third failure reports no count.
                                    if (numberOfTries > 1)
                                        sbError.AppendFormat("{1}Tentativas restantes: {0}.", numberOfTries - 1, Environment.NewLine);
                                    sbError.AppendFormat("{1}Detalhes do erro: {0}{1}", ex.Message, Environment.NewLine);
                                    this._log.Error(sbError.ToString());
                                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(new Exception(sbError.ToString(), ex), "Cold Request Distributor");
                                }
                                numberOfTries--;
                            }
                        }
                        // Graph and SMTP report failure through sucess; Gmail reaches this point
                        // only after sending without an exception.
                        if (sucess)
                        {
                            lock (this._lockDB)
                            {
                                this._coldService.UpdateRequestStatus(request.RequestId, RequestStatus.EmailSended);
                            }
                            this._log.DebugFormat("Finalizado envio de e-mail para requisição ID {0}", request.RequestId);
                        }
                        else
                        {
                            lock (this._lockDB)
                            {
                                this._coldService.UpdateRequestStatus(request.RequestId, RequestStatus.ErrorSending);
                            }
                            this._log.DebugFormat("Não foi possivel enviar e-mail para requisição ID {0}", request.RequestId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this._log.ErrorFormat("Erro na thread de envio de email do Cold Request Distributor Service. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                    // The Application event log gets the message and stack trace, plus those of
                    // the inner exception when there is one, using the source created in
                    // StartProcess.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Exception:");
                    sb.AppendLine(String.Format("Message: {0}", ex.Message));
                    sb.AppendLine(String.Format("StackTrace: {0}", ex.StackTrace));
                    if (ex.InnerException != null)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("Inner Exception:");
                        sb.AppendLine(String.Format("Message: {0}", ex.InnerException.Message));
                        sb.AppendLine(String.Format("StackTrace: {0}", ex.InnerException.StackTrace));
                    }
                    System.Diagnostics.EventLog.WriteEntry("Cold Request Distributor", sb.ToString(), System.Diagnostics.EventLogEntryType.Error);
                }
                finally
                {
                    // In finally, so the ten-second pause follows both normal passes and failed
                    // ones.
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Only writes a log entry; the threads started by StartProcess are not signalled.
        /// </summary>
        public void Stop()
        {
            this._log.Debug("Finalizando Cold Request Distributor Service");
        }

        /// <summary>
        /// Sends an existing draft by its id on behalf of the account's mailbox and blocks on the
        /// result. Only 202 Accepted returns true; any other status returns false. Exceptions,
        /// wrapped in AggregateException by Result, go up to SendEmail's catch.
        /// </summary>
        private bool SendGraphApiEmail(EmailAccountVO account, Message graphMessage)
        {
            _log.Debug("Chamando Graph API para envio de email Email " + account.Email + " MessageID " + graphMessage.Id);
            var response = this._graphClient.Users[account.Email].Messages[graphMessage.Id].Send().Request().PostResponseAsync().Result;
            _log.Debug(string.Format("Resposta da Graph API : {0}, {1}", response.StatusCode, JalvaTec.Util.Extension.GetDescription(response.StatusCode)));
            if (response.StatusCode == HttpStatusCode.Accepted)
                return true;
            return false;
        }

        /// <summary>
        /// Each ';'-separated part of the destination becomes one To recipient, used exactly as
        /// written.
        /// </summary>
        private void GetGraphApiRecipients(TPEmailOptions options, Message graphMessage)
        {
            _log.Debug("Obtendo e-mails de destino para envio via Graph API.");
            var _toRecipients = new List<Recipient>();
            List<String> emailsToAddresses = options.DestinationAddress.Split(';').ToList();
            emailsToAddresses.ForEach(toEmail => _toRecipients.Add(this.GetGraphApiRecipientWithAddress(toEmail)));
            graphMessage.ToRecipients = _toRecipients;
        }

        /// <summary>
        /// Creates the draft from graphMessage in the account's Drafts folder first, because
        /// attachments are added to an existing message id. Every stored document of every package
        /// is then attached. The documents' UTF-8 text is passed to ReplaceDynamicDataForGraphApi
        /// with the returned draft object, which is what SendEmail sends by id.
        /// </summary>
        private Message GetGraphApiAttachments(ColdRequestVO request, Message graphMessage, EmailAccountVO emailAccount)
        {
            _log.Debug("Criando rascunho para inserção de anexos via Graph API.");
            Message draftMessage = this._graphClient.Users[emailAccount.Email].MailFolders.Drafts.Messages.Request().AddAsync(graphMessage).Result;
            _log.Debug("Iniciando adição de anexos ao rascunho");
            List<string> replacementValues = new List<string>();
            foreach (RequestInstance instance in this._coldService.LoadRequestInstanceStatus(request.RequestId))
            {
                foreach (var instanceItem in this._coldService.FindDocumentsByRequestInstanceId(instance.RequestInstanceId))
                {
                    replacementValues.Add(Encoding.UTF8.GetString(instanceItem.DocumentData));
                    FileAttachment fileAttachment = new FileAttachment
                    {
                        Name = instanceItem.FileName,
                        ContentBytes = instanceItem.DocumentData,
                        Size = instanceItem.DocumentData.Length,
                    };
                    // The threshold is 4,000,000 bytes. A 3,999,999-byte file is posted directly,
                    // while a 4,000,000-byte file goes through an upload session.
                    if (fileAttachment.Size >= 4000000)
                        this.AddGraphLargeAttachment(fileAttachment, emailAccount, draftMessage.Id);
                    else
                        this.AddGraphSmallAttachment(fileAttachment, emailAccount, draftMessage.Id);
                }
            }
            JalvaTec.eForms.Services.Business.B2BService.B2BHelper.ReplaceDynamicDataForGraphApi(draftMessage, replacementValues.ToArray());
            return draftMessage;

        }
        /// <summary>
        /// Posts the whole attachment in one request and blocks until it completes; exceptions
        /// reach SendEmail's catch.
        /// </summary>
        private void AddGraphSmallAttachment(FileAttachment fileAttachment, EmailAccountVO emailAccount, string draftId)
        {
            //Adiciona o arquivo ao e-mail caso seja menor que 4MB.
            _log.Debug("Anexando ao email, arquivo "+fileAttachment.Name + " email " + emailAccount.Email);
            this._graphClient.Users[emailAccount.Email].Messages[draftId].Attachments.Request().AddAsync(fileAttachment).Wait();
            
        }
        /// <summary>
        /// Uploads a large attachment through a Graph upload session. The item keeps only the
        /// file-name part of Name and the byte size. A failed upload or a ServiceException is only
        /// logged at debug level, so the caller goes on and the draft is sent without it.
        /// </summary>
        private void AddGraphLargeAttachment(FileAttachment fileAttachment, EmailAccountVO emailAccount, string draftId)
        {
            //Upload de arquivos acima de 4MB.
            AttachmentItem attachmentItem = new AttachmentItem
            {
                AttachmentType = AttachmentType.File,
                Name = System.IO.Path.GetFileName(((Attachment)fileAttachment).Name),
                Size = fileAttachment.Size != null ? (long?)fileAttachment.Size.Value : null
            };
            UploadSession uploadSession = this._graphClient.Users[emailAccount.Email].Messages[draftId].Attachments.CreateUploadSession(attachmentItem).Request().PostAsync().Result;
            // Slices are 512,000 bytes. A 5,000,000-byte file takes nine full slices plus a final
            // slice of 392,000 bytes.
            int maxSliceSize = 500 * 1024;
            Stream sr = new MemoryStream(fileAttachment.ContentBytes);
            LargeFileUploadTask<FileAttachment> largeFileUploadTask = new LargeFileUploadTask<FileAttachment>(uploadSession, sr, maxSliceSize, null);
            _log.Debug("Iniciando upload de arquivo maior de 4Mb. Arquivo: " + fileAttachment.Name);
            try
            {
                // Blocks until all slices are uploaded. UploadSucceeded false means the session
                // ended without a stored attachment.
                var uploadResult = largeFileUploadTask.UploadAsync().Result;
                if (!uploadResult.UploadSucceeded)
                {
                    _log.Debug("Falha ao realizar upload de arquivo superior a 4Mb " + fileAttachment.Name);
                }
            }
            catch (Microsoft.Graph.ServiceException exc)
            {
                _log.Debug(string.Format("Falha ao realizar upload de arquivo superior a 4Mb. Status code: {0} Erro: {1}", exc.StatusCode, exc.Error) + string.Format(" InnerException: {0} Mensagem da exceção : {1}", exc.InnerException, exc.Message));
            }

        }

        /// <summary>
        /// Sets the subject and body. The content type becomes HTML only under the same
        /// "&lt;html&gt;" and "&lt;/html&gt;" rule as the SMTP path; otherwise it is left unset.
        /// </summary>
        private void GetGraphApiBodySubject(TPEmailOptions options, Message graphMessage)
        {
            _log.Debug("Obtendo corpo e assunto para envio via Graph API");
            graphMessage.Subject = options.Subject;
            graphMessage.Body = new Microsoft.Graph.ItemBody() { Content = options.Body };
            //Verifica se é HTML.
            if (!string.IsNullOrWhiteSpace(graphMessage.Body.Content) && graphMessage.Body.Content.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1 && graphMessage.Body.Content.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                graphMessage.Body.ContentType = Microsoft.Graph.BodyType.Html;
            }
        }

        /// <summary>
        /// Builds a client-credentials login from tenant, client id and secret, and replaces
        /// _graphClient. Every Graph helper above uses that field, so this must run first for each
        /// message.
        /// </summary>
        private void GetGraphApiClient(EmailAccountVO account)
        {
            _log.Debug("Obtendo Graph API Client, Tenant ID: " + account.TenantID + ", Client ID: " + account.ClientID);
            ClientSecretCredential clientSecretCredential = new ClientSecretCredential(account.TenantID, account.ClientID, account.ClientSecret);
            this._graphClient = new GraphServiceClient(clientSecretCredential);
        }

        /// <summary>
        /// Builds the Gmail message. The sender uses the account's display name and address, and
        /// recipients are split on ';'. ReplaceDynamicDataGmail runs while the body is still the
        /// plain-text part. After that the body is set to the builder's output: an HTML part from
        /// emailOptions.Body plus every stored document of the request as an attachment.
        /// </summary>
        MimeMessage CreateMessageGmail(EmailAccountVO emailAccount, TPEmailOptions emailOptions, ColdRequestVO request)
        {
            var message = new MimeMessage();
            var builder = new BodyBuilder();
            message.From.Add(new MailboxAddress(emailAccount.DisplayName, emailAccount.Email));
            AddRecipientsGmail(message, emailOptions.DestinationAddress);
            message.Subject = emailOptions.Subject;
            message.Body = new TextPart("plain")
            {
                Text = emailOptions.Body
            };
            // The same options text is used as the HTML body, with no check for html tags, unlike
            // the SMTP and Graph paths.
            builder.HtmlBody = emailOptions.Body;
            List<string> docsContent = new List<string>();
            foreach (RequestInstance instance in this._coldService.LoadRequestInstanceStatus(request.RequestId))
            {
                foreach (var instanceItem in this._coldService.FindDocumentsByRequestInstanceId(instance.RequestInstanceId))
                {
                    docsContent.Add(Encoding.UTF8.GetString(instanceItem.DocumentData));
                    builder.Attachments.Add(instanceItem.FileName, instanceItem.DocumentData);
                }
            }
            JalvaTec.eForms.Services.Business.B2BService.B2BHelper.ReplaceDynamicDataGmail(message, docsContent.ToArray());
            // This assignment replaces the plain-text body set above, so the message that is sent
            // carries only the builder's HTML part and attachments.
            message.Body = builder.ToMessageBody();

            return message;
        }
        /// <summary>
        /// Adds one To address per ';'-separated part, each with an empty display name and the part
        /// used exactly as written.
        /// </summary>
        void AddRecipientsGmail(MimeMessage message, String emails)
        {
            var toRecipients = new List<MailboxAddress>();
            string[] toEmails = emails.Split(';');
            foreach (string toEmail in toEmails)
            {
                toRecipients.Add(new MailboxAddress("",toEmail));
            }
            message.To.AddRange(toRecipients);
        }

    }
}
