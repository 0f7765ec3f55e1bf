/*
 * Declares processor-management queries on IDatabaseDAO. It covers pending and deferred work per
 * job, status changes for processes, lots, documents and events, and reprocessing by filter or by
 * explicit id list. It also offers job lookups, single long totals, and DataSet views of log
 * documents, their processes, messages and events.
 */
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.Services.Business.Statistics;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IProcessorManagerDAO : IDatabaseDAO
    {
        /// <summary>
        /// Pending and deferred queries both return a map keyed by int, with the isEntry flag
        /// passed to each.
        /// </summary>
        IDictionary<int, JobPendingOrDeferredProcess> GetJobPendingProcess(bool isEntry);
        IDictionary<int, JobPendingOrDeferredProcess> GetJobDeferredProcess(bool isEntry);

        /// <summary>
        /// oldStatus is a params array of ProcessorEnum values; the call names a process and its
        /// log document but takes no new status argument.
        /// </summary>
        void ChangeProcessStatus(long processDataId, long logDocId, params ProcessorEnum[] oldStatus);

        /// <summary>
        /// Takes a list of old statuses and one new status, limited to one job id and the listed
        /// processor types, plus a row count.
        /// </summary>
        void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange);

        /// <summary>
        /// Same old and new status pattern for lots, with a row count and an isEvent flag.
        /// </summary>
        void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus, int jobId, int numRowsToChange, bool isEvent);

        void SetDocumentStatusByLotEventStatus(LotStatus status, LogDocumentPendingStatusEnum documentStatus, int jobId, int numLogDocIds);

        void SetEventCstatByLotEventStatus(LotStatus status, int cstat, int jobId, int numLogDocIds);

        int GetJobKindByLogDocId(long logDocId);

        int GetJobIdByLogDocId(long logDocId);

        long GetCountFromTbProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType);

        long GetCountFromTbProcessEventError(DatabaseManagementFilterVO filter, bool onlyEventError, ProcessorEnum[] processorType);

        /// <summary>
        /// Two overloads share this name: this one selects by filter and processor type, the one
        /// below by an explicit list of process ids.
        /// </summary>
        void ReprocessProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType);
        void ReprocessFormProcess(DatabaseManagementFilterVO filter);

        void ReprocessProcess(List<long> processIdList, ProcessorEnum processorType);

        void ReprocessProcessEventError(DatabaseManagementFilterVO filter, bool eventError, ProcessorEnum[] processorType);
        List<long> GetB2BProcessIds(DatabaseManagementFilterVO filter, LogDocumentStatusEnum status);

        List<long> GetProcessIdFromTbProcess(DatabaseManagementFilterVO filter, params ProcessorEnum[] processorType);

        /// <summary>
        /// Pairs with ChangeStatusFromTbLot below, which takes a list of lot ids and a status.
        /// </summary>
        List<long> GetLotsToChangeStatus(DatabaseManagementFilterVO filter, LotStatus lotStatus);

        void ChangeStatusFromTbLot(List<long> lotIds, LotStatus lotStatus);

        IDictionary<long, long> GetDocumentsForPedAdjustProcess(DatabaseManagementFilterVO filter);

        /// <summary>
        /// Returns process ids grouped into lists keyed by a short value.
        /// </summary>
        IDictionary<short, List<long>> GetEventIntegrationProcessByFilter(DatabaseManagementFilterVO filter);

        /// <returns>If TB_PROCESS has the column Instance_Id, is system uses the new integration(based on Instance, not directly by Job). Otherwise use the old integration.</returns>
        bool UseNewIntegration();

        SimpleJobVO GetSimpleJob(int jobId);

        List<SimpleJobVO> GetAllSimpleJobs(StatisticsDocumentType kind);
        List<SimpleJobVO> GetAllSimpleJobsWithInstanceAndExecutor(StatisticsDocumentType kind, bool showDPSFormsJob);

        long GetTotalNotSync();

        long GetTotalRejectedContingency();

        long GetTotalForbiddenContingency();

        long GetTotalPending6Hours();

        long GetTotalDeferred();

        List<PendingItemVO> GetAllPendingItens();

        DataSet FindLogDocumentItens(DatabaseManagementFilterVO filter);
        /// <summary>
        /// Fills four DataSets through out parameters in one call for a single log document id.
        /// </summary>
        void FindLogAndProcessItensByLogDocId(long logDocId, out DataSet dsStatus, out DataSet dsMessages, out DataSet dsProcess, out DataSet dsEvent);

        DataSet FindLotsByProcessID( long sendProcessId);

        /// <summary>
        /// The sequence table name is supplied by the caller as a plain string.
        /// </summary>
        void RemoveLogDocument(long logDocId, string sequenceTableName);

        void NotSyncronizeLogDocument(long logDocId);

    }
}
