/*
 * Holds settings for certificate checks: an email account, recipients, three body and subject ids
 * keyed to 30, 20 and 10 days, the date of the last check, a web API URL and an object lifetime in
 * minutes. The constructor sets the defaults first and then reads one more value from the
 * registry.
 */
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util.Manager;
using System;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigCertificatesVO
    {
        public long EmailAccountId { get; set; }
        public string DestEmails { get; set; }
        public long BodySubjectId30Days { get; set; }
        public long BodySubjectId20Days { get; set; }
        public long BodySubjectId10Days { get; set; }
        public DateTime LastDateVerifyCertificates { get; set; }
        public string UrlWebApi { get; set; }

        public string ArquivoConfiguracaoDinamo { get; set; }

        public int ObjectExpirationTimeInMinutes { get; set; }

        public ConfigCertificatesVO()
        {
            this.EmailAccountId = InitField.iNumberOpt;
            this.BodySubjectId30Days = InitField.iNumberOpt;
            this.BodySubjectId20Days = InitField.iNumberOpt;
            this.BodySubjectId10Days = InitField.iNumberOpt;
            this.LastDateVerifyCertificates = DateTime.MinValue;
            this.UrlWebApi = "http://localhost/ApiCertificados";
            this.ObjectExpirationTimeInMinutes = 180;

            // The key is opened writable under HKEY_LOCAL_MACHINE at DomainManager's VirtualPath
            // plus \Connector. If the key is absent, OpenSubKey returns null and the call on it
            // throws. Every failure here is caught, which leaves ArquivoConfiguracaoDinamo null
            // while the other defaults stay set.
            try
            {
                var keyEForms = DomainManager.Instance().VirtualPath + @"\Connector";
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyEForms, true);

                this.ArquivoConfiguracaoDinamo = key.GetValue("ArquivoConfiguracaoDinamo")?.ToString();
            }
            catch { }
        }
    }
}
