/*
 * Runs a background polling loop that hands one executor's pending database processes to that
 * executor's queue. Start launches a named, highest-priority background thread on Search. Once a
 * minute, Search fetches the pending processes and marks each one InProcessing. It then finds each
 * process's job in the executor's TORRELIOJobs and passes both to
 * ProcessorHelper.CreatePendingProcessors with the executor's QueueManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Services.Util;
using System.Threading;
using System.Runtime.Remoting.Lifetime;
using JalvaTec.Services.Business.Process;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business;

namespace JalvaTec.Services.Manager
{
    public class ConnectorProcessDistributor
    {
        #region Private Properties
        private Thread _connectorProcessDistributorThread;
        private ThreadJob _executorManager;
        private IProcessService _processService = ServiceFactory.Instance.Factory.GetService(ServiceConst.Process) as IProcessService;
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        #endregion

        #region Public Methods
        public ConnectorProcessDistributor(ThreadJob executorManager)
        {
            this._executorManager = executorManager;
        }
        #endregion

        #region Public Methods

        public void Start()
        {
            this._connectorProcessDistributorThread = new Thread(new ThreadStart(Search));
            // A background thread does not keep the process alive at shutdown.
            this._connectorProcessDistributorThread.IsBackground = true;
            // For example, ExecuterID 3 gives the thread name CPD_E3.
            this._connectorProcessDistributorThread.Name = "CPD_E" + _executorManager.ExecuterID.ToString();
            this._connectorProcessDistributorThread.Priority = ThreadPriority.Highest;
            this._connectorProcessDistributorThread.Start();
        }
        #endregion

        #region Private Methods

        private void Search()
        {
            long _lastMaxProcessID = 0;

            while (true)
            {
                try
                {
                    List<NewProcessVO> lstPendingProcess = _processService.GetPendingProcessByExecutor(this._executorManager.ExecuterID, _lastMaxProcessID);

                    foreach (NewProcessVO processvo in lstPendingProcess)
                    {
                        // The status is set before processors are created, so the process stays
                        // InProcessing even if creating its processors throws.
                        _processService.SetProcessStatus(processvo.ProcessID, NewProcessStatus.InProcessing);
                        var lstJob = _executorManager.TORRELIOJobs;

                        // This is null when no job in the list has this JobID, and the null is
                        // passed on unchanged.
                        var jobByID = lstJob.FirstOrDefault(x => x.id == processvo.JobID);

                        ProcessorHelper.CreatePendingProcessors(processvo, jobByID, this._executorManager.QueueManager);
                    }

                    _lastMaxProcessID = lstPendingProcess.Select(x => x.ProcessID).OrderBy(x => x).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    // Any failure in a pass is only logged at debug level, and the loop continues
                    // after the usual wait.
                    _log.DebugFormat("Ocorreu uma exceção ao distribuir os processos do banco. Ex: {0}", ex.Message);
                }

                // The thread waits 60000 ms, one minute, between passes, whether the pass
                // succeeded or failed.
                Thread.Sleep(60000);
            }
        }
        #endregion
    }
}
