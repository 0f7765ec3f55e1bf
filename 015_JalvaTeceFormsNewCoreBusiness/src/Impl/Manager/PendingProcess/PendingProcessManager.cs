/*
 * Polls the database for pending processes belonging to the cached out jobs and event jobs, and
 * hands each one to an executor as a processor object. Start first calls ResetProcess, which
 * blocks until the per-executor resets succeed. It then loops while the instance is alive: it
 * splits each job list into batches of 300, queries pending processes per batch, builds a
 * processor DTO, marks the process InProcessing and queues it. Out jobs and event jobs go through
 * the same path, and a boolean flag picks the ProcessService query variant and the executor that
 * receives the work.
 */
using log4net;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Integration;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.PendingProcess
{
    public class PendingProcessManager : IThreadManager
    {
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Seeded by the constructor from the connector's executors; Start replaces both lists on
        /// every polling pass.
        /// </summary>
        private List<TorrelioJobVO> _jobsOut = new List<TorrelioJobVO>();

        private List<TorrelioJobVO> _jobsEvents = new List<TorrelioJobVO>();

        private IDatabaseAccessFacade _databaseAccessFacade = null;
        private IServicesPool _pool = null;
        private IOutputConnectionHelper _outputConnectionHelper = null;
        private IB2BHelperCTe _b2bHelperCTe = null;
        private IEventsHelperCTe _eventsHelperCTe = null;

        /// <summary>
        /// Collects the jobs of every JobExecutor and EventExecutor of the cached connector
        /// instance into the two lists.
        /// </summary>
        public PendingProcessManager()
        {
            foreach (var executor in OutCacheManager.Instance.ConnectorInstance.JobExecutors)
            {
                _jobsOut.AddRange(executor.TorrelioJobs);
            }

            foreach (var executor in OutCacheManager.Instance.ConnectorInstance.EventExecutors)
            {
                _jobsEvents.AddRange(executor.TorrelioJobs);
            }
        }

        /// <summary>
        /// Blocks the calling thread until InstanceManager reports the instance is no longer alive;
        /// ResetProcess runs first and may itself loop indefinitely.
        /// </summary>
        public void Start()
        {
            ResetProcess();

            while (InstanceManager.InstanceIsAlive)
            {
                try
                {
                    // Re-read on each pass, so jobs added to or removed from the cache since the
                    // previous pass are reflected in the query.
                    _jobsOut = OutCacheManager.Instance.GetAllOutJobs();

                    if (_jobsOut.Count > 0)
                    {
                        // Each batch is a separate database query; for example 650 jobs give
                        // batches of 300, 300 and 50.
                        foreach (List<TorrelioJobVO> jobs in SplitList(_jobsOut, 300))
                        {
                            List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetPendingProcess(jobs, false));

                            // The P4 pulse is only sent for batches that actually returned pending
                            // processes.
                            if (pendingProcess.Any())
                                ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.P4);

                            // The false flag makes each processor go to its job's Executor instead
                            // of its EventExecutor.
                            CreateAndEnqueuePendingProcessors(pendingProcess, jobs, false);
                        }
                    }


                    // Same steps as for out jobs, with the events flag set to true in both the
                    // query and the enqueue call.
                    _jobsEvents = OutCacheManager.Instance.GetAllEventJobs();

                    if (_jobsEvents.Count > 0)
                    {
                        foreach (List<TorrelioJobVO> jobs in SplitList(_jobsEvents, 300))
                        {
                            List<ProcessVO> pendingProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetPendingProcess(jobs, true));

                            if (pendingProcess.Any())
                                ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.P4);

                            CreateAndEnqueuePendingProcessors(pendingProcess, jobs, true);
                        }
                    }
                }
                catch (DatabaseException dE)
                {
                    _log.ErrorFormat("Erro de banco de dados buscando processos de integração - Detalhes: {0}", JalvaTec.Util.uUtil.FormatExceptionMsg(dE));
                    EventViewerHelper.WriteExceptionOnEventViewer(dE, "Connector Service");
                }
                catch (Exception fatal)
                {
                    _log.FatalFormat("Erro fatal buscando processos de integração - Detalhes: {0}", JalvaTec.Util.uUtil.FormatExceptionMsg(fatal));
                    EventViewerHelper.WriteExceptionOnEventViewer(fatal, "Connector Service");
                }

                // The wait is read again on each iteration, so a changed IntegrationWaitTime
                // applies from the next pass.
                System.Threading.Thread.Sleep(ThreadIntervalManager.Instance.IntegrationWaitTime);
            }
        }

        /// <summary>
        /// Works on a copy, so the caller's list is left intact; chunks are taken from the front in
        /// order, and an empty input yields an empty result.
        /// </summary>
        private List<List<TorrelioJobVO>> SplitList(List<TorrelioJobVO> list, int listSize)
        {
            var lstcpy = new List<TorrelioJobVO>(list);
            var listas = new List<List<TorrelioJobVO>>();
            while (lstcpy.Count > 0)
            {
                var inx = lstcpy.Count > listSize ? listSize : lstcpy.Count;
                listas.Add(lstcpy.GetRange(0, inx));
                lstcpy.RemoveRange(0, inx);
            }
            return listas;
        }

        /// <summary>
        /// Retries until every reset call in one pass succeeds; there is no delay between attempts,
        /// and a failure restarts from the first executor, so executors that were already reset are
        /// reset again.
        /// </summary>
        public void ResetProcess()
        {
            while (InstanceManager.InstanceIsAlive)
            {
                try
                {
                    foreach (JobExecutorVO executor in OutCacheManager.Instance.ConnectorInstance.JobExecutors)
                    {
                        // Executors without jobs are skipped; the false flag separates job
                        // executors from the event executors handled below, which use true.
                        if (executor.TorrelioJobs.Any()) _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.ResetProcess(executor.Id, false));
                    }
                    foreach (var executor in OutCacheManager.Instance.ConnectorInstance.EventExecutors)
                    {
                        if (executor.TorrelioJobs.Any()) _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.ResetProcess(executor.Id, true));
                    }
                    // Leaves the retry loop only after both executor lists were processed without
                    // an exception.
                    break;
                }
                catch (DatabaseException dE)
                {
                    _log.ErrorFormat("Erro de banco de dados resetando status dos processos de integração - Detalhes: {0}", JalvaTec.Util.uUtil.FormatExceptionMsg(dE));
                    EventViewerHelper.WriteExceptionOnEventViewer(dE, "Connector Service");
                    continue;
                }
                catch (Exception fatal)
                {
                    _log.FatalFormat("Erro fatal resetando status dos processos de integração - Detalhes: {0}", JalvaTec.Util.uUtil.FormatExceptionMsg(fatal));
                    EventViewerHelper.WriteExceptionOnEventViewer(fatal, "Connector Service");
                    continue;
                }
            }
        }

        /// <summary>
        /// lstJobs is the batch that produced pendingProcess, so a process can only be matched to a
        /// job from that same batch.
        /// </summary>
        private void CreateAndEnqueuePendingProcessors(List<ProcessVO> pendingProcess, List<TorrelioJobVO> lstJobs, bool events)
        {
            pendingProcess.ForEach((ProcessVO processvo) =>
            {
                // Process data is loaded with one database call per process, before the job match
                // is checked.
                processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(processvo.ProcessDataId));

                JalvaTec.eForms.New.Core.Business.DTO.ProcessorDTO processorDTO = null;
                // A process whose job Id is not in the batch is skipped: it gets no processor, no
                // status change and no log entry.
                var pend = lstJobs.Find(obj => obj.Id == processvo.Job.Id);
                if (pend != null)
                {
                    IProcessor newProcessor;

                    // The six bad-process kinds get an EventProcessorDTO; every other kind gets an
                    // IntegrationProcessorDTO.
                    if (processvo.Kind.IsIn(ProcessorEnum.BadProcessInt_Doc, ProcessorEnum.BadProcessInt_Event, ProcessorEnum.BadProcessInt_EventCanc, ProcessorEnum.BadProcess_Doc_To_Erp, ProcessorEnum.BadProcess_Event_To_Erp, ProcessorEnum.BadProcess_EventCanc_To_Erp))
                        processorDTO = new EventProcessorDTO();
                    else
                        processorDTO = new IntegrationProcessorDTO();

                    // If there is no process data, the XML, extra document and file name fields
                    // are left unset.
                    if (processvo.ProcessData != null)
                    {
                        processorDTO.eAutXml = processvo.ProcessData.RetXml;
                        processorDTO.eXml = processvo.ProcessData.DocumentLegacy;
                        processorDTO.ExtraDoc = processvo.ProcessData.ExtraDoc;
                        processorDTO.InputFileName = processvo.ProcessData.ProcessFileName;
                    }

                    // Zero stands in for a missing log document here and for a missing registry
                    // process below.
                    processorDTO.LogDocID = processvo.LogDocument != null ? processvo.LogDocument.Id : 0;
                    processorDTO.TorrelioJob = pend;
                    processorDTO.ProcessID = processvo.Id;
                    processorDTO.RegistryProcessID = (processvo.RegistryProcess != null ? processvo.RegistryProcess.Id : 0);
                    processorDTO.ProcessType = processvo.Kind;
                    processorDTO.DocSearchProtocol = processvo.DocSearchProtocol;
                    processorDTO.ProcessDataID = processvo.ProcessDataId;

                    // Same six kinds as above, so the cast to EventProcessorDTO matches the object
                    // created there; the event type is derived from the process kind, and
                    // EventType copies that value.
                    if (processvo.Kind.IsIn(ProcessorEnum.BadProcessInt_Doc, ProcessorEnum.BadProcessInt_Event, ProcessorEnum.BadProcessInt_EventCanc, ProcessorEnum.BadProcess_Doc_To_Erp, ProcessorEnum.BadProcess_Event_To_Erp, ProcessorEnum.BadProcess_EventCanc_To_Erp))
                    {
                        processorDTO.DocumentKey = processvo.LogDocument.DocumentKey;
                        (processorDTO as EventProcessorDTO).Event = new EventVO();
                        (processorDTO as EventProcessorDTO).Event.TpEvento = _eventsHelperCTe.GetEventTypeByProcessType(processvo.Kind);
                        (processorDTO as EventProcessorDTO).EventType = (processorDTO as EventProcessorDTO).Event.TpEvento;
                        if ((processorDTO as EventProcessorDTO).Event.LogDocument == null) (processorDTO as EventProcessorDTO).Event.LogDocument = processvo.LogDocument;

                        // The Spring object name depends on both the process kind and the job, and
                        // the DTO is passed as the constructor argument.
                        newProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(processvo.Kind, pend), new object[] { processorDTO });
                    }
                    else
                    {
                        // Every non-bad kind resolves its processor name as Validation_Process,
                        // whatever its actual kind.
                        newProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.Validation_Process, pend), new object[] { processorDTO });
                    }

                    // The status is written before the processor is queued and uses the ID stored
                    // in the processor's own data.
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(newProcessor.ProcessorData.ProcessID, ProcessStatusEnum.InProcessing));

                    ExecutorVO executor = null;

                    // The cast assumes every job from the cache is an TorrelioEletronicJobVO; events
                    // chooses EventExecutor, otherwise Executor, so the same job can feed two
                    // different executors.
                    if (events)
                        executor = ((TorrelioEletronicJobVO)pend).EventExecutor;
                    else
                        executor = ((TorrelioEletronicJobVO)pend).Executor;

                    // Hands the processor to the executor chosen above, under which it is queued
                    // for execution.
                    InstanceManager.AddProcess(executor, newProcessor);

                    // The document key is logged as "-1" when the process has no log document.
                    _log.DebugFormat("Colocando em processamento o processo de {0} ID {1} do documento {2}", JalvaTec.Util.uUtil.GetEnumDescription(processvo.Kind), newProcessor.ProcessorData.ProcessID, processvo.LogDocument != null ? processvo.LogDocument.DocumentKey : "-1");
                }
            });
        }
    }
}
