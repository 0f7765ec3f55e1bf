/*
 * Data access for TorrelioLinkComponentVO records, taking all its operations from DaoBase and
 * exposing them through ITorrelioLinkComponentDAO.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.OutputConnection
{
    public class TorrelioLinkComponentDAOImpl : DaoBase<TorrelioLinkComponentVO>, ITorrelioLinkComponentDAO
    {
    }
}
