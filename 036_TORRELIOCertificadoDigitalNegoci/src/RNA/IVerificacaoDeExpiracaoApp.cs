/*
 * Contract for checking the expiry of many certificates at once: a list of requests in, one
 * response per request out.
 */
using TORRELIO.MicroServico.Base.Negocio;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public interface IVerificacaoDeExpiracaoApp :
        IRequisicaoRNAComResposta<List<VerificacaoDeExpiracaoRequisicao>, List<VerificacaoDeExpiracaoResposta>>
    {
    }
}   
