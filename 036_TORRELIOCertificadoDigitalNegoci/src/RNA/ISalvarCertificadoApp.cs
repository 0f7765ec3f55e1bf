/*
 * Contract for saving a PFX certificate; its Processar returns the response directly.
 */
using TORRELIO.MicroServico.Base.Negocio;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public interface ISalvarCertificadoApp : 
        IRequisicaoRNAComResposta<SalvarCertificadoRequisicao, SalvarCertificadoResposta>
    {
    }
}   
