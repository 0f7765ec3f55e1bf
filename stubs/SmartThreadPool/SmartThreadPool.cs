// Stand-in for the SmartThreadPool library (namespace Amib.Threading, not served): a worker pool
// that grows up to MaxWorkerThreads, keeps MinWorkerThreads alive, lets extra workers end after
// IdleTimeout ms, and can wait for idle or be shut down.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    public delegate object WorkItemCallback(object state);

    public class STPStartInfo
    {
        public int IdleTimeout { get; set; } = 60000;
        public int MaxWorkerThreads { get; set; } = 25;
        public int MinWorkerThreads { get; set; } = 0;
        public string ThreadPoolName { get; set; } = "SmartThreadPool";
    }

    public class SmartThreadPool : IDisposable
    {
        private readonly STPStartInfo _startInfo;
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly object _lock = new object();
        private int _threads;
        private int _inUse;
        private bool _shutdown;

        public SmartThreadPool() : this(new STPStartInfo()) { }

        public SmartThreadPool(int idleTimeout, int maxWorkerThreads, int minWorkerThreads)
            : this(new STPStartInfo { IdleTimeout = idleTimeout, MaxWorkerThreads = maxWorkerThreads, MinWorkerThreads = minWorkerThreads })
        {
        }

        public SmartThreadPool(STPStartInfo startInfo)
        {
            _startInfo = startInfo;
        }

        /// <summary>Work items queued and not yet taken by a worker.</summary>
        public int WaitingCallbacks
        {
            get { lock (_lock) return _queue.Count; }
        }

        /// <summary>Workers running a work item now.</summary>
        public int InUseThreads
        {
            get { lock (_lock) return _inUse; }
        }

        public int ActiveThreads
        {
            get { lock (_lock) return _threads; }
        }

        public void QueueWorkItem(Action action)
        {
            lock (_lock)
            {
                if (_shutdown)
                    throw new InvalidOperationException("The thread pool " + _startInfo.ThreadPoolName + " has been shut down.");
                _queue.Enqueue(action);
                if (_threads - _inUse < _queue.Count && _threads < Math.Max(1, _startInfo.MaxWorkerThreads))
                {
                    _threads++;
                    var thread = new Thread(Work) { IsBackground = true, Name = _startInfo.ThreadPoolName + "#" + _threads };
                    thread.Start();
                }
                Monitor.PulseAll(_lock);
            }
        }

        public void QueueWorkItem(WorkItemCallback callback, object state)
        {
            QueueWorkItem(() => callback(state));
        }

        /// <summary>Blocks until the queue is empty and no worker is busy.</summary>
        public void WaitForIdle()
        {
            lock (_lock)
            {
                while (_queue.Count > 0 || _inUse > 0)
                    Monitor.Wait(_lock);
            }
        }

        /// <summary>Drops the queued items and lets the workers end; no new work is taken.</summary>
        public void Shutdown()
        {
            lock (_lock)
            {
                _shutdown = true;
                _queue.Clear();
                Monitor.PulseAll(_lock);
            }
        }

        public void Dispose()
        {
            Shutdown();
        }

        private void Work()
        {
            while (true)
            {
                Action action;
                lock (_lock)
                {
                    while (_queue.Count == 0 && !_shutdown)
                    {
                        if (!Monitor.Wait(_lock, _startInfo.IdleTimeout) && _queue.Count == 0 && _threads > _startInfo.MinWorkerThreads)
                        {
                            _threads--;
                            return;
                        }
                    }
                    if (_shutdown)
                    {
                        _threads--;
                        Monitor.PulseAll(_lock);
                        return;
                    }
                    action = _queue.Dequeue();
                    _inUse++;
                }
                try
                {
                    action();
                }
                catch
                {
                    // A failing work item does not end its worker.
                }
                finally
                {
                    lock (_lock)
                    {
                        _inUse--;
                        Monitor.PulseAll(_lock);
                    }
                }
            }
        }
    }
}
