using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.FormularySettings
{
    /// <summary>
    /// Formulary Settings Service, as FormularySettingsServiceImpl (015) implements it.
    /// </summary>
    public interface IFormularySettingsService : IServiceBase<CTeFormularySettingsVO>
    {
    }
}
