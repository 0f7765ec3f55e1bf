/*
 * Service over EventBatchVO entities. Its one extra query mirrors
 * IBatchService.GetBatchesByJobAndStatus, taking a job id and the same BatchStatusEnum but
 * returning EventBatchVO items.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Services;
using NHibernate;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Batch
{
    /// <summary>
    /// Event Batch Service, as EventBatchServiceImpl (015) implements it.
    /// </summary>
    public interface IEventBatchService : IServiceBase<EventBatchVO>
    {
        List<EventBatchVO> GetEventsBatchesByJobAndStatus(long jobId, BatchStatusEnum status);
    }
}
