/*
 * Pairs a loaded X509Certificate2 with its Guid id; the certificate lookups return it, and the
 * signing calls take it as input.
 */
namespace TORRELIO.CertificadoDigital.Cliente.VO
{
    using System;
    using System.Security.Cryptography.X509Certificates;

    public class CertificadoCache
    {
        public Guid Id { get; set; }
        public X509Certificate2 Certificado { get; set; }

        public string ChaveCertificado { get; set; }
        public string ChaveSenha { get; set; }
    }
}
