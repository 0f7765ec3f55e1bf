/*
 * Declares the SDK's signing and hashing contract. Every operation has a Task-returning method and
 * a blocking Sync twin with the same parameters. Most operations are overloaded by how the
 * certificate is chosen: an X509Certificate2 passed in, a company cnpjEmpresa, or cnpjEmpresa
 * together with cnpjCertificado. Signing calls return RespostaAssinaturaSdk and hashing calls
 * return RespostaHashSdk, so callers read the outcome from those response objects.
 */
using TORRELIO.Certificado.Sdk.Consulta.Features.Respostas;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas
{
    public interface IAssinarDocumento
    {
        /// <summary>
        /// The SemAtributo overloads take an optional tagParaAssinar that defaults to null and have
        /// no reference attribute parameter, unlike the ComAtributo family.
        /// </summary>
        Task<RespostaAssinaturaSdk> AssinarDocumentoSemAtributo(X509Certificate2 certificado, string xml, string tagParaAssinar = null);

        RespostaAssinaturaSdk AssinarDocumentoSemAtributoSync(X509Certificate2 certificado, string xml, string tagParaAssinar = null);

        Task<RespostaAssinaturaSdk> AssinarDocumentoSemAtributo(string cnpjEmpresa, string xml, string tagParaAssinar = null);

        RespostaAssinaturaSdk AssinarDocumentoSemAtributoSync(string cnpjEmpresa, string xml, string tagParaAssinar = null);

        Task<RespostaAssinaturaSdk> AssinarDocumentoSemAtributo(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar = null);

        RespostaAssinaturaSdk AssinarDocumentoSemAtributoSync(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar = null);

        /// <summary>
        /// Exists only in the cnpjEmpresa plus cnpjCertificado form. Here tagParaAssinar and
        /// atributoReferencia are required, and only depoisDaTag is optional.
        /// </summary>
        Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributoAlgoritmoCustomizado(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        RespostaAssinaturaSdk AssinarDocumentoComAtributoAlgoritmoCustomizadoSync(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        /// <summary>
        /// Takes only cnpjEmpresa and the xml, with no tag argument and no certificate overload.
        /// </summary>
        Task<RespostaAssinaturaSdk> AssinarDocumentoNFComSemAtributo(string cnpjEmpresa, string xml);

        RespostaAssinaturaSdk AssinarDocumentoNFComSemAtributoSync(string cnpjEmpresa, string xml);

        /// <summary>
        /// Neither tagParaAssinar nor atributoReferencia has a default here, so callers must always
        /// pass both; only depoisDaTag may be left null.
        /// </summary>
        Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributo(X509Certificate2 certificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        RespostaAssinaturaSdk AssinarDocumentoComAtributoSync(X509Certificate2 certificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributo(string cnpjEmpresa, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        RespostaAssinaturaSdk AssinarDocumentoComAtributoSync(string cnpjEmpresa, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributo(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        RespostaAssinaturaSdk AssinarDocumentoComAtributoSync(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        /// <summary>
        /// The Soap methods take no tag arguments at all, and their Sync twins are declared as a
        /// separate block below rather than next to each async method.
        /// </summary>
        Task<RespostaAssinaturaSdk> AssinarDocumentoSoap(X509Certificate2 certificado, string xml);

        Task<RespostaAssinaturaSdk> AssinarDocumentoSoap(string cnpjEmpresa, string xml);

        Task<RespostaAssinaturaSdk> AssinarDocumentoSoap(string cnpjEmpresa, string cnpjCertificado, string xml);

        RespostaAssinaturaSdk AssinarDocumentoSoapSync(X509Certificate2 certificado, string xml);

        RespostaAssinaturaSdk AssinarDocumentoSoapSync(string cnpjEmpresa, string xml);

        RespostaAssinaturaSdk AssinarDocumentoSoapSync(string cnpjEmpresa, string cnpjCertificado, string xml);

        /// <summary>
        /// Hashing accepts text or a byte array for the certificate and cnpjEmpresa forms, but the
        /// three-argument cnpjCertificado form only accepts byte[].
        /// </summary>
        Task<RespostaHashSdk> GerarHash(X509Certificate2 certificado, string valor);
        RespostaHashSdk GerarHashSync(X509Certificate2 certificado, string valor);

        Task<RespostaHashSdk> GerarHash(X509Certificate2 certificado, byte[] valor);
        RespostaHashSdk GerarHashSync(X509Certificate2 certificado, byte[] valor);

        Task<RespostaHashSdk> GerarHash(string cnpjEmpresa, string valor);
        RespostaHashSdk GerarHashSync(string cnpjEmpresa, string valor);

        Task<RespostaHashSdk> GerarHash(string cnpjEmpresa, byte[] valor);
        RespostaHashSdk GerarHashSync(string cnpjEmpresa, byte[] valor);

        Task<RespostaHashSdk> GerarHash(string cnpjEmpresa, string cnpjCertificado, byte[] valor);
        RespostaHashSdk GerarHashSync(string cnpjEmpresa, string cnpjCertificado, byte[] valor);

    }
}
