/*
 * Declares the business-service contract, extending IBusinessService, for log documents:
 * inserting, changing, hiding and removing document records; looking them up by id, key, number,
 * series or job; reading and writing their status and message history; navigating related and
 * parent documents; and counting, filtering and reprocessing them for monitor and manager views.
 * Callers reach implementations only through these signatures, so they depend on the parameter
 * order, default values and overload set declared here. Several lookups return ids, nullable
 * values or DataSets rather than objects. A few methods return nothing and work on a list the
 * caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EntryDestManifestation;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Business.LogDocument
{
    public interface ILogDocumentService : IBusinessService
    {
        /// <summary>
        /// Callers that omit the last two arguments get insertSendPendencyStatus true and kind
        /// SendPendency. C# compiles these defaults into each call site, so changing them here only
        /// reaches callers once they are recompiled.
        /// </summary>
        void InsertLogDocument(LogDocumentVO document, bool insertSendPendencyStatus = true, LogDocumentStatusEnum kind = LogDocumentStatusEnum.SendPendency);

        void ChangeLogDocument(LogDocumentVO document);

        /// <summary>
        /// Takes a list of ids with one allowDelete flag for all of them; the overload below takes
        /// a single id.
        /// </summary>
        void SetAllowDelete(List<long> logDocIds, bool allowDelete);

        void SetAllowDelete(long logDocId, bool allowDelete);

        LogDocumentVO FindLogDocumentById(long documentId);

        string FindDocumentXml(long jobId, string documentKey);
        LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey);

        /// <summary>
        /// useHidden defaults to true, so a caller wanting the other behaviour must pass false
        /// explicitly.
        /// </summary>
        List<LogDocumentVO> FindAllLogDocumentBySemanticKey(long jobId, String documentKey, bool useHidden = true);

        bool ContainsDocumentsProcessOtherJob(String documentKey);

        long FindLogDocumentIDByDocumentNumber(long jobId, DocNumberFields docNumberCutParams);

        /// <summary>
        /// The argument order differs from the overload above: here the key comes first and jobId
        /// second. The other key lookups take jobId first, so check positional arguments against
        /// the chosen overload.
        /// </summary>
        long FindLogDocumentIDByDocumentNumber(string documentKey, long jobId);

        List<LogDocumentVO> FindAllLogDocument();

        List<LogDocumentVO> FindLogDocumentsByKey(string docKey);

        LogDocumentVO FindLogDocumentByKey(long jobId, string docKey);

        /// <summary>
        /// Essa função busca documentos apenas nos jobs de entrada
        /// </summary>
        LogDocumentVO FindLogDocumentByKeyInEntryJobs(string docKey);

        /// <summary>
        /// Essa função busca documentos apenas nos jobs de entrada
        /// </summary>
        List<LogDocumentVO> FindLogDocumentsByKeyInEntryJobs(string docKey);
        /// <summary>
        /// Overload of FindLogDocumentsByKey(string) that adds a list of job ids; the single-key
        /// form takes no job.
        /// </summary>
        List<LogDocumentVO> FindLogDocumentsByKey(List<long> jobIds, string docKey);

        long FindLogDocumentIDByKey(long jobId, string docKey);

        /// <summary>
        /// Adds an explicit includeHiddenDocuments flag to the two-argument overload above, which
        /// has no such parameter.
        /// </summary>
        long FindLogDocumentIDByKey(long jobId, string docKey, bool includeHiddenDocuments);

        long GetInstanceId(string documentKey);

        long FindLogDocumentByNumber(long jobId, string docNumber);

        DataSet FindLogDocuments(string cnpj, int serie, int documentNumber);

        DataSet FindLogDocumentsByKind(string cnpj, int serie, int documentNumber, int kind);

        List<LogDocumentMessageVO> FindAllMessagesByDocumentId(long documentId);

        void InsertLogMessageStatus(LogDocumentStatusVO logStatus);

        /// <summary>
        /// Returns long?, so callers must handle null as well as a value.
        /// </summary>
        long? GetNrecByDocumentKey(string docKey);

        void RemoveLogMessageStatus(long logDocStatusId);

        void RemoveLogMessageStatus(long logDocId, LogDocumentStatusEnum kind);

        long CountAllLogDocumentStatus(LogDocumentMonitorFilterVO filter);

        long CountAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter);
        
        /// <summary>
        /// FindAllLogDocumentStatus has five overloads, keyed by filter, id list, connection plus
        /// master item, and single document id. The single-id one returns
        /// List&lt;ProcessLogDocStatus&gt; rather than List&lt;LogDocumentMonitorVO&gt;.
        /// </summary>
        List<LogDocumentMonitorVO> FindAllLogDocumentStatus(LogDocumentMonitorFilterVO filter);

        List<LogDocumentMonitorVO> FindAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter);

        List<LogDocumentMonitorVO> FindAllLogDocumentStatus(List<long> logDocIds);

        LogDocumentMonitorVO FindLogDocumentStatus(long documentId, IList<long> allowedJobIds);
        LogDocumentStatusEnum FindLatestLogDocumentStatus(long documentId);

        DateTime FindLogDocumentStatusDate(long logDocId, LogDocumentStatusEnum status);

        List<LogDocumentMonitorVO> FindAllLogDocumentStatus(WayConnectionVO wayConnection, long masterItemId);

        /// <summary>
        /// status is a params array, so a call may list any number of statuses, including none.
        /// </summary>
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] status);

        /// <summary>
        /// processKinds is a plain array that must be passed explicitly. statusList, being the
        /// params parameter, can be given as separate trailing values.
        /// </summary>
        List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind(long logDocId, ProcessorEnum[] processKinds, params LogDocumentStatusEnum[] statusList);

        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum status);
        /// <summary>
        /// With exactly one status argument, C# overload resolution picks the non-params overload
        /// above because it applies in normal form. Only two or more statuses, or an explicit
        /// array, reach this one.
        /// </summary>
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] specificStatus);

        string FindMsgDescriptionByCode(long logDocId, int code, MessageFactoryType messageType);
        
        List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId);

        void InsertLogMessageAndStatus(LogDocumentStatusVO logStatus, LogDocumentMessageVO logMessage);

        void InsertLogMessage(LogDocumentMessageVO message);

        void RemoveLogMessage(long msgId);

        void InsertLogFilterMessage(LogFilterDocumentVO filter, int kind);

        /// <summary>
        /// The FindAllLogFilter overloads return void, so results can reach the caller only through
        /// the filters list passed in. They differ in taking a job array, a single int job id, or
        /// no job.
        /// </summary>
        void FindAllLogFilter(List<LogFilterDocumentVO> filters, long[] jobs, DateTime startDate, DateTime endDate);
        void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, DateTime startDate, DateTime endDate);
        void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, int jobId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// HasStatus has six overloads. A single LogDocumentStatusEnum after the id binds here, not
        /// to the params enum form further down, while int values bind to the params int[] form.
        /// </summary>
        bool HasStatus(long documentID, LogDocumentStatusEnum status);

        bool HasStatus(long documentID, params int[] statusList);

        bool HasStatus(long documentID, long processID, LogDocumentStatusEnum status);

        /// <summary>
        /// Checks by cnpj, document number and short serie instead of a log document id.
        /// </summary>
        bool HasStatus(string cnpj, int docNumber, short serie, params int[] statusList);
        bool HasStatusWithSameNSec(long documentID, LogDocumentStatusEnum status, string nSeq, EventEnum eventKind);

        /// <summary>
        /// Both key lookups return void and take the list they work on, _documents, from the
        /// caller.
        /// </summary>
        void FindEntryDocumentByKey(string invoice, List<LogDocumentProcessVO> _documents);
        void FindDocumentByKey(string invoice, List<LogDocumentProcessVO> _documents);

        List<string> FindDocumentKeysByAllowDelete(bool allowDelete);

        string FindDocumentKeyForPrint(long jobId, long documentNumber, int documentSerie);

        int FindRemotingPortByLogDocId(long logDocId);

        List<LogDocumentVO> FindDocumentsRelated(LogDocumentMonitorVO logDocument);

        List<LogDocumentMonitorVO> FindAllRelatedDocuments(LogDocumentMonitorFilterVO filter);

        bool HasRelatedDocument(long logDocId);

        long FindRelatedLogDocId(long logDocId);

        long GetRelatedDocumentId(long logDocId);

        long GetParentId(long logDocId);

        long GetParentLogDocId(long logDocId);

        long GetRelatedLogDocIdForSubstitutionIntegration(long logDocId, string tpEmis);

        bool IsPendingDocument(long logDocId);

        void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus);

        List<long> FindDocumentsWithAbortRequest(long jobId);
        
        /// <summary>
        /// Returns nothing, so any effect on the monitor entries comes through the list argument
        /// itself.
        /// </summary>
        void CompleteLoadLogDocumentStatus(List<LogDocumentMonitorVO> list);

        /// <summary>
        /// isCorrection defaults to false. Like the method above, this returns nothing and acts
        /// through the list passed in.
        /// </summary>
        void ApplyLastStatusFilter(List<LogDocumentMonitorVO> list, LogDocumentStatusEnum selectedStatus, bool isCorrection = false);
        
        List<LogDocumentMonitorVO> ReturnRelatedDocuments(List<LogDocumentMonitorVO> logDocVO);

        List<LogDocumentMonitorVO> FindCancelledDocuments(LogDocumentMonitorFilterVO filter, string kind);

        string CheckStatusOfLastCSTATEventByDocumentID(long documentID);
        List<EventsVO> FindAllLogEventStatus(long documentID);

        /// <summary>
        /// Returns a nullable job type, so callers must handle null.
        /// </summary>
        TorrelioJobType? FindJobTypeByDocumentId(long documentId);
        
        List<long> FindAllLogDocIdByDocumentKey(string accessKey);

        List<long> FindAllLogDocIdByDocumentKeyInEntryJobs(string documentKey);

        List<long> FindAllLogDocIdByDocumentKeyInOutJobs(string documentKey);

        List<LogDocumentManagerVO> FindAllLogDocumentManager(ProcessManagerFilterVO filterData);

        List<LogDocumentManagerVO> FindAllLogDocumentCorrections(ProcessManagerFilterVO filterData);

        int CountAllLogDocumentManager(ProcessManagerFilterVO filterData);

        int CountAllLogDocumentCorrections(ProcessManagerFilterVO filterData);

        /// <summary>
        /// onlyEventError is optional but precedes the params processType. To pass process types
        /// positionally, onlyEventError must be given first; named arguments avoid that. The next
        /// method has the same shape.
        /// </summary>
        long[] FindAllProcessIdByFilter(ProcessManagerFilterVO filterData, bool onlyEventError = false, params ProcessorEnum[] processType);

        long[] FindAllProcessIdByDocumentId(long[] documentIds, bool onlyEventError = false, params ProcessorEnum[] processType);
        
        void ReprocessProcess(long[] processIds);

        /// <summary>
        /// A call with only the id array binds to the overload above, which applies in normal form.
        /// This overload is reached only when processor kinds are given.
        /// </summary>
        void ReprocessProcess(long[] processIds, params ProcessorEnum[] processorEnum);

        Dictionary<int, List<long>> GetEventIntegrationProcessByFilter(ProcessManagerFilterVO filter);

        void SetEmissionDate(long logDocumentId, DateTime emissionDate);

        List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, ProcessManagerFilterVO filterData);

        void RemoveRelatedDocumentByLogDocId(long logDocId);

        void RemoveLogMessageByLogDocId(long logDocId);
        
        void RemoveLogMessageStatusByLogDocId(long logDocId);

        void RemoveLogDocument(long logDocId);

        /// <summary>
        /// With a single status, HasStatus(long, LogDocumentStatusEnum) is chosen over this params
        /// form. int values go to HasStatus(long, params int[]) instead.
        /// </summary>
        bool HasStatus(long documentId, params LogDocumentStatusEnum[] status);
        /// <summary>
        /// With one status after processId, the non-params HasStatus(long, long,
        /// LogDocumentStatusEnum) is chosen over this one.
        /// </summary>
        bool HasStatus(long documentId, long processId, params LogDocumentStatusEnum[] status);

        void UpdateDocumentKeyAndEmissionDate(long logDocId, string documentKey, DateTime emissionDate);

        List<LogDocForNegativeManifVO> FindAllLogDocumentsForNegativeManifestation(long entryJobId, int daysInterval);

        long[] FindOnlyLogDocIds(ProcessManagerFilterVO processManagerFilterVO);

        bool HasEvents(long logDocId, params EventEnum[] eventKinds);

        LogDocumentMonitorVO FindLogDocumentForConnect(string type, string DocumentKey);

        void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageFactoryType rejectionKind);

        List<long> FindAllLogDocIdBySerieAndNumberInEntryJobs(int serie, int documentNumber);

        int GetRejectedStatusCount(long logDocId, int cStat);
        List<long> GetAllRelatedDocumentsByParentId(long parentId);

        List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId);

        void SetHidden(long logDocId, bool hidden);

        void DeleteAllRelatedDocumentByLogDocId(List<long> logDocIdList);

        bool HasEpecDuplicated(long logDocId);

        void ChangeCorrectionStatus(long logDocId, LogDocumentCorrectionStatusEnum newStatus);
        void UpdateDestName(long logDocId, string destName);

        void RemoveAllLogStatusByLogDocId(long logDocId, LogDocumentStatusEnum kind);

        void InsertLogStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum kind, DateTime dateStatus);
        void RemoveAllStatus(params LogDocumentStatusEnum[] status);
        void UpdateLogDocumentStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum autoReprocess);

        bool HasRegisterToGenerateNewDoc(long logDocId);

        List<long> FindAllLogDocIDsByProcessId(long processId);

        string GetLastRejectionForProcess(long processId);

        bool HasRegisterOfEntryDocument(long logDocId);

        bool IsHidden(long logDocId);
        
        /// <summary>
        /// Shares its name with the other FindAllLogDocumentStatus overloads but takes a single
        /// documentId and returns ProcessLogDocStatus items.
        /// </summary>
        List<ProcessLogDocStatus> FindAllLogDocumentStatus(long documentId);

        void SetCnpjDocument(long logDocId, string cnpj);

        void UpdateEmitCNPJByDocID(long logDocId, string EmitCNPJ);

        int GetLastNSeqEvent(long logDocId);

        long FindLastOutJobIdByDocumentKey(string documentKyey);

        string FindExtraDocByDocumentNumberCutAndJobID(DocNumberFields docNumberCut, long jobId);

        /// <summary>
        /// Unlike FindAllProcessIdByDocumentId, processType here is a plain array, not params, and
        /// there is no onlyEventError flag.
        /// </summary>
        long[] FindAllProcessByDocumentId(long[] documentIds, ProcessorEnum[] processType);

        long FindLogDocIDByProcessId(long processId);
        /// <summary>
        /// kind defaults to MessageFactoryType.Geral and type to MessageType.Geral, compiled into
        /// each caller that omits them. The next method declares the same parameters and defaults.
        /// </summary>
        void InsertLogMessageIfNotExists(long logdocid, long processid, Messages message, StatusMessages status, MessageFactoryType kind = MessageFactoryType.Geral, MessageType type = MessageType.Geral);
        void InsertLogMessageIfNotEqualsLast(long logdocid, long processid, Messages message, StatusMessages status, MessageFactoryType kind = MessageFactoryType.Geral, MessageType type = MessageType.Geral);
        void InsertLogStatusIfNotEqualsLast(long logdocid, long processid, LogDocumentStatusEnum status);
    }
}
