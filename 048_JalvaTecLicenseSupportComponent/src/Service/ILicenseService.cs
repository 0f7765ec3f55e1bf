/*
 * Internal service contract used by the controller. Unlike the controller, it saves a license from
 * its XML and GUID, receives the license to activate, and can remove an obsolete license.
 */
using System;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.SupportComponent.Service
{
    internal interface ILicenseService
    {
        ActivateLicenseStatusEnum SaveLicenseXml(string licenseXml, Guid licenseGuid);
        ActivateLicenseStatusEnum ActivateLicense(LicenseVO license);
        int ValidateCnpj(string cnpj, ProductCode productCode, DateTime date);
        string[] GetCnpjList(ProductCode productCode);
        string[] GetValidCnpjList(ProductCode productCode);
        string GetGraceTime();
        void RemoveObsoleteLicense(LicenseVO license);
        LicenseDetailsVO GetLicenseDetails();
    }
}
