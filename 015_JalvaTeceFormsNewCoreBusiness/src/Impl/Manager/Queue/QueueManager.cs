/*
 * Is a queue manager through AbstractQueueManager and also holds several further queue managers,
 * each exposed through an interface-typed property. UpdateJobsAllQueues passes one job list to
 * this queue and then to each sub-queue that has been assigned. The setters accept the interface
 * but store the concrete class, so each property takes only its own matching queue type or null.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue
{
    public class QueueManager : JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.AbstractQueueManager, JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IQueueManager
    {
        /// <summary>
        /// Backing fields hold concrete subclasses, so the casts in the setters decide what can be
        /// stored.
        /// </summary>
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ReceiveQueueManager _receiveQueue;
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ColdQueueManager _coldQueue;
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.IntegrationQueueManager _integrationQueue;
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ConsultIntegrationQueueManager _consultIntegrationQueue;
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.CanInuQueueManager _canInuQueue;
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.FilterQueueManager _filterQueue;
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.AuthSendQueueManager _authSendQueue;
        private JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.RetRecQueueManager _retRecQueue;

        /// <summary>
        /// The setter casts to ReceiveQueueManager, so null is stored as is and any other
        /// implementation throws InvalidCastException. The same rule holds for each property below.
        /// </summary>
        public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager ReceiveQueue
        {
            get { return _receiveQueue;}
            set { this._receiveQueue = (JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ReceiveQueueManager) value; }
        }

        public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager ColdQueue
        {
            get { return _coldQueue;}
            set { this._coldQueue = (JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ColdQueueManager) value; }
        }

        public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager IntegrationQueue
        {
            get { return _integrationQueue;}
            set { this._integrationQueue = (JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.IntegrationQueueManager) value; }
        }

        public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager ConsultIntegrationQueue
        {
            get { return _consultIntegrationQueue;}
            set { this._consultIntegrationQueue = (JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ConsultIntegrationQueueManager) value; }
        }

        public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager CanInuQueue
        {
            get { return _canInuQueue;}
            set { this._canInuQueue = (JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.CanInuQueueManager) value; }
        }

        public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager FilterQueue
        {
            get { return _filterQueue;}
            set { this._filterQueue = (JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.FilterQueueManager) value; }
        }

        public JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IAbstractQueueManager RetRecQueue
        {
            get { return _retRecQueue;}
            set { this._retRecQueue = (JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.RetRecQueueManager) value; }
        }

        /// <summary>
        /// This queue is updated first, then Cold, RetRec, CanInu, Integration, ConsultIntegration,
        /// Receive and Filter in that order. Each receives the same list instance.
        /// </summary>
        public void UpdateJobsAllQueues(IList<TorrelioJobVO> jobs)
        {
            // Calls the inherited UpdateJob, so this object tracks the job list as a queue in its
            // own right.
            this.UpdateJob(jobs);
            // A sub-queue left unassigned is skipped by the null-conditional call instead of
            // throwing.
            this.ColdQueue?.UpdateJob(jobs);
            this.RetRecQueue?.UpdateJob(jobs);
            this.CanInuQueue?.UpdateJob(jobs);
            this.IntegrationQueue?.UpdateJob(jobs);
            this.ConsultIntegrationQueue?.UpdateJob(jobs);
            this.ReceiveQueue?.UpdateJob(jobs);
            this.FilterQueue?.UpdateJob(jobs);
        }

        private object _lockObject = new object();
    }
}
