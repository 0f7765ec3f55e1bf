/*
 * Adds to IDaoBase<ProcessBatchesVO> one query that, given a lot id, returns ProcessVO items
 * rather than the DAO's own ProcessBatchesVO type.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Process
{
    /// <summary>
    /// Process BatchesDAO, as ProcessBatchesDAOImpl (022) implements it.
    /// </summary>
    public interface IProcessBatchesDAO : IDaoBase<ProcessBatchesVO>
    {
        List<ProcessVO> GetProcessByLot(long lotId);
    }
}
