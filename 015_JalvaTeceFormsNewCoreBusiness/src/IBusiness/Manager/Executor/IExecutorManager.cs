/*
 * Controls one executor: Start and Stop, loading file entries, and creating a filter processor for
 * a found file with its job. It also exposes the executor's queue manager, jobs and recovery
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Executor
{
    /// <summary>
    /// Executor Manager, as AbstractExecutorManager (015) implements it.
    /// </summary>
    public interface IExecutorManager
    {
        IQueueManager QueueManager { get; }
        ExecutorVO Executor { get; }
        /// <summary>
        /// InRecovery is read-only here, so only the implementation changes it.
        /// </summary>
        bool InRecovery { get; }
        void LoadFileEntries();
        void UpdateExecutor(ExecutorVO updatedExecutor);
        void Stop();
        void CreateFilterProcessor(string foundFile, TorrelioJobVO torrelioJob);
        IList<TorrelioJobVO> TORRELIOJobs { get; }
        string ExecutorName { get; }
        void Start();
    }
}
