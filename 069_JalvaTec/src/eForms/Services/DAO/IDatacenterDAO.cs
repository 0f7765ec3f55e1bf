/*
 * Declares data-center reads and writes on top of IDatabaseDAO. It lists active forms and jobs,
 * and publishes a file's bytes with a DatacenterFileType, job key and user name. It also creates
 * emission points from an EmissionPointCreatorDTO, reads enterprise and filial data, and runs two
 * existence checks that return bool.
 */
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.Services.Business.TorrelioJob;
using System.Collections.Generic;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Datacenter;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IDatacenterDAO : IDatabaseDAO
    {
        List<DatacenterFormularyVO> FindAllActiveForms();
        List<TORRELIOEletronicJobVO> FindAllActiveJobs();        
        void PublishDatacenterFile(string fileName, byte[] documentData, DatacenterFileType type, string jobKey, string userName);

        #region EmissionPoint

        void CreateEmissionPoint(EmissionPointCreatorDTO model);

        #endregion

        #region Filial

        EnterpriseDcVO GetSimpleEnterpriseInfo(long enterpriseId);
        List<EnterpriseDcVO> GetAllSimpleEnterprises();
        List<FilialParametersVO> GetAllFilialParameters();
        List<FilialVO> GetAllFilialsFromEnterprise(long enterpriseId);

        #endregion
        #region Jobs        

        bool HasEmissionPointWithJobKey(string jobKey);

        #endregion

        #region Integrations
        /// <summary>
        /// The check takes an enterprise id, so the same directory name is tested within one
        /// enterprise at a time.
        /// </summary>
        bool DirectoryNameInUse(long enterpriseId, string directoryName);
        #endregion
    }
}
