/*
 * Runs a polling loop that re-queues EPEC processes still waiting for synchronization. On each
 * pass it goes through every job of every job thread in the out-cache connector and asks the
 * process service for that job's pending processes, using the configured retry interval and
 * attempt limit. Each process found is set back to NotProcessed, rebuilt as a complete processor
 * and handed to the manager on the job's own thread. The singleton resolves its process service
 * and logger once, at construction. When the SyncPendingEPEC setting is on, Start has no exit
 * condition, so it needs a thread of its own.
 */
using log4net;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.EPEC
{
    public class EPECPendingSyncManager
    {
        /// <summary>
        /// Guards the lazy creation in Instance, so concurrent first reads all get the same object.
        /// </summary>
        private static Object _lockObject = new Object();

        private static EPECPendingSyncManager _instance;
        /// <summary>
        /// Instância Singleton
        /// </summary>
        public static EPECPendingSyncManager Instance
        {
            get
            {
                lock (_lockObject)
                {
                    return _instance ?? (_instance = new EPECPendingSyncManager());
                }
            }
        }

        /// <summary>
        /// Resolved once, when the singleton is first built, so the service factory must already be
        /// set up by then.
        /// </summary>
        private IProcessService _processService = (IProcessService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Process);
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        private EPECPendingSyncManager()
        {
        }

        /// <summary>
        /// Reprocessa os documentos EPEC pendentes de sincronização
        /// </summary>
        public void Start(IDictionary<long, ThreadJob> threadJobDictionary)
        {
            // The dictionary needs an entry for every job's ThreadTORRELIOJob id. A missing one
            // throws inside the loop, and the rest of that pass is skipped.
            var jobThreadMng = threadJobDictionary;

            _log.Debug("Inicializando thread de verificação dos documentos EPEC pendentes de sincronização.");

            // The setting is read only once, on entry; if it is off, Start logs and returns at
            // once.
            if (GeneralSettings.Instance.AutomaticReprocessingConfig.SyncPendingEPEC)
            {
                while (true)
                {
                    try
                    {
                        _log.Debug("Verificando documentos EPEC pendentes de sincronização...");

                        // The job list is read again on every pass, so jobs configured after start
                        // are picked up on the next cycle.
                        foreach (var job in OutCacheManager.Instance.ConnectorInstance.ThreadTorrelioJobs.SelectMany(x => x.TorrelioJobs))
                        {
                            // Which processes count as pending is decided by the service from the
                            // interval and the attempt limit passed here.
                            var pendingProcesses = _processService.GetEPECPendingSyncProcess(job.id, GeneralSettings.Instance.AutomaticReprocessingConfig.TimeBetweenAttemptsEPEC, GeneralSettings.Instance.AutomaticReprocessingConfig.NumberOfAttemptsEPEC);

                            _log.DebugFormat("Foram encontrados {0} processos de EPEC pendente de sincronização para o JobId {1}.", pendingProcesses.Count, job.id);

                            foreach (var process in pendingProcesses)
                            {
                                // The status is reset before the processor is built and added to
                                // the manager for the job's thread.
                                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.NotProcessed);
                                // The QueueManager comes from the ThreadJob whose key is the id of
                                // the job's thread.
                                var processor = JalvaTec.Services.Util.ProcessManager.GetCompleteProcessor(process.ProcessID, job, jobThreadMng[(long)job.ThreadTORRELIOJob.id].QueueManager);
                                JalvaTec.Services.Manager.Manager.AddProcess(job.ThreadTORRELIOJob, processor);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are only logged at Debug level and the loop goes on; processes
                        // re-queued before the failure stay re-queued.
                        _log.DebugFormat("Erro durante a verificação dos documentos EPEC pendentes de sincronização. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                    }

                    // 300000 ms is five minutes between passes, and the same wait follows a failed
                    // pass.
                    Thread.Sleep(300000);
                }
            }

            _log.Debug("Finalizando thread de verificação dos documentos EPEC pendentes de sincronização.");
        }
    }
}
