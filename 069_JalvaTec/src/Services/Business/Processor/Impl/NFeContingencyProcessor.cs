/*
 * Sends an NF-e lot for a contingency processor. The output connection is chosen from a type
 * character in the first identifier, and the lot is sent through NFeSendManager. On success,
 * SendPendingLotsManager is asked for the next pending lot on the same certificate and connection,
 * and the connection's unstable mark is cleared if possible. On failure, this processor is handed
 * to SendPendingLotsManager for a later send.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.NFeSend;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;

namespace JalvaTec.Services.Business.Processor.Impl
{
    public class NFeContingencyProcessor : AbstractProcessor, IProcessor
    {
        private NFeProcessorVO processor;
        /// <summary>
        /// Resolved on the first Process call and reused afterward.
        /// </summary>
        private NfeConnectionVO connection;

        public NFeContingencyProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        public void Process()
        {
            this.processor = (NFeProcessorVO)this._processorVO;
            // Reads index 37 of the first identifier as is, without removing any key prefix. "6"
            // or "7" selects an SVC connection of that number, falling back to the link's output
            // connection.
            string type = this.processor.IdentifyList[0].Substring(37, 1);

            if (connection == null)
            {
                if (type.IsIn("6", "7"))
                    connection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(type), ((TorrelioNfeJobVO)this.processor.TorrelioJob).SVCConnection) ?? _processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
                else
                {
                    connection = _processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
                }
            }

            NFeSendManager manager = new NFeSendManager();
            if (manager.SendLot(this.processor, this.connection))
            {
                SendPendingLotsManager.Instance.EnqueueNext(_processorVO.TorrelioJob.CertName, connection.id);
                JalvaTec.eForms.ServicesManager.UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.id, this.processor.TorrelioJob.CertName, "1", false);
            }
            else
            {
                SendPendingLotsManager.Instance.Add(this, connection, _processorVO.TorrelioJob.CertName);
            }
        }

        public void Recovery(Exception ex)
        {}

        public string Name
        {
            get { return "NFeContingency"; }
        }        
    }
}
