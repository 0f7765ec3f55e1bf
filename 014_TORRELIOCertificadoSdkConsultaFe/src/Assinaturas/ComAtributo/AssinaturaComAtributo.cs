/*
 * Signs one element of an XML string, loaded with whitespace kept. The element is found by local
 * name, and a reference built from one of its attribute values gets enveloped and canonicalization
 * transforms. The document is signed with the certificate's RSA key, and the Signature is inserted
 * after that element or after a named one before the text is returned. Assinar and BuscarElemento
 * are also called by the other signature classes in this namespace.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.ComAtributo
{
    /// <summary>
    /// Enveloped XML signature of one element, referenced by the value of one of its attributes
    /// (NFe, CTe, MDFe: infNFe/Id), with RSA-SHA1 and SHA-1 digests.
    /// </summary>
    public static class AssinaturaComAtributo
    {
        /// <summary>
        /// Inclusive C14N for both the SignedInfo and the reference transform.
        /// </summary>
        public static string AssinarDocumentoComAtributo(X509Certificate2 certificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            return AssinarDocumentoComAtributoAlgoritmoCustomizado(certificado, xml, tagParaAssinar, atributoReferencia, depoisDaTag,
                SignedXml.XmlDsigC14NTransformUrl, SignedXml.XmlDsigC14NTransformUrl);
        }

        /// <summary>
        /// The signature goes right after the signed element, or after the first depoisDaTag
        /// element when one is named.
        /// </summary>
        public static string AssinarDocumentoComAtributoAlgoritmoCustomizado(X509Certificate2 certificado, string xml, string tagParaAssinar, string atributoReferencia,
            string depoisDaTag, string algoritmoCanonicalizacao, string algoritmoTransformacao)
        {
            // Keeping whitespace leaves the text nodes as given, so the digest covers what the
            // receiver will canonicalize; reformatting would change it.
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(xml);

            var elemento = BuscarElemento(documento, tagParaAssinar)
                ?? throw new ArgumentException($"A tag {tagParaAssinar} não foi encontrada no documento.");
            // GetAttribute returns an empty string, not null, when the attribute is missing, hence
            // the IsNullOrEmpty check.
            var id = elemento.GetAttribute(atributoReferencia);
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException($"A tag {tagParaAssinar} não tem o atributo {atributoReferencia}.");
            }

            // The '#' fragment makes SignedXml look up the element by this Id value; for example,
            // an infNFe with Id="NFe123" gives the URI #NFe123.
            var reference = new Reference("#" + id) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            // The enveloped transform comes first, so a Signature placed inside the referenced
            // element is left out of its own digest.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(CriarTransformacao(algoritmoTransformacao));

            var assinatura = Assinar(documento, certificado, reference, algoritmoCanonicalizacao);

            // A depoisDaTag that matches no element falls back to the signed element instead of
            // failing.
            var anterior = string.IsNullOrEmpty(depoisDaTag) ? elemento : BuscarElemento(documento, depoisDaTag) ?? elemento;
            // GetXml builds the Signature in a separate document, so it must be imported before it
            // can be inserted here.
            anterior.ParentNode.InsertAfter(documento.ImportNode(assinatura, true), anterior);

            return documento.OuterXml;
        }

        internal static XmlElement Assinar(XmlDocument documento, X509Certificate2 certificado, Reference reference, string algoritmoCanonicalizacao)
        {
            var keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(certificado));

            var signedXml = new SignedXml(documento)
            {
                SigningKey = certificado.GetRSAPrivateKey(),
                KeyInfo = keyInfo
            };
            signedXml.AddReference(reference);
            signedXml.SignedInfo.CanonicalizationMethod = algoritmoCanonicalizacao;
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            signedXml.ComputeSignature();

            return signedXml.GetXml();
        }

        internal static XmlElement BuscarElemento(XmlDocument documento, string nomeLocal)
        {
            // Returns the first element in document order with this local name, ignoring prefix
            // and namespace, and null when none matches.
            foreach (XmlNode no in documento.GetElementsByTagName("*"))
            {
                if (no.LocalName == nomeLocal)
                {
                    return (XmlElement)no;
                }
            }

            return null;
        }

        private static Transform CriarTransformacao(string algoritmo)
        {
            if (algoritmo == SignedXml.XmlDsigExcC14NTransformUrl)
            {
                return new XmlDsigExcC14NTransform();
            }

            if (algoritmo == SignedXml.XmlDsigExcC14NWithCommentsTransformUrl)
            {
                return new XmlDsigExcC14NWithCommentsTransform();
            }

            if (algoritmo == SignedXml.XmlDsigC14NWithCommentsTransformUrl)
            {
                return new XmlDsigC14NWithCommentsTransform();
            }

            // Any other URI, including null, falls back to inclusive C14N, the same as the default
            // overload.
            return new XmlDsigC14NTransform();
        }
    }
}
