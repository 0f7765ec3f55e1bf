// Stand-in for Dinamo.Hsm.DinamoClient of the Dinamo HSM client library. No device: keys and
// certificates are kept in a local folder per HSM address (DINAMO_HSM_DIR, else the temp folder),
// and signing is done here with them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace Dinamo.Hsm
{
    public class DinamoClient
    {
        public enum HASH_ALG
        {
            ALG_MD5 = 1,
            ALG_SHA1 = 2,
            ALG_SHA2_256 = 4
        }

        public class CertAssociation
        {
            public string CertificateName { get; set; }
            public string PrivateKeyName { get; set; }
        }

        private const string Associacoes = "associations.txt";
        private string _pasta;

        /// <summary>
        /// The password is ignored in this stub and no device is reached: Connect only checks that
        /// an address and user are given and picks a local folder for that address, unlike the
        /// library, which opens an authenticated session with the HSM.
        /// </summary>
        public void Connect(string address, string user, string password)
        {
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(user))
            {
                throw new DinamoException("Endereço ou usuário do HSM não informado.");
            }

            var raiz = Environment.GetEnvironmentVariable("DINAMO_HSM_DIR");
            if (string.IsNullOrEmpty(raiz))
            {
                raiz = Path.Combine(Path.GetTempPath(), "dinamo-hsm");
            }

            _pasta = Path.Combine(raiz, Uri.EscapeDataString(address));
            Directory.CreateDirectory(_pasta);
        }

        public void Disconnect()
        {
            _pasta = null;
        }

        public bool IsKeyExist(string keyId)
        {
            return File.Exists(Caminho(keyId));
        }

        public byte[] ReadFile(string fileId)
        {
            var caminho = Caminho(fileId);
            if (!File.Exists(caminho))
            {
                throw new DinamoException($"Objeto {fileId} não existe no HSM.");
            }

            return File.ReadAllBytes(caminho);
        }

        /// <summary>
        /// Keeps the private key under keyId and the certificate (DER) under certId, and
        /// associates them.
        /// </summary>
        public void ImportPKCS12(string pkcs12File, string password, string keyId, string certId, bool exportable)
        {
            // The exportable argument is ignored in this stub: the key is always written out as an
            // exportable PKCS#12 file, whereas the library imports it into the HSM as exportable
            // or not according to that flag.
            var certificado = new X509Certificate2(File.ReadAllBytes(pkcs12File), password, X509KeyStorageFlags.Exportable);
            if (!certificado.HasPrivateKey)
            {
                throw new DinamoException("O PKCS#12 não tem chave privada.");
            }

            File.WriteAllBytes(Caminho(keyId), certificado.Export(X509ContentType.Pkcs12));
            File.WriteAllBytes(Caminho(certId), certificado.Export(X509ContentType.Cert));
            File.AppendAllText(Caminho(Associacoes), certId + "\t" + keyId + Environment.NewLine);
        }

        /// <summary>
        /// Removes a key or certificate and its associations; nothing happens when it isn't there.
        /// </summary>
        public void RemoveObjectIfExists(string objectId)
        {
            if (string.IsNullOrEmpty(objectId) || !File.Exists(Caminho(objectId)))
            {
                return;
            }

            File.Delete(Caminho(objectId));
            var arquivo = Caminho(Associacoes);
            if (File.Exists(arquivo))
            {
                File.WriteAllLines(arquivo, File.ReadAllLines(arquivo).Where(l => !l.Split('\t').Contains(objectId)));
            }
        }

        public List<CertAssociation> ListCertAssociations(bool showInvalid)
        {
            var arquivo = Caminho(Associacoes);
            if (!File.Exists(arquivo))
            {
                return new List<CertAssociation>();
            }

            return File.ReadAllLines(arquivo)
                .Where(l => l.Contains("\t"))
                .Select(l => l.Split('\t'))
                .Where(p => showInvalid || (File.Exists(Caminho(p[0])) && File.Exists(Caminho(p[1]))))
                .Select(p => new CertAssociation { CertificateName = p[0], PrivateKeyName = p[1].Contains("/") ? p[1].Substring(p[1].LastIndexOf('/') + 1) : p[1] })
                .ToList();
        }

        public byte[] SignHash(string keyId, HASH_ALG algHash, byte[] hash)
        {
            using (var rsa = Chave(keyId))
            {
                return rsa.SignHash(hash, Algoritmo(algHash), RSASignaturePadding.Pkcs1);
            }
        }

        /// <summary>
        /// Enveloped signature. filter "namespace|tag|id" signs that element by its Id and puts the
        /// signature after it; "''" or empty signs the whole document and puts it last in the root.
        /// </summary>
        public byte[] SignXML(string keyId, HASH_ALG algHash, string certId, string xml, string filter)
        {
            var documento = new XmlDocument { PreserveWhitespace = true };
            documento.LoadXml(xml);

            XmlElement elemento = null;
            var uri = string.Empty;
            var partes = (filter ?? string.Empty).Split('|');
            if (partes.Length == 3)
            {
                elemento = documento.GetElementsByTagName(partes[1], partes[0]).OfType<XmlElement>().FirstOrDefault()
                    ?? throw new DinamoException($"Tag {partes[1]} não encontrada.");
                uri = "#" + partes[2];
            }

            var sha1 = algHash == HASH_ALG.ALG_SHA1;
            var reference = new Reference(uri) { DigestMethod = sha1 ? SignedXml.XmlDsigSHA1Url : SignedXml.XmlDsigSHA256Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());

            var keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(new X509Certificate2(ReadFile(certId))));

            using (var rsa = Chave(keyId))
            {
                var signedXml = new SignedXml(documento) { SigningKey = rsa, KeyInfo = keyInfo };
                signedXml.AddReference(reference);
                signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;
                signedXml.SignedInfo.SignatureMethod = sha1 ? SignedXml.XmlDsigRSASHA1Url : SignedXml.XmlDsigRSASHA256Url;
                signedXml.ComputeSignature();

                var assinatura = documento.ImportNode(signedXml.GetXml(), true);
                if (elemento != null)
                {
                    elemento.ParentNode.InsertAfter(assinatura, elemento);
                }
                else
                {
                    documento.DocumentElement.AppendChild(assinatura);
                }
            }

            var declaracao = documento.FirstChild as XmlDeclaration;
            return Encoding.UTF8.GetBytes(declaracao != null ? documento.OuterXml : documento.DocumentElement.OuterXml);
        }

        private RSA Chave(string keyId)
        {
            var certificado = new X509Certificate2(ReadFile(keyId), (string)null, X509KeyStorageFlags.Exportable);
            return certificado.GetRSAPrivateKey() ?? throw new DinamoException($"{keyId} não é uma chave privada.");
        }

        private static HashAlgorithmName Algoritmo(HASH_ALG algHash)
        {
            switch (algHash)
            {
                case HASH_ALG.ALG_MD5: return HashAlgorithmName.MD5;
                case HASH_ALG.ALG_SHA2_256: return HashAlgorithmName.SHA256;
                default: return HashAlgorithmName.SHA1;
            }
        }

        private string Caminho(string nome)
        {
            if (_pasta == null)
            {
                throw new DinamoException("Cliente não conectado ao HSM.");
            }

            return Path.Combine(_pasta, Uri.EscapeDataString(nome));
        }
    }
}
