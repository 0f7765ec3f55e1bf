/*
 * Service over BatchVO entities. It adds a query by job id and BatchStatusEnum, and a status
 * setter that needs only the batch id. CreateNewBatch returns a BatchVO built from a return
 * string, a job, an output connection and processors.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch
{
    /// <summary>
    /// Batch Service, as BatchServiceImpl (015) implements it.
    /// </summary>
    public interface IBatchService : IServiceBase<BatchVO>
    {
        List<BatchVO> GetBatchesByJobAndStatus(long jobId, BatchStatusEnum status);
        BatchVO CreateNewBatch(string strRetorno, TorrelioJobVO job, OutputConnectionVO connection, List<IProcessor> processors);
        void SetBatchStatus(long batchId, BatchStatusEnum batchStatusEnum);
    }
}
