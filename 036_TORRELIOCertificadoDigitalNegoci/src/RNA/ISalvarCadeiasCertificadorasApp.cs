/*
 * Contract for storing a PFX's issuer chain; its Processar returns the response directly.
 */
using TORRELIO.MicroServico.Base.Negocio;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public interface ISalvarCadeiasCertificadorasApp :
        IRequisicaoRNAComResposta<SalvarCadeiasCertificadorasRequisicao, SalvarCadeiasCertificadorasResposta>
    {
    }
}
