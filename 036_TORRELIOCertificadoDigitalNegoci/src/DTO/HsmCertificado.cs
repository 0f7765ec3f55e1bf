/*
 * Describes one certificate as listed from the HSM: names, expiry, serial number, key texts and
 * the loaded X509 object.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Negocio.DTO
{
    public class HsmCertificado
    {
        public string NomeAmigavel { get; set; }

        public DateTime DataExpiracao { get; set; }

        /// <summary>
        /// Unlike the other certificate types here, the CNPJ is held as text, not as a long.
        /// </summary>
        public string Cnpj { get; set; }

        public string Nome { get; set; }

        public string ChavePublica { get; set; }

        public string ChavePrivada { get; set; }

        public string Serial { get; set; } 

        public X509Certificate2 Certificado { get; set; }

        public string Atualizado { get; set; }

        public string Duplicados { get; set; }
    }
}
