using System.Security.Cryptography.X509Certificates;
using System.Text;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Hash;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    /// <summary>
    /// RSA-SHA1 of the value's ASCII bytes with the certificate's key, in Base64 (the certificate
    /// SDK's hash).
    /// </summary>
    internal class GerarHashImpl : Cliente.IGerarHash
    {
        public string GerarHash(X509Certificate2 certicado, string valor)
        {
            return GeracaoHash.GerarHash(certicado, Encoding.ASCII.GetBytes(valor));
        }
    }
}
