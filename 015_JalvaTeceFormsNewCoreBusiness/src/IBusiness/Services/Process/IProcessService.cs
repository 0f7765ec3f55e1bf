/*
 * Declares the ProcessVO store: create, update and save calls, lookups by log document id, process
 * data id, job or executor, pending-work queries, yes-or-no checks, and status setters keyed by
 * process id. Many lookups come in pairs whose second name ends in HQL and whose signature is the
 * same. The GetProcess overloads differ by parameter types, order and count, so the argument types
 * a caller passes pick which one runs.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process
{
    /// <summary>
    /// Process Service, as ProcessServiceImpl (015) implements it.
    /// </summary>
    public interface IProcessService : IServiceBase<ProcessVO>
    {
        ProcessVO Create(ProcessVO entity);
        ProcessVO Update(ProcessVO entity);
        /// <summary>
        /// Names the properties to update as reflection PropertyInfo values; with none passed, the
        /// params array is empty rather than null.
        /// </summary>
        void UpdateById(ProcessVO entity, params System.Reflection.PropertyInfo[] arguments);
        ProcessVO SaveOrUpdate(ProcessVO entity);
        ProcessVO GetSendProcessByProcessDataId(long processDataID);
        ProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status);
        ProcessVO GetProcessHQL(long logDocID, LogDocumentStatusEnum status);
        ProcessVO GetProcess(long logDocID, ProcessorEnum processorType);
        IProcessorDTO GetCompleteProcess(long logDocID, ProcessorEnum processorType);
        /// <summary>
        /// Here the ProcessorEnum comes first and the long is a process data id, while the (long,
        /// ProcessorEnum) overload reads its long as a log document id; swapping argument order
        /// therefore changes both the overload and the meaning of the id.
        /// </summary>
        ProcessVO GetProcess(ProcessorEnum processorType, long processDataId);
        ProcessVO GetProcessHQL(long logDocID, ProcessorEnum processorType);
        /// <summary>
        /// Accepts several statuses at once in a list instead of one LogDocumentStatusEnum.
        /// </summary>
        ProcessVO GetProcess(long logDocID, List<LogDocumentStatusEnum> status);
        /// <summary>
        /// The kinds are a params array, so a call may list any number of ProcessorEnum values,
        /// including none.
        /// </summary>
        List<ProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes);
        List<ProcessVO> GetProcessListHQL(long logDocId, params ProcessorEnum[] processorTypes);
        List<ProcessVO> GetPendingOriginalProcessByJob(long jobID);
        List<ProcessVO> GetPendingEventsOriginalProcess(long jobID);
        /// <summary>
        /// The process ids arrive as one string, not as a list of longs.
        /// </summary>
        List<ProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery);
        List<ProcessVO> GetAdjustPendingProcessByExecutor(long executorID);
        List<ProcessVO> GetPendingProcessByExecutor(long executorID);
        List<ProcessVO> GetPendingEventsProcessByJob(long jobID);
        List<ProcessVO> GetPendingFormsReceiveProcessByJob(long jobID);
        List<ProcessVO> GetPendingEPECPrintProcessByJob(long jobID);
        List<ProcessVO> GetPendingColdUpdateProcessByJob(long jobID);
        List<ProcessVO> GetPendingColdUpdateRelatedProcessByJob(long jobID);
        List<ProcessVO> GetPendingProcessWithoutLogDocumentByExecutor(long executorId);
        List<ProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events);
        ProcessorEnum GetProcessType(long processID);
        ProcessVO GetProcessByLogDocumentAndProcessorKind(long logDocID, ProcessorEnum processorEnum);
        ProcessVO GetProcessByLogDocumentAndProcessorKindHQL(long logDocID, ProcessorEnum processorEnum);
        string GetNRegEPEC(long logDocId);
        string GetNRegEPECHQL(long logDocId);
        bool HasProcess(long logDocId, ProcessorEnum processorType, ProcessStatusEnum status);
        bool HasPendingProcessesForLogDocument(long logDocId);
        bool HasNullifyProcess(long logDocId);
        void ResetProcess(long executorId, bool events);
        void SetProcessStatus(long processId, ProcessStatusEnum newStatus);
        void SetProcessDocSearchProtocol(long processId, string docSearchProtocol);
        ProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status);
        List<ProcessVO> GetPendingProcessByKindHQL(long logDocId, params ProcessorEnum[] kinds);
        List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind);
        List<ProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts);
        /// <summary>
        /// The overload further down takes only the executor id; this one also takes the retry
        /// interval, attempt count and a cStats string.
        /// </summary>
        List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        void UpdateAwaitingIntegration(List<long> logDocIdList, ProcessStatusEnum newProcessStatus);
        ProcessVO GetLastReceptEventIntegationProcess(long logDocId, EventEnum eventType, int nSeq);
        List<ProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId);
        bool HasRegisterToGenerateNewDoc(long logDocId);
    }
}
