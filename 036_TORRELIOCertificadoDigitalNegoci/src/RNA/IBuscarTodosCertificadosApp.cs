using TORRELIO.MicroServico.Base.Negocio;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    /// <summary>
    /// Certificate search by CNPJs and names, or all when the request is null.
    /// </summary>
    public interface IBuscarTodosCertificadosApp :
        IRequisicaoRNAComResposta<PesquisaCertificadoDigitalRequisicao, PesquisaCertificadoDigitalResposta>
    {
    }
}
