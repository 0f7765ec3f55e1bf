/*
 * Extends the generic service base for SefazServiceStatusVO with a single list query,
 * GetAllCTeUnprocessedItens, which takes no filter arguments.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazServiceStatus;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.SefazServiceStatus
{
    /// <summary>
    /// Sefaz Service Status, as SefazServiceStatusImpl (015) implements it.
    /// </summary>
    public interface ISefazServiceStatus : IServiceBase<SefazServiceStatusVO>
    {
        List<SefazServiceStatusVO> GetAllCTeUnprocessedItens();
    }
}
