/*
 * Declares a datacenter file-type enum and the contract for datacenter operations. Listing active
 * forms and jobs takes no connection, while publishing files, creating emission points and reading
 * enterprises, filials and filial parameters each take a Config.ConfigDatabaseConnectionVO;
 * DirectoryNameInUse takes a Config.ConfigDatacenterVO instead.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Datacenter;
using JalvaTec.Services.Business.TorrelioJob;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Datacenter
{
    /// <summary>
    /// Values start at 1, so 0 is not a named member.
    /// </summary>
    public enum DatacenterFileType
    {
        XMLConfigPrint = 1,
        PDF = 2
    }
    public interface IDatacenterService : IBusinessService
    {
        List<DatacenterFormularyVO> FindAllActiveForms();
        List<TORRELIOEletronicJobVO> FindAllActiveJobs();
        /// <summary>
        /// documentData holds the raw file bytes and type marks which file kind they are.
        /// </summary>
        void PublishDatacenterFile(Config.ConfigDatabaseConnectionVO dcConnection, string fileName, byte[] documentData, DatacenterFileType type, string jobKey, string userName);
        void CreateEmissionPoint(Config.ConfigDatabaseConnectionVO dcConnection, EmissionPointCreatorDTO model);
        EnterpriseDcVO GetSimpleEnterpriseInfo(Config.ConfigDatabaseConnectionVO dcConnection, long enterpriseId);
        List<EnterpriseDcVO> GetAllSimpleEnterprises(Config.ConfigDatabaseConnectionVO dcConnection);
        List<FilialParametersVO> GetAllFilialParameters(Config.ConfigDatabaseConnectionVO dcConnection);
        List<FilialVO> GetAllFilialsFromEnterprise(Config.ConfigDatabaseConnectionVO dcConnection, long enterpriseId);
        bool HasEmissionPointWithJobKey(Config.ConfigDatabaseConnectionVO dcConnection, string jobKey);
        bool DirectoryNameInUse(Config.ConfigDatacenterVO databaseConnectionDC, long enterpriseId, string directoryName);
    }
}
