/*
 * Looks up one TechnicalManagerVO by three keys together: a cnpj string, an integer estateCode and
 * the TorrelioJobTypeEnum of the job.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.TechnicalManager
{
    /// <summary>
    /// Technical Manager Service, as TechnicalManagerServiceImpl (015) implements it.
    /// </summary>
    public interface ITechnicalManagerService : IServiceBase<TechnicalManagerVO>
    {
        TechnicalManagerVO GetTechnicalManager(string cnpj, int estateCode, TorrelioJobTypeEnum jobType);
    }
}
