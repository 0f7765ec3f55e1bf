/*
 * Looks up event batches through the session inherited from DaoBase, filtering on a job identifier
 * and a batch status, and returns the matches as a list.
 */
using System.Linq;
using NHibernate.Linq;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Batch;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Batch
{  
    public class EventBatchDAOImpl : DaoBase<EventBatchVO>, IEventBatchDAO
    {
        /// <summary>
        /// Gets the events batches by job and status.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="status">The status.</param>
        /// <returns></returns>
        public List<EventBatchVO> GetEventsBatchesByJobAndStatus(long jobId, BatchStatusEnum status)
        {
            // The filter becomes one database query, and ToList runs it at once, so an empty list
            // comes back when nothing matches.
            return CurrentSession.Query<EventBatchVO>()
                          .Where(eventbatch => eventbatch.Job.Id == jobId && eventbatch.BatchStatus == status)
                          .ToList();
        }

    }
}
