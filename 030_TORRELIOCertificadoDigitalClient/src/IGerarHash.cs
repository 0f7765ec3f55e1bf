/*
 * Computes a hash string of a value using an X509 certificate.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using System.Security.Cryptography.X509Certificates;

    public interface IGerarHash
    {
        string GerarHash(X509Certificate2 certicado, string valor);
    }
}
