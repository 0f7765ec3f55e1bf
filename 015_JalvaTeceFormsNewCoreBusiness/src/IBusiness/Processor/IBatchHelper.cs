/*
 * Builds send batches of electronic documents for a connection and job, checks a batch's XML size
 * against a kilobyte limit, and records a pending-lot process for a batch ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Batch Helper, as BatchHelper (015) implements it.
    /// </summary>
    public interface IBatchHelper
    {
        bool BatchSizeIsValid(string lotXml, int maxFileSizeKB);
        void CreateSendPendingLotProcess(string xmlBatch, long batchId, List<IProcessor> processors, int wsCStat, IEletronicSendProcessorDTO processorMain, DateTime lotDate, OutputConnectionVO connection, ITransactionMethodsManager transactionMethodsManager = null);
        /// <summary>
        /// CreateBatch takes the processor list by ref and CreateBatchSync takes a single processor
        /// by ref, so either may replace the caller's reference.
        /// </summary>
        IBatchToSendDTO CreateBatch(ref List<IProcessor> processors, EletronicOutputConnectionVO connection, TorrelioEletronicJobVO job);
        IBatchToSendDTO CreateBatchSync(ref IProcessor processor, EletronicOutputConnectionVO connection, TorrelioEletronicJobVO job);
    }
}
