/*
 * Declares the contract for DFe configuration records keyed by CNPJ and document kind and grouped
 * under a DFe instance id, with a settable ConnectionData property. Besides add, update, remove,
 * lookups and a check step, it reads the last NSU for a CNPJ and kind, sets certificate name and
 * UF across many CNPJs at once, and replaces one certificate id with another on jobs.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.DFeService;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public interface IDFeConfigService : IBusinessService
    {
        bool DFeConfigExists(string cnpj, DFeDocumentKindEnum DocumentKind);

        void AddDFeConfig(DFeConfigVO dfeConfig);

        List<DFeConfigVO> GetDFeConfigsFromDFeInstance(long dfeInstance, bool searchAll = false);

        List<DFeConfigVO> GetAdvanceConsultDFeConfigs();

        ConfigDatabaseConnectionVO ConnectionData { get; set; }

        List<string> GetAllCnpjsByProduct(DFeDocumentKindEnum dfeKind);

        /// <summary>
        /// Removal takes CNPJ, product and instance id together, not a record id.
        /// </summary>
        void RemoveDFeConfig(string cnpj, DFeDocumentKindEnum product, long dfeInstance);

        void UpdateDFeConfig(DFeConfigVO dfeConfig);

        void CheckDFeConfig(DFeConfigVO dfeConfig, List<DFeConfigVO> dfeConfigs, bool newConfig);

        void UpdateCertificateNameAndUfByCnpj(List<string> cnpjs, string certificate, DFeDocumentKindEnum product, short uf);

        /// <summary>
        /// Returns long, matching the long NSU that IDFeResultService.FindResults takes.
        /// </summary>
        long GetLastNSU(string cnpj, DFeDocumentKindEnum documentKind);

        void RemoveDFeConfigsFromDFeInstance(long dfeInstance);

        DFeConfigVO GetDFeConfig(string cnpj, DFeDocumentKindEnum DocumentKind);

        DFeConfigVO GetDFeConfigById(long id);

        void UpdateJobCertificateId(string oldCertId, string newCertId);
    }
}
