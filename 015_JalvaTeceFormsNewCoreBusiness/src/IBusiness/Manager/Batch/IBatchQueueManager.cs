using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch
{
    /// <summary>
    /// Batch Queue Manager, as AbstractBatchQueueManager (015) implements it.
    /// </summary>
    public interface IBatchQueueManager
    {
        ILog Log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
        List<IProcessor> NormalProcessorsList = new List<IProcessor>();
        List<IProcessor> NormalInsertedInBatchProcessorsList = new List<IProcessor>();
        List<IProcessor> ContingencyProcessorsList = new List<IProcessor>();
        List<IProcessor> NormalCurrentProcessorList = new List<IProcessor>();
        List<IProcessor> NormalInsertedInBatchCurrentProcessorList = new List<IProcessor>();
        List<IProcessor> ContingencyCurrentProcessorList = new List<IProcessor>();
        object LockNormal = new object();
        object LockNormalInsertedInBatch = new object();
        object LockContingency = new object();
        void AddProcessorsList(List<IProcessor> processors);
        void VerifyAbortToContingencyTypes(TorrelioEletronicJobVO job);
        void KillAllCTeSendThreads(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO job);
        void UpdateJob(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO job);
        void CreateAndSendBatch(JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO job, EletronicOutputConnectionVO connection, SendProcessKindEnum kind, ref List<IProcessor> list);
        bool ConnectionIsOffline(DateTime lastOfflineMessage, EletronicOutputConnectionVO connection);
        bool HasPendingProcess(SendProcessKindEnum processKind);
    }
}
