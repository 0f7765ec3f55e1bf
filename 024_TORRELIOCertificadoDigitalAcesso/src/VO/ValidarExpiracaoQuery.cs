/*
 * Holds one certificate's expiry date with its numeric CNPJ, name, friendly name, key string and
 * Guid identifier.
 */
using System;

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    public class ValidarExpiracaoQuery
	{ 
        public long Cnpj { get; set; }
        public DateTime DataExpiracao { get; set; }
        public string Nome { get; set; }
        public string NomeAmigavel { get; set; }
        public string ChaveCertificado { get; set; }
        public Guid Id { get; set; }
    }
}
