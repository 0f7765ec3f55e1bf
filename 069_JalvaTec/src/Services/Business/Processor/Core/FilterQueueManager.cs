/*
 * Holds processors in a first-in, first-out queue, with enqueue, dequeue and the job refresh all
 * guarded by one lock object. UpdateJob removes queued processors whose job is not in a supplied
 * job list and rebinds the rest to the new job objects, so later Dequeue calls return processors
 * that carry current job data.
 */
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class FilterQueueManager
    {
        public FilterQueueManager() { }

        private Queue<IProcessor> _processorsQueue = new Queue<IProcessor>();
        /// <summary>
        /// Shared monitor for Enqueue, Dequeue and UpdateJob. UpdateJob replaces the queue
        /// reference, so the lock has to be on this separate object rather than on the queue.
        /// </summary>
        private object _lockObject = new object();
        public void Enqueue(IProcessor processor)
        {
            try
            { 
                lock (_lockObject)
                {
                    _processorsQueue.Enqueue(processor);
                }
            }
            catch (Exception ex)
            {
                HelperXml.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
        }
        /// <summary>
        /// Queue&lt;T&gt;.Dequeue throws on an empty queue. That exception is caught and logged
        /// here, so the caller gets null back instead.
        /// </summary>
        public IProcessor Dequeue()
        {
            IProcessor processor = null;
            try
            {
                
                lock (_lockObject)
                {
                    processor =
                        _processorsQueue.Dequeue();
                }
            }
            catch (Exception ex)
            {
                HelperXml.LogException(processor, ex, LogFactory.Instance.GetLogger(LogFactory.ManagementLog), true);
            }
            
            return processor;
        }
        public bool ExistProcess()
        {
            return _processorsQueue.Count > 0;
        }
        public void UpdateJob(List<TorrelioJobVO> jobs)
        {
            var jobIds = jobs.Select(y => y.id).ToArray();
            lock (_lockObject)
            {
                // Example: with queued processors for jobs 1, 2 and 3 and a list holding ids 2 and
                // 3, only the processors for 2 and 3 remain, in their original order. Processors
                // with no job or a null job id are dropped.
                _processorsQueue = new Queue<IProcessor>(_processorsQueue.Where(x => x.ProcessorData.TorrelioJob?.id != null && x.ProcessorData.TorrelioJob.id.IsIn(jobIds)).ToList());
                // Each remaining processor gets the first job object in the list with its id, so
                // duplicate ids in the list resolve to the earliest entry.
                _processorsQueue.ForEach(x => x.ProcessorData.TorrelioJob = jobs.Where(y => y.id == x.ProcessorData.TorrelioJob.id)?.FirstOrDefault());
            }
        }
    }
}
