/*
 * Boots a DF-e consulting service. It waits until no duplicate process of the same instance is
 * running, then moves to a background thread. That thread waits for the database, loads general,
 * proxy and certificate settings, and then either stops or starts the cleanup, unprocessed-event
 * and optional recap managers alongside a config monitor. The monitor starts one
 * DFeConsultSEFAZManager per certificate key not yet started and holds failed keys back for an
 * hour. InstanceIsAlive, cleared by Stop, is what ends the monitor loop.
 */
using log4net;
using Microsoft.Win32;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.Services.Cache.Certificates;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Cache.GlobalSettings;
using JalvaTec.Security;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public class DFeInstanceManager
    {
        private ILog log;

        /// <summary>
        /// Created on first read of Instance and reused afterwards.
        /// </summary>
        private static DFeInstanceManager _instance;
        public static DFeInstanceManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DFeInstanceManager();

                return _instance;
            }
        }

        /// <summary>
        /// Certificate keys whose consult manager has already started, so later monitor passes skip
        /// them.
        /// </summary>
        public List<string> StartedCertificateThread { get; set; }

        /// <summary>
        /// Compared with DFeCacheManager.InstanceCacheTime. Starting at MinValue means any real
        /// cache time triggers a pass.
        /// </summary>
        private DateTime _lastCacheUpdate = DateTime.MinValue;
        public bool InstanceIsAlive = true;

        /// <summary>
        /// Maps a certificate key to the moment before which it must not be retried.
        /// </summary>
        private readonly ConcurrentDictionary<string, DateTime> FailedCertificates = new ConcurrentDictionary<string, DateTime>();


        public DFeInstanceManager()
        {
            StartedCertificateThread = new List<string> { };

            // Set before StartProcess asks LogFactory for a logger.
            LogFactory.CurrentService = CurrentService.DFeService;
        }
        public void Start()
        {
            #region Wait while another instance of the current process is running

            // When an instance id is found, it is appended to the process name. For example, id 3
            // gives "JalvaTec.eForms.DFeService.3".
            var multiInstanceServiceID = CacheHelper.DiscoverCurrentInstanceId("JalvaTec.eForms.DFeService.", 31);
            var processName = "JalvaTec.eForms.DFeService";
            if (multiInstanceServiceID > -1)
                processName = processName + "." + multiInstanceServiceID.ToString();

            // The current process matches its own name, so a count above 1 means another copy is
            // still running. The loop polls every 2 seconds until this is the only one.
            while (System.Diagnostics.Process.GetProcessesByName(processName).Length > 1)
            {
                Thread.Sleep(2000);
            }
            #endregion

            // Running StartProcess on its own thread lets Start return as soon as no other copy is
            // running.
            var threadStartProcess = new Thread(StartProcess);
            threadStartProcess.Start();
        }

        public void StartProcess()
        {
            try
            {
                // The logger is assigned only here, so VerifyDatabaseConnection and Stop rely on
                // this line having run.
                log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

                var version = Registry.LocalMachine.OpenSubKey($"{DomainManager.Instance().VirtualPath}\\Connector", false).GetValue("Version").ToString();
                log.Debug("Versão da Solução e-Forms: " + version);

                log.Debug("Serviço iniciando...");

                // Blocks until a database connection opens, so the settings loads below only run
                // once the database is reachable.
                VerifyDatabaseConnection();

                log.Debug("Carregando Configurações Gerais de DF-e...");
                GeneralSettings.Instance.Load();
                GeneralSettingsCacheManager.InitializeCacheMonitor(ServiceConfigInitializerEnum.DfeService);

                JalvaTec.Services.Util.ProxyManager.LoadProxySettings();

                log.Debug("Inicializando gerenciador de certificados...");
                CertificatesManager.Instance.LoadConfiguration(log, new CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi, GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes));

                log.Debug("Inicializando monitoramento do cache de certificados...");
                CertificatesCacheManager.Instance.Initialize();

                // A missing DFeConfig or a disabled flag ends startup. Stop only clears
                // InstanceIsAlive, and this thread then returns.
                if (GeneralSettings.Instance.DFeConfig == null || !GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe)
                {
                    log.Debug("Não está configurado para utilizar o novo serviço de DF-e. O serviço será finalizado.");
                    Stop();
                    return;
                }

                if (DFeCacheManager.Instance.DFeInstance == null)
                {
                    log.Debug("Não foi encontrada nenhuma instância DF-e. O serviço será finalizado.");
                    Stop();
                    return;
                }

                // The cache is initialized before the monitor starts, so the monitor reads
                // populated certificate groups.
                DFeCacheManager.Instance.Initialize();

                var newConfigThread = new Thread(NewDFeConfigMonitor);
                newConfigThread.Start();

                DFeCleanResultsManager.Instance.Start(DFeCacheManager.Instance.DFeInstance.Id, GeneralSettings.Instance.DFeConfig.DFeNSUStoreDays);
                DFeServiceUnprocessEventManager.Instance.Start();

                // The recap manager runs only when the instance's XML config enables it.
                if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap)
                    DFeServiceNSURecapManager.Instance.Start();
            }
            catch (Exception ex)
            {
                // Inner exceptions are logged before the rethrow, which ends this thread with the
                // original exception.
                uUtil.LogAllInnerException(ex, log, false);
                throw;
            }
        }

        private void NewDFeConfigMonitor()
        {
            while (Instance.InstanceIsAlive)
            {
                if (DFeCacheManager.Instance.InstanceCacheTime > this._lastCacheUpdate)
                {
                    int count = 1;

                    // Each group's key is a certificate identifier used across both dictionaries.
                    foreach (var item in DFeCacheManager.Instance.DFeConfigsGrouppedsByCertificate)
                    {
                        DateTime dateTimeCertFailed;

                        // A key still inside its back-off window is skipped. Once the window has
                        // passed, the entry is removed and the key is tried again.
                        if (FailedCertificates.TryGetValue(item.Key, out dateTimeCertFailed))
                        {
                            if (DateTime.Now < dateTimeCertFailed)
                            {
                                continue;
                            }

                            FailedCertificates.TryRemove(item.Key, out _);
                        }

                        try
                        {
                            if (!StartedCertificateThread.Contains(item.Key))
                            {
       
                                // count grows only after a successful start, so the first and
                                // second managers started in a pass receive 1 and 2.
                                var manager = new DFeConsultSEFAZManager(item.Key, (long)DFeCacheManager.Instance.DFeInstance.Id, (long)GeneralSettings.Instance.DFeConfig.NFeOutputConnectionID, (long)GeneralSettings.Instance.DFeConfig.CTeOutputConnectionID, (long)GeneralSettings.Instance.DFeConfig.MDFeOutputConnectionID);
                                manager.Start(count);

                                // The key is recorded only after Start returns without throwing,
                                // so a failed key stays eligible for retry.
                                StartedCertificateThread.Add(item.Key);
                                FailedCertificates.TryRemove(item.Key, out _);
                                count++;
                            }
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("CERTIFICADO: {0} não encontrado ou expirado, efetuará uma nova tentativa após 1 hora", item.Key);

                            // Entering the key here makes the check above skip it for the next
                            // hour.
                            FailedCertificates[item.Key] = DateTime.Now.AddHours(1);

                            uUtil.LogAllInnerException(ex, log, false);
                        }
                    }

                    // Once the cache time exceeds _lastCacheUpdate, passes repeat every 10
                    // seconds. Otherwise the loop polls every second.
                    Thread.Sleep(10000);
                }
                else
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private void VerifyDatabaseConnection()
        {
            log.Debug("Verificando disponibilidade do banco de dados...");

            while (true)
            {
                try
                {
                    log.Debug("Tentando conexão com o banco de dados...");
                    var conn = DatabaseContext.Instance.Provider.CreateConnection(null);
                    DatabaseContext.Instance.Provider.OpenConnection(conn);
                    log.Debug("Banco de dados disponível");
                    break;
                }
                catch (Exception exp)
                {
                    // There is no retry limit: the loop keeps trying every 10 seconds until a
                    // connection opens.
                    log.ErrorFormat("Banco de dados indisponível. Tentando novamente em 10 segundos. - Erro: " + exp.Message);
                    Thread.Sleep(10000);
                }
            }
        }

        public void Stop()
        {
            log.Debug("Finalizando os processamentos da instância DF-e...");
            // The monitor loop sees this at its next condition check, which may come after a sleep
            // of up to 10 seconds.
            InstanceIsAlive = false;
        }
    }
}
