/*
 * Decides when a B2B polling loop may fetch more work and caches output connections per connection
 * ID. A subclass creates its thread pool in StartThreadPool and calls AllowProcess with that pool
 * on each poll. AllowProcess checks the pool backlog first. Then it checks the configured daily
 * window (start time plus ExecutionTime minutes) unless the service always runs. Last, it applies
 * a three-minute throttle that is skipped while the pool is idle. The started flag and the
 * last-allowed time persist between calls, so one instance's decisions depend on the previous
 * polls.
 */
using Amib.Threading;
using log4net.Repository;
using log4net;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    public abstract class AbstractB2BProcessor
    {
        /// <summary>
        /// Set only during the exact start minute of the daily window, and cleared once the window
        /// has elapsed; while false, scheduled mode refuses every poll.
        /// </summary>
        private bool _dailyExecutionStarted;
        /// <summary>
        /// Time of the last call that returned true; it starts at DateTime.MinValue, so on the
        /// first call the elapsed time is huge and the three-minute rule passes.
        /// </summary>
        private DateTime _lastExecution;

        protected ILog _log = null;
        protected IProcessService _processService;
        protected ILogDocumentService _logDocumentService;
        protected IOutputConnectionService _connectionService;
        protected abstract void StartThreadPool();

        /// <summary>
        /// Read from GeneralSettings on every access, not stored in the instance.
        /// </summary>
        public ConfigB2BVO B2BConfig
        {
            get { return GeneralSettings.Instance.B2BConfig; }
        }

        /// <summary>
        /// The service factory results are cast directly, so a factory entry of the wrong type
        /// throws here, during construction.
        /// </summary>
        public AbstractB2BProcessor()
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.B2B);
            _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            _logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            _connectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
        }

        /// <summary>
        /// The argument is the old pool, which is shut down; StartThreadPool in the subclass builds
        /// the replacement, so the caller must read its own field again to see the new pool.
        /// </summary>
        private void RestartThreadPool(SmartThreadPool _smartThreadPool)
        {
            if (_smartThreadPool != null) _smartThreadPool.Shutdown();

            StartThreadPool();
        }

        /// <summary>
        /// The pool is passed in by the subclass, and every check below reads its WaitingCallbacks
        /// and InUseThreads counts.
        /// </summary>
        protected bool AllowProcess(SmartThreadPool _smartThreadPool)
        {
            var allowProcess = false;

            var currentTime = DateTime.Now.TimeOfDay;
            var startTime = B2BConfig.B2bServiceTimeStart;
            // Minutes since today's start time; negative before the start time.
            var totalMinFromCurrentTimeToStartTime = currentTime.Subtract(startTime);
            // For a window that crosses midnight, a day is added. Example: start 23:00 (1380 min),
            // ExecutionTime 120, so 1500 > 1440; at 00:30 the difference is -22:30, which becomes
            // 01:30 (90 min), still inside the window.
            if (totalMinFromCurrentTimeToStartTime < TimeSpan.Zero && startTime.TotalMinutes + B2BConfig.B2bServiceExecutionTime > TimeSpan.FromDays(1).TotalMinutes)
                totalMinFromCurrentTimeToStartTime = totalMinFromCurrentTimeToStartTime.Add(TimeSpan.FromDays(1));


            // The body returns on its first pass, so this acts as a single check: more than 100
            // queued callbacks refuses the poll after a 10 ms pause.
            while (AnyThreadPoolWaitingCallbacksGreaterThanAHoundred(_smartThreadPool))
            {
                Thread.Sleep(10);
                return false;
            }


            // Verifica se está no intervalo de execução diária.
            if (!B2BConfig.B2bServiceAlwaysExecute)
            {
                // Once the current time is ExecutionTime minutes or more past the start time,
                // every call logs, clears the started flag and restarts the pool. Before the start
                // time this never triggers, unless the window runs past midnight.
                if (totalMinFromCurrentTimeToStartTime.TotalMinutes >= B2BConfig.B2bServiceExecutionTime)
                {
                    _log.Debug("O tempo de execução do serviço foi encerrado. O processamento será retomado conforme o agendamento.");
                    _dailyExecutionStarted = false;

                    RestartThreadPool(_smartThreadPool);

                    return false;
                }
            }

            // Calculando a diferença em minutos entre a última execução e o tempo atual
            TimeSpan differenceBetweenLastExecutionAndNow = DateTime.Now.Subtract(_lastExecution);

            if (B2BConfig.B2bServiceAlwaysExecute)
            {
                allowProcess = CanProcess(differenceBetweenLastExecutionAndNow, _smartThreadPool);
            }
            else
            {
                if (!_dailyExecutionStarted)
                {
                    // The window opens only when hour and minute equal the start time, so a poll
                    // must land inside that exact minute. Otherwise the day's run is skipped until
                    // the next occurrence.
                    if (startTime.Hours == currentTime.Hours && startTime.Minutes == currentTime.Minutes)
                    {
                        _dailyExecutionStarted = true;
                        allowProcess = true;
                    }
                }
                else
                {
                    if (totalMinFromCurrentTimeToStartTime.TotalMinutes >= B2BConfig.B2bServiceExecutionTime)
                    {
                        _dailyExecutionStarted = false;

                        if (AnyThreadPoolWaitingCallbacksGreaterThanZero(_smartThreadPool) || AnyThreadPoolNotUsingThreads(_smartThreadPool))
                        {
                            RestartThreadPool(_smartThreadPool);
                        }

                        allowProcess = false;
                    }

                    // Inside an open window, work is gated only by the idle/three-minute rule in
                    // CanProcess.
                    allowProcess = CanProcess(differenceBetweenLastExecutionAndNow, _smartThreadPool);
                }
            }

            // Only successful polls reset the throttle, so refused polls do not delay the next
            // allowed one.
            if (allowProcess)
            {
                _lastExecution = DateTime.Now;
            }

            return allowProcess;
        }

        #region AnyThreadPoolWaitingCallbacksGreaterThanZero

        /// <summary>
        /// Verifica se o thread pool tem mais de 0 registro para processar
        /// </summary>
        /// <returns></returns>
        private bool AnyThreadPoolWaitingCallbacksGreaterThanZero(SmartThreadPool _smartThreadPool)
        {
            return _smartThreadPool.WaitingCallbacks > 0;
        }

        #endregion

        #region AnyThreadPoolWaitingCallbacksGreaterThanAHoundred

        /// <summary>
        /// Verifica se o thread pool tem mais de 100 registros para processar
        /// </summary>
        /// <returns></returns>
        private bool AnyThreadPoolWaitingCallbacksGreaterThanAHoundred(SmartThreadPool _smartThreadPool)
        {
            return _smartThreadPool.WaitingCallbacks > 100;
        }

        #endregion

        #region AnyThreadPoolNotUsingThreads
        /// <summary>
        /// Verifica se o thread pool não está mais utilizando algum threading
        /// </summary>
        /// <returns></returns>
        private bool AnyThreadPoolNotUsingThreads(SmartThreadPool _smartThreadPool)
        {
            return _smartThreadPool.InUseThreads < 1;
        }

        #endregion

        #region CanProcess

        /// <summary>
        /// An idle pool (nothing queued, no thread busy) is allowed at once. Otherwise the poll
        /// waits until at least 3 minutes have passed since the last allowed poll, e.g. 2.5 min
        /// refuses and 3.0 min allows.
        /// </summary>
        private bool CanProcess(TimeSpan diffBetweenLastExecutionAndNow, SmartThreadPool _smartThreadPool)
        {
            //Se tá ocioso pode pegar XML imediatamente. Não esperar o tempo de 3 minutos.
            if (_smartThreadPool.WaitingCallbacks == 0 && _smartThreadPool.InUseThreads < 1)
                return true;

            return diffBetweenLastExecutionAndNow.TotalMinutes >= 3;
        }

        #endregion
        /// <summary>
        /// Shared per instance and filled lazily by GetOutputConnection; entries are never removed.
        /// </summary>
        protected IDictionary<int, OutputConnectionVO> _connectionDictionary = new Dictionary<int, OutputConnectionVO>();

        protected OutputConnectionVO GetOutputConnection(NewProcessVO process, TorrelioJobVO job)
        {
            OutputConnectionVO value = null;
            // The cache key is the connection ID alone, so the first lookup for an ID decides the
            // cached entry for every later job kind.
            if (!_connectionDictionary.TryGetValue(process.ConnectionID, out value))
            {
                // Kinds are matched against the enum members' hash codes; a kind other than NFe,
                // CTe or MDFe leaves value null.
                if (job.kind == TorrelioJobType.NFe.GetHashCode()) value = _connectionService.FindNfeByCode(process.ConnectionID);
                else if (job.kind == TorrelioJobType.CTe.GetHashCode()) value = _connectionService.FindCteByCode(process.ConnectionID);
                else if (job.kind == TorrelioJobType.MDFe.GetHashCode()) value = _connectionService.FindMdfeByCode(process.ConnectionID);

                // A null result is cached as well, so later calls for the same ID return null
                // without another service query.
                _connectionDictionary[process.ConnectionID] = value;
            }
            return value;
        }

    }
}
