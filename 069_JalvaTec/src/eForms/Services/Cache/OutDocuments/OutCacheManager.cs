/*
 * Keeps one shared snapshot of this connector instance's configuration: its output executors and
 * event executors, each with its cold instance and jobs. Initialize must run first; it loads these
 * from the services, writes the snapshot to the cache under OutInstance_{id}, records the load
 * time and starts a background reader. Every ten seconds the reader compares the cache's update
 * time with that baseline, and when the cached time is newer it swaps in the cached snapshot. It
 * then updates or stops the running executor threads kept in AllExecutorsThreads and
 * AllEventExecutorsThreads. The Get methods read jobs from whichever snapshot is current.
 */
using log4net;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.ThreadJob;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.VO.EventsExecutor;

namespace JalvaTec.eForms.Services.Cache.OutDocuments
{
    /// <summary>
    /// Reached through Instance, which builds one shared object on first access.
    /// </summary>
    public class OutCacheManager
    {
        /// <summary>
        /// The job kinds a connector instance runs through its thread and events executors (TBNDDJOB.THREADID), whose
        /// changes go to this cache.
        /// </summary>
        public static readonly TorrelioJobType[] OutCacheJobTypes =
        {
            TorrelioJobType.Forms, TorrelioJobType.NFe, TorrelioJobType.DPS, TorrelioJobType.FPS,
            TorrelioJobType.CTe, TorrelioJobType.Filter, TorrelioJobType.MDFe
        };

        /// <summary>
        /// Created lazily by the Instance getter under _lockObject.
        /// </summary>
        private static OutCacheManager _instance;
        /// <summary>
        /// Replaced as a whole by CacheReader, so callers holding the old reference keep the old
        /// graph.
        /// </summary>
        public ConnectorInstanceVO ConnectorInstance { get; set; }
        public DateTime InstanceCacheTime { get; set; }

