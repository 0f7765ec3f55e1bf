/*
 * Request naming the CNPJ root, held as an int, of the certificate to deactivate.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class DesativarCertificadoRequisicao
    {
        public int CnpjRaiz { get; set; }
    }
}
