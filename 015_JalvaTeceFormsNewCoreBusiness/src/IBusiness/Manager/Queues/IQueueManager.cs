/*
 * Acts as a queue itself while holding seven sub-queues, from ReceiveQueue to RetRecQueue, each
 * with the same IAbstractQueueManager contract.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues
{
    /// <summary>
    /// Queue Manager, as QueueManager (015) implements it.
    /// </summary>
    public interface IQueueManager : IAbstractQueueManager
    {
        /// <summary>
        /// Each sub-queue has a setter, so any of them can be replaced after the manager is built.
        /// </summary>
        JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager ReceiveQueue { get; set; }
        JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager ColdQueue { get; set; }
        JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager IntegrationQueue { get; set; }
        JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager ConsultIntegrationQueue { get; set; }
        JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager CanInuQueue { get; set; }
        JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager FilterQueue { get; set; }
        JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager RetRecQueue { get; set; }
        /// <summary>
        /// Takes the same job list as the inherited UpdateJob, offered for the whole set of queues.
        /// </summary>
        void UpdateJobsAllQueues(IList<TorrelioJobVO> jobs);
    }
}