        public static OutCacheManager Instance
        {
            get
            {
                // The lock makes racing first callers share a single object instead of each
                // building one.
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new OutCacheManager());
                }
            }
        }

        private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// These services are resolved once, during type initialization, and are shared by every
        /// instance.
        /// </summary>
        private static IConnectorInstanceService _instanceService =
            (IConnectorInstanceService) ServiceFactory.Instance.Factory.GetService(ServiceConst.ConnectorInstance);

        private static IThreadTORRELIOJobService _threadJobService =
            (IThreadTORRELIOJobService) ServiceFactory.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);

        private static IColdInstanceService _coldInstanceService =
            (IColdInstanceService) ServiceFactory.Instance.Factory.GetService(ServiceConst.ColdInstance);

        /// <summary>
        /// Resolved from ConnectorServiceFactory, unlike the three services above.
        /// </summary>
        private static IEventsExecutorService _eventsExecService =
            (IEventsExecutorService) ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsExecutor);

        /// <summary>
        /// Set only at the end of Initialize, after the reader thread has started.
        /// </summary>
        public bool _initialized = false;
        private IDictionary<long, DatabaseIntegrationVO> DatabaseIntegrations { get; set; } = new Dictionary<long, DatabaseIntegrationVO>();

        private static object _lockObject = new object();

        /// <summary>
        /// Keyed by executor id; entries are added outside this class, and UpdateThreads updates or
        /// removes them.
        /// </summary>
        public IDictionary<long, ThreadJob> AllExecutorsThreads { get; set; } = new Dictionary<long, ThreadJob>();
        public IDictionary<long, EventsExecutorJob> AllEventExecutorsThreads { get; set; } = new Dictionary<long, EventsExecutorJob>();

        public bool CacheUpdateInProcess { get; set; } = false;

        public OutCacheManager()
        {
            // The helper signals "not found" with -1. In that case the instance is looked up by
            // service name instead of by control id.
            var instanceId = CacheHelper.DiscoverCurrentInstanceId("JalvaTec.eForms.ConnectorService.", 37);
            ConnectorInstance = instanceId == -1
                ? _instanceService.FindConnectorInstanceByServiceName("JalvaTeceFormsConnectorService")
                : _instanceService.FindConnectorInstanceByControlId(instanceId, "1.0");
        }

        public void Initialize()
        {
            // Repeat calls return here, so the data is loaded and the reader thread is started
            // only once.
            if (_initialized) return;

            _log.Debug("Inicializando o cache da aplicação...");

            _log.Debug("Carregando executores de saída...");
            ConnectorInstance.ThreadTorrelioJobs = _threadJobService.FindThreadTORRELIOJobsByInstanceId(ConnectorInstance.Id);

            _log.Debug("Carregando jobs dos executores de saída...");
            ConnectorInstance.ThreadTorrelioJobs
                .ForEach(x =>
                {
                    // Each executor gets its cold instance, looked up by the executor's id.
                    x.ColdInstance = _coldInstanceService.FindColdInstanceByThreadJobId(x.id);

                    // The clone is taken before TorrelioJobs is filled, so every job refers back
                    // to a separate copy of its executor rather than to x itself. Pointing jobs at
                    // x would let x reach itself through its own job list.
                    var newExec = (ThreadTORRELIOJobVO) x.Clone();
                    x.TorrelioJobs = _threadJobService.GetThreadTORRELIOJobList(x.id);
                    x.TorrelioJobs.ForEach(y => y.ThreadTORRELIOJob = newExec);
                });

            _log.Debug("Carregando executores de evento...");
            // Event executors go through the same steps as output executors, using the events
            // executor service.
            ConnectorInstance.EventsExecutors = _eventsExecService.FindEventsExecutorsByInstanceId(ConnectorInstance.Id);

            _log.Debug("Carregando jobs dos executores de evento...");
            ConnectorInstance.EventsExecutors
                .ForEach(x =>
                {
                    x.ColdInstance = _coldInstanceService.FindColdInstanceByThreadJobId(x.id);

                    // As above, the copy is taken before TorrelioJobs is set, so the jobs point to
                    // a copy with no job list.
                    var newExec = (ThreadTORRELIOJobVO) x.Clone();
                    x.TorrelioJobs = _eventsExecService.GetEventsExecutorJobList(x.id);
                    x.TorrelioJobs.ForEach(y => y.ThreadTORRELIOJob = newExec);
                });

            _log.Debug($"Salvando objeto OutInstance_{ConnectorInstance.Id} no Redis");

            // The full graph is stored under this key, and CacheReader later reads its
            // replacements from the same key.
            CacheHelper.WriteOnCache($"OutInstance_{ConnectorInstance.Id}", ConnectorInstance);

            _log.Debug($"Objeto OutInstance_{ConnectorInstance.Id} salvo com sucesso");
            // The baseline is the load time, so CacheReader ignores any update time not
            // later than that.
            InstanceCacheTime = DateTime.Now;

            // As a background thread it does not keep the process alive; its loop also ends once
            // InstanceIsAlive turns false.
            var cacheReaderThread = new Thread(CacheReader) { IsBackground = true, Name = "TCS", Priority = ThreadPriority.Normal };
            cacheReaderThread.Start();

            _initialized = true;

            _log.Debug("Cache inicializado com sucesso!");
        }

        private void CacheReader()
        {
            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    var lastUpdTime = CacheHelper.ReadFromCache<DateTime>($"OutInstance_{ConnectorInstance.Id}_UpdTime", false);
                    // Only a strictly later time triggers a reload, so a value equal to the
                    // baseline is ignored.
                    if (lastUpdTime > InstanceCacheTime)
                    {
                        _log.Debug("Encontrada uma nova versão do cache de configuração.");
                        _log.Debug("Carregando nova versão do cache...");

                        var newConfig = CacheHelper.ReadFromCache<ConnectorInstanceVO>($"OutInstance_{ConnectorInstance.Id}", false);
                        // The baseline comes from this second read, taken after the snapshot, not
                        // from lastUpdTime.
                        InstanceCacheTime = CacheHelper.ReadFromCache<DateTime>($"OutInstance_{ConnectorInstance.Id}_UpdTime", false);

                        ConnectorInstance = newConfig;
                        CacheHelper.WriteOnCache("B2BJobList", "1");
                        UnstableConnectionManager.Instance.RemoveAllUnstableConnection();

                        // These run after ConnectorInstance is replaced, because they look
                        // executors up in the new snapshot.
                        UpdateThreads();
                        UpdateEventThreads();
                        _log.Debug("Nova versão do cache carregado com sucesso!");
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop goes on, so the next poll tries again after
                    // the sleep.
                    _log.Debug("OutCache: Erro no monitoramento do Redis: " + ex.Message);
                }

                // Because of this interval, a change written to the cache can take up to about ten
                // seconds to be applied.
                System.Threading.Thread.Sleep(10000);
            }
        }

        private void UpdateThreads()
        {
            // Ids are collected first and removed after the loop, because removing entries while
            // enumerating Values would throw InvalidOperationException.
            var executorsToRemove = new List<long>();

            AllExecutorsThreads.Values
                .ForEach(executorJob =>
                {
                    // Example: threads run for executors 1, 2 and 3, and the new snapshot holds 1
                    // and 3. Then 1 and 3 are updated, and 2 is stopped and removed. Executors
                    // that are new in the snapshot get no thread here.
                    var executor = ConnectorInstance.ThreadTorrelioJobs.Where(y => y.id == executorJob.ExecuterID).FirstOrDefault();
                    if (executor != null)
                    {
                        executorJob.UpdateExecutor(executor);
                    }
                    else
                    {
                        executorJob.Stop();
                        executorsToRemove.Add(executorJob.ExecuterID);
                    }
                });
            executorsToRemove.ForEach(x => AllExecutorsThreads.Remove(x));
        }

        private void UpdateEventThreads()
        {
            var executorsToRemove = new List<long>();

            AllEventExecutorsThreads.Values
                .ForEach(executorJob =>
                {
                    // Same reconciliation as UpdateThreads, matched on ExecutorID against the
                    // snapshot's EventsExecutors.
                    var executor = ConnectorInstance.EventsExecutors.Where(y => y.id == executorJob.ExecutorID).FirstOrDefault();
                    if (executor != null)
                    {
                        executorJob.UpdateExecutor(executor);
                    }
                    else
                    {
                        executorJob.Stop();
                        executorsToRemove.Add(executorJob.ExecutorID);
                    }
                });
            executorsToRemove.ForEach(x => AllEventExecutorsThreads.Remove(x));
        }

        public List<TorrelioJobVO> GetAllOutJobs()
        {
            // Flattens the jobs of all output executors; event executor jobs are not included.
            return ConnectorInstance.ThreadTorrelioJobs
                .SelectMany(x => x.TorrelioJobs)
                .ToList();
        }

        public List<TorrelioJobVO> GetAllNFeOutJobs()
        {
            // The job's integer kind is compared with the NFe enum value cast to int.
            return ConnectorInstance.ThreadTorrelioJobs
                .SelectMany(x => x.TorrelioJobs)
                .Where(x => x.kind == (int) TorrelioJobType.NFe)
                .ToList();
        }

        public List<TorrelioJobVO> GetAllEventJobs()
        {
            // Only event executors' jobs; output executor jobs come from GetAllOutJobs.
            return ConnectorInstance.EventsExecutors
                .SelectMany(x => x.TorrelioJobs)
                .ToList();
        }

        public TorrelioJobVO GetJobById(long id)
        {
            // Searches only output executor jobs and returns null when no id matches; if ids
            // repeat, the first in executor order wins.
            return ConnectorInstance.ThreadTorrelioJobs
                    .SelectMany(x => x.TorrelioJobs)
                    ?.Where(x => x.id == id)
                    ?.FirstOrDefault();
        }
    }
}
