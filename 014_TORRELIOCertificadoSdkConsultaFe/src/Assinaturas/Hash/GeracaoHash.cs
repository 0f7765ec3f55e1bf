using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Hash
{
    public static class GeracaoHash
    {
        /// <summary>
        /// RSA-SHA1 (PKCS#1 v1.5) signature of the value with the certificate's private key, in
        /// Base64.
        /// </summary>
        public static string GerarHash(X509Certificate2 certificado, byte[] valor)
        {
            using (var rsa = certificado.GetRSAPrivateKey())
            {
                return Convert.ToBase64String(rsa.SignData(valor, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            }
        }
    }
}
