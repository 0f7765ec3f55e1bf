/*
 * Provides two abstract bases for event-sending processors. In both, Process delegates to a
 * subclass hook; on a DatabaseException it stores the exception on ProcessorData and puts the
 * processor back with EnqueueOnTop, and any other exception propagates. AbstractEventProcessor
 * runs ProcessEvent on every call, can write the event XML to the repository through
 * SaveProcEvent, and fans the event out to one process per Cold connection of the job.
 * AbstractEPECEventProcessor wraps ProcessEPECEvent in a 30-second throttle on LastExecution,
 * records FirstTimeExecution on the first allowed run, and creates its Cold processes without a
 * status check.
 */
using JalvaTec.Util;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractEventProcessor : AbstractProcessor, IAbstractEventProcessor
    {
        protected log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);
        /// <summary>
        /// Typed reference to the constructor argument; it hides the inherited _processorDTO, so
        /// members of this class read the EventProcessorDTO view.
        /// </summary>
        protected EventProcessorDTO _processorDTO;
        /// <summary>
        /// _repositoryHelper, _outputConnectionHelper and _processorHelper start null.
        /// SaveProcEvent and CreateColdEventProcess dereference them, so they must be assigned
        /// before either method is called.
        /// </summary>
        protected IRepositoryHelper _repositoryHelper = null;
        protected IOutputConnectionHelper _outputConnectionHelper = null;
        protected IProcessorHelper _processorHelper = null;

        public AbstractEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
            this._processorDTO = processorDTO;
        }

        /// <summary>
        /// Code becomes the middle segment of the saved event file name.
        /// </summary>
        public abstract string Code { get; }

        public abstract void ProcessEvent();

        /// <summary>
        /// Runs ProcessEvent on every call, with no time gate.
        /// </summary>
        public override void Process()
        {
            try
            {
                ProcessEvent();
            }
            catch (JalvaTec.eForms.New.Core.Exceptions.DatabaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        protected void SaveProcEvent(string procEventXml)
        {
            // Example: DocumentKey "K1", Code "C" and EventSequentialNumber 2 give
            // "K1-C-2-evt.xml".
            string fileName = string.Format("{0}-{1}-{2}-evt.xml", _processorDTO.DocumentKey, Code, _processorDTO.EventSequentialNumber);
            _repositoryHelper.AddFile(procEventXml, fileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, _processorDTO.LogDocID);
            // AddFile registers the content with the job ID, document key and log document ID;
            // WriteFiles is called right after to write what was added.
            _repositoryHelper.WriteFiles();
        }

        /// <summary>
        /// Creates one process record per Cold connection returned for the job; a null list creates
        /// nothing. Entry jobs (TorrelioEntryJobVO) get SENDEVENT_COLD_NA_NA_NA and stay out of
        /// coldProcessDic. Every other job uses SENDEVENT_COLD_NA_NA and is added to
        /// coldProcessDic, keyed by its new DTO.
        /// </summary>
        protected void CreateColdEventProcess(string procEventXml, IDictionary<JalvaTec.eForms.New.Core.Business.DTO.ProcessorDTO, ProcessVO> coldProcessDic)
        {
            List<ColdConnectionVO> listColdConnection = _outputConnectionHelper.GetColdConnection(_processorDTO.TorrelioJob);
            if (listColdConnection != null)
            {
                listColdConnection.ForEach(coldConnection =>
                {
                    // Each connection gets its own DTO that copies the event's identity, sequence
                    // and queue manager, and differs only in OutputConnection.
                    var procDTO = new EventProcessorDTO()
                    {
                        eXml = procEventXml,
                        RegistryProcessID = _processorDTO.RegistryProcessID,
                        OutputConnection = coldConnection,
                        LogDocID = _processorDTO.LogDocID,
                        QueueManager = _processorDTO.QueueManager,
                        DocumentKey = _processorDTO.DocumentKey,
                        TorrelioJob = _processorDTO.TorrelioJob,
                        EventId = Convert.ToInt32(_processorDTO.Event.Id),
                        EventSequentialNumber = _processorDTO.EventSequentialNumber,
                        EventType = _processorDTO.EventType,
                        ProcessDataID = _processorDTO.ProcessDataID
                    };
                    var coldEventProcess = _processorHelper.GetProcessVO(coldConnection, _processorDTO.TorrelioJob is TorrelioEntryJobVO ? ProcessorEnum.SENDEVENT_COLD_NA_NA_NA : ProcessorEnum.SENDEVENT_COLD_NA_NA, procDTO);
                    if (_processorDTO.TorrelioJob is TorrelioEntryJobVO)
                    {
                        // Entry jobs check whether the log document already has EntryAuthorized.
                        // If it does not, the process is saved as Waiting instead of the status
                        // GetProcessVO gave it.
                        bool hasStatusSignificant = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(_processorDTO.LogDocID, LogDocumentStatusEnum.EntryAuthorized));
                        if (!hasStatusSignificant)
                        {
                           coldEventProcess.ProcessStatus = ProcessStatusEnum.Waiting;
                        }
                    }
                    else
                    {
                        coldProcessDic[procDTO] = coldEventProcess;
                    }

                    // Logged before Create, so the message shows the final status, including a
                    // Waiting override.
                    _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", _processorDTO.EventType.GetDescription(),
                        coldEventProcess.ProcessStatus.GetDescription(), _processorDTO.DocumentKey);
                    // Both branches persist the process; only the dictionary entry depends on the
                    // job type.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(coldEventProcess));
                });
            }
        }
    }

    /// <summary>
    /// The EPEC variant reads its DTO through the EventProcessor cast instead of keeping its own
    /// typed field.
    /// </summary>
    public abstract class AbstractEPECEventProcessor : AbstractProcessor, IEPECEventProcessor
    {
        protected log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);
        protected IProcessorHelper _processorHelper = null;
        protected IOutputConnectionHelper _outputConnectionHelper = null;
        public AbstractEPECEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {

        }

        public abstract string Code { get; }

        protected abstract void ProcessEPECEvent();

        protected EventProcessorDTO EventProcessor
        {
            get
            {
                // Exposes the inherited _processorDTO as an EventProcessorDTO; the cast runs on
                // every access.
                return (EventProcessorDTO)_processorDTO;
            }
        }

        public override void Process()
        {
            try
            {
                if (AllowProcess())
                {
                    // Caso seja a primeira vez que o lote está sendo executado, walkaround
                    // para identificar em que momento o lote começou a ser executado
                    if (_processorDTO.FirstTimeExecution.Year == 1)
                        _processorDTO.FirstTimeExecution = DateTime.Now;

                    // A default DateTime has year 1, so the check above fires only on the first
                    // allowed run. LastExecution is stamped before the work, so a failed attempt
                    // also waits 30 seconds.
                    _processorDTO.LastExecution = DateTime.Now;
                    ProcessEPECEvent();
                }
                else
                {
                    // Not yet due: the processor pauses 10 ms and is requeued with plain Enqueue
                    // rather than EnqueueOnTop.
                    System.Threading.Thread.Sleep(10);
                    _processorDTO.QueueManager.Enqueue(this);
                }

            }
            catch (JalvaTec.eForms.New.Core.Exceptions.DatabaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private bool AllowProcess()
        {
            // True only when strictly more than 30 seconds have elapsed (45 s gives true, 30 s
            // gives false). A LastExecution left at its default lies far in the past, so the first
            // call is allowed.
            return DateTime.Now.Subtract(_processorDTO.LastExecution).TotalSeconds > 30;
        }

        /// <summary>
        /// Lets a subclass requeue itself through the queue manager the DTO carries.
        /// </summary>
        protected void Enqueue()
        {
            EventProcessor.QueueManager.Enqueue(this);
        }

        protected void CreateColdEventProcess(string procEventXml, IDictionary<JalvaTec.eForms.New.Core.Business.DTO.ProcessorDTO, ProcessVO> coldProcessDic)
        {
            var listColdConnection = _outputConnectionHelper.GetColdConnection(EventProcessor.TorrelioJob);
            if (listColdConnection != null)
            {
                listColdConnection.ForEach(coldConnection =>
                {
                    var procDTO = new EventProcessorDTO()
                    {
                        eXml = procEventXml,
                        RegistryProcessID = EventProcessor.RegistryProcessID,
                        OutputConnection = coldConnection,
                        LogDocID = EventProcessor.LogDocID,
                        QueueManager = EventProcessor.QueueManager,
                        DocumentKey = EventProcessor.DocumentKey,
                        TorrelioJob = EventProcessor.TorrelioJob,
                        EventId = Convert.ToInt32(EventProcessor.Event.Id),
                        EventSequentialNumber = EventProcessor.EventSequentialNumber,
                        EventType = EventProcessor.EventType,
                        ProcessDataID = EventProcessor.ProcessDataID
                    };
                    // No entry-job check is made here. Every connection uses SENDEVENT_COLD_NA_NA,
                    // keeps the status from GetProcessVO, and goes into coldProcessDic before
                    // being created in the database.
                    var coldEventProcess = _processorHelper.GetProcessVO(coldConnection, ProcessorEnum.SENDEVENT_COLD_NA_NA, procDTO);
                    coldProcessDic[procDTO] = coldEventProcess;
                    _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", EventProcessor.EventType.GetDescription(), coldEventProcess.ProcessStatus.GetDescription(), EventProcessor.DocumentKey);
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(coldEventProcess));
                });
            }
        }
        /// <summary>
        /// Does nothing, so a failing EPEC processor leaves its process status unchanged.
        /// </summary>
        public override void Recovery(Exception ex)
        {
        }
    }
}
