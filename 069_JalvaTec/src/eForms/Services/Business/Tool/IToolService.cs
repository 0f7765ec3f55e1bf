/*
 * Declares two business contracts. IProcessorManagerService moves processes, lots and documents
 * between statuses, counts and reprocesses rows chosen by a DatabaseManagementFilterVO, and
 * returns job summaries, totals and log details. IToolService returns DataSets and tables for jobs
 * and connections that lack an executor, a permission or a job, and it finds documents for
 * cancellation. Several selection methods return id lists of the same type that the matching
 * action methods accept, so callers can select first and then apply.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.VO.ColdInstance;

namespace JalvaTec.eForms.Services.Business.Tool
{
    public interface IProcessorManagerService: IBusinessService
    {
        /// <summary>
        /// This method and GetJobDeferredProcess share a signature: isEntry chooses the side
        /// queried, and the result is keyed by int.
        /// </summary>
        IDictionary<int, JobPendingOrDeferredProcess> GetJobPendingProcess(bool isEntry);

        IDictionary<int, JobPendingOrDeferredProcess> GetJobDeferredProcess(bool isEntry);

        /// <summary>
        /// Because oldStatus is a params array, callers may pass any number of statuses, including
        /// none.
        /// </summary>
        void ChangeProcessStatus(long processDataId, long logDocId, params ProcessorEnum[] oldStatus);

        /// <summary>
        /// Four overloads cover every pairing of one or many old statuses with one or many
        /// processor types; each also takes a job id and numRowsToChange.
        /// </summary>
        void ChangeProcessStatusByProcessorType(NewProcessStatus oldStatus, NewProcessStatus newStatus, int jobId, ProcessorEnum processorType, int numRowsToChange);
        void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, ProcessorEnum processorType, int numRowsToChange);
        void ChangeProcessStatusByProcessorType(NewProcessStatus oldStatus, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange);
        void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange);

        /// <summary>
        /// Unlike the process overloads, this takes LotStatus values and has an isEvent flag.
        /// </summary>
        void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus, int jobId, int numRowsToChange, bool isEvent);

        /// <summary>
        /// This method and SetEventCstatByLotEventStatus both select by lot status and job id and
        /// take a numLogDocIds count; one sets a document status, the other an int cstat.
        /// </summary>
        void SetDocumentStatusByLotEventStatus(LotStatus status, LogDocumentPendingStatusEnum documentStatus, int jobId, int numLogDocIds);
        void SetEventCstatByLotEventStatus(LotStatus status, int cstat, int jobId, int numLogDocIds);

        int GetJobKindByLogDocId(long logDocId);
        int GetJobIdByLogDocId(long logDocId);
        long GetCountFromTbProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType);
        long GetCountFromTbProcessEventError(DatabaseManagementFilterVO filter, bool onlyEventError,
            params ProcessorEnum[] processorType);
        /// <summary>
        /// The filter overload and the List&lt;long&gt; overload at the id-list member reprocess
        /// the same kind of rows, chosen either by filter or by explicit ids.
        /// </summary>
        void ReprocessProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType);
        void ReprocessFormProcess(DatabaseManagementFilterVO filter);
        void ReprocessProcess(List<long> processIdList, ProcessorEnum processorType);
        void ReprocessProcessEventError(DatabaseManagementFilterVO filter, bool eventError, params ProcessorEnum[] processorType);

        List<long> GetB2BProcessIds(DatabaseManagementFilterVO filter, LogDocumentStatusEnum status);
        /// <summary>
        /// Returns List&lt;long&gt;, the same shape the id-list ReprocessProcess overload accepts.
        /// </summary>
        List<long> GetProcessIdFromTbProcess(DatabaseManagementFilterVO filter, params ProcessorEnum[] processorType);
        /// <summary>
        /// Pairs with ChangeStatusFromTbLot, which takes the returned lot ids and a target
        /// LotStatus.
        /// </summary>
        List<long> GetLotsToChangeStatus(DatabaseManagementFilterVO filter, LotStatus lotStatus);
        void ChangeStatusFromTbLot(List<long> lotIds, LotStatus lotStatus);


        IDictionary<long, long> GetDocumentsForPedAdjustProcess(DatabaseManagementFilterVO filter);

        IDictionary<short, List<long>> GetEventIntegrationProcessByFilter(DatabaseManagementFilterVO filter);

        bool UseNewIntegration();

        SimpleJobVO GetSimpleJob(int jobId);

        List<SimpleJobVO> GetAllSimpleJobs(StatisticsDocumentType kind);

        List<SimpleJobVO> GetAllSimpleJobsWithInstanceAndExecutor(StatisticsDocumentType kind, bool showDPSFormsJob);

        /// <summary>
        /// Five parameterless totals, each returned as a long.
        /// </summary>
        long GetTotalNotSync();
        long GetTotalRejectedContingency();
        long GetTotalForbiddenContingency();
        long GetTotalPending6Hours();
        long GetTotalDeferred();

        List<PendingItemVO> GetAllPendingItens();

        DataSet FindLogDocumentItens(DatabaseManagementFilterVO filter);

        /// <summary>
        /// Fills four separate DataSets through out parameters in one call, so the caller receives
        /// status, messages, process and event data together.
        /// </summary>
        void FindLogAndProcessItensByLogDocId(long logDocId, out DataSet dsStatus, out DataSet dsMessages, out DataSet dsProcess, out DataSet dsEvent);

        DataSet FindLotsByProcessID(long sendProcessId);

        /// <summary>
        /// The caller supplies the sequence table name along with the log document id.
        /// </summary>
        void RemoveLogDocument(long logDocId, string sequenceTableName);

        void NotSyncronizeLogDocument(long logDocId);
    }
    /// <summary>
    /// Declares queries for document cancellation, jobs and connections that lack an executor, a
    /// permission or a job, input rows, and pending documents.
    /// </summary>
    public interface IToolService : IBusinessService
    {
        DataTable FindDocumentsToGenerateCancellation(DatabaseManagementFilterVO filter);

        List<string> FindDocumentsToGenerateCancInut(DatabaseManagementFilterVO filter);

        DataSet GetJobsWithoutExecutor();

        DataSet GetJobsWithoutMonitorPermission();

        DataSet GetColdConnectionsWithoutColdWebPermission();

        DataSet GetFormsConnectionsWithoutJob();

        DataSet GetColdConnectionsWithoutJob();

        /// <summary>
        /// The connection is passed explicitly here, separate from the ConnectionData property.
        /// </summary>
        DataTable RetrieveRowsFromDBInput(DataBaseInputConnectionVO connection, int fileType, string jobKey);

        List<SearchPendingDocumentsResultVO> GetPendingDocuments();

        string GetTpAmb(SimpleJobVO job);

        /// <summary>
        /// Settable connection held on the service instance, so its value is state shared between
        /// calls on the same object.
        /// </summary>
        DataBaseInputConnectionVO ConnectionData { get; set; }

    }
}
