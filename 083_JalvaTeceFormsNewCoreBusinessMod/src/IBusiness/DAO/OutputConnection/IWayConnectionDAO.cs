using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection
{
    /// <summary>
    /// Data access of WayConnectionVO, as WayConnectionDAOImpl (022) implements it.
    /// </summary>
    public interface IWayConnectionDAO : IDaoBase<WayConnectionVO>
    {

    }
}
