/*
 * Declares the contract for DFe results and NFe manifestation results, with a settable
 * ConnectionData property. Results are found by CNPJ and NSU or by document key, each narrowed by
 * return kinds passed as params; removal by CNPJ and NSU uses the same params form, and
 * manifestations are listed per instance, reset, updated by status or removed by id.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.DFeService;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Config;

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public interface IDFeResultService : IBusinessService
    {
        ConfigDatabaseConnectionVO ConnectionData { get; set; }

        int RemoveDocumentsByLimitTime(int docQtd, int limitDays);

        List<DFeResultVO> FindAllResults();

        void AddDFeResult(DFeResultVO dfeResult);

        /// <summary>
        /// Passing no returnKinds gives an empty array, not null, because params builds the array.
        /// </summary>
        List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds);

        List<DFeResultVO> FindResultsByDockey(string CNPJ, string dockey, params DFeReturnKindEnum[] returnKinds);

        void RemoveDocumentsByCNPJAndReturnKind(string CNPJ, long NSU, params DFeReturnKindEnum[] returnKinds);

        List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId);

        void ResetPendingDFeManifestations(long instanceId);

        void UpdateDFeManifestationStatus(long id, DFeManifestationStatusEnum newStatus);

        void RemoveDFeMAnifestation(long id);
    }
}
