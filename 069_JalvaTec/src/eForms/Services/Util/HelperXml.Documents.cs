using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Document helpers of HelperXml: SEFAZ answers, proc documents, the XmlData form layout and
    /// the answers written back to the ERP.
    /// </summary>
    public static partial class HelperXml
    {
        private const string VerAplic = "Oblato Enterprise";

        #region Nodes and tags

        /// <summary>
        /// The root element of a request document when it is named group (null otherwise), as the
        /// SEFAZ clients send it.
        /// </summary>
        public static XmlNode GetXmlNode(this string xml, string group)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc[group];
        }

        /// <summary>
        /// Replaces the text of the first tag of that name.
        /// </summary>
        public static string UpdateTagValue(string xml, string tag, string value)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            var regex = new Regex("(<" + Regex.Escape(tag) + "(\\s[^>]*)?>)[^<]*(</" + Regex.Escape(tag) + ">)");
            return regex.Replace(xml, "${1}" + value + "${3}", 1);
        }

        /// <summary>
        /// Removes every element of that local name from the document.
        /// </summary>
        public static void DeleteElement(XDocument xDoc, string elementName)
        {
            xDoc.Descendants().Where(x => x.Name.LocalName == elementName).ToList().ForEach(x => x.Remove());
        }

        /// <summary>
        /// Removes the XML signature (a full Signature element or an empty one).
        /// </summary>
        public static string RemoveSignatureTag(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            return Regex.Replace(xml, @"<(\w+:)?Signature(\s[^>]*)?(/>|>.*?</(\w+:)?Signature>)", string.Empty, RegexOptions.Singleline);
        }

        /// <summary>
        /// Drops the namespace prefixes of element names (ns2:, ds:...) and the declarations of
        /// those prefixes, leaving default namespaces as they are.
        /// </summary>
        public static string RemovePrefixesFromXml(this string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            xml = Regex.Replace(xml, @"\sxmlns:\w+\s*=\s*(""[^""]*""|'[^']*')", string.Empty);
            return Regex.Replace(xml, @"(</?)\w+:(\w)", "$1$2");
        }

        /// <summary>
        /// Drops the prefix of element names except the signature's ds: prefix.
        /// </summary>
        public static string RemoveTagPrefix(string xml)
        {
            return Regex.Replace(xml, @"(<\/?)(?!ds:)[A-Za-z0-9]+:", "$1");
        }

        public static string RemoveEmptyTagFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var emptyNodes = doc.SelectNodes("//*[not(node())]");
            for (var i = emptyNodes.Count - 1; i >= 0; i--)
                emptyNodes[i].ParentNode.RemoveChild(emptyNodes[i]);
            return doc.OuterXml;
        }

        /// <summary>
        /// Whether the text holds an XML document (and not a TXT layout).
        /// </summary>
        public static bool IsXmlContent(this string content)
        {
            if (string.IsNullOrWhiteSpace(content)) return false;
            return RemoveByteOrderMarks(content.Trim()).StartsWith("<") && CheckWellFormedness(RemoveByteOrderMarks(content.Trim()));
        }

        /// <summary>
        /// Takes out what can't stand in a stored XML: leading bytes before the first tag and
        /// characters XML 1.0 does not allow.
        /// </summary>
        public static string CleanXml(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            xml = RemoveByteOrderMarks(xml);
            return new string(xml.Where(XmlConvert.IsXmlChar).ToArray()).Trim();
        }

        #endregion

        #region Access key from the document

        /// <summary>
        /// The model (mod) of a document's XML.
        /// </summary>
        public static string GetMod(string xml)
        {
            return GetTagValue(uUtil.RemoveNamespaceFromXml(xml), "mod");
        }

        public static string GetModWithDocKey(string documentKey)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            return key.Length >= 22 ? key.Substring(20, 2) : string.Empty;
        }

        /// <summary>
        /// The emission type (position 35) of an access key without prefix.
        /// </summary>
        public static string GetTypeEmis(string documentKey)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            return key.Length >= 35 ? key.Substring(34, 1) : string.Empty;
        }

        /// <summary>
        /// Ids of the documents (infNFe/infCte/infMDFe) a file or lot holds.
        /// </summary>
        public static List<string> GetKeysFromXml(this string xmlContent, DocumentType docType)
        {
            string infTag = docType == DocumentType.CTe ? "infCte" : docType == DocumentType.MDFe ? "infMDFe" : "infNFe";
            var keys = new List<string>();
            XDocument doc = XDocument.Parse(RemoveByteOrderMarks(xmlContent));
            foreach (XElement inf in doc.Descendants().Where(x => x.Name.LocalName == infTag))
            {
                string id = inf.Attribute("Id")?.Value;
                if (!string.IsNullOrEmpty(id)) keys.Add(id);
            }
            return keys;
        }

        /// <summary>
        /// Ids of the documents of a file whose key fails its check digit.
        /// </summary>
        public static List<string> GetInvalidKeysFromXml(this string xmlContent, DocumentType docType)
        {
            return GetKeysFromXml(xmlContent, docType).Where(x => !IsValidKeyDigit(DataServiceExtensions.RemoveDocumentKeyPrefix(x))).ToList();
        }

        public static bool isValidNFeKey(string xml) { return IsValidDocumentKey(xml, "infNFe"); }

        public static bool isValidCTeKey(string xml) { return IsValidDocumentKey(xml, "infCte"); }

        public static bool isValidMDFeKey(string xml) { return IsValidDocumentKey(xml, "infMDFe"); }

        /// <summary>
        /// The CTe 1.03 key has no emission type but the same length and check digit.
        /// </summary>
        public static bool isValidCTeKey103(string xml) { return IsValidDocumentKey(xml, "infCte"); }

        private static bool IsValidDocumentKey(string xml, string infTag)
        {
            try
            {
                XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml));
                string id = doc.Descendants(infTag).FirstOrDefault()?.Attribute("Id")?.Value;
                if (string.IsNullOrEmpty(id)) return false;
                return IsValidKeyDigit(DataServiceExtensions.RemoveDocumentKeyPrefix(id));
            }
            catch (XmlException)
            {
                return false;
            }
        }

        private static bool IsValidKeyDigit(string key)
        {
            if (key == null || key.Length != 44 || !key.All(char.IsDigit)) return false;
            return CheckDigit(key.Substring(0, 43)) == key.Substring(43, 1);
        }

        /// <summary>
        /// Module 11 check digit of an access key (weights 2 to 9 from the right).
        /// </summary>
        private static string CheckDigit(string key43)
        {
            int weight = 2, sum = 0;
            for (int i = key43.Length - 1; i >= 0; i--)
            {
                sum += (key43[i] - '0') * weight;
                weight = weight == 9 ? 2 : weight + 1;
            }
            int rest = sum % 11;
            return (rest == 0 || rest == 1 ? 0 : 11 - rest).ToString();
        }

        /// <summary>
        /// Puts the right check digit in the document's key (its Id and the cDV tag).
        /// </summary>
        public static string CalculateDigitVerifier(string xml)
        {
            XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml));
            XElement inf = doc.Descendants().FirstOrDefault(x => x.Name.LocalName.IsIn("infNFe", "infCte", "infMDFe") && x.Attribute("Id") != null);
            if (inf == null) return xml;

            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(inf.Attribute("Id").Value);
            if (key.Length != 44) return xml;
            string digit = CheckDigit(key.Substring(0, 43));
            string newKey = key.Substring(0, 43) + digit;
            if (newKey != key) xml = xml.Replace(key, newKey);

            string cDV = GetTagValue(xml, "cDV");
            if (!string.IsNullOrEmpty(cDV) && cDV != digit)
                xml = xml.Replace("<cDV>" + cDV + "</cDV>", "<cDV>" + digit + "</cDV>");
            return xml;
        }

        /// <summary>
        /// Id of a nullification request: ID + cUF + year + CNPJ + model + series + first and last
        /// numbers (NFe: series 3 and numbers 9 digits).
        /// </summary>
        public static string GetInutIDNFe(string documentKey, string numIni, string numFin)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey);
            return "ID" + key.Substring(0, 2) + key.Substring(2, 2) + key.Substring(6, 14) + key.Substring(20, 2) + key.Substring(22, 3)
                + numIni.PadLeft(9, '0') + numFin.PadLeft(9, '0');
        }

        /// <summary>
        /// The CTe nullification Id has no year: ID + cUF + CNPJ + model + series + numbers.
        /// </summary>
        public static string GetInutIDCTe(string documentKey, string numIni, string numFin)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey);
            return "ID" + key.Substring(0, 2) + key.Substring(6, 14) + key.Substring(20, 2) + key.Substring(22, 3)
                + numIni.PadLeft(9, '0') + numFin.PadLeft(9, '0');
        }

        #endregion

        #region SEFAZ answers

        /// <summary>
        /// Puts the authorisation protocol (number and receipt date) in the document's ide group,
        /// for the print.
        /// </summary>
        public static string GetXmlWithNprot(string eXml, string eAutXml)
        {
            eAutXml = string.IsNullOrEmpty(eAutXml) ? string.Empty : uUtil.RemoveNamespaceFromXml(eAutXml);
            if (string.IsNullOrEmpty(eAutXml) || eAutXml.IndexOf("nProt", StringComparison.Ordinal) == -1) return eXml;

            XDocument xDocAut = XDocument.Parse(eAutXml);
            string nProt = xDocAut.FindElement("nProt").ValueOrDefault();
            string dhRecbto = xDocAut.FindElement("dhRecbto").ValueOrDefault();
            if (!string.IsNullOrEmpty(dhRecbto) && dhRecbto.Length >= 19)
                dhRecbto = string.Format(" {0}/{1}/{2} {3}", dhRecbto.Substring(8, 2), dhRecbto.Substring(5, 2), dhRecbto.Substring(0, 4), dhRecbto.Substring(11));
            else
                dhRecbto = string.Empty;

            return eXml.Replace("<ide>", "<ide><nProt>" + nProt + dhRecbto + "</nProt>");
        }
        /// <summary>
        /// The protocol group (infProt) of an authorisation or consult answer, field by field.
        /// </summary>
        public static string GetRetReceptionPattern(string autXml)
        {
            return GetRetReceptionPattern(autXml, "chNFe");
        }

        public static string GetRetReceptionPatternCTe(string autXml)
        {
            return GetRetReceptionPattern(autXml, "chCTe");
        }

        public static string GetRetReceptionPatternMDFe(string autXml)
        {
            return GetRetReceptionPattern(autXml, "chMDFe");
        }

        private static string GetRetReceptionPattern(string autXml, string keyTag)
        {
            XDocument xDocAut = XDocument.Parse(uUtil.RemoveNamespaceFromXml(autXml));
            XElement infProt = xDocAut.FindElement("infProt") ?? xDocAut.Root;

            StringBuilder result = new StringBuilder();
            string id = infProt.Attribute("Id")?.Value;
            result.Append(string.IsNullOrEmpty(id) ? "<infProt>" : @"<infProt Id=""" + id + @""">");
            foreach (string tag in new[] { "tpAmb", "verAplic", keyTag, "dhRecbto", "nProt", "digVal", "cStat", "xMotivo" })
                result.Append("<" + tag + ">" + infProt.FindChild(tag).ValueOrDefault() + "</" + tag + ">");
            result.Append("</infProt>");
            return result.ToString();
        }

        /// <summary>
        /// The infEvento groups of the event answers (retEvento) an answer holds; with
        /// onlyEmitEvents the recipient's manifestation events are left out.
        /// </summary>
        public static IList<string> GetRetEventXmls(string autXml, bool onlyEmitEvents = false)
        {
            IList<string> eventsXml = new List<string>();
            XmlDocument retEvento = new XmlDocument();
            retEvento.LoadXml(autXml);
            foreach (XmlNode infEvento in retEvento.GetElementsByTagName("infEvento"))
            {
                if (!infEvento.ParentNode.LocalName.IsIn("retEvento", "retEventoMDFe", "retEventoCTe")) continue;
                if (onlyEmitEvents)
                {
                    string tpEvento = GetTagValue(uUtil.RemoveNamespaceFromXml(infEvento.OuterXml), "tpEvento");
                    if (tpEvento.IsIn("210200", "210210", "210220", "210240")) continue;
                }
                eventsXml.Add(infEvento.OuterXml);
            }
            return eventsXml;
        }

        /// <summary>
        /// A nullification answer is complete when it carries CNPJ, model, series, state and year.
        /// </summary>
        public static bool ValidReturnInu(string xmlReturned)
        {
            try
            {
                XDocument xmlRet = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xmlReturned));
                Convert.ToInt64(xmlRet.FindElement("CNPJ").Value);
                Convert.ToInt16(xmlRet.FindElement("mod").Value);
                Convert.ToInt16(xmlRet.FindElement("serie").Value);
                Convert.ToInt16(xmlRet.FindElement("cUF").Value);
                return !string.IsNullOrEmpty(xmlRet.FindElement("ano").Value);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether a rejected nullification answers that the number is already nullified (the
        /// answer names a nullification protocol, dhRecbto and nProt in its motive).
        /// </summary>
        public static bool ValidateAlreadyNullifyDocument(string retXml)
        {
            if (string.IsNullOrEmpty(retXml)) return false;
            string xMotivo = GetTagValue(uUtil.RemoveNamespaceFromXml(retXml), "xMotivo");
            return Regex.IsMatch(xMotivo, @"nProt\s*:?\s*\d{15}", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The message to log for a SEFAZ status: the motive read from the answer when none is
        /// given, cut to 500 characters, with angle brackets spelled out. With validateCstat a
        /// motive that the standard text of the status already holds gives null.
        /// </summary>
        public static string GetDynamicMessage(IMessageFactory messageFactory, int cstat, string xMotivo, string strRecRecepcao = null, bool validateCstat = true,
                                               long? processId = null, bool toAddCStatInMessage = true)
        {
            if (string.IsNullOrWhiteSpace(xMotivo) && !string.IsNullOrEmpty(strRecRecepcao))
                xMotivo = GetTagValue(uUtil.RemoveNamespaceFromXml(strRecRecepcao), "xMotivo");
            if (string.IsNullOrWhiteSpace(xMotivo))
                xMotivo = messageFactory.GetMessage(cstat);
            xMotivo = xMotivo ?? string.Empty;

            if (xMotivo.Length > 500)
                xMotivo = xMotivo.Substring(0, 494) + " (...)";

            string standard = messageFactory.GetMessage(cstat) ?? string.Empty;
            if (validateCstat && xMotivo.Length == standard.Length && standard.IndexOf(xMotivo, StringComparison.InvariantCultureIgnoreCase) > -1)
                return null;

            xMotivo = Regex.Replace(xMotivo.Replace(">", "maior que").Replace("<", "menor que"), @"\r\n?|\n", " ");
            return toAddCStatInMessage ? cstat + " - " + xMotivo : xMotivo;
        }

        #endregion

        #region Proc documents

        public static string CreateProcEventoNFe(string eventXml, string retEventXml)
        {
            return CreateProcEvento(eventXml, retEventXml, "evento", "procEventoNFe", "retEvento", "http://www.portalfiscal.inf.br/nfe");
        }

        public static string CreateProcEventoCTe(string eventXml, string retEventXml)
        {
            return CreateProcEvento(eventXml, retEventXml, "eventoCTe", "procEventoCTe", "retEventoCTe", "http://www.portalfiscal.inf.br/cte");
        }

        public static string CreateProcEventoMDFe(string eventXml, string retEventXml)
        {
            return CreateProcEvento(eventXml, retEventXml, "eventoMDFe", "procEventoMDFe", "retEventoMDFe", "http://www.portalfiscal.inf.br/mdfe");
        }

        /// <summary>
        /// Joins the signed event and its answer in the proc document; an answer that is already
        /// the retEvento element goes in as it is, an infEvento is wrapped in one.
        /// </summary>
        private static string CreateProcEvento(string eventXml, string retEventXml, string eventTag, string procTag, string retTag, string ns)
        {
            XDocument evt = XDocument.Parse(eventXml);
            XElement evtRoot = evt.Descendants().First(x => x.Name.LocalName == eventTag);
            string version = evtRoot.Attribute("versao")?.Value;

            retEventXml = RemoveXmlDefinition(retEventXml);
            XDocument ret = XDocument.Parse(retEventXml);
            XElement retRoot = ret.Descendants().FirstOrDefault(x => x.Name.LocalName == retTag);
            string retPart = retRoot != null
                ? retRoot.ToString(SaveOptions.DisableFormatting)
                : "<" + retTag + " versao=\"" + version + "\">" + retEventXml + "</" + retTag + ">";

            return "<" + procTag + " versao=\"" + version + "\" xmlns=\"" + ns + "\">" + evtRoot.ToString(SaveOptions.DisableFormatting) + retPart + "</" + procTag + ">";
        }

        private static string RemoveXmlDefinition(string xml)
        {
            return Regex.Replace(xml ?? string.Empty, @"^\s*<\?xml[^>]*\?>", string.Empty);
        }

        #endregion

        #region XmlData (form layout)

        /// <summary>
        /// Drops the DANFE formularies (IsDanfe 1) from an XmlData: whole Groups when there are
        /// several, else the Formulary blocks of the single one.
        /// </summary>
        public static string RemoveDanfeFormulary(this string xmlData)
        {
            return FilterFormularies(xmlData, x => x.Contains("<IsDanfe>1</IsDanfe>"));
        }

        public static string RemoveDacteFormulary(string xmlData)
        {
            return FilterFormularies(xmlData, x => x.Contains("<IsDanfe>1</IsDanfe>"));
        }

        /// <summary>
        /// Keeps only the formularies of the correction letter (event 110110).
        /// </summary>
        public static string GetCCeFormularyFromXmlData(this string xmlData)
        {
            return FilterFormularies(xmlData, x => !x.Contains("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPEVENTO</attribute><value>110110</value>"));
        }

        private static string FilterFormularies(string xmlData, Func<string, bool> remove)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlData);
            xmlData = doc.OuterXml;
            string path = xmlData.IndexOf("<Groups", StringComparison.Ordinal) != xmlData.LastIndexOf("<Groups", StringComparison.Ordinal)
                ? "/XMLDataFile/Groups" : "/XMLDataFile/Groups/Formulary";
            foreach (XmlNode group in doc.SelectNodes(path))
            {
                if (remove(group.OuterXml))
                    xmlData = xmlData.Replace(group.OuterXml, "");
            }
            return xmlData;
        }

        /// <summary>
        /// In the formularies that are no DANFE, keeps only the registers of the document's own
        /// groups (document, identification, issuer, recipient...); a body with none of them is
        /// left as it is.
        /// </summary>
        public static string RemoveDanfeInfoFromCceXmlData(this string xmlData)
        {
            string[] danfeTags = { "DOCUMENTO", "IDE", "EMIT", "DEST" };

            XDocument doc = XDocument.Parse(xmlData);
            foreach (var group in doc.FindElements("Formulary").Where(x => x.FindChild("XMLHead")?.FindChild("IsDanfe")?.Value == "0").ToList())
            {
                var body = group.FindChild("XMLBody");
                if (body == null) continue;
                var regs = body.Elements().Where(reg => danfeTags.Any(tag => (reg.FindChild("attribute")?.Value ?? string.Empty).StartsWith(tag))).ToList();
                if (regs.Any())
                {
                    body.RemoveAll();
                    body.Add(regs);
                }
            }
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        #endregion

        #region Answers to the ERP

        /// <summary>
        /// Answer to the ERP for a document its input was swapped for (abort).
        /// </summary>
        public static string GetAbortXml(string oldDocKey, string newDocKey)
        {
            return "<abort><chaveOriginal>" + DataServiceExtensions.RemoveDocumentKeyPrefix(oldDocKey ?? string.Empty) + "</chaveOriginal><chaveAlterada>"
                + DataServiceExtensions.RemoveDocumentKeyPrefix(newDocKey ?? string.Empty) + "</chaveAlterada></abort>";
        }

        /// <summary>
        /// Answer to the ERP for an entry document the service rejects: file, key, code (3 digits)
        /// and the reason's text.
        /// </summary>
        public static string GetEntryDocumentRejectionXml(string fileName, string documentKey, RejectMessages msg)
        {
            return GetEntryDocumentRejectionXml(fileName, documentKey, ((int)msg).ToString().PadLeft(3, '0'), GetDescription(msg));
        }

        public static string GetEntryDocumentRejectionXml(string fileName, string documentKey, int code, string xMotivo)
        {
            return GetEntryDocumentRejectionXml(fileName, documentKey, code.ToString(), xMotivo);
        }

        private static string GetEntryDocumentRejectionXml(string fileName, string documentKey, string code, string xMotivo)
        {
            return string.Format(@"<erro><documento>{0}</documento><chave>{1}</chave><codigo>{2}</codigo><motivo>{3}</motivo></erro>",
                Path.GetFileName(fileName ?? string.Empty), DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty), code, xMotivo);
        }

        private static string GetDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }

        #endregion

        #region Exceptions

        /// <summary>
        /// The stack traces of an exception and of its inner exceptions, outermost first.
        /// </summary>
        public static string GetStackTraceException(Exception ex)
        {
            var result = new StringBuilder();
            for (Exception current = ex; current != null; current = current.InnerException)
            {
                if (result.Length > 0) result.Append(Environment.NewLine);
                result.Append(current.GetType().FullName).Append(": ").Append(current.Message).Append(Environment.NewLine).Append(current.StackTrace);
            }
            return result.ToString();
        }

        #endregion
    }
}
