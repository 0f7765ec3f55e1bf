/*
 * Keeps one cached copy per process of this service's entry instance, its executors and their
 * jobs, plus lookup maps for integrations and for advance-consult DFe settings. Initialize loads
 * executors and jobs, writes the instance to the shared cache under "EntryInstance_{Id}", loads
 * the DFe map and starts a background reader thread. Every ten seconds the reader compares update
 * stamps in the shared cache with its own load times. When the instance stamp is newer it swaps in
 * the cached instance, rebinds executor jobs and empties the integration maps; when the DFe stamp
 * is newer it reloads the DFe map. Integration getters fill their maps lazily under
 * _integrationLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using log4net;
using JalvaTec.Util.Log;
using System.Threading;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Cache.EntryDocuments
{
    public class EntryCacheManager
    {
        /// <summary>
        /// Static service handles, resolved once when the type is first used: the entry-instance
        /// service comes from ServiceFactory, the others from ConnectorServiceFactory.
        /// </summary>
        private static IEntryInstanceService _entryInstanceService = (IEntryInstanceService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryInstance);
        private static IEntryExecutorService _entryExecutorService = (IEntryExecutorService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryExecutor);
        private static ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
        private static IDFeConfigService _dfeConfigService = (IDFeConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeConfigService);
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        /// <summary>
        /// The entry job kinds an entry instance runs through its entry executors (TBNDDJOB.ENTRYEXECUTORID), whose
        /// changes go to this cache.
        /// </summary>
        public static readonly TorrelioJobType[] EntryCacheJobTypes =
        {
            TorrelioJobType.Entry, TorrelioJobType.EntryNFe, TorrelioJobType.EntryCTe, TorrelioJobType.EntryCTeOS,
            TorrelioJobType.EntryMDFe
        };

        /// <summary>
        /// Created lazily by Instance under _lockObject, so every caller shares one cache.
        /// </summary>
        private static EntryCacheManager _instance;

        /// <summary>
        /// Set only after the reader thread has started, so a second Initialize call does no
        /// loading and starts no second thread.
        /// </summary>
        private bool _initialized = false;

        /// <summary>
        /// Ids of database integrations flagged for a check. An id is added when its integration is
        /// first cached or when it is marked offline, removed by IntegrationChecked, and cleared on
        /// each instance reload.
        /// </summary>
        private List<long> DbIntegrationsToCheck = new List<long>();

        private readonly object _integrationLock = new object();

        public EntryInstanceVO EntryInstance { get; set; }

        public List<EntryExecutorJob> EntryExecutorJobList { get; set; }

        /// <summary>
        /// Local time of the last instance load. The reader reloads only when the shared "_UpdTime"
        /// stamp is later than this value.
        /// </summary>
        public DateTime InstanceCacheTime { get; set; }

        /// <summary>
        /// Per-id integration caches, emptied on every instance reload so later lookups resolve
        /// against the new instance.
        /// </summary>
        private IDictionary<long, DefaultIntegrationVO> DefaultIntegrations { get; set; } = new Dictionary<long, DefaultIntegrationVO>();

        private IDictionary<long, DatabaseIntegrationVO> DatabaseIntegrations { get; set; } = new Dictionary<long, DatabaseIntegrationVO>();

        /// <summary>
        /// Local time of the last DFe map load, compared with the shared "DFeConfig_UpdTime" stamp.
        /// </summary>
        private DateTime _dfeConfigCacheTime;
        private Dictionary<string, long> _advanceConsultDFeConfigs = new Dictionary<string, long>();
        /// <summary>
        /// Static lock shared by singleton creation and by every read or swap of the DFe map.
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// Lista de configurações DFe com antecipação de consulta, indexada por CNPJ normalizado.
        /// Valor = DFeInstanceId da instância priorizada do CNPJ.
        /// </summary>
        public Dictionary<string, long> AdvanceConsultDFeConfigs
        {
            // Returns the current dictionary reference. LoadAdvanceConsultDFeConfigs replaces the
            // whole dictionary instead of changing it, so a caller that holds a reference keeps
            // the older snapshot.
            get
            {
                lock (_lockObject)
                {
                    return _advanceConsultDFeConfigs;
                }
            }
        }

        /// <summary>
        /// True while the reader swaps in a new instance. The catch block also resets it, so a
        /// failed reload does not leave it set.
        /// </summary>
        public bool CacheUpdateInProcess { get; set; } = false;
        public static EntryCacheManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new EntryCacheManager());
                }
            }
        }

        public EntryCacheManager()
        {
            EntryExecutorJobList = new List<EntryExecutorJob>();

            // A result of -1 means no instance id was found, and the instance is then looked up by
            // service name.
            long currentInstanceId = CacheHelper.DiscoverCurrentInstanceId("JalvaTec.eForms.EntryDocumentsService.", 42);

            if (currentInstanceId == -1)
                EntryInstance = _entryInstanceService.FindEntryInstanceByServiceName("JalvaTeceFormsEntryDocumentsService");
            else
                EntryInstance = _entryInstanceService.FindEntryInstanceByControlId(currentInstanceId);
        }

        public void Initialize()
        {
            if (!_initialized)
            {
                _log.Debug("Inicializando o cache da aplicação...");

                _log.Debug("Carregando executores...");
                // Executors and their jobs are loaded before the write, so the cached object
                // carries the jobs that the integration getters search later.
                EntryInstance.EntryExecutors = _entryExecutorService.FindExecutorsByInstanceId(EntryInstance.Id);

                _log.Debug("Carregando jobs...");
                EntryInstance.EntryExecutors.ForEach(x =>
                {
                    x.TorrelioJobs = _entryExecutorService.GetTorrelioEntryJobList(x.id);
                });

                _log.Debug($"Salvando objeto EntryInstance_{EntryInstance.Id} no Redis");
                CacheHelper.WriteOnCache($"EntryInstance_{EntryInstance.Id}", EntryInstance);
                _log.Debug($"Objeto EntryInstance_{EntryInstance.Id} salvo com sucesso");

                LoadAdvanceConsultDFeConfigs();

                // Both times are taken after the write, so the reader reloads only when a stamp
                // written later than this appears.
                InstanceCacheTime = DateTime.Now;
                _dfeConfigCacheTime = DateTime.Now;

                Thread t = new Thread(CacheReader);

                // A background thread, so it does not keep the process alive on shutdown.
                t.IsBackground = true;
                t.Name = "TCS";
                t.Priority = ThreadPriority.Normal;
                t.Start();

                _initialized = true;

                _log.Debug("Cache inicializado com sucesso!");
            }
        }

        private void CacheReader()
        {
            // Runs until EntryManager reports the instance is no longer alive; each pass ends with
            // the sleep below.
            while (EntryManager.EntryManager.InstanceIsAlive)
            {
                try
                {
                    DateTime instanceCacheUpdatedTime = CacheHelper.ReadFromCache<DateTime>($"EntryInstance_{EntryInstance.Id}_UpdTime", false);

                    if (instanceCacheUpdatedTime > InstanceCacheTime)
                    {
                        CacheUpdateInProcess = true;

                        _log.Debug("Encontrada uma nova versão do cache de configuração.");
                        _log.Debug("Carregando nova versão do cache...");

                        EntryInstanceVO updatedInstance = CacheHelper.ReadFromCache<EntryInstanceVO>($"EntryInstance_{EntryInstance.Id}", false);
                        // The throw lands in the catch below. InstanceCacheTime has not moved yet,
                        // so the next poll retries the reload.
                        if (updatedInstance == null)
                            throw new InvalidOperationException($"Objeto EntryInstance_{EntryInstance.Id} não encontrado no cache.");
                        // The stamp is read again after the instance object rather than reusing
                        // the earlier read.
                        InstanceCacheTime = CacheHelper.ReadFromCache<DateTime>($"EntryInstance_{EntryInstance.Id}_UpdTime", false);

                        CacheHelper.WriteOnCache("B2BJobList", "1");

                        EntryInstance = updatedInstance;

                        // Each running executor job is pointed at the executor with the same id in
                        // the new instance. For example, if executor 12 is no longer present, its
                        // job keeps the old executor and ExecutorIsAlive becomes false.
                        EntryExecutorJobList.ForEach(executorJob =>
                        {
                            EntryExecutorVO updatedExecutor = EntryInstance.EntryExecutors.Where(y => y.id == executorJob.Executor.id).FirstOrDefault();

                            if (updatedExecutor != null)
                                executorJob.Executor = updatedExecutor;
                            else
                                executorJob.ExecutorIsAlive = false;
                        });

                        // Cached integrations may belong to the old instance, so the maps are
                        // emptied and the getters reload them on demand.
                        lock (_integrationLock)
                        {
                            DefaultIntegrations.Clear();
                            DatabaseIntegrations.Clear();
                            DbIntegrationsToCheck.Clear();
                        }

                        CacheUpdateInProcess = false;

                        _log.Debug("Nova versão do cache carregado com sucesso!");

                        // The DFe map is reloaded after the instance swap, outside the
                        // CacheUpdateInProcess window.
                        LoadAdvanceConsultDFeConfigs();
                    }

                    // Monitora atualização das configurações DFe (antecipação de consulta)
                    DateTime dfeConfigCacheUpdatedTime = CacheHelper.ReadFromCache<DateTime>("DFeConfig_UpdTime", false);
                    if (dfeConfigCacheUpdatedTime > _dfeConfigCacheTime)
                    {
                        _log.Debug("Encontrada uma nova versão das configurações DFe. Recarregando lista de antecipação.");
                        LoadAdvanceConsultDFeConfigs();
                        // The stamp that was read is stored rather than the local time, so the
                        // same stamp does not trigger another reload.
                        _dfeConfigCacheTime = dfeConfigCacheUpdatedTime;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged; the loop goes on after the sleep.
                    _log.Debug($"Entry: Erro no monitoramento do Redis: {ex.Message}");
                    CacheUpdateInProcess = false;
                }

                Thread.Sleep(10000);
            }
        }

        private Thread GetThreadByExecutorId(long executorId)
        {
            // Returns the MainThread of the first job bound to that executor, or null if there is
            // none.
            return EntryExecutorJobList.Where(x => x.Executor.id == executorId).Select(x => x.MainThread).FirstOrDefault();
        }

        /// <summary>
        /// Carrega/atualiza a lista de configurações DFe com antecipação de consulta.
        /// Por CNPJ, prioriza o DFeInstanceId da configuração de consulta de NFe.
        /// </summary>
        private void LoadAdvanceConsultDFeConfigs()
        {
            // A null result from the service counts as an empty list, which yields an empty map.
            List<DFeConfigVO> advanceConsultConfigs = _dfeConfigService.GetAdvanceConsultDFeConfigs() ?? new List<DFeConfigVO>();

            // Para cada CNPJ, prioriza a configuração de consulta de NFe
            // e desconsidera registros antigos sem DFeInstanceId.
            Dictionary<string, long> newConfigs = advanceConsultConfigs
                .Where(x => x.AdvanceConsult && !string.IsNullOrWhiteSpace(x.Cnpj) && x.DFeInstanceId > 0)
                .GroupBy(x => NormalizeCnpj(x.Cnpj))
                .ToDictionary(
                    g => g.Key,
                    g => g.OrderByDescending(c => c.DocumentKind == DFeDocumentKindEnum.NFe)
                          .First().DFeInstanceId);

            lock (_lockObject)
            {
                // Swaps the whole map in one assignment, so readers see either the old map or the
                // new one.
                _advanceConsultDFeConfigs = newConfigs;
            }

            _log.Debug($"Lista de antecipação DFe carregada com {newConfigs.Count} CNPJ(s).");
        }

        private static string NormalizeCnpj(string cnpj)
        {
            // Trims and left-pads to 14 characters with '0'. For example, "1234567000189" becomes
            // "01234567000189". Longer strings and punctuation are left as they are, so a
            // formatted "12.345.678/0001-90" keeps all 18 characters and will not match a
            // digits-only key.
            return (cnpj ?? string.Empty).Trim().PadLeft(14, '0');
        }

        /// <summary>
        /// Verifica se um CNPJ possui antecipação de consulta e retorna o DFeInstanceId correspondente.
        /// </summary>
        public bool TryGetAdvanceConsultDFeInstanceId(string cnpj, out long dfeInstanceId)
        {
            // The out value stays 0 whenever the method returns false.
            dfeInstanceId = 0;

            if (string.IsNullOrWhiteSpace(cnpj))
                return false;

            lock (_lockObject)
            {
                // Uses the same normalization as the map keys, so " 123" and "00000000000123" find
                // the same entry.
                return _advanceConsultDFeConfigs.TryGetValue(NormalizeCnpj(cnpj), out dfeInstanceId);
            }
        }

        /// <summary>
        /// Looks first in the jobs of the loaded instance, then falls back to the job service. A
        /// miss returns null without caching, so a later call tries again. The cast throws if the
        /// job's integration is of another type.
        /// </summary>
        public DefaultIntegrationVO GetDefaultIntegration(long id)
        {
            lock (_integrationLock)
            {
                if (!DefaultIntegrations.ContainsKey(id))
                {
                    // Only the two entry job types are searched. They are matched through dynamic
                    // on their id member, and the first match wins.
                    var integrationTorrelioJob = EntryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).Where(x => x is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO || x is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryMDFeJobVO).ToList().OfType<dynamic>().Where(x => x.id == id).FirstOrDefault();
                    // The id is cast to int, which in the default unchecked context wraps values
                    // above int.MaxValue.
                    integrationTorrelioJob = integrationTorrelioJob ?? _jobService.FindTorrelioEntryJobByCode((int)id);
                    var integrationVO = integrationTorrelioJob?.Integration;
                    if (integrationVO == null)
                        return null;
                    DefaultIntegrations[id] = (DefaultIntegrationVO)integrationVO;
                }

                return DefaultIntegrations[id];
            }
        }

        public DatabaseIntegrationVO GetDatabaseIntegration(long id)
        {
            lock (_integrationLock)
            {
                if (!DatabaseIntegrations.ContainsKey(id))
                {
                    var integrationTorrelioJob = EntryInstance.EntryExecutors.SelectMany(x => x.TorrelioJobs).Where(x => x is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO || x is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryMDFeJobVO).ToList().OfType<dynamic>().Where(x => x.id == id).FirstOrDefault();
                    integrationTorrelioJob = integrationTorrelioJob ?? _jobService.FindTorrelioEntryJobByCode((int)id);
                    // If no job is found, the null-conditional access yields null and the cast
                    // keeps null, which leads to the null return below.
                    DatabaseIntegrationVO integrationVO = (DatabaseIntegrationVO)integrationTorrelioJob?.Integration;
                    if (integrationVO != null)
                    {
                        DatabaseIntegrations[id] = integrationVO;
                        // A database integration is flagged for a check as soon as it is first
                        // cached.
                        DbIntegrationsToCheck.Add(id);
                    }
                    else
                        return null;
                }

                return DatabaseIntegrations[id];
            }
        }

        public bool ShouldCheckDbIntegration(long id)
        {
            lock (_integrationLock)
            {
                // True while the id is flagged. The flag stays until IntegrationChecked or an
                // instance reload clears it.
                return DbIntegrationsToCheck.Contains(id);
            }
        }

        public void IntegrationChecked(long id)
        {
            lock (_integrationLock)
            {
                // Removes one occurrence of the id; an id that is not flagged is ignored.
                DbIntegrationsToCheck.Remove(id);
            }
        }

        public void SetDbConnectionToOffLine(long id)
        {
            lock (_integrationLock)
            {
                // Flags the id again without adding a duplicate, so the next
                // ShouldCheckDbIntegration call returns true.
                if (!DbIntegrationsToCheck.Contains(id))
                    DbIntegrationsToCheck.Add(id);
            }
        }
    }
}
