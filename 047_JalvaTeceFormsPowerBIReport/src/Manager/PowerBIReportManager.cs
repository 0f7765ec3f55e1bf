/*
 * Runs the report service lifecycle. The constructor registers providers and gets the logger.
 * Start loads appsettings.json, then blocks until the database accepts a connection, retrying
 * every 10 seconds. It then validates NFe and CTe settings separately; for each that passes, it
 * builds that SDK's service provider and starts its manager. Last, it launches the reprocessing
 * workers. Each worker polls for a pending request, marks it in progress, dispatches it by
 * TipoJob, then records success or error. Stop clears the alive flag and stops the managers that
 * were started.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TORRELIO.MicroServico.Base.Log4Net;
using TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes;
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.DAO;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;
using JalvaTec.eForms.PowerBIReport.Log;
using JalvaTec.eForms.PowerBIReport.Processor.CTe;
using JalvaTec.eForms.PowerBIReport.Processor.NFe;
using JalvaTec.eForms.PowerBIReport.Service;
using Inicializacao = TORRELIO.PowerBI.NFe.Sdk.Api.Inicializacao;

namespace JalvaTec.eForms.PowerBIReport.Manager
{
    public class PowerBIReportManager
    {
        private ILog _log;
        private IPowerBIService _powerBIService;
        private NFeProcessor _nfeProcessor;
        private CTeProcessor _cteProcessor;

        private PowerBINFeManager _powerBINFeManager;
        private PowerBICTeManager _powerBICTeManager;
        private ServiceProvider _serviceProvider;

        private ConfigManager _configManager;
        private SemaphoreSlim _semaphore;
        /// <summary>
        /// Set true only after the database is reachable. Workers test it once per loop, so after
        /// Stop each worker finishes its current iteration, including the 5 s delay.
        /// </summary>
        private bool _isAlive = false;
        
        // Controle de concorrência para reprocessamento
        private ConcurrentDictionary<long, bool> _processingRequests = new ConcurrentDictionary<long, bool>();
        /// <summary>
        /// Static, so it is shared by every manager instance; only one worker at a time asks the
        /// service for a pending request.
        /// </summary>
        private static object _lockObj = new object();

        public PowerBIReportManager()
        {
            // Providers are registered before Start uses DataBaseContext to probe the database.
            RegisterProviders.RegisterAllProviders();
            _log = PowerBILog.Instance.GetLogger(PowerBILog.PowerBIReportService);
            _powerBIService = new PowerBIServiceImpl();
        }

        public void Start()
        {
            _log.Debug("Iniciando Power BI Report Service");
            
            // A missing or unreadable file yields a default ConfigManager, which the validations
            // below then check.
            _configManager = CarregarConfiguracao();
            
            // Aguarda disponibilidade do banco de dados
            _log.Debug("Verificando disponibilidade do banco de dados...");
            // There is no retry limit, so Start does not return until a connection opens.
            while (true)
            {
                try
                {
                    _log.Debug("Tentando conexão com o banco de dados...");
                    // Tenta conectar ao banco
                    var conn = DataBaseContext.Instance.Provider.CreateConnection(null);
                    DataBaseContext.Instance.Provider.OpenConnection(conn);
                    _log.Debug("Banco de dados disponível");
                    break;
                }
                catch (Exception ex)
                {
                    _log.Error($"Banco de dados indisponível - Erro: {ex.Message}");
                    Thread.Sleep(10000);
                    continue;
                }
            }
            _isAlive = true;
            // Returns false if the Identity or NFe URL is empty or MaximoDocumentosPorConsulta is
            // not positive. Problems with the import settings only clear existCff, which goes to
            // PowerBINFeManager.Start and does not stop NFe startup.
            if (ValidarVariaveisDeConfiguracaoNFe(out var existCff))
            {
                // If SDK setup throws, the error is logged and _nfeProcessor stays null; the
                // manager on the next line receives it as is.
                InicializarPowerBISdkNFe();

                _powerBINFeManager = new PowerBINFeManager(_log, _configManager, _nfeProcessor);
                _powerBINFeManager.Start(existCff);
            }
            else
            {
                _log.Debug("As threads de processamento NFe não foram iniciadas devido a configurações inválidas.");
            }
            
            if (ValidarVariaveisDeConfiguracaoCTe())
            {
                InicializarPowerBISdkCTe();

                _powerBICTeManager = new PowerBICTeManager(_log, _configManager, _cteProcessor);
                _powerBICTeManager.Start();
            }
            else
            {
                _log.Debug("As threads de processamento CTe não foram iniciadas devido a configurações inválidas.");
            }

            // Reprocessing starts whether or not NFe or CTe passed validation.
            IniciarReprocessamento();
        }

        public void Stop()
        {
            _isAlive = false;
            // Null-conditional calls, because each manager exists only if its validation passed.
            _powerBINFeManager?.Stop();
            _powerBICTeManager?.Stop();
            _log.Debug("Finalizando PowerBI Report Service");
        }

        private void IniciarReprocessamento()
        {
            // The semaphore count equals the number of workers, so each worker always finds a free
            // slot. A value of 0 starts no workers; a negative value makes the SemaphoreSlim
            // constructor throw.
            _semaphore = new SemaphoreSlim(_configManager.ParalelismoReprocessamento);
            for (int i = 0; i < _configManager.ParalelismoReprocessamento; i++)
            {
                // The tasks are not stored or awaited; each keeps running until _isAlive is false.
                Task.Run(() => ReprocessarAsync());
            }
        }

        private async Task ReprocessarAsync()
        {
            while (_isAlive)
            {
                await _semaphore.WaitAsync();
                try
                {
                    RequestReprocessPowerBI request = null;
                    try
                    {
                        lock (_lockObj)
                        {
                            request = _powerBIService.GetPendingReprocessPowerBI();
                        }

                        if (request == null)
                        {
                            // The continue still runs the finally block's 5 s delay, so an idle
                            // worker polls about every 10 s.
                            await Task.Delay(5000);
                            continue;
                        }

                        // Evita o processamento simultâneo da mesma requisição
                        if (!_processingRequests.TryAdd(request.Id, true))
                            continue;

                        _log.Debug($"Reprocessamento - Processando requisição de Id {request.Id}");
                        try
                        {
                            // In-progress status is written before dispatch. A TipoJob other than
                            // 1, 10, 4 or 11 dispatches nothing and is still marked
                            // FinalizadoComSucesso.
                            _powerBIService.UpdateStatusReprocessPowerBI(request, StatusReprocessPowerBI.EmProcessamento);

                            if (request.TipoJob == 1) // Emissão NFe
                                _powerBIService.ReprocessNFeEmissionPowerBI(request);
                            else if (request.TipoJob == 10) // Recepção NFe
                                _powerBIService.ReprocessNFeReceptionPowerBI(request);
                            else if (request.TipoJob == 4) // Emissão CTe
                                _powerBIService.ReprocessCTeEmissionPowerBI(request);
                            else if (request.TipoJob == 11) // Recepção CTe
                                _powerBIService.ReprocessCTeReceptionPowerBI(request);

                            _powerBIService.UpdateStatusReprocessPowerBI(request, StatusReprocessPowerBI.FinalizadoComSucesso);
                        }
                        catch (Exception ex)
                        {
                            _log.Error($"Ocorreu um erro durante o reprocessamento da requisição de Id {request.Id}. Detalhes: {ex}");
                            _powerBIService.UpdateStatusReprocessPowerBI(request, StatusReprocessPowerBI.FinalizadoComErro);
                        }

                        _log.Debug($"Reprocessamento - Finalizado processamento da requisição de Id {request.Id}");
                        _processingRequests.TryRemove(request.Id, out _);
                    }
                    catch (Exception ex)
                    {
                        _log.Error($"Ocorreu um erro durante a execução da Thread de Reprocessamento. Detalhes: {ex}");
                    }
                }
                finally
                {
                    // Runs after every iteration, including errors, before the slot is released.
                    await Task.Delay(5000);
                    _semaphore.Release();
                }
            }
        }

        private void InicializarPowerBISdkNFe()
        {
            try
            {
                _log.Debug("Inicializando SDK do Power BI NFe");

                var configuracao = new ConfiguracaoSdkPowerBINFe
                {
                    UrlApiIdentity = _configManager.UrlApiIdentity,
                    UrlApiPowerBINFe = _configManager.UrlApiPowerBINFe,
                    UrlApiImportacao = _configManager.UrlApiImportacao,
                    ArmazenamentoCacheEmMinutos = _configManager.ArmazenamentoCacheEmMinutos
                };

                var serviceCollection = new ServiceCollection();
                // Each SDK gets its own ServiceCollection. The log4net path "Log\logger.xml" is
                // relative.
                Inicializacao.InicializarPowerBISdk(serviceCollection, configuracao);
                TORRELIO.MicroServico.Base.Log4Net.Inicializacao.AdicionarLog4Net(serviceCollection, $"Log\\logger.xml");
                _serviceProvider = serviceCollection.BuildServiceProvider();

                _nfeProcessor = new NFeProcessor(_serviceProvider);
            }
            catch (Exception ex)
            {
                _log.Error("Ocorreu um erro ao tentar inicializar o PowerBI SDK NFe. Detalhes: {0}", ex);
            }
        }

        private void InicializarPowerBISdkCTe()
        {
            try
            {
                _log.Debug("Inicializando SDK do Power BI CTe");
                var configuracao = new TORRELIO.PowerBI.CTe.Sdk.Api.Configuracoes.ConfiguracaoSdkPowerBICTe
                {
                    UrlApiIdentity = _configManager.UrlApiIdentity,
                    UrlApiPowerBICTe = _configManager.UrlApiPowerBICTe,
                    ArmazenamentoCacheEmMinutos = _configManager.ArmazenamentoCacheEmMinutos
                };
                
                var serviceCollection = new ServiceCollection();
                TORRELIO.PowerBI.CTe.Sdk.Api.Inicializacao.InicializarPowerBISdk(serviceCollection, configuracao);
                TORRELIO.MicroServico.Base.Log4Net.Inicializacao.AdicionarLog4Net(serviceCollection, $"Log\\logger.xml");
                // Overwrites the field that NFe setup assigned, so afterwards it refers to the CTe
                // provider. The NFe processor was built with the earlier provider.
                _serviceProvider = serviceCollection.BuildServiceProvider();
                _cteProcessor = new CTeProcessor(_serviceProvider);
            }
            catch (Exception ex)
            {
                _log.Error("Ocorreu um erro ao tentar inicializar o PowerBI SDK CTe. Detalhes: {0}", ex);
            }
        }
                
        private bool ValidarVariaveisDeConfiguracaoNFe(out bool existCff)
        {
            bool result = true;
            existCff = true; // Assume que existe por padrão
            
            if (string.IsNullOrEmpty(_configManager.UrlApiIdentity))
            {
                _log.Debug("A URL da API de Identity está inválida ou não configurada. Verifique o arquivo appsettings.");
                result = false;
            }
            
            if (string.IsNullOrEmpty(_configManager.UrlApiPowerBINFe))
            {
                _log.Debug("A URL da API Power BI NFe está inválida ou não configurada. Verifique o arquivo appsettings.");
                result = false;
            }

            if (_configManager.MaximoDocumentosPorConsulta <= 0)
            {
                _log.Debug("A quantidade máxima de documentos por consulta deve ser maior que zero. Verifique o arquivo appsettings.");
                result = false;
            }

            if (_configManager.ParalelismoEnvioAPI <= 0)
            {
                // Only logged; a non-positive value does not change the result.
                _log.Debug("o valor do paralelismo da API Power BI  máximo de documentos por consulta importação deve ser maior que zero. Verifique o arquivo appsettings.");
            }

            if (string.IsNullOrEmpty(_configManager.UrlApiImportacao))
            {
                _log.Debug("A URL da API Importação ou  NFe está inválida ou não configurada. Verifique o arquivo appsettings.");
                // Import-related problems only clear existCff and never make the method return
                // false.
                existCff = false;
            }

            if (_configManager.MaxDocsConsultaImportacao <= 0)
            {
                _log.Debug("A quantidade máxima de documentos por consulta importação deve ser maior que zero. Verifique o arquivo appsettings.");
                existCff = false;
            }

            if (_configManager.ParalelismoEnvioApiImportacao <= 0)
            {
                _log.Debug("o valor do paralelismo máximo de documentos por consulta importação deve ser maior que zero. Verifique o arquivo appsettings.");
                existCff = false;
            }

            return result;
        }

        /// <summary>
        /// Same core checks as NFe but with the CTe URL; there are no import settings and no
        /// existCff.
        /// </summary>
        private bool ValidarVariaveisDeConfiguracaoCTe()
        {
            bool result = true;

            if (string.IsNullOrEmpty(_configManager.UrlApiIdentity))
            {
                _log.Debug("A URL da API de Identity está inválida ou não configurada. Verifique o arquivo appsettings.");
                result = false;
            }
    
            if (string.IsNullOrEmpty(_configManager.UrlApiPowerBICTe))
            {
                _log.Debug("A URL da API Power BI CTe está inválida ou não configurada. Verifique o arquivo appsettings.");
                result = false;
            }

            if (_configManager.MaximoDocumentosPorConsulta <= 0)
            {
                _log.Debug("A quantidade máxima de documentos por consulta deve ser maior que zero. Verifique o arquivo appsettings.");
                result = false;
            }

            if (_configManager.ParalelismoEnvioAPI <= 0)
            {
                _log.Debug("o valor do paralelismo da API Power BI  máximo de documentos por consulta importação deve ser maior que zero. Verifique o arquivo appsettings.");
            }

            return result;
        }
        
        // Método para carregar as configurações do arquivo appsettings.json
        // Se o método falhar, ele graba o erro em log e retorna um ConfigManager com configurações padrão vazias.
        public ConfigManager CarregarConfiguracao()
        {
            try
            {
                // BaseDirectory does not always end with a separator (mono-service, test runners),
                // so the path is combined.
                var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json");
                if (File.Exists(filePath))
                {
                    var json = File.ReadAllText(filePath);
                    // A file containing only the JSON literal null makes this return null rather
                    // than a default ConfigManager.
                    return JsonConvert.DeserializeObject<ConfigManager>(json);
                }
                _log.Debug("Arquivo de configuração não encontrado: " + filePath);
                // A missing file is logged at Debug level, not Error.
                return new ConfigManager();
            }
            catch (Exception ex)
            {
                _log.Error("Erro ao carregar configuração: " + ex.Message, ex);
                return new ConfigManager();
            }
        }
    }
}
