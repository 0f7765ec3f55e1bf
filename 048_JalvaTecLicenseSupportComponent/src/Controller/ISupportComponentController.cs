/*
 * Declares the internal controller contract: load an encrypted license XML, activate it, check a
 * CNPJ for a product and date, and read CNPJ lists, grace time and license details.
 */
using System;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.SupportComponent.Controller
{
    internal interface ISupportComponentController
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
