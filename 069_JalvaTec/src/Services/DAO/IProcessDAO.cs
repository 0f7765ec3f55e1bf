/*
 * Declares the data-access contract for process records tied to logged documents, along with
 * neighbouring stores handled by the same implementer: lots, SOAP records, print control, Recopi
 * requests, SEFAZ status consults and MDFe not-closed consults. Callers mostly identify rows by a
 * process id, a process-data id, a log document id or a document key, usually combined with a
 * ProcessorEnum kind and a status. Results come back as NewProcessVO objects, bare long ids, lists
 * or queues of these, or untyped DataTable results. The interface fixes only types and parameter
 * order, so ordering, locking and empty-result behaviour are chosen by the implementation.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.SefazServiceStatus;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.Business.MDFeConsultNotClosed;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.SOAP;

namespace JalvaTec.Services.DAO
{
    /// <summary>
    /// Inheriting JalvaTec.Core.DAO.IDatabaseDAO means every implementer must also satisfy that
    /// base contract, and an IProcessDAO can be passed anywhere an IDatabaseDAO is expected.
    /// </summary>
    public interface IProcessDAO : JalvaTec.Core.DAO.IDatabaseDAO
    {
        bool HasPendingADeProcess(long logDocId);
        /// <summary>
        /// GetProcess has seven overloads, and the argument list alone decides the result type. The
        /// overloads taking a single process id, a document key, or a log document id with a status
        /// return a NewProcessVO. The overloads taking a status list, or a long paired with a
        /// ProcessorEnum, return only a long id.
        /// </summary>
        NewProcessVO GetProcess(long processID);
        NewProcessStatus GetProcessStatus(long processID);
        NewProcessVO GetProcessWithoutProcessData(long processID);
        NewProcessVO GetProcessWithoutLogDocument(long processID);
        NewProcessVO GetProcess(string documentKey, ProcessorEnum processorType);
        NewProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status);
        NewProcessVO GetSendProcessByProcessDataId(long processDataID, bool forceEpec);
        /// <summary>
        /// GetProcessId, two lines down, takes exactly these arguments; this method yields the
        /// whole NewProcessVO, while GetProcessId yields only the long id.
        /// </summary>
        NewProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status);
        NewProcessVO GetProcessForLastLogStatus(long logDocID, ProcessorEnum kind);
        long GetProcessId(long logDocID, LogDocumentStatusEnum status);
        long GetProcess(long logDocID, List<LogDocumentStatusEnum> status);
        /// <summary>
        /// Argument order picks between these two overloads. GetProcess(10, kind) treats 10 as a
        /// log document id, while GetProcess(kind, 10) treats it as a process-data id. Both return
        /// a long.
        /// </summary>
        long GetProcess(long logDocID, ProcessorEnum processorType);
        long GetProcess(ProcessorEnum processorType, long processDataId);
        long GetProcessWithProcessData(long logDocID, ProcessorEnum processorType);
        long GetProcessWithProcessData(long logDocID);
        long GetProcessWithProcessDataAuthorized(long logDocID);
        long GetProcessByMessage(long logDocID, MessageFactoryType msgKind, int msgCode);
        long AddProcess(NewProcessVO process);
        void UpdateProcessData(NewProcessVO process);
        void SetProcess(NewProcessVO process);
        /// <summary>
        /// Status can be changed for one process id, or for a list of ids in a single call. The
        /// list overload applies the one NewProcessStatus value to every id it receives.
        /// </summary>
        void SetProcessStatus(long processId, JalvaTec.Services.Business.Process.NewProcessStatus newStatus);
        void SetProcessStatus(List<long> processIds, JalvaTec.Services.Business.Process.NewProcessStatus newStatus);
        void SetProcessStartDate(NewProcessVO process);
        void SetProcessDocSearchProtocol(long processId, string docSearchProtocol);
        void SetProcessData(NewProcessVO process);
        void SetProcessDataRetXml(int jobId, long processDataId, string xml);
        void SetSetProcessDataExtraDoc(int jobId, long processDataId, string xml);
        void InsertSefazStatusConsult(SefazStatusConsultVO consultStatus);
        void UpdateProcessConnection(long docId, long connectionId);
        void UpdateProcessLogdocid(long processId, long logDocId);

        /// <summary>
        /// The plain NewProcessVO and the fully qualified
        /// JalvaTec.Services.Business.Process.NewProcessVO used here name the same type, because
        /// that namespace is imported above. Pending-process queries are scoped by an int job id, a
        /// list of job ids, a list of TorrelioJobVO, or a string of process ids.
        /// </summary>
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingOriginalProcess(int jobID, bool events);
        /// <summary>
        /// processIDList arrives as one string rather than a collection, so the caller builds that
        /// string itself; the separator it expects is set by the implementation.
        /// </summary>
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingEventsReceptionProcess(string processIDList, bool isRecovery);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingProcess(int jobID);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingEventsProcess(int jobID);
        bool HasPendingProcessesForLogDocument(long logDocId);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingFormsReceiveProcess(int jobID);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingEPECPrintProcess(int jobID);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingColdUpdateProcess(int jobID);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingColdUpdateRelatedProcess(int jobID);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingProcessWithoutLogDocument(int jobID);
        /// <summary>
        /// This overload is chosen by its List&lt;TorrelioJobVO&gt; argument, as opposed to the
        /// single int jobID form. It also carries the events flag that the int form lacks.
        /// </summary>
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events);

        /// <summary>
        /// The B2B lookups return Queue&lt;NewProcessVO&gt; rather than List, so consumers take
        /// items first-in, first-out with Dequeue. The jobIdList variants narrow by job, while the
        /// directory variant takes no filter at all.
        /// </summary>
        Queue<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingB2BProcess(List<int> jobIdList);
        Queue<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingB2BAlertProcess(List<int> jobIdList);
        Queue<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingB2BDirectoryProcess();
        /// <summary>
        /// Takes no job or id argument, so the caller has no way to narrow what it resets.
        /// </summary>
        void ReturnB2BProcessStatusToNotProcessed();

        void RemoveProcess(long processId);
        ProcessorEnum GetProcessType(long processID);
        /// <summary>
        /// Because of params ProcessorEnum[], kinds can be listed inline, as in GetProcessList(id,
        /// kindA, kindB), or passed as an array. Calling with no kinds passes an empty array, not
        /// null.
        /// </summary>
        List<NewProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes);
        List<NewProcessVO> GetProcessList(string documentKey, ProcessorEnum processorType);
        /// <summary>
        /// Uses the same params pattern, but a single NewProcessStatus also has to match, and only
        /// ids come back.
        /// </summary>
        List<long> GetProcessIdList(long logDocId, NewProcessStatus status, params ProcessorEnum[] processorTypes);
        void InsertPrintControlDocument(PrintControlDocumentContext ctxWay);
        void InsertDatabaseInput(string documentData, string jobKey, long jobId);
        void DeleteParcelPrintControlDocument(PrintControlDocumentContext ctxWay);

        /// <summary>
        /// FindProcessed, FindLots and FindLotsEvents return untyped DataTable results, so callers
        /// depend on column names chosen by the implementation rather than on compiled members.
        /// </summary>
        DataTable FindProcessed(DatabaseManagementFilterVO filter, bool isJobEntry);

        DataTable FindLots(System.DateTime startDate, int jobId, long lotId);
        DataTable FindLotsEvents(System.DateTime startDate, int jobId, long lotId);

        string GetLotsProcessID(long lotId);
        void UpdateInformixStatistics();
        string GetNRegEPEC(long logDocId);
        long GetNewProcessID();
        long GetNewProcessDataID();
        bool HasProcess(long logDocId, ProcessorEnum processorType, NewProcessStatus status);
        bool HasNullifyProcess(long logDocId);
        void FinalizeWaitingProcess(long logDocId, NewProcessStatus status);
        void ResetProcessByEventExecutorId(List<int> eventExecutorIdList);
        void ResetProcessByEntryExecutorId(List<int> entryExecutorIdList);
        void ResetProcessByExecutorId(List<int> executorIdList);
        /// <summary>
        /// ResetProcess takes the job id as a long, while GetPendingProcess and similar methods
        /// take an int jobID. An int converts implicitly into this one, but a long job id needs an
        /// explicit cast to go the other way.
        /// </summary>
        void ResetProcess(long jobId);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetPendingEntryProcess(List<int> jobIds);
        List<NewProcessVO> GetPendingEntryStatusValidationProcess(long jobId);
        NewProcessVO DeCompressProcess(NewProcessVO process);
        List<NewProcessVO> DeCompressProcessList(List<NewProcessVO> processList);
        void RemoveProcessData(long processDataId);
        void RemoveLot(long lotId);

        /// <summary>
        /// Like GetProcessList, this accepts kinds inline or as an array, and an empty array when
        /// none are given; it returns only ids.
        /// </summary>
        List<long> GetPendingProcessByKind(long logDocId, params ProcessorEnum[] kinds);
        List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind);
        List<string> FindEpecPendingConciliation(long documentId);

        List<NewProcessVO> GetPendingProcessByExecutor(long executorID, long sinceId);

        string GetDocumentLegacyFromProcessData(long processDataId);

        /// <summary>
        /// Attempt limits arrive as int interval and count, and the accepted cStat codes as one
        /// string. The executorId-only overload further down takes none of these limits.
        /// </summary>
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds, int timeBetweenAttempts, int numberOfAttempts, string cStats);
        NewProcessVO GetSendProcessWaitingAuditorNFe(long logDocId, long jobId);
        List<NewProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts);
        void UpdateAwaitingIntegration(NewProcessStatus newProcessStatus, List<long> logDocIdList);
        long GetLastReceptEventIntegationProcess(long logDocId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum eventType, int nSeq);
        /// <summary>
        /// processIdsIntegration and processIdsRemove are ref parameters. The caller must pass
        /// assigned variables, and the implementation may replace the lists those variables point
        /// to, so read them after the call instead of keeping the earlier references.
        /// NumberOfDaysByIntegration is a short.
        /// </summary>
        long GetProcessRejectedForAutomaticIntegration(long jobId, bool integrateDocumentsAtTheEndOfTheMonth, short NumberOfDaysByIntegration, ref List<long> processIdsIntegration, ref List<long> processIdsRemove);
        List<long> GetProcessIdsDiscardForIntegration(List<long> processIds);
        List<JalvaTec.Services.Business.Process.NewProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats);

        string GetInputFileNameByDocumentKey(string documentKey, List<ProcessorEnum> processTypeList, bool isEntryjob);
        /// <summary>
        /// The starting number is an int and the series a short.
        /// </summary>
        string GetInputFileNameByNdocAndSerie(int nCTIni, short serie, List<ProcessorEnum> processTypeList);
        /// <summary>
        /// processIdsReprocess is ref as well, with the same rule: pass an assigned list and read
        /// the variable again after the call.
        /// </summary>
        long GetProcessB2BForAutomaticReprocess(long jobId, int B2BErrorMaxAttempt, int B2BErrorIntervalAttempt, ref List<long> processIdsReprocess);
        bool AllowReprocessB2BErrorStatus();
        /// <summary>
        /// Overload without attempt limits; it still returns full NewProcessVO objects.
        /// </summary>
        List<NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId);
        /// <summary>
        /// The entry counterpart without limits returns List&lt;long&gt; ids, unlike its limited
        /// form, which returns NewProcessVO objects.
        /// </summary>
        List<long> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds);
        /// <summary>
        /// Recopi rows are written as RecopiDTO but read back as RecopiVO.
        /// </summary>
        void InsertRecopiProcesses(List<RecopiDTO> processes);
        List<RecopiVO> FindRecopiRequestsToProcess(int documentQuantity, List<int> jobIdList);
        void UpdateRecopiRequest(RecopiVO request);
        void ResetRecopiInProcessRegisters();
        void UpdateRecopiStatus(long id, RecopiStatusEnum status);
        /// <summary>
        /// The count and the list take the same filter type, so one filter object can drive both
        /// calls.
        /// </summary>
        int CountAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData);
        List<RecopiVO> FindAllRecopiDocumentsManager(RecopiDocumentsManagerFilterVO filterData);
        RecopiVO FindRecopiDocumentById(long id);

        NewProcessVO GetProcessAuthorized(string documentKey, ProcessorEnum processorType);
        /// <summary>
        /// ticketStatus is a LogDocumentStatusVO, not the LogDocumentStatusEnum used elsewhere in
        /// this interface.
        /// </summary>
        NewProcessVO GetProcessAuthorizedWithTicket(string documentKey, ProcessorEnum processorType, LogDocumentStatusVO ticketStatus);
        void UpdateEntryFormsSendProcess(NewProcessVO process);
        long GetProcessWithProcessDataAsc(long logDocID);

        void UpdateProcess(NewProcessVO newProcessVO);
        void UpdateEventProcess(JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO eventProcessorVO);
        NewProcessVO GetProcessByKindAndJob(int jobId, ProcessorEnum kind);
        bool FindConfigDFeByCnpj(string cnpj, DFeDocumentKindEnum documentKind);
        void AddSoap(SoapVO soap);
        /// <summary>
        /// Insert and update take whole lists, and the read takes no filter arguments.
        /// </summary>
        void InsertSefazServiceStatusConsult(List<SefazServiceStatusVO> consultList);
        List<SefazServiceStatusVO> GetSefazServiceStatusConsultItens();
        void UpdateSefazServiceStatusConsultItens(List<SefazServiceStatusVO> consults);
        void UpdateSefazStatusConsult(SefazStatusConsultVO consultStatus);
        SefazStatusConsultVO FindRegisterPendingConsultByKey(string documenKey);
        void InsertMdfeConsultNotClosed(MdfeConsultNotClosedVO consultMdfeNotClosed);
        MdfeConsultNotClosedVO FindRegisterPendingConsultByRegistryProcessId(long processId);
        void UpdateMdfeConsultNotClosed(MdfeConsultNotClosedVO consult);
    }
}
