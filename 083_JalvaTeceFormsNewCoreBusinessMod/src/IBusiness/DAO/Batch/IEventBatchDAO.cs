/*
 * Adds one query to IDaoBase for EventBatchVO. It returns, as a list, a job's event batches that
 * are in the given BatchStatusEnum status.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Batch
{
    /// <summary>
    /// Event BatchDAO, as EventBatchDAOImpl (022) implements it.
    /// </summary>
    public interface IEventBatchDAO : IDaoBase<EventBatchVO>
    {
        List<EventBatchVO> GetEventsBatchesByJobAndStatus(long jobId, BatchStatusEnum status);
    }
}
