/*
 * Saves a PFX file with its password and returns a SalvarCertificadoResposta.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using VO;

    public interface ISalvarCertificado    
    {
        SalvarCertificadoResposta SalvarCertificado(byte[] arquivoPfx, string senha, bool cnpjCompleto);
    }
}
