/*
 * Keeps the process-wide GeneralSettings instance in step with a copy held in a shared cache.
 * InitializeCacheMonitor writes the local settings to the cache when the GeneralSettings key has
 * no entries, stamps _cacheTime and starts a background thread running CacheReader, retrying every
 * three seconds until this succeeds. CacheReader then polls an update timestamp every ten seconds
 * while the service is alive. When that timestamp is newer than _cacheTime, it reloads the
 * settings and, for ConnectorServices, reapplies them to the proxy and monitor components.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Cache.GlobalSettings
{
    public static class GeneralSettingsCacheManager
    {
        private static log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        /// <summary>
        /// Update time of the settings version this process last applied; it starts as the local
        /// time at initialization and later takes the value read from the cache.
        /// </summary>
        private static DateTime _cacheTime;
        private static object _lockObject = new object();
        private static bool _cacheMonitorInitialized = false;

        public static void InitializeCacheMonitor(ServiceConfigInitializerEnum service)
        {
            var initialized = false;

            while (!initialized)
            {
                try
                {
                    // Makes repeat calls no-ops, so a second call does not start a second reader
                    // thread.
                    if (!_cacheMonitorInitialized)
                    {
                        _log.Debug("Inicializando cache de configurações gerais...");

                        var allKeys = CacheHelper.GetAllKeys("GeneralSettings");
                        // Seeds the cache only when no entry exists, so an existing shared copy is
                        // not overwritten by this process's settings.
                        if (!allKeys.Any())
                        {
                            _log.Debug("Salvando objeto GeneralSettings no Redis");
                            CacheHelper.WriteOnCache("GeneralSettings", GeneralSettings.Instance);
                            _log.Debug("Objeto GeneralSettings salvo com sucesso");
                        }

                        _cacheTime = DateTime.Now;
                        var instanceCacheReader = new Thread(() => CacheReader(service));
                        instanceCacheReader.IsBackground = true;
                        instanceCacheReader.Name = "TCG";
                        instanceCacheReader.Priority = ThreadPriority.Normal;
                        instanceCacheReader.Start();

                        // Set only after the thread has started, so a failure earlier in the block
                        // leaves it false and the next loop pass retries the whole setup.
                        _cacheMonitorInitialized = true;

                        _log.Debug("Cache inicilizado com sucesso!");
                    }
                    initialized = true;
                }
                catch (Exception ex)
                {
                    _log.Debug("Erro ao iniciar o cache. Detalhes: " + ex.Message);
                    // The caller stays blocked until setup succeeds; there is no retry limit.
                    Thread.Sleep(3000);
                }
            }
        }

        /// <summary>
        /// Método que verifica se houve alterações na configuração da instância. Atualiza a configuração caso haja alterações.
        /// </summary>
        private static void CacheReader(ServiceConfigInitializerEnum service)
        {
            //Monitoramento da instância - continuo
            while (ServiceIsAlive(service))
            {
                try
                {
                    //Dispara a detecção de alterações na instância desse Executor.
                    var lastUpdate = CacheHelper.ReadFromCache<DateTime>($"GeneralSettings_UpdTime");
                    // Example: with _cacheTime at T and a stored time of T plus one minute, the
                    // settings are reloaded; an equal or older stored time leaves them untouched.
                    if (lastUpdate > _cacheTime)
                    {
                        //Nova versão da instância encontrada! Recarregando o cache de configuração!
                        _log.Debug("Configurações Gerais - Encontrada uma nova versão do cache.");
                        _log.Debug("Configurações Gerais - Carregando nova versão do cache...");

                        // Atualizando o cache para que a busca de b2c seja atualizado na próxima consulta
                        CacheHelper.WriteOnCache("B2BJobList", "1"); 

                        var generalSettingsCache = CacheHelper.ReadFromCache<GeneralSettings>("GeneralSettings");

                        // Taking the stored time rather than the local clock keeps the next
                        // comparison in the cache's own time values.
                        _cacheTime = CacheHelper.ReadFromCache<DateTime>($"GeneralSettings_UpdTime");

                        //Tenta carregar a instância do cache e atribui as novas propriedades a classe.
                        GeneralSettings.UpdateInstance(generalSettingsCache);

                        switch (service)
                        {
                            case ServiceConfigInitializerEnum.ConnectorServices:
                                ConnectorServicesPosUpdateAdjusts();
                                break;
                        }

                        _log.Debug("Configurações Gerais - Nova versão do cache carregado com sucesso!");
                    }
                }
                catch (Exception ex)
                {
                    _log.Debug("Configurações Gerais - Erro no monitoramento do Redis: " + ex.Message);
                }
                // Runs after failures too, so a broken cache is retried every ten seconds instead
                // of in a tight loop.
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Governs how long CacheReader keeps polling; for ConnectorServices it follows
        /// InstanceManager.InstanceIsAlive.
        /// </summary>
        private static bool ServiceIsAlive(ServiceConfigInitializerEnum service)
        {
            switch (service)
            {
                case ServiceConfigInitializerEnum.ConnectorServices:
                    return InstanceManager.InstanceIsAlive;
            }
            // Any service other than ConnectorServices counts as not alive, so its reader loop exits at once.
            return false;
        }

        /// <summary>
        /// Stops both monitors unconditionally and restarts each only when its flag in the
        /// just-loaded settings is true; a missing config section counts as off because the
        /// null-conditional result is compared with true.
        /// </summary>
        private static void ConnectorServicesPosUpdateAdjusts()
        {
            // Atualização do proxy
            ProxyManager.LoadProxySettings();

            // Comportamento de alerta de erros/números não utilizados
            DocNumberFailureManager.Instance.Stop();
            if (GeneralSettings.Instance.NumberFailureConfig?.ActiveMonitorNumberFailure == true)
            {
                DocNumberFailureManager.Instance.Start();
            }

            // Processador de todos os rejeitados
            JalvaTec.eForms.Services.IntegrationRejectedDocumentsManager.Instance.Stop();

            if (GeneralSettings.Instance.FrontEndConfig?.UseFrontEndSecondModel == true)
            {
                JalvaTec.eForms.Services.IntegrationRejectedDocumentsManager.Instance.Start();
            }
        }
    }
}
