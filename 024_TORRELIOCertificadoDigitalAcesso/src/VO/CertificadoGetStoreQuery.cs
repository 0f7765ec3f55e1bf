/*
 * Pairs a company CNPJ, held as a number, with an X509 certificate.
 */
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    internal class CertificadoGetStoreQuery
    {
        public long Cnpj { get; set; }
        public X509Certificate2 Certificado { get; set; }
    }
}
