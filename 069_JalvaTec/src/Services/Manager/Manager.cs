/*
 * Boots and supervises one connector service process. Start retries every 10 seconds until a
 * database connection opens, then waits while more than one process has this instance's service
 * name, and then runs StartProcess on a new thread. StartProcess loads settings and caches, starts
 * executor threads, background managers, timers and the remoting channel. InstanceIsAlive is the
 * shared stop flag that the polling loops here and in GenerateNewDocuments check, and Stop clears
 * it. AddProcess and GenerateNewDocuments both put processors into the queues of the executor
 * threads that InitializeExecutors and InitializeEventExecutors register in the OutCacheManager
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.Config;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Remoting;
using JalvaTec.Services.Util;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using JalvaTec.eForms.Services.Business.InputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using System.Runtime.Remoting;
using JalvaTec.eForms.Services.Business.EPEC;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using System.Diagnostics;
using System.Data;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.Services.Cache.Certificates;
using JalvaTec.eForms.Services.Business.Automate;
using log4net;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Cache.GlobalSettings;
using JalvaTec.eForms.Services.Business.RegisterConsult;
using JalvaTec.eForms.Services.Business.SefazServiceStatusManager;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eForms.Services;

namespace JalvaTec.Services.Manager
{
    /// <summary>
    /// Every member is static, so there is one set of this state per process, shared by the startup
    /// thread, the monitor threads and the timer callbacks.
    /// </summary>
    public class Manager
    {        
        /// <summary>
        /// Stop sets this flag to false. ResetProcess, NewExecutorsMonitor and
        /// GenerateNewDocuments.Run leave their loops the next time they check it.
        /// </summary>
        public static bool InstanceIsAlive = true;

        /// <summary>
        /// RegisterRemotingChannel assigns this once the port binds, and Stop unregisters it.
        /// </summary>
        private static TcpServerChannel _tcpChannelRemoting;
        /// <summary>
        /// Holds the last instance cache time that NewExecutorsMonitor handled. It starts at
        /// DateTime.MinValue, so the monitor's first pass rescans whenever the cache reports any
        /// later time.
        /// </summary>
        private static DateTime _cacheTime;
        /// <summary>
        /// Runs ReadDBFiles, which starts _dbInputManager only after every executor has left
        /// recovery.
        /// </summary>
        private static Thread _readingDBThread;
        private static readonly ConnectorDataBaseInputManager _dbInputManager = new ConnectorDataBaseInputManager();
        /// <summary>
        /// Holds the distinct DESTADDRESS values of all forms connections, filled once in
        /// StartProcess.
        /// </summary>
        private static DataTable _tbFormsConn;
        /// <summary>
        /// _timer forces garbage collection, _timerRemoting triggers one channel registration, and
        /// _timerRepository splits the repository folders once a day.
        /// </summary>
        private static System.Timers.Timer _timer, _timerRemoting, _timerRepository;

        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Blocks the caller until the database answers and no other process with the same service
        /// name remains, then returns after starting StartProcess on a foreground thread.
        /// </summary>
        public static void Start()
        {
            _log.Debug("Verificando disponibilidade do banco de dados...");
			
			// Cleared only after OpenConnection succeeds, so the loop has no attempt limit.
			var canContinue = true;
            while (canContinue)
            {
                try {
                    _log.Debug("Tentando conexão com o banco de dados...");
                    // The connection serves only as an availability probe. Nothing else in this
                    // method uses it.
                    var conn = DatabaseContext.Instance.Provider.CreateConnection(null);
                    DatabaseContext.Instance.Provider.OpenConnection(conn);

                    _log.Debug("Banco de dados disponível");
                    canContinue = false;
                } catch (Exception Exc) {
                    _log.ErrorFormat("Banco de dados indisponível - Erro: " + Exc.Message);
                    // A failed attempt waits 10 seconds before the next one, so Start never
                    // returns while the database stays unreachable.
                    Thread.Sleep(10000);
                }
            }
			
            // The name matched below gets the instance Id appended when the Id is above -1. For
            // example, Id 3 gives "JalvaTec.eForms.ConnectorService.3", and Id -1 keeps the bare
            // name.
            var serviceName = "JalvaTec.eForms.ConnectorService";
            if (OutCacheManager.Instance.ConnectorInstance.Id > -1)
                serviceName += $".{OutCacheManager.Instance.ConnectorInstance.Id}";

            // GetProcessesByName also counts the current process, so a count above one means
            // another process with this name exists. The check repeats every 2 seconds with no
            // limit.
            while (Process.GetProcessesByName(serviceName).Length > 1)
            {
                Thread.Sleep(2000);
            }
            // Startup continues on its own thread so that Start can return to its caller.
            new Thread(StartProcess).Start();
        }

        /// <summary>
        /// The order of the steps matters. Settings load before anything that reads
        /// GeneralSettings, the instance cache initializes before executors are built from it, and
        /// executors start before the threads that wait on or feed their queues.
        /// </summary>
        public static void StartProcess()
        {
            // The registry read sits outside the try below. A missing key or a missing Version
            // value throws out of StartProcess without logging a fatal error or calling Stop.
            string registrySubKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + "\\Connector";
            var registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registrySubKey, false);
            var version = registryKey.GetValue("Version").ToString();
            _log.Debug($"Versão da Solução e-Forms: {version}");
            
            _log.Debug("Serviço iniciando...");

            IOutputConnectionService oConSrv = (IOutputConnectionService)ServiceFactory.Instance.Factory.GetService(ServiceConst.OutputConnection);
            IConnectorInstanceService cInsSrv = (IConnectorInstanceService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ConnectorInstance);
            IConfigService cnfSrv = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
            var ds = oConSrv.FindAllFormsConnections();
            // ToTable(true, "DESTADDRESS") keeps only that column and removes duplicate rows, so
            // each destination address appears once.
            _tbFormsConn = ds.Tables[0].DefaultView.ToTable(true, "DESTADDRESS");

            try
            {
                _log.Debug("Carregando configurações de proxy...");
                // Proxy and general settings load first because the later steps read
                // GeneralSettings for the certificate API address, CentralConfig and
                // FrontEndConfig.
                ProxyManager.LoadProxySettings();

                _log.Debug("Carregando configurações gerais...");
                GeneralSettings.Instance.Load();

                GeneralSettingsCacheManager.InitializeCacheMonitor(ServiceConfigInitializerEnum.ConnectorService);

                _log.Debug("Carregando instância do Connector Service...");
                _log.DebugFormat("Instância carregada: {0}, ID: {1}", OutCacheManager.Instance.ConnectorInstance.Name,
                    OutCacheManager.Instance.ConnectorInstance.Id);

                _log.Debug("Inicializando gerenciador de certificados...");
                // The certificates manager gets the Web API address and object expiration minutes
                // from the general settings that were just loaded.
                Security.CertificatesManager.Instance.LoadConfiguration(_log, new Security.CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi,
                    GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes));

                _log.Debug("Inicializando monitoramento do cache de certificados...");
                CertificatesCacheManager.Instance.Initialize();

                _log.Debug("Incializando cache da instância...");
                // InitializeExecutors and InitializeEventExecutors read ConnectorInstance job
                // lists from this cache and fill its thread dictionaries, so it must be
                // initialized before them.
                OutCacheManager.Instance.Initialize();

                _log.Debug("Iniciando processamento dos executores de saída...");
                InitializeExecutors();

                _log.Debug("Iniciando processamento dos executores de evento...");
                InitializeEventExecutors();

                _log.Debug("Iniciando thread de inicialização a quente de novos executores");
                // Because _cacheTime starts at DateTime.MinValue, the monitor's first pass usually
                // calls both initializers again. Ids started just above already have dictionary
                // entries and are skipped.
                NewExecutorsMonitorStart();

                _log.Debug("Iniciando thread de criação de novos documentos...");
                GenerateNewDocuments.StartThread();

                _log.Debug("Iniciando thread de busca de processos de integração pendentes na base...");
                PendingProcessDatabaseMonitor pendingProcessDatabaseMonitor = new PendingProcessDatabaseMonitor();
                pendingProcessDatabaseMonitor.Start();

                _log.Debug("Iniciando thread de reprocessamento automático de documentos rejeitados...");
                ReprocessRejectedDococumentsManager reprocesser = new ReprocessRejectedDococumentsManager();
                reprocesser.Start();

                // The SEFAZ status manager and RegisterConsultManager run only in a central
                // environment. The DF-e manifestation manager further down runs only outside one.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _log.Debug("Iniciando thread de consulta de status de serviços da SEFAZ...");
                    var statusManager = new SefazServiceStatusManager();
                    statusManager.Start();
                }
                
                // A null FrontEndConfig counts as false here.
                if (GeneralSettings.Instance.FrontEndConfig?.UseFrontEndSecondModel ?? false)
                {
                    JalvaTec.eForms.Services.IntegrationRejectedDocumentsManager.Instance.Start();
                }

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    RegisterConsultManager.Instance.Start();
                }

                RecopiSendManager manager = new RecopiSendManager();
                manager.Start();

                // The reader thread waits on the InRecovery flags of the executors registered
                // above, so it has to start after them.
                ReadDBInputStart();

                // StartRemoting only arms a one-second timer. The channel is registered later, on
                // the timer's thread.
                StartRemoting();
                StartGC();
                StartRepositoryOrganizer();
                // The EPEC manager receives the live AllExecutorsThreads dictionary, not a copy,
                // so it can see executors added later by the monitor.
                StartEPECPendingSyncManager();
                StartOutputConnectionManager();

                FSDAPrintBlockerManager.Instance.Start();

                //Apenas o serviço designado a instância de ID 1 irá orquestrar a transferencia de arquivos de eventos de MDFe
                if (OutCacheManager.Instance.ConnectorInstance.ControlId == 1)
                {
                    JalvaTec.eForms.Services.Tools.EventMessageTransfer.EventMessageTransfer eventMessageTransfer = new JalvaTec.eForms.Services.Tools.EventMessageTransfer.EventMessageTransfer();
                    eventMessageTransfer.StartTransferMessages();
                }

                // Gerenciador que recupera Manifestações do destinatário para novas NFes de saída emitidas em jobs NFe
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _log.Debug("Iniciando thread de gerenciamento de Manifestações de Destinatário via DF-e para jobs NF-e de Saída...");

                    var nfeDownloadDocBySchemaManager = new JalvaTec.eForms.Services.Business.DFeService.Manager.DFeManifestationManager(OutCacheManager.Instance.ConnectorInstance);
                    nfeDownloadDocBySchemaManager.Start();
                }

                JalvaTec.eForms.Services.Business.DocNumberFailure.DocNumberFailureManager.Instance.Start();
            }
            catch (Exception Exc)
            {
                // A startup exception is logged as fatal and written to the event viewer, and then
                // Stop runs. Threads already started in this block stay up, and the ones that
                // check InstanceIsAlive end on their next check.
                _log.FatalFormat("Erro iniciando serviço. Detalhes {0}", Exc.FormatExceptionMsg());
                uUtil.WriteExceptionOnEventViewer(Exc, "Connector Service");
                Stop();
            }
        }

        /// <summary>
        /// Starts one ThreadJob for each ThreadTorrelioJobs entry whose id has no entry in
        /// AllExecutorsThreads. Startup and NewExecutorsMonitor both call it, and repeated calls
        /// start only executors not yet registered.
        /// </summary>
        private static void InitializeExecutors()
        {
            var executorsRunning = OutCacheManager.Instance.AllExecutorsThreads.Keys;
            
            var jobVoList = OutCacheManager.Instance.ConnectorInstance.ThreadTorrelioJobs;
            
            // The filter leaves out ids that already have a thread, so a job already running is
            // never started twice.
            var jobsToRun = jobVoList.Where(x => !executorsRunning.Contains(x.id));

            // Processes of the new executors are reset before their threads start. The call blocks
            // until the reset succeeds or the instance stops.
            ResetProcess(jobsToRun.Select(x => x.id).ToList(), false);

            foreach (ThreadTORRELIOJobVO vo in jobsToRun)
            {
                _log.DebugFormat("Iniciando o executor: {0}", vo.id);

                var job = new ThreadJob(vo);
                // As background threads, executors do not keep the process alive on their own.
                job.MainThread.IsBackground = true;
                job.MainThread.Start();

                // The thread is stored under ExecuterID. The filter above and AddProcess look
                // entries up by the job's id.
                OutCacheManager.Instance.AllExecutorsThreads[job.ExecuterID] = job;
            }
        }

        /// <summary>
        /// Does the same as InitializeExecutors for event executors, using EventsExecutorJob and
        /// AllEventExecutorsThreads, and resets with isEvt set to true.
        /// </summary>
        private static void InitializeEventExecutors()
        {
            var eventExecutorsRunning = OutCacheManager.Instance.AllEventExecutorsThreads.Keys;

            var jobVoList = OutCacheManager.Instance.ConnectorInstance.EventsExecutors;

            var jobsToRun = jobVoList.Where(x => !eventExecutorsRunning.Contains(x.id));

            ResetProcess(jobsToRun.Select(x => x.id).ToList(), true);

            foreach (EventsExecutorVO vo in jobsToRun)
            {
                var job = new EventsExecutorJob(vo);
                _log.DebugFormat("Iniciando o executor de eventos: {0}", vo.name);
                job.MainThread.IsBackground = true;
                job.MainThread.Start();
                OutCacheManager.Instance.AllEventExecutorsThreads[job.ExecutorID] = job;
            }
        }

        /// <summary>
        /// Loops until the reset call returns or InstanceIsAlive turns false. While
        /// DataBaseFailManager reports the database offline, it sleeps 10 seconds without calling
        /// the service. A DataBaseException is recorded with DataBaseFailManager and the event
        /// viewer, and any other exception only with the event viewer. Both cases retry at once
        /// unless the database is by then marked offline.
        /// </summary>
        public static void ResetProcess(List<int> executorsIds, bool isEvt)
        {
            var processPersistenceService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            while (InstanceIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Thread.Sleep(10000);
                    continue;
                }

                try
                {
                    // An empty id list skips the service call and falls through to the break,
                    // although the offline wait above still applies.
                    if (executorsIds.Any())
                    {
                        // isEvt chooses between resetting by output executor id and resetting by
                        // event executor id.
                        if (!isEvt)
                            processPersistenceService.ResetProcessByExecutorId(executorsIds);
                        else
                            processPersistenceService.ResetProcessByEventExecutorId(executorsIds);
                    }
                }
                catch (DataBaseException dbException)
                {
                    DataBaseFailManager.Instance.AddNewException("Reset de processos de integração", dbException);
                    uUtil.WriteExceptionOnEventViewer(dbException, "Connector Service");
                    continue;
                }
                catch (Exception Exc)
                {
                    uUtil.WriteExceptionOnEventViewer(Exc, "Connector Service");
                    continue;
                }

                // Reached only when the try block completes without an exception.
                break;
            }
        }

        /// <summary>
        /// Polls every 500 ms. When the instance cache reports a time later than the last one
        /// handled, it starts executors for any new output and event job entries.
        /// </summary>
        private static void NewExecutorsMonitor()
        {
            while (InstanceIsAlive)
            {
                if (_cacheTime < OutCacheManager.Instance.InstanceCacheTime)
                {
                    InitializeExecutors();

                    InitializeEventExecutors();

                    // The time is recorded after both initializers finish, so the same cache
                    // refresh is not handled again.
                    _cacheTime = OutCacheManager.Instance.InstanceCacheTime;
                }

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Clears the stop flag first so that the polling loops end, then unregisters the remoting
        /// channel. Any failure, including a channel that was never registered, is only logged.
        /// </summary>
        public static void Stop()
        {
            InstanceIsAlive = false;
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            log.Debug("Finalizando os processamentos da instância...");

            try
            {
                ChannelServices.UnregisterChannel(_tcpChannelRemoting);
            }
            catch (Exception Exc)
            {
                log.ErrorFormat("Erro fechando canal remoting. Detalhes {0}", Exc.FormatExceptionMsg());
            }


        }
        
        /// <summary>
        /// Runs NewExecutorsMonitor on a background thread so that it ends with the process.
        /// </summary>
        private static void NewExecutorsMonitorStart()
        {
            var newExecutorsMonitor = new Thread(NewExecutorsMonitor)
            {
                IsBackground = true,
                Name = "TME",
                Priority = ThreadPriority.Normal
            };

            newExecutorsMonitor.Start();
        }

        /// <summary>
        /// The first split runs one interval after startup, not at startup.
        /// </summary>
        private static void StartRepositoryOrganizer()
        {
            _timerRepository = new System.Timers.Timer();
            _timerRepository.Interval = 86400000; // Checa a cada 24 horas
            // Setting Enabled to true already starts the timer, so the Start call below has no
            // further effect.
            _timerRepository.Enabled = true;
            _timerRepository.Elapsed += new ElapsedEventHandler(_timerRepository_Elapsed);
            _timerRepository.Start();
        }

        private static void StartGC()
        {
            _timer = new System.Timers.Timer();
            // Forces a full garbage collection every 40 seconds from a thread-pool timer callback.
            _timer.Interval = 40000;
            _timer.Enabled = true;
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            _timer.Start();
        }

        /// <summary>
        /// The first tick, about one second later, runs RegisterRemotingChannel, which stops this
        /// timer. Registration and its retries therefore stay off the startup thread.
        /// </summary>
        private static void StartRemoting()
        {
            _timerRemoting = new System.Timers.Timer();
            _timerRemoting.Interval = 1000;
            _timerRemoting.Enabled = true;
            _timerRemoting.Elapsed += new ElapsedEventHandler(_timerRemoting_Elapsed);
            _timerRemoting.Start();            
        }

        private static void StartOutputConnectionManager()
        {
            // Checks the output connections on a background thread that ends with the process.
            var outputConnectionThread = new Thread(OutputConnectionManager.Instance.CheckOutputConnections)
            {
                IsBackground = true,
                Name = "TOCM",
                Priority = ThreadPriority.Normal
            };

            outputConnectionThread.Start();
        }

        private static void StartEPECPendingSyncManager()
        {
            // The lambda reads AllExecutorsThreads when the thread runs. BelowNormal priority
            // ranks it under the other startup threads.
            var epecThread = new Thread(() => EPECPendingSyncManager.Instance.Start(OutCacheManager.Instance.AllExecutorsThreads))
            {
                IsBackground = true,
                Name = "TEPS",
                Priority = ThreadPriority.BelowNormal
            };

            epecThread.Start();
        }

        private static void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            GC.Collect();
        }

        private static void _timerRemoting_Elapsed(object sender, ElapsedEventArgs e)
        {
            RegisterRemotingChannel();
        }

        /// <summary>
        /// Método responsável pela organização dos documentos em pastas de acordo com a quantidade armazenada em cada diretório.
        /// O objetivo dessa funcionalidade é organizar o repositório para melhorar a performace e quantidade de documentos armazenáveis.
        /// </summary>
        private static void _timerRepository_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Union drops ids that appear in both the output and the event job lists, so each
            // folder is processed once.
            var outJobIds = OutCacheManager.Instance.GetAllOutJobs().Select(x => x.id);
            var eventJobIds = OutCacheManager.Instance.GetAllEventJobs().Select(x => x.id);

            foreach (var jobId in outJobIds.Union(eventJobIds))
            {
                try
                {
                    // Only the current month's folder is split. For job 12 the path is <work
                    // folder>\Repositorio\Entradas\12\<yy>\<MM>, with the current two-digit year
                    // and month.
                    var path = Path.Combine(RegConfig.Instance.PathWorkFolder, "Repositorio\\Entradas\\" + jobId.ToString() + "\\" + DateTime.Now.ToString("yy") + "\\" + DateTime.Now.ToString("MM"));
                    if (Directory.Exists(path))
                    {
                        // Only *.xml files directly in the folder are counted. Files already moved
                        // into numbered subfolders are not counted again.
                        var files = Directory.GetFiles(path, "*.xml");
                        if (files.Length >= 2000)
                        {
                            var listFiles = new List<string>(files);

                            // Moves batches of exactly 2000 files, and fewer than 2000 stay in
                            // place. For example, 4500 files become two new folders of 2000 each,
                            // and 500 remain.
                            while (listFiles.Count >= 2000)
                            {
                                // Picks the lowest unused positive number. With folders 1 and 2
                                // present, the new folder is 3, and if 2 is missing while 3
                                // exists, 2 is reused.
                                var pathSub = 1;
                                while (Directory.Exists(Path.Combine(path, pathSub.ToString())))
                                    pathSub++;

                                var baseFolder = Path.Combine(path, pathSub.ToString());
                                Directory.CreateDirectory(baseFolder);

                                for (int i = 0; i < 2000; i++)
                                {
                                    // Always takes the head of the list and then removes it. An
                                    // exception from File.Move ends this job's pass in the empty
                                    // catch, and the next job continues.
                                    var origDir = listFiles[0];
                                    var destDir = Path.Combine(baseFolder, Path.GetFileName(origDir));

                                    File.Move(origDir, destDir);
                                    listFiles.Remove(origDir);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Stops the triggering timer so that no further ticks start another registration. It then
        /// retries every 60 seconds until a TCP channel binds on the instance's RemotingPort.
        /// RemotingImpl is exposed under the URI "RemotingImpl" in SingleCall mode, so each remote
        /// call is served by a new RemotingImpl object. Each failure is written to the log and to
        /// the Windows event log under a source that includes the instance ControlId.
        /// </summary>
        private static void RegisterRemotingChannel()
        {
            _timerRemoting.Stop();
            var bound = false;
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            while (!bound)
            {
                try
                {
                    _tcpChannelRemoting = new TcpServerChannel("RemotingImpl", OutCacheManager.Instance.ConnectorInstance.RemotingPort);
                    ChannelServices.RegisterChannel(_tcpChannelRemoting, false);
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingImpl), "RemotingImpl",
                                                                       WellKnownObjectMode.SingleCall);
                    bound = true;
                    log.DebugFormat("Canal do remoting registrado com sucesso na porta {0}", OutCacheManager.Instance.ConnectorInstance.RemotingPort);
                }
                catch (Exception Exc)
                {
                    log.ErrorFormat("Erro tentando registrar canal remoting na porta {0}. Detalhes {1}", OutCacheManager.Instance.ConnectorInstance.RemotingPort, Exc.FormatExceptionMsg());
                    EventLog.WriteEntry("JalvaTec Connector Service " + OutCacheManager.Instance.ConnectorInstance.ControlId, Exc.FormatExceptionMsg(), EventLogEntryType.Error);
                    Thread.Sleep(60000);
                }
            }

            // Drops the timer reference once the channel is registered. The timer was stopped at
            // the start of this method and does not fire again.
            _timerRemoting = null;            
        }

        /// <summary>
        /// Puts a processor on the queue of the executor thread for executor.id. An
        /// EventsExecutorVO selects the event executor dictionary, and any other executor selects
        /// the output dictionary. If no thread appears within about 60 seconds, the dictionary
        /// lookup throws, the error is only logged and the processor is not queued.
        /// </summary>
        public static void AddProcess(ThreadTORRELIOJobVO executor, IProcessor processor)
        {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            int count = 0;

            try
            {
                if (executor is EventsExecutorVO)
                {
                    // Checks once per second, up to 60 times, for the executor's thread to be
                    // registered.
                    while (!OutCacheManager.Instance.AllEventExecutorsThreads.ContainsKey(executor.id) && count < 60)
                    {
                        // Aguarda no máximo 60 segundos para garantir que o processador está pronto para receber
                        // o processo a ser tratado
                        Thread.Sleep(1000);
                        count++;
                    }
                    // The processor is given its executor's QueueManager before it is queued.
                    processor.ProcessorData.QueueManager =
                        OutCacheManager.Instance.AllEventExecutorsThreads[executor.id].QueueManager;

                    // For event executors, integration processors go to IntegrationQueue and every
                    // other processor goes through QueueManager.Enqueue.
                    if (processor is IntegrationProcessor)
                    {
                        log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);

                        OutCacheManager.Instance.AllEventExecutorsThreads[executor.id].QueueManager.IntegrationQueue.Enqueue(processor);

                        log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                    }
                    else
                    {
                        log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name,
                            executor.id, executor.name);
                        OutCacheManager.Instance.AllEventExecutorsThreads[executor.id].QueueManager.Enqueue(processor);
                        log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id,
                            executor.name);
                    }

                }
                else
                {
                    // Uses the same bounded 60-second wait as the event branch, against the output
                    // executor dictionary.
                    while (!OutCacheManager.Instance.AllExecutorsThreads.ContainsKey(executor.id) && count < 60)
                    {
                        // Aguarda no máximo 60 segundos para garantir que o processador está pronto para receber
                        // o processo a ser tratado
                        Thread.Sleep(1000);
                        count++;
                    }

                    processor.ProcessorData.QueueManager =
                        OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager;
                    // Checks run in order and the first match wins. Forms sends go to PrintQueue.
                    // NFe and MDFe sends, NFe cancel events and CCe go through
                    // QueueManager.Enqueue. Cancel, nullify and cancel-or-inut go to CanInuQueue.
                    // Integration goes to one of two queues. Cold send events go to ColdQueue, and
                    // everything else goes to FilterQueue.
                    if (processor is FormsSendProcessor)
                    {
                        log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);
                        OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.PrintQueue.Enqueue(processor);
                        log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                    }
                    else if (processor is NFeSendProcessor || processor is MDFeSendProcessor)
                    {
                        log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);
                        OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.Enqueue(processor);
                        log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                    }
                    else if (processor is NFeCancelProcessor || processor is NFeNullifyProcessor || processor is NFeCancelOrInutProcessor)
                    {
                        log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);
                        OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.CanInuQueue.Enqueue(processor);
                        log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                    }
                    else if (processor is IntegrationProcessor)
                    {
                        // Integration processes of type IntegrationConsult or
                        // IntegrationConsultEvent use ConsultIntegrationQueue, and all other
                        // integration types use IntegrationQueue.
                        if (processor.ProcessorData.ProcessType.IsEqualsAny(ProcessorEnum.IntegrationConsult, ProcessorEnum.IntegrationConsultEvent))
                        {
                            log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);
                            OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.ConsultIntegrationQueue.Enqueue(processor);
                            log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                        }
                        else 
                        {
                            log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);
                            OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.IntegrationQueue.Enqueue(processor);
                            log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                        }
                    }
                    else if (processor is ColdSendEventProcessor)
                    {
                        log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);
                        OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.ColdQueue.Enqueue(processor);
                        log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                    } 
                    else if (processor is NFeCancelEventProcessor || processor is NFeCCeProcessor)
                    {
                        log.DebugFormat("Adicionando processo de {0} a fila. Executor: {1} - {2}.", processor.Name, executor.id, executor.name);
                        OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.Enqueue(processor);
                        log.DebugFormat("Processo de {0} adicionado a fila do executor {1} - {2}.", processor.Name, executor.id, executor.name);
                    }
                    else
                    {
                        // Any processor type not matched above lands here, and this branch writes
                        // no log line.
                        OutCacheManager.Instance.AllExecutorsThreads[executor.id].QueueManager.FilterQueue.Enqueue(processor);
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller gets no signal of the failure, so a processor that fails here is
                // simply not queued.
                log.Error("Erro ao adicionar o processo na fila . Detalhes: " + ex.ToString());
            }
        }

        private static void ReadDBInputStart()
        {
            // A background thread, so waiting for recovery never blocks startup or shutdown.
            _readingDBThread = new Thread(ReadDBFiles)
            {
                IsBackground = true,
                Name = "TLB",
                Priority = ThreadPriority.Normal
            };

            _readingDBThread.Start();
        }

        /// <summary>
        /// Checks every 2 seconds until no executor reports InRecovery, then starts the database
        /// input manager once. Output executors are checked first, and event executors are checked
        /// only when no output executor is still recovering.
        /// </summary>
        private static void ReadDBFiles()
        {
            var InRecovery = true;

            // Output executors are copied once on entry, so ones registered later are not waited
            // on. Event executors are read live on every pass.
            var threads = new List<ThreadJob>(OutCacheManager.Instance.AllExecutorsThreads.Values);
            
            while (InRecovery)
            {
                // Cleared at the start of each pass and set again only when some executor is still
                // recovering.
                InRecovery = false;

                foreach (var t in threads)
                {
                    if (t.InRecovery)
                    {
                        InRecovery = true;
                        Thread.Sleep(2000);
                        break;
                    }
                }

                if (!InRecovery)
                {
                    foreach (var t in OutCacheManager.Instance.AllEventExecutorsThreads.Values)
                    {
                        if (t.InRecovery)
                        {
                            InRecovery = true;
                            Thread.Sleep(2000);
                            break;
                        }
                    }
                }
            }

            // Runs only after a pass in which no output or event executor reported recovery.
            _dbInputManager.Start();
        }
    }

    /// <summary>
    /// The thread that issues the new NF-e documents the monitor asked for (TBAUTOMATE rows of this connector instance,
    /// with their numbering, contingency type and justification): each one becomes a new log document and send process
    /// built from the original send process by the automate service, is queued on its job's executor as the pending
    /// processes are, and its request row is then removed. A row that fails stays for the next pass.
    /// </summary>
    public static class GenerateNewDocuments
    {
        private static readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        public static void StartThread()
        {
            // The thread is background, so it does not keep the process running.
            var thread = new Thread(Run) { IsBackground = true, Name = "GenerateNewDocuments" };
            thread.Start();
        }

        private static void Run()
        {
            // The services are resolved once and reused for the life of the thread.
            var automateService = (IAutomateService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Automate);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var logDocumentService = (JalvaTec.Services.Business.LogDocument.ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);

            while (Manager.InstanceIsAlive)
            {
                try
                {
                    // Requests are queried for this instance's Id every 5 seconds.
                    DataSet requests = automateService.FindDocumentsToGnerateNew(OutCacheManager.Instance.ConnectorInstance.Id);
                    foreach (DataRow row in requests.Tables[0].Rows)
                    {
                        // The row ID is used in log messages and is the key later passed to
                        // Delete.
                        long automateId = Convert.ToInt64(row["ID"]);
                        try
                        {
                            // PROCESSDATAID leads to the NFeSend process id, which is then loaded
                            // as the base send process.
                            long baseProcessId = processService.GetProcess(ProcessorEnum.NFeSend, Convert.ToInt64(row["PROCESSDATAID"]));
                            NewProcessVO baseSendProcess = processService.GetProcess(baseProcessId);
                            // The job is matched on the base process's JobID among all output
                            // jobs. A missing process or job skips the row without deleting it, so
                            // the row is read again on every pass.
                            TorrelioJobVO job = baseSendProcess == null ? null : OutCacheManager.Instance.GetAllOutJobs().FirstOrDefault(x => x.id == baseSendProcess.JobID);
                            if (job == null)
                                continue;

                            _log.DebugFormat("Gerando novo documento a partir do documento {0} (automatização {1}).", baseSendProcess.DocumentKey, automateId);
                            // KEEPNUMERICVALUES equal to 1 becomes true. A null DOCUMENTNUMBER,
                            // SERIE or XJUST becomes null, and a null TYPE becomes 0. FORCEEPEC is
                            // true only when present and true.
                            NewProcessVO newProcess = automateService.CreateNewLogDocumentAndProcess(
                                Convert.ToInt32(row["KEEPNUMERICVALUES"]) == 1, baseSendProcess, automateId, job,
                                logDocumentService.FindLogDocumentById(baseSendProcess.LogDocId),
                                row.IsNull("DOCUMENTNUMBER") ? null : Convert.ToString(row["DOCUMENTNUMBER"]),
                                row.IsNull("SERIE") ? null : Convert.ToString(row["SERIE"]),
                                row.IsNull("TYPE") ? (short)0 : Convert.ToInt16(row["TYPE"]),
                                row.IsNull("XJUST") ? null : Convert.ToString(row["XJUST"]),
                                !row.IsNull("FORCEEPEC") && Convert.ToBoolean(row["FORCEEPEC"]));

                            // A null result queues nothing, and the request row is still deleted
                            // below.
                            if (newProcess != null)
                                JalvaTec.eForms.Services.Util.ProcessorHelper.CreatePendingProcessors(newProcess, job, OutCacheManager.Instance.AllExecutorsThreads[job.ThreadTORRELIOJob.id].QueueManager);

                            // Delete runs only after the processors are queued, so any exception
                            // before it leaves the row for a retry.
                            automateService.Delete(automateId);
                        }
                        catch (Exception ex)
                        {
                            // A failing row is logged and the loop moves on to the next row.
                            _log.ErrorFormat("Erro ao gerar novo documento da automatização {0}: {1}", automateId, ex.FormatExceptionMsg());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed request query is logged, and the loop tries again after the pause.
                    _log.ErrorFormat("Erro ao buscar documentos a serem gerados novamente: {0}", ex.FormatExceptionMsg());
                }

                // The 5-second pause also follows errors, which limits retries of failing rows to
                // one attempt per pass.
                Thread.Sleep(5000);
            }
        }
    }
}
