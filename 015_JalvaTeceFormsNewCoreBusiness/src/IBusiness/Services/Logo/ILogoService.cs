using JalvaTec.eForms.New.Core.Business.Model.VO.Logo;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Logo
{
    /// <summary>
    /// Logo Service, as LogoServiceImpl (015) implements it.
    /// </summary>
    public interface ILogoService : IServiceBase<LogoVO>
    {
    }
}
