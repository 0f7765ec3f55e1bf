/*
 * Base for the queue-draining thread bodies; it keeps the executor manager whose QueueManager the
 * subclasses poll.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor.ProcessQueueThreads {
    public abstract class AbstractProcessQueue : IThreadManager {
        #region Fields
        protected AbstractExecutorManager _caller;
        #endregion Fields

        /// <summary>
        /// Default options leave parallelism unlimited; ProcessFilterQueue replaces them in Start.
        /// </summary>
        protected System.Threading.Tasks.ParallelOptions _parallelismOptions = new System.Threading.Tasks.ParallelOptions();

        #region Constructors
        public AbstractProcessQueue(AbstractExecutorManager caller) {
            _caller = caller;
        }

        #endregion Constructors

        public abstract void Start();
    }
}
