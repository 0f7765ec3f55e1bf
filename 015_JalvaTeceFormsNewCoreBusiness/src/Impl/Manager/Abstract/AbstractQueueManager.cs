/*
 * Keeps a queue of processors that producers fill and workers drain. Enqueue and EnqueueOnTop
 * pause 25 ms and then add under a lock on the queue. Dequeue and DequeueTop remove under the same
 * lock and stamp _lastDequeue. Errors in these calls are logged through QueueHelper instead of
 * thrown, so removal calls return null on failure. WriteIdleMessage reports idleness from the
 * dequeue time, and UpdateJob installs a new job list, dropping queued work whose job is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using log4net;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract
{
    /// <summary>
    /// Representa uma classe abstrata para as filas de processamento.
    /// </summary>
    public abstract class AbstractQueueManager : IAbstractQueueManager
    {
        /// <summary>
        /// Every member except ExistProcess locks on this queue object itself.
        /// </summary>
        protected Queue<IProcessor> _processors;
        public Boolean MountLotsByFile = false;
        /// <summary>
        /// Both timestamps start at construction, so with no dequeues the first idle message can
        /// appear ten minutes after the manager is created.
        /// </summary>
        protected DateTime _lastWriteMessage = DateTime.UtcNow;
        protected DateTime _lastDequeue = DateTime.UtcNow;

        public AbstractQueueManager()
        {
            _processors = new Queue<IProcessor>();
        }

        #region Metodos
        public void Enqueue(IProcessor processor)
        {
            if (processor.Name == "")
                return;

            try
            {
                // The pause happens before the lock is taken, so it slows the producer without
                // holding up consumers.
                HandleQueueSleep();
                lock (_processors)
                {
                    _processors.Enqueue(processor);
                }
            }
            catch (Exception ex)
            {
                QueueHelper.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
        }

        public void EnqueueOnTop(IProcessor processor)
        {
            try
            {
                HandleQueueSleep();
                lock (_processors)
                {
                    _processors.EnqueueOnTop(processor);
                }
            }
            catch (Exception ex)
            {
                QueueHelper.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
        }

        /// <summary>
        /// On an empty queue Queue.Dequeue throws; the exception is logged, _lastDequeue is left
        /// unchanged and null is returned, so callers must check for null.
        /// </summary>
        public IProcessor Dequeue()
        {
            IProcessor processor = null;
            try
            {
                lock (_processors)
                {
                    processor = _processors.Dequeue();
                    _lastDequeue = DateTime.UtcNow;
                }
            }
            catch (Exception ex)
            {
                QueueHelper.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
            return processor;
        }

        /// <summary>
        /// Returns null when the removal throws; the timestamp is only updated on success.
        /// </summary>
        public IEnumerable<IProcessor> DequeueTop(int quantity)
        {
            IEnumerable<IProcessor> processors = null;
            try
            {
                lock (_processors)
                {
                    processors = _processors.DequeueChunk(quantity);
                    _lastDequeue = DateTime.UtcNow;
                }
            }
            catch (Exception ex)
            {
                QueueHelper.LogException(null, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
            return processors;
        }

        public Boolean ExistProcess()
        {
            // Reads Count without taking the lock, so the answer can already be outdated when
            // Dequeue runs.
            return (_processors.Count > 0);
        }

        public void WriteIdleMessage(ILog log)
        {
            DateTime current = DateTime.UtcNow;
            TimeSpan span = current.Subtract(_lastDequeue);
            // Logs at most once per ten minutes while idle: with 12 minutes since the last dequeue
            // and 11 since the last message, it logs 12 and resets the message time; with 15 and
            // 3, nothing is logged.
            if (span.TotalMinutes > 10)
            {
                if (current.Subtract(_lastWriteMessage).TotalMinutes > 10)
                {
                    log.InfoFormat("Sem processamento a {0} minutos", (Int64)span.TotalMinutes);
                    _lastWriteMessage = current;
                }
            }
        }

        private void HandleQueueSleep()
        {
            Thread.Sleep(25);
        }
        #endregion

        public void UpdateJob(IList<TorrelioJobVO> jobs)
        {
            // This locks _processors, so it is serialized against Enqueue and Dequeue.
            lock (_processors)
            {
                var jobIds = jobs.Select(y => y.Id).ToArray();
                // Processors with no job are kept; only those whose job id is missing from the new
                // list are removed.
                var processorsToRemove = _processors?.Where(processor => processor.ProcessorData.TorrelioJob != null && !processor.ProcessorData.TorrelioJob.Id.IsIn(jobIds))?.ToList();

                if (processorsToRemove != null && processorsToRemove.Count > 0)
                {
                    // The queue is rebuilt from the survivors in their old order, since Queue
                    // cannot remove an arbitrary item.
                    var remaining = _processors.Where(processor => !processorsToRemove.Contains(processor)).ToList();
                    _processors.Clear();
                    remaining.ForEach(x => _processors.Enqueue(x));
                }
                // Each remaining processor is given the job object from the new list that has the
                // same id, so later work sees the updated job settings.
                _processors?.ForEach(processor =>
                {
                    var job = jobs.Where(y => y.Id == processor.ProcessorData.TorrelioJob?.Id).FirstOrDefault();

                    processor.ProcessorData.TorrelioJob = job;

                    // For electronic send DTOs the job is also set through the derived type and
                    // passed down to every child processor in DicProcessors.
                    if (processor.ProcessorData is EletronicSendProcessorDTO)
                    {
                        (processor.ProcessorData as EletronicSendProcessorDTO).TorrelioJob = job;

                        var childProcessors = (processor.ProcessorData as EletronicSendProcessorDTO).DicProcessors;
                        childProcessors?.Values?.ForEach(x => x.ProcessorData.TorrelioJob = job);
                    }
                });
            }
        }
    }
}
