using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TORRELIO.MicroServico.Base.Extensoes
{
    /// <summary>
    /// Extensões para documentos XML.
    /// </summary>
    public static class XmlDocumentExtensions
    {
        private static readonly Type[] _serializableTypes;

        private static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

        /// <summary>
        /// Assina um documento XML.
        /// </summary>
        /// <param name="documento">Documento XML a ser assinado.</param>
        /// <param name="certificado">Certificado a ser utilizado para assinar o documento.</param>
        /// <param name="elementoASerAssinado">Nome da TAG que será assinada.</param>
        /// <exception cref="Exception">O certificado não pode ser nulo.</exception>
        public static void AssinarDocumentoXml(this XmlDocument documento, X509Certificate2 certificado, string elementoASerAssinado)
        {
            AssinarDocumentoXml(documento, certificado, elementoASerAssinado, null);
        }

        /// <summary>
        /// Assinar documento XML.
        /// </summary>
        /// <param name="documento">Documento a ser assinado.</param>
        /// <param name="certificado">Certificado.</param>
        /// <param name="elementoASerAssinado">Tag que será assinada.</param>
        /// <param name="noAnteriorAoDaAssinatura">Tag no nó anterior ao da assinatura.</param>
        /// <exception cref="Exception">O certificado não pode ser nulo.</exception>
        public static void AssinarDocumentoXml(this XmlDocument documento, X509Certificate2 certificado, string elementoASerAssinado, string noAnteriorAoDaAssinatura)
        {
            if (certificado == null)
            {
                throw new Exception("O certificado não pode ser nulo.");
            }

            // A Signature element is inserted into the document on every pass of this loop. The
            // matching nodes are copied to a list first, so inserted nodes are not visited.
            foreach (XmlNode noReferenciado in documento.DocumentElement.GetElementsByTagName(elementoASerAssinado).Cast<XmlNode>().ToList())
            {
                string id = string.Empty;
                // The attribute name is compared without regard to case, so "Id", "ID" and "id"
                // all qualify. The first match wins.
                foreach (XmlAttribute attribute in noReferenciado.Attributes)
                {
                    if (attribute.Name.ToLower() == "id")
                    {
                        id = attribute.Value;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(id))
                {
                    throw new ArgumentException("Os elementos a serem assinados devem ter um atributo ID com valor válido");
                }

                // The reference points to the element by its ID, for example "#NFe123". The
                // enveloped transform then excludes the signature from the digest, and this is
                // what allows the signature to sit inside the signed content.
                Reference reference = new Reference(string.Format("#{0}", id));
                reference.DigestMethod = SignedXml.XmlDsigSHA1Url;
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform(false));
                reference.AddTransform(new XmlDsigC14NTransform(false));

                KeyInfo kInfo = new KeyInfo();
                kInfo.AddClause(new KeyInfoX509Data(certificado));

                // PrivateKey must be present on the certificate. Without it, ComputeSignature
                // cannot sign.
                SignedXml signedXml = new SignedXml(documento)
                {
                    SigningKey = certificado.PrivateKey,
                    KeyInfo = kInfo
                };

                signedXml.AddReference(reference);
                // The SignedInfo is canonicalized with inclusive C14N without comments, the same
                // method as the reference transform.
                signedXml.SignedInfo.CanonicalizationMethod = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";
                // NFe and its kin take RSA-SHA1 with SHA-1 digests; the library default is SHA-256.
                signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

                signedXml.ComputeSignature();

                var signXml = signedXml.GetXml();

                if (!string.IsNullOrWhiteSpace(noAnteriorAoDaAssinatura))
                {
                    // Only the first element with this name anywhere in the document is used.
                    // InsertAfter requires it to be a child of the signed node's parent; otherwise
                    // it throws.
                    var noPosterior = documento.DocumentElement.GetElementsByTagName(noAnteriorAoDaAssinatura)[0];
                    noReferenciado.ParentNode.InsertAfter(signXml, noPosterior);
                }
                else
                {
                    // With no anchor tag, each signature goes right after the element it signs, as
                    // its sibling.
                    noReferenciado.ParentNode.InsertAfter(signXml, noReferenciado);
                }
            }
        }

        /// <summary>
        /// Busca o valor da tag de um documento XML.
        /// </summary>
        /// <param name="xml">Documento XML.</param>
        /// <param name="xpath">Nome da TAG.</param>
        /// <returns>Retorna o valor informado na TAG.</returns>
        public static string BuscaValorDoNo(this XmlDocument xml, string xpath)
        {
            var nodeBuscado = xml.SelectSingleNode(xpath);
            if (nodeBuscado != null)
            {
                // InnerXml returns the node's child markup, not only its text. Null means that no
                // node matched.
                return nodeBuscado.InnerXml;
            }

            return null;
        }

        /// <summary>
        /// Busca conjunto de valores.
        /// </summary>
        /// <param name="xml">Documento xml.</param>
        /// <param name="xpath">Nome da TAG.</param>
        /// <returns>retorna o conjunto de valores informados no xpath.</returns>
        public static string BuscaConjuntoDeValores(this XmlDocument xml, string xpath)
        {
            var nodeBuscado = xml.SelectSingleNode(xpath);
            if (nodeBuscado != null)
            {
                // OuterXml includes the node's own tag as well as its content.
                return nodeBuscado.OuterXml;
            }

            return null;
        }

        /// <summary>
        /// Busca elementos.
        /// </summary>
        /// <param name="xml">Documento XML.</param>
        /// <param name="xpath">Nome da TAG.</param>
        /// <returns>Retorna uma lista de TAG</returns>
        public static List<string> BuscaElementos(this XmlDocument xml, string xpath)
        {
            List<string> elementos = new List<string>();
            XmlNodeList nosBuscados = xml.SelectNodes(xpath);

            foreach (var itemNoBuscado in nosBuscados)
            {
                // SelectNodes returns a list here, so in practice this branch always adds. A query
                // that matches nothing returns an empty list.
                if (nosBuscados != null)
                {
                    elementos.Add(((XmlNode)itemNoBuscado).InnerText);
                }
                else
                {
                    return null;
                }
            }

            return elementos;
        }

        /// <summary>
        /// Serializar objeto para XML.
        /// </summary>
        /// <typeparam name="T">Tipo utilizado na serialização.</typeparam>
        /// <param name="obj">Objeto que será serializado.</param>
        /// <param name="removeNameSpaces">Remove os nomes de espaço.</param>
        /// <returns>Retorna o XML serizalizado.</returns>
        public static string XmlSerializar<T>(this T obj, bool removeNameSpaces = false)
        {
            XmlSerializer serializacao = GetSerializerFor<T>();

            XmlWriterSettings configuracoes = new XmlWriterSettings
            {
                Indent = true,
                Encoding = new UTF8Encoding(true)
            };

            // Utf8StringWriter reports UTF-8 as its encoding, so the XML declaration says utf-8
            // instead of the utf-16 that a plain StringWriter would report. The BOM setting in the
            // writer settings does not add a BOM to a string.
            using (StringWriter textWriter = new Utf8StringWriter())
            {
                using (XmlWriter xmlWrite = XmlWriter.Create(textWriter, configuracoes))
                {
                    serializacao.Serialize(xmlWrite, obj);
                }

                // Namespace removal is a literal text match. It only applies when both
                // declarations appear in exactly this order, separated by one space. The space
                // before them is kept, so the root tag keeps a trailing blank.
                if (removeNameSpaces)
                {
                    // The "{@E@}" marker is removed from the serialized text in both branches, so
                    // the two returns differ only in the namespace removal.
                    return textWriter.ToString()
                                        .Replace("{@E@}", string.Empty)
                                        .Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", string.Empty);
                }

                return textWriter.ToString().Replace("{@E@}", string.Empty);
            }
        }

        /// <summary>
        /// Converte uma string contendo um XML para uma objeto informado.
        /// </summary>
        /// <typeparam name="T">Tipo utilizado na serialização.</typeparam>
        /// <param name="xml">Valor xml.</param>
        /// <returns><![CDATA[Classes do objeto serializado <T>]]></returns>
        /// <exception cref="XmlException">Erro da serialização do XML</exception>
        public static T XmlDeserializar<T>(this string xml)
        {
            try
            {
                xml = RemoveBOM(xml);
                XmlSerializer serializacao = GetSerializerFor<T>();

                using (XmlReader xmlLeituraLayoutRps = XmlReader.Create(new StringReader(xml)))
                {
                    return (T)serializacao.Deserialize(xmlLeituraLayoutRps);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a null input, is rewrapped as an XmlException. The
                // message includes the full XML text and the inner stack trace.
                throw new XmlException(string.Format("Erro ao deserializar XML {0} - Trace {1} - XML: {2} ", ex.Message, ex.StackTrace, xml));
            }
        }

        /// <summary>
        /// Serialização para XML.
        /// </summary>
        /// <typeparam name="T">Tipo utilizado na serialização.</typeparam>
        /// <returns>Retorna a serialização do objeto informado.</returns>
        private static XmlSerializer GetSerializerFor<T>()
        {
            var type = typeof(T);
            // The cache is a plain Dictionary guarded by a lock. Each XmlSerializer is built once
            // per T and then reused.
            lock (serializers)
            {
                if (!serializers.ContainsKey(type))
                {
                    // _serializableTypes is never assigned, so it stays null and no extra types are
                    // passed to the serializer.
                    var nextSerializer = new XmlSerializer(type, _serializableTypes);
                    serializers.Add(type, nextSerializer);
                }

                return serializers[type];
            }
        }

        /// <summary>
        /// Remove BOM conteudo.
        /// </summary>
        /// <param name="contents">Conteúdo texto.</param>
        /// <returns>Retorna o contento sem o BOM.</returns>
        private static string RemoveBOM(string contents)
        {
            // A leading U+FEFF character is dropped only when the text has at least two
            // characters. A lone BOM is left as it is.
            if (contents.Length > 1 && contents.Substring(0, 1).ToCharArray()[0] == '\xFEFF')
            {
                contents = contents.Substring(1);
            }

            // This handles a UTF-8 BOM that was decoded as Latin-1 text. Replace removes every
            // occurrence of it, not only the leading one.
            if (contents.StartsWith("ï»¿"))
            {
                contents = contents.Replace("ï»¿", "");
            }

            return contents;
        }

        /// <summary>
        /// Atualiza valor da tag XML.
        /// </summary>
        /// <param name="documentoXML">Documento XML.</param>
        /// <param name="nomeTag">Nome da TAG.</param>
        /// <param name="novoValor">Novo valor para ser atualizado no campo da TAG.</param>
        /// <returns>Retorna o xml documento com o novo valor da Tag.</returns>
        /// <exception cref="ArgumentException">se o nome da tag estiver vazia ou nulo.</exception>
        /// <exception cref="XmlException">exceção XML.</exception>
        public static XmlDocument AtualizarValorDaTag(this XmlDocument documentoXML, string nomeTag, string novoValor)
        {
            if (string.IsNullOrEmpty(nomeTag))
            {
                throw new ArgumentException("O nomeTag não deve ser vazio ou nulo.");
            }

            // An empty new value is rejected, so this method cannot clear a tag.
            if (string.IsNullOrEmpty(novoValor))
            {
                throw new ArgumentException("O novoValor não deve ser vazio ou nulo.");
            }

            try
            {
                // local-name() matches the tag in any namespace. nomeTag is inserted as written,
                // so a quote in it breaks the expression, and that error surfaces through the
                // catch below.
                string xpathBusca = "//*[local-name()='" + nomeTag + "']";
                XmlNode nodeTag = documentoXML.SelectSingleNode(xpathBusca);
                if (nodeTag != null)
                {
                    // InnerXml parses novoValor as markup, so characters like '<' or '&' must form
                    // valid XML. Only the first matching node is updated.
                    nodeTag.InnerXml = novoValor;
                }
            }
            catch
            {
                // Any failure becomes a generic Exception, and the original error is not kept.
                throw new Exception("Ocorreu um erro ao tentar atualizar o valor da tag.");
            }

            return documentoXML;
        }

        /// <summary>
        /// Assinar um XML.
        /// </summary>
        /// <param name="xml">xml que será assinada.</param>
        /// <param name="certificado">Certificado que será utilizado na assinatura do XML.</param>
        /// <param name="tag">Tag que será assinada dentro do conteúdo xml que será assinada.</param>
        /// <param name="inserirAposATag">Nome da tag que irá gerar a assinatura e será colocada logo apos, antes de fechar a tag ou zeor nenhuma tag.</param>
        /// <returns>String xml Assinada.</returns>
        public static string AssinarXml(this string xml, X509Certificate2 certificado, string tag, string inserirAposATag)
        {
            var documento = new XmlDocument();
            // Clearing the resolver keeps the parser from fetching external DTDs or entities.
            documento.XmlResolver = null;
            documento.LoadXml(xml);

            // Only the first matching element is signed. If either tag is missing, the [0] index
            // gives null and the code below throws a NullReferenceException.
            var noAAssinar = documento.DocumentElement.GetElementsByTagName(tag)[0];
            var noPosterior = documento.DocumentElement.GetElementsByTagName(inserirAposATag)[0];

            string id = string.Empty;
            foreach (XmlAttribute attribute in noAAssinar.Attributes)
            {
                if (attribute.Name.ToLower() == "id")
                {
                    id = attribute.Value;
                    break;
                }
            }

            // If the element has no id attribute, the reference becomes "#", which is unlike the
            // ArgumentException raised by AssinarDocumentoXml.
            Reference reference = new Reference("#" + id);
            reference.DigestMethod = SignedXml.XmlDsigSHA1Url;

            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());

            KeyInfo kInfo = new KeyInfo();
            kInfo.AddClause(new KeyInfoX509Data(certificado));

            SignedXml signedXml = new SignedXml(documento)
            {
                SigningKey = certificado.PrivateKey,
                KeyInfo = kInfo,
            };

            signedXml.AddReference(reference);
            signedXml.SignedInfo.CanonicalizationMethod = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";
            // NFe and its kin take RSA-SHA1 with SHA-1 digests; the library default is SHA-256.
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            signedXml.ComputeSignature();

            var signXml = signedXml.GetXml();

            // The signature goes after the anchor tag, which must share the signed element's
            // parent.
            noAAssinar.ParentNode.InsertAfter(signXml, noPosterior);

            xml = documento.OuterXml;

            return xml;
        }
    }

    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }
    }
}
