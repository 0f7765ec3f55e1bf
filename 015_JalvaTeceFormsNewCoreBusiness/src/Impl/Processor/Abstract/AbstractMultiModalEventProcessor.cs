/*
 * Base for multimodal event processors, with the same structure as AbstractEventProcessor. Process
 * runs the subclass's ProcessMultiModalEvent; a DatabaseException is stored on ProcessorData and
 * the processor is requeued with EnqueueOnTop. SaveProcEvent stores the event XML in the
 * repository under a name built from the document key, Code and sequence number.
 * CreateColdEventProcess creates one process per Cold connection. It returns non-entry processes
 * through the dictionary, and saves entry-job processes as Waiting when EntryAuthorized is absent.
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
    public abstract class AbstractMultiModalEventProcessor : AbstractProcessor, IMultiModalEventProcessor
    {
        protected log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);
        /// <summary>
        /// Typed copy of the constructor argument; it hides the inherited field of the same name.
        /// </summary>
        protected EventProcessorDTO _processorDTO;
        /// <summary>
        /// These helpers start null and must be assigned before SaveProcEvent or
        /// CreateColdEventProcess run.
        /// </summary>
        protected IRepositoryHelper _repositoryHelper = null;
        protected IOutputConnectionHelper _outputConnectionHelper = null;
        protected IProcessorHelper _processorHelper = null;

        public AbstractMultiModalEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
            this._processorDTO = processorDTO;
        }

        public abstract string Code { get; }

        public abstract void ProcessMultiModalEvent();

        /// <summary>
        /// Runs on every call with no 30-second gate; exceptions other than DatabaseException leave
        /// Process.
        /// </summary>
        public override void Process()
        {
            try
            {
                ProcessMultiModalEvent();
            }
            catch (JalvaTec.eForms.New.Core.Exceptions.DatabaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        protected void SaveProcEvent(string procEventXml)
        {
            // Example: key "K1", Code "M" and sequence 3 give "K1-M-3-evt.xml".
            string fileName = string.Format("{0}-{1}-{2}-evt.xml", _processorDTO.DocumentKey, Code, _processorDTO.EventSequentialNumber);
            _repositoryHelper.AddFile(procEventXml, fileName, _processorDTO.TorrelioJob.Id, _processorDTO.DocumentKey, _processorDTO.LogDocID);
            // WriteFiles runs right after AddFile, so each call to SaveProcEvent writes its file
            // at once.
            _repositoryHelper.WriteFiles();
        }

        protected void CreateColdEventProcess(string procEventXml, IDictionary<JalvaTec.eForms.New.Core.Business.DTO.ProcessorDTO, ProcessVO> coldProcessDic)
        {
            List<ColdConnectionVO> listColdConnection = _outputConnectionHelper.GetColdConnection(_processorDTO.TorrelioJob);
            if (listColdConnection != null)
            {
                listColdConnection.ForEach(coldConnection =>
                {
                    // Each connection gets its own DTO, identical except for OutputConnection, and
                    // that DTO is also its key in coldProcessDic.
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
                    // Entry jobs use SENDEVENT_COLD_NA_NA_NA and all other jobs use
                    // SENDEVENT_COLD_NA_NA.
                    var coldEventProcess = _processorHelper.GetProcessVO(coldConnection, _processorDTO.TorrelioJob is TorrelioEntryJobVO ? ProcessorEnum.SENDEVENT_COLD_NA_NA_NA : ProcessorEnum.SENDEVENT_COLD_NA_NA, procDTO);
                    if (_processorDTO.TorrelioJob is TorrelioEntryJobVO)
                    {
                        bool hasStatusSignificant = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(_processorDTO.LogDocID, LogDocumentStatusEnum.EntryAuthorized));
                        if (!hasStatusSignificant)
                        {
                            // Entry-job processes stay Waiting until the document has
                            // EntryAuthorized.
                            coldEventProcess.ProcessStatus = ProcessStatusEnum.Waiting;
                        }
                    }
                    else
                    {
                        // Entry-job processes are not returned through coldProcessDic; they are
                        // only written to the database below.
                        coldProcessDic[procDTO] = coldEventProcess;
                    }

                    _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", _processorDTO.EventType.GetDescription(),
                        coldEventProcess.ProcessStatus.GetDescription(), _processorDTO.DocumentKey);
                    // Creation happens after the status decision, for both job types.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(coldEventProcess));
                });
            }
        }
    }
}
