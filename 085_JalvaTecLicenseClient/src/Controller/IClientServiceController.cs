/*
 * Public contract for license transmission storage, token and package configuration.
 * UpdateTokenLicense takes the whole transmission here, whereas the service and DAO layers take
 * only a GUID and a token.
 */
using JalvaTec.License.VO;
using System.Collections.Generic;

namespace JalvaTec.License.Client.Controller
{
    public interface IClientServiceController
    {
        void UpdateLicenseTransmission(LicenseTransmissionVO transmission);
        void UpdateTokenLicense(LicenseTransmissionVO transmission);
        void SaveLotTransmission(CrossTalkMessage crossTalkMessage);
        List<LicenseTransmissionVO> GetLotForTransmission();
        LicenseVO GetLastLicense();
        string GetLastToken();
        string GetDatabaseInformation();
        ConfigLicensePackageVO GetDataPackageConfig();
        byte[] GetConfiguration(List<TableConfigVO> tablesConfig);
        void UpdatePackageConfig(ConfigLicensePackageVO packConfig);
    }
}
