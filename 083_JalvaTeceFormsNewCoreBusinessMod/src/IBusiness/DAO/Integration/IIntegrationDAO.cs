using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Integration
{
    /// <summary>
    /// Data access of IntegrationVO, as IntegrationDAOImpl (022) implements it.
    /// </summary>
    public interface IIntegrationDAO : IDaoBase<IntegrationVO>
    {

    }
}
