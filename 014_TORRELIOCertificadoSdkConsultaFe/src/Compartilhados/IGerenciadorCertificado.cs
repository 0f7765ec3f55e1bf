using TORRELIO.Certificado.Sdk.Consulta.Dto;

namespace TORRELIO.Certificado.Sdk.Consulta.Compartilhados
{
    /// <summary>
    /// Tells an HSM certificate from one whose PFX comes with the API answer, and builds the X509
    /// of either.
    /// </summary>
    public interface IGerenciadorCertificado
    {
        bool UtilizaHsm(CertificadoSdk certificado);

        bool ConstruirCertificado(CertificadoSdk certificado);

        bool ConstruirCertificado(CertificadoSdk certificado, byte[] bytesCertificado);
    }
}
