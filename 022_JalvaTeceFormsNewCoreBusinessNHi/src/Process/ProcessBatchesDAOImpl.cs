/*
 * Returns the processes linked to a batch record: it queries batch rows through the session
 * inherited from DaoBase and projects each row onto its Process.
 */
using NHibernate.Linq;

using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Process;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Process {
    public class ProcessBatchesDAOImpl : DaoBase<ProcessBatchesVO>, IProcessBatchesDAO {
        public List<ProcessVO> GetProcessByLot(long lotId) {
            IQueryable<ProcessVO> iq = CurrentSession.Query<ProcessBatchesVO>()
                .Where(processBatch => processBatch.Id == lotId)
                .Select(processBatch => processBatch.Process);

            // ToList runs the projection in the database and returns an empty list when no batch
            // has that Id.
            return iq.ToList();
        }
    }
}
