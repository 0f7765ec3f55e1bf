using TORRELIO.MicroServico.Base.Negocio;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    /// <summary>
    /// HSM address and read credentials, the password encrypted.
    /// </summary>
    public interface IBuscarConfiguracaoHsmApp :
        IRequisicaoRNAComResposta<string, ConfiguracaoHsmResposta>
    {
    }
}
