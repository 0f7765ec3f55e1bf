/*
 * Public license contract with the same operations as the internal controller: load and activate a
 * license, validate a CNPJ, and query CNPJ lists, grace time and details.
 */
using System;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.SupportComponent.Manager
{
    public interface ILicense
    {
        ActivateLicenseStatusEnum Load(string licenseXml);
        ActivateLicenseStatusEnum ActivateLicense();
        int ValidateCnpj(string cnpj, ProductCode productCode, DateTime date);
        string[] GetCnpjList(ProductCode productCode);
        string[] GetValidCnpjList(ProductCode productCode);
        string GetGraceTime();
        LicenseDetailsVO GetLicenseDetails();
    }
}
