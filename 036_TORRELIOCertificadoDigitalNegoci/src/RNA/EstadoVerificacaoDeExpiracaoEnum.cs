/*
 * Outcomes of an expiry check: completed, or the process was already run.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public enum EstadoVerificacaoDeExpiracaoEnum
    {
        Completo, ProcessoJaRealizado
    }
}
