using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection
{
    /// <summary>
    /// Torrelio Link Component Service, as TorrelioLinkComponentServiceImpl (015) implements it.
    /// </summary>
    public interface ITorrelioLinkComponentService : IServiceBase<TorrelioLinkComponentVO>
    {
    }
}
