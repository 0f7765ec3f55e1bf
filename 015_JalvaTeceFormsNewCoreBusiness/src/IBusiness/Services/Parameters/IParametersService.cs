using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Parameters
{
    /// <summary>
    /// Parameters Service, as ParametersServiceImpl (015) implements it.
    /// </summary>
    public interface IParametersService : IServiceBase<ParametersVO>
    {
        T GetConfig<T>();
    }
}
