/*
 * Runs a background loop that periodically deletes old DF-e result records through the result
 * service. Start stores the day limit, resolves the logger and the service, cancels the token of
 * any loop it started before and launches a new loop on the thread pool. The loop keeps going
 * while its token is not cancelled and the DFe instance reports itself alive. Each cycle passes
 * the configured quantity cap and the day limit to RemoveDocumentsByLimitTime, then waits an
 * interval whose unit depends on the central ambient setting; after a failed cycle it waits 30
 * minutes instead.
 */
using log4net;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public class DFeCleanResultsManager
    {
        // Padrão Singleton
        private static readonly Lazy<DFeCleanResultsManager> _instance = new(() => new DFeCleanResultsManager());
        public static DFeCleanResultsManager Instance => _instance.Value;
        private int _limitDays = 1;
        private ILog _log;
        private IDFeResultService? _dfeResultService;
        private CancellationTokenSource? _cts;

        private DFeCleanResultsManager() { }

        public void Start(long instanceId, int limitDays)
        {
            _limitDays = limitDays;
            _log = LogFactory.Instance.GetLogger(LogFactory.DFeCleanResultsManager);
            _dfeResultService = (IDFeResultService)ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeResultService);
            _log.Info($"Iniciando Gerenciador de Limpeza (Instância: {instanceId})...");
            // Cancels the token of a loop started by an earlier Start before a new source replaces
            // it, so only the new loop keeps running.
            Stop();
            _cts = new CancellationTokenSource();
            // The task is not awaited; the loop reports its own failures through the log.
            _ = Task.Run(() => StartProcessAsync(_cts.Token), _cts.Token);
        }

        public void Stop()
        {
            _cts?.Cancel();
        }

        private async Task StartProcessAsync(CancellationToken ct)
        {
            while (!ct.IsCancellationRequested && DFeInstanceManager.Instance.InstanceIsAlive)
            {
                try
                {
                    await ExecuteCleanupCycle();
                }
                catch (OperationCanceledException)
                {
                    _log.Info("Processo de limpeza interrompido via CancellationToken.");
                    break;
                }
                catch (Exception ex)
                {
                    _log.Error("Erro no ciclo de limpeza de DF-e.", ex);
                    uUtil.LogAllInnerException(ex, _log, false);
                    // A failed cycle waits 30 minutes instead of the configured interval.
                    await Task.Delay(TimeSpan.FromMinutes(30), ct);
                    continue;
                }
                await Task.Delay(GetWaitInterval(), ct);
            }
        }

        private async Task ExecuteCleanupCycle()
        {
            _log.Debug("Executando limpeza dos resultados antigos de DF-e...");

            int quantityLimit = GeneralSettings.Instance.DFeConfig.DFeCleanResultsQuantity;
            // The configured quantity cap and the day limit given to Start are passed on
            // unchanged; the return value is only logged.
            int qtDocDelete = _dfeResultService!.RemoveDocumentsByLimitTime(quantityLimit, _limitDays);

            _log.Debug($"Total de {qtDocDelete} registro(s) limpo(s) com sucesso.");
        }

        private TimeSpan GetWaitInterval()
        {
            var settings = GeneralSettings.Instance;
            int intervalValue = settings.DFeConfig.DFeCleanResultsInterval;

            // The same configured number means minutes in a central ambient and hours otherwise,
            // for example 6 gives a 6-minute wait or a 6-hour wait.
            return settings.CentralConfig.IsCentralAmbient
                ? TimeSpan.FromMinutes(intervalValue)
                : TimeSpan.FromHours(intervalValue);
        }
    }
}
