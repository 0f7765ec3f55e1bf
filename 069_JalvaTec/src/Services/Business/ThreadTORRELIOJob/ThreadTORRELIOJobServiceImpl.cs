/*
 * Reads and writes executor records through the job DAO, using one connection per call from the
 * shared DatabaseContext provider. Reads hand back whatever the DAO returns, either typed VOs or
 * raw DataSets, and pick older or newer executors by the version strings "1.0" and "2.0". The
 * insert, update and remove methods each run one DAO call inside an explicit transaction and
 * commit it. After the commit, update and remove pass the change to OutCacheUpdater for executors
 * tied to a connector instance. CheckThreadTORRELIOJob is a separate validation step on name and
 * priority.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.DAO;

namespace JalvaTec.Services.Business.ThreadTORRELIOJob
{
	class ThreadTORRELIOJobServiceImpl : IThreadTORRELIOJobService, JalvaTec.Core.Service.IBusinessService
	{
        /// <summary>
        /// "1.0" picks the executors of the older DLL version, and GetNewThreadTORRELIOJob uses
        /// "2.0".
        /// </summary>
        public List<ThreadTORRELIOJobVO> GetThreadTORRELIOJob()
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.FindAllThreadTORRELIOJob("1.0");
            }
        }

        /// <summary>
        /// Uses the same "2.0" version string as FindAllNewThreadTORRELIOJobs. Both must change
        /// together.
        /// </summary>
        public List<ThreadTORRELIOJobVO> GetNewThreadTORRELIOJob()
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.FindAllThreadTORRELIOJob("2.0");
            }
        }

        /// <summary>
        /// This is a plain pass-through to the DAO. The ColdInstanceId variants below run the
        /// matching DAO queries for the other instance id, and the Has variants return only a bool.
        /// </summary>
        public List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByInstanceId(long instanceId)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.FindThreadTORRELIOJobsByInstanceId(instanceId);
            }
        }

        public List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByColdInstanceId(long instanceId)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.FindThreadTORRELIOJobsByColdInstanceId(instanceId);
            }
        }
        
        public bool HasThreadTORRELIOJobsByInstanceId(long instanceId)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.HasThreadTORRELIOJobsByInstanceId(instanceId);
            }
        }

        public bool HasThreadTORRELIOJobsByColdInstanceId(long instanceId)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.HasThreadTORRELIOJobsByColdInstanceId(instanceId);
            }
        }

        /// <summary>
        /// The caller picks the version string here; FindAllNewThreadTORRELIOJobs is the same query
        /// with "2.0" fixed.
        /// </summary>
        public DataSet FindAllThreadTORRELIOJobs(string dllVersion)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.GetThreadJob(InitField.iNumberOpt, dllVersion);
            }
        }

        public DataSet FindAllNewThreadTORRELIOJobs()
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.GetThreadJob(InitField.iNumberOpt, "2.0");
            }
        }

        public ThreadTORRELIOJobVO FindThreadTORRELIOJobById(int id)
        {
            DataSet ds = new DataSet();
            
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.FindThreadTORRELIOJobById(id);
            }
        }

        public DataSet FindTORRELIOJobsFromThread(int threadId)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                // Returns the thread's jobs as a raw DataSet. GetThreadTORRELIOJobList asks the
                // DAO for the same thread id as typed VOs, passing the same false flag.
                return jobDao.GetTorrelioJob(InitField.iNumberOpt, threadId, false);
            }
        }

        public List<TorrelioJobVO> GetThreadTORRELIOJobList(int threadId)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.GetTorrelioJobList(threadId, false);
            }
        }

        public void InsertThreadTORRELIOJob(ThreadTORRELIOJobVO thread)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                // The connection must be open before BeginTransaction, and the DAO receives the
                // transaction so its commands run inside it. If AddThreadJob throws, the commit is
                // skipped and the using block disposes the connection with the work uncommitted.
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);

                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

                jobDao.AddThreadJob(thread);

                provider.CommitTransaction(trans);
            }
        }

        public void UpdateThreadTORRELIOJob(ThreadTORRELIOJobVO thread)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                // Same open, begin and commit order as the insert; the cache step below runs only
                // once this commit has returned.
                IDbTransaction trans = provider.BeginTransaction(conn);

                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

                jobDao.SetThreadJob(thread);

                provider.CommitTransaction(trans);
            }

            // Executors with no connector instance (id 0 or less) are saved but never pushed to
            // the cache.
            if (thread.ConnectorInstanceId > 0)
            {
                // This clears ConnectorInstance on the caller's own object, before the clone is
                // taken.
                thread.ConnectorInstance = null;
                // Each job is repointed to a clone whose job list is empty. Going from a job to
                // its executor and back to its jobs therefore yields an empty list, while the
                // original thread, still holding its jobs, is what goes to the cache.
                ThreadTORRELIOJobVO newexecutor = (ThreadTORRELIOJobVO)thread.Clone();
                newexecutor.TorrelioJobs = new List<TorrelioJobVO>();
                // ForEach needs a non-null TorrelioJobs list, or this line throws after the
                // database commit.
                thread.TorrelioJobs.ForEach(x => x.ThreadTORRELIOJob = newexecutor);
                OutCacheUpdater.UpdateExecutor(thread);
            }
        }

        public void RemoveThreadTORRELIOJob(int threadId, long instanceId, string versionDll)
        {
            
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);
                IJobDAO jobDao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

                jobDao.RemoveThreadJob(threadId);

                provider.CommitTransaction(trans);
            }

            // The cache entry is removed only when both ids are positive, and versionDll is passed
            // through as given. The database row was already deleted in either case.
            if (instanceId > 0 && threadId > 0)
                 OutCacheUpdater.RemoveExecutor(threadId, instanceId, versionDll);
        }

        public void CheckThreadTORRELIOJob(ThreadTORRELIOJobVO thread)
        {
            if (string.IsNullOrEmpty(thread.name))
            {
                throw new BusinessException("O nome do executor deve estar preenchido");
            }

            // Priority must lie in 1 to 15 inclusive: 0 and 16 throw, while 1 and 15 pass.
            if (thread.jobPriority <= 0 || thread.jobPriority > 15)
            {
                throw new BusinessException("A prioridade deve ser um valor entre 1 e 15");
            }
        }
    }
}
