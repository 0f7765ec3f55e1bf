using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The fields of a correction letter (or other event) for its form: as an extra document of
    /// the printed document (documento/formulario EVTCCE) or as an XmlData of its own, after 017's
    /// CTe helper; the NFe event carries one correction text, the CTe event a list of corrected
    /// fields.
    /// </summary>
    public static partial class HelperXml
    {
        public static string CreateXmlExtraDocFromProcEventNFe(string procEventNFe)
        {
            return ExtraDocFromProcEvent(procEventNFe, "evento", "retEvento", "chNFe");
        }

        public static string CreateXmlExtraDocFromProcEventCTe(string procEventCTe)
        {
            return ExtraDocFromProcEvent(procEventCTe, "eventoCTe", "retEventoCTe", "chCTe");
        }

        /// <summary>
        /// The XmlData of the CTe event printed on the form given.
        /// </summary>
        public static string CreateXmlDataFromProcEventCTe(string procEventCTe, FormularyDefault formulary)
        {
            return XmlDataFromProcEvent(EventFields(procEventCTe, "eventoCTe", "retEventoCTe", "chCTe"), formulary);
        }

        /// <summary>
        /// The XmlData of a received NFe's event (its proc document) on the correction-letter form
        /// of the entry job (the form file given), one copy.
        /// </summary>
        public static string CreateXmlDataFromProcEventEntryNFe(string procEventNFe, string formularyCCe)
        {
            var formulary = new FormularyDefault { Path = formularyCCe, IsDanfe = false, TotalPrint = 1, Norder = 1, InsertInCold = true };
            return XmlDataFromProcEvent(EventFields(procEventNFe, "evento", "retEvento", "chNFe"), formulary);
        }

        /// <summary>
        /// The MDFe events of that type (by its event code) in an answer that carries them (a
        /// consult answer with its proc events), each as the signed eventoMDFe element.
        /// </summary>
        public static IList<string> GetMDfeEventFromRetXml(string xml, EventEnum eventType)
        {
            var attribute = (EventTypeAttribute)Attribute.GetCustomAttribute(typeof(EventEnum).GetField(eventType.ToString()), typeof(EventTypeAttribute));
            string code = attribute != null ? attribute.Code : string.Empty;
            XDocument doc = XDocument.Parse(xml);
            return doc.Descendants().Where(x => x.Name.LocalName == "eventoMDFe")
                .Where(x => x.Descendants().Any(t => t.Name.LocalName == "tpEvento" && t.Value == code))
                .Select(x => x.ToString(SaveOptions.DisableFormatting)).ToList();
        }

        private static string ExtraDocFromProcEvent(string procEvent, string eventTag, string retTag, string keyTag)
        {
            var extraDoc = new StringBuilder("<documento><formulario>EVTCCE</formulario>");
            foreach (var field in EventFields(procEvent, eventTag, retTag, keyTag))
                extraDoc.Append("<" + field.Key + ">" + SecurityElement.Escape(field.Value) + "</" + field.Key + ">");
            return extraDoc.Append("</documento>").ToString();
        }

        private static string XmlDataFromProcEvent(IList<KeyValuePair<string, string>> fields, FormularyDefault formulary)
        {
            var xml = new StringBuilder(XMLFileDefinition);
            xml.Append("<XMLDataFile><Groups pjlHeaderData=\"\" pjlFooterData=\"\"><Formulary><XMLHead>");
            xml.Append("<Form name=\"" + Path.GetFileNameWithoutExtension(formulary.Path ?? string.Empty) + "\">");
            xml.Append("<PrinterName>" + (formulary.Printer != null ? formulary.Printer.Name : string.Empty) + "</PrinterName>");
            xml.Append("<RawData>" + formulary.RawData + "</RawData>");
            xml.Append("<InsertInCold>" + Convert.ToInt16(formulary.InsertInCold) + "</InsertInCold>");
            xml.Append("<IsDanfe>" + Convert.ToInt16(formulary.IsDanfe) + "</IsDanfe>");
            xml.Append("<DocumentUser>FormsUser</DocumentUser><DocumentTitle>No Name</DocumentTitle><pjlHeaderData/><pjlFooterData/><AutomaticFields/>");
            xml.Append("</Form></XMLHead><XMLBody>");
            foreach (var field in fields)
                xml.Append("<register><attribute>DOCUMENTO_" + field.Key + "</attribute><value>" + SecurityElement.Escape(field.Value) + "</value></register>");
            xml.Append("</XMLBody></Formulary></Groups></XMLDataFile>");
            return xml.ToString();
        }

        /// <summary>
        /// The event's fields under the names the event forms use (DOCUMENTO_EVENTO_*, and the
        /// answer's DOCUMENTO_RETEVENTO_*), the protocol with its date for the print, and the
        /// corrections numbered from 0.
        /// </summary>
        private static IList<KeyValuePair<string, string>> EventFields(string procEvent, string eventTag, string retTag, string keyTag)
        {
            XDocument proc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(procEvent));
            XElement evt = proc.Descendants().FirstOrDefault(x => x.Name.LocalName == eventTag) ?? proc.Root;
            XElement ret = proc.Descendants().FirstOrDefault(x => x.Name.LocalName == retTag) ?? new XElement(retTag);
            string key = keyTag.ToUpperInvariant();
            var fields = new List<KeyValuePair<string, string>>();
            Action<string, string> add = (name, value) => { if (value != null) fields.Add(new KeyValuePair<string, string>(name, value)); };
            Func<XElement, string, string> read = (element, tag) => element.Descendants().Where(x => x.Name.LocalName == tag).Select(x => x.Value).FirstOrDefault();

            XElement infEvento = evt.Descendants().FirstOrDefault(x => x.Name.LocalName == "infEvento");
            add("DOCUMENTO_EVENTO_ID", infEvento?.Attribute("Id")?.Value ?? string.Empty);
            add("DOCUMENTO_EVENTO_CORGAO", read(evt, "cOrgao"));
            add("DOCUMENTO_EVENTO_TPAMB", read(evt, "tpAmb"));
            add("DOCUMENTO_EVENTO_CNPJ", read(evt, "CNPJ"));
            add("DOCUMENTO_EVENTO_CPF", read(evt, "CPF"));
            add("DOCUMENTO_EVENTO_" + key, read(evt, keyTag));
            add("DOCUMENTO_RETEVENTO_" + key, read(ret, keyTag));
            add("DOCUMENTO_EVENTO_DHEVENTO", read(evt, "dhEvento"));
            add("DOCUMENTO_EVENTO_DHREGEVENTO", read(ret, "dhRegEvento"));
            add("DOCUMENTO_EVENTO_TPEVENTO", read(evt, "tpEvento"));
            add("DOCUMENTO_EVENTO_NSEQEVENTO", read(evt, "nSeqEvento"));
            add("DOCUMENTO_EVENTO_DETEVENTO_DESCEVENTO", read(evt, "descEvento"));
            add("DOCUMENTO_EVENTO_DETEVENTO_XCORRECAO", read(evt, "xCorrecao"));
            add("DOCUMENTO_EVENTO_DETEVENTO_XCONDUSO", read(evt, "xCondUso"));

            string dhRegEvento = read(ret, "dhRegEvento");
            string nProt = read(ret, "nProt");
            add("DOCUMENTO_RETEVENTO_DHEVENTO", dhRegEvento);
            add("DOCUMENTO_RETEVENTO_NPROT", nProt);
            add("DOCUMENTO_RETEVENTO_CSTAT", read(ret, "cStat"));
            add("DOCUMENTO_RETEVENTO_XMOTIVO", read(ret, "xMotivo"));
            if (!string.IsNullOrWhiteSpace(dhRegEvento) || !string.IsNullOrWhiteSpace(nProt))
            {
                string date = string.IsNullOrWhiteSpace(dhRegEvento) ? string.Empty : DateTimeOffset.Parse(dhRegEvento).ToString("dd/MM/yyyy - HH:mm:ss");
                add("DOCUMENTO_RETEVENTO_NPROTDATE", string.Format("{0} {1}", nProt, date));
            }

            int index = 0;
            foreach (XElement correction in evt.Descendants().Where(x => x.Name.LocalName == "infCorrecao"))
            {
                foreach (string tag in new[] { "grupoAlterado", "campoAlterado", "valorAlterado", "nroItemAlterado" })
                    add("DOCUMENTO_EVENTO_INFCORRECAO_" + tag.ToUpperInvariant() + "." + index, read(correction, tag));
                index++;
            }
            return fields;
        }
    }
}
