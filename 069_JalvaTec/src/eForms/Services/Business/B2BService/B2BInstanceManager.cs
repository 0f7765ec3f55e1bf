/*
 * Runs a background service that loads active jobs, groups them by the email server of their
 * accounts, and keeps one worker thread per server, named "TBP_" plus the server id. Start
 * launches two threads. StartProcess waits for the database, loads settings, loads the job list
 * and then becomes the alert loop. JobListUpdater polls a cache timestamp and reloads the jobs
 * when it changes. Each reload snapshots the previous list, then UpdateServerList aborts either
 * the one server thread flagged in the cache or all of them, and StartB2BProcessor starts threads
 * for servers that have none. All state is static and shared by these threads, and Stop only
 * clears InstanceIsAlive so the polling loops end.
 */
using log4net;
using Microsoft.Win32;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Cache;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    /// <summary>
    /// Every field and property below is static, so all instances share them, and each constructor
    /// call reassigns the logger and services and replaces threadList and oldJobList.
    /// </summary>
    public class B2BInstanceManager
    {
        /// <summary>
        /// Replaced on each StartB2BProcessor call with one processor per email server found in
        /// JobList.
        /// </summary>
        public static List<B2BProcessor> _b2bProcessorList;
        public static List<B2BProcessor> _b2bAlertList;
        /// <summary>
        /// Holds the server worker threads. Their names, "TBP_" plus the server id, are the only
        /// way UpdateServerList and StartB2BProcessor match a thread to a server.
        /// </summary>
        public static List<Thread> threadList;
        private IProcessService _processService;
        public static IConfigService _configService;
        public static IEmailService _emailService;
        public static ILog _log;
        private static ITorrelioJobService _jobService;
        public static Timer _refreshTimer;
        /// <summary>
        /// Guards AlertJobList between the timer callback that replaces it and the alert loop that
        /// reads it.
        /// </summary>
        private static object _lockJobs = new object();

        public static List<TorrelioJobVO> JobList { get; private set; }
        /// <summary>
        /// Snapshot of JobList taken just before each reload. On the first load it stays empty
        /// because JobList is still null.
        /// </summary>
        public static List<TorrelioJobVO> oldJobList { get; private set; }
        /// <summary>
        /// Stays null until the first RefreshPrintBlockJobs call succeeds, and
        /// StartB2BAlertProcessor waits on that.
        /// </summary>
        public static List<TorrelioJobVO> AlertJobList { get; private set; }
        public static bool JobListUpdateInProgress { get; set; } = false;
        public static bool ServerListUpdateInProgress { get; set; } = false;
        public static bool InstanceIsAlive { get; private set; } = false;
        /// <summary>
        /// Milliseconds between print-block job refreshes.
        /// </summary>
        public static int _jobRefreshIntervalTimer = 300000;
        /// <summary>
        /// Cache timestamp of the last job list change already handled by JobListUpdater.
        /// </summary>
        public static DateTime JobListCacheTime { get; set; } = DateTime.Now;
        public static DateTime ServerListCacheTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Construtor da instância do BO.
        /// </summary>
        public B2BInstanceManager()
        {
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();

            LogFactory.CurrentService = CurrentService.B2BService;

            _log = LogFactory.Instance.GetLogger(LogFactory.B2B);
            threadList = new List<Thread>();
            oldJobList = new List<TorrelioJobVO>();

            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
            _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            _configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
        }

        /// <summary>
        /// Inicializa a instância do BO.
        /// </summary>
        public void Start()
        {
            // Set before either thread starts, because both loops that test it would otherwise
            // exit on their first check.
            InstanceIsAlive = true;
            // With both times set to now, only cache changes stamped after startup trigger a
            // reload. The initial load is done by StartProcess.
            JobListCacheTime = DateTime.Now;
            ServerListCacheTime = DateTime.Now;

            // Inicia o thread que listará os jobs
            Thread thLists = new Thread(StartProcess);
            thLists.Name = "TLP";
            thLists.Start();

            Thread thJobListUpdater = new Thread(JobListUpdater);
            thJobListUpdater.Name = "TLR1";
            thJobListUpdater.Start();
        }

        /// <summary>
        /// Método que verifica se a lista de jobs foi alterada.
        /// </summary>
        public void JobListUpdater()
        {
            while (InstanceIsAlive)
            {
                try
                {
                    // The "B2BJobList_UpdTime" cache entry holds the time of the last job list
                    // change. A reload runs only when it is newer than the last one handled and no
                    // reload is running.
                    DateTime updateTime = CacheHelper.ReadFromCache<DateTime>("B2BJobList_UpdTime", false);

                    if (updateTime > JobListCacheTime && !JobListUpdateInProgress)
                    {
                        UpdateJobList();
                        // Advanced even when UpdateJobList failed, because UpdateJobList catches
                        // its own errors. A failed reload is therefore not retried until the cache
                        // time changes again.
                        JobListCacheTime = updateTime;
                    }
                }
                catch
                {
                    // Clears the flag after a failed cache read, so a later poll is not blocked.
                    JobListUpdateInProgress = false;
                }

                // A change is picked up within about 3 seconds plus the reload time.
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Finaliza a instância do BO.
        /// </summary>
        public void Stop()
        {
            // Ends JobListUpdater and the alert loop on their next check. The server threads in
            // threadList are not aborted here.
            InstanceIsAlive = false;
            _log.Debug("Finalizando B2B Service");
        }

        /// <summary>
        /// This method is responsible to update the job list with the new cached values. 
        /// The job list is constantly updated with information from cache. If a job is 
        /// not registered in cache during the first search, it is searched in the database 
        /// to update the cache and list information.
        /// </summary>
        public static void UpdateJobList()
        {
            try
            {
                // Set first so JobListUpdater does not start another reload while this one runs.
                JobListUpdateInProgress = true;

                if (JobList != null)
                {
                    // The snapshot is copied into the existing list before JobList is replaced, so
                    // UpdateServerList can compare old and new server ids.
                    oldJobList.Clear();
                    oldJobList.AddRange(JobList);
                }

                _log.Debug("Atualizando as informações dos Jobs para envio de e-mail com os valores em cache...");
                // The electronic kinds (NFe, CTe, MDFe): GetAllActiveTorrelioJobsByKind loads any other non-entry kind as no job.
                JobList = _jobService.GetAllActiveTorrelioJobsByKind(new int[] { (int)TorrelioJobType.NFe, (int)TorrelioJobType.CTe, (int)TorrelioJobType.MDFe, (int)TorrelioJobType.EntryNFe });
                _log.Debug("Lista de Jobs atualizada com os valores em cache.");

                // Cleared before UpdateServerList, because UpdateServerList only calls
                // StartB2BProcessor when this flag is false.
                JobListUpdateInProgress = false;
                UpdateServerList();
            }
            catch (Exception ex)
            {
                // If the job query threw, JobList keeps its previous list while oldJobList already
                // holds a copy of it.
                JobListUpdateInProgress = false;
                _log.Error("Erro ao atualizar a lista de Jobs. Detalhes: " + ex.Message);
            }
        }

        public static void UpdateServerList()
        {
            ServerListUpdateInProgress = true;

            List<int> oldServerList = new List<int>();
            List<int> newServerList = new List<int>();
            List<int> divergserverids = new List<int>();
            List<Thread> newThreadList = new List<Thread>();

            //Checa se houve alteração na configuração do B2B e caso tenha ocorrido, finaliza a thread do processamento do servidor
            _log.Debug("Buscando servidores de e-mail alterados");

            // A nonzero value in the "B2BInstance" cache entry is the id of one server whose
            // settings changed. Only that server's thread is restarted.
            long ltInstanceChk = GetServerIdFromRedis();

            if (ltInstanceChk > 0)
            {
                _log.Debug(string.Format("Atualizando thread do servidor com ID {0}.", ltInstanceChk));

                // Threads are removed from this copy rather than from threadList, since removing
                // from a List during its foreach would throw InvalidOperationException.
                newThreadList.AddRange(threadList);

                foreach (Thread th in threadList)
                {
                    // For example, a cached id of 12 matches only the thread named "TBP_12".
                    if (th.Name == "TBP_" + ltInstanceChk)
                    {
                        try
                        {
                            th.Abort();
                        }
                        catch
                        { }

                        // Abort only requests the stop. Waiting for the Aborted or Stopped state keeps the
                        // old worker of this server from running alongside the replacement that
                        // StartB2BProcessor starts under the same name.
                        while ((th.ThreadState & (ThreadState.Aborted | ThreadState.Stopped)) == 0)
                            Thread.Sleep(500);

                        newThreadList.Remove(th);
                    }
                }

                // threadList now holds every thread except the aborted one, so StartB2BProcessor
                // below restarts only that server.
                threadList.Clear();
                threadList.AddRange(newThreadList);

                // Resets the entry to 0 so later updates take the else path.
                RemoveServerIdFromRedis();
            }
            else
            {
                List<int> oldServerIds = new List<int>();
                List<int> newServerIds = new List<int>();

                //Verifica se algum lote B2B em aberto está associado a um servidor diferente do configurado atualmente para receber novos lotes B2B.
                //Caso positivo, finaliza a Thread do servidor em questão, pois não precisará mais atualizar os lotes que estão no servidor anterior.
                oldJobList.ForEach(x => { if (x is TorrelioEntryJobVO) { dynamic entryJob = x; if (!oldServerIds.Contains(entryJob?.XMLConfig.EventsNotificationsEmailAccountId)) oldServerIds.Add(entryJob?.XMLConfig.EventsNotificationsEmailAccountId); } else if (!oldServerIds.Contains(((TORRELIOEletronicJobVO)x).B2BEmailAccountId)) oldServerIds.Add(((TORRELIOEletronicJobVO)x).B2BEmailAccountId); });
                JobList.ForEach(x => { if (x is TorrelioEntryJobVO) { dynamic entryJob = x; if (!newServerIds.Contains(entryJob?.XMLConfig.EventsNotificationsEmailAccountId)) newServerIds.Add(entryJob?.XMLConfig.EventsNotificationsEmailAccountId); } else if (!newServerIds.Contains(((TORRELIOEletronicJobVO)x).B2BEmailAccountId)) newServerIds.Add(((TORRELIOEletronicJobVO)x).B2BEmailAccountId); });

                // Maps account ids to server ids. Accounts for which FindEmailServerByAccountId
                // returns null are dropped.
                oldServerIds.ForEach(id => { EmailServerVO vo = _emailService.FindEmailServerByAccountId(id); if (vo != null) oldServerList.Add(vo.Id); });
                newServerIds.ForEach(id => { EmailServerVO vo = _emailService.FindEmailServerByAccountId(id); if (vo != null) newServerList.Add(vo.Id); });

                divergserverids.AddRange(oldServerList.Where(x => !newServerList.Contains(x)).ToList());
                divergserverids.AddRange(newServerList.Where(x => !oldServerList.Contains(x)).ToList());

                newThreadList.AddRange(threadList);

                // On this path every tracked server thread is aborted and waited for.
                // StartB2BProcessor then starts a fresh thread for each server of the new JobList.
                if (threadList.Any())
                {
                    foreach (Thread th in threadList)
                    {
                        try
                        {
                            th.Abort();
                        }
                        catch
                        { }

                        while ((th.ThreadState & (ThreadState.Aborted | ThreadState.Stopped)) == 0)
                            Thread.Sleep(500);

                        newThreadList.Remove(th);
                    }
                }
                // threadList ends empty here, since every thread was removed from the copy.
                threadList.Clear();
                threadList.AddRange(newThreadList);

                ServerListUpdateInProgress = false;
            }

            // Skipped while another job list reload is running, because that reload ends with its
            // own UpdateServerList call.
            if (!JobListUpdateInProgress)
                StartB2BProcessor();
        }

        /// <summary>
        /// Este método verifica se existe serviço B2B anterior ativo e
        /// retorna o servidor lido para reiniciar as threads do processamento do servidor em questão
        /// </summary>
        public static long GetServerIdFromRedis()
        {
            // Returns 0 when the read throws, and UpdateServerList treats 0 as no server being
            // flagged.
            long ltInstanceFromRedis = 0;

            try
            {
                ltInstanceFromRedis = Convert.ToInt64(CacheHelper.ReadFromCache<long>("B2BInstance", false));
            }
            catch
            { }

            return ltInstanceFromRedis;
        }

        public static void RemoveServerIdFromRedis()
        {
            // Writing 0 clears the flag read by GetServerIdFromRedis.
            CacheHelper.WriteOnCache("B2BInstance", 0);
        }

        /// <summary>
        /// Inicializa o serviço B2B.
        /// </summary>
        private void StartProcess()
        {
            // The key path is the domain's virtual path plus "\Connector" under
            // HKEY_LOCAL_MACHINE. The version read from it is only logged.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector");
            var version = key.GetValue("Version").ToString();

            _log.Debug("Versão da Solução e-Forms: " + version);
            _log.Debug("Iniciando B2B Service");

            _log.Debug("Verificando disponibilidade do banco de dados...");
            // Retries every 10 seconds with no limit. The rest of startup, including the first job
            // load, waits until a connection opens.
            while (true)
            {
                try
                {
                    _log.Debug("Tentando conexão com o banco de dados...");
                    System.Data.IDbConnection conn = DatabaseContext.Instance.Provider.CreateConnection(null);
                    DatabaseContext.Instance.Provider.OpenConnection(conn);
                    _log.Debug("Banco de dados disponível");

                    break;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Banco de dados indisponível - Erro: " + ex.Message);
                    System.Threading.Thread.Sleep(10000);
                }
            }

            _log.Debug("Carregando configurações gerais...");
            // Loaded before the certificate manager reads CertificatesConfig and before
            // GetB2BProcessorList reads B2BConfig.EmailAccountId.
            GeneralSettings.Instance.Load();

            _log.Debug("Inicializando gerenciador de certificados...");
            CertificatesManager.Instance.LoadConfiguration(_log, new CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi, GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes));

            AlertsManager.StartThread();

            try
            {
                // Runs before the job list is loaded and before any server thread starts.
                _processService.ReturnB2BProcessStatusToNotProcessed();

                // First load. oldJobList is empty here, so unless a server is flagged in the
                // cache, the else path finds no threads to abort, and StartB2BProcessor starts one
                // thread per server.
                UpdateJobList();

                new B2BDirectoryProcessor().Process();

                // Inicia o thread de reprocessamento automático dos lotes B2B com erro
                ConfigB2BVO configB2B = _configService.GetConfig<ConfigB2BVO>(ParametersType.ParametersB2B);
                if (configB2B != null)
                {
                    if (configB2B.AutReprocessB2BError)
                    {
                        _log.Debug("Iniciando thread de reprocessamento automático de B2B processado com erro...");
                        // Receives the list loaded just above.
                        ReprocessB2bErrorStatusManager.Instance.Start(JobList);
                    }
                }

                // Does not return while InstanceIsAlive is true, so this "TLP" thread becomes the
                // alert loop.
                StartB2BAlertProcessor();

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro na execução do B2B Service. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Inicializa o monitoramento de processamento dos lotes B2B.
        /// </summary>
        public static void StartB2BProcessor()
        {
            _log.Debug("Carregando os servidores de e-mail vinculados aos Jobs...");
            _b2bProcessorList = GetB2BProcessorList();

            // Threads already in threadList are left running when no servers are found.
            if (_b2bProcessorList.Count == 0)
            {
                _log.Debug("Não foram encontrados servidores de e-mail vinculados aos Jobs");
                return;
            }

            _log.DebugFormat("Encontrado(s) {0} servidor(es) de e-mail", _b2bProcessorList.Count);

            foreach (B2BProcessor b2bProc in _b2bProcessorList)
            {
                bool fSkip = false;
                // A server whose thread is still tracked is skipped. After a single-server
                // restart, the other servers keep their running threads and only the aborted one
                // gets a new thread.
                foreach (Thread thc in threadList)
                {
                    if (thc.Name == "TBP_" + b2bProc.EmailServer.Id.ToString())
                    {
                        fSkip = true;
                        break;
                    }
                }

                if (fSkip)
                    continue;

                // The processor built by GetB2BProcessorList runs on its own thread, and the
                // thread is tracked under the server's name.
                Thread th = new Thread(b2bProc.Process);
                th.Name = "TBP_" + b2bProc.EmailServer.Id.ToString();

                th.Start();
                threadList.Add(th);
            }
        }

        /// <summary>
        /// Monta a lista de servidores de e-mail vinculados aos jobs.
        /// </summary>
        /// <returns>Lista de processadores</returns>
        public static List<B2BProcessor> GetB2BProcessorList()
        {
            // Keyed by server id, so jobs whose accounts share a server end up in one processor.
            Dictionary<int, EmailServerJobs> emailServerJobList = new Dictionary<int, EmailServerJobs>();

            foreach (dynamic job in JobList)
            {
                // NFe and CTe entry jobs are first filed under the server of their notification
                // account. They then also pass the B2B account step below, so one job can land
                // under two servers.
                if (job is TorrelioEntryNFeJobVO || job is TorrelioEntryCTeJobVO)
                {
                    //Busca a conta de e-mail
                    int? accId = job?.XMLConfig?.EventsNotificationsEmailAccountId;

                    if (accId.HasValue && accId.Value > 0)
                    {
                        EmailAccountVO acc = _emailService.FindEmailAccountById(accId.Value);

                        if (acc != null && acc.Server != null)
                        {
                            if (emailServerJobList.ContainsKey(acc.Server.Id))
                                emailServerJobList[acc.Server.Id].AddJob(job);
                            else
                                emailServerJobList[acc.Server.Id] = new EmailServerJobs(acc.Server, job);
                        }
                    }
                }

                // A B2BEmailAccountId of -1 selects the default account from the general B2B
                // settings.
                EmailAccountVO account = _emailService.FindEmailAccountById(job.B2BEmailAccountId != -1 ? job.B2BEmailAccountId : GeneralSettings.Instance.B2BConfig.EmailAccountId);

                // False for a null account as well as for an id of 0 or less, since a null Id
                // compared with > 0 yields false.
                if (account?.Id > 0)
                {
                    var bodySubject = _emailService.FindTorrelioJobBodySubject(job.id);

                    // When the job has its own body/subject and it differs from the account's, the
                    // account's is replaced before the job is filed under the server.
                    if (account != null && bodySubject != null && account.BodySubject != null && account.BodySubject.Id != bodySubject.Id)
                        account.BodySubject = bodySubject;

                    if (emailServerJobList.ContainsKey(account.Server.Id))
                        emailServerJobList[account.Server.Id].AddJob(job);
                    else
                        emailServerJobList[account.Server.Id] = new EmailServerJobs(account.Server, job);
                }
            }

            List<B2BProcessor> result = new List<B2BProcessor>();
            foreach (EmailServerJobs item in emailServerJobList.Values)
                result.Add(new B2BProcessor(item.Server, item.JobList.Distinct().ToList()));

            return result;
        }

        /// <summary>
        /// Inicializa o monitoramento de bloqueio de impressão.
        /// </summary>
        public static void StartB2BAlertProcessor()
        {
            _log.Debug("Carregando os servidores de e-mail para o monitoramento de alertas");
            var config = _configService.GetConfig<JalvaTec.eForms.Services.Business.Config.ConfigPrintBlockVO>(ParametersType.ParametersBlockPrint);

            if (config == null)
            {
                _log.Debug("Não foi encontrada configuração de servidores de e-mail para o monitoramento de alertas");
                return;
            }

            // An id below 1 means no alert account is set.
            if (config.EmailAccountId < 1)
            {
                _log.Debug("Não foram encontrados servidores de e-mail para o monitoramento de alertas");
                return;
            }

            // FindEmailAccountById gives an empty account (no server) for an id it doesn't find.
            EmailAccountVO account = _emailService.FindEmailAccountById(config.EmailAccountId);
            if (account?.Server == null)
            {
                _log.Debug("A conta de e-mail não está corretamente configurada ou não foi encontrada para o monitoramento de alertas");
                return;
            }

            // The timer is made stopped and started once stored, as the first tick reads _refreshTimer. A due time
            // of 1 ms fires the first refresh almost at once. After that it runs every
            // _jobRefreshIntervalTimer ms, which is 300000 ms, or 5 minutes.
            _refreshTimer = new Timer(RefreshPrintBlockJobs, null, -1, _jobRefreshIntervalTimer);
            _refreshTimer.Change(1, _jobRefreshIntervalTimer);

            // Waits for the first successful refresh. If the query keeps failing, this keeps
            // waiting, and a new query is tried every 5 minutes.
            while (AlertJobList == null)
                System.Threading.Thread.Sleep(1000);

            _log.DebugFormat("Iniciando processamento do servidor de alertas '{0}' - Id {1}", account.Server.Name, account.Server.Id);
            // The processor gets a copy of the first list. Later refreshes replace AlertJobList
            // but not this copy, and they only affect the Count check below.
            B2BProcessor processor = new B2BProcessor(account.Server, AlertJobList.Distinct().ToList());

            while (InstanceIsAlive)
            {
                // Holding the lock makes a refresh wait until the current alert pass finishes.
                lock (_lockJobs)
                {
                    if (AlertJobList.Count > 0)
                        processor.ProcessAlerts();
                }

                // An alert pass runs at most every 20 seconds.
                System.Threading.Thread.Sleep(20000);
            }
        }

        public static void RefreshPrintBlockJobs(object state)
        {
            // A due time of -1 disables the timer while the query runs, so a slow query cannot
            // overlap the next tick. The timer is re-armed with the normal period once the query
            // has ended.
            _refreshTimer?.Change(-1, 0);

            try
            {
                lock (_lockJobs)
                {
                    // Assigned under the lock so the alert loop never reads the list
                    // mid-replacement.
                    AlertJobList = _jobService.FindAllNFeCTeJobsForPrintBlockAlerts();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Erro ao atualizar a lista de Jobs de alertas. Detalhes: " + ex.Message);
            }
            finally
            {
                // Re-armed in finally, so a failed query is retried after the normal 5-minute
                // period.
                _refreshTimer?.Change(_jobRefreshIntervalTimer, _jobRefreshIntervalTimer);
            }
        }
    }
}
