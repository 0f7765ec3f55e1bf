/*
 * Runs the input side of an entry executor. Start launches background polling threads that
 * repeatedly gather the executor's entry jobs into input sources and pass each source to
 * processing routines. A directory thread and an email thread start only outside the central
 * environment, while the database thread always starts. Each loop waits while DataBaseFailManager
 * reports the database offline, reloads its own source list whenever EntryCacheManager's cache
 * time moves past the loop's private timestamp, and prunes its own list of recently processed
 * documents before working. Loops run until the executor reports it is no longer alive, and errors
 * are logged and followed by a pause instead of ending the thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.InputConnection;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public partial class EntryInputManager
    {
        #region Definitions
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);

        private IEntryDocumentsService _docEntryService;
        private IProcessService _processService;
        private IOutputConnectionService _outputConService;
        private ILogDocumentService _logDocumentService;
        private ITorrelioJobService _jobService;
        private IEmailService _emailService;
        private IEventService _eventService;
        private IColdUpdateReportManagerService _coldUpdateManagerService;

        private string _protocoloEnvio;

        private readonly int maxDocsNumber = 100;
        private DocSearchManager docManager;
        private EntryExecutorJob _entryExecutorJob;

        private Thread _directoryInputThread;
        private Thread _emailInputThread;
        private Thread _databaseInputThread;

        /// <summary>
        /// Each loop keeps the last EntryCacheManager cache time it loaded from. Starting at
        /// DateTime.MinValue makes the first pass of every loop load its sources.
        /// </summary>
        private DateTime _emaillastCacheUpdate = DateTime.MinValue;
        private DateTime _fileLastCacheUpdate = DateTime.MinValue;
        private DateTime _databaseLastCacheUpdate = DateTime.MinValue;

        /// <summary>
        /// A value is either one TorrelioEntryJobVO for a dedicated account, or a
        /// List&lt;TorrelioEntryJobVO&gt; for a shared account. EmailProcessor branches on this
        /// type.
        /// </summary>
        private Dictionary<int, object> _emailDictionary = new Dictionary<int, object>();

        /// <summary>
        /// Input connections for the directory loop, unique by inputFilePath and rebuilt by
        /// LoadFileInputConnections.
        /// </summary>
        private List<InputConnectionVO> _fileInputConnections = new List<InputConnectionVO>();
         private List<InputConnectionVO> _databaseInputConnections = new List<InputConnectionVO>();
        /// <summary>
        /// UTC time each email account was last consulted, read and written under
        /// _lockLastExecution. Entries are not removed when an account disappears, and a returning
        /// account gets a fresh time.
        /// </summary>
        private Dictionary<int, DateTime> _accountLastExecution = new Dictionary<int, DateTime>();
        /// <summary>
        /// Account details loaded through the email service.
        /// InitializeLastExecutionDictionaryAndLoadAccounts keeps the same keys here as in
        /// _emailDictionary, and EmailProcessor indexes this dictionary directly with those keys.
        /// </summary>
        private Dictionary<int, EmailAccountVO> _emailAccounts = new Dictionary<int, EmailAccountVO>();

        /// <summary>
        /// One organizer per distinct connection string and table name, compared ignoring case.
        /// Each organizer's connection carries the job keys of every job sharing that source.
        /// </summary>
        protected List<DbInputConnectionOrganizerVO> DBInputConnections = new List<DbInputConnectionOrganizerVO>();
        /// <summary>
        /// Database entry jobs grouped under their trimmed JobKeyEntry.
        /// </summary>
        protected IDictionary<string, List<TorrelioJobVO>> Jobs { get; set; } = new Dictionary<string, List<TorrelioJobVO>>();

        /// <summary>
        /// Maps a database input connection id to the job keys of all organizers with that id. The
        /// whole dictionary is replaced on every database pass.
        /// </summary>
        protected ConcurrentDictionary<long, IEnumerable<string>> _instanceJobKeys;

        private readonly object _fileLock = new object();
        private readonly int _cacheTimeoutInMs = 3000;
        private readonly int _liveTimeOnCacheInMs = 60000;

        #endregion

        #region Constructor
        /// <summary>
        /// Resolves each service from ServiceFactory, except the cold-update report service, which
        /// comes from ConnectorServiceFactory. The executor job's Executor, MainThread and
        /// ExecutorIsAlive drive the threads and loops below.
        /// </summary>
        public EntryInputManager(EntryExecutorJob entryExecutorJob)
        {
            _docEntryService = (IEntryDocumentsService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryDocument);
            _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            _outputConService = (IOutputConnectionService)ServiceFactory.Instance.Factory.GetService(ServiceConst.OutputConnection);
            _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
            _jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            _emailService = (IEmailService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Email);
            _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
            _coldUpdateManagerService = (IColdUpdateReportManagerService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.MonitorColdUpdateReportService);

            _entryExecutorJob = entryExecutorJob;
        }
        #endregion

        #region Public Methods.
        public void Start()
        {
            // DocSearch is used only when enabled. If DocSearchManager.Instance throws, the
            // failure is logged at debug level to the filter log and Start carries on with
            // docManager unchanged.
            if (GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
            {
                try
                {
                    docManager = DocSearchManager.Instance;
                }
                catch (Exception ex)
                {
                    JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.FilterLog).
                        DebugFormat(MessageFactory.Geral.GetMessage(JalvaTec.eFormsMessages.Messages.FailedToInitializeDocSearch.GetHashCode()) + " Mensagem: {0}", ex.Message);
                }
            }
            else
            {
                docManager = null;
            }

            try
            {
                _log.Debug("Iniciando a leitura dos jobs de entrada...");

                #region File Consume
                // Outside the central environment both the directory and email threads start. In
                // the central environment only the database thread runs.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _directoryInputThread = new Thread(DirectoryProcessor);
                    // Background threads do not keep the process alive. They take the executor
                    // main thread's priority, and their names carry the executor id.
                    _directoryInputThread.IsBackground = true;
                    _directoryInputThread.Priority = _entryExecutorJob.MainThread.Priority;
                    _directoryInputThread.Name = "TL_ED" + _entryExecutorJob.Executor.id.ToString();
                    _directoryInputThread.Start();

                    _emailInputThread = new Thread(EmailProcessor);
                    _emailInputThread.IsBackground = true;
                    _emailInputThread.Priority = _entryExecutorJob.MainThread.Priority;
                    _emailInputThread.Name = "TL_EM" + _entryExecutorJob.Executor.id.ToString();
                    _emailInputThread.Start();
                }
                #endregion

                #region Database Consume
                _databaseInputThread = new Thread(DatabaseProcessor);
                _databaseInputThread.IsBackground = true;
                _databaseInputThread.Priority = _entryExecutorJob.MainThread.Priority;
                _databaseInputThread.Name = "TL_DB" + _entryExecutorJob.Executor.id.ToString();
                _databaseInputThread.Start();
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown, so a thread-start failure reaches the
                // caller, while threads already started keep running.
                _log.Error(HelperXml.FormatExceptionMsg(ex));
                throw;
            }
        }
        #endregion

        #region File Input Implementation

        /// <summary>
        /// Rebuilds the directory source list from the executor's entry jobs, skipping jobs without
        /// an input connection and keeping the first connection seen for each inputFilePath. In the
        /// central environment only FileInputConnectionVO instances qualify. Elsewhere a connection
        /// of any type is kept, deduplicated by the same path. Example: two jobs pointing at one
        /// path give one entry.
        /// </summary>
        private void LoadFileInputConnections()
        {
            _fileInputConnections.Clear();

            var entryJobs = _entryExecutorJob.Executor.TorrelioJobs.OfType<TorrelioEntryJobVO>();
            
            foreach (var job in entryJobs)
            {
                if (job.InputConnection == null) continue;
                
                var notContains = !_fileInputConnections.Exists(x => x.inputFilePath == job.InputConnection.inputFilePath);
                var isFileInput = job.InputConnection is FileInputConnectionVO;

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    if (isFileInput && notContains)
                        _fileInputConnections.Add(job.InputConnection);
                }
                else if (notContains)
                {
                    _fileInputConnections.Add(job.InputConnection);
                }
            }
        }

        private void LoadDatabaseInputConnections()
        {
           
            // Both DBInputConnections and Jobs are cleared first, so jobs removed from the
            // executor disappear after a cache refresh.
            DBInputConnections.Clear();
            
            Jobs.Clear();
            var entryJobs = _entryExecutorJob.Executor.TorrelioJobs.OfType<TorrelioEntryJobVO>();

            foreach (var job in entryJobs)
            {
                if (job.InputConnection is DataBaseInputConnectionVO)
                {
                    if (NeedAddDataBaseInput((DataBaseInputConnectionVO)job.InputConnection, job.JobKeyEntry))
                    {
                        DBInputConnections.Add(new DbInputConnectionOrganizerVO()
                        {
                            dbInputConnection = (DataBaseInputConnectionVO)job.InputConnection
                        });
                    }

                    // Jobs is keyed by the trimmed key, whereas NeedAddDataBaseInput records the
                    // key as given.
                    var jobKeyEntry = job.JobKeyEntry.Trim();
                    if (!Jobs.ContainsKey(jobKeyEntry))
                        Jobs[jobKeyEntry] = new List<TorrelioJobVO>();

                    Jobs[jobKeyEntry].Add(job);
                }
            }
        }

        /// <summary>
        /// Looks for an existing organizer with the same connection string and table name, ignoring
        /// case. If one is found, jobKeyEntry is appended to that organizer's connection and the
        /// method returns false. If none is found, the key goes into the passed connection's
        /// JobKeys and the method returns true. Example: jobs A and B on one connection and table
        /// give one organizer whose JobKeys are A, B.
        /// </summary>
        protected bool NeedAddDataBaseInput(DataBaseInputConnectionVO objDbInput, string jobKeyEntry)
        {
            var addInput = true;
            foreach (var item in DBInputConnections)
            {
                if (objDbInput.ConnectionString.ToLower() == item.dbInputConnection.ConnectionString.ToLower() && (objDbInput.TableName.ToLower() == item.dbInputConnection.TableName.ToLower()))
                {
                    addInput = false;
                    item.dbInputConnection.JobKeys.Add(jobKeyEntry);
                    break;
                }
            }
            if(addInput) objDbInput.JobKeys.Add(jobKeyEntry);
            return addInput;
        }

        /// <summary>
        /// Rebuilds _emailDictionary. A job with a dedicated account id is stored alone under that
        /// id, and jobs with only a shared account id are collected into a list under the shared
        /// id. A dedicated id takes precedence when both are set. Jobs with neither, including
        /// kinds GetEmailAccountsIds does not handle, are skipped.
        /// </summary>
        private void LoadEmailInputConnections()
        {
            _emailDictionary.Clear();

            var jobs = _entryExecutorJob.Executor.TorrelioJobs.OfType<TorrelioEntryJobVO>();

            foreach(var job in jobs)
            {
                var jobKind = (TorrelioJobType)job.kind;

                int emailAccount = 0;
                int sharedEmailAccountId = 0;

                GetEmailAccountsIds(job, jobKind, ref emailAccount, ref sharedEmailAccountId);

                if (emailAccount > 0)
                {
                    // Dictionary.Add throws ArgumentException if the id is already present, for
                    // example when two jobs name the same dedicated account. The email loop then
                    // logs the error and attempts the load again on a later pass, because its
                    // cache timestamp was not advanced.
                    _emailDictionary.Add(emailAccount, job);
                }
                else if (sharedEmailAccountId > 0)
                {
                    List<TorrelioEntryJobVO> sharedDictionary = null;

                    object obj;
                    // TryGetValue leaves obj null when the shared id is new, so a fresh list is
                    // created and registered below.
                    _emailDictionary.TryGetValue(sharedEmailAccountId, out obj);

                    if (obj != null)
                        sharedDictionary = (List<TorrelioEntryJobVO>)obj;

                    if (sharedDictionary != null)
                    {
                        sharedDictionary.Add(job);
                    }
                    else
                    {
                        sharedDictionary = new List<TorrelioEntryJobVO>();
                        sharedDictionary.Add(job);
                        _emailDictionary.Add(sharedEmailAccountId, sharedDictionary);
                    }
                }
            }
        }

        /// <summary>
        /// Only the NFe, CTe and CTeOS entry kinds carry email settings, read from their XMLConfig.
        /// Any other kind leaves both ids at the caller's zero. Each cast relies on job.kind
        /// matching the job's concrete type.
        /// </summary>
        private static void GetEmailAccountsIds(TorrelioEntryJobVO job, TorrelioJobType jobKind, ref int emailAccount, ref int sharedEmailAccountId)
        {
            switch (jobKind)
            {
                case TorrelioJobType.EntryNFe:
                    emailAccount           = ((TorrelioEntryNFeJobVO)job).XMLConfig.EmailAccount;
                    sharedEmailAccountId   = ((TorrelioEntryNFeJobVO)job).XMLConfig.SharedEmailAccountId;
                    break;

                case TorrelioJobType.EntryCTe:
                    emailAccount = ((TorrelioEntryCTeJobVO)job).XMLConfig.EmailAccount;
                    sharedEmailAccountId = ((TorrelioEntryCTeJobVO)job).XMLConfig.SharedEmailAccountId;
                    break;

                case TorrelioJobType.EntryCTeOS:
                    emailAccount = ((TorrelioEntryCTeOSJobVO)job).XMLConfig.EmailAccount;
                    sharedEmailAccountId = ((TorrelioEntryCTeOSJobVO)job).XMLConfig.SharedEmailAccountId;
                    break;
                
            }
        }

        /// <summary>
        /// Directory polling loop. Its processed-documents list lives for the thread's lifetime and
        /// is pruned each pass. In the central environment ProcessFileSystem receives null instead
        /// of the list.
        /// </summary>
        private void DirectoryProcessor()
        {

            List<EntryDocumentValidateItem> processedDocuments = new List<EntryDocumentValidateItem>();

            while (_entryExecutorJob.ExecutorIsAlive)
            {
                try
                {
                    bool processed                 = false;
                    bool directoryProcessorRunning = false;

                    // While the database is offline the loop sleeps 10 s, and continue skips the
                    // trailing 15 s sleep.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    // Sources are reloaded only when the shared cache time is newer than the one
                    // this loop last loaded.
                    if (_fileLastCacheUpdate < EntryCacheManager.Instance.InstanceCacheTime)
                    {
                        LoadFileInputConnections();
                        _fileLastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
                    }

                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        ValidateProcessedDocuments(processedDocuments);
                        if (_fileInputConnections.Count > 0 && !directoryProcessorRunning)
                        {
                            processed = processed || this.ProcessFileSystem(_fileInputConnections, processedDocuments);
                            directoryProcessorRunning = true;
                        }
                    }
                    else
                    {
                        if (_fileInputConnections.Count > 0 && !directoryProcessorRunning)
                        {
                            processed = processed || this.ProcessFileSystem(_fileInputConnections, null);
                            directoryProcessorRunning = true;
                        }
                    }

                    // An idle pass sleeps 2 s plus the 15 s below, 17 s in all. A pass that
                    // processed something sleeps only 15 s. An exception adds 10 s, making 25 s.
                    if (!processed)
                        Thread.Sleep(2000);
                }
                catch (Exception ex)
                {
                    this._log.Error(HelperXml.FormatExceptionMsg(ex));
                    Thread.Sleep(10000);
                }
                Thread.Sleep(15000);
            }
        }
        #endregion

        #region Database Input Implementation

        /// <summary>
        /// Database polling loop. After the offline check and cache reload, it runs
        /// ProcessDatabaseFileSystem for each distinct database connection in parallel, and all
        /// those calls share one processed-documents list.
        /// </summary>
        private void DatabaseProcessor()
        {
            var processedDocuments = new List<EntryDocumentValidateItem>();

            while (_entryExecutorJob.ExecutorIsAlive)
            {
                try
                {
                    var directoryProcessorRunning = false;
                    var processed = false;

                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    if (_databaseLastCacheUpdate < EntryCacheManager.Instance.InstanceCacheTime)
                    {
                        LoadDatabaseInputConnections();
                        _databaseLastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
                    }

                    ValidateProcessedDocuments(processedDocuments);

                    if (DBInputConnections.Count > 0 && !processed)
                    {
                        // Groups connections by id, cast to int and then widened to long, and
                        // flattens their job keys. Example: two organizers with id 7 holding keys
                        // A and B give 7 mapped to A, B. SelectMany is deferred, so the JobKeys
                        // lists are read only when a value is enumerated.
                        var dictionary = DBInputConnections
                            .Select(x => x.dbInputConnection)
                            .GroupBy(z => (int)z.id)
                            .ToDictionary(x => Convert.ToInt64(x.Key), y => y.SelectMany(z => z.JobKeys));

                        _instanceJobKeys = new ConcurrentDictionary<long, IEnumerable<string>>(dictionary);
                        // DataBaseInputConnectionEqualityComparer decides which connections count
                        // as the same. Parallel.ForEach returns only after every connection has
                        // been processed.
                        var parallelDbConnections = DBInputConnections
                            .Select(x => x.dbInputConnection)
                            .Distinct(new DataBaseInputConnectionEqualityComparer());

                        Parallel.ForEach(parallelDbConnections, (connection) => 
                        {
                            var processedResult = ProcessDatabaseFileSystem(processedDocuments, connection);

                            // processed is written from worker threads, and any true result sets
                            // it.
                            if (processedResult)
                                processed = true;
                        });
                    }

                    if (!directoryProcessorRunning)
                        Thread.Sleep(2000);
                }
                catch (Exception ex)
                {
                    this._log.Error(HelperXml.FormatExceptionMsg(ex));
                    Thread.Sleep(10000);
                }
                Thread.Sleep(15000);
            }
        }

        #endregion

        #region Email Input Implementation

        /// <summary>
        /// Email polling loop. For each account in _emailDictionary whose consult interval has
        /// elapsed, it records the consult time after the processing step. Unlike the other loops
        /// it has no trailing 15 s sleep, and an idle pass sleeps only 200 ms, so the account
        /// intervals set the pace.
        /// </summary>
        private void EmailProcessor()
        {
            List<EntryDocumentValidateItem> processedDocuments = new List<EntryDocumentValidateItem>();

            while (_entryExecutorJob.ExecutorIsAlive)
            {
                try
                {
                    bool directoryProcessorRunning = false;
                    
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    //Carrega novas entradas de email, atualiza os ja carregados pelo horario de execução.
                    if (_emaillastCacheUpdate < EntryCacheManager.Instance.InstanceCacheTime)
                    {
                        LoadEmailInputConnections();
                        InitializeLastExecutionDictionaryAndLoadAccounts();
                        _emaillastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
                    }

                    ValidateProcessedDocuments(processedDocuments);

                    foreach (var emailAccount in _emailDictionary)
                    {
                        var emailAccountId = emailAccount.Key;
                        var emailAccountValue = emailAccount.Value;
                        var emailAccountVO = _emailAccounts[emailAccountId];
                        // The interval is in seconds, and zero or negative falls back to 2.
                        // Example: configured 0 gives 2, configured 30 gives 30.
                        int minimalConsultInterval = emailAccountVO.ConfigXml.IntervalBetweenEmailConsult <= 0 ? 2: emailAccountVO.ConfigXml.IntervalBetweenEmailConsult;

                        if (!CanConsultEmails(emailAccountId, minimalConsultInterval))
                            continue;
                        
                        // The stored value's type picks the ProcessEmail overload: a single job
                        // for a dedicated account, a list for a shared one.
                        if (emailAccountValue is TorrelioEntryJobVO)
                        {
                            directoryProcessorRunning = directoryProcessorRunning || ProcessEmail(emailAccountValue as TorrelioEntryJobVO, processedDocuments);
                        }
                        else if (emailAccountValue is List<TorrelioEntryJobVO>)
                        {
                            directoryProcessorRunning = directoryProcessorRunning || ProcessEmail(emailAccountValue as List<TorrelioEntryJobVO>, processedDocuments);
                        }
                        // The consult time is updated whether or not processing reported work.
                        UpdateEmailConsultTime(emailAccountId);
                    }

                    if (!directoryProcessorRunning)
                        Thread.Sleep(200);
                }
                catch (Exception ex)
                {
                    this._log.Error(HelperXml.FormatExceptionMsg(ex));
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Under _lockLastExecution, drops cached accounts no longer in _emailDictionary and loads
        /// each new account from the email service. Each new account's last execution is stamped
        /// with the current UTC time, so its first consult waits one full interval. Accounts
        /// already cached are not reloaded.
        /// </summary>
        private void InitializeLastExecutionDictionaryAndLoadAccounts()
        {
            lock (_lockLastExecution)
            {
                var accountKeys = _emailAccounts.Keys.ToList();
                accountKeys.ForEach(x => {
                    if (!_emailDictionary.Any(y => y.Key == x))
                        _emailAccounts.Remove(x);
                });

                foreach (var account in _emailDictionary)
                {
                    if (!_emailAccounts.ContainsKey(account.Key))
                    {
                        _accountLastExecution[account.Key] = DateTime.UtcNow;
                        _emailAccounts[account.Key] = _emailService.FindEmailAccountById(account.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the seconds since the account's last consult with the minimum. Example: last at
        /// 10:00:00, now 10:00:01.5, minimum 2 gives 1.5 &lt; 2, so the result is false.
        /// </summary>
        private bool CanConsultEmails(int emailAccountId, int minimalConsultInterval)
        {
            lock (_lockLastExecution)
            {
                var intervalBetweenExecutions = DateTime.UtcNow.Subtract(_accountLastExecution[emailAccountId]).TotalSeconds;

                return intervalBetweenExecutions >= minimalConsultInterval;
            }
        }

        private void UpdateEmailConsultTime(int emailAccountId)
        {
            // Shares _lockLastExecution with the reload and the interval check, so the timestamps
            // are not read while another thread is updating them.
            lock (_lockLastExecution)
            {
                _accountLastExecution[emailAccountId] = DateTime.UtcNow;
            }
        }

        #endregion

        #region Validate Processed Documents.
        /// <summary>
        /// Removes entries from the caller's list when the Minutes part of their age, measured in
        /// local time against InsertDate, is 1 or more. Example: an entry inserted 90 s ago has
        /// Minutes 1 and is removed. Candidates are selected outside _lockValidateDocuments, and
        /// only the removal is locked.
        /// </summary>
        private void ValidateProcessedDocuments(List<EntryDocumentValidateItem> processedDocuments)
        {
            if (processedDocuments.Any())
            {
                List<EntryDocumentValidateItem> removeItens = new List<EntryDocumentValidateItem>(processedDocuments.Where(x => DateTime.Now.Subtract(x.InsertDate).Minutes >= 1));

                lock (_lockValidateDocuments)
                {
                    foreach (EntryDocumentValidateItem item in removeItens)
                    {
                        processedDocuments.Remove(item);
                    }
                }

                removeItens = null;
            }
        }
        #endregion

    }
}
