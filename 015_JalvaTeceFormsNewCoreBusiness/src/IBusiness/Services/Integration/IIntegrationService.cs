using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Integration
{
    /// <summary>
    /// Integration Service, as IntegrationServiceImpl (015) implements it.
    /// </summary>
    public interface IIntegrationService : IServiceBase<IntegrationVO>
    {
    }
}
