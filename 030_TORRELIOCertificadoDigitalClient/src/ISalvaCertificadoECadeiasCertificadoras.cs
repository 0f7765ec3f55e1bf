/*
 * Saves a PFX file together with its password and certificate chains, and returns a
 * SalvarCertificadoResposta.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using VO;

    public interface ISalvaCertificadoECadeiasCertificadoras
    {
        SalvarCertificadoResposta SalvarCertificadoECadeiasCertificadoras(byte[] arquivoPfx, string senha,
            bool cnpjCompleto);
    }
}
