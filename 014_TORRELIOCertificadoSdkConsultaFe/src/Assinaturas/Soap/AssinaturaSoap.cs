/*
 * Adds a WS-Security signature to a SOAP envelope. It finds the Body by local name, gives it a
 * wsu:Id when it has none, and makes sure a Header exists before the Body. A wsse:Security element
 * is added to that Header, and the Body is signed with exclusive C14N, a SHA-1 digest and
 * RSA-SHA1. The nested SignedXml subclass lets ComputeSignature resolve the reference through
 * wsu:Id.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.ComAtributo;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Soap
{
    /// <summary>
    /// WS-Security signature of a SOAP envelope: the Body, referenced by its wsu:Id, is signed
    /// and the Signature goes in a wsse:Security header.
    /// </summary>
    public static class AssinaturaSoap
    {
        private const string NamespaceWsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string NamespaceWsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        public static string AssinarSoap(X509Certificate2 certificado, string xml)
        {
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(xml);

            var envelope = documento.DocumentElement;
            var body = AssinaturaComAtributo.BuscarElemento(documento, "Body")
                ?? throw new ArgumentException("O envelope Soap não tem a tag Body.");

            // Only an Id in the wsu namespace is read; a plain Id attribute on the Body is not
            // reused.
            var id = body.GetAttribute("Id", NamespaceWsu);
            if (string.IsNullOrEmpty(id))
            {
                // A GUID in N format (32 hex digits, no dashes) keeps the new id unique within the
                // envelope.
                id = "Body-" + Guid.NewGuid().ToString("N");
                var atributo = documento.CreateAttribute("wsu", "Id", NamespaceWsu);
                atributo.Value = id;
                body.Attributes.Append(atributo);
            }

            var header = AssinaturaComAtributo.BuscarElemento(documento, "Header");
            if (header == null)
            {
                // The new Header takes the envelope's prefix and namespace, so it matches the
                // envelope's SOAP version.
                header = documento.CreateElement(envelope.Prefix, "Header", envelope.NamespaceURI);
                envelope.InsertBefore(header, body);
            }

            var security = documento.CreateElement("wsse", "Security", NamespaceWsse);
            // Security is added before signing, but the reference covers only the Body, so this
            // header change does not affect the digest.
            header.AppendChild(security);

            var reference = new Reference("#" + id) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            // There is no enveloped transform because the Signature sits in the Header, outside
            // the signed Body.
            reference.AddTransform(new XmlDsigExcC14NTransform());

            var keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(certificado));

            var signedXml = new AssinaturaWsu(documento)
            {
                SigningKey = certificado.GetRSAPrivateKey(),
                KeyInfo = keyInfo
            };
            signedXml.AddReference(reference);
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            signedXml.ComputeSignature();

            // GetXml builds the Signature in its own document, so it is imported before being
            // appended to Security.
            security.AppendChild(documento.ImportNode(signedXml.GetXml(), true));

            return documento.OuterXml;
        }

        /// <summary>
        /// SignedXml only finds plain Id attributes; this also finds wsu:Id.
        /// </summary>
        private class AssinaturaWsu : SignedXml
        {
            public AssinaturaWsu(XmlDocument xml) : base(xml)
            {
            }

            public override XmlElement GetIdElement(XmlDocument doc, string id)
            {
                // The base lookup is tried first; only when it misses is every element scanned for
                // a matching wsu:Id.
                var retorno = base.GetIdElement(doc, id);
                if (retorno != null)
                {
                    return retorno;
                }

                foreach (XmlNode no in doc.GetElementsByTagName("*"))
                {
                    if (no is XmlElement elemento && elemento.GetAttribute("Id", NamespaceWsu) == id)
                    {
                        return elemento;
                    }
                }

                return null;
            }
        }
    }
}
