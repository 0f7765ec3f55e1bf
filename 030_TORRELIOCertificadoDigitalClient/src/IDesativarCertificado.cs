/*
 * Deactivates a certificate, chosen either by CNPJ text or by name.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    public interface IDesativarCertificado
    {
        void DesativarCertificadoPorCnpj(string cnpj);

        void DesativarCertificadoPorNome(string nome);
    }
}
