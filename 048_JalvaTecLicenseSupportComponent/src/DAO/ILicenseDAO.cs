/*
 * Declares the data-access operations behind the license service. These store and delete license
 * rows, set and read their token and last transmission, and record and read CNPJ grace-time
 * entries. They also list stored CNPJs, find the newest tokenised license XML and read proxy
 * settings for each product.
 */
using System;
using System.Collections.Generic;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.SupportComponent.DAO
{
    internal interface ILicenseDAO
    {
        bool SaveLicenseXml(string licenseXml, Guid licenseGuid, string lastTransmission);
        bool UpdateLicenseToken(Guid licenseIdGuid, string licenseToken);
        KeyValuePair<string, string> ExistLicense(Guid licenseGuid);
        void InsertCNPJGraceTime(string encrypt, DateTime date);
        ConnectorProxy GetConnectorProxy(ProductCode product);
        DateTime GetGraceTime(string encrypt);
        void RemoveObsoleteLicense(LicenseVO license);
        string GetLastTransmission(Guid licenseId);
        List<String> GetAllCnpjControl();
        string FindLastXmlLicense();
    }
}
