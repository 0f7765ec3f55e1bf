/*
 * Declares storage calls for DFe failures: one adds a DFeFailureVO, and consult items read for a
 * DFeConfigVO are later written back through the update call.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.DFeService;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IDFeFailureDAO
    {
        void AddDFeFailure(DFeFailureVO dfeFailure);
        List<DFeFailureConsultVO> GetDocumentToProcess(DFeConfigVO dfeConfig);
        void UpdateDFeFailure(DFeFailureConsultVO dfeFailure);
    }
}
