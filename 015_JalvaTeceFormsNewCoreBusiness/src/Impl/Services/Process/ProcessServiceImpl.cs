/*
 * Manages process records by wrapping an IProcessDAO. Create, Update, UpdateById and SaveOrUpdate
 * stamp StartDate and EndDate on the entity before handing it to the ServiceBase implementation.
 * Most other public methods pass their arguments straight to the same DAO instance that the base
 * class received. GetPendingProcess and ResetProcess pick one of two fixed processor-type sets
 * from a boolean, so both work on the same types for the same flag. The EPEC methods decompress a
 * stored value and reshape it into a number followed by a day/month/year date.
 */
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.DTO.Processor;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Log;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Util;
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.BusinessRuleDatasource;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Process
{
    public partial class ProcessServiceImpl : ServiceBase<ProcessVO>, IProcessService
    {
        /// <summary>
        /// The same instance given to the base constructor, kept with its IProcessDAO type so the
        /// process-specific queries below can be called on it.
        /// </summary>
        private IProcessDAO dao;

        public ProcessServiceImpl(IProcessDAO processDao)
            : base(processDao)
        {
            this.dao = processDao;
        }

        /// <summary>
        /// The final statuses, on which a process gets its EndDate.
        /// </summary>
        private static List<ProcessStatusEnum> StatusToUpdateEndDate()
        {
            // A new list is built on each call. Only these three statuses trigger the EndDate
            // stamp; any other status, such as a pending one, leaves EndDate null.
            return new List<ProcessStatusEnum> { ProcessStatusEnum.Processed, ProcessStatusEnum.Error, ProcessStatusEnum.Aborted };
        }

        public override ProcessVO Create(ProcessVO entity)
        {
            // The ThreadIntervalManager singleton is pulsed for ProcessTypeEnum.ID_IN before the
            // entity is stored, so the pulse happens even if base.Create then fails.
            ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.ID_IN);
            // Any StartDate the caller set is overwritten with the local clock time.
            entity.StartDate = System.DateTime.Now;
            return base.Create(entity);
        }

        public override ProcessVO Update(ProcessVO entity)
        {
            // EndDate is filled only once. A process saved as Error with EndDate null gets the
            // current time, and a later update to Processed keeps that first value. A status
            // outside StatusToUpdateEndDate leaves EndDate untouched.
            if (entity.EndDate == null && StatusToUpdateEndDate().Contains(entity.ProcessStatus))
                entity.EndDate = System.DateTime.Now;            

            return base.Update(entity);            
        }

        public override void UpdateById(ProcessVO entity, params System.Reflection.PropertyInfo[] arguments)
        {
            // The params array is copied into a list so EndDate can be appended without changing
            // the caller's array. An explicit null argument makes ToList throw
            // ArgumentNullException.
            List<System.Reflection.PropertyInfo> properties = arguments.ToList();
            if (entity.EndDate == null && StatusToUpdateEndDate().Contains(entity.ProcessStatus))
            {
                entity.EndDate = System.DateTime.Now;
                // The derived EndDate is added to the property set passed to base.UpdateById.
                // Without this, the timestamp set on the entity would not be among the properties
                // handed on.
                properties.Add(entity.GetPropertyInfo(() => entity.EndDate));
            }  
            
            base.UpdateById(entity, properties.ToArray());
        }

        public override ProcessVO SaveOrUpdate(ProcessVO entity)
        {
            // StartDate is reset on every call, including when an existing record is updated,
            // unlike Update and UpdateById, which never touch it.
            entity.StartDate = System.DateTime.Now;

            // Same once-only EndDate rule as Update. Both stamps here use separate DateTime.Now
            // reads, so they can differ by a few ticks.
            if (entity.EndDate == null && StatusToUpdateEndDate().Contains(entity.ProcessStatus))
                entity.EndDate = System.DateTime.Now;

            return base.SaveOrUpdate(entity);
        }

        /// <summary>
        /// From here the query methods return the DAO result unchanged. Any filtering, ordering or
        /// difference between a method and its HQL-named twin comes from the DAO, as this class
        /// adds nothing to them.
        /// </summary>
        public ProcessVO GetSendProcessByProcessDataId(long processDataID)
        {
            return this.dao.GetSendProcessByProcessDataId(processDataID);
        }

        public ProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status)
        {
            return this.dao.GetProcess(logDocID, status);
        }

        public ProcessVO GetProcessHQL(long logDocID, LogDocumentStatusEnum status)
        {
            return this.dao.GetProcessHQL(logDocID, status);
        }

        public ProcessVO GetProcess(long logDocID, ProcessorEnum processorType)
        {
            return this.dao.GetProcess(logDocID, processorType);
        }

        public IProcessorDTO GetCompleteProcess(long logDocID, ProcessorEnum processorType)
        {
            return this.dao.GetCompleteProcess(logDocID, processorType);
        }

        public ProcessVO GetProcess(ProcessorEnum processorType, long processDataId)
        {
            return this.dao.GetProcess(processorType, processDataId);
        }

        public ProcessVO GetProcessHQL(long logDocID, ProcessorEnum processorType)
        {
            return this.dao.GetProcessHQL(logDocID, processorType);
        }

        public ProcessVO GetProcess(long logDocID, List<LogDocumentStatusEnum> status)
        {
            return this.dao.GetProcess(logDocID, status);
        }

        /// <summary>
        /// The processorTypes params array goes to the DAO as is. A call with no types passes an
        /// empty array.
        /// </summary>
        public List<ProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes)
        {
            return this.dao.GetProcessList(logDocId, processorTypes);
        }

        public List<ProcessVO> GetProcessListHQL(long logDocId, params ProcessorEnum[] processorTypes)
        {
            return this.dao.GetProcessListHQL(logDocId, processorTypes);
        }

        public List<ProcessVO> GetPendingOriginalProcessByJob(long jobID)
        {
            return this.dao.GetPendingOriginalProcessByJob(jobID);
        }

        public List<ProcessVO> GetPendingEventsOriginalProcess(long jobID)
        {
            return this.dao.GetPendingEventsOriginalProcess(jobID);
        }

        public List<ProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery)
        {
            return this.dao.GetPendingReceptionProcess(processIDList, isRecovery);
        }

        public List<ProcessVO> GetAdjustPendingProcessByExecutor(long executorID)
        {
            return this.dao.GetAdjustPendingProcessByExecutor(executorID);
        }

        public List<ProcessVO> GetPendingProcessByExecutor(long executorID)
        {
            return this.dao.GetPendingProcessByExecutor(executorID);
        }

        public List<ProcessVO> GetPendingEventsProcessByJob(long jobID)
        {
            return this.dao.GetPendingEventsProcessByJob(jobID);
        }

        public List<ProcessVO> GetPendingFormsReceiveProcessByJob(long jobID)
        {
            return this.dao.GetPendingFormsReceiveProcessByJob(jobID);
        }

        public List<ProcessVO> GetPendingEPECPrintProcessByJob(long jobID)
        {
            return this.dao.GetPendingEPECPrintProcessByJob(jobID);
        }

        public List<ProcessVO> GetPendingColdUpdateProcessByJob(long jobID)
        {
            return this.dao.GetPendingColdUpdateProcessByJob(jobID);
        }

        public List<ProcessVO> GetPendingColdUpdateRelatedProcessByJob(long jobID)
        {
            return this.dao.GetPendingColdUpdateRelatedProcessByJob(jobID);
        }

        public List<ProcessVO> GetPendingProcessWithoutLogDocumentByExecutor(long executorId)
        {
            return this.dao.GetPendingProcessWithoutLogDocumentByExecutor(executorId);
        }

        /// <summary>
        /// With events true the search covers the 14 event-integration types followed by the 5
        /// event types, 19 in all. With events false it covers the integration set from
        /// GetProcessTypesToPendingSearchOnOutJobs.
        /// </summary>
        public List<ProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events)
        {
            IList<ProcessorEnum> processorTypes;

            if (events)
            {
                processorTypes = GetEventIntegrationProcessTypes();
                // Concat is lazy, so ToList materialises it into a new List. Integration types
                // come first, then event types.
                processorTypes = processorTypes.Concat(GetEventsProcessTypes()).ToList();
            }
            else
            {
                processorTypes = GetProcessTypesToPendingSearchOnOutJobs();
            }

            // ResetProcess builds the identical set for the same flag, so a change to any of the
            // type lists affects both searching and resetting.
            return this.dao.GetPendingProcess(lstJobs, processorTypes);
        }

        public ProcessorEnum GetProcessType(long processID)
        {
            return this.dao.GetProcessType(processID);
        }

        public ProcessVO GetProcessByLogDocumentAndProcessorKind(long logDocID, ProcessorEnum processorEnum)
        {
            return this.dao.GetProcessByLogDocumentAndProcessorKind(logDocID, processorEnum);
        }

        public ProcessVO GetProcessByLogDocumentAndProcessorKindHQL(long logDocID, ProcessorEnum processorEnum)
        {
            return this.dao.GetProcessByLogDocumentAndProcessorKindHQL(logDocID, processorEnum);
        }

        public string GetNRegEPEC(long logDocId)
        {
            // The DAO value is decompressed with CompressionHelper before ProcessRegEPEC turns it
            // into display text.
            string retEPEC = CompressionHelper.DeCompress(this.dao.GetNRegEPECHQL(logDocId));
            return ProcessRegEPEC(retEPEC);
        }

        public string GetNRegEPECHQL(long logDocId)
        {
            // Takes the same decompress-then-format path as GetNRegEPEC.
            string retEPEC = CompressionHelper.DeCompress(this.dao.GetNRegEPECHQL(logDocId));
            return ProcessRegEPEC(retEPEC);
        }

        /// <summary>
        /// Gives one of three results: a formatted number and date when both EPEC tags are present,
        /// the raw text when it is short, or an empty string otherwise.
        /// </summary>
        private string ProcessRegEPEC(string retEPEC)
        {
            if (!string.IsNullOrEmpty(retEPEC))
            {
                // A plain substring test on the decompressed text. Both names must appear
                // somewhere before any XML parsing is tried.
                if (retEPEC.Contains("nRegEPEC") && retEPEC.Contains("dhRegEPEC"))
                {
                    // XDocument.Parse throws XmlException if the text is not well-formed XML, even
                    // when both names were found.
                    XDocument xmlData = XDocument.Parse(retEPEC);
                    string nRegEPEC = xmlData.FindElement("nRegEPEC").ValueOrDefault();
                    string dhRegEPEC = xmlData.FindElement("dhRegEPEC").ValueOrDefault();
                    // The text is rearranged by fixed positions. For dhRegEPEC
                    // "YYYY-MM-DDThh:mm:ss", index 8 gives DD, 5 gives MM, 0 gives YYYY and 11
                    // onward gives "hh:mm:ss" plus any zone suffix. The result is "nReg DD/MM/YYYY
                    // hh:mm:ss". A dhRegEPEC shorter than 11 characters makes Substring throw
                    // ArgumentOutOfRangeException.
                    return nRegEPEC + string.Format(" {0}/{1}/{2} {3}", dhRegEPEC.Substring(8, 2), dhRegEPEC.Substring(5, 2), dhRegEPEC.Substring(0, 4), dhRegEPEC.Substring(11));
                }
                else
                {
                    // Text without both tags is returned only if it is under 40 characters. A
                    // 12-character value comes back unchanged, while a 40-character or longer
                    // value, such as XML missing one of the tags, yields an empty string.
                    return retEPEC.Length < 40 ? retEPEC : string.Empty;
                }
            }
            else
            {
                // A null or empty decompressed value gives an empty string rather than null.
                return string.Empty;
            }
        }

        public bool HasProcess(long logDocId, ProcessorEnum processorType, ProcessStatusEnum status)
        {
            return this.dao.HasProcess(logDocId, processorType, status);
        }

        public bool HasPendingProcessesForLogDocument(long logDocId)
        {
            return this.dao.HasPendingProcessesForLogDocument(logDocId);
        }

        public bool HasNullifyProcess(long logDocId)
        {
            return this.dao.HasNullifyProcess(logDocId);
        }

        /// <summary>
        /// Chooses processor types exactly as GetPendingProcess does. The events flag is also
        /// passed to the DAO.
        /// </summary>
        public void ResetProcess(long executorId, bool events)
        {
            IList<ProcessorEnum> processorTypes;

            if (events)
            {
                processorTypes = GetEventIntegrationProcessTypes();
                processorTypes = processorTypes.Concat(GetEventsProcessTypes()).ToList();
            }
            else
            {
                processorTypes = GetProcessTypesToPendingSearchOnOutJobs();
            }

            this.dao.ResetProcess(executorId, processorTypes, events);
        }

        /// <summary>
        /// Goes straight to the DAO, so unlike Update and UpdateById no EndDate is stamped here,
        /// even for a final status.
        /// </summary>
        public void SetProcessStatus(long processId, ProcessStatusEnum newStatus)
        {
            this.dao.SetProcessStatus(processId, newStatus);
        }

        public void SetProcessDocSearchProtocol(long processId, string docSearchProtocol)
        {
            this.dao.SetProcessDocSearchProtocol(processId, docSearchProtocol);
        }

        public ProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status)
        {
            return this.dao.GetProcess(logDocID, processorType, status);
        }

        public List<ProcessVO> GetPendingProcessByKindHQL(long logDocId, params ProcessorEnum[] kinds)
        {
            return this.dao.GetPendingProcessByKindHQL(logDocId, kinds);
        }

        /// <summary>
        /// Returns ids rather than ProcessVO objects.
        /// </summary>
        public  List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind)
        {
            return this.dao.GetPendingProcessForConnectionIdByKind(kind);
        }

        public List<ProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts)
        {
            return this.dao.GetEPECPendingSyncProcess(jobId, timeBetweenAttempts, numberOfAttempts);
        }

        public List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            return this.dao.GetProcessRejectedForAutomaticReprocess(executorId, timeBetweenAttempts, numberOfAttempts, cStats);
        }

        /// <summary>
        /// Writes the new status for the whole id list through the DAO. As with SetProcessStatus,
        /// no EndDate is stamped here.
        /// </summary>
        public void UpdateAwaitingIntegration(List<long> logDocIdList, ProcessStatusEnum newProcessStatus)
        {
            this.dao.UpdateAwaitingIntegration(logDocIdList, newProcessStatus);
        }

        public ProcessVO GetLastReceptEventIntegationProcess(long logDocId, EventEnum eventType, int nSeq)
        {
            return this.dao.GetLastReceptEventIntegationProcess(logDocId, eventType, nSeq);
        }

        public List<ProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            return this.dao.GetProcessCancelRejectedForAutomaticReprocess(executorId, timeBetweenAttempts, numberOfAttempts, cStats);
        }

        /// <summary>
        /// This overload takes only the executor id. The overload above also forwards attempt
        /// timing, attempt count and cStats.
        /// </summary>
        public List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId)
        {
            return this.dao.GetProcessRejectedForAutomaticReprocess(executorId);
        }

        public bool HasRegisterToGenerateNewDoc(long logDocId)
        {
            return this.dao.HasRegisterToGenerateNewDoc(logDocId);
        }


        #region Private Methods
        /// <summary>
        /// Currently the pending search on out jobs uses exactly the integration set. ToList copies
        /// that list into a new one.
        /// </summary>
        private IList<ProcessorEnum> GetProcessTypesToPendingSearchOnOutJobs()
        {
            return GetIntegrationProcessTypes().ToList();
        }

        private IList<ProcessorEnum> GetIntegrationProcessTypes()
        {
            // A fresh list is built on every call, so callers may change the returned list without
            // affecting later calls. The order of entries is kept in the DAO argument.
            return new List<ProcessorEnum>()
            {
                ProcessorEnum.SEND_NFE_ORIGINAL,
                ProcessorEnum.RECEIVE_NFE_ORIGINAL,
                ProcessorEnum.PROCESS_NFE_ORIGINAL_RETURN,
                ProcessorEnum.RECEIVE_CANCEL_NFE,
                ProcessorEnum.CONFIRM_CANCEL_NFE,
                ProcessorEnum.RECEIVE_NFE_DESTINY,
                ProcessorEnum.RECEIVE_NFE_DESTINY_LIST,
                ProcessorEnum.RECEIVECOLD_NFE_DESTINY,
                ProcessorEnum.RECEIVECOLD_NFE_DESTINY_LIST,
                ProcessorEnum.SEND_NFCE_ORIGINAL,
                ProcessorEnum.RECEIVE_NFCE_ORIGINAL,
                ProcessorEnum.PROCESS_NFCE_ORIGINAL_RETURN,
                ProcessorEnum.PRINT_NFCE_EPEC,
                ProcessorEnum.CONSULT_BY_NFCE_KEY_ORIGINAL,
                ProcessorEnum.RECEIVE_CANCEL_NFCE,
                ProcessorEnum.CONFIRM_CANCEL_NFCE,
                ProcessorEnum.CONSULT_STATUS_SERVICE_BY_NFE_MODEL,
                ProcessorEnum.CONSULT_STATUS_SERVICE_BY_NFCE_MODEL,
                ProcessorEnum.PRINT_NFCE_EVENT,
                ProcessorEnum.CONSULT_NFE_DESTINY,
                ProcessorEnum.SEND_EPEC_NFE,
                ProcessorEnum.RECEIVE_EPEC_NFE,
                ProcessorEnum.PROCESS_EPEC_NFE_RETURN,
                ProcessorEnum.PROCESS_EPEC_NFE_RECEPTION,
                ProcessorEnum.DOWNLOAD_NFE_COMPLETE,
                ProcessorEnum.DOWNLOAD_NFE_COMPLETE_OLD,
                ProcessorEnum.RECEIVE_NFE_COMPLETE,
                ProcessorEnum.RECEIVE_NFE_COMPLETE_OLD,
                ProcessorEnum.RECEIVE_WSDL_VERSIONS,
                ProcessorEnum.CONSULT_NFE_COMPLETE,
                ProcessorEnum.CONSULT_NFE_COMPLETE_OLD,
                ProcessorEnum.SEND_EVENT_INTEGRATION_OLD,
                ProcessorEnum.SEND_CCEE,
                ProcessorEnum.SEND_CANCEL_NFE,
                ProcessorEnum.SEND_NFE_DESTINY,
                ProcessorEnum.PRINT_NFE_EVENT,
                ProcessorEnum.ANSWER_NEW_DOC_GENERATION,
                ProcessorEnum.ANSWER_NEW_DOC_GENERATION_LIST,
                ProcessorEnum.SEND_CANCEL_NFCE,
                ProcessorEnum.SEND_NFCE_DESTINY,
                ProcessorEnum.SEND_EPEC_NFCE,
                ProcessorEnum.RECEIVE_EPEC_NFCE,
                ProcessorEnum.PROCESS_EPEC_NFCE_RETURN,
                ProcessorEnum.PROCESS_EPEC_NFCE_RECEPTION,
                ProcessorEnum.CONSULT_NFCE_DESTINY,
                ProcessorEnum.DOWNLOAD_NFCE_COMPLETE,
                ProcessorEnum.DOWNLOAD_NFCE_COMPLETE_OLD,
                ProcessorEnum.CONSULT_NFCE_COMPLETE,
                ProcessorEnum.CONSULT_NFCE_COMPLETE_OLD,
                ProcessorEnum.RECEIVE_NFCE_COMPLETE,
                ProcessorEnum.RECEIVE_NFCE_COMPLETE_OLD,
                ProcessorEnum.CONSULT_BY_NFCE_KEY_COMPLETE,
                ProcessorEnum.ADD_TAGS_NFE,
                ProcessorEnum.ADD_TAGS_NFCE,
                ProcessorEnum.SEND_RESEND_FROM_SUPPORT,
                ProcessorEnum.SEND_CCEE_NFCE,
                ProcessorEnum.SEND_EVENT_INTEGRATION,
                ProcessorEnum.INTEGRATION_EXCHANGE_JSON,
                ProcessorEnum.RECEIVE_CCEE_NFE,
                ProcessorEnum.RECEIVE_CCEE_NFCE,
                ProcessorEnum.PROCESS_DESTINY_PACKAGE_COLD,
                ProcessorEnum.PROCESS_DESTINY_PACKAGE,
                ProcessorEnum.RECEIVE_CCEE_NFE_LIST,
                ProcessorEnum.RECEIVE_CCEE_NFCE_LIST,
                ProcessorEnum.CONCATENATE_PDF_ORIGINAL,
                ProcessorEnum.IF_BETWEEN_NFE_ORIGINAL_OR_COMPLEMENTARY,
                ProcessorEnum.CONSULT_BY_NFE_KEY_ORIGINAL,
                ProcessorEnum.CONSULT_BY_NFE_KEY_COMPLETE,
                ProcessorEnum.PRINT_NFE_EPEC,
                ProcessorEnum.IF_BETWEEN_NFCE_ORIGINAL_OR_COMPLEMENTARY,
                ProcessorEnum.CONCATENATE_PDF_NFCE_ORIGINAL,
                ProcessorEnum.PROCESS_DESTINY_PACKAGE_LIST,
                ProcessorEnum.PROCESS_DESTINY_PACKAGE_COLD_LIST,
                ProcessorEnum.SEND_CCEE_LIST,
                ProcessorEnum.SEND_CCEE_NFCE_LIST,
                ProcessorEnum.SEND_CANCEL_NFE_LIST,
                ProcessorEnum.SEND_CANCEL_NFCE_LIST,
                ProcessorEnum.SEND_RESEND_FROM_SUPPORT_LIST,
                ProcessorEnum.CTEPROCAUHORIZATION,
            };
        }

        private IList<ProcessorEnum> GetEventIntegrationProcessTypes()
        {
            // Event-integration types, 14 entries. GetPendingProcess and ResetProcess place them
            // ahead of GetEventsProcessTypes when events is true.
            return new List<ProcessorEnum>
            {
                ProcessorEnum.SEND_EVENT_INTEGRATION_NFE,
                ProcessorEnum.RECEIVE_EVENT_INTEGRATION_NFE,
                ProcessorEnum.SEND_EVENT_INTEGRATION_NFCE,
                ProcessorEnum.RECEIVE_EVENT_INTEGRATION_NFCE,
                ProcessorEnum.DETERMINE_INTEGRATION_TYPE_FOR_NFE,
                ProcessorEnum.DETERMINE_INTEGRATION_TYPE_FOR_NFCE,
                ProcessorEnum.RESEND_EVENT_INTEGRATION,
                ProcessorEnum.CHECK_EVENT_EXCHANGE_FILE,
                ProcessorEnum.PROCESS_EVENT_EXCHANGE_FILE,
                ProcessorEnum.DETERMINE_EVENT_CONNECTION,
                ProcessorEnum.DISCARDED_EVENT_LIST_BY_VALIDITY,
                ProcessorEnum.RESEND_EVENT_INTEGRATION_LIST,
                ProcessorEnum.RESEND_AWAITING_EVENT_INTEGRATION,
                ProcessorEnum.EXCHANGE_EVENT_407
            };
        }

        /// <summary>
        /// Five event types, appended after the event-integration types. A new list is returned on
        /// each call.
        /// </summary>
        private IList<ProcessorEnum> GetEventsProcessTypes()
        {
            //Agrupamento de eventos de todos os tipos para sepadação no POOL;
            return new List<ProcessorEnum>
            {
                ProcessorEnum.ANSWER_EVENT_RETURN,
                ProcessorEnum.ANSWER_EVENT_RETURN_LIST,
                ProcessorEnum.CONFIRM_DEPENDABLE,
                ProcessorEnum.ANSWER_FORWARDING_CONFIRM_DEPENDABLE,
                ProcessorEnum.PREPARE_SEND_ANSWER_FORWARD_CONFIRM_DEPENDABLE
            };
        }
        #endregion
    }
}
