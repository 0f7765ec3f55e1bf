/*
 * Runs an endless polling loop on the calling thread. On each pass it rereads the settings and
 * asks the database for each executor's rejected processes. Each process is marked InProcessing,
 * wrapped in a Spring-built processor and handed to InstanceManager, then the loop sleeps.
 */
using System;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.ReprocessRejectedDococuments
{
    /// <summary>
    /// The thread InstanceManager starts as TRRDS: with automatic reprocessing of rejected documents on, every
    /// five minutes each transmission executor's rejected processes due for another attempt (interval, attempts
    /// and rejection codes of the automatic reprocessing settings) go back to their executor, as
    /// EPECPendingSyncManager does for EPEC documents.
    /// </summary>
    public partial class ReprocessRejectedDococumentsManager
    {
        /// <summary>
        /// Returns only when the flag is off at entry; otherwise it never returns, so it needs a
        /// thread of its own.
        /// </summary>
        public void Start()
        {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            // The flag is read only here, so switching it off later does not stop a running loop.
            if (!GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.AutReprocessRejectedDoc)
                return;

            while (true)
            {
                try
                {
                    // Reread on each pass, so changes to the interval, attempt and rejection-code
                    // settings apply from the next pass.
                    var config = GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject;
                    // ToList copies the managers first, so managers added or removed during the
                    // pass do not disturb this enumeration.
                    foreach (var executorManager in OutCacheManager.DefaultExecutorsManagers.Values.ToList())
                    {
                        var listProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetProcessRejectedForAutomaticReprocess(executorManager.Executor.Id, config.TimeBetweenAttempts, config.NumberOfAttempts, config.OutputCStatReject));
                        foreach (var process in listProcess)
                        {
                            var job = executorManager.TORRELIOJobs.FirstOrDefault(j => j.Id == process.JobId);
                            // A process whose job this executor no longer lists is skipped, with
                            // its status unchanged, and is not queued.
                            if (job == null)
                                continue;
                            process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));
                            // The status is written before the processor is queued, and only
                            // ProcessStatus is named in the update.
                            process.ProcessStatus = ProcessStatusEnum.InProcessing;
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));

                            var processor = CreateSpecificProcessor(process, job);
                            // The Spring object name comes from the process kind and the job, and
                            // the processor is passed as its constructor argument.
                            var processorManager = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(process.Kind, job), new object[] { processor });
                            InstanceManager.AddProcess(executorManager.Executor, processorManager);
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception ends the whole pass; processes already marked and queued in it
                    // are not undone here.
                    log.DebugFormat("Erro durante o reprocessamento automático dos documentos rejeitados. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(e));
                }

                // Also reached after a failed pass, so an error is retried five minutes later.
                Thread.Sleep(TimeSpan.FromMinutes(5));
            }
        }
    }
}
