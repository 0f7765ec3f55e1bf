using JalvaTec.eForms.New.Core.Business.Model.VO.SefazStatusConsult;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazStatusConsult
{
    /// <summary>
    /// Sefaz Status Consult Service, as SefazStatusConsultServiceImpl (015) implements it.
    /// </summary>
    public interface ISefazStatusConsultService : IServiceBase<SefazStatusConsultVO>
    {
        SefazStatusConsultVO FindRegisterPendingConsultByKey(string documentKey);
    }
}
