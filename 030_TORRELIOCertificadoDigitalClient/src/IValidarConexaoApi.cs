/*
 * Reports, as a boolean, whether the connection to the certificate API validates.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    public interface IValidarConexaoApi
    {
        bool ValidarConexaoApi();
    }
}
