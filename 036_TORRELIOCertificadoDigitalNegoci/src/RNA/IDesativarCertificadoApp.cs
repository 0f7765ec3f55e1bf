/*
 * Deactivation contract; its implementation answers through a callback and returns a Task.
 */
using TORRELIO.MicroServico.Base.Negocio;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public interface IDesativarCertificadoApp :
        IRequisicaoRNA<DesativarCertificadoRequisicao, DesativarCertificadoResposta>
    {
    }
}   
