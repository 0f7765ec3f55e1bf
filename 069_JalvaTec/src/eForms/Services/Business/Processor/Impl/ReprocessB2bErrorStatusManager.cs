/*
 * Runs a background loop that sets B2B processes in error back to NotProcessed so they are retried
 * automatically. A lock-guarded singleton holds the job list, and Start copies the jobs and
 * launches the thread. Every 10 seconds the thread asks the process service, per job and with the
 * configured maximum attempts and interval, for process IDs to retry, then resets their status in
 * batches.
 */
using log4net;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class ReprocessB2bErrorStatusManager
    {
        #region Singleton
        static ReprocessB2bErrorStatusManager _instance = null;
        static object _lock = new object();
        public static ReprocessB2bErrorStatusManager Instance
        {
            get
            {
                lock (_lock)
                {
                    // The instance is created lazily inside the lock, so concurrent first calls
                    // share one instance.
                    return _instance ?? (_instance = new ReprocessB2bErrorStatusManager());
                }
            }
        }

        #endregion

        ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        private IProcessService _processService;
        private Thread _reprocessThread;        
        List<TorrelioJobVO> _jobs = new List<TorrelioJobVO>();

        private ReprocessB2bErrorStatusManager()
        {
           
        }

        public void Start(List<TorrelioJobVO> jobList)
        {           
            // Replaces the job list rather than merging into it.
            _jobs.Clear();
            _jobs.AddRange(jobList);
            _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            _reprocessThread = new Thread(new ThreadStart(ReprocessB2b));
            // A background thread does not keep the application alive, and BelowNormal priority
            // yields to other work.
            _reprocessThread.IsBackground = true;
            _reprocessThread.Name = "TBSE";
            _reprocessThread.Priority = ThreadPriority.BelowNormal;
            _reprocessThread.Start();
        }

        public void ReprocessB2b()
        {            
            // The loop ends once B2BInstanceManager reports the instance is no longer alive; this
            // is checked before each pass.
            while (B2BInstanceManager.InstanceIsAlive)
            {
                try
                {
                    // One list collects IDs from all jobs and is filled through ref by each query.
                    var processToRetry = new List<long>();
                    foreach (var job in _jobs)
                    {
                        var total = _processService.GetProcessB2BForAutomaticReprocess(job.id, GeneralSettings.Instance.B2BConfig.B2BErrorMaxAttempt, GeneralSettings.Instance.B2BConfig.B2BErrorIntervalAttempt, ref processToRetry);

                        if (total > 0)
                            _log.DebugFormat("Foram encontrados {0} processos de B2B com Status de erro para serem reprocessados para o JobId {1}.", total, job.id);

                    }

                    while (processToRetry.Count > 0)
                    {
                        // Batches hold at most 1000 IDs; for example, 2500 IDs are reset as 1000,
                        // 1000 and 500.
                        var totalProcess = processToRetry.Count > 1000 ? 1000 : processToRetry.Count;
                        var newListProcess = processToRetry.GetRange(0, totalProcess);
                        processToRetry.RemoveRange(0, totalProcess);
                        _processService.SetProcessStatus(newListProcess, NewProcessStatus.NotProcessed);
                    }

                    Thread.Sleep(10 * 1000);
                }
                catch (Exception ex)
                {
                    _log.Debug("Erro durante o reprocessamento automático de B2B com Status de erro. Uma nova tentativa será realizada após 10 minutos.");
                    uUtil.LogAllInnerException(ex, _log, false);
                    // After a failure the loop waits 10 minutes, instead of 10 seconds, before the
                    // next pass.
                    Thread.Sleep(10 * 60 * 1000);

                }
            }
        }
    }
}
