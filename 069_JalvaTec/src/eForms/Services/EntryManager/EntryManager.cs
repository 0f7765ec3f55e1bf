/*
 * Starts and supervises the entry documents service. Start blocks until no other process with this
 * instance's service name remains, then runs StartProcess on a new thread. StartProcess logs the
 * installed version, waits for the database, loads proxy settings, general settings, the entry
 * cache and the certificate configuration, then starts an EntryExecutorJob for each qualifying
 * executor along with monitor, input and manager threads. NewExecutorsMonitor adds jobs when the
 * entry cache reports a newer load time. The static InstanceIsAlive flag is the shared stop
 * signal: Stop clears it, and the loops here and in EntryExecutorJob watch it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.Services.Cache.Certificates;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Cache.GlobalSettings;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.Security;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager;
using JalvaTec.eForms.Services.Business.InputConnection;
using JalvaTec.eForms.Services.Business.EntryDestManifestation;
using System.Diagnostics;
using Microsoft.Win32;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.EntryManager
{
    public class EntryManager
    {
        #region PrivateProp

        ILog _log;
        /// <summary>
        /// Load time of the entry cache last acted on; NewExecutorsMonitor compares it with
        /// InstanceCacheTime to decide when to look for new executors.
        /// </summary>
        private DateTime _currentCacheTime;
        Dictionary<long, List<TorrelioEntryJobVO>> executors = new Dictionary<long, List<TorrelioEntryJobVO>>();
        #endregion
        #region Public Prop
        /// <summary>
        /// Static and public, so one flag covers the whole process; the new-executor monitor and
        /// every EntryExecutorJob worker loop read it without locking, and Stop sets it false.
        /// </summary>
        public static bool InstanceIsAlive = true;
        #endregion
        #region Business

        /// <summary>
        /// CheckAvailabilityToStart runs on the caller's thread, so Start does not return while
        /// another process with the same name is running. The work thread keeps the default
        /// foreground setting, unlike the helper threads.
        /// </summary>
        public void Start()
        {
            #region Log Factory.
            LogFactory.CurrentService = CurrentService.EntryDocumentsService;
            // Pega instancia de criação de arquivos de log.
            _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            #endregion

            // Verifica se não existe outro serviço em execução (caso aplicável)
            CheckAvailabilityToStart();

            // Start tread work routines
            Thread mainThread = new Thread(StartProcess);
            mainThread.Start();
        }

        private void CheckAvailabilityToStart()
        {
            string serviceName = "JalvaTec.eForms.EntryDocumentsService";
            var instanceId = CacheHelper.DiscoverCurrentInstanceId("JalvaTec.eForms.EntryDocumentsService.", 42);

            // For instance 3 the process name becomes "JalvaTec.eForms.EntryDocumentsService.3". At
            // -1 the name has no suffix.
            if(instanceId > -1)
                serviceName = serviceName + "." + instanceId;
            

            // wait others services availability
            while (Process.GetProcessesByName(serviceName).Length > 1)
            {
                // GetProcessesByName also counts the current process when its name matches, so the
                // loop ends once at most one process with that name is left, rechecking every 2 s.
                Thread.Sleep(2000);
            }
        }
        /// <summary>
        /// Verifica a disponibilidade do banco de dados, aguardando o retorno
        /// da falha (caso existente).
        /// </summary>
        private void CheckDatabaseAvailability()
        {
            _log.Debug("Verificando disponibilidade do banco de dados...");


            // Loop flag: it starts true and is cleared only after OpenConnection succeeds, so the
            // method returns only once a connection opens.
            var connectionIsOpen = true;

            while (connectionIsOpen)
            {
                try
                {
                    _log.Debug("Tentando conexão com o banco de dados...");


                    var connection = DatabaseContext.Instance.Provider.CreateConnection(null);
                    DatabaseContext.Instance.Provider.OpenConnection(connection);

                    _log.Debug("Banco de dados disponível");

                    connectionIsOpen = false;
                }
                catch (Exception excep)
                {
                    _log.ErrorFormat("Banco de dados indisponível - Erro: {0}", excep.Message);
                    // Every failure is retried every 10 s with no limit, so StartProcess stays
                    // here until the database answers.
                    Thread.Sleep(10000);
                }
            }
        }

        public void Stop()
        {
            // Clearing the flag does not interrupt running threads; each loop leaves at its next
            // condition check.
            InstanceIsAlive = false;
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            log.Debug("Finalizando os processamentos da instância...");
        }

        private void StartProcess()
        {
            #region Status da Aplicação            
            // Opened read-only from the Connector subkey under DomainManager's VirtualPath in the
            // local machine hive.
            var varEversion = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", false);
            var VersaoApp = varEversion.GetValue("Version").ToString();
            _log.Debug("Versão da Solução e-Forms: " + VersaoApp);

            #endregion

            _log.Debug("Serviço iniciando...");

            // Verifica a disponibilidade do banco de dados
            CheckDatabaseAvailability();

            // Order matters: general settings are loaded before GeneralSettingsCacheManager and
            // the certificate setup read them, and the entry cache is initialized before its load
            // time is captured and executors are read from it.
            try
            {
                _log.Debug("Carregando configurações de proxy...");
                // Carrega cfg de proxy
                ProxyManager.LoadProxySettings();

                // Carrega configurações gerais
                _log.Debug("Carregando configurações gerais...");
                GeneralSettings.Instance.Load();

                GeneralSettingsCacheManager.InitializeCacheMonitor(ServiceConfigInitializerEnum.DfeService);

                // Carrega a instância cfg.
                _log.Debug("Carregando instância do Entry Documents Service...");
                EntryCacheManager.Instance.Initialize();

                // Captured right after Initialize, so the monitor reacts only to cache loads newer
                // than this one.
                _currentCacheTime = EntryCacheManager.Instance.InstanceCacheTime;

                _log.DebugFormat("Instância carregada: {0}, ID: {1}", EntryCacheManager.Instance.EntryInstance.Name, EntryCacheManager.Instance.EntryInstance.Id);

                _log.Debug("Inicializando gerenciador de certificados...");
                CertificatesManager.Instance.LoadConfiguration(_log, new CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi,
                                                                                              GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes));

                _log.Debug("Inicializando monitoramento do cache de certificados...");
                CertificatesCacheManager.Instance.Initialize();

                #region Inicia Jobs no Executores

                _log.Debug("Iniciando o processamento dos executores...");
                InitilizeExecutors();

                NewExecutorsMonitorStart();

                ReadDBInputStart();
                ReadFileInputStart();

                EntryReprocessRejectedDococumentsManager.Instance.Start();

                NFeDFeConsultManager.Instance.Start();
                MDFeDFeConsultManager.Instance.Start();
                CTeDFeConsultManager.Instance.Start();
                CTeOSDFeConsultManager.Instance.Start();

                DFeEntryServiceUnprocessEventManager.Instance.Start();

                EntryDestNegativeManifestationManager.Instance.Start();

                // The cold report manager starts only outside a central ambient and only when
                // ColdConfig.UpdateReport is set.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && GeneralSettings.Instance.ColdConfig.UpdateReport)
                {
                    ColdUpdateManagerReport.Instance.Start();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any startup failure is written to the event viewer and ends the instance by
                // clearing InstanceIsAlive, which also stops any executor workers started above.
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex);

                // Finaliza o serviço, pois não foi possível inicializa-lo corretamente
                Stop();
            }
        }

        private void InitilizeExecutors()
        {
            // Deferred query, evaluated again for each candidate, so a job added earlier in this
            // same loop counts as running. Example: an instance that lists a qualifying executor
            // id 5 twice starts it once.
            var executorsRunning = EntryCacheManager.Instance.EntryExecutorJobList.Select(y => y.Executor.id);

            var executorsToRun = EntryCacheManager.Instance.EntryInstance.EntryExecutors.Where(x => !executorsRunning.Contains(x.id));

            foreach (EntryExecutorVO newExecutor in executorsToRun)
            {
                EntryExecutorJob entryExecutorJob = new EntryExecutorJob(newExecutor);

                // Only executors holding a TorrelioEntryJobVO or TorrelioEntryMDFeJobVO job are
                // started and recorded. Others are not added to the list, so every later call
                // examines them again.
                if (newExecutor.TorrelioJobs.Any(y => y is TorrelioEntryJobVO) ||
                    newExecutor.TorrelioJobs.Any(y => y is TorrelioEntryMDFeJobVO))
                {
                    _log.DebugFormat("Iniciando o executor: {0}", newExecutor.name);

                    entryExecutorJob.MainThread.IsBackground = true;
                    entryExecutorJob.MainThread.Start();

                    EntryCacheManager.Instance.EntryExecutorJobList.Add(entryExecutorJob);
                }
            }
        }

        private void NewExecutorsMonitor()
        {
            while (InstanceIsAlive)
            {
                if (_currentCacheTime < EntryCacheManager.Instance.InstanceCacheTime)
                {
                    // Jobs whose ExecutorIsAlive is false are removed first, so the
                    // InitilizeExecutors call that follows can start an executor with the same id
                    // again.
                    EntryCacheManager.Instance.EntryExecutorJobList.RemoveAll(x => x.MainThread == null || !x.ExecutorIsAlive);
                    InitilizeExecutors();
                    _currentCacheTime = EntryCacheManager.Instance.InstanceCacheTime;
                }

                // With a 10 s poll, a cache reload is noticed within about 10 s.
                Thread.Sleep(10000);
            }
        }

        private void NewExecutorsMonitorStart()
        {
            Thread mainThread = new Thread(NewExecutorsMonitor);
            mainThread.IsBackground = true;
            mainThread.Name = "TME";
            mainThread.Priority = ThreadPriority.Normal;
            mainThread.Start();
        }

        private void ReadDBInputStart()
        {
            // Helper threads are background threads named TLB and TLF at normal priority; each
            // runs one input manager's Start.
            Thread mainThread = new Thread(ReadDBFiles);
            mainThread.IsBackground = true;
            mainThread.Name = "TLB";
            mainThread.Priority = ThreadPriority.Normal;
            mainThread.Start();
        }

        private void ReadDBFiles()
        {
            var inputFileCenter = new EntryDataBaseInputManager();
            inputFileCenter.Start();            
        }

        private void ReadFileInputStart()
        {
            Thread mainThread = new Thread(ReadFiles);
            mainThread.IsBackground = true;
            mainThread.Name = "TLF";
            mainThread.Priority = ThreadPriority.Normal;
            mainThread.Start();
        }

        private void ReadFiles()
        {
            var inputFileCenter = new EntryFileInputManager();
            inputFileCenter.Start();            
        }

        #endregion Business
    }
}
