using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.ComAtributo;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.SemAtributo
{
    /// <summary>
    /// Enveloped XML signatures with no element referenced by attribute.
    /// </summary>
    public static class AssinaturaSemAtributo
    {
        /// <summary>
        /// Signs the whole document (reference URI ""); the signature closes the root, or follows
        /// the tagParaAssinar element when one is named.
        /// </summary>
        public static string AssinarDocumentoSemAtributo(X509Certificate2 certificado, string xml, string tagParaAssinar = null)
        {
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(xml);

            var reference = new Reference(string.Empty) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());

            var assinatura = documento.ImportNode(AssinaturaComAtributo.Assinar(documento, certificado, reference, SignedXml.XmlDsigC14NTransformUrl), true);

            var elemento = string.IsNullOrEmpty(tagParaAssinar) ? null : AssinaturaComAtributo.BuscarElemento(documento, tagParaAssinar);
            if (elemento != null && elemento != documento.DocumentElement)
            {
                elemento.ParentNode.InsertAfter(assinatura, elemento);
            }
            else
            {
                documento.DocumentElement.AppendChild(assinatura);
            }

            return documento.OuterXml;
        }

        /// <summary>
        /// NFCom: the caller names no tag; infNFCom is signed by its Id and the signature closes
        /// the NFCom root, after infNFComSupl.
        /// </summary>
        public static string AssinarDocumentoNFComSemAtributo(X509Certificate2 certificado, string xml)
        {
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(xml);

            var infNFCom = AssinaturaComAtributo.BuscarElemento(documento, "infNFCom");
            var reference = new Reference("#" + infNFCom?.GetAttribute("Id")) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());

            var assinatura = AssinaturaComAtributo.Assinar(documento, certificado, reference, SignedXml.XmlDsigC14NTransformUrl);
            documento.DocumentElement.AppendChild(documento.ImportNode(assinatura, true));

            return documento.OuterXml;
        }
    }
}
