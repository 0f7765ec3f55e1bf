/*
 * Declares the business contract for technical managers and the enterprises linked to them. It
 * covers lookups that return a DataSet or a VO, add, edit and remove operations, duplicate and
 * removal checks, and queries for linked and unlinked enterprises. The add and set methods take
 * the manager together with its list of enterprises, so the links are supplied in the same call as
 * the manager.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.TechnicalManager;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.TechnicalManager
{
    public interface ITechnicalManagerService : IBusinessService
    {
        DataSet GetTechnicalManagers();
        void AddTechnicalManagers(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises);
        void SetTechnicalManager(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises);
        void RemoveTechnicalManager(long id);
        TechnicalManagerVO GetTechnicalManager(long id);
        /// <summary>
        /// Overload that finds a manager by cnpj, estate code and TorrelioJobType instead of by
        /// numeric id.
        /// </summary>
        TechnicalManagerVO GetTechnicalManager(string cnpj, int estateCode, TorrelioJobType jobType);
        void AddEnterprise(EnterpriseVO enterprise);
        void EditEnterprise(EnterpriseVO enterprise);
        bool ExistEnterprise(string enterpriseName, long id);
        bool ExistEnterpriseWithCnpj(string cnpj, long id);
        void RemoveEnterprise(long id);
        /// <summary>
        /// RemoveEnterprise returns nothing, so this is the only member that reports beforehand
        /// whether removing an enterprise is allowed.
        /// </summary>
        bool CanRemoveEnterprise(long enterpriseId);
        List<EnterpriseVO> GetEnterprisesByTechnicalManager(long id);
        string GetStringEnterprisesByTechnicalManager(long id);
        List<EnterpriseVO> GetEnterprisesWithoutLinkTechnicalManager(TechnicalManagerVO technicalManager);

        /// <summary>
        /// Takes uf and jobType as plain ints, whereas the GetTechnicalManager overload takes
        /// TorrelioJobType.
        /// </summary>
        long GetDefaultTecnicalManagerID(int uf, int jobType);
        bool HasTecnicalManager(long id, int uf, string cnpj, int jobkey);
        bool IsInformixConnection();
    }
}
