using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection
{
    /// <summary>
    /// Way Connection Service, as WayConnectionServiceImpl (015) implements it.
    /// </summary>
    public interface IWayConnectionService : IServiceBase<WayConnectionVO>
    {
    }
}
