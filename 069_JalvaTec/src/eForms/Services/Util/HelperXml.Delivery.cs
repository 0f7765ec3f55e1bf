using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Security;
using JalvaTec.Util;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Steps the engine applies to a document before it is sent: the delivery-receipt hash of an
    /// NFe delivery event (as 017 does it for the CTe one), the MDFe QR code group, and the NFe
    /// EPEC event of a document.
    /// </summary>
    public static partial class HelperXml
    {
        #region Delivery receipt

        /// <summary>
        /// The delivery event with the hash of its receipt image (Base64 of SHA-1 over the key
        /// followed by the image's Base64 text) and the hash date (now), after the GPS position
        /// when there is one, else after the receiver's name; an earlier hash is replaced.
        /// </summary>
        public static string CalcImgHash(XDocument xDoc, string imgBase64)
        {
            XElement detEvento = DeliveryDetail(xDoc);
            detEvento.Elements().Where(x => x.Name.LocalName == "hashComprovante" || x.Name.LocalName == "dhHashComprovante").Remove();
            string key = xDoc.Descendants().Where(x => x.Name.LocalName == "chNFe").Select(x => x.Value).FirstOrDefault();
            XNamespace ns = detEvento.Name.Namespace;
            XElement after = detEvento.Elements().LastOrDefault(x => x.Name.LocalName == "longGPS")
                ?? detEvento.Elements().LastOrDefault(x => x.Name.LocalName == "xNome")
                ?? detEvento.Elements().Last();
            after.AddAfterSelf(new XElement(ns + "hashComprovante", Cryptography.ConvertToBase64SHA1HashCode(key + imgBase64)),
                               new XElement(ns + "dhHashComprovante", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")));
            return xDoc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The delivery event whose hash came with it (no image): only the hash date (now) is
        /// added after the hash, when missing.
        /// </summary>
        public static string AddDhHash(XDocument xDoc, string imgBase64)
        {
            XElement detEvento = DeliveryDetail(xDoc);
            XElement hash = detEvento.Elements().FirstOrDefault(x => x.Name.LocalName == "hashComprovante");
            if (hash != null && !detEvento.Elements().Any(x => x.Name.LocalName == "dhHashComprovante"))
                hash.AddAfterSelf(new XElement(detEvento.Name.Namespace + "dhHashComprovante", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")));
            return xDoc.ToString(SaveOptions.DisableFormatting);
        }

        private static XElement DeliveryDetail(XDocument xDoc)
        {
            return xDoc.Descendants().First(x => x.Name.LocalName == "detEvento");
        }

        #endregion

        #region MDFe QR code

        /// <summary>
        /// The MDFe without a QR code group it may already carry, so that it is made anew.
        /// </summary>
        public static string AdjustMDFeQRCodeTags(XDocument doc)
        {
            doc.Descendants().Where(x => x.Name.LocalName == "infMDFeSupl").Remove();
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Puts the QR code group (infMDFeSupl/qrCodMDFe) after infMDFe: the query address
        /// (QrCodeMDFeURL) with the key and environment; in contingency also the key signed with
        /// the certificate's private key (RSA-SHA1, Base64).
        /// </summary>
        public static string GenerateQRCodeForMDFe(string documentXml, string documentKey, string tpAmb, XDocument doc, bool contingency, string certificateName)
        {
            string qrCode = QrCodeMDFeURL + (QrCodeMDFeURL != null && QrCodeMDFeURL.Contains("?") ? "&" : "?") + "chMDFe=" + documentKey + "&tpAmb=" + tpAmb;
            if (contingency)
            {
                X509Certificate2 certificate = GetCertificate(certificateName, false);
                using (RSA rsa = certificate.GetRSAPrivateKey())
                    qrCode += "&sign=" + Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(documentKey), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            }

            XDocument mdfe = XDocument.Parse(documentXml);
            XElement infMDFe = mdfe.Descendants().First(x => x.Name.LocalName == "infMDFe");
            XNamespace ns = infMDFe.Name.Namespace;
            infMDFe.AddAfterSelf(new XElement(ns + "infMDFeSupl", new XElement(ns + "qrCodMDFe", new XCData(qrCode))));
            return mdfe.ToString(SaveOptions.DisableFormatting);
        }

        #endregion

        #region Print control

        /// <summary>
        /// For a controlled print, the payment slips of the extra document (documento
        /// tipo="boleto") in the order of their installments: by the installment after the dash of
        /// parcelas (id-installment), then by the id; the other documents keep their places.
        /// </summary>
        public static string SortInvoicesByInstallment(string extraDoc)
        {
            if (string.IsNullOrEmpty(extraDoc) || !extraDoc.Contains("tipo=\"boleto\"")) return extraDoc;
            XDocument doc = XDocument.Parse(extraDoc);
            XElement documentos = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == "documentos");
            if (documentos == null) return extraDoc;

            var all = documentos.Elements().ToList();
            var slips = all.Where(x => (string)x.Attribute("tipo") == "boleto").ToList();
            if (slips.Count < 2) return extraDoc;
            var sorted = slips.OrderBy(x => Installment(x, 1)).ThenBy(x => Installment(x, 0)).ToList();

            int next = 0;
            documentos.RemoveNodes();
            foreach (XElement document in all)
                documentos.Add((string)document.Attribute("tipo") == "boleto" ? sorted[next++] : document);
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        private static long Installment(XElement slip, int part)
        {
            string parcelas = slip.Descendants().Where(x => x.Name.LocalName.Equals("parcelas", StringComparison.OrdinalIgnoreCase)).Select(x => x.Value.Trim()).FirstOrDefault() ?? string.Empty;
            string[] parts = parcelas.Split('-');
            long value;
            return parts.Length > part && long.TryParse(parts[part].Trim(), out value) ? value : long.MaxValue;
        }

        #endregion

        #region EPEC

        /// <summary>
        /// The EPEC event (110140) of an NFe for the national environment of the connection found
        /// for it, with the issue and recipient data of the document, signed with the job's
        /// certificate; empty when it can't be signed. With updateHourOnDhEmi the issue time is
        /// the current time of day on the document's issue date.
        /// </summary>
        public static string CreateXmlEPECNFe(string documentXml, string certificateName, NfeConnectionVO epecConnection, NfeConnectionVO jobConnection, bool updateHourOnDhEmi)
        {
            XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(documentXml));
            Func<XElement, string, string> read = (parent, tag) => parent == null ? string.Empty : parent.Elements(tag).Select(x => x.Value).FirstOrDefault() ?? string.Empty;
            XElement infNFe = doc.FindElement("infNFe");
            XElement ide = doc.FindElement("ide");
            XElement emit = doc.FindElement("emit");
            XElement dest = doc.FindElement("dest");
            XElement total = doc.FindElement("ICMSTot");
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(infNFe.FindAttribute("Id").ValueOrDefault());
            string version = epecConnection != null && !string.IsNullOrEmpty(epecConnection.CabEvents) ? epecConnection.CabEvents : jobConnection.CabEvents;
            int tpAmb = epecConnection != null && epecConnection.ambientType > 0 ? epecConnection.ambientType : jobConnection.ambientType;

            string dhEmi = read(ide, "dhEmi");
            if (updateHourOnDhEmi)
            {
                DateTimeOffset issued = DateTimeOffset.Parse(dhEmi, CultureInfo.InvariantCulture);
                dhEmi = new DateTimeOffset(issued.Date + DateTime.Now.TimeOfDay, issued.Offset).ToString("yyyy-MM-ddTHH:mm:sszzz");
            }

            string recipient = !string.IsNullOrEmpty(read(dest, "CNPJ")) ? "<CNPJ>" + read(dest, "CNPJ") + "</CNPJ>"
                : !string.IsNullOrEmpty(read(dest, "CPF")) ? "<CPF>" + read(dest, "CPF") + "</CPF>"
                : "<idEstrangeiro>" + read(dest, "idEstrangeiro") + "</idEstrangeiro>";
            string recipientIE = read(dest, "IE");

            string xml = "<evento versao=\"" + version + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infEvento Id=\"ID110140" + key + "01\"><cOrgao>91</cOrgao><tpAmb>" + tpAmb
                + "</tpAmb>" + AuthorTag(key) + "<chNFe>" + key + "</chNFe><dhEvento>" + EventDate(DateTime.Now, jobConnection.TimeZone) + "</dhEvento><tpEvento>110140</tpEvento>"
                + "<nSeqEvento>1</nSeqEvento><verEvento>" + version + "</verEvento><detEvento versao=\"" + version + "\"><descEvento>EPEC</descEvento><cOrgaoAutor>"
                + key.Substring(0, 2) + "</cOrgaoAutor><tpAutor>1</tpAutor><verAplic>" + read(ide, "verProc") + "</verAplic><dhEmi>" + dhEmi + "</dhEmi><tpNF>"
                + read(ide, "tpNF") + "</tpNF><IE>" + read(emit, "IE") + "</IE><dest><UF>" + read(dest?.Element("enderDest"), "UF") + "</UF>" + recipient
                + (string.IsNullOrEmpty(recipientIE) ? string.Empty : "<IE>" + recipientIE + "</IE>") + "<vNF>" + read(total, "vNF") + "</vNF><vICMS>" + read(total, "vICMS")
                + "</vICMS><vST>" + read(total, "vST") + "</vST></dest></detEvento></infEvento></evento>";
            try
            {
                return SignXmlEventNFe(xml, certificateName);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
