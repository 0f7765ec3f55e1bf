/*
 * Defines a processor queue: enqueue at the back or on top, dequeue one or a given quantity, check
 * for pending work, log idleness and refresh the job list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues
{
    /// <summary>
    /// Abstract Queue Manager, as AbstractQueueManager (015) implements it.
    /// </summary>
    public interface IAbstractQueueManager
    {
        void EnqueueOnTop(IProcessor processor);
        IProcessor Dequeue();
        IEnumerable<IProcessor> DequeueTop(int quantity);
        Boolean ExistProcess();
        void WriteIdleMessage(ILog log);
        void Enqueue(IProcessor processor);
        void UpdateJob(IList<TorrelioJobVO> jobs);
    }
}
