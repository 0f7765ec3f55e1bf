using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Formulary
{
    /// <summary>
    /// Formulary Service, as FormularyServiceImpl (015) implements it.
    /// </summary>
    public interface IFormularyService : IServiceBase<FormularyVO>
    {
    }
}
