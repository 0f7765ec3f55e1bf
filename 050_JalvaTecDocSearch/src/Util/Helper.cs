/*
 * Builds certificate settings from registry values under the domain's virtual path plus Connector,
 * falling back to defaults when the key or a value is missing or blank.
 */
using Microsoft.Win32;
using JalvaTec.Security;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using System;

namespace JalvaTec.DocSearch.Util
{
    public static class Helper
    {
        private static readonly string _urlWebApiKey = "UrlWebApi";
        private static readonly string _ArquivoConfiguracaoDinamoKey = "ArquivoConfiguracaoDinamo";
        private static readonly string _objectExpirationTimeInMinutesKey = "ObjectExpirationTimeInMinutes";

        public static CertificatesConfigVO GetCertificateConfig()
        {
                // The key is opened read-only; a missing key yields null rather than an exception.
                var regConfig = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false);
                // The null-conditional chain turns a missing key or value into an empty string
                // instead of throwing.
                var UrlWebApi = regConfig?.GetValue(_urlWebApiKey, string.Empty)?.ToString() ?? string.Empty;
                var ArquivoConfiguracaoDinamo = regConfig?.GetValue(_ArquivoConfiguracaoDinamoKey, string.Empty)?.ToString() ?? string.Empty;
                // The raw value goes through OnlyNumerics; a blank result gives 180 minutes,
                // otherwise Convert.ToInt32 parses it.
                var ObjectExpirationTimeInMinutes = (regConfig?.GetValue(_objectExpirationTimeInMinutesKey, string.Empty)?.ToString() ?? string.Empty).OnlyNumerics();
                CertificatesConfigVO config = new CertificatesConfigVO()
                {                   
                    UrlWebApi = (string.IsNullOrWhiteSpace(UrlWebApi) ? "http://localhost/ApiCertificados" : UrlWebApi),
                    ObjectExpirationTimeInMinutes = (string.IsNullOrWhiteSpace(ObjectExpirationTimeInMinutes) ? 180 : Convert.ToInt32(ObjectExpirationTimeInMinutes)),
                };
                return config;
               }
    }
}
