using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Negocio.X509
{
    /// <summary>
    /// Reads PFX data and extracts the CNPJ from a certificate.
    /// </summary>
    public interface IX509
    {
        /// <summary>
        /// Retorna um certificado abstrato com base nos parâmetros enviados.
        /// </summary>
        /// <param name="pfx"></param>
        /// <param name="senha"></param>
        /// <returns></returns>
        X509Certificate2 RetornarCertificado(byte[] pfx, string senha);


        /// <summary>
        /// Captura o CNPJ Raiz de um certificado.
        /// </summary>
        /// <param name="x509"></param>
        /// <returns></returns>
        string CapturarCNPJRaizDeCerticado(X509Certificate2 x509);


        /// <summary>
        /// Captura o CNPJ de um certificado. 
        /// </summary>
        /// <param name="certificadoX509"></param>
        /// <returns></returns>
        string CapturarCNPJDeCerticado(X509Certificate2 certificadoX509);
    }
}
