/*
 * Declares the business-service contract for entry executors. It reads them by id, by instance or
 * by cold instance, and lists an executor's jobs as a DataSet, a typed list or ids. It also
 * inserts, updates, checks and removes them.
 */
using System;
using JalvaTec.Core.Service;  
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;
using JalvaTec.eForms.VO.EntryExecutor;
using System.Data;

namespace JalvaTec.eForms.Services.Business.EntryExecutor
{
    public interface IEntryExecutorService : IBusinessService
    {
        List<EntryExecutorVO> GetEntryExecutors();
        List<EntryExecutorVO> FindExecutorsByInstanceId(Int64 instanceId);

        DataSet FindAllEntryExecutors();

        EntryExecutorVO FindExecutorById(int id);

        DataSet FindTORRELIOJobsFromExecutor(int executorId);

        List<TorrelioJobVO> GetTorrelioEntryJobList(int executorId);
      
        void InsertEntryExecutor(EntryExecutorVO thread);
    
        void UpdateEntryExecutor(EntryExecutorVO thread);

        /// <summary>
        /// Executor ids are int here, while instance ids are Int64, as in
        /// FindExecutorsByInstanceId.
        /// </summary>
        void RemoveEntryExecutor(int threadId, Int64 instanceId);

        void CheckEntryExecutor(EntryExecutorVO thread);

        List<EntryExecutorVO> FindEntryExecutorsByColdInstanceId(Int64 id);

        /// <summary>
        /// Returns only the job ids for an executor, as a counterpart to GetTorrelioEntryJobList.
        /// </summary>
        List<Int64> GetTorrelioEntryJobIdList(int executorId);
    }
}
