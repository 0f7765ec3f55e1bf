/*
 * Declares the BatchVO operations beyond IDaoBase's common ones: listing a job's batches that are
 * in one status, and setting a new status on one batch by its id.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Batch
{
    /// <summary>
    /// BatchDAO, as BatchDAOImpl (022) implements it.
    /// </summary>
    public interface IBatchDAO : IDaoBase<BatchVO>
    {
        List<BatchVO> GetBatchesByJobAndStatus(long jobId, BatchStatusEnum status);
        void SetBatchStatus(long batchId, BatchStatusEnum newStatus);
    }
}
