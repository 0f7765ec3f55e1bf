using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection
{
    /// <summary>
    /// Data access of TorrelioLinkComponentVO, as TorrelioLinkComponentDAOImpl (022) implements it.
    /// </summary>
    public interface ITorrelioLinkComponentDAO : IDaoBase<TorrelioLinkComponentVO>
    {

    }
}
