/*
 * Describes one pending batch being sent in parts. It holds the batch id and date, the processes
 * it contains, its job, its queue manager, a send flag and whether its emission type is normal or
 * SVC.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.DTO.SendPedingBatch
{
    public class PartialPendingBatchDTO
    {
        public string BatchId { get; set; }

        /// <summary>
        /// Null until assigned, since the constructor initializes only the emission-type flag.
        /// </summary>
        public IDictionary<long, PartialProcessDTO> DicProcess { get; set; }

        public DateTime LastLogEntry { get; set; }

        public TorrelioEletronicJobVO Job { get; set; }

        public DateTime BatchDate { get; set; }

        public IQueueManager QueueManager { get; set; }

        public bool IsNormalOrSVCTpEmis { get; set; }

        public bool Sended { get; set; }

        public PartialPendingBatchDTO()
        {
            // Defaults to true, so a batch counts as normal or SVC emission unless a caller clears
            // the flag.
            this.IsNormalOrSVCTpEmis = true;
        }
    }


    public class PartialProcessDTO
    {
        public long LogDocId { get; set; }
        public long ProcessId { get; set; }
    }
}
