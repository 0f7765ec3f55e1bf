/*
 * Declares the process data-access contract on top of IDaoBase for ProcessVO. It covers lookups of
 * one process by log document, processor kind and status, and lists of pending processes per job,
 * executor or connection. It also covers status updates, and several lookups have a parallel
 * HQL-named method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Process
{
    /// <summary>
    /// ProcessDAO, as ProcessDAOImpl (022) implements it (here beside IProcessorDTO, which GetCompleteProcess returns).
    /// </summary>
    public interface IProcessDAO : IDaoBase<ProcessVO>
    {
        /// <summary>
        /// GetProcess overloads differ only by parameter types, so passing a LogDocumentStatusEnum,
        /// a ProcessorEnum, both, or a status list selects the matching overload.
        /// </summary>
        ProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status);
        bool HasRegisterToGenerateNewDoc(long logDocId);
        ProcessVO GetProcessHQL(long logDocID, LogDocumentStatusEnum status);
        ProcessVO GetProcess(long logDocID, ProcessorEnum processorType);
        ProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status);
        /// <summary>
        /// Returns an IProcessorDTO rather than a ProcessVO, for the same log document and
        /// processor type pair that GetProcess accepts.
        /// </summary>
        IProcessorDTO GetCompleteProcess(long logDocID, ProcessorEnum processorType);
        ProcessVO GetProcessHQL(long logDocID, ProcessorEnum processorType);
        ProcessVO GetProcess(long logDocID, List<LogDocumentStatusEnum> status);
        /// <summary>
        /// Argument order selects the overload: (ProcessorEnum, long) takes a process data ID,
        /// while (long, ProcessorEnum) takes a log document ID.
        /// </summary>
        ProcessVO GetProcess(ProcessorEnum processorType, long processDataId);
        /// <summary>
        /// The params array lets callers list processor kinds inline; calling with none passes an
        /// empty array, not null.
        /// </summary>
        List<ProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes);
        List<ProcessVO> GetProcessListHQL(long logDocId, params ProcessorEnum[] processorTypes);
        List<ProcessVO> GetPendingOriginalProcessByJob(long jobID);
        List<ProcessVO> GetPendingEventsOriginalProcess(long jobID);
        /// <summary>
        /// Process IDs arrive as one string rather than a list, beside an isRecovery flag.
        /// </summary>
        List<ProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery);
        List<ProcessVO> GetPendingProcessByExecutor(long executorId);
        List<ProcessVO> GetAdjustPendingProcessByExecutor(long executorId);
        List<ProcessVO> GetPendingEventsProcessByJob(long jobID);
        List<ProcessVO> GetPendingFormsReceiveProcessByJob(long jobID);
        List<ProcessVO> GetPendingEPECPrintProcessByJob(long jobID);
        List<ProcessVO> GetPendingColdUpdateProcessByJob(long jobID);
        List<ProcessVO> GetPendingColdUpdateRelatedProcessByJob(long jobID);
        List<ProcessVO> GetPendingProcessWithoutLogDocumentByExecutor(long executorId);
        /// <summary>
        /// Takes whole job objects and a list of processor kinds, so one call covers several jobs.
        /// </summary>
        List<ProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, IList<ProcessorEnum> typeList);
        ProcessorEnum GetProcessType(long processID);
        ProcessVO GetProcessByLogDocumentAndProcessorKind(long logDocID, ProcessorEnum processorEnum);
        ProcessVO GetProcessByLogDocumentAndProcessorKindHQL(long logDocID, ProcessorEnum processorEnum);
        string GetNRegEPECHQL(long logDocID);
        bool HasProcess(long logDocId, ProcessorEnum processorType, ProcessStatusEnum status);
        bool HasPendingProcessesForLogDocument(long logDocId);
        bool HasNullifyProcess(long logDocId);
        /// <summary>
        /// Scoped by executor ID, processor kinds and an isEvt flag; it returns nothing, so callers
        /// cannot see how many processes changed.
        /// </summary>
        void ResetProcess(long executorId, IList<ProcessorEnum> typeList, bool isEvt);
        void SetProcessStatus(long processId, ProcessStatusEnum newStatus);
        void SetProcessDocSearchProtocol(long processId, string docSearchProtocol);
        List<ProcessVO> GetPendingProcessByKindHQL(long logDocId, params ProcessorEnum[] kinds);
        List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind);
        /// <summary>
        /// Retry limits come in as timeBetweenAttempts and numberOfAttempts, with status codes in
        /// one cStats string. The same trio appears on a GetProcessRejectedForAutomaticReprocess
        /// overload, and the two limits without cStats appear on GetEPECPendingSyncProcess.
        /// </summary>
        List<ProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        void UpdateAwaitingIntegration(List<long> logDocIdList, ProcessStatusEnum newProcessStatus);
        ProcessVO GetLastReceptEventIntegationProcess(long logDocId, EventEnum eventType, int nSeq);
        List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId);
        List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        List<ProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts);
        ProcessVO GetSendProcessByProcessDataId(long processDataID);
    }
}
