/*
 * Ties integration value objects to ServiceBase's generic operations. The injected integration DAO
 * goes to the base constructor and is also kept in a private field.
 */
#region

using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Integration;
using JalvaTec.eForms.New.Core.Services;

#endregion

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Integration
{
    public class IntegrationServiceImpl : ServiceBase<IntegrationVO>, IIntegrationService
    {
        IIntegrationDAO _dao;
        public IntegrationServiceImpl(IIntegrationDAO dao) : base(dao)
        {
            _dao = dao;
        }
    }
}
