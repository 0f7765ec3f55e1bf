using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JalvaTec.Util;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Keys read from database rows, namespaces the CTe event layout asks for, the EPEC
    /// registration for the print and the proc events of a consult answer.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// The access key of a row (ACCESSKEY) with the prefix of its model.
        /// </summary>
        public static string GetCompleteDocumentKey(this DataRow dr)
        {
            return MountDocumentKeyWithPrefix(System.Convert.ToString(dr["ACCESSKEY"]));
        }

        /// <summary>
        /// Puts the CTe namespace on the event lot and event elements that lack it and, unless the
        /// connection removes them, on the event detail elements.
        /// </summary>
        public static string InsertXmlnsCTeTags(string xml, bool removeSpecificEventNamespaces = false)
        {
            const string ns = "xmlns=\"http://www.portalfiscal.inf.br/cte\"";
            if (!Regex.IsMatch(xml, @"(<envEventoCTe).*(xmlns=('|"")http://www.portalfiscal.inf.br/cte('|""))"))
                xml = xml.Replace("<envEventoCTe ", "<envEventoCTe " + ns + " ");
            if (!Regex.IsMatch(xml, @"(<eventoCTe).*(xmlns=('|"")http://www.portalfiscal.inf.br/cte('|""))"))
                xml = xml.Replace("<eventoCTe ", "<eventoCTe " + ns + " ");

            if (!removeSpecificEventNamespaces)
            {
                xml = xml.Replace("<evCancCTe>", "<evCancCTe " + ns + ">");
                xml = xml.Replace("<evCCeCTe>", "<evCCeCTe " + ns + ">");
                xml = xml.Replace("<evRegMultimodal>", "<evRegMultimodal " + ns + ">");
            }
            return xml;
        }

        /// <summary>
        /// Puts the EPEC registration number (nProt of the EPEC answer) in the document's ide group,
        /// for the print of a document issued in EPEC contingency.
        /// </summary>
        public static string GetXmlWithNRegEpec(string eXml, string autEpecXml)
        {
            if (string.IsNullOrEmpty(autEpecXml) || string.IsNullOrEmpty(eXml)) return eXml;
            string nReg = GetTagValue(uUtil.RemoveNamespaceFromXml(autEpecXml), "nProt");
            if (string.IsNullOrEmpty(nReg)) return eXml;
            return eXml.Replace("<ide>", "<ide><nRegEPEC>" + nReg + "</nRegEPEC>");
        }

        /// <summary>
        /// The proc events (procEventoNFe/CTe/MDFe) a consult answer carries, each as its own
        /// document.
        /// </summary>
        public static IList<string> GetProcEventsFromAutXml(string autXml)
        {
            var procEvents = new List<string>();
            XDocument doc = XDocument.Parse(autXml);
            foreach (XElement proc in doc.Descendants())
            {
                if (proc.Name.LocalName == "procEventoNFe" || proc.Name.LocalName == "procEventoCTe" || proc.Name.LocalName == "procEventoMDFe")
                    procEvents.Add(proc.ToString(SaveOptions.DisableFormatting));
            }
            return procEvents;
        }

        /// <summary>
        /// Answer to the ERP that an entry document was found cancelled at SEFAZ (by consult, with
        /// no cancellation event received): the key, the cancellation protocol and its date.
        /// </summary>
        public static string GetEntryDocumentCancelCutXml(string documentKey, string nProt, string dhRecbto)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            string keyTag = KeyTag(documentKey);
            return "<infCanc Id=\"ID" + key + "\"><" + keyTag + ">" + key + "</" + keyTag + "><cStat>101</cStat><dhRecbto>" + dhRecbto + "</dhRecbto><nProt>"
                + nProt + "</nProt></infCanc>";
        }
    }
}
