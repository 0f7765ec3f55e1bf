/*
 * Exposes job, process, lot and log-document operations as a business service, and sends every
 * call to an IProcessorManagerDAO. Each method gets the provider from DatabaseContext.Instance,
 * creates a connection inside a using block and fetches the DAO with the
 * DAOConst.ProcessorManagerDAO key. It then makes exactly one DAO call. Lookups and counts pass
 * only the connection to GetDAO. Updates, reprocessing and removals first open the connection and
 * begin a transaction, give that transaction to the DAO, and commit after the DAO call returns. No
 * state survives between calls, so every method runs on its own connection.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.Tool
{
    /// <summary>
    /// Declares no fields, so each call builds its own provider reference, connection and DAO, and
    /// nothing carries from one call to the next.
    /// </summary>
    public class ProcessorManagerServiceImpl : IProcessorManagerService, IBusinessService
    {
        /// <summary>
        /// Returns the DAO's dictionary for the isEntry flag as is. What the int keys stand for is
        /// decided by the DAO query, not here.
        /// </summary>
        public IDictionary<int, JobPendingOrDeferredProcess> GetJobPendingProcess(bool isEntry)
        {
            // The provider is read from the DatabaseContext singleton on every call rather than
            // cached in this class.
            IProvider provider = DatabaseContext.Instance.Provider;

            // The using block disposes the connection when the method returns or throws. The
            // returned dictionary must therefore not depend on this connection staying open.
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                // The explicit cast throws InvalidCastException if the object registered under
                // this key does not implement IProcessorManagerDAO. This lookup opens no
                // connection and starts no transaction, unlike the update methods below.
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetJobPendingProcess(isEntry);
            }
        }

        /// <summary>
        /// Deferred counterpart of GetJobPendingProcess, with the same connection handling and the
        /// same flag passed straight through.
        /// </summary>
        public IDictionary<int, JobPendingOrDeferredProcess> GetJobDeferredProcess(bool isEntry)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetJobDeferredProcess(isEntry);
            }
        }


        /// <summary>
        /// Convenience overload for one old status and one processor type. It wraps each in a
        /// one-element list and delegates to the list-based overload, so the database work is
        /// written only once.
        /// </summary>
        public void ChangeProcessStatusByProcessorType(NewProcessStatus oldStatus, NewProcessStatus newStatus, int jobId, ProcessorEnum processorType, int numRowsToChange)
        {
            List<ProcessorEnum> processorTypes = new List<ProcessorEnum>();
            processorTypes.Add(processorType);
            List<NewProcessStatus> oldStatusLst = new List<NewProcessStatus>();
            oldStatusLst.Add(oldStatus);

            // For example, a call with oldStatus A, type T and numRowsToChange 100 arrives at the
            // target overload as ([A], newStatus, jobId, [T], 100).
            ChangeProcessStatusByProcessorType(oldStatusLst, newStatus, jobId, processorTypes, numRowsToChange);
        }

        /// <summary>
        /// Covers a single old status with several processor types. Only the status is wrapped; the
        /// caller's processorTypes list is passed on as the same reference.
        /// </summary>
        public void ChangeProcessStatusByProcessorType(NewProcessStatus oldStatus, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange)
        {
            List<NewProcessStatus> oldStatusLst = new List<NewProcessStatus>();
            oldStatusLst.Add(oldStatus);
            ChangeProcessStatusByProcessorType(oldStatusLst, newStatus, jobId, processorTypes, numRowsToChange);
        }

        /// <summary>
        /// Covers several old statuses with a single processor type. The type is wrapped in a new
        /// one-element list before delegating.
        /// </summary>
        public void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, ProcessorEnum processorType, int numRowsToChange)
        {
            List<ProcessorEnum> processorTypes = new List<ProcessorEnum>();
            processorTypes.Add(processorType);

            ChangeProcessStatusByProcessorType(oldStatusLst, newStatus, jobId, processorTypes, numRowsToChange);
        }

        /// <summary>
        /// The overload all the others funnel into. It runs one DAO update inside a single
        /// transaction on a fresh connection, and jobId and numRowsToChange reach the DAO
        /// unchecked.
        /// </summary>
        public void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                // The connection is opened explicitly because a transaction can only begin on an
                // open connection. The read-only methods skip this step.
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                // Passing trx to GetDAO lets the DAO run its commands under this transaction
                // rather than on the bare connection.
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                // numRowsToChange is forwarded as is. No check for zero or negative values happens
                // at this level.
                dao.ChangeProcessStatusByProcessorType(oldStatusLst, newStatus, jobId, processorTypes, numRowsToChange);

                // Commit is reached only if the DAO call returns normally. If the call throws,
                // control leaves the using block with the transaction never committed.
                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Changes lot status from oldStatus to newStatus for a job, inside one transaction. The
        /// isEvent flag and the row count go to the DAO untouched.
        /// </summary>
        public void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus, int jobId, int numRowsToChange, bool isEvent)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.ChangeLotStatus(oldStatus, newStatus, jobId, numRowsToChange, isEvent);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Counts rows that match the filter for a single processor type. The count is computed by
        /// the DAO on a non-transactional connection.
        /// </summary>
        public long GetCountFromTbProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetCountFromTbProcess(filter, processorType);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how ids are gathered. Because processorType is a
        /// params array, calling it with no types passes an empty array, not null.
        /// </summary>
        public virtual List<long> GetProcessIdFromTbProcess(DatabaseManagementFilterVO filter, params ProcessorEnum[] processorType)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetProcessIdFromTbProcess(filter, processorType);
            }
        }

        /// <summary>
        /// Same counting pattern as GetCountFromTbProcess. It adds the onlyEventError flag and
        /// accepts any number of processor types through params.
        /// </summary>
        public long GetCountFromTbProcessEventError(DatabaseManagementFilterVO filter, bool onlyEventError, params ProcessorEnum[] processorType)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetCountFromTbProcessEventError(filter, onlyEventError, processorType);
            }
        }

        /// <summary>
        /// Reprocesses the rows the filter selects for one processor type. All DAO work for the
        /// filter commits or fails together in one transaction.
        /// </summary>
        public void ReprocessProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.ReprocessProcess(filter, processorType);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Filter-based reprocessing that takes no processor type. The DAO's ReprocessFormProcess
        /// decides which rows are affected.
        /// </summary>
        public void ReprocessFormProcess(DatabaseManagementFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.ReprocessFormProcess(filter);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Reprocesses an explicit list of process ids rather than a filter. The list goes to the
        /// DAO unchanged, so null or empty input is handled there, if at all.
        /// </summary>
        public void ReprocessProcess(List<long> processIdList, ProcessorEnum processorType)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.ReprocessProcess(processIdList, processorType);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Here processorType is a plain array, not params, so callers must build the array
        /// themselves. The eventError flag is forwarded together with the filter.
        /// </summary>
        public void ReprocessProcessEventError(DatabaseManagementFilterVO filter, bool eventError, ProcessorEnum[] processorType)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.ReprocessProcessEventError(filter, eventError, processorType);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Changes data through a DAO obtained without a transaction or an explicit OpenConnection.
        /// The parameter named oldStatus holds ProcessorEnum values and goes to the DAO under that
        /// name.
        /// </summary>
        public void ChangeProcessStatus(long processDataId, long logDocId, params ProcessorEnum[] oldStatus)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                dao.ChangeProcessStatus(processDataId, logDocId, oldStatus);
            }
        }

        /// <summary>
        /// Returns process ids chosen by filter and log-document status. The ids come back as a
        /// List&lt;long&gt; built by the DAO.
        /// </summary>
        public List<long> GetB2BProcessIds(DatabaseManagementFilterVO filter, LogDocumentStatusEnum status)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetB2BProcessIds(filter, status);
            }
        }

        /// <summary>
        /// Returns a long-to-long dictionary built by the DAO from the filter. Which id is the key
        /// and which the value is set by the DAO query.
        /// </summary>
        public IDictionary<long, long> GetDocumentsForPedAdjustProcess(DatabaseManagementFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetDocumentsForPedAdjustProcess(filter);
            }
        }

        /// <summary>
        /// Groups process ids under short keys as the DAO returns them, one list per key.
        /// </summary>
        public IDictionary<short, List<long>> GetEventIntegrationProcessByFilter(DatabaseManagementFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetEventIntegrationProcessByFilter(filter);
            }
        }

        /// <summary>
        /// Returns candidate lot ids for a status. If a caller then passes these ids to
        /// ChangeStatusFromTbLot, the two steps run on separate connections, so the update's
        /// transaction does not cover this read.
        /// </summary>
        public List<long> GetLotsToChangeStatus(DatabaseManagementFilterVO filter, LotStatus lotStatus)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.GetLotsToChangeStatus(filter, lotStatus);
            }
        }

        /// <summary>
        /// Applies lotStatus to every lot id in the list within one transaction. Either all rows
        /// the DAO changes are committed together, or none are.
        /// </summary>
        public void ChangeStatusFromTbLot(List<long> lotIds, LotStatus lotStatus)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.ChangeStatusFromTbLot(lotIds, lotStatus);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Asks the database on every call rather than caching the answer. Frequent callers pay one
        /// connection per check.
        /// </summary>
        public bool UseNewIntegration()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);

                return dao.UseNewIntegration();
            }
        }

        /// <summary>
        /// Fetches one job by id. What comes back when no job matches is decided by the DAO.
        /// </summary>
        public SimpleJobVO GetSimpleJob(int jobId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetSimpleJob(jobId);
            }
        }

        /// <summary>
        /// Lists jobs filtered by the StatisticsDocumentType value passed as kind.
        /// </summary>
        public List<SimpleJobVO> GetAllSimpleJobs(StatisticsDocumentType kind)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetAllSimpleJobs(kind);
            }            
        }

        /// <summary>
        /// Same listing as GetAllSimpleJobs, plus instance and executor data. The showDPSFormsJob
        /// flag is forwarded to the DAO.
        /// </summary>
        public List<SimpleJobVO> GetAllSimpleJobsWithInstanceAndExecutor(StatisticsDocumentType kind, bool showDPSFormsJob)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetAllSimpleJobsWithInstanceAndExecutor(kind, showDPSFormsJob);
            }
        }

        /// <summary>
        /// Maps a log document id to an int job kind. The result for an unknown id comes from the
        /// DAO, not from this method.
        /// </summary>
        public int GetJobKindByLogDocId(long logDocId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetJobKindByLogDocId(logDocId);
            }
        }

        /// <summary>
        /// Maps a log document id to its job id, with the same DAO-side handling of unknown ids as
        /// GetJobKindByLogDocId.
        /// </summary>
        public int GetJobIdByLogDocId(long logDocId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetJobIdByLogDocId(logDocId);
            }
        }

        /// <summary>
        /// Each of the total methods from here on opens its own connection. Reading several of them
        /// in a row gives figures taken at different moments, not one consistent snapshot.
        /// </summary>
        public long GetTotalNotSync()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetTotalNotSync();
            }
        }

        /// <summary>
        /// Total for rejected contingency, counted by the DAO.
        /// </summary>
        public long GetTotalRejectedContingency()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetTotalRejectedContingency();
            }
        }

        /// <summary>
        /// Total for forbidden contingency, counted by the DAO.
        /// </summary>
        public long GetTotalForbiddenContingency()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetTotalForbiddenContingency();
            }
        }
        /// <summary>
        /// Total for the six-hour pending condition. The time window is applied inside the DAO
        /// query.
        /// </summary>
        public long GetTotalPending6Hours()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetTotalPending6Hours();
            }
        }

        /// <summary>
        /// Total of deferred items as counted by the DAO.
        /// </summary>
        public long GetTotalDeferred()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetTotalDeferred();
            }
        }

        /// <summary>
        /// Returns pending items as PendingItemVO objects built by the DAO.
        /// </summary>
        public List<PendingItemVO> GetAllPendingItens()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.GetAllPendingItens();
            }
        }

        /// <summary>
        /// Returns a DataSet for the filter. The connection is disposed when the method returns, so
        /// callers use the DataSet after that point.
        /// </summary>
        public DataSet FindLogDocumentItens(DatabaseManagementFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.FindLogDocumentItens(filter);
            }
        }
        /// <summary>
        /// The four DataSets are assigned by the DAO through its own out parameters. If that call
        /// throws, the caller receives none of them.
        /// </summary>
        public void FindLogAndProcessItensByLogDocId(long logDocId, out DataSet dsStatus, out DataSet dsMessages, out DataSet dsProcess, out DataSet dsEvent)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                dao.FindLogAndProcessItensByLogDocId(logDocId, out dsStatus, out dsMessages, out dsProcess, out dsEvent);
            }
        }

        /// <summary>
        /// Looks up lots for a process id. The parameter name suggests a sending process, but any
        /// long id is passed straight through.
        /// </summary>
        public DataSet FindLotsByProcessID(long sendProcessId)
        {

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection);
                return dao.FindLotsByProcessID(sendProcessId);
            }
        }
        /// <summary>
        /// Removes a log document inside a transaction. The sequenceTableName string is forwarded
        /// to the DAO without any check here.
        /// </summary>
        public void RemoveLogDocument(long logDocId, string sequenceTableName)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.RemoveLogDocument(logDocId, sequenceTableName);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Marks a log document through the DAO's NotSyncronizeLogDocument within one committed
        /// transaction.
        /// </summary>
        public void NotSyncronizeLogDocument(long logDocId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.NotSyncronizeLogDocument(logDocId);

                provider.CommitTransaction(trx);
            }
        }

        /// <summary>
        /// Sets documentStatus on documents tied to lots in the given status for a job.
        /// numLogDocIds is passed to the DAO as is, and the update commits as one unit.
        /// </summary>
        public void SetDocumentStatusByLotEventStatus(LotStatus status, LogDocumentPendingStatusEnum documentStatus, int jobId, int numLogDocIds)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.SetDocumentStatusByLotEventStatus(status, documentStatus, jobId, numLogDocIds);

                provider.CommitTransaction(trx);
            }          
        }

        /// <summary>
        /// Sets an event cstat value on items linked to lots in the given status. It uses the same
        /// transaction pattern as SetDocumentStatusByLotEventStatus, and the cstat integer is not
        /// validated here.
        /// </summary>
        public void SetEventCstatByLotEventStatus(LotStatus status, int cstat, int jobId, int numLogDocIds)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection dbConnection = provider.CreateConnection(null))
            {
                provider.OpenConnection(dbConnection);
                IDbTransaction trx = provider.BeginTransaction(dbConnection);

                IProcessorManagerDAO dao = (IProcessorManagerDAO)provider.GetDAO(DAOConst.ProcessorManagerDAO, dbConnection, trx);

                dao.SetEventCstatByLotEventStatus(status, cstat, jobId, numLogDocIds);

                provider.CommitTransaction(trx);
            }
        }
    }
}
