/*
 * Tracks the state of one SVC connection for a UF code: the connection data, the certificate
 * loaded for it, whether it is online, and when it was last used or verified.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using System;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.eForms.New.Core.Business.DTO.OutputConnection
{
    public class SVCConnectionStatusDTO
    {
        public int UF { get; set; }
        public CteConnectionVO SVCConnection { get; set; }
        public X509Certificate2 Certificate { get; set; }
        public string CertificateName { get; set; }
        public bool? IsOnline { get; set; }
        public DateTime LastUsage { get; set; }
        public DateTime LastSEFAZVerification { get; set; }

        /// <summary>
        /// The certificate is looked up at construction through the CertificatesManager singleton
        /// by the given name, so a name that finds nothing shows up here and not at first use.
        /// </summary>
        public SVCConnectionStatusDTO(int uf, CteConnectionVO connection, string certificateName)
        {
            this.UF = uf;
            this.SVCConnection = connection;
            this.Certificate = JalvaTec.Security.CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certificateName, false);
            this.CertificateName = certificateName;
            // Null means the online state has not been determined yet, as distinct from true or
            // false.
            this.IsOnline = null;
            this.LastUsage = DateTime.Now;
            // Set ten minutes in the past, so any elapsed-time comparison sees a verification that
            // is already ten minutes old.
            this.LastSEFAZVerification = DateTime.Now.AddMinutes(-10);
        }

    }
}
