/*
 * Starts and runs one Connector service instance and routes processors to their queues. Start
 * finds the instance id and waits until no second process with the same name is running. It then
 * runs StartProcess on a new thread, which builds the Spring contexts, loads settings and caches,
 * and starts the executor and helper threads. InstanceIsAlive is the shared stop flag: Stop clears
 * it and unregisters the remoting channel, and loops elsewhere, such as the forms batch manager,
 * poll it. AddProcess is called for each processor afterwards and picks the queue from the
 * executor kind and the processor's interfaces.
 */
using log4net;
using Microsoft.Win32;
using JalvaTec.Framework;
using JalvaTec.Security;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.GlobalSettings;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance
{
    public class InstanceManager
    {
        /// <summary>
        /// Management logger, fetched in the static constructor after the current service is set.
        /// </summary>
        private static ILog _log;
        /// <summary>
        /// Holds the forms batch manager returned by the last CreateThread call in AddProcess, and
        /// is overwritten for every forms batch processor.
        /// </summary>
        private static IFormsBatchQueueManager _formsBatchQueueManager = null;

        private static DateTime _cacheTime;

        /// <summary>
        /// Stays -1 unless Start discovers an id; a value above -1 is appended to the process name
        /// that Start waits on.
        /// </summary>
        public static long InstanceId { get; private set; }
        /// <summary>
        /// Shared run flag: it starts true, Stop sets it false, and the forms batch loop exits once
        /// it is false.
        /// </summary>
        public static bool InstanceIsAlive { get; set; }
        /// <summary>
        /// Assigned outside this class; Stop unregisters whatever channel it holds.
        /// </summary>
        public static TcpServerChannel TcpChannelRemoting { get; set; }

        /// <summary>
        /// CurrentService is set before the first GetLogger call here, so that call already sees
        /// the Connector service setting.
        /// </summary>
        static InstanceManager()
        {
            InstanceId = -1L;
            InstanceIsAlive = true;

            LogFactory.CurrentService = CurrentService.ConnectorServices;

            _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            XmlDataService.SetLogger(LogFactory.Instance.GetLogger(LogFactory.XmlData));
        }

        public static void Start()
        {
            string serviceName = "JalvaTec.eForms.Connector.Services.";

            InstanceId = JalvaTec.eForms.Services.Cache.CacheHelper.DiscoverCurrentInstanceId(serviceName, (int)global::ServiceConfigInitializerEnum.ConnectorServices);

            // For example, an id of 2 gives the process name JalvaTec.eForms.Connector.Services.2,
            // while -1 keeps the bare prefix.
            if (InstanceId > -1L)
                serviceName += InstanceId;

            // GetProcessesByName also returns this process, so a count above 1 means another
            // process with the same name is still running; the check repeats every 2 seconds with
            // no time limit.
            while (Process.GetProcessesByName(serviceName).Length > 1)
            {
                Thread.Sleep(2000);
            }

            //Creates new thread to start process.
            new Thread(StartProcess).Start();
        }

        /// <summary>
        /// Clears InstanceIsAlive first, so polling loops stop even if unregistering the channel
        /// fails; that failure is logged and not rethrown.
        /// </summary>
        public static void Stop()
        {
            InstanceIsAlive = false;

            _log.Debug("Finalizando os processamentos da instância...");

            try
            {
                ChannelServices.UnregisterChannel(TcpChannelRemoting);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro fechando canal remoting. Detalhes {0}", ExceptionHelper.FormatExceptionMsg(ex));
            }
        }

        public static void StartProcess()
        {
            // The version comes from the Version value under HKLM at
            // DomainHelper.Instance.VirtualPath plus "\Connector", and it is only logged.
            string version = Registry.LocalMachine.OpenSubKey(DomainHelper.Instance.VirtualPath + "\\Connector", false).GetValue("Version").ToString();
            _log.Debug("Versão da Solução e-Forms: " + version);

            _log.Debug("Iniciando serviço...");

            // Retries the default Spring context every 100 ms with no attempt limit; nothing below
            // runs until it succeeds.
            while (true)
            {
                _log.Debug("Inicializando contexto do Spring...");

                try
                {
                    SpringContextManager.Instance.CreateDefaultContext();

                    _log.Debug("Contexto do Spring inicializado com sucesso!");

                    break;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Ocorreu um erro ao inicializar o contexto do Spring.");
                    ExceptionHelper.LogAllInnerException(ex, _log);

                    Thread.Sleep(100);
                }
            }

            // The receive context is built only after the default context exists, and it uses the
            // same unlimited 100 ms retry.
            while (true)
            {
                _log.Debug("Inicializando contexto do Spring para processo de Recepção...");

                try
                {
                    SpringContextManager.Instance.CreateReceiveContext();

                    _log.Debug("Contexto do Spring inicializado com sucesso!");

                    break;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Ocorreu um erro ao inicializar o contexto do Spring para processo de Recepção. \r\nDetalhes: {0}", ExceptionHelper.FormatExceptionMsg(ex));

                    Thread.Sleep(100);
                }
            }

            // Any exception in this start-up sequence is logged as fatal, written to the event
            // viewer and followed by Stop, so the later steps are skipped and InstanceIsAlive
            // becomes false.
            try
            {
                RegisterProviders.RegisterAllProviders();

                // GeneralSettings is loaded before the certificate step, which reads
                // CertificatesConfig from it.
                GeneralSettings.Instance.Load();

                GeneralSettingsCache.LoadCache();

                GeneralSettingsCacheManager.InitializeCacheMonitor(ServiceConfigInitializerEnum.ConnectorServices);

                ProxyHelper.LoadProxySettings();

                SettingsOutputConnectionStatusManager.Instance.ReLoadOfflineConnections();

                _log.Debug("Carregando instância do Connector Service...");

                _log.DebugFormat("Instância carregada: {0}, ID: {1}", OutCacheManager.Instance.ConnectorInstance.Name, OutCacheManager.Instance.ConnectorInstance.Id);

                _log.Debug("Inicializando gerenciador de certificados...");

                CertificatesManager.Instance.LoadConfiguration(_log, new CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi, GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes));

                _log.Debug("Inicializando monitoramento do cache de certificados...");

                JalvaTec.eForms.Services.Cache.Certificates.CertificatesCacheManager.Instance.Initialize();

                _log.Debug("Incializando instância...");

                // The out cache is initialized before its job and event executor threads are
                // started.
                OutCacheManager.Instance.Initialize();

                _log.Debug("Iniciando processamento dos executores de saída...");

                OutCacheManager.Instance.StartJobExecutorsThreads();

                _log.Debug("Iniciando processamento dos executores de evento...");

                OutCacheManager.Instance.StartEventsExecutorsThreads();

                StartAnotherThreads();
            }
            catch (Exception ex)
            {
                _log.FatalFormat("Erro iniciando serviço. Detalhes {0}", ExceptionHelper.FormatExceptionMsg(ex));
                EventViewerHelper.WriteExceptionOnEventViewer(ex, "Connector Service");

                Stop();
            }
        }

        /// <summary>
        /// Lists the cache keys that start with CTeOutInstance_, drops the _UpdTime companion keys,
        /// and rewrites each remaining key with its own numeric id, on a separate thread for each
        /// key.
        /// </summary>
        public static void LoadCTeInstances()
        {
            IEnumerable<string> instancesNames = JalvaTec.eForms.Services.Cache.CacheHelper.GetAllKeys("CTeOutInstance_").Where(x => !x.Contains("_UpdTime"));

            if (instancesNames.Any())
            {
                Parallel.ForEach(instancesNames, instanceName =>
                    JalvaTec.eForms.Services.Cache.CacheHelper.CreateAndStartThread(() =>
                    {
                        // Example: in CTeOutInstance_15 the first underscore is at index 14, so
                        // the id is the substring from index 15, "15", and CTeOutInstance_15 is
                        // written with the value 15. A suffix that is not a number makes
                        // Convert.ToInt64 throw inside that thread.
                        int indexOfInstanceId = instanceName.IndexOf("_") + 1;
                        long instanceId = Convert.ToInt64(instanceName.Substring(indexOfInstanceId, instanceName.Length - indexOfInstanceId));

                        JalvaTec.eForms.Services.Cache.CacheHelper.WriteOnCache(String.Format("CTeOutInstance_{0}", instanceId), instanceId);
                    }
                ));
            }
        }

        /// <summary>
        /// Called only at the end of a successful start-up. It starts the print blocker and the
        /// named service threads, then the garbage collector and repository managers fetched from
        /// Spring, and finally LoadCTeInstances.
        /// </summary>
        private static void StartAnotherThreads()
        {
            FSDAPrintBlockerManager.Instance.Start();

            _log.Debug("Iniciando thread de criação de novos documentos...");
            // The second argument is the code that is also passed to ThreadIsAlive and
            // RemoveThread, as the forms batch code does with GLF.
            ConnectorServiceThreadManager.Instance.CreateThread("CTeAutomateManager", "AC", ThreadPriority.Normal, false);

            _log.Debug("Iniciando thread de busca de processos de integração pendentes na base...");
            ConnectorServiceThreadManager.Instance.CreateThread("PendingProcessManager", "TLPI", ThreadPriority.Highest, true);

            ConnectorServiceThreadManager.Instance.CreateThread("ConnectorDatabaseInputManager", "TLB", ThreadPriority.Normal, true);

            ConnectorServiceThreadManager.Instance.CreateThread("RemotingManager", "TRCR", ThreadPriority.Normal, true);

            ConnectorServiceThreadManager.Instance.CreateThread("EpecPendingSyncManager", "TEPS", ThreadPriority.BelowNormal, true);

            ConnectorServiceThreadManager.Instance.CreateThread("OutputConnectionManager", "TOCM", ThreadPriority.Normal, true);

            ConnectorServiceThreadManager.Instance.CreateThread("ReprocessRejectedDococumentsManager", "TRRDS", ThreadPriority.Lowest, true);

            // Both managers are resolved by name from Spring, and the cast throws
            // InvalidCastException if an object does not implement IThreadManager.
            IThreadManager garbageCollectorManager = (IThreadManager)SpringContextManager.Instance.GetObject("GarbageCollectorManager");
            garbageCollectorManager.Start();

            IThreadManager repositoryManager = (IThreadManager)SpringContextManager.Instance.GetObject("RepositoryManager");
            repositoryManager.Start();

            LoadCTeInstances();
        }

        /// <summary>
        /// Every processor first gets its QueueManager from the executor manager with the same Id,
        /// then is enqueued according to its interfaces.
        /// </summary>
        public static void AddProcess(ExecutorVO executor, IProcessor processor)
        {
            #region [EXEC Evento]
            // For events executors, integration processors go to the IntegrationQueue and the
            // listed event processor types go to the main queue. A processor that is both is
            // enqueued twice, and one that is neither is not enqueued at all.
            if (executor is EventsExecutorVO)
            {
                processor.ProcessorData.QueueManager = OutCacheManager.EventsExecutorsManagers[executor.Id].QueueManager;

                //Rodar apenas o Processador de Integração no caso resposta padrão, ignorando filas (mantém o comportamento do connector normal).
                if (processor is IIntegrationProcessor)
                    OutCacheManager.EventsExecutorsManagers[executor.Id].QueueManager.IntegrationQueue.Enqueue(processor);

                /*
                 * Por padrão roda processadores específicos de eventos, ignorando outros instanciados a priori 
                 (normalmente este é o comportamento para eventos de documentos, com outros tipos à parte)
                 */
                if (processor is ICancelEventProcessor ||
                    processor is ICCeEventProcessor ||
                    processor is IEPECEventProcessor ||
                    processor is IMultiModalEventProcessor ||
                    processor is IAbstractEventProcessor)
                    OutCacheManager.EventsExecutorsManagers[executor.Id].QueueManager.Enqueue(processor);

                return;
            }
            #endregion

            #region [EXEC Processo de Saída]
            // For default executors, the branches below are checked in order and only the first
            // match enqueues. For example, a processor implementing both ISendProcessor and
            // ICancelProcessor goes only to the main queue.
            processor.ProcessorData.QueueManager = OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager;

            #region [Case ICTeOleDB]
            if (processor is IFormsBatchSendProcessor)
            {
                // The forms batch thread (GLF) ends once its queues stay idle, so it is started again here.
                _formsBatchQueueManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false, null);
                // The processor's DTO is queued by output connection id inside the batch manager,
                // not in this executor's queues.
                _formsBatchQueueManager.EnqueueProcessor(processor);
            }
            #endregion
            #region [Case SendProcessor]
            else if (processor is ISendProcessor)
            {
                OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager.Enqueue(processor);
            }
            #endregion
            #region [Case Cancelamento Inutilizacao ou Cancel/Inut]
            else if (processor is ICancelProcessor ||
              processor is INullifyProcessor ||
              processor is ICancelOrInutProcessor)
            {
                OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager.CanInuQueue.Enqueue(processor);
            }
            else if (processor is IIntegrationProcessor)
            {
                // A ProcessType of EventsRequestsImportProcessorOleDB or
                // EventsRequestsImportProcessorOrcl selects the ConsultIntegrationQueue; every
                // other integration processor uses the IntegrationQueue.
                if (processor.ProcessorData.ProcessType.IsEqualsAny(
                    Model.Enum.ProcessorEnum.EventsRequestsImportProcessorOleDB,
                    Model.Enum.ProcessorEnum.EventsRequestsImportProcessorOrcl))
                    OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager.ConsultIntegrationQueue.Enqueue(processor);
                else
                    OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager.IntegrationQueue.Enqueue(processor);
            }
            #endregion
            #region [Case ContingencyCCE, ContingenceEPEC ou ColdSend]
            else if (processor is IColdSendEventProcessor)
            {
                // Cold send processors are checked before the generic event processor types, so
                // one implementing both goes to the ColdQueue.
                OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager.ColdQueue.Enqueue(processor);
            }
            #endregion
            #region [Case Demais CTrusts ou OleDB]

            else if (processor is ICancelEventProcessor ||
                     processor is ICCeEventProcessor ||
                     processor is IEPECEventProcessor ||
                     processor is IMultiModalEventProcessor ||
                     processor is IAbstractEventProcessor)
            {
                OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager.Enqueue(processor);
            }
            #endregion
            else
            {
                // Any processor that matched none of the branches above goes to the FilterQueue.
                OutCacheManager.DefaultExecutorsManagers[executor.Id].QueueManager.FilterQueue.Enqueue(processor);
            }
            #endregion
        }
    }
}
