using log4net;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Executor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Instance;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;

namespace JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments
{
    /// <summary>
    /// Process-wide singleton holding this service's connector instance and the executor managers
    /// for jobs and events, kept in step with the shared cache by a background reader.
    /// </summary>
    public class OutCacheManager
    {
        private static IDatabaseAccessFacade _databaseAccessFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
        private static IInstanceService _connectorInstanceService = (IInstanceService)SpringContextManager.Instance.GetObject("InstanceService");
        private static object _lockObject = new object();
        private static OutCacheManager _instance;
        public List<string> threadsToRemove = new List<string>();

        #region Propriedades
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        private bool _initialized = false;
        private object _lockOutJobs = new object();
        private object _lockEvtJobs = new object();
        #endregion
        #region Statics

        public static bool CacheUpdateComplete { get; set; } = true;

        /// <summary>
        /// Keyed by executor Id; these are static but are reassigned to empty dictionaries by every
        /// constructor call, so they belong to whichever OutCacheManager was built last.
        /// </summary>
        public static IDictionary<long, IExecutorManager> DefaultExecutorsManagers { get; set; }
        public static IDictionary<long, IExecutorManager> EventsExecutorsManagers { get; set; }

        public static OutCacheManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    // Creation happens inside the lock so concurrent first callers get one
                    // instance and the constructor's database lookups run once.
                    return _instance ?? (_instance = new OutCacheManager());
                }
            }
        }
        #endregion

        #region Vars

        public DateTime InstanceCacheTime { get; set; }
        public InstanceVO ConnectorInstance { get; set; }
        #endregion

        public OutCacheManager()
        {
            //A aplicação local (Connector Services) verifica se seu próprio ID existe na cache,para saber se foi encontrada ou não, e decidir o que fazer, baseado nisto.
            //O código faz uma busca não tipada na chave padrão.
            var currentInstanceId = CacheHelper.DiscoverCurrentInstanceId(
                "JalvaTec.eForms.Connector.Services.",
                37
            );
            // -1 means no instance Id for this service was found in the cache, so the instance is
            // looked up by its domain-qualified service name instead.
            if (currentInstanceId == -1)  //Instância não encontrada, carrega a instância da própria cópia do Connector serviça da base de dados.
                this.ConnectorInstance = _connectorInstanceService.FindConnectorInstanceByServiceName(
                    DomainHelper.AddDomainToServiceName("JalvaTeceFormsConnectorServices")
                );
            else //Instância encontrada, a aplicação local utiliza esta instância, encontrada na cache.
                this.ConnectorInstance = _connectorInstanceService.FindConnectorInstanceByControlId(currentInstanceId);

            #region Incialização dos dicionários
            DefaultExecutorsManagers = new Dictionary<long, IExecutorManager>(); //Inicialização do dicionário de exeutores de jobs de transmissão.
            EventsExecutorsManagers = new Dictionary<long, IExecutorManager>(); //Inicialização do dicionário de executores de eventos.
            #endregion
        }

        /// <summary>
        /// Método das configurações de cache.
        /// </summary>.
        public void Initialize()
        {
            // Guards against starting a second reader thread; the flag is set only after the
            // thread starts, so a failure before then leaves a retry possible.
            if (_initialized)
                return;

            this._log.Debug("Inicializando o cache da aplicação...");

            //Salva o objeto da instância atual do Connector Services no Redis - TCS
            this._log.Debug($"Salvando objeto CTeOutInstance_{this.ConnectorInstance.Id} no Redis");
            // Publishes this instance's Id under its own key so other processes can see which
            // instance this process runs.
            CacheHelper.WriteOnCache($"CTeOutInstance_{this.ConnectorInstance.Id}", this.ConnectorInstance.Id);
            this._log.Debug($"Objeto CTeOutInstance_{this.ConnectorInstance.Id} salvo com sucesso");

            //Atualiza o tempo da instância conhecida pelo processo da aplicação (adiciona mais 10 minutos), previne o reset desnecessário da instância da Cache.
            this.InstanceCacheTime = DateTime.Now.AddMinutes(10);

            ////////////////////////////////// Inicia o leitor de alterações de instância, para atualização do cache local //////////////////////////////////
            Thread instanceCacheReader = new Thread(CacheReader);
            // A background thread does not keep the process alive at shutdown.
            instanceCacheReader.IsBackground = true;
            instanceCacheReader.Name = "TCS";
            instanceCacheReader.Priority = ThreadPriority.Normal;
            instanceCacheReader.Start();

            this._initialized = true;
            this._log.Debug("Cache inicializado com sucesso!");
        }

        /// <summary>
        /// Método que verifica se houve alterações na configuração da instância. Atualiza a configuração caso haja alterações.
        /// </summary>
        private void CacheReader()
        {
            //Monitoramento da instância - continuo
            while (InstanceManager.InstanceIsAlive)
            {
                try
                {
                    //Dispara a detecção de alterações na instância desse Executor.
                    var lastUpdate = CacheHelper.ReadFromCache<DateTime>($"CTeOutInstance_{this.ConnectorInstance.Id}_UpdTime");
                    // Only a timestamp strictly newer than the last one applied triggers a reload;
                    // the initial value of now plus 10 minutes means changes stamped within 10
                    // minutes of startup are ignored.
                    if (lastUpdate > InstanceCacheTime)
                    {
                        //Nova versão da instância encontrada! Recarregando o cache de configuração!
                        this._log.Debug("Encontrada uma nova versão do cache de configuração.");
                        this._log.Debug("Carregando nova versão do cache...");

                        //Ao invés de carregar a partir do cache (que ainda pode ter dados desatualizados), a instância é carregada da base de dados.
                        var instance = _connectorInstanceService.GetById(this.ConnectorInstance.Id);

                        //Salvando a última atualização do cache da aplicação, para saber quando ela ocorreu.
                        InstanceCacheTime = CacheHelper.ReadFromCache<DateTime>($"CTeOutInstance_{this.ConnectorInstance.Id}_UpdTime");

                        ////////////////////////////////// Atualização do Cache de Lista de B2C //////////////////////////////////
                        CacheHelper.WriteOnCache("B2BJobList", "1"); //Atualizando o cache para que a busca de b2c seja atualizado na próxima consulta

                        // Swapped before the executor steps because they all read the new
                        // JobExecutors and EventExecutors lists from ConnectorInstance.
                        this.ConnectorInstance = instance;

                        //Atualiza os dicionários de Executores
                        this.InitializeExecutors();
                        // New executors are created before the update passes, so those passes also
                        // see and update them; a newly created one is just updated with its own
                        // configuration.
                        this.InitializeEventExecutors(); //Inicializa os executores de eventos.

                        // Executors still in the instance get the new configuration, and the rest
                        // are stopped and dropped from the dictionary.
                        this.UpdateThreads();
                        this.UpdateEventThreads();

                        this._log.Debug("Nova versão do cache carregada com sucesso!");

                        CacheUpdateComplete = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as the cache or database being unreachable, is logged and
                    // the loop keeps running; the reload is retried on the next poll because
                    // InstanceCacheTime is only advanced partway through a reload.
                    this._log.Debug("Erro no monitoramento do Redis: " + ex.Message);
                }
                // Poll interval of 10 seconds; a change shows up at most about this long after it
                // is stamped.
                Thread.Sleep(10000);
            }
        }
        private void UpdateThreads()
        {
            var executorsToRemove = new List<long>();
            var threadsList = new List<string>();
            //Carrega a quantidade de threads necessárias para processar os jobs paralelamente.
            DefaultExecutorsManagers.Values.ForEach(executorJob =>
            {
                var currentJobExec = this.ConnectorInstance.JobExecutors.Where(y => y.Id == executorJob.Executor.Id).FirstOrDefault();
                if (currentJobExec != null)
                {
                    executorJob.UpdateExecutor(currentJobExec);
                }
                else
                {                    
                    // Removal is deferred to after the loop because removing from the dictionary
                    // while enumerating Values would throw.
                    executorJob.Stop();                   
                    executorsToRemove.Add(executorJob.Executor.Id);
                }
            }); //ForEach - Job Executors

            // Ids are removed only after iteration ends, for the same reason as in UpdateThreads.
            executorsToRemove.ForEach(x => DefaultExecutorsManagers.Remove(x));
        }

        private void UpdateEventThreads()
        {
            var executorsToRemove = new List<long>();
            var threadsList = new List<string>();
            //Carrega a quantidade de threads necessárias para processar os eventos paralelamente.
            EventsExecutorsManagers.Values.ForEach(executorJob =>
            {
                var currentJobExec = this.ConnectorInstance.EventExecutors.Where(y => y.Id == executorJob.Executor.Id).FirstOrDefault();
                if (currentJobExec != null)
                {
                    executorJob.UpdateExecutor(currentJobExec);
                }
                else
                {
                    executorJob.Stop();
                    executorsToRemove.Add(executorJob.Executor.Id);
                }
            }); //ForEach - Job Executors

            executorsToRemove.ForEach(x => EventsExecutorsManagers.Remove(x));
        }

        public void StartJobExecutorsThreads()
        {
            try
            {
                foreach (var executorJob in this.ConnectorInstance.JobExecutors)
                {
                    //A execução dos executores é criada aqui.
                    var exec = (IExecutorManager)ConnectorServiceThreadManager.Instance.CreateThread("DefaultExecutorManager", string.Format("TPS_E" + executorJob.Id.ToString()), JalvaTec.Util.uUtil.GetThreadPriority(executorJob.JobPriority), true, new object[] { executorJob });

                    this._log.DebugFormat("Iniciando o executor: {0}", executorJob.Name);
                    // The indexer overwrites any manager already stored for this Id, so a second
                    // call replaces the entry without stopping the earlier manager.
                    DefaultExecutorsManagers[executorJob.Id] = exec;
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                // Logs the whole chain of inner exceptions; an executor that fails part way stops
                // the loop, so later executors are not started.
                this._log.Debug(ex.Message);
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    this._log.Debug(ex.Message);
                }
            }
        }

        /// <summary>
        /// Unlike the job version there is no catch here, so a failure propagates to the caller.
        /// </summary>
        public void StartEventsExecutorsThreads()
        {
            foreach (var executorJob in this.ConnectorInstance.EventExecutors)
            {
                //A execução dos executores é criada aqui.
                var exec = (IExecutorManager)ConnectorServiceThreadManager.Instance.CreateThread("EventsExecutorManager", string.Format("TPS_EV" + executorJob.Id.ToString()), JalvaTec.Util.uUtil.GetThreadPriority(executorJob.JobPriority), true, new object[] { executorJob });

                this._log.DebugFormat("Iniciando o executor de eventos: {0}", executorJob.Name);
                EventsExecutorsManagers[executorJob.Id] = exec;
            }
        }

        private void InitializeExecutors()
        {
            var executorsRunning = DefaultExecutorsManagers.Keys;
            // Contains is evaluated lazily against the live Keys collection; the loop adds to the
            // dictionary, but only Ids that are not already present.
            var executorsToStart = this.ConnectorInstance.JobExecutors.Where(x => !executorsRunning.Contains(x.Id));
            foreach (var executorJob in executorsToStart)
            {
                this._log.DebugFormat("Iniciando o executor: {0}", executorJob.Name);
                var exec = (IExecutorManager)ConnectorServiceThreadManager.Instance.CreateThread("DefaultExecutorManager", string.Format("TPS_E" + executorJob.Id.ToString()), JalvaTec.Util.uUtil.GetThreadPriority(executorJob.JobPriority), true, new object[] { executorJob });
                DefaultExecutorsManagers[executorJob.Id] = exec;
            }
        }

        private void InitializeEventExecutors()
        {
            var eventExecutorsRunning = EventsExecutorsManagers.Keys;
            var eventExecutorsToStart = this.ConnectorInstance.EventExecutors.Where(x => !eventExecutorsRunning.Contains(x.Id));
            foreach (var executorEvent in eventExecutorsToStart)
            {
                this._log.DebugFormat("Iniciando o executor de eventos: {0}", executorEvent.Name);
                var exec = (IExecutorManager) ConnectorServiceThreadManager.Instance.CreateThread("EventsExecutorManager", string.Format("TPS_EV" + executorEvent.Id.ToString()), JalvaTec.Util.uUtil.GetThreadPriority(executorEvent.JobPriority), true, new object[] { executorEvent });
                EventsExecutorsManagers[executorEvent.Id] = exec;
            }
        }

        public List<TorrelioJobVO> GetAllOutJobs()
        {
            // The lock serialises callers of this method only; ConnectorInstance can still be
            // replaced by the reader thread, so each call works on a snapshot taken with ToList.
            lock (this._lockOutJobs)
            {
                List<TorrelioJobVO> torrelioJobs = new List<TorrelioJobVO>();
                var instanceJobExecutors = this.ConnectorInstance.JobExecutors.ToList();
                foreach (var jobExecutor in instanceJobExecutors)
                    torrelioJobs.AddRange(jobExecutor.TorrelioJobs);
                return torrelioJobs;
            }
        }

        public List<TorrelioJobVO> GetAllEventJobs()
        {
            lock (this._lockEvtJobs)
            {
                var torrelioJobs = new List<TorrelioJobVO>();
                var instanceEventExecutors = this.ConnectorInstance.EventExecutors.ToList();
                foreach (var eventExecutor in instanceEventExecutors)
                    torrelioJobs.AddRange(eventExecutor.TorrelioJobs);
                return torrelioJobs;
            }
        }

        /// <summary>
        /// Returns null when no job of any job executor has this Id; event executors are not
        /// searched.
        /// </summary>
        public TorrelioJobVO GetJobById(long id)
        {
            var torrelioJob = this.ConnectorInstance.JobExecutors
                .SelectMany(x => x.TorrelioJobs)
                .Where(x => x.Id == id)
                .FirstOrDefault();
            return torrelioJob;
        }

        /// <summary>
        /// Casts every job's link component to TorrelioLinkGroupVO, so a job with another component
        /// type throws.
        /// </summary>
        public ColdConnectionVO GetOutputConnection(long id)
        {
            ColdConnectionVO conn = null;
            foreach (var job in this.ConnectorInstance.JobExecutors.SelectMany(x => x.TorrelioJobs))
                foreach (var link in ((TorrelioLinkGroupVO)job.TorrelioLinkComponent).Children)
                    if (link.OutputConnection.Id == id)
                    {
                        conn = (ColdConnectionVO) link.OutputConnection;
                        // Break leaves only the inner loop, so later jobs are still scanned and
                        // the last match wins.
                        break;
                    }
            return conn;
        }
    }
}
