/*
 * Outcomes of saving a certificate: success, or one of three rejections.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public enum EstadoSalvamentoEnum
    {
        Sucesso, CertificadoEnviadoExpirado, SenhaDiferentedoCertificado, CadeiaDeBytesInvalida
    }
}
