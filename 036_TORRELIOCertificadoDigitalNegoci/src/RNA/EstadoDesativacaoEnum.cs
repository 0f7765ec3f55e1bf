/*
 * Outcomes of deactivation: completed, or no certificate matched the CNPJ root.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public enum EstadoDesativacaoEnum
    {
        Completo,
        CertificadoNaoEncontrado
    }
}
