/*
 * Signs XML in two ways: a document is signed with a cached certificate entry plus HSM settings,
 * while a SOAP message is signed with a plain X509Certificate2.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using System.Security.Cryptography.X509Certificates;
    using VO;

    public interface IGerarAssinatura
    {
        string AssinarDocumento(CertificadoCache certificado, ConfiguracaoHsmVO configuracao, string xmlDocumento,
            string tagParaAssinar, string atributoReferencia, string depoisDaTag);

        /// <summary>
        /// Takes the same inputs as AssinarDocumento, plus a boolean nfse flag.
        /// </summary>
        string AssinarDocumentoNFSe(CertificadoCache certificado, ConfiguracaoHsmVO configuracao, string xmlDocumento,
            string tagParaAssinar, string atributoReferencia, string depoisDaTag, bool nfse);

        string AssinarSoap(X509Certificate2 certificado, string mensagemXml);
    }
}
