using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.ComAtributo;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Hsm;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Soap;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    /// <summary>
    /// Signs with the certificate's own key, or in the HSM when the certificate has HSM keys and the
    /// HSM settings came with it; the signing itself is the certificate SDK's (014).
    /// </summary>
    internal class GerarAssinaturaImpl : Cliente.IGerarAssinatura
    {
        public string AssinarDocumento(CertificadoCache certificado, ConfiguracaoHsmVO configuracao, string xmlDocumento,
            string tagParaAssinar, string atributoReferencia, string depoisDaTag)
        {
            return AssinarDocumentoNFSe(certificado, configuracao, xmlDocumento, tagParaAssinar, atributoReferencia, depoisDaTag, false);
        }

        /// <summary>
        /// NFSe: the signature goes right after the signed tag, whatever depoisDaTag says.
        /// </summary>
        public string AssinarDocumentoNFSe(CertificadoCache certificado, ConfiguracaoHsmVO configuracao, string xmlDocumento,
            string tagParaAssinar, string atributoReferencia, string depoisDaTag, bool nfse)
        {
            if (configuracao == null || string.IsNullOrWhiteSpace(certificado.ChaveCertificado))
            {
                return AssinaturaComAtributo.AssinarDocumentoComAtributo(certificado.Certificado, xmlDocumento, tagParaAssinar,
                    atributoReferencia, nfse ? null : depoisDaTag);
            }

            // The HSM finds the element by "namespace|tag|id".
            var documento = XDocument.Parse(xmlDocumento);
            var elemento = documento.Descendants().First(e => e.Name.LocalName == tagParaAssinar);
            var filtro = $"{elemento.Name.NamespaceName}|{tagParaAssinar}|{elemento.Attributes().FirstOrDefault(a => a.Name.LocalName == atributoReferencia)?.Value}";
            var credenciais = new CredenciasHsmDto
            {
                Endereco = configuracao.Endereco,
                UsuarioLeitura = configuracao.Usuario,
                SenhaLeitura = CriptografiaPadrao.Descriptografar(configuracao.Senha)
            };

            return AssinaturaHsm.AssinarHsm(documento.ToString(SaveOptions.DisableFormatting), certificado.ChaveSenha,
                certificado.ChaveCertificado, filtro, credenciais);
        }

        public string AssinarSoap(X509Certificate2 certificado, string mensagemXml)
        {
            return AssinaturaSoap.AssinarSoap(certificado, mensagemXml);
        }
    }
}
