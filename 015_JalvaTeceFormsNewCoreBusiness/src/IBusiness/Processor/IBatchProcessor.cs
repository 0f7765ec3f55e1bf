/*
 * Extends IProcessor with the steps a batch processor exposes. ValidSchemaXML and RejectProcessors
 * share the int cStat, receipt string and BatchVO parameters, so the values from one batch can be
 * passed to both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using NHibernate;
using Spring.Transaction;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Batch Processor, as AbstractBatchProcessor (015) implements it.
    /// </summary>
    public interface IBatchProcessor : IProcessor
    {
        void ValidSchemaXML(string batchXml, int cStat, string strRecRecepcao, BatchVO batch);
        void RejectProcessors(int cstat, string strRecRecepcao, BatchVO batch);
        bool SendBatch();
        /// <summary>
        /// Unlike the parameterless overload, this one receives every input as an argument: the
        /// batch XML, the member processors, a contingency flag, a long batch id and the batch
        /// date. Both overloads return a bool.
        /// </summary>
        bool SendBatch(string xmlBatch, List<IProcessor> processors, bool isContingency, long batchId, DateTime batchDate);
        void ProcessReturnConsultDuplicity(string strRec, bool IsFakeReturn, BatchVO batch);
    }
}
