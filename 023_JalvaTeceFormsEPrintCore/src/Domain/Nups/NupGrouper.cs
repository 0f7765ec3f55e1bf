/*
 * Pairs n-up files. The first file queued starts a timer of nupWaitTime seconds. A second file
 * arriving before the timer elapses triggers NupWaitTimeHandler at once with both; if the timer
 * elapses first, the lone file is sent. The handler receives the list of files as its sender
 * argument and must be set before files arrive.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace JalvaTec.eForms.EPrint.Core.Domain.Nups
{
    public class NupGrouper
    {
        private Queue<NupFile> _files;
        private Timer _timer;
        /// <summary>
        /// The lock is static, so every NupGrouper instance shares it, and handlers run while it is
        /// held.
        /// </summary>
        private static object _lockQueue = new object();

        public virtual string Name { get; set; }

        public virtual EventHandler NupWaitTimeHandler { get; set; }

        public NupGrouper(string grouperName, int nupWaitTime)
        {
            this.Name = grouperName;
            // Seconds are converted to milliseconds, so 5 becomes 5000; the timer rejects zero or
            // negative intervals.
            this._timer = new Timer(nupWaitTime * 1000);
            this._timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            _files = new Queue<NupFile>();
        }

        public virtual void Enqueue(NupFile file)
        {
            lock (_lockQueue)
            {
                // HandleEvent drains the queue, so it holds at most one file between calls.
                if (this._files.Count == 0)
                {
                    _files.Enqueue(file);
                    this._timer.Start();
                }
                else if (this._files.Count == 1)
                {
                    _files.Enqueue(file);
                    this.HandleEvent();
                }
            }
        }

        private void HandleEvent()
        {
            // Stopping the timer first keeps it from firing again for files already handed out.
            this._timer.Stop();
            var files = this.GetFileList();
            this.NupWaitTimeHandler.Invoke(files, new EventArgs());
        }

        /// <summary>
        /// Runs on a timer thread and takes _lockQueue, so it is serialized with Enqueue.
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_lockQueue)
            {
                if (this._files.Count > 0)
                {
                    this.HandleEvent();
                }
            }
        }

        private List<NupFile> GetFileList()
        {
            List<NupFile> files = new List<NupFile>();
            while (this._files.Count > 0)
            {
                files.Add(this._files.Dequeue());
            }

            return files;
        }
    }
}
