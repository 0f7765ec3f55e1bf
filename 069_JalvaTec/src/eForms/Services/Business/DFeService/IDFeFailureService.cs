/*
 * Declares one method that lists failure-consult records to process for a given DFe configuration.
 */
using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.DFeService;

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public interface IDFeFailureService : IBusinessService
    {
        List<DFeFailureConsultVO> GetDocumentToProcess(DFeConfigVO dfeConfig);
    }
}
