/*
 * Wraps a list of single-certificate expiry checks in one request object.
 */
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class VerificacaoDeExpiracoesRequisicao
    {
        public List<VerificacaoDeExpiracaoRequisicao> VerificacaoDeExpiracaoRequisicoes { get; set; }

    }
}
