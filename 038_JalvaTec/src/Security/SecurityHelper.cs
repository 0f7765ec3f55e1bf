using System;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace JalvaTec.Security
{
    /// <summary>
    /// What the programs read off an installed A1 certificate: its holder's name, its CNPJ (or CPF) and
    /// whether it is in its validity period.
    /// </summary>
    public static class SecurityHelper
    {
        /// <summary>
        /// The holder's name as issued: the subject's common name (e.g. "EMPRESA LTDA:12345678000199").
        /// </summary>
        public static string GetCertificateOriginalName(this X509Certificate2 certificate)
        {
            return certificate.GetNameInfo(X509NameType.SimpleName, false);
        }

        /// <summary>
        /// The CNPJ (or CPF) the certificate was issued to: the digits after the ':' of the common name,
        /// else the first run of 14 digits of the subject; empty when it names none.
        /// </summary>
        public static string GetCnpjCertificate(this X509Certificate2 certificate)
        {
            if (certificate == null)
                return string.Empty;

            string commonName = GetCertificateOriginalName(certificate) ?? string.Empty;
            int separator = commonName.LastIndexOf(':');
            if (separator >= 0)
            {
                string document = commonName.Substring(separator + 1).Trim();
                if (Regex.IsMatch(document, "^([0-9]{14}|[0-9]{11})$"))
                    return document;
            }

            Match match = Regex.Match(certificate.Subject ?? string.Empty, "(?<![0-9])[0-9]{14}(?![0-9])");
            return match.Success ? match.Value : string.Empty;
        }

        /// <summary>
        /// True while today falls within the certificate's validity period.
        /// </summary>
        public static bool IsValid(X509Certificate2 certificate)
        {
            DateTime now = DateTime.Now;
            return certificate != null && now >= certificate.NotBefore && now <= certificate.NotAfter;
        }
    }
}
