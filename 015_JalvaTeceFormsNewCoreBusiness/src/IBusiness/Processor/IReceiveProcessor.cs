/*
 * Extends IProcessor for the receive side. It adds bool gating, return and abort checks,
 * enqueueing, an OutputConnectionVO getter, and schema validation and rejection methods that echo
 * those on IBatchProcessor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.DTO.SendPedingBatch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Receive Processor, as AbstractReceiveProcessor (015) implements it.
    /// </summary>
    public interface IReceiveProcessor : IProcessor
    {
        bool AllowProcess();
        void Enqueue();
        bool VerifyReturn();
        void ValidSchemaXML(string lotXml, int cStat, string strRecRecepcao, BatchVO batch);
        /// <summary>
        /// Processors arrive keyed by string, alongside a separate list of document keys. The batch
        /// id here is a string, not the long used by IBatchProcessor.SendBatch.
        /// </summary>
        void ProcessReturn(string strRec, IDictionary<string, IProcessor> dicProcessors, List<string> docKeyList, string batchId, bool IsFakeReturn);
        bool Abort();
        OutputConnectionVO GetConnection();
        /// <summary>
        /// Unlike IBatchProcessor.RejectProcessors, this method takes no BatchVO, only the int
        /// cStat and the receipt string.
        /// </summary>
        void RejectProcessors(int cstat, string strRecRecepcao);
        void SetStatusErrorAndAttemptStatus(PartialPendingBatchDTO batch);
        void Process();
    }
}
