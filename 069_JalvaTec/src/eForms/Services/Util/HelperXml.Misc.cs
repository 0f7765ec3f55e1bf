using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Lot wrappers, file names, XmlData bodies and TXT lines.
    /// </summary>
    public static partial class HelperXml
    {
        #region Lots

        public const string EventLotFooter = "</envEvento>";

        public const string EventCheckouttLotFooter = "</envRegSaida>";

        public const string MDFeLotFooter = "</enviMDFe>";

        /// <summary>
        /// Address of the MDFe QR code query, set from the output connection before the QR code is
        /// generated.
        /// </summary>
        public static string QrCodeMDFeURL { get; set; }

        /// <summary>
        /// Opening of an NFe event lot with its lot id; MDFe and CTe events go one by one, without a
        /// lot wrapper.
        /// </summary>
        public static string GetEventLotHeader(string version, string lotId, string documentFamily)
        {
            return "<envEvento versao=\"" + version + "\" xmlns=\"http://www.portalfiscal.inf.br/" + documentFamily + "\"><idLote>" + lotId + "</idLote>";
        }

        public static string GetEventLotHeader()
        {
            return string.Empty;
        }

        public static string GetEventCheckoutLotHeader(string version, string lotId, string documentFamily)
        {
            return "<envRegSaida versao=\"" + version + "\" xmlns=\"http://www.portalfiscal.inf.br/" + documentFamily + "\"><idLote>" + lotId + "</idLote>";
        }

        /// <summary>
        /// Opening of an MDFe lot; a synchronous send carries the indicator indSinc.
        /// </summary>
        public static string GetMDFeLotHeader(string version, string lotId, bool synchronous)
        {
            return "<enviMDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"" + version + "\"><idLote>" + lotId + "</idLote>"
                + (synchronous ? "<indSinc>1</indSinc>" : string.Empty);
        }

        #endregion

        #region File names and spool

        public static string RemoveSpecialCaractersInvalidFileName(string fileName)
        {
            return RemoveIllegalCharactersFromFileName(fileName);
        }

        /// <summary>
        /// The user a spool file names between its first {@ and @} (job{@user@}{@title@}.spl);
        /// FormsUser when there is none.
        /// </summary>
        public static string getDocumentUser(string fileName)
        {
            int pos = fileName.IndexOf("{@");
            if (pos > 0)
                return fileName.Substring(pos + 2, fileName.IndexOf("@}") - (pos + 2));
            return "FormsUser";
        }

        /// <summary>
        /// The title in the second {@...@} block of a spool file name; No Name when there is none.
        /// </summary>
        public static string getDocumentTitle(string fileName)
        {
            int pos = fileName.IndexOf("{@");
            if (pos > 0)
            {
                pos = fileName.IndexOf("{@", pos + 2);
                return fileName.Substring(pos + 2, fileName.IndexOf("@}", pos) - (pos + 2));
            }
            return "No Name";
        }

        #endregion

        #region Contents

        /// <summary>
        /// Whether an XmlData has no register in its body (or can't be read at all).
        /// </summary>
        public static bool IsFormBodyEmpty(string xmlData)
        {
            if (string.IsNullOrWhiteSpace(xmlData) || !CheckWellFormedness(xmlData)) return true;
            XDocument doc = XDocument.Parse(xmlData);
            return !doc.Descendants().Any(x => x.Name.LocalName == "XMLBody" && x.Elements().Any());
        }

        /// <summary>
        /// Escapes an ampersand that starts no entity, as some issuers send it in names.
        /// </summary>
        public static string FixCommercialECharacter(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            return Regex.Replace(xml, @"&(?!(amp|lt|gt|quot|apos|#\d+|#x[0-9a-fA-F]+);)", "&amp;");
        }

        /// <summary>
        /// The FDF as its reader takes it: from its %FDF header on.
        /// </summary>
        public static string ValidateFdf(this string content)
        {
            if (string.IsNullOrEmpty(content)) return content;
            int pos = content.IndexOf("%FDF", System.StringComparison.Ordinal);
            return pos > 0 ? content.Substring(pos) : content;
        }

        /// <summary>
        /// Takes the contents of the extra groups (additional data, controlled printing, boleto,
        /// documents, dynamic items) out of a document before it is archived or compared.
        /// </summary>
        public static string RemoveExtraDocuments(this string xml)
        {
            XDocument xDoc = XDocument.Parse(xml);
            foreach (string tag in new[] { "dadosAdic", "impressaoControlada", "boleto", "documentos" })
            {
                if (TagIsValid(xml, tag))
                {
                    string value = xDoc.FindElement(tag).ValueOrDefault();
                    if (!string.IsNullOrEmpty(value)) xml = xml.Replace(value, "");
                }
            }
            if (xml.Contains("<itensDinamicos />") || xml.Contains("<itensDinamicos/>"))
                xml = xml.Replace("<itensDinamicos />", string.Empty).Replace("<itensDinamicos/>", string.Empty);
            else if (xml.Contains("itensDinamicos"))
            {
                string value = xDoc.FindElement("itensDinamicos").ValueOrDefault();
                if (!string.IsNullOrEmpty(value)) xml = xml.Replace(value, "");
            }
            return xml;
        }

        /// <summary>
        /// Removes the elements at the given paths (root/child/...), namespaces taken off first.
        /// </summary>
        public static string RemoveTagsByTagPaths(string xml, List<string> tagsPaths)
        {
            if (tagsPaths == null || tagsPaths.Count == 0) return xml;

            XDocument xDoc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml));
            var elementsToRemove = new List<XElement>();
            CollectTagPaths(xDoc.Root, xDoc.Root.Name.LocalName, tagsPaths, elementsToRemove);
            elementsToRemove.ForEach(x => x.Remove());
            return xDoc.ToString();
        }

        private static void CollectTagPaths(XElement element, string path, List<string> tagsPaths, List<XElement> elementsToRemove)
        {
            foreach (XElement inner in element.Elements())
            {
                string currentPath = path + "/" + inner.Name.LocalName;
                if (!tagsPaths.Any(x => x.Contains(currentPath))) continue;
                if (tagsPaths.Contains(currentPath))
                    elementsToRemove.Add(inner);
                else if (inner.HasElements)
                    CollectTagPaths(inner, currentPath, tagsPaths, elementsToRemove);
            }
        }

        /// <summary>
        /// Sets one field of the first TXT record of that number (fields split by the layout
        /// separator).
        /// </summary>
        public static string ReplaceValuesInTxtLine(string text, int lineNumber, int position, string newValue)
        {
            string separator = AbstractTransformToXml.Separator.ToString();
            int start = text.IndexOf(lineNumber + separator, System.StringComparison.Ordinal);
            if (start < 0) return text;
            int end = text.IndexOf("\n", start, System.StringComparison.Ordinal);
            if (end < 0) end = text.Length;

            string line = text.Substring(start, end - start).TrimEnd('\r');
            string[] values = line.Split(AbstractTransformToXml.Separator);
            if (position >= values.Length) return text;
            values[position] = newValue;
            return text.Substring(0, start) + string.Join(separator, values) + text.Substring(start + line.Length);
        }

        /// <summary>
        /// A name of an automatic field or additional data is letters, digits and underscores.
        /// </summary>
        public static bool ValidAutomaticFieldOrDadosAdicName(string name)
        {
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, @"^[A-Za-z0-9_]+$");
        }

        /// <summary>
        /// A value of an automatic field or additional data carries no markup characters.
        /// </summary>
        public static bool ValidAutomaticFieldOrDadosAdicValue(string value)
        {
            return string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { '<', '>', '&', '"', '\'' }) == -1;
        }

        #endregion
    }
}
