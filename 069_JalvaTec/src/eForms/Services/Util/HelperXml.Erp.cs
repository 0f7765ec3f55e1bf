/*
 * Builds the XML answers sent back to the ERP by string concatenation, in the SEFAZ answer
 * layouts. Public GetXxx overloads fill in defaults and hand off to the private builders SendXml,
 * CancelXml and EpecXml, while the nullification and event answers are built in place. Shared
 * helpers supply the rest: KeyTag picks the key element name, StandardMessage supplies the motive
 * text for a status, Now gives the local timestamp, and NoProtocol fills nProt when no protocol is
 * known. Keys always pass through RemoveDocumentKeyPrefix first, and a null key becomes empty.
 * Cancellation and nullification answers are full documents starting with XMLFileDefinition and a
 * namespace, while protocol, event and EPEC answers are bare fragments; no state is kept between
 * calls.
 */
using System;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Util;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The answers the service writes back to the ERP in the SEFAZ answer layouts (protocol,
    /// cancellation, nullification, event, EPEC), for outcomes decided here as well as for the
    /// SEFAZ's own; verAplic names the service.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Written as nProt wherever the caller has no protocol or passes an empty one; the
        /// cancellation overload pads real numbers to the same 15-character width.
        /// </summary>
        private const string NoProtocol = "000000000000000";

        /// <summary>
        /// Local clock time with no offset or fractional seconds; every builder uses it as the
        /// default receipt or registration time.
        /// </summary>
        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        /// <summary>
        /// Any type other than CTe and MDFe, NFe included, gets chNFe.
        /// </summary>
        private static string KeyTag(DocumentType docType)
        {
            return docType == DocumentType.CTe ? "chCTe" : docType == DocumentType.MDFe ? "chMDFe" : "chNFe";
        }

        /// <summary>
        /// For callers that have only the key: a "CTe" or "MDFe" text prefix decides first,
        /// ignoring case. Otherwise the model read by GetModWithDocKey decides, with 57 or 67
        /// giving chCTe, 58 giving chMDFe, and anything else, like a null key, giving chNFe.
        /// </summary>
        private static string KeyTag(string documentKey)
        {
            if (documentKey == null) return "chNFe";
            if (documentKey.StartsWith("CTe", StringComparison.OrdinalIgnoreCase)) return "chCTe";
            if (documentKey.StartsWith("MDFe", StringComparison.OrdinalIgnoreCase)) return "chMDFe";
            string model = GetModWithDocKey(documentKey);
            return model == "57" || model == "67" ? "chCTe" : model == "58" ? "chMDFe" : "chNFe";
        }

        /// <summary>
        /// Looks up the status text in the message table of the document type; any type other than
        /// CTe and MDFe reads the NFe table.
        /// </summary>
        private static string StandardMessage(DocumentType docType, int cStat)
        {
            switch (docType)
            {
                case DocumentType.CTe: return MessageFactory.CTe.GetMessage(cStat);
                case DocumentType.MDFe: return MessageFactory.MDFe.GetMessage(cStat);
                default: return MessageFactory.NFe.GetMessage(cStat);
            }
        }

        #region Protocol (send)

        /// <summary>
        /// Protocol group answered for a document: the key, status and motive, emission type
        /// (taken from the key when not given) and, when the key changed, the previous key.
        /// </summary>
        public static string GetSendXmlERP(string documentKey, int code, string xMotivo, DocumentType docType, string tpAmb, string tpEmis = null, string nProt = NoProtocol)
        {
            // Same as the full overload with no previous key; nProt defaults to NoProtocol and
            // tpEmis to null, which SendXml then derives from the key.
            return GetSendXmlERP(documentKey, code, xMotivo, docType, tpAmb, null, tpEmis, nProt);
        }

        public static string GetSendXmlERP(string documentKey, int code, string xMotivo, DocumentType docType, string tpAmb, string previousDocumentKey, string tpEmis, string nProt)
        {
            return SendXml(documentKey, code, xMotivo, docType, tpAmb, previousDocumentKey, tpEmis, nProt, null, null);
        }

        /// <summary>
        /// The motive is always the standard text of cStat here, and tpEmis is left null so SendXml
        /// derives it from the key.
        /// </summary>
        public static string GetSendXmlERP(string documentKey, int cStat, DocumentType docType, string tpAmb, long logDocId)
        {
            return SendXml(documentKey, cStat, StandardMessage(docType, cStat), docType, tpAmb, null, null, NoProtocol, null, null);
        }

        public static string GetSendXmlERP(string documentKey, int cStat, DocumentType docType, string tpAmb, long logDocId, string nProt)
        {
            return SendXml(documentKey, cStat, StandardMessage(docType, cStat), docType, tpAmb, null, null, nProt, null, null);
        }

        /// <summary>
        /// idEvento and dhRegEvento are passed on; SendXml appends each only when it is non-empty.
        /// </summary>
        public static string GetSendXmlERP(string documentKey, int cStat, DocumentType docType, string tpAmb, long logDocId, string tpEmis, string nProt,
                                           string idEvento = null, string dhRegEvento = null)
        {
            return SendXml(documentKey, cStat, StandardMessage(docType, cStat), docType, tpAmb, null, tpEmis, nProt, idEvento, dhRegEvento);
        }

        /// <summary>
        /// The protocol group of a SEFAZ consult of an entry document.
        /// </summary>
        public static string GetSendXmlERP(RetConsult retConsult, string documentKey, DocumentType docType, string tpAmb, long logDocId)
        {
            // The SEFAZ motive wins when present, with the standard text as fallback. The
            // consult's dhRecbto and digVal pass through, so the receipt time is the SEFAZ's when
            // set and the local clock otherwise.
            string xMotivo = string.IsNullOrEmpty(retConsult.xMotivo) ? StandardMessage(docType, retConsult.cStat) : retConsult.xMotivo;
            return SendXml(documentKey, retConsult.cStat, xMotivo, docType, tpAmb, null, null,
                string.IsNullOrEmpty(retConsult.nProt) ? NoProtocol : retConsult.nProt, null, null, retConsult.dhRecbto, retConsult.digVal);
        }

        /// <summary>
        /// Builds a bare infProt fragment with no declaration or namespace. Elements come in a
        /// fixed order: tpAmb, verAplic, key, dhRecbto, nProt, digVal, cStat, xMotivo, tpEmis, then
        /// the optional previous key, idEvento and dhRegEvento.
        /// </summary>
        private static string SendXml(string documentKey, int code, string xMotivo, DocumentType docType, string tpAmb, string previousDocumentKey, string tpEmis,
                                      string nProt, string idEvento, string dhRegEvento, string dhRecbto = null, string digVal = null)
        {
            // A null key becomes an empty string so the prefix strip and GetTypeEmis get a string;
            // the key element is then empty.
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            string keyTag = KeyTag(docType);
            // Even overloads that take an explicit motive fall back to the standard text when it
            // is empty.
            if (string.IsNullOrEmpty(xMotivo)) xMotivo = StandardMessage(docType, code);
            // The emission type comes from the key when the caller gave none. If that also yields
            // nothing, as with an empty key, "1" is written, so the tpEmis element is never empty.
            if (string.IsNullOrEmpty(tpEmis)) tpEmis = GetTypeEmis(key);
            if (string.IsNullOrEmpty(tpEmis)) tpEmis = "1";

            var xml = new StringBuilder();
            xml.Append("<infProt><tpAmb>").Append(tpAmb).Append("</tpAmb><verAplic>").Append(VerAplic).Append("</verAplic>");
            xml.Append("<").Append(keyTag).Append(">").Append(key).Append("</").Append(keyTag).Append(">");
            xml.Append("<dhRecbto>").Append(string.IsNullOrEmpty(dhRecbto) ? Now() : dhRecbto).Append("</dhRecbto>");
            xml.Append("<nProt>").Append(string.IsNullOrEmpty(nProt) ? NoProtocol : nProt).Append("</nProt>");
            // Appending a null string adds nothing, so every call except the consult overload
            // writes an empty <digVal></digVal>.
            xml.Append("<digVal>").Append(digVal).Append("</digVal>");
            xml.Append("<cStat>").Append(code).Append("</cStat><xMotivo>").Append(xMotivo).Append("</xMotivo>");
            xml.Append("<tpEmis>").Append(tpEmis).Append("</tpEmis>");
            // The previous key goes in the key tag with "2" added, for example chNFe2, and also
            // has its prefix stripped.
            if (!string.IsNullOrEmpty(previousDocumentKey))
                xml.Append("<").Append(keyTag).Append("2>").Append(DataServiceExtensions.RemoveDocumentKeyPrefix(previousDocumentKey)).Append("</").Append(keyTag).Append("2>");
            if (!string.IsNullOrEmpty(idEvento)) xml.Append("<idEvento>").Append(idEvento).Append("</idEvento>");
            if (!string.IsNullOrEmpty(dhRegEvento)) xml.Append("<dhRegEvento>").Append(dhRegEvento).Append("</dhRegEvento>");
            xml.Append("</infProt>");
            return xml.ToString();
        }

        #endregion

        #region Cancellation and nullification

        /// <summary>
        /// Cancellation answer for an outcome of the service (code and motive), with the layout
        /// version of the job's cancellation; the previous key when it changed.
        /// </summary>
        public static string GetCancelXmlERP(string documentKey, string version, string code, string xMotivo, DocumentType docType, string previousDocumentKey = null, string ambiente = null)
        {
            // The code is text written as given, the receipt time is local now and nProt is the
            // placeholder. A null ambiente lands in tpAmb and yields an empty tpAmb element.
            return CancelXml(documentKey, docType, version, ambiente, code, xMotivo, Now(), NoProtocol, previousDocumentKey);
        }

        /// <summary>
        /// Cancellation answer for a SEFAZ status, with its registration time, motive (the standard
        /// text of the status when none) and protocol.
        /// </summary>
        public static string GetCancelXmlERP(string documentKey, int cStat, DocumentType docType, string version, string tpAmb, DateTime? dhRecbto = null, string xMotivo = null, long? nProt = null)
        {
            // A protocol is zero-padded to 15 characters, so nProt 123 becomes "000000000000123";
            // a missing protocol gives NoProtocol. The receipt time defaults to now, in the same
            // format as Now.
            return CancelXml(documentKey, docType, version, tpAmb, cStat.ToString(), string.IsNullOrEmpty(xMotivo) ? StandardMessage(docType, cStat) : xMotivo,
                (dhRecbto ?? DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss"), nProt.HasValue ? nProt.Value.ToString().PadLeft(15, '0') : NoProtocol, null);
        }

        /// <summary>
        /// Root element and namespace follow the document type, with the job's layout version as
        /// the versao attribute. The infCanc Id is "ID" followed by the stripped key.
        /// </summary>
        private static string CancelXml(string documentKey, DocumentType docType, string version, string tpAmb, string code, string xMotivo, string dhRecbto, string nProt, string previousDocumentKey)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            string root = docType == DocumentType.CTe ? "retCancCTe" : docType == DocumentType.MDFe ? "retCancMDFe" : "retCancNFe";
            string ns = docType == DocumentType.CTe ? "http://www.portalfiscal.inf.br/cte" : docType == DocumentType.MDFe ? "http://www.portalfiscal.inf.br/mdfe" : "http://www.portalfiscal.inf.br/nfe";
            string keyTag = KeyTag(docType);

            var xml = new StringBuilder(XMLFileDefinition);
            xml.Append("<").Append(root).Append(" xmlns=\"").Append(ns).Append("\" versao=\"").Append(version).Append("\">");
            xml.Append("<infCanc Id=\"ID").Append(key).Append("\"><tpAmb>").Append(tpAmb).Append("</tpAmb><verAplic>").Append(VerAplic).Append("</verAplic>");
            xml.Append("<cStat>").Append(code).Append("</cStat><xMotivo>").Append(xMotivo).Append("</xMotivo>");
            xml.Append("<").Append(keyTag).Append(">").Append(key).Append("</").Append(keyTag).Append(">");
            xml.Append("<dhRecbto>").Append(dhRecbto).Append("</dhRecbto><nProt>").Append(nProt).Append("</nProt>");
            if (!string.IsNullOrEmpty(previousDocumentKey))
                xml.Append("<").Append(keyTag).Append("2>").Append(DataServiceExtensions.RemoveDocumentKeyPrefix(previousDocumentKey)).Append("</").Append(keyTag).Append("2>");
            xml.Append("</infCanc></").Append(root).Append(">");
            return xml.ToString();
        }

        /// <summary>
        /// Nullification answer built from the nullification request (state, year, CNPJ, model,
        /// series and number range) with the status and motive.
        /// </summary>
        public static string GetNullifyXmlERP(string pedNullifyXml, int cStat, DocumentType docType, string version, string tpAmb)
        {
            return GetNullifyXmlERP(pedNullifyXml, cStat, StandardMessage(docType, cStat), docType, version, tpAmb);
        }

        public static string GetNullifyXmlERP(string pedNullifyXml, int cStat, string xMotivo, DocumentType docType, string version, string tpAmb)
        {
            // The request is parsed after uUtil.RemoveNamespaceFromXml; a malformed request makes
            // XDocument.Parse throw before anything is built.
            XDocument ped = XDocument.Parse(uUtil.RemoveNamespaceFromXml(pedNullifyXml));
            // Only CTe gets CTe names; every other type, MDFe included, gets the NFe root,
            // namespace and number-range tags.
            bool isCTe = docType == DocumentType.CTe;
            string root = isCTe ? "retInutCTe" : "retInutNFe";
            string ns = isCTe ? "http://www.portalfiscal.inf.br/cte" : "http://www.portalfiscal.inf.br/nfe";
            string ini = isCTe ? "nCTIni" : "nNFIni", fin = isCTe ? "nCTFin" : "nNFFin";
            // The request's infInut Id is copied when present; otherwise infInut is written
            // without an Id attribute.
            string id = ped.FindElement("infInut")?.FindAttribute("Id").ValueOrDefault();
            // A protocol found in the request is echoed; otherwise NoProtocol is written.
            string nProt = ped.FindElement("nProt").ValueOrDefault();

            var xml = new StringBuilder(XMLFileDefinition);
            xml.Append("<").Append(root).Append(" xmlns=\"").Append(ns).Append("\" versao=\"").Append(version).Append("\">");
            xml.Append(string.IsNullOrEmpty(id) ? "<infInut>" : "<infInut Id=\"" + id + "\">");
            xml.Append("<tpAmb>").Append(tpAmb).Append("</tpAmb><verAplic>").Append(VerAplic).Append("</verAplic>");
            xml.Append("<cStat>").Append(cStat).Append("</cStat><xMotivo>").Append(xMotivo).Append("</xMotivo>");
            // The request's values are copied in this fixed order, ending with the start and end
            // of the number range for the document type.
            foreach (string tag in new[] { "cUF", "ano", "CNPJ", "mod", "serie", ini, fin })
                xml.Append("<").Append(tag).Append(">").Append(ped.FindElement(tag).ValueOrDefault()).Append("</").Append(tag).Append(">");
            xml.Append("<dhRecbto>").Append(Now()).Append("</dhRecbto><nProt>").Append(string.IsNullOrEmpty(nProt) ? NoProtocol : nProt).Append("</nProt>");
            xml.Append("</infInut></").Append(root).Append(">");
            return xml.ToString();
        }

        #endregion

        #region Events

        /// <summary>
        /// Event answer for a SEFAZ status, with the standard text of the status.
        /// </summary>
        public static string GetEventXmlERP(string documentKey, int cStat, string tpAmb, string xmlEvent, bool processProcEvt)
        {
            // The document type is inferred from the key's tag so the standard text comes from the
            // matching message table; no previous key is sent.
            string keyTag = KeyTag(documentKey);
            DocumentType docType = keyTag == "chCTe" ? DocumentType.CTe : keyTag == "chMDFe" ? DocumentType.MDFe : DocumentType.NFe;
            return GetEventXmlERP(documentKey, cStat, StandardMessage(docType, cStat), tpAmb, xmlEvent, null, processProcEvt);
        }

        /// <summary>
        /// Event answer (infEvento) for the event the ERP sent: its type, organ and sequence, the
        /// status and motive, and the recipient when given. With processProcEvt the ERP gets the
        /// event joined with this answer (procEvento).
        /// </summary>
        public static string GetEventXmlERP(string documentKey, int code, string xMotivo, string tpAmb, string xmlEvent, string previousDocumentKey = null,
                                            bool processProcEvt = false, string cNPJDestinatario = null)
        {
            // The key value is stripped, but the tag is chosen from the raw key, so a "CTe" or
            // "MDFe" prefix still selects chCTe or chMDFe.
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            string keyTag = KeyTag(documentKey);

            XDocument xEvent = null;
            string tpEvento = string.Empty, cOrgao = string.Empty, nSeqEvento = string.Empty, xEvento = string.Empty;
            // Event fields are read only when the text passes IsXmlContent; otherwise they stay
            // empty, and only tpEvento gets a fallback.
            if (!string.IsNullOrEmpty(xmlEvent) && IsXmlContent(xmlEvent))
            {
                xEvent = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xmlEvent));
                tpEvento = xEvent.FindElement("tpEvento").ValueOrDefault();
                cOrgao = xEvent.FindElement("cOrgao").ValueOrDefault();
                nSeqEvento = xEvent.FindElement("nSeqEvento").ValueOrDefault();
                // xEvento is filled from the request's descEvento.
                xEvento = xEvent.FindElement("descEvento").ValueOrDefault();
            }
            // Placeholder type written when the request is missing, unreadable or carries no
            // tpEvento.
            if (string.IsNullOrEmpty(tpEvento)) tpEvento = "999999";

            var xml = new StringBuilder("<infEvento>");
            xml.Append("<tpAmb>").Append(tpAmb).Append("</tpAmb><verAplic>").Append(VerAplic).Append("</verAplic>");
            xml.Append("<cOrgao>").Append(cOrgao).Append("</cOrgao><cStat>").Append(code).Append("</cStat><xMotivo>").Append(xMotivo).Append("</xMotivo>");
            xml.Append("<").Append(keyTag).Append(">").Append(key).Append("</").Append(keyTag).Append(">");
            xml.Append("<tpEvento>").Append(tpEvento).Append("</tpEvento><xEvento>").Append(xEvento).Append("</xEvento><nSeqEvento>").Append(nSeqEvento).Append("</nSeqEvento>");
            if (!string.IsNullOrEmpty(cNPJDestinatario)) xml.Append("<CNPJDest>").Append(cNPJDestinatario).Append("</CNPJDest>");
            // The registration time is always local now here, and nProt is always empty.
            xml.Append("<dhRegEvento>").Append(Now()).Append("</dhRegEvento><nProt></nProt>");
            if (!string.IsNullOrEmpty(previousDocumentKey))
                xml.Append("<").Append(keyTag).Append("2>").Append(DataServiceExtensions.RemoveDocumentKeyPrefix(previousDocumentKey)).Append("</").Append(keyTag).Append("2>");
            xml.Append("</infEvento>");

            // A procEvento is built only when asked for, when the event was parsed, and when its
            // root local name starts with "evento"; a root such as envEvento does not match. The
            // builder follows the key tag, with NFe for anything other than CTe and MDFe, and
            // every other case returns the bare infEvento.
            if (processProcEvt && xEvent != null && xEvent.Root != null && xEvent.Root.Name.LocalName.StartsWith("evento"))
            {
                if (keyTag == "chCTe") return CreateProcEventoCTe(xmlEvent, xml.ToString());
                if (keyTag == "chMDFe") return CreateProcEventoMDFe(xmlEvent, xml.ToString());
                return CreateProcEventoNFe(xmlEvent, xml.ToString());
            }
            return xml.ToString();
        }

        /// <summary>
        /// Answer of an NFe EPEC registration: key, status, issuer CNPJ, environment and protocol.
        /// </summary>
        public static string GetEPECNFeXmlERP(string documentKey, int cStat, string cnpj, string tpAmb, string nProt)
        {
            // The NFe registration time is always local now; the CTe variant takes the caller's
            // dhRegEvento and falls back to now only when it is empty.
            return EpecXml(documentKey, "chNFe", cStat, MessageFactory.NFe.GetMessage(cStat), cnpj, tpAmb, Now(), nProt);
        }

        public static string GetEPECCTeXmlERP(string documentKey, int cStat, string cnpj, string tpAmb, string dhRegEvento, string nProt)
        {
            return EpecXml(documentKey, "chCTe", cStat, MessageFactory.CTe.GetMessage(cStat), cnpj, tpAmb, string.IsNullOrEmpty(dhRegEvento) ? Now() : dhRegEvento, nProt);
        }

        /// <summary>
        /// The event type in this fragment is fixed whatever the key tag. The issuer CNPJ goes in a
        /// CNPJ element, and an empty nProt becomes NoProtocol.
        /// </summary>
        private static string EpecXml(string documentKey, string keyTag, int cStat, string xMotivo, string cnpj, string tpAmb, string dhRegEvento, string nProt)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            return "<infEvento><tpAmb>" + tpAmb + "</tpAmb><verAplic>" + VerAplic + "</verAplic><cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo><"
                + keyTag + ">" + key + "</" + keyTag + "><tpEvento>110140</tpEvento><CNPJ>" + cnpj + "</CNPJ><dhRegEvento>" + dhRegEvento + "</dhRegEvento><nProt>"
                + (string.IsNullOrEmpty(nProt) ? NoProtocol : nProt) + "</nProt></infEvento>";
        }

        #endregion

        #region Other answers

        /// <summary>
        /// Answer of the NFe auditor (validator) step.
        /// </summary>
        public static string GetAuditorNFeXmlERP(string documentKey, string code, string xMotivo)
        {
            // Always uses chNFe whatever the key. The code is written as the caller's text, and
            // the receipt time is local now.
            return "<retAuditorNFe><chNFe>" + DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty) + "</chNFe><cStat>" + code + "</cStat><xMotivo>"
                + xMotivo + "</xMotivo><dhRecbto>" + Now() + "</dhRecbto></retAuditorNFe>";
        }

        /// <summary>
        /// Answer for the bank slip (boleto) of a document: its status code and name.
        /// </summary>
        public static string GetXmlBol(string documentKey, StatusBoleto status)
        {
            // cStat is the enum's integer value and xMotivo its ToString text: the member name, or
            // the number when the value has no named member.
            return "<retBoleto><chNFe>" + DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty) + "</chNFe><cStat>" + (int)status + "</cStat><xMotivo>"
                + status + "</xMotivo></retBoleto>";
        }

        #endregion
    }
}
