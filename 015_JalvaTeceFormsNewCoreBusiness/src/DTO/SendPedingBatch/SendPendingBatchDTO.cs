/*
 * Tracks the pending-batch sending for one connection: when it started, the batch currently being
 * processed and the queue of batches still waiting.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.DTO.SendPedingBatch
{
    public class SendPendingBatchDTO
    {
        public DateTime StartTime { get; set; }

        public long ConnectionId { get; set; }

        public PartialPendingBatchDTO BatchInProcessing { get; set; }

        public List<PartialPendingBatchDTO> PendingBatches { get; set; }

        public SendPendingBatchDTO()
        {
            // The pending list starts empty, never null, while BatchInProcessing starts null.
            this.PendingBatches = new List<PartialPendingBatchDTO>();
        }
    }
}
