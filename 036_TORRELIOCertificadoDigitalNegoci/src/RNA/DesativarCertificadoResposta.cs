/*
 * Response that only says whether deactivation completed or found no certificate.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class DesativarCertificadoResposta
    {
        public EstadoDesativacaoEnum Estado { get; set; }
    }
}
