/*
 * Keeps this DF-e service instance's configurations in memory and in step with the shared cache.
 * The constructor finds the instance record, and Initialize loads its configurations, writes them
 * to the cache under DFeInstance_{Id}, groups them by certificate and starts two polling threads.
 * CacheReader swaps in a newer cached instance when DFeInstance_{Id}_UpdTime is later than
 * InstanceCacheTime, carrying over CanAdvanceConsult flags and starting or stopping NSU recap.
 * CacheConsultReader reads a CNPJ list from DFeAdvanceConsult_{Id} and flags matching NF-e
 * configurations. Both threads run while DFeInstanceManager reports the instance alive, sharing
 * DFeInstance, the certificate grouping and the two timestamps.
 */
using log4net;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Manager;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Cache.DFeService
{
    public class DFeCacheManager
    {
        private static DFeCacheManager _instance;
        private IDFeInstanceService _dfeInstanceService = (IDFeInstanceService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DFeInstanceService);
        private IDFeConfigService _dfeConfigService = (IDFeConfigService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DFeConfigService);
        private static object _lockObject = new object();
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);
        /// <summary>
        /// Configurations of the current instance keyed by certificate; rebuilt and replaced as a
        /// whole on Initialize and on each cache reload, not edited in place.
        /// </summary>
        private Dictionary<string, List<DFeConfigVO>> _dfeConfigsGrouppedsByCertificate;
        public Dictionary<string, List<DFeConfigVO>> DFeConfigsGrouppedsByCertificate
        {
            get => _dfeConfigsGrouppedsByCertificate;
            // Assignment takes the same lock used by Instance, while reads take no lock and see
            // whichever dictionary was last assigned.
            set { lock (_lockObject) { _dfeConfigsGrouppedsByCertificate = value; } }
        }

        public static DFeCacheManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance == null ? (_instance = new DFeCacheManager()) : _instance;
                }
            }
        }

        private bool Initialized = false;

        /// <summary>
        /// Read by other threads without locking, hence volatile; true only while CacheReader is
        /// swapping in a new instance.
        /// </summary>
        private volatile bool _loadingNewCache;
        public DFeInstanceVO DFeInstance { get; set; }
        /// <summary>
        /// Update time of the configuration version currently loaded; only a later
        /// DFeInstance_{Id}_UpdTime triggers a reload.
        /// </summary>
        private DateTime _instanceCacheTime;
        public DateTime InstanceCacheTime
        {
            get => _instanceCacheTime;
            set { lock (_lockObject) { _instanceCacheTime = value; } }
        }

        /// <summary>
        /// Update time of the last advance-consult list processed, compared against
        /// DFeAdvanceConsult_{Id}_UpdTime.
        /// </summary>
        private DateTime _consultCacheTime;
        public DateTime ConsultCacheTime
        {
            get => _consultCacheTime;
            set { lock (_lockObject) { _consultCacheTime = value; } }
        }
        public bool LoadingNewCache
        {
            get => _loadingNewCache;
            private set => _loadingNewCache = value;
        }

        public DFeCacheManager()
        {
            // A result of -1 means no instance id was discovered, and the record is then looked up
            // by the fixed service name.
            long controlId = CacheHelper.DiscoverCurrentInstanceId("JalvaTec.eForms.DFeService.", 31);
            if (controlId == -1)
                DFeInstance = _dfeInstanceService.FindDFeInstanceByServiceName("JalvaTeceFormsDFeService1");
            else
                DFeInstance = _dfeInstanceService.FindDFeInstanceByControlId(controlId);

            // Without an instance record the constructor stops here, leaving DFeInstance null and
            // nothing loaded.
            if (DFeInstance == null)
            {
                _log.Debug($"Não foi possível localizar a instância do serviço de DF-e (instanceId: {controlId}). O cache não será carregado.");
                return;
            }

            // Verifica se já existe versão salva da instanca do serviço de DF-e local
            DFeInstanceVO localDFeInstance = CacheHelper.ReadFromCache<DFeInstanceVO>($"DFeInstance_{DFeInstance.Id}");
        }

        public void Initialize()
        {
            if (!Initialized)
            {
                _log.Debug("Inicializando o cache da aplicação...");

                // THREADS
                _log.Debug("Carregando executores...");
                // Configurations come from the configuration service. The full instance is then
                // written to the cache under the same key CacheReader later reloads from.
                DFeInstance.DFeConfigurations = _dfeConfigService.GetDFeConfigsFromDFeInstance(DFeInstance.Id);
                _log.Debug($"Salvando objeto DFeInstance_{DFeInstance.Id} no Redis");
                CacheHelper.WriteOnCache($"DFeInstance_{DFeInstance.Id}", DFeInstance);
                _log.Debug($"Objeto DFeInstance_{DFeInstance.Id} salvo com sucesso");

                // Example: configs c1 and c2 with certificate "A" and c3 with "B" give {"A": [c1,
                // c2], "B": [c3]}. A null certificate cannot be a dictionary key, so ToDictionary
                // would throw.
                DFeConfigsGrouppedsByCertificate = DFeInstance.DFeConfigurations.GroupBy(x => x.Certificate).ToDictionary(g => g.Key, g => g.ToList());


                // Both timestamps start at now, so only cache updates stamped after initialization
                // are applied.
                InstanceCacheTime = DateTime.Now;
                ConsultCacheTime = DateTime.Now;

                // Two background threads are started: TCS runs CacheReader and TCR runs
                // CacheConsultReader.
                var threadCacheSender = new Thread(CacheReader);
                threadCacheSender.IsBackground = true;
                threadCacheSender.Name = "TCS";
                threadCacheSender.Priority = ThreadPriority.Normal;

                threadCacheSender.Start();

                // THREADS
                var threadCacheConsultReader = new Thread(CacheConsultReader);
                threadCacheConsultReader.IsBackground = true;
                threadCacheConsultReader.Name = "TCR";
                threadCacheConsultReader.Priority = ThreadPriority.Normal;

                threadCacheConsultReader.Start();

                Initialized = true;
                _log.Debug("Cache inicializado com sucesso!");
            }
        }

        /// <summary>
        /// Polls every 2 seconds; any exception is logged at debug level and the next poll waits 15
        /// seconds instead.
        /// </summary>
        private void CacheReader()
        {
            while (DFeInstanceManager.Instance.InstanceIsAlive)
            {
                try
                {
                    // Verifica se existe no cache informações sobre novas configurações do DFe
                    var instanceUpdTime = CacheHelper.ReadFromCache<DateTime>($"DFeInstance_{DFeInstance.Id}_UpdTime");

                    // Verifica se o cache de configuração é mais atual que o instanciado atualmente
                    if (instanceUpdTime > InstanceCacheTime)
                    {
                        _log.Debug("Encontrada uma nova versão do cache de configuração.");
                        _log.Debug("Carregando nova versão do cache...");

                        // A newer timestamp with no cached instance throws. The catch below logs
                        // it, and since InstanceCacheTime is left unchanged the reload is retried
                        // on the next pass.
                        DFeInstanceVO dFeInstance = CacheHelper.ReadFromCache<DFeInstanceVO>($"DFeInstance_{DFeInstance.Id}");
                        if (dFeInstance == null)
                            throw new InvalidOperationException($"Objeto DFeInstance_{DFeInstance.Id} não encontrado no cache.");
                        try
                        {
                            // Set for the duration of the swap and cleared in finally, even if a
                            // step fails part way.
                            LoadingNewCache = true;

                            // Flags are read from the outgoing configurations before DFeInstance
                            // is replaced, so flags set by CacheConsultReader survive the reload.
                            HashSet<string> canAdvanceConsultKeys = GetCanAdvanceConsultKeys(DFeInstance?.DFeConfigurations);

                            DFeInstance = dFeInstance;

                            RestoreCanAdvanceConsult(DFeInstance.DFeConfigurations, canAdvanceConsultKeys);

                            DFeConfigsGrouppedsByCertificate = DFeInstance.DFeConfigurations.GroupBy(x => x.Certificate).ToDictionary(g => g.Key, g => g.ToList());

                            UpdateNSURecap();

                            // The stored time becomes the cache's own stamp rather than the
                            // current clock, so any later stamp is detected.
                            InstanceCacheTime = instanceUpdTime;
                        }
                        finally
                        {
                            LoadingNewCache = false;
                        }

                        _log.Debug("Nova versão do cache carrega com sucesso!");
                    }

                    Thread.Sleep(2000);
                }
                catch (Exception exception)
                {
                    _log.Debug("DFe: Erro no monitoramento do Redis: " + exception.Message);
                    Thread.Sleep(15000);
                }
            }
        }
        /// <summary>
        /// Polls every 2 seconds like CacheReader and uses the same 15-second wait after an error.
        /// </summary>
        private void CacheConsultReader()
        {
            while (DFeInstanceManager.Instance.InstanceIsAlive)
            {
                try
                {
                    // Verifica se existe no cache informações sobre CNPJ que devem ter as antecipações configuradas
                    var lastAdvanceConsultData = CacheHelper.ReadFromCache<DateTime>($"DFeAdvanceConsult_{DFeInstance.Id}_UpdTime");

                    if (lastAdvanceConsultData > ConsultCacheTime)
                    {
                        _log.Debug("Encontrada uma nova versão de CNPJ para antecipação da consulta DFe.");

                        // Todos os CNPJ serão configurados para antecipar a consulta
                        List<string> cnpjs = CacheHelper.ReadFromCache<List<string>>($"DFeAdvanceConsult_{DFeInstance.Id}");
                        // A missing or empty list still advances ConsultCacheTime, so the same
                        // stamp is not reprocessed.
                        if (cnpjs == null || !cnpjs.Any())
                        {
                            ConsultCacheTime = lastAdvanceConsultData;
                            _log.Info("Nenhum CNPJ encontrado para antecipação da consulta DFe.");
                        }
                        else
                        {
                            List<string> canAdvanceConsults = new List<string>();
                            foreach (DFeConfigVO config in DFeInstance.DFeConfigurations)
                            {
                                // The configuration's CNPJ is left-padded with zeros to 14
                                // characters before matching, e.g. "1234567000189" becomes
                                // "01234567000189". The cached list must therefore hold the padded
                                // form.
                                if (cnpjs.Contains(config.Cnpj.ToString().PadLeft(14, '0')))
                                {
                                    // Somente DFe NFe pode antecipar a consulta
                                    if (config.DocumentKind == DFeDocumentKindEnum.NFe)
                                    {
                                        if (!config.CanAdvanceConsult)
                                        {
                                            _log.Debug($"CNPJ {config.Cnpj.ToString().PadLeft(14, '0')} configurado para antecipar consulta DFe.");
                                            config.CanAdvanceConsult = true;
                                        }
                                        else
                                            _log.Debug($"CNPJ {config.Cnpj.ToString().PadLeft(14, '0')} já configurado para antecipar consulta DFe.");

                                        // Matched NF-e CNPJs are collected whether or not they
                                        // were already flagged, so both kinds are removed from the
                                        // cached list.
                                        canAdvanceConsults.Add(config.Cnpj.ToString().PadLeft(14, '0'));
                                    }
                                }
                            }

                            ConsultCacheTime = lastAdvanceConsultData;

                            // Only matched CNPJs are removed; CNPJs with no NF-e configuration in
                            // this instance stay in the cached list.
                            if (canAdvanceConsults.Any())
                                DFeConsultCacheManager.RemoveAdvanceConsultCache($"DFeAdvanceConsult_{DFeInstance.Id}", canAdvanceConsults);

                            _log.Debug("Finalizado configuração de antecipação de consulta DFe pelo cache!");
                        }
                    }

                    Thread.Sleep(2000);
                }
                catch (Exception exception)
                {
                    _log.Debug("DFe: Erro no monitoramento do Redis: " + exception.Message);
                    Thread.Sleep(15000);
                }
            }
        }

        /// <summary>
        /// Returns an empty set for a null list and skips null or unflagged configurations.
        /// </summary>
        private static HashSet<string> GetCanAdvanceConsultKeys(IEnumerable<DFeConfigVO> configs)
        {
            HashSet<string> keys = new HashSet<string>();

            if (configs == null)
                return keys;

            foreach (DFeConfigVO config in configs)
            {
                if (config == null || !config.CanAdvanceConsult)
                    continue;

                keys.Add(GetAdvanceConsultKey(config));
            }

            return keys;
        }

        /// <summary>
        /// A new configuration regains the flag only when its AdvanceConsult setting is on and its
        /// key was flagged before the reload. Nothing is done when no key was collected.
        /// </summary>
        private void RestoreCanAdvanceConsult(List<DFeConfigVO> newConfigs, HashSet<string> configsWithCanAdvanceConsult)
        {
            if (newConfigs == null || configsWithCanAdvanceConsult == null || !configsWithCanAdvanceConsult.Any())
                return;

            foreach (DFeConfigVO newConfig in newConfigs)
            {
                if (newConfig == null || !newConfig.AdvanceConsult)
                    continue;

                if (!configsWithCanAdvanceConsult.Contains(GetAdvanceConsultKey(newConfig)))
                    continue;

                newConfig.CanAdvanceConsult = true;
                _log.Debug($"Mantendo CanAdvanceConsult após atualização do cache. CNPJ {newConfig.Cnpj.PadLeft(14, '0')}");
            }
        }

        /// <summary>
        /// The key joins the CNPJ (trimmed, zero-padded to 14 characters, null treated as empty)
        /// with the document kind name. For example, Cnpj " 123 " with kind NFe gives
        /// "00000000000123_NFe".
        /// </summary>
        private static string GetAdvanceConsultKey(DFeConfigVO config)
        {
            return $"{(config.Cnpj ?? string.Empty).Trim().PadLeft(14, '0')}_{config.DocumentKind}";
        }

        /// <summary>
        /// Runs after each reload, so switching DFeUseRecap in the cached instance configuration
        /// starts or stops the NSU recap thread.
        /// </summary>
        private void UpdateNSURecap()
        {
            // Identifica se o recap de NSU está habilitado na instância
            if (DFeInstance.InstanceConfigXml.DFeUseRecap)
            {
                // Inicia thread
                DFeServiceNSURecapManager.Instance.Start();
            }
            else
            {
                // Para thread de recap
                DFeServiceNSURecapManager.Instance.Stop();
            }
        }
    }
}
