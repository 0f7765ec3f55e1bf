/*
 * Declares the database operations on technical managers and enterprises. Lookups return raw
 * DataSets, while adding and editing a manager also take its list of enterprises. Enterprises are
 * managed on their own through add, edit, remove and existence checks.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.TechnicalManager;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Technical managers and the enterprises linked to them.
    /// </summary>
    public interface ITechnicalManagerDAO : IDatabaseDAO
    {
        DataSet GetTechnicalManagers();
        DataSet GetTechnicalManager(long id);
        /// <summary>
        /// Finds a manager by CNPJ, state code and job type, rather than by its ID.
        /// </summary>
        DataSet GetTechnicalManager(string cnpj, int estateCode, TorrelioJobType jobType);
        void AddTechnicalManagers(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises);
        /// <summary>
        /// Takes the same pair as AddTechnicalManagers: the manager and its enterprise list.
        /// </summary>
        void SetTechnicalManager(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises);
        void RemoveTechnicalManager(long id);
        bool CanRemoveEnterprise(long enterpriseId);
        DataSet GetEnterprisesByTechnicalManager(long id);
        DataSet GetEnterprisesWithoutLinkTechnicalManager(TechnicalManagerVO technicalManager);
        /// <summary>
        /// Returns a plain ID looked up by state code and a numeric job type, unlike the typed job
        /// type used at 148.
        /// </summary>
        long GetDefaultTecnicalManagerID(int uf, int jobType);
        void AddEnterprise(EnterpriseVO enterprise);
        void EditEnterprise(EnterpriseVO enterprise);
        bool ExistEnterprise(string enterpriseName, long id);
        bool ExistEnterpriseWithCnpj(string cnpj, long id);
        void RemoveEnterprise(long id);
        /// <summary>
        /// Combines a manager ID, state, CNPJ and job key into one yes-or-no check.
        /// </summary>
        bool HasTecnicalManager(long id, int uf, string cnpj, int jobkey);
    }
}
