/*
 * Declares persistence calls for DFe consult results and manifestation results. Results are added,
 * looked up by CNPJ with an NSU or a document key, and removed by CNPJ and return kind.
 * Manifestations are listed, reset and given new statuses per instance id, and raw returns can be
 * inserted with their sent XML and file name.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.DFeService;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IDFeResultDAO
    {
        int RemoveDocumentsByLimitTime(int docQtd, int limitDays);
        List<DFeResultVO> FindAllResults();
        /// <summary>
        /// recapNsu defaults to false, so callers that pass only the result keep the plain add
        /// behaviour.
        /// </summary>
        void AddDFeResult(DFeResultVO dfeResult, bool recapNsu = false);

        void AddDFeManifestationResult(DFeManifestationResultVO manifestation); 
        
        /// <summary>
        /// returnKinds is a params array, so callers list zero or more kinds inline.
        /// </summary>
        List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds);
        List<DFeResultVO> FindResultsByDockey(string CNPJ, string dockey, params DFeReturnKindEnum[] returnKinds);
        void RemoveDocumentsByCNPJAndReturnKind(string CNPJ, long NSU, params DFeReturnKindEnum[] returnKinds);

        List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId);
        void ResetPendingDFeManifestations(long instanceId);
        /// <summary>
        /// Batch overload: it takes a list of ids plus an instance id, while the single-id overload
        /// below takes neither.
        /// </summary>
        void UpdateDFeManifestationStatus(List<long> idList, DFeManifestationStatusEnum newStatus, long instanceId);
        void UpdateDFeManifestationStatus(long id, DFeManifestationStatusEnum newStatus);
        void RemoveDFeMAnifestation(long id);

        void InsertDFeReturns(string cnpj, long nsu, int documentKind, int consultType, bool storeReturn, string xmlReturned, short consultKind,
                               string sendXml, string fileName, string tracking, bool procDistDFe = false);
    }
}
