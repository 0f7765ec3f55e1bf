/*
 * Sends electronic documents in batches for a job. Processors are added as lists, and batches are
 * built and sent per output connection and send kind. CTe-job members update the job or stop its
 * send threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch
{
    /// <summary>
    /// Batch Queue Manager, as AbstractBatchQueueManager (015) implements it.
    /// </summary>
    public interface IBatchQueueManager
    {
        void AddProcessorsList(List<IProcessor> processors);
        void VerifyAbortToContingencyTypes(TorrelioEletronicJobVO job);
        void KillAllCTeSendThreads(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO job);
        void UpdateJob(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO job);
        /// <summary>
        /// The list is passed by ref, so the method may replace the caller's list reference, not
        /// only change its contents.
        /// </summary>
        void CreateAndSendBatch(JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO job, EletronicOutputConnectionVO connection, SendProcessKindEnum kind, ref List<IProcessor> list);
        bool ConnectionIsOffline(DateTime lastOfflineMessage, EletronicOutputConnectionVO connection);
        bool HasPendingProcess(SendProcessKindEnum processKind);
    }
}
