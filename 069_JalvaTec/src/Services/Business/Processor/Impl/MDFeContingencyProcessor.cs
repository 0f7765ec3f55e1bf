/*
 * Sends an MDFe lot over the job's output connection. On success it asks the shared pending-lot
 * manager to enqueue the next lot for the same certificate and connection id; on failure it
 * registers this processor there, with the connection and certificate name.
 */
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using System;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.MDFeSend;
namespace JalvaTec.Services.Business.Processor.Impl
{
    public class MDFeContingencyProcessor : AbstractProcessor, IProcessor
    {
        private MDFeProcessorVO processor;
        private MdfeConnectionVO connection;
        public MDFeContingencyProcessor(ProcessorVO processorVO) : base(processorVO) { }
        public void Process()
        {
            this.processor = (MDFeProcessorVO)_processorVO;
            // The connection is read only on the first call and reused by later Process calls on
            // this instance.
            if (connection == null)
            {
                this.connection = (MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            }
            MDFeSendManager send = new MDFeSendManager();
            // SendLot's boolean result alone picks which manager call follows.
            if (send.SendLot(this.processor, this.connection))
                SendPendingLotsManager.Instance.EnqueueNext(_processorVO.TorrelioJob.CertName, this.connection.id);
            else
                SendPendingLotsManager.Instance.Add(this, this.connection, _processorVO.TorrelioJob.CertName);
        }

        public void Recovery(Exception ex)
        {
        }

        public string Name => "MDFeContingency";
        
    }
}
