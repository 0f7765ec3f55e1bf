/*
 * One certificate to check: its expiry date plus CNPJ, key name and Id, all copied unchanged into
 * the response.
 */
using System;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class VerificacaoDeExpiracaoRequisicao
    {
        public DateTime DataExpiracao { get; set; }
        public long Cnpj { get; set; }
        public string ChaveCertificado { get; set; }
        public Guid Id { get; set; }
    }
}
