using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.Win32;
using JalvaTec.Security;
using JalvaTec.eForms.VO;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Signing of the documents, requests and events with the job's installed certificate (found in the
    /// personal store by name): an enveloped XML-DSig over the element's Id, placed after the element
    /// (or after its supplement group), as the CTe helper does it, for NFe and MDFe as well.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Runs the signing function; with UseThreadToSign set in the connector's key it runs on a task
        /// that may take 7 seconds (TestToUseThreadToSign makes it wait 12 s to try the time limit), and
        /// a failed task leaves the XML unsigned.
        /// </summary>
        public static string SignXML(this string xmlFile, string certificateName, bool connectionStatus, Func<string, string, bool, string> function)
        {
            string signedXML;
            var useThread = ReadConnectorFlag("UseThreadToSign");
            var testToUseThreadToSign = ReadConnectorFlag("TestToUseThreadToSign");
            if (useThread)
            {
                try
                {
                    var cancellationToken = new CancellationTokenSource();
                    var task = Task.Factory.StartNew(() =>
                    {
                        string result = string.Empty;
                        if (testToUseThreadToSign)
                            Thread.Sleep(12000);
                        else
                            result = function.Invoke(xmlFile, certificateName, connectionStatus);
                        cancellationToken.Token.ThrowIfCancellationRequested();
                        return result;
                    }, cancellationToken.Token);

                    task.Wait(7000, cancellationToken.Token);
                    cancellationToken.Cancel();

                    if (!task.IsCompleted)
                        throw new OperationCanceledException("A assinatura do documento ultrapassou o tempo limite.");

                    signedXML = task.Result;
                }
                catch (AggregateException)
                {
                    signedXML = xmlFile;
                }
            }
            else
            {
                signedXML = function.Invoke(xmlFile, certificateName, connectionStatus);
            }
            return signedXML;
        }

        private static bool ReadConnectorFlag(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\JalvaTec\eForms\Connector", false))
                return key != null && Convert.ToBoolean(key.GetValue(name));
        }

        public static string SignNFe(string xmlNFe, string certName, bool connStatus)
        {
            return SignDocument(xmlNFe, "infNFe", "infNFeSupl", certName);
        }

        public static string SignCTe(string xmlCTe, string certName, bool connStatus)
        {
            return SignDocument(xmlCTe, "infCte", "infCTeSupl", certName);
        }

        public static string SignMDFe(string xmlMDFe, string certName, bool connStatus)
        {
            return SignDocument(xmlMDFe, "infMDFe", "infMDFeSupl", certName);
        }

        /// <summary>
        /// Extra documents are dropped and the text made canonical without line breaks and tabs before
        /// signing, since whitespace changed afterwards would break the digest; with the supplement (QR)
        /// group present the signature goes after it.
        /// </summary>
        private static string SignDocument(string xml, string infElement, string suplElement, string certName)
        {
            xml = RemoveExtraDocuments(xml);
            xml = MakeCanonical(xml);
            xml = xml.Replace("\r", "").Replace("\t", "").Replace("\n", "");
            if (xml.Contains("<" + suplElement + ">"))
                return SignElement(RemoveSignatureTag(xml), infElement, certName, suplElement);
            return SignElement(RemoveSignatureTag(xml), infElement, certName);
        }

        public static string SignXmlNullifyNFe(string xmlNullify, string certificateName, bool connStatus)
        {
            return SignElement(RemoveSignatureTag(xmlNullify), "infInut", certificateName);
        }

        public static string SignXmlNullifyCTe(string xmlNullify, string certificateName, bool connStatus)
        {
            return SignElement(RemoveSignatureTag(xmlNullify), "infInut", certificateName);
        }

        public static string SignXmlCancNFe(string xmlCanc, string certificateName, bool connStatus)
        {
            return SignElement(RemoveSignatureTag(xmlCanc), "infCanc", certificateName);
        }

        public static string SignXmlCancCTe(string xmlCanc, string certificateName, bool connStatus)
        {
            return SignElement(RemoveSignatureTag(xmlCanc), "infCanc", certificateName);
        }

        public static string SignXmlEventNFe(string xmlEvent, string certificateName, bool connStatus = false)
        {
            // An event cut out of its envEvento file has lost the NFe namespace it is sent in: it is signed in it.
            if (!System.Text.RegularExpressions.Regex.IsMatch(xmlEvent, "<evento [^>]*xmlns="))
                xmlEvent = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.InsertXmlnsNFeTags(xmlEvent);
            return SignElement(RemoveSignatureTag(xmlEvent), "infEvento", certificateName);
        }

        public static string SignXmlEventCTe(string xmlEvent, string certificateName, bool connStatus = false)
        {
            return SignElement(RemoveSignatureTag(xmlEvent), "infEvento", certificateName);
        }

        public static string SignXmlEventMDFe(string xmlEvent, string certificateName, bool connStatus = false)
        {
            return SignElement(RemoveSignatureTag(xmlEvent), "infEvento", certificateName);
        }

        /// <summary>
        /// The certificate with a private key whose holder name (the subject's common name) or subject is
        /// certificateName, from the user's personal store, else the machine's. A certificate that is not there
        /// throws a BusinessException, which every caller takes as the certificate's work skipped (the DFe service's
        /// consults of that certificate, a signing or consult of the filter, eMonitor's CNPJ list). connStatus is
        /// the connection status the signing functions are handed; the look-up does not read it.
        /// </summary>
        public static X509Certificate2 GetCertificate(string certificateName, bool connStatus)
        {
            foreach (StoreLocation location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                X509Store store = new X509Store(StoreName.My, location);
                try
                {
                    store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                    foreach (X509Certificate2 certificate in store.Certificates)
                    {
                        if (!certificate.HasPrivateKey)
                            continue;
                        if (string.Equals(SecurityHelper.GetCertificateOriginalName(certificate), certificateName, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(certificate.Subject, certificateName, StringComparison.OrdinalIgnoreCase))
                            return certificate;
                    }
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    // the store does not exist at this location
                }
                finally
                {
                    store.Close();
                }
            }
            throw new BusinessException(string.Format("Certificado '{0}' não encontrado.", certificateName));
        }

        public static bool IsValidCertificate(string certificateName)
        {
            return SecurityHelper.IsValid(GetCertificate(certificateName, false));
        }

        /// <summary>
        /// Signs the first element named elementName by its Id attribute (enveloped, C14N, RSA-SHA1 with
        /// the certificate in KeyInfo) and puts the Signature right after it, or after the sibling named
        /// afterElement when given.
        /// </summary>
        public static string SignElement(string xml, string elementName, string certificateName, string afterElement = null)
        {
            X509Certificate2 certificate = GetCertificate(certificateName, false);

            // Whitespace between tags is dropped before signing: the web service call sends the message loaded
            // without it, and a digest over it would differ from the one SEFAZ computes.
            XmlDocument doc = new XmlDocument { PreserveWhitespace = false };
            doc.LoadXml(xml);
            XmlElement element = (XmlElement)doc.GetElementsByTagName(elementName)[0];
            if (element == null)
                throw new InvalidOperationException(string.Format("Elemento '{0}' não encontrado para assinatura.", elementName));

            SignedXml signedXml = new SignedXml(doc) { SigningKey = certificate.PrivateKey };
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;
            Reference reference = new Reference("#" + element.GetAttribute("Id")) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            signedXml.AddReference(reference);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(certificate));
            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();

            XmlElement signature = (XmlElement)doc.ImportNode(signedXml.GetXml(), true);
            XmlNode anchor = element;
            if (!string.IsNullOrEmpty(afterElement))
            {
                XmlNode after = doc.GetElementsByTagName(afterElement)[0];
                if (after != null)
                    anchor = after;
            }
            anchor.ParentNode.InsertAfter(signature, anchor);
            return doc.OuterXml;
        }
    }
}
