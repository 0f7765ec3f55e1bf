/*
 * Keeps this process's GeneralSettings in step with a copy held in the shared Redis cache through
 * CacheHelper. InitializeCacheMonitor stores the local instance under "GeneralSettings" if that
 * key is absent, records the local start time in _cacheTime and starts a background thread running
 * CacheReader. CacheReader polls "GeneralSettings_UpdTime" every 10 seconds while the owning
 * service is alive. When that stamp is newer than _cacheTime, it loads the cached settings,
 * reconfigures certificates and restarts service-specific managers. UpdateCache pushes the local
 * instance back to the cache, but only when the key already exists.
 */
using log4net;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.RegisterConsult;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.Security;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Cache.GlobalSettings
{
    /// <summary>
    /// Gerencia as operações de leitura e escrita das configurações gerais do Space B2B
    /// </summary>
    public static class GeneralSettingsCacheManager
    {
        /// <summary>
        /// Set only after the reader thread has started, so later calls to InitializeCacheMonitor
        /// do nothing.
        /// </summary>
        private static bool _cacheMonitorInitialized = false;
        /// <summary>
        /// The last update stamp this process has applied, compared with "GeneralSettings_UpdTime"
        /// on every poll.
        /// </summary>
        private static DateTime _cacheTime;
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        private static object _lockObject = new object();
        /// <summary>
        /// True while CacheReader is applying a new version; both the success path and the error
        /// path reset it.
        /// </summary>
        public static bool CacheUpdateInProcess { get; set; } = false;

        /// <summary>
        /// Inicia o monitoramento de cache de configuração
        /// </summary>
        public static void InitializeCacheMonitor(ServiceConfigInitializerEnum service)
        {
            // Blocks the caller until initialization succeeds, retrying every 3 seconds after any
            // exception.
            while (true)
            {
                try
                {
                    if (!_cacheMonitorInitialized)
                    {
                        _log.Debug("Inicializando cache de configurações gerais...");
                        var checkKeys = CacheHelper.GetAllKeys("GeneralSettings");

                        // Seeds the cache only when it is empty, so settings already stored by
                        // another process are kept and not overwritten.
                        if (!checkKeys.Any())
                        {
                            _log.Debug("Salvando objeto GeneralSettings no Redis");
                            CacheHelper.WriteOnCache("GeneralSettings", GeneralSettings.Instance);
                            _log.Debug("Objeto GeneralSettings salvo com sucesso");
                        }

                        // Local start time: a cached stamp older than this is treated as already
                        // applied, so only later updates trigger a reload.
                        _cacheTime = DateTime.Now;
                        var readerThread = new Thread(() => CacheReader(service));
                        readerThread.IsBackground = true;
                        readerThread.Name = "TCG";
                        readerThread.Priority = ThreadPriority.Normal;
                        readerThread.Start();
                        _cacheMonitorInitialized = true;
                        _log.Debug("Cache inicilizado com sucesso!");
                    }
                    break;
                }
                catch (Exception e)
                {
                    _log.Debug($"Erro ao iniciar o cache. Detalhes: {e.Message}");
                    Thread.Sleep(3000);
                    continue;
                }
            }
        }

        /// <summary>
        /// Atualiza a data de atualização do cache
        /// </summary>
        private static void CacheReader(ServiceConfigInitializerEnum service)
        {
            // ServiceIsAlive returns false for unlisted services, so for those the thread exits at
            // once.
            while (ServiceIsAlive(service))
            {
                try
                {
                    var cacheUpdateTime = CacheHelper.ReadFromCache<DateTime>("GeneralSettings_UpdTime");
                    // Example: if the monitor starts at 10:00:00 and the stamp becomes 10:05:00,
                    // the next poll reloads. Later polls see the same stamp, which is not newer,
                    // and do nothing.
                    if (cacheUpdateTime > _cacheTime)
                    {
                        CacheUpdateInProcess = true;
                        _log.Debug("Configurações Gerais - Encontrada uma nova versão do cache.");
                        _log.Debug("Configurações Gerais - Carregando nova versão do cache...");
                        // Written before the settings are read, so it stays set even if the reload
                        // below fails.
                        CacheHelper.WriteOnCache("B2BJobList", "1");
                        var generalSettings = CacheHelper.ReadFromCache<GeneralSettings>("GeneralSettings");
                        // If an earlier step throws, _cacheTime is unchanged and the next poll
                        // retries. Once this line has run, that version counts as applied even if
                        // a later step fails.
                        _cacheTime = CacheHelper.ReadFromCache<DateTime>("GeneralSettings_UpdTime");
                        GeneralSettings.UpdateInstance(generalSettings);
                        // Must follow UpdateInstance so the certificate settings come from the new
                        // version.
                        CertificatesManager.Instance.LoadConfiguration(_log, new CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi, GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes));

                        // DfeService has no post-update step.
                        switch (service)
                        {
                            case ServiceConfigInitializerEnum.EntryDocuments:
                                EntryServicePosUpdateAdjusts();
                                break;
                            case ServiceConfigInitializerEnum.ConnectorService:
                                ConnectorServicePosUpdateAdjusts();
                                break;
                        }

                        _log.Debug("Configurações Gerais - Nova versão do cache carregado com sucesso!");
                        CacheUpdateInProcess = false;
                    }
                }
                catch (Exception ex)
                {
                    _log.Debug($"Configurações Gerais - Erro no monitoramento do Redis: {ex.Message}");
                    CacheUpdateInProcess = false;
                }

                // The 10-second wait also applies after an error.
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Each manager is stopped unconditionally and restarted only if the new settings enable
        /// it, so turning a setting off takes effect here.
        /// </summary>
        private static void ConnectorServicePosUpdateAdjusts()
        {
            ProxyManager.LoadProxySettings();

            //Reiniciando o serviço de monitoramento de falhas de numeração de e-docs.
            DocNumberFailureManager.Instance.Stop();
            // A missing configuration section counts as disabled.
            if (GeneralSettings.Instance.NumberFailureConfig?.ActiveMonitorNumberFailure ?? false)
            {
                DocNumberFailureManager.Instance.Start();
            }

            //Reiniciando manager de NF-e que estão em contingência forçada no Space, e mudam para contingência normal na SEFAZ.
            IntegrationRejectedDocumentsManager.Instance.Stop();
            if (GeneralSettings.Instance.FrontEndConfig?.UseFrontEndSecondModel ?? false)
            {
                IntegrationRejectedDocumentsManager.Instance.Start();
            }

            RegisterConsultManager.Instance.Stop();
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                RegisterConsultManager.Instance.Start();
            }
        }

        /// <summary>
        /// Same stop-then-conditionally-start pattern as the connector adjustments, applied to the
        /// Cold report manager.
        /// </summary>
        private static void EntryServicePosUpdateAdjusts()
        {
            ProxyManager.LoadProxySettings();

            //Reiniciando o serviço de monitoramento do Cold.
            ColdUpdateManagerReport.Instance.Stop();
            if (GeneralSettings.Instance.ColdConfig?.UpdateReport ?? false)
            {
                ColdUpdateManagerReport.Instance.Start();
            }
        }

        /// <summary>
        /// Atualiza o cache de configurações gerais
        /// </summary>
        public static void UpdateCache()
        {
            // Failures are only logged, so the caller is not told whether the write happened.
            try
            {
                var checkKeys = CacheHelper.GetAllKeys("GeneralSettings");

                // The write is skipped when the key is missing, so this method never creates it.
                // It does not change "GeneralSettings_UpdTime".
                if (checkKeys.Any())
                {
                    _log.Debug("Salvando objeto GeneralSettings no Redis");
                    CacheHelper.WriteOnCache("GeneralSettings", GeneralSettings.Instance);
                    _log.Debug("Objeto GeneralSettings salvo com sucesso");
                }
            }
            catch (Exception ex)
            {
                _log.Debug($"Ocorreu um erro de comunicação com Redis. Ex: {ex.Message}");
            }
        }

        /// <summary>
        /// Maps each service kind to its own liveness flag, which CacheReader uses as its loop
        /// condition.
        /// </summary>
        private static bool ServiceIsAlive(ServiceConfigInitializerEnum service)
        {
            switch (service)
            {
                case ServiceConfigInitializerEnum.ConnectorService:
                    return JalvaTec.Services.Manager.Manager.InstanceIsAlive;
                case ServiceConfigInitializerEnum.EntryDocuments:
                    return JalvaTec.eForms.Services.EntryManager.EntryManager.InstanceIsAlive;
                case ServiceConfigInitializerEnum.DfeService:
                    return DFeInstanceManager.Instance.InstanceIsAlive;
                default:
                    return false;
            }
        }
    }
}
