/*
 * Internal data-access contract for transmissions, tokens and package configuration.
 * GetLastLicense returns a string here, whereas IClientService returns a LicenseVO. The token
 * update takes a GUID and a token directly.
 */
using JalvaTec.License.VO;
using System;
using System.Collections.Generic;

namespace JalvaTec.License.Client.DAO
{
    internal interface IClientDAO
    {
        void UpdateLicenseTransmission(LicenseTransmissionVO transmission);

        void UpdateTokenLicense(Guid licenseGuid, string newToken);

        void SaveLotTransmission(LicenseTransmissionVO transmission);

        List<LicenseTransmissionVO> GetLotForTransmission();

        string GetLastLicense();

        string GetLastToken();

        string GetDatabaseInformation();

        ConfigLicensePackageVO GetDataPackageConfig();

        byte[] GetConfiguration(List<TableConfigVO> tables);

        void UpdatePackageConfig(ConfigLicensePackageVO config);
    }
}
