/*
 * A lazily created singleton runs a once-a-day analysis of document numbering failures. Start
 * reads the general settings and arms a one-shot timer only when monitoring is active and this
 * connector instance is the configured one; the first run waits until the configured time of day.
 * Each run first re-arms the timer for 24 hours later. It then walks every CNPJ/series pair found
 * since the configured start date, refreshes the stored failures up to the newest statistic id,
 * and saves the per-pair config. Stop disposes the timer and sets the flag that makes a pending
 * callback return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using log4net;

using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.VO.DocNumberFailure;

namespace JalvaTec.eForms.Services.Business.DocNumberFailure
{
    /// <summary>
    /// Gerenciador da falha de numeração
    /// </summary>
    public class DocNumberFailureManager
    {
        /// <summary>
        /// Objeto de controle do Thread
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// Log
        /// </summary>
        private ILog _log;

        /// <summary>
        /// Log
        /// </summary>
        private ILog _logWS;

        /// <summary>
        /// Is Alive
        /// </summary>
        private bool _isAlive;

        /// <summary>
        /// Indica se o thread foi parado
        /// </summary>
        private bool _stopped;

        /// <summary>
        /// Instância do conector atual
        /// </summary>
        private long _connectorInstanceId;

        /// <summary>
        /// Serviço referente a falha de numeração
        /// </summary>
        private IDocNumberFailureService _docFailureService;

        /// <summary>
        /// Timer que vai disparar a verificação de falhas de numeração
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Instância do gerenciador DocNumberFailureManager
        /// </summary>
        private static DocNumberFailureManager _instance = null;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DocNumberFailureManager"/>.
        /// </summary>
        public DocNumberFailureManager()
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.DocNumberFailureManager);
            _docFailureService = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);
        }

        /// <summary>
        /// Retorna a instância singleton do gerenciador da falha de numeração
        /// </summary>
        /// <value>The instance.</value>
        public static DocNumberFailureManager Instance
        {
            get
            {
                // The lock ensures that concurrent first reads create only one manager.
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new DocNumberFailureManager());
                }
            }
        }

        /// <summary>
        /// Inicializar o gerenciador de falha de numeração
        /// </summary>
        public void Start()
        {
            // A second Start while running does nothing; if a check below fails or throws,
            // _isAlive stays false and Start can be called again.
            if (_isAlive)
                return;

            try
            {
                ConfigNumberFailureVO failureConfig = GeneralSettings.Instance.NumberFailureConfig;
                if (failureConfig.ActiveMonitorNumberFailure)
                {
                    // Only the instance whose id matches the configured one monitors; on any other
                    // instance no timer is created.
                    if (OutCacheManager.Instance.ConnectorInstance.Id == failureConfig.InstanceId)
                    {
                        _isAlive = true;
                        _stopped = false;

                        _log.Debug("Iniciando thread de gerenciamento de falhas de numeração...");


                        DateTime startDate = failureConfig.DateBegin;
                        // A missing execution time is treated as midnight.
                        TimeSpan executionTime = failureConfig.ExecutionTime ?? TimeSpan.Zero;

                        TimeSpan diffTime = executionTime - DateTime.Now.TimeOfDay;
                        // The delay wraps to the next day when the time has already passed: at
                        // 14:30 with execution time 02:00 the difference is -12:30, plus 24h gives
                        // 11:30, so 41,400,000 ms; at 01:00 it is 3,600,000 ms.
                        long nextExecutionTime = Convert.ToInt64((diffTime < TimeSpan.Zero) ? diffTime.Add(new TimeSpan(24, 0, 0)).TotalMilliseconds : diffTime.TotalMilliseconds);
                        _log.Debug($"A próxima análise será relizada dentro de {TimeSpan.FromMilliseconds(nextExecutionTime).TotalMinutes.ToString("0.##")} minutos");

                        // A period of -1 makes the timer one-shot, and each run re-arms it itself.
                        // startDate is captured here, so config changes need a new Start to apply.
                        _timer = new Timer((x) => RunDocNumberFailureAnalyze(startDate), null, nextExecutionTime, -1);
                    }
                }
            }
            catch (Exception ex)
            {
                // A settings failure is only logged, and no timer is created.
                _log.ErrorFormat("Ocorreu um erro ao carregar configurações do gerenciador de falha de numeração.  Ex: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Realiza a parada das threads de gerenciamento da falha de numeração
        /// </summary>
        public void Stop()
        {
            if (!_isAlive)
                return;

            _isAlive = false;
            _stopped = true;

            // Disposing the timer does not cancel a callback that has already been queued, which
            // is why _stopped is also set.
            _timer.Dispose();

            _log.Debug("Gerenciador de falhas de numeração finalizado");
        }


        /// <summary>
        /// Executa a verificação de falhas de numeração baseada na data de início
        /// </summary>
        /// <param name="startDate">Inicio das analise</param>
        private void RunDocNumberFailureAnalyze(DateTime startDate)
        {
            // A callback that fires after Stop returns without re-arming, so the daily cycle ends.
            if (_stopped)
                return;

            // The timer is re-armed before the work, so the next run is still due 24 hours after
            // this one starts even if the analysis below throws.
            _timer.Change(86400000 /* 24 horas */, -1);

            try
            {
                _log.Debug("Iniciando o processo de verificação de Falha de numeração");
                List<DocNumberFailureConfigVO> docFailureConfigs = _docFailureService.GetAllConfigs();
                _log.Debug("Buscando combinações de CNPJs/Serie para monitoramento");
                // Pairs with series 0 or lower are skipped.
                List<KeyValuePair<string, short>> cnpjsAndSeries = _docFailureService.GetAllEmitCnpjsAndSeries(startDate).Where(x => x.Value > 0).ToList();
                _log.Debug($"{cnpjsAndSeries.Count} combinações encontradas");
                foreach (KeyValuePair<string, short> reg in cnpjsAndSeries)
                {
                    _log.DebugFormat("Iniciando verificação para o CNPJ: {0} com SERIE: {1}", reg.Key, reg.Value);


                    // A pair with no saved config gets a new one seeded one below the first
                    // statistic id at startDate. The strict comparison below then treats that
                    // first statistic as not yet analysed.
                    DocNumberFailureConfigVO existingConfig = docFailureConfigs.Where(x => x.CNPJ == reg.Key && x.Serie == reg.Value).FirstOrDefault();
                    long lastStatisticId = _docFailureService.GetLastStatisticIdForCnpjSerie(reg.Key, reg.Value);
                    DocNumberFailureConfigVO failureConfig = existingConfig ?? new DocNumberFailureConfigVO
                    {
                        CNPJ = reg.Key,
                        Serie = reg.Value,
                        LastStatisticsId = _docFailureService.GetInitialStatisticsIdByDate(startDate, reg.Key, reg.Value) - 1
                    };


                    // Nothing is recomputed when no newer statistics exist, but the config is
                    // still saved below.
                    if (failureConfig.LastStatisticsId < lastStatisticId)
                    {
                        _log.DebugFormat("Buscando as falhas de numeração para o CNPJ: {0} com SERIE: {1}", reg.Key, reg.Value);
                        List<VO.DocNumberFailure.DocNumberFailureVO> listFailures = _docFailureService.GetAllDocNumberFailures(failureConfig);
                        // Failures past the id read above are dropped, capping this run at
                        // lastStatisticId even if new statistics arrived meanwhile.
                        listFailures.RemoveAll(x => x.StatisticId > lastStatisticId);
                        // Each failure's CNPJ/series/number is deleted before it is re-added, so
                        // rerunning a range does not duplicate entries.
                        listFailures.ForEach(x => _docFailureService.DeleteFailure(x.CNPJ, x.Serie, x.DocumentNumber));
                        listFailures.ForEach(x => _docFailureService.AddFailure(x));

                        failureConfig.LastStatisticsId = lastStatisticId;
                        _log.DebugFormat("Atualizando tabela de configuração de falhas de numeração para o CNPJ: {0} com SERIE: {1}", reg.Key, reg.Value);
                    }

                    // An Id above zero marks a config already stored; new pairs are inserted.
                    if (failureConfig.Id > 0)
                        _docFailureService.UpdateConfig(failureConfig);
                    else
                        _docFailureService.AddConfig(failureConfig);

                    _log.DebugFormat("Busca de numeração para o CNPJ: {0} com SERIE: {1} finalizada", reg.Key, reg.Value);
                }
                _log.Debug("Finalizado o processo de verificação");
                _log.Debug("A próxima análise ocorrerá dentro de 24 horas");
            }
            catch (Exception ex)
            {
                // One exception ends the remaining pairs for this run; the timer was already
                // re-armed, so they are retried the next day.
                _log.ErrorFormat("Ocorreu um erro durante a análise de falhas de numeração. {0}", JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
                uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
            }
        }
    }
}
