/*
 * Sends one batch over an output connection chosen by the subclass and passes the outcome to a
 * pending-batch manager. Process gets the connection from the subclass, obtains the manager as a
 * monitored thread and resolves a batch processor from the Spring context. A successful send
 * queues the next work for the job's certificate and connection. A failed send registers this
 * processor with the manager instead.
 */
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.ServicesManager;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractContingencyProcessor : AbstractProcessor, IContingencyProcessor
    {
        protected IOutputConnectionHelper _outputConnectionManager = null;

        public AbstractContingencyProcessor(ProcessorDTO processorDTO)
            : base(processorDTO)
        {
        }

        public override void Process()
        {

            OutputConnectionVO connection = GetOutputConnection();

            ISendPendingBatchManager sendPendingBatchManager = (ISendPendingBatchManager)ConnectorServiceThreadManager.Instance
                .CreateMonitoredThread("SendPendingBatchManager", "GLP", ThreadPriority.Normal, true, null);

            // The processor is looked up by the fixed name "CTeBatchProcessor", with the DTO and
            // connection passed as arguments, so subclasses do not pick it here.
            IBatchProcessor batchProcessor = (IBatchProcessor)SpringContextManager.Instance.GetObject("CTeBatchProcessor", new object[] { this._processorDTO, connection });

            if (batchProcessor.SendBatch())
            {
                // The cast with "as" yields null when the job is not a TorrelioEletronicJobVO, and
                // reading CertficateName then throws.
                sendPendingBatchManager.EnqueueNext(((object)this._processorDTO.TorrelioJob as TorrelioEletronicJobVO).CertficateName, connection.Id);
                // On success the connection is also offered for removal from the unstable list,
                // keyed by its id and the certificate name.
                UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.Id, ((object)this._processorDTO.TorrelioJob as TorrelioEletronicJobVO).CertficateName, "1", false);
            }
            else
            {
                // On failure this processor is registered together with its connection and
                // certificate name.
                sendPendingBatchManager.Add(this, connection, ((object)this._processorDTO.TorrelioJob as TorrelioEletronicJobVO).CertficateName);
            }

        }

        public abstract IBatchProcessor GetBatchProcessor();
        /// <summary>
        /// Process calls this first, and the Id of the returned connection keys both the queueing
        /// call and the unstable-connection call.
        /// </summary>
        public abstract OutputConnectionVO GetOutputConnection();
    }
}
