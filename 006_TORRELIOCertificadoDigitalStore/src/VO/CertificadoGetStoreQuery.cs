/*
 * Result object that pairs a certificate with its numeric CNPJ and its expiration date.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Store.VO
{
	public class CertificadoGetStoreQuery
    {
        public long Cnpj { get; set; }
        public X509Certificate2 Certificado { get; set; }
        public DateTime DataExpiracao { get; set; }
    }
}
