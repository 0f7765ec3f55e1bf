/*
 * Moves pending cold-update report rows into their cold tables through a singleton that runs three
 * cooperating loops. A background thread polls rows not yet processed and tries each once. Rows it
 * could not place go to a retry pass, and rows that threw go to an error-recovery pass. Each of
 * the two passes runs one at a time, guarded by a one-slot semaphore plus a flag. Outcomes are
 * written back as report statuses through the injected service, and each loop selects its rows by
 * status, so the status is how a row moves between loops. A daily timer asks the service to purge
 * old records, and connection details are cached per cold id for the life of the process.
 */
using log4net;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.ColdUpdateManager;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
namespace JalvaTec.eForms.Services.Business.ColdUpdateReport
{
    /// <summary>
    /// Gerencia o processamento de atualizações de informações no banco Cold.
    /// </summary>
    public class ColdUpdateManagerReport
    {
        private readonly ILog log = LogFactory.Instance.GetLogger(LogFactory.EntryColdUpdateReport);
        /// <summary>
        /// Created lazily by Instance under _lockObject, so every caller shares one manager and one
        /// set of loops.
        /// </summary>
        private static ColdUpdateManagerReport _instance;
        private static object _lockObject = new object();
        private IColdUpdateReportManagerService _coldUpdateManagerService;
        /// <summary>
        /// The timer is kept in a field so it is not collected; it first fires one interval after
        /// construction, then every day.
        /// </summary>
        private readonly TimeSpan _cleaningInterval = TimeSpan.FromDays(1);
        private readonly Timer _cleaningTimer;
        /// <summary>
        /// These three lists are replaced wholesale by each status query; the synced-cold list is
        /// also shrunk as its rows succeed.
        /// </summary>
        private IEnumerable<ColdUpdateManagerReportVO> _allColdUpdateReport { get; set; }
        private IEnumerable<ColdUpdateManagerReportVO> _allColdUpdateReportFailed { get; set; }
        private IEnumerable<ColdUpdateManagerReportVO> _allColdUpdateReportSyncedCold { get; set; }
        private Thread _consultThread;
        private bool _isAlive;
        private TimeSpan _interval;
        /// <summary>
        /// Number of rounds the retry pass makes, each preceded by a wait of _interval.
        /// </summary>
        private int _maxRetriesNotSyncedCold = 3;
        /// <summary>
        /// Passed unchanged to the service's clean-up call; read once from configuration in the
        /// constructor.
        /// </summary>
        private int _coldTimeoutNotInserted;
        /// <summary>
        /// The semaphores are static and allow one holder each, so at most one retry pass and one
        /// recovery pass run at a time.
        /// </summary>
        private static SemaphoreSlim semaphoreSyncedCold = new SemaphoreSlim(1, 1);
        private static SemaphoreSlim semaphoreFailed = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The flags are read outside the semaphores too, for example in Initialize before starting
        /// recovery.
        /// </summary>
        private static bool _isProcessingFailed = false;
        private static bool _isProcessingSyncedCold = false;
        /// <summary>
        /// Keyed by cold id cast to int; a null value records a cold id the service had no details
        /// for, so it is not queried again.
        /// </summary>
        private readonly Dictionary<int, (string ConnectionString, string TableName, string IdFieldName, bool HasColdUpdateFields)?> _connectionInfoCache = new Dictionary<int, (string ConnectionString, string TableName, string IdFieldName, bool HasColdUpdateFields)?>();
        public static ColdUpdateManagerReport Instance
        {
            get
            {
                // The lock keeps two first callers from building two instances.
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new ColdUpdateManagerReport());
                }
            }
        }
        private ColdUpdateManagerReport()
        {
            // The callback runs on a thread-pool thread and catches its own exceptions, so a
            // failed clean-up does not stop later ticks.
            _cleaningTimer = new Timer(CleanProcessedRecords, null, _cleaningInterval, _cleaningInterval);
            _coldUpdateManagerService = (IColdUpdateReportManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MonitorColdUpdateReportService);            
            _allColdUpdateReport = new List<ColdUpdateManagerReportVO>();
            _allColdUpdateReportFailed = new List<ColdUpdateManagerReportVO>();
            _allColdUpdateReportSyncedCold = new List<ColdUpdateManagerReportVO>();
            _maxRetriesNotSyncedCold = 3;
            // With 3 rounds of 3 minutes, a row's last retry comes about 9 minutes after the retry
            // pass fetched it.
            _interval = TimeSpan.FromMinutes(3);
            UpdateConfigurationVariables();
        }
        public void Start()
        {
            // A second Start while running does nothing, so no duplicate poller thread is created.
            if (_isAlive) return;
            log.Debug($"Iniciando o Gerenciador de atualização de informações no Cold");
            // Set before the thread and tasks start, because Initialize and both starter methods
            // exit at once when it is false.
            _isAlive = true;
            _consultThread = new Thread(Initialize);
            // As a background thread it does not keep the process alive on exit.
            _consultThread.IsBackground = true;
            _consultThread.Name = "GIC";
            _consultThread.Priority = ThreadPriority.Normal;
            _consultThread.Start();
            // Both passes are started once at start-up to pick up rows left in Error or
            // NotSyncedCold earlier; each ends on its own when its status has no rows.
            Task.Run(() => StartFailedProcessesTaskAsync());
            Task.Run(() => StartSyncedColdProcessesTaskAsync());
        }
        public void Stop()
        {
            if (_isAlive == false) return;
            // Only the poller thread is aborted; a retry or recovery pass already running
            // continues until its own loop ends.
            _consultThread.Abort();
            _isAlive = false;
            log.Debug($"Thread de gerenciador de atualização de informações no Cold finalizada.");
        }
        private void UpdateConfigurationVariables()
        {
            // A missing or non-numeric setting falls back to 168.
            _coldTimeoutNotInserted = int.TryParse(ConfigurationManager.AppSettings["ColdTimeoutNotInserted"], out var coldTimeoutNotInsertedResult) ? coldTimeoutNotInsertedResult : 168;
        }
        private async void Initialize()
        {
            try
            {
                // The loop also ends when the entry manager is no longer alive, or when an
                // exception in the body clears _isAlive below.
                while (EntryManager.EntryManager.InstanceIsAlive && _isAlive)
                {
                    // Each row's status is changed below, so the next poll does not return it
                    // again as NotProcessed.
                    _allColdUpdateReport = _coldUpdateManagerService.GetColdToUpdate(ColdUpdateReportStatusEnum.NotProcessed);

                    if (_allColdUpdateReport != null && _allColdUpdateReport.Any())
                    {
                        log.Debug($"Total de registros encontrados com status {ColdUpdateReportStatusEnum.NotProcessed.GetDescription()}: {_allColdUpdateReport.Count()}");
                        bool existSyncedCold = false;
                        bool existFailed = false;

                        foreach (var row in _allColdUpdateReport)
                        {                            
                            // Served from the cache after the first lookup for a cold id.
                            var coldConnectionInfo = GetColdConnectionInfo(row);
                            // A cold id with no connection details has already been set to Error
                            // here and is skipped.
                            if(NotfoundColdId(row, coldConnectionInfo))
                            {
                                continue;
                            }
                            try
                            {                                
                                // Tables without the update columns are closed as
                                // NotSyncedColdFinish without trying an update.
                                if(coldConnectionInfo.Value.HasColdUpdateFields)
                                {
                                    // A false result sends the row to NotSyncedCold for the timed
                                    // retry pass; true marks it Processed.
                                    var coldUpdateResult = _coldUpdateManagerService.UpdateColdInfoInTable(coldConnectionInfo, row);

                                    if (coldUpdateResult)
                                    {
                                        log.Debug($"ID {row.Id} - Chave {row.DocumentKey} foi atualizada na tabela do cold {coldConnectionInfo.Value.ConnectionString}");
                                        _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.Processed);

                                    }
                                    else
                                    {
                                        log.Debug($"ID {row.Id} - Chave {row.DocumentKey} não se encontra em Cold e entrá na efetuará {_maxRetriesNotSyncedCold} tentativas a cada {_interval.Minutes} minutos");
                                        _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.NotSyncedCold);
                                        existSyncedCold = true;
                                    }
                                }
                                else
                                {
                                    _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.NotSyncedColdFinish);
                                }                                                         
                            }
                            catch (Exception ex)
                            {
                                // With failure false the row is set straight to Error, which is
                                // the status the recovery pass fetches.
                                UpdateColdUpdateReportStatusSuccessExpetion(row, ex, false);
                                existFailed = true;
                            }
                        }

                        // The returned task is not awaited, so polling continues while the retry
                        // pass sleeps between rounds.
                        if (existSyncedCold)
                            StartSyncedColdProcessesTaskAsync();

                        // The flag check skips the semaphore wait when a recovery pass is already
                        // marked as running.
                        if (existFailed && !_isProcessingFailed)
                            StartFailedProcessesTaskAsync();

                        // A short pause when rows were found, so a backlog drains quickly; an
                        // empty poll waits 5 seconds instead.
                        await Task.Delay(10);
                    }
                    else
                    {
                        await Task.Delay(5000);
                    }
                }                
            }
            catch(Exception ex)
            {
             // Any exception escaping the loop stops polling for good by clearing _isAlive; Start
             // must be called again to resume.
             log.Error("Erro no método " + MethodBase.GetCurrentMethod().Name + ": " + HelperXml.FormatExceptionMsg(ex));
             _isAlive = false;
            }
        }
        private async Task StartFailedProcessesTaskAsync()
        {
            if (_isAlive)
            {
                // The semaphore is held for the whole recovery pass, because Task.Run unwraps the
                // inner task; a second caller waits and then checks the flag.
                await semaphoreFailed.WaitAsync();
                try
                {
                    // The flag is set here but cleared only inside ProcessFailedProcesses, when no
                    // Error rows remain or when it throws.
                    if (!_isProcessingFailed)
                    {
                        _isProcessingFailed = true;
                        await Task.Run(() => ProcessFailedProcesses());
                    }
                }
                finally
                {
                    semaphoreFailed.Release();
                }
            }
        }
        private async Task StartSyncedColdProcessesTaskAsync()
        {
            if (_isAlive)
            {
                await semaphoreSyncedCold.WaitAsync();
                try
                {
                    // Clearing the flag in finally before Release means a caller queued on the
                    // semaphore finds it false and runs its own pass afterwards.
                    if (!_isProcessingSyncedCold)
                    {
                        _isProcessingSyncedCold = true;
                        await ProcessNotSyncedCold();
                    }
                }
                finally
                {                    
                    _isProcessingSyncedCold = false;
                    semaphoreSyncedCold.Release();
                }
            }
        }
        private void CleanProcessedRecords(object state)
        {
            log.Debug("Iniciando limpeza de registros processados do gerenciador de atualização de informações no Cold");
            try
            {
                // Clean-up rules are left to the service; this class only supplies the configured
                // value.
                _coldUpdateManagerService.CleanColdUpdateRecords(_coldTimeoutNotInserted);               
                log.Debug("Finalizando limpeza de registros processados do gerenciador de atualização de informações no Cold");
            }
            catch (Exception e)
            {
                log.Error("Erro na limpeza de registros do gerenciador de atualização de informações no Cold: " + HelperXml.FormatExceptionMsg(e));
            }
        }
        private async Task ProcessNotSyncedCold()
        {
                try
                {
                    log.Debug("Iniciando o gerenciador de sincronização no cold referente à atualização de informações no Cold");

                    // The loop limit comes from _maxRetriesNotSyncedCold, while the final-attempt
                    // test below compares against this local maxRetries; both are 3.
                    int attempts = 0;
                    int maxRetries = 3;                                  
                
                    // Rows are fetched once per pass; rows moved to NotSyncedCold after this point
                    // wait for a later pass.
                    _allColdUpdateReportSyncedCold = _coldUpdateManagerService.GetColdToUpdate(ColdUpdateReportStatusEnum.NotSyncedCold);
                    List<ColdUpdateManagerReportVO> allReports = new List<ColdUpdateManagerReportVO>();
                    if (_allColdUpdateReportSyncedCold != null && _allColdUpdateReportSyncedCold.Any())
                    {
                        // Example: rows A, B and C. In round 1, A succeeds and the list becomes B
                        // and C; if only B succeeds in round 2, C is tried again in round 3 and
                        // then closed as NotSyncedColdFinish.
                        while (attempts < _maxRetriesNotSyncedCold)
                        {
                            if (_allColdUpdateReportSyncedCold != null && _allColdUpdateReportSyncedCold.Any())
                            {
                                log.Debug($"Total de registros encontrados com status {ColdUpdateReportStatusEnum.NotSyncedCold.GetDescription()}: {_allColdUpdateReportSyncedCold.Count()}");
                                // The wait comes before each try, so even the first retry happens
                                // only after one interval.
                                await Task.Delay(_interval);
                                // Incremented before the rows are tried, so the first round is
                                // attempt 1 and the last is attempt 3.
                                attempts++;
                                foreach (var row in _allColdUpdateReportSyncedCold)
                                {                                                                    
                                    var coldConnectionInfo = GetColdConnectionInfo(row);
                                    if (NotfoundColdId(row, coldConnectionInfo))
                                    {
                                        continue;
                                    }

                                    try
                                    {                                        
                                        if (coldConnectionInfo.Value.HasColdUpdateFields)
                                        {
                                            var coldUpdateResult = _coldUpdateManagerService.UpdateColdInfoInTable(coldConnectionInfo, row);

                                            if (coldUpdateResult)
                                            {
                                                UpdateColdUpdateReportStatusSuccess(row, coldConnectionInfo);
                                                // A filtered copy is assigned, and the foreach keeps
                                                // its enumerator over the earlier list, so removing
                                                // a row does not disturb the current round.
                                                allReports = UpdateaAllReports(row);
                                                // Only successes are removed; rows set to Error,
                                                // NotSyncedColdFinish or closed for missing columns
                                                // stay in the list and are visited again in later
                                                // rounds.
                                                _allColdUpdateReportSyncedCold = allReports;
                                            }
                                            else
                                            {
                                                // On the last round a row still not found is closed
                                                // as NotSyncedColdFinish; earlier rounds only log
                                                // and leave its status as NotSyncedCold.
                                                if (attempts == maxRetries)
                                                {
                                                    _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.NotSyncedColdFinish);
                                                    log.Debug($"ID {row.Id} - Chave {row.DocumentKey} ainda não se encontra em cold e será marcado como {ColdUpdateReportStatusEnum.Error.GetDescription()}");
                                                }
                                                else
                                                {
                                                    log.Debug($"ID {row.Id} - Chave {row.DocumentKey} não se encontra em cold, será efetuado {attempts + 1}º tentativa após {_interval.Minutes} minutos");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.NotSyncedColdFinish);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        UpdateColdUpdateReportStatusSuccessExpetion(row, ex, false);
                                    }
                                }
                            }
                            else
                            {
                                // The list is empty because every row succeeded, so the pass ends
                                // early; the caller's finally also clears this flag.
                                _isProcessingSyncedCold = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        log.Debug("Não existe registros não sincronizados no cold e será finalizando tarefa de recuperação.");
                        _isProcessingSyncedCold = false;
                    }
                }                
                catch (Exception ex)
                {
                log.Error("Erro no método " + MethodBase.GetCurrentMethod().Name + ": " + HelperXml.FormatExceptionMsg(ex));
            }
        }
        private List<ColdUpdateManagerReportVO> UpdateaAllReports(ColdUpdateManagerReportVO row)
        {
            // Works on a copy so the list being enumerated by the caller is never changed; a null
            // source yields an empty list.
            var allReports = _allColdUpdateReportSyncedCold?.ToList() ?? new List<ColdUpdateManagerReportVO>();
            // If ids repeat, only the first match is removed.
            var itemToRemove = allReports.FirstOrDefault(item => item.Id == row.Id);
            if (itemToRemove != null)
            {
                allReports.Remove(itemToRemove);
            }
            return allReports;
        }
        private async Task ProcessFailedProcesses()
        {
            try
            {
                log.Debug("Iniciando o Gerenciador de recuperação de falhas referente à atualização de informações no Cold");
                // The pass repeats hourly until a query for Error returns nothing.
                while (true)
                {
                    // This includes rows that NotfoundColdId sets back to Error, so a cold id
                    // without connection details keeps such rows in every hourly query.
                    _allColdUpdateReportFailed = _coldUpdateManagerService.GetColdToUpdate(ColdUpdateReportStatusEnum.Error);

                    if (_allColdUpdateReportFailed != null && _allColdUpdateReportFailed.Any())
                    {
                        log.Debug($"Total de registros encontrados com status {ColdUpdateReportStatusEnum.Error.GetDescription()}: {_allColdUpdateReportFailed.Count()}");
                        foreach (var report in _allColdUpdateReportFailed)
                        {                            
                            var coldConnectionInfo = GetColdConnectionInfo(report);
                            if (NotfoundColdId(report, coldConnectionInfo))
                            {
                                continue;
                            }
                            try
                            {
                                if (coldConnectionInfo.Value.HasColdUpdateFields)
                                {
                                    var coldUpdateResult = _coldUpdateManagerService.UpdateColdInfoInTable(coldConnectionInfo, report);

                                    if (coldUpdateResult)
                                    {
                                        log.Debug($"ID {report.Id} - Chave {report.DocumentKey} foi atualizada na tabela do cold {coldConnectionInfo.Value.ConnectionString}");
                                        _coldUpdateManagerService.UpdateColdUpdateReportStatus(report.Id, ColdUpdateReportStatusEnum.Processed);
                                    }
                                    else
                                    {
                                        // A row still not placed keeps Error and is retried next
                                        // hour, until 48 hours from its StartDate pass; then it is
                                        // closed as NotSyncedColdFinish.
                                        FinalizeFailedProcess(report, true);
                                    }
                                }
                                else
                                {
                                    _coldUpdateManagerService.UpdateColdUpdateReportStatus(report.Id, ColdUpdateReportStatusEnum.NotSyncedColdFinish);
                                }
                            }
                            catch (Exception ex)
                            {
                                // With failure true the row is not reset at once;
                                // FinalizeFailedProcess sets Error only after the 48-hour limit.
                                UpdateColdUpdateReportStatusSuccessExpetion(report, ex, true);
                            }
                        }

                        // The semaphore and the flag stay held during this hour-long wait, so new
                        // recovery requests are not started in the meantime.
                        await Task.Delay(TimeSpan.FromHours(1));
                    }
                    else
                    {
                        log.Debug("Não existe registros com falha será finalizando tarefa de recuperação de falhas para atualização em Cold");
                        // Clearing the flag lets Initialize start a new recovery pass the next
                        // time a row throws.
                        _isProcessingFailed = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Erro no método " + MethodBase.GetCurrentMethod().Name + ": " + HelperXml.FormatExceptionMsg(ex));
                _isProcessingFailed = false;
            }
        }
        /// <summary>
        /// Sets the row to Error as a side effect when no details exist, so callers only need to
        /// skip it on true.
        /// </summary>
        private bool NotfoundColdId(ColdUpdateManagerReportVO row, (string ConnectionString, string TableName, string IdFieldName, bool HasColdUpdateFields)? coldConnectionInfo)
        {
            if (coldConnectionInfo == null)
            {
                _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.Error);                
                return true;
            }

            return false;
        }
        private void UpdateColdUpdateReportStatusSuccessExpetion(ColdUpdateManagerReportVO row, Exception ex, bool failure)
        {
            log.Debug($"Erro na atualização das informações no ColdId {row.ColdId} para ID {row.Id} - Chave {row.DocumentKey}: {HelperXml.FormatExceptionMsg(ex)}");
            // False comes from the first-try and retry loops, which send the row to Error for
            // recovery; true comes from recovery, which applies the age limit instead.
            if (!failure)
            {
                _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.Error);
            }
            else
            {
                FinalizeFailedProcess(row);
            }
        }
        /// <summary>
        /// Finaliza o processo para o registro.
        /// </summary>
        /// <param name="row">Registro.</param>
        private void FinalizeFailedProcess(ColdUpdateManagerReportVO row, bool notSyncedCol=false)
        {
            // Rows older than this many hours, counted from StartDate, are given a final status.
            int _hoursToMarkAsError = 48;
            ColdUpdateReportStatusEnum coldUpdateReportStatusEnum = notSyncedCol ? ColdUpdateReportStatusEnum.NotSyncedColdFinish : ColdUpdateReportStatusEnum.Error;
            double hoursToMarkAsError = _hoursToMarkAsError;
            // StartDate is nullable; if it is null the difference is null, the comparison below is
            // false, and the status is left as it is.
            TimeSpan? timeElapsed = DateTime.Now - row.StartDate;
            TimeSpan hoursToMark = TimeSpan.FromHours(hoursToMarkAsError);
            // Example: StartDate 50 hours ago gives 50h >= 48h, so the status is written; at 47
            // hours nothing changes and the row stays in the recovery loop.
            if (timeElapsed >= hoursToMark)
            {                
                _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, coldUpdateReportStatusEnum);
                log.Debug($"ID {row.Id} - Chave {row.DocumentKey} marcado como {coldUpdateReportStatusEnum.GetDescription()} após {hoursToMarkAsError} horas sem sucesso.");
            }
        }
        private void UpdateColdUpdateReportStatusSuccess(ColdUpdateManagerReportVO row, (string ConnectionString, string TableName, string IdFieldName, bool HasColdUpdateFields)? coldConnectionInfo)
        {
            log.Debug($"ID {row.Id} - Chave {row.DocumentKey} foi atualizada na tabela do cold {coldConnectionInfo.Value.ConnectionString}");            
            _coldUpdateManagerService.UpdateColdUpdateReportStatus(row.Id, ColdUpdateReportStatusEnum.Processed);
        }
        private (string ConnectionString, string TableName, string IdFieldName, bool HasColdUpdateFields)? GetColdConnectionInfo(ColdUpdateManagerReportVO row)
        {
            // The lock covers only the lookup and the store, not the service calls, so two threads
            // can both query the same cold id and the later write wins.
            lock (_connectionInfoCache)
            {
                // A cached null also returns here, so a cold id once found missing stays missing
                // until the process restarts.
                if (_connectionInfoCache.TryGetValue((int)row.ColdId, out var cached))
                {
                    return cached;
                }
            }

            // The service is called only on a cache miss.
            var coldInfo = _coldUpdateManagerService.GetColdConnectionInfo(row.ColdId);
            if (coldInfo != null)
            {
                // The column check runs only when the entry is first built. A table that gains the
                // update columns later keeps the cached false.
                // The elements go over by position: the service's tuple holds the table name, its connection and provider kind.
                var result = (coldInfo.Value.Item1, coldInfo.Value.Item2, coldInfo.Value.Item3, _coldUpdateManagerService.ExistsColumnsColdUpdateRecords(coldInfo));
                // The tuple is boxed into the nullable form when stored, and the same value is
                // returned to the caller.
                lock (_connectionInfoCache) _connectionInfoCache[(int)row.ColdId] = result;
                return result;
            }
            else
            {
                // Caching null means rows for this cold id go to Error without another lookup.
                lock (_connectionInfoCache) _connectionInfoCache[(int)row.ColdId] = null;
                return null;
            }
        }
    }
}
