/*
 * Handles processors whose lots await sending, addressed by certificate name and connection ID. It
 * checks whether a connection hit its pending-lot limit, registers connections as online, enqueues
 * the next item and refreshes processors for a CTe job.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using Spring.Data.NHibernate.Support;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch
{
    /// <summary>
    /// Send Pending Batch Manager, as SendPendingBatchManager (015) implements it.
    /// </summary>
    public interface ISendPendingBatchManager
    {
        void Start();
        bool MaxPendingLotsHitted(string certificateName, int maxPendingLotsAllowed, long connectionId, string connectionName);
        void TryRegisterConnectionAsOnline(string certificateName, long connectionId, string connectionName);
        void EnqueueNext(string certificateName, long connectionId);
        /// <summary>
        /// Add also receives the output connection and certificate name that the other members key
        /// on.
        /// </summary>
        void Add(IProcessor processor, OutputConnectionVO outputConnection, string certificateName);
        void UpdateProcessorList(TorrelioCteJobVO job);
    }
}
