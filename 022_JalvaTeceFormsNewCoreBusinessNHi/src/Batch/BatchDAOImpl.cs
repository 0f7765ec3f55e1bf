using System.Linq;
using NHibernate.Linq;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Batch;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Batch
{   
    /// <summary>
    /// Batch queries filter by job and status; status updates are written straight to the database
    /// without loading the entity.
    /// </summary>
    public class BatchDAOImpl : DaoBase<BatchVO>, IBatchDAO
    {
        /// <summary>
        /// Gets the batches by job and status.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="status">The status.</param>
        /// <returns></returns>
        public List<BatchVO> GetBatchesByJobAndStatus(long jobId, BatchStatusEnum status)
        {
            // Results come back in no fixed order, and an empty list is returned when nothing
            // matches.
            return CurrentSession.Query<BatchVO>()
                    .Where(batch => batch.Job.Id == jobId && batch.BatchStatus == status)
                    .ToList();
        }

        /// <summary>
        /// Sets the batch status.
        /// </summary>
        /// <param name="batchId">The batch identifier.</param>
        /// <param name="newStatus">The new status.</param>
        public void SetBatchStatus(long batchId, BatchStatusEnum newStatus)
        {
            // This bulk HQL update bypasses the session cache, so a BatchVO already loaded in this
            // session keeps its old status until it is reloaded. An unknown id changes no row and
            // raises no error.
            CurrentSession.CreateQuery("update BatchVO set BatchStatus = :BatchStatus where Id = :Id")
                    .SetParameter("BatchStatus", (int)newStatus)
                    .SetParameter("Id", batchId)
                    .ExecuteUpdate();
        }

    }
}
