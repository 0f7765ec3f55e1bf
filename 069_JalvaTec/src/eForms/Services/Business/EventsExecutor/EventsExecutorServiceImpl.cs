/*
 * Handles reading, inserting, updating and deleting events executors and their jobs by passing
 * every call to the job DAO that the shared provider supplies. Writes run in a transaction that is
 * begun after the connection is opened and committed at the end. Reads request the DAO with only
 * the connection. Some list and DataSet queries fix a version literal of "1.0" or "2.0", and
 * FindAllEventsExecutors takes the version from its caller. Updates and removals then keep the
 * out-document cache in step with the database, but only after the commit succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Business.Tool;

namespace JalvaTec.eForms.Services.Business.EventsExecutor
{
    public class EventsExecutorServiceImpl : IEventsExecutorService, IBusinessService
    {

        #region IEventsExecutorService Members

        /// <summary>
        /// Identical to FindAllNewEventsExecutorsList except that this one passes the literal "1.0"
        /// to the DAO.
        /// </summary>
        public List<EventsExecutorVO> FindAllEventsExecutorsList()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.FindAllEventsExecutorsList("1.0");
            }
        }

        /// <summary>
        /// Same DAO call as FindAllEventsExecutorsList, fixed at "2.0".
        /// </summary>
        public List<EventsExecutorVO> FindAllNewEventsExecutorsList()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.FindAllEventsExecutorsList("2.0");
            }
        }

        public List<EventsExecutorVO> FindEventsExecutorsByInstanceId(long instanceId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.FindEventsExecutorsByInstanceId(instanceId);
            }
        }

        public List<EventsExecutorVO> FindEventsExecutorsByColdInstanceId(long instanceId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.FindEventsExecutorsByColdInstanceId(instanceId);
            }
        }

        /// <summary>
        /// Returns a DataSet rather than a typed list. InitField.iNumberOpt is passed through
        /// unchanged, and the caller supplies the version.
        /// </summary>
        public DataSet FindAllEventsExecutors(string _dllVersion)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.GetEventsExecutor(InitField.iNumberOpt, _dllVersion);
            }
        }

        /// <summary>
        /// Same query as FindAllEventsExecutors with the version fixed at "2.0".
        /// </summary>
        public DataSet FindAllNewEventsExecutors()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.GetEventsExecutor(InitField.iNumberOpt, "2.0");
            }
        }

        public EventsExecutorVO FindEventsExecutorById(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.FindEventsExecutorById(id);
            }
        }

        /// <summary>
        /// Gets the jobs of one executor as a DataSet. It passes true as the last argument, as
        /// GetEventsExecutorJobList does for its typed list.
        /// </summary>
        public DataSet FindTORRELIOJobsFromEventsExecutor(int eventsExecutorId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.GetTorrelioJob(InitField.iNumberOpt, eventsExecutorId, true);
            }
        }

        public List<TorrelioJobVO> GetEventsExecutorJobList(int eventsExecutorId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.GetTorrelioJobList(eventsExecutorId, true);
            }
        }

        /// <summary>
        /// The insert runs in its own transaction and leaves the out-document cache untouched.
        /// </summary>
        public void InsertEventsExecutor(EventsExecutorVO executor)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);
                dao.InsertEventsExecutor(executor);
                provider.CommitTransaction(trans);
            }
        }

        public void UpdateEventsExecutor(EventsExecutorVO executor)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);
                dao.UpdateEventsExecutor(executor);
                provider.CommitTransaction(trans);
            }

            // Runs only after the commit, so a failed update never reaches the cache.
            OutCacheUpdater.UpdateEventExecutor(executor);
        }

        /// <summary>
        /// The database row is deleted by executorId alone. instanceId and versionDll are used only
        /// to locate the cached entry.
        /// </summary>
        public void RemoveEventsExecutor(int executorId, long instanceId, string versionDll)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);
                dao.RemoveEventsExecutor(executorId);
                provider.CommitTransaction(trans);
            }
            // Cache removal is skipped when either id is zero or negative. For example, executorId
            // 5 with instanceId 0 deletes row 5 in the database but leaves the cache unchanged.
            if (instanceId > 0 && executorId > 0)                
                OutCacheUpdater.RemoveEventExecutor(executorId, instanceId, versionDll);
        }

        public void CheckEventsExecutor(EventsExecutorVO executor)
        {
            // The cast throws InvalidCastException if executor is not a ThreadTORRELIOJobVO. A
            // null or empty name throws a BusinessException whose Portuguese message says the
            // executor name must be filled in.
            if (String.IsNullOrEmpty(((ThreadTORRELIOJobVO)executor).name))
                throw new BusinessException("O nome do executor deve estar preenchido");
        }

        /// <summary>
        /// Reads the jobs of every executor in a single DAO call, with no transaction.
        /// </summary>
        public List<SimpleJobVO> GetAllJobsOfAllEventsExecutor()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return dao.GetAllJobsOfAllEventsExecutor();
            }
        }

        #endregion

    }
}
