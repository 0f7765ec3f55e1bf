/*
 * Internal service contract with the same members as the controller. UpdateTokenLicense instead
 * takes the license GUID and the new token, which the controller extracts from the transmission
 * before calling it.
 */
using JalvaTec.License.VO;
using System;
using System.Collections.Generic;

namespace JalvaTec.License.Client.Service
{
    internal interface IClientService
    {
        void UpdateLicenseTransmission(LicenseTransmissionVO transmission);

        void UpdateTokenLicense(Guid licenseGuid, string newToken);

        void SaveLotTransmission(LicenseTransmissionVO transmission);

        List<LicenseTransmissionVO> GetLotForTransmission();

        LicenseVO GetLastLicense();

        string GetLastToken();

        string GetDatabaseInformation();

        ConfigLicensePackageVO GetDataPackageConfig();

        byte[] GetConfiguration(List<TableConfigVO> tablesConfig);

        void UpdatePackageConfig(ConfigLicensePackageVO tablesConfig);
    }
}
