/*
 * Checks fiscal XML for Cold and logs mismatched access keys. The checked documents are text
 * holding an NFe, CTe, CTeOS or MDFe root, plus cancellation and voiding records. Each IsValid
 * variant runs independent checks and appends one newline-prefixed message per failure to
 * errorMessage, so true means no message was added. The main overload reads the protocol number
 * from the authorization XML. It compares the emission date and access key against the XmlData
 * attribute text, reading the document's own date through GetEmissionDate.
 * TryLogAccessKeyDivergence only writes to the log, normalizing keys from four sources through
 * ExtractAuthorizationKey and NormalizeAccessKey.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData.Masks;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public sealed class ColdValidate
    {
        /// <summary>
        /// Shared logger for the Cold log; in this class only TryLogAccessKeyDivergence writes to
        /// it.
        /// </summary>
        private static readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

        ///<sumary>
        /// Valida o documento Cold
        ///</sumary>
        public static bool IsValid(string xmlDocument, string xmlData, string autXml, string xmlDadosAdic, out string errorMessage)
        {
            // Runs the same checks as the six-argument overload, passing false for
            // isEntryDocument.
            return IsValid(xmlDocument, xmlData, autXml, xmlDadosAdic, out errorMessage, false);
        }

        public static bool IsValid(string xmlDocument, string xmlData, string autXml, string xmlDadosAdic, out string errorMessage, bool isEntryDocument)
        {
            // The namespace-stripped text is what every later Contains test and the XDocument
            // parse work on.
            xmlDocument = uUtil.RemoveNamespaceFromXml(xmlDocument);
            XDocument xDoc = XDocument.Parse(xmlDocument);

            // Anything that is not CTe, CTeOS or MDFe is treated as NFe; since "<CTeOS" also
            // contains "<CTe", any CTeOS text already matches the CTe test.
            bool isNFe = !(xmlDocument.Contains("<CTe") || xmlDocument.Contains("<CTeOS") || xmlDocument.Contains("<MDFe"));
            long nProt = 0;

            errorMessage = string.Empty;
            // Text holding none of the four root markers skips every check and returns true with
            // an empty message.
            if ((xmlDocument.Contains("<CTe") || xmlDocument.Contains("<NFe")
            || xmlDocument.Contains("<MDFe")) || xmlDocument.Contains("<CTeOS"))
            {
                // This is a plain substring search: it fails only when neither "Signature" nor
                // "X509Certificate" appears anywhere in the text.
                if (!xmlDocument.Contains("Signature") && !xmlDocument.Contains("X509Certificate"))
                    errorMessage += Environment.NewLine + "Documento sem assinatura.";

                if (string.IsNullOrEmpty(autXml))
                    errorMessage += Environment.NewLine + "Xml de autorização vazio.";

                if (string.IsNullOrEmpty(xmlData))
                    errorMessage += Environment.NewLine + "XmlData vazio.";

                // nProt stays 0 when the authorization XML is empty or its nProt text is not a
                // valid long, and the protocol checks below treat 0 as missing.
                if (!string.IsNullOrEmpty(autXml))
                {
                    var autorizacao = XDocument.Parse(autXml);
                    long.TryParse(autorizacao.FindElement("nProt").ValueOrDefault(), out nProt);
                }

                if (isNFe)
                {
                    var tpEmis = xDoc.FindElement("tpEmis").ValueOrDefault();
                    // For NFe, only emission types "1" and "3" need a protocol: xmlData must
                    // mention IDE_NPROT and the authorization must carry a non-zero nProt; other
                    // tpEmis values pass this step.
                    if (tpEmis == "1" || tpEmis == "3")
                    {
                        if (xmlData == null || !xmlData.Contains("IDE_NPROT") || nProt == 0)
                            errorMessage += Environment.NewLine + "Documento sem protocolo de autorização.";
                    }
                }
                else
                {
                    var tpEmis = xDoc.FindElement("tpEmis").ValueOrDefault();
                    // For CTe and MDFe the message is added when nProt is 0, whatever tpEmis is.
                    // It is also added when tpEmis is "1" and xmlData mentions neither
                    // PROTCTE_INFPROT_NPROT nor PROTMDFE_INFPROT_NPROT. Example: tpEmis "5" with
                    // nProt 123 passes, while tpEmis "5" with nProt 0 fails.
                    if ((tpEmis == "1" && (xmlData == null || (!xmlData.Contains("PROTCTE_INFPROT_NPROT") && !xmlData.Contains("PROTMDFE_INFPROT_NPROT")))) ||
                        nProt == 0
                    )
                        errorMessage += Environment.NewLine + "Documento sem protocolo de autorização.";
                }

                //valida se as chaves do xml estão de acordo com o xmldata
                if (!string.IsNullOrEmpty(xmlData))
                {
                    // The version comes from infNFe, infCte (also for CTeOS, whose text contains
                    // "<CTe") or infMDFe. double.Parse below throws on a null or non-numeric
                    // value, so this block needs a versao attribute.
                    var versao = isNFe ? xDoc.FindElement("infNFe")?.FindAttribute("versao")?.ValueOrDefault() : (xmlDocument.Contains("<CTe") ? xDoc.FindElement("infCte")?.FindAttribute("versao")?.ValueOrDefault() : xDoc.FindElement("infMDFe")?.FindAttribute("versao")?.ValueOrDefault());
                    // Invariant culture reads "3.10" as 3.1 and "2.00" as 2.0 whatever the server
                    // locale is.
                    var versaoDouble = double.Parse(versao, CultureInfo.InvariantCulture);
                    // NFe below version 3.1 keeps its date in IDE_DEMI; later NFe and every CTe or
                    // MDFe use IDE_DHEMI. The regex then removes any "+hh:mm" or "-hh:mm" offset
                    // such as "-03:00", so only date and time remain.
                    var dataEmdocumento = Regex.Replace(HelperXml.GetValueFromXmlDataAttribute(xmlData, isNFe && versaoDouble < 3.1 ? "<attribute>IDE_DEMI</attribute>" : "<attribute>IDE_DHEMI</attribute>"), @"(\-|\+)[0-9]{2}:[0-9]{2}", string.Empty);
                    // The document's own date is read from the raw text and stripped of its offset
                    // the same way, so both sides are parsed alike.
                    var dataEmDocumentoRegex = Regex.Replace(GetEmissionDate(xmlDocument, isNFe, xDoc), @"(\-|\+)[0-9]{2}:[0-9]{2}", string.Empty);

                    if (string.IsNullOrEmpty(dataEmdocumento))
                    {
                        errorMessage += Environment.NewLine + "XmlData sem Data de emissão.";
                        // With no XmlData date the comparisons cannot run, so the method returns
                        // false at once and the access-key check is skipped.
                        return string.IsNullOrEmpty(errorMessage);
                    }

                    // Only the calendar day is compared, so different times on the same day pass.
                    // Both strings are parsed with the MaskManager.pt_BR provider, and a value it
                    // cannot parse throws out of IsValid.
                    if (Convert.ToDateTime(dataEmdocumento, MaskManager.pt_BR).Date != Convert.ToDateTime(dataEmDocumentoRegex, MaskManager.pt_BR).Date)
                        errorMessage += Environment.NewLine + "Data de emissão do documento diverge da data do xmldata.";

                    string tag = string.Empty;
                    // "<NFe" is tested first, CTeOS text maps to infCte, and the outer condition
                    // guarantees one of the three matches.
                    if (xmlDocument.Contains("<NFe")) tag = "infNFe";
                    else if (xmlDocument.Contains("<CTe") || xmlDocument.Contains("<CTeOS")) tag = "infCte";
                    else if (xmlDocument.Contains("<MDFe")) tag = "infMDFe";

                    // The Id attribute must equal IDE_ID exactly, case and any prefix included;
                    // unlike TryLogAccessKeyDivergence, no normalization is applied here.
                    if (xDoc.FindElement(tag)?.FindAttribute("Id")?.ValueOrDefault() != HelperXml.GetValueFromXmlDataAttribute(xmlData, "<attribute>IDE_ID</attribute>"))
                        errorMessage += Environment.NewLine + "Chave de acesso do documento diverge da chave de acesso do xmldata.";
                }
            }

            return string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// Throws BusinessException when the protocol number is null, empty, not a valid long or
        /// zero; "abc" and "000" both end up as 0 and throw, while "12" passes.
        /// </summary>
        public static void IsEventValid(string nProt)
        {
            long logPrt = 0;
            long.TryParse(nProt, out logPrt);
            if (string.IsNullOrEmpty(nProt) || logPrt == 0)
                throw new BusinessException("Número do protocolo do retorno está em branco ou zerado.");
        }

        ///<sumary>
        /// Valida o documento Cold
        ///</sumary>
        public static bool IsValid(string xmlCanc, out string errorMessage)
        {
            // Cancellation XML passes only if it contains "<infCanc", either "Signature" or
            // "X509Certificate", and at least one double-quote character; each test is a substring
            // search on the raw text.
            errorMessage = string.Empty;
            if (!xmlCanc.Contains("<infCanc"))
                errorMessage += Environment.NewLine + "Xml de cancelamento inválido.";

            if (!xmlCanc.Contains("Signature") && !xmlCanc.Contains("X509Certificate"))
                errorMessage += Environment.NewLine + "Documento sem assinatura.";

            if (!xmlCanc.Contains("\""))
                errorMessage += Environment.NewLine + "Xml de cancelamento sem aspas duplas.";

            return string.IsNullOrEmpty(errorMessage);
        }

        public static bool IsValidProcInut(string xmlCanc, out string errorMessage)
        {
            // Same three text checks as the cancellation overload, with "<infInut" as the required
            // marker and voiding-specific messages.
            errorMessage = string.Empty;
            if (!xmlCanc.Contains("<infInut"))
                errorMessage += Environment.NewLine + "Xml de inutilização inválido.";

            if (!xmlCanc.Contains("Signature") && !xmlCanc.Contains("X509Certificate"))
                errorMessage += Environment.NewLine + "Documento sem assinatura.";

            if (!xmlCanc.Contains("\""))
                errorMessage += Environment.NewLine + "Xml de inutilização sem aspas duplas.";

            return string.IsNullOrEmpty(errorMessage);
        }


        /// <summary>
        /// Recupera a data de emissão presente no XML.
        /// </summary>
        /// <param name="eXml">XML do documento.</param>
        /// <param name="isNFe">Indicador de que o documento é uma NFe.</param>
        /// <param name="xDoc">Documento com as tags separadas.</param>
        /// <returns>Data de emissão.</returns>
        private static string GetEmissionDate(string eXml, bool isNFe, XDocument xDoc)
        {
            // Non-NFe documents always use dhEmi; NFe below version 3.10 uses dEmi, so versao
            // "2.00" (2.0) selects dEmi and "4.00" selects dhEmi.
            string tagDHEmi = "<dhEmi>";
            string tagIFDHEmi = "</dhEmi>";

            if (isNFe)
            {
                var versao = xDoc.FindElement("infNFe")?.FindAttribute("versao")?.ValueOrDefault();
                var versaoDouble = double.Parse(versao, CultureInfo.InvariantCulture);
                tagDHEmi = (versaoDouble < 3.10) ? "<dEmi>" : "<dhEmi>";
                tagIFDHEmi = (versaoDouble < 3.10) ? "</dEmi>" : "</dhEmi>";
            }


            // Returns the raw text between the first opening tag and the first closing tag, so
            // both must be present in that order. Example: "<dhEmi>" at index 10 and "</dhEmi>" at
            // 42 give a substring starting at 17 that is 25 characters long.
            int iLocation = eXml.IndexOf(tagDHEmi);
            int fLocation = eXml.IndexOf(tagIFDHEmi);
            return eXml.Substring(iLocation + tagDHEmi.Length, fLocation - (iLocation + tagDHEmi.Length));
        }

        /// <summary>
        /// Compares the access key from the document's Id attribute, the XmlData IDE_ID, the
        /// authorization XML and the caller's documentKey. It only logs the outcome and catches
        /// every exception, so a failure here does not reach the caller.
        /// </summary>
        public static void TryLogAccessKeyDivergence(string source, string xmlDocument, string xmlData, string autXml, string documentKey, long processId, long logDocId)
        {
            try
            {
                _log.DebugFormat("### TryLogAccessKeyDivergence ({0}): iniciado. ProcessId {1}, LogDocId {2}, DocumentKey {3}", source, processId, logDocId, documentKey);

                // Without the document or XmlData there is nothing to compare, so it logs at debug
                // level and returns.
                if (string.IsNullOrEmpty(xmlDocument) || string.IsNullOrEmpty(xmlData))
                {
                    _log.DebugFormat("### TryLogAccessKeyDivergence ({0}): XmlDocument ou XmlData vazio. ProcessId {1}, LogDocId {2}", source, processId, logDocId);
                    return;
                }

                var cleanXmlDocument = uUtil.RemoveNamespaceFromXml(xmlDocument);
                var cleanAutXml = string.IsNullOrEmpty(autXml) ? string.Empty : uUtil.RemoveNamespaceFromXml(autXml);
                var tag = string.Empty;

                // Either the root or the inf* marker is accepted; CTeOS text contains "<CTe" and
                // therefore maps to infCte.
                if (cleanXmlDocument.Contains("<NFe") || cleanXmlDocument.Contains("<infNFe")) tag = "infNFe";
                else if (cleanXmlDocument.Contains("<CTe") || cleanXmlDocument.Contains("<infCte")) tag = "infCte";
                else if (cleanXmlDocument.Contains("<MDFe") || cleanXmlDocument.Contains("<infMDFe")) tag = "infMDFe";

                if (string.IsNullOrEmpty(tag))
                {
                    _log.DebugFormat("### TryLogAccessKeyDivergence ({0}): tag do documento não identificada. ProcessId {1}", source, processId);
                    return;
                }

                var xmlManipulation = new XmlManipulation();
                // All four keys pass through NormalizeAccessKey, so "NFe123" in the Id and "123"
                // in XmlData count as equal.
                var xmlKey = NormalizeAccessKey(xmlManipulation.TagSeekAttribute(cleanXmlDocument, tag, "Id"));
                var xmlDataKey = NormalizeAccessKey(HelperXml.GetValueFromXmlDataAttribute(xmlData, "<attribute>IDE_ID</attribute>"));
                var authorizedKey = NormalizeAccessKey(ExtractAuthorizationKey(cleanAutXml));
                var normalizedDocumentKey = NormalizeAccessKey(documentKey);

                // Each pairwise result is true only when both keys are non-empty and differ
                // ignoring case, so an empty key never counts as a divergence; empty keys are
                // reported through missingKey instead.
                var xmlVsXmlDataDivergence = !string.IsNullOrEmpty(xmlKey) && !string.IsNullOrEmpty(xmlDataKey) && !xmlKey.Equals(xmlDataKey, StringComparison.OrdinalIgnoreCase);
                var xmlVsAuthorizedDivergence = !string.IsNullOrEmpty(xmlKey) && !string.IsNullOrEmpty(authorizedKey) && !xmlKey.Equals(authorizedKey, StringComparison.OrdinalIgnoreCase);
                var xmlDataVsAuthorizedDivergence = !string.IsNullOrEmpty(xmlDataKey) && !string.IsNullOrEmpty(authorizedKey) && !xmlDataKey.Equals(authorizedKey, StringComparison.OrdinalIgnoreCase);
                var processVsXmlDataDivergence = !string.IsNullOrEmpty(normalizedDocumentKey) && !string.IsNullOrEmpty(xmlDataKey) && !normalizedDocumentKey.Equals(xmlDataKey, StringComparison.OrdinalIgnoreCase);
                var processVsAuthorizedDivergence = !string.IsNullOrEmpty(normalizedDocumentKey) && !string.IsNullOrEmpty(authorizedKey) && !normalizedDocumentKey.Equals(authorizedKey, StringComparison.OrdinalIgnoreCase);
                var hasDivergence = xmlVsXmlDataDivergence || xmlVsAuthorizedDivergence || xmlDataVsAuthorizedDivergence || processVsXmlDataDivergence || processVsAuthorizedDivergence;
                // An empty authorized key counts as missing only when autXml itself was supplied;
                // an empty document or XmlData key always counts.
                var missingKey = (string.IsNullOrEmpty(xmlKey) || string.IsNullOrEmpty(xmlDataKey)) || (string.IsNullOrEmpty(authorizedKey) && !string.IsNullOrEmpty(autXml));

                _log.DebugFormat("### TryLogAccessKeyDivergence ({0}): chaves. ProcessId {1}, LogDocId {2}, Tag {3}, XML_Id {4}, XmlData_IDE_ID {5}, Authorized {6}, DocumentKey {7}, XmlVsXmlData {8}, XmlVsAuth {9}, XmlDataVsAuth {10}, ProcessVsXmlData {11}, ProcessVsAuth {12}, MissingKey {13}", source, processId, logDocId, tag, xmlKey, xmlDataKey, authorizedKey, normalizedDocumentKey, xmlVsXmlDataDivergence, xmlVsAuthorizedDivergence, xmlDataVsAuthorizedDivergence, processVsXmlDataDivergence, processVsAuthorizedDivergence, missingKey);

                // A divergence is logged at error level. A missing key without divergence gets
                // only a debug entry, and a clean comparison logs nothing beyond the debug line
                // above.
                if (hasDivergence)
                {
                    _log.ErrorFormat("Divergência de chave na geração/preparação do Cold ({0}). ProcessId {1}, LogDocId {2}, Tag {3}, XML_Id {4}, XmlData_IDE_ID {5}, Authorized {6}, DocumentKey {7}. Flags: XmlVsXmlData={8}, XmlVsAuth={9}, XmlDataVsAuth={10}, ProcessVsXmlData={11}, ProcessVsAuth={12}.", source, processId, logDocId, tag, xmlKey, xmlDataKey, authorizedKey, normalizedDocumentKey, xmlVsXmlDataDivergence, xmlVsAuthorizedDivergence, xmlDataVsAuthorizedDivergence, processVsXmlDataDivergence, processVsAuthorizedDivergence);
                }
                else if (missingKey)
                {
                    _log.DebugFormat("### TryLogAccessKeyDivergence ({0}): sem divergência formal, porém alguma chave ficou vazia. ProcessId {1}", source, processId);
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while parsing or comparing is logged here and not rethrown.
                _log.ErrorFormat("### TryLogAccessKeyDivergence ({0}): erro ao comparar chaves. ProcessId {1}, LogDocId {2}. Detalhes: {3}", source, processId, logDocId, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Returns the first non-empty value among chNFe, chCTe and chMDFe in that order, or an
        /// empty string for empty input.
        /// </summary>
        private static string ExtractAuthorizationKey(string xmlAuthorized)
        {
            if (string.IsNullOrEmpty(xmlAuthorized)) return string.Empty;

            var key = HelperXml.GetTagValue(xmlAuthorized, "chNFe");
            if (string.IsNullOrEmpty(key)) key = HelperXml.GetTagValue(xmlAuthorized, "chCTe");
            if (string.IsNullOrEmpty(key)) key = HelperXml.GetTagValue(xmlAuthorized, "chMDFe");
            return key;
        }

        private static string NormalizeAccessKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key)) return string.Empty;

            // Trims the key, then removes a leading "NFe" or "CTe" (three characters) or "MDFe"
            // (four), ignoring case. So " nfe123 " becomes "123" and "MDFe456" becomes "456",
            // while keys without those prefixes come back only trimmed.
            key = key.Trim();
            if (key.StartsWith("NFe", StringComparison.OrdinalIgnoreCase) || key.StartsWith("CTe", StringComparison.OrdinalIgnoreCase) || key.StartsWith("MDFe", StringComparison.OrdinalIgnoreCase))
            {
                var charsToRemove = key.StartsWith("MDFe", StringComparison.OrdinalIgnoreCase) ? 4 : 3;
                return key.Substring(charsToRemove);
            }

            return key;
        }
    }
}
