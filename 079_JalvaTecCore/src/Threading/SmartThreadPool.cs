namespace JalvaTec.Core.Threading
{
    public delegate object WorkItemCallback(object state);

    public delegate void WorkItemStateCallback(IWorkItemResult workItemResult);

    public enum WorkItemPriority
    {
        Lowest,
        BelowNormal,
        Normal,
        AboveNormal,
        Highest
    }

    /// <summary>
    /// Named worker pool: up to maxWorkerThreads run the queued work items, minWorkerThreads stay
    /// alive, and extra workers end after idleTimeout milliseconds without work.
    /// </summary>
    public class SmartThreadPool : Amib.Threading.SmartThreadPool
    {
        public SmartThreadPool(int idleTimeout, int maxWorkerThreads, int minWorkerThreads, string threadPoolName)
            : base(new Amib.Threading.STPStartInfo
            {
                IdleTimeout = idleTimeout,
                MaxWorkerThreads = maxWorkerThreads,
                MinWorkerThreads = minWorkerThreads,
                ThreadPoolName = threadPoolName
            })
        {
        }

        public void QueueWorkItem(WorkItemCallback callback, object state)
        {
            QueueWorkItem(() => callback(state));
        }
    }
}
