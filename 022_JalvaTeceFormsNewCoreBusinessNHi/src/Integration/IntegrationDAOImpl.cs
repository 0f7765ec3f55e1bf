/*
 * Binds the integration entity to the generic data-access base and the integration DAO interface,
 * and adds no queries of its own.
 */
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using NHibernate;
using NHibernate.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Integration;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Integration
{
    public class IntegrationDAOImpl : DaoBase<IntegrationVO>, IIntegrationDAO
    {
    }
}
