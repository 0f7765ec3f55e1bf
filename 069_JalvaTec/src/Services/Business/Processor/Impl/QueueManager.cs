/*
 * Keeps pending IProcessor tasks in a list that works as a first-in, first-out queue, and lets
 * callers put urgent tasks at the front. Enqueue calls pause the caller briefly unless the task is
 * an integration or filter processor. Every change to the list happens under a lock on the list
 * itself. One instance can hold other named queues so a new job list reaches all of them at once:
 * tasks whose job is gone are dropped, and the rest get refreshed job objects. Errors in queue
 * operations go to the management log instead of being thrown.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;

namespace JalvaTec.Services.Business.Processor.Impl
{
    public class QueueManager
    {
        public bool MountLotsByFile = false;
        /// <summary>
        /// UpdateJobsAllQueues is the only shown code that uses these sibling queue references, and
        /// it skips any that are null.
        /// </summary>
        public QueueManager ColdQueue;
        public QueueManager FDFQueue;
        public QueueManager PrintQueue;
        public QueueManager RetRecQueue;
        public QueueManager CanInuQueue;
        public QueueManager AdjustQueue;
        public QueueManager IntegrationQueue;
        public QueueManager ConsultIntegrationQueue;
        public QueueManager AuditingQueue;
        public QueueManager ReceiveQueue;
        public QueueManager ConsultNotClosedQueue;
        public FilterQueueManager FilterQueue;

        private DateTime _lastWriteMessage = DateTime.UtcNow;
        /// <summary>
        /// Set at construction and again on each successful dequeue, so WriteIdleMessage measures
        /// idle time from the later of the two.
        /// </summary>
        private DateTime _lastDequeue = DateTime.UtcNow;

        /// <summary>
        /// Index 0 is the next task Dequeue returns, and the list is also the lock object for every
        /// change.
        /// </summary>
        private List<IProcessor> _processorsQueue = new List<IProcessor>();

        public void Enqueue(IProcessor processor)
        {
            try
            {
                // The pause comes before the lock is taken, so it slows only the producer and does
                // not block other threads on the list.
                HandleQueueSleep(processor);
                lock (_processorsQueue)
                {
                    _processorsQueue.Add(processor);
                }
            }
            catch (Exception ex)
            {
                HelperXml.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
        }

        public void EnqueueOnTop(IProcessor processor)
        {
            try
            {
                HandleQueueSleep(processor);
                lock (_processorsQueue)
                {
                    _processorsQueue.Insert(0, processor);
                }
            }
            catch (Exception ex)
            {
                HelperXml.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
        }

        public void EnqueueOnTop(List<IProcessor> processors)
        {
            try
            {
                // An empty list makes this index throw. The exception is caught, and nothing is
                // logged because the loop below has no items.
                HandleQueueSleep(processors[0]);
                lock (_processorsQueue)
                {
                    // InsertRange keeps the batch order. Inserting [a, b] in front of [x] gives
                    // [a, b, x], so a is dequeued first.
                    _processorsQueue.InsertRange(0, processors);
                }
            }
            catch (Exception ex)
            {
                foreach (var processor in processors)
                    HelperXml.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
        }

        public IProcessor Dequeue()
        {
            IProcessor processor = null;

            try
            {
                lock (_processorsQueue)
                {
                    // On an empty list this index throws, and the exception is logged. The method
                    // then returns null, so null means nothing was taken.
                    processor = _processorsQueue[0];
                    _processorsQueue.RemoveAt(0);

                    _lastDequeue = DateTime.UtcNow;
                }
            }
            catch (Exception ex)
            {
                HelperXml.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }

            return processor;
        }

        public Boolean ExistProcess()
        {
            return _processorsQueue.Count > 0;
        }

        public void WriteIdleMessage(log4net.ILog log)
        {
            DateTime now = DateTime.UtcNow;
            TimeSpan timeSpan = now.Subtract(_lastDequeue);

            // Both gaps must exceed ten minutes, which throttles the message. Idle for 25 minutes,
            // with the last message 11 minutes ago, logs 25, and nothing more is logged until ten
            // more minutes pass.
            if (timeSpan.TotalMinutes > 10 && now.Subtract(_lastWriteMessage).TotalMinutes > 10)
            {
                log.InfoFormat("Sem processamento a {0} minutos", (long)timeSpan.TotalMinutes);
                _lastWriteMessage = now;
            }
        }

        /// <summary>
        /// atenção, essa dependencia de tempo por processor não é a ideal
        /// o certo é cada classe controlar seus tempos.
        /// </summary>
        private void HandleQueueSleep(IProcessor processor)
        {
            //aceita integração 
            if (processor is IntegrationProcessor || processor is FilterProcessor)
                return;


            // Every other processor type adds this 25 ms delay to each enqueue call.
            System.Threading.Thread.Sleep(25);

        }

        public void UpdateJobsAllQueues(List<eForms.VO.Job.TorrelioJobVO> jobs)
        {
            // This queue's own list is refreshed first, then each linked queue in turn.
            UpdateJob(jobs);
            ColdQueue?.UpdateJob(jobs);
            FDFQueue?.UpdateJob(jobs);
            PrintQueue?.UpdateJob(jobs);
            RetRecQueue?.UpdateJob(jobs);
            CanInuQueue?.UpdateJob(jobs);
            AdjustQueue?.UpdateJob(jobs);
            IntegrationQueue?.UpdateJob(jobs);
            ConsultIntegrationQueue?.UpdateJob(jobs);
            AuditingQueue?.UpdateJob(jobs);
            ReceiveQueue?.UpdateJob(jobs);
            FilterQueue?.UpdateJob(jobs);
            // ConsultNotClosedQueue is refreshed only when the central configuration marks this as
            // a central environment.
            if(GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                ConsultNotClosedQueue?.UpdateJob(jobs);
        }

        private void UpdateJob(List<eForms.VO.Job.TorrelioJobVO> jobs)
        {
            lock (_processorsQueue)
            {
                var jobIds = jobs.Select(y => y.id).ToArray();

                // Tasks belonging to none of the given jobs are dropped. Tasks with no job are
                // kept.
                _processorsQueue?.RemoveAll(processor => processor.ProcessorData.TorrelioJob?.id.IsIn(jobIds) == false);

                // Each processor left in the list gets the matching job object from the new list,
                // so later reads see the refreshed job data.
                _processorsQueue?.ForEach(delegate (IProcessor processor)
                {
                    var job = jobs.Where(y => y.id == processor.ProcessorData.TorrelioJob?.id).FirstOrDefault();

                    processor.ProcessorData.TorrelioJob = job;

                    if (processor.ProcessorData is EletronicSendVO)
                    {
                        ((EletronicSendVO)processor.ProcessorData).TorrelioJob = job;

                        var dicProcessors = ((EletronicSendVO)processor.ProcessorData).DicProcessors;

                        if (dicProcessors == null)
                            return;

                        // Nested processors in the dictionary get the same job as the processor
                        // that holds them.
                        dicProcessors.Values.ForEach(x => x.ProcessorData.TorrelioJob = job);
                    }
                });
            }
        }
    }
}
