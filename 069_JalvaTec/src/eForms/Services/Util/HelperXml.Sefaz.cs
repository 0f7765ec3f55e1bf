using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Cancellation requests, the completed SEFAZ answers the engine stores and integrates
    /// (cancellation and nullification with their protocol), answers made up where SEFAZ gave none,
    /// and the mends of answers some services return malformed. The CTe forms follow 017's
    /// XmlHelperCTe.
    /// </summary>
    public static partial class HelperXml
    {
        #region Cancellation requests

        /// <summary>
        /// The NFe cancellation event (110111) of the key, with the authorisation protocol and the
        /// justification, in the connection's event layout and environment.
        /// </summary>
        public static string CreateXmlCancelNFe(NfeConnectionVO connection, string documentKey, string nProt, string just)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey);
            return XMLFileDefinition + "<evento versao=\"" + connection.CabEvents + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infEvento Id=\"ID110111" + key + "01\"><cOrgao>"
                + key.Substring(0, 2) + "</cOrgao><tpAmb>" + connection.ambientType + "</tpAmb>" + AuthorTag(key) + "<chNFe>" + key + "</chNFe><dhEvento>"
                + EventDate(DateTime.Now, connection.TimeZone) + "</dhEvento><tpEvento>110111</tpEvento><nSeqEvento>1</nSeqEvento><verEvento>" + connection.CabEvents
                + "</verEvento><detEvento versao=\"" + connection.CabEvents + "\"><descEvento>Cancelamento</descEvento><nProt>" + nProt + "</nProt><xJust>" + just
                + "</xJust></detEvento></infEvento></evento>";
        }

        /// <summary>
        /// The CTe cancellation request (cancCTe) as 017 builds it.
        /// </summary>
        public static string CreateXmlCancelCTe(CteConnectionVO connection, string documentKey, string nProt, string just)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey);
            return XMLFileDefinition + "<cancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + connection.CabCanceling + "\"><infCanc Id=\"ID" + key + "\"><tpAmb>"
                + connection.ambientType + "</tpAmb><xServ>CANCELAR</xServ><chCTe>" + key + "</chCTe><nProt>" + nProt + "</nProt><xJust>" + just + "</xJust></infCanc></cancCTe>";
        }

        /// <summary>
        /// The MDFe cancellation event (110111, evCancMDFe) at the given date (now when none).
        /// </summary>
        public static string CreateXmlCancelMDFe(MdfeConnectionVO connection, string documentKey, string nProt, string just, DateTime dateEvent = default(DateTime))
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey);
            if (dateEvent == default(DateTime)) dateEvent = DateTime.Now;
            return "<eventoMDFe versao=\"" + connection.CabEvents + "\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><infEvento Id=\"ID110111" + key + "01\"><cOrgao>"
                + key.Substring(0, 2) + "</cOrgao><tpAmb>" + connection.AmbientType + "</tpAmb>" + AuthorTag(key) + "<chMDFe>" + key + "</chMDFe><dhEvento>"
                + EventDate(dateEvent, connection.TimeZone) + "</dhEvento><tpEvento>110111</tpEvento><nSeqEvento>1</nSeqEvento><detEvento versaoEvento=\""
                + connection.CabEvents + "\"><evCancMDFe><descEvento>Cancelamento</descEvento><nProt>" + nProt + "</nProt><xJust>" + just
                + "</xJust></evCancMDFe></detEvento></infEvento></eventoMDFe>";
        }

        /// <summary>
        /// The issuer of the key (CNPJ, or CPF when the key carries a CPF padded with zeros).
        /// </summary>
        private static string AuthorTag(string key)
        {
            string issuer = key.Substring(6, 14);
            return issuer.StartsWith("000") && !Regex.IsMatch(issuer, "[A-Z]") ? "<CPF>" + issuer.Substring(3) + "</CPF>" : "<CNPJ>" + issuer + "</CNPJ>";
        }

        /// <summary>
        /// An event date with the connection's UTC offset in hours (the machine's offset when the
        /// connection has none).
        /// </summary>
        private static string EventDate(DateTime date, int timeZone)
        {
            if (timeZone == 0) return date.ToString("yyyy-MM-ddTHH:mm:sszzz");
            return date.ToString("yyyy-MM-ddTHH:mm:ss") + (timeZone < 0 ? "-" : "+") + Math.Abs(timeZone).ToString("00") + ":00";
        }

        #endregion

        #region Completed answers

        /// <summary>
        /// The NFe cancellation answer (retCancNFe) of the key. An authorised one keeps the
        /// protocol and date of the answer (of the event registration when the cancellation was an
        /// event); otherwise the date is now and the protocol is fifteen zeros.
        /// </summary>
        public static string GetCompleteXmlCancNFe(string cancXml, string documentKey, string cabVersionCanc, bool authorized, bool cancelEvent = false)
        {
            XDocument load = XDocument.Parse(uUtil.RemoveNamespaceFromXml(cancXml));
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string nProt = NoProtocol;
            if (authorized)
            {
                string dhEvento = cancelEvent ? load.FindElement("dhRegEvento").ValueOrDefault() : string.Empty;
                dhRecbto = !string.IsNullOrEmpty(dhEvento) ? dhEvento : load.FindElement("dhRecbto").ValueOrDefault();
                nProt = load.FindElement("nProt").ValueOrDefault();
            }
            string cUF = load.FindElement("cUF").ValueOrDefault();
            if (string.IsNullOrEmpty(cUF)) cUF = load.FindElement("cOrgao").ValueOrDefault();

            var sb = new StringBuilder(XMLFileDefinition);
            sb.Append("<retCancNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + cabVersionCanc + "\">");
            sb.Append("<infCanc Id=\"ID" + nProt + "\">");
            sb.Append("<tpAmb>" + load.FindElement("tpAmb").ValueOrDefault() + "</tpAmb>");
            sb.Append("<verAplic>" + load.FindElement("verAplic").ValueOrDefault() + "</verAplic>");
            sb.Append("<cStat>" + load.FindElement("cStat").ValueOrDefault() + "</cStat>");
            sb.Append("<xMotivo>" + load.FindElement("xMotivo").ValueOrDefault() + "</xMotivo>");
            sb.Append("<cUF>" + cUF + "</cUF>");
            sb.Append("<chNFe>" + DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey) + "</chNFe>");
            sb.Append("<dhRecbto>" + dhRecbto + "</dhRecbto>");
            sb.Append("<nProt>" + nProt + "</nProt></infCanc></retCancNFe>");
            return sb.ToString();
        }

        /// <summary>
        /// The cancellation answer of the key out of a cancellation-event answer (retEvento).
        /// </summary>
        public static string GetCompleteRetCancNfeXml(string retCancXml, string documentKey, string cabVersionCanc, bool authorized)
        {
            return GetCompleteXmlCancNFe(retCancXml, documentKey, cabVersionCanc, authorized, true);
        }

        public static string GetCompleteXmlCancCTe(string cancXml, string documentKey, string cabVersionCanc, bool authorized)
        {
            XDocument load = XDocument.Parse(uUtil.RemoveNamespaceFromXml(cancXml));
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string nProt = NoProtocol;
            if (authorized)
            {
                dhRecbto = load.FindElement("dhRecbto").ValueOrDefault();
                nProt = load.FindElement("nProt").ValueOrDefault();
            }

            var sb = new StringBuilder(XMLFileDefinition);
            sb.Append("<retCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + cabVersionCanc + "\">");
            sb.Append("<infCanc Id=\"" + nProt + "\">");
            sb.Append("<tpAmb>" + load.FindElement("tpAmb").ValueOrDefault() + "</tpAmb>");
            sb.Append("<cUF>" + load.FindElement("cUF").ValueOrDefault() + "</cUF>");
            sb.Append("<verAplic>" + load.FindElement("verAplic").ValueOrDefault() + "</verAplic>");
            sb.Append("<cStat>" + load.FindElement("cStat").ValueOrDefault() + "</cStat>");
            sb.Append("<xMotivo>" + load.FindElement("xMotivo").ValueOrDefault() + "</xMotivo>");
            sb.Append("<chCTe>" + DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey) + "</chCTe>");
            sb.Append("<dhRecbto>" + dhRecbto + "</dhRecbto>");
            sb.Append("<nProt>" + nProt + "</nProt></infCanc></retCancCTe>");
            return sb.ToString();
        }

        /// <summary>
        /// The NFe nullification answer (retInutNFe) with every field of the range, read from the
        /// Id (ID + cUF, year, CNPJ, model, series, first and last numbers); the protocol and date
        /// only when authorised.
        /// </summary>
        public static string GetCompleteXmlInutNFe(string nullifyXml, string id, string cabVersionInut, bool authorized = false)
        {
            XDocument load = XDocument.Parse(uUtil.RemoveNamespaceFromXml(nullifyXml));
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string nProt = NoProtocol;
            if (authorized || !string.IsNullOrEmpty(load.FindElement("nProt").ValueOrDefault()))
            {
                if (!string.IsNullOrEmpty(load.FindElement("dhRecbto").ValueOrDefault())) dhRecbto = load.FindElement("dhRecbto").ValueOrDefault();
                if (!string.IsNullOrEmpty(load.FindElement("nProt").ValueOrDefault())) nProt = load.FindElement("nProt").ValueOrDefault();
            }
            string numbers = id.Substring(2);

            var sb = new StringBuilder(XMLFileDefinition);
            sb.Append("<retInutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + cabVersionInut + "\">");
            sb.Append("<infInut Id=\"" + id + "\">");
            sb.Append("<tpAmb>" + load.FindElement("tpAmb").ValueOrDefault() + "</tpAmb>");
            sb.Append("<verAplic>" + load.FindElement("verAplic").ValueOrDefault() + "</verAplic>");
            sb.Append("<cStat>" + load.FindElement("cStat").ValueOrDefault() + "</cStat>");
            sb.Append("<xMotivo>" + load.FindElement("xMotivo").ValueOrDefault() + "</xMotivo>");
            sb.Append("<cUF>" + numbers.Substring(0, 2) + "</cUF>");
            sb.Append("<ano>" + numbers.Substring(2, 2) + "</ano>");
            sb.Append("<CNPJ>" + numbers.Substring(4, 14) + "</CNPJ>");
            sb.Append("<mod>" + numbers.Substring(18, 2) + "</mod>");
            sb.Append("<serie>" + Convert.ToInt32(numbers.Substring(20, 3)) + "</serie>");
            sb.Append("<nNFIni>" + Convert.ToInt32(numbers.Substring(23, 9)) + "</nNFIni>");
            sb.Append("<nNFFin>" + Convert.ToInt32(numbers.Substring(32, 9)) + "</nNFFin>");
            sb.Append("<dhRecbto>" + dhRecbto + "</dhRecbto>");
            sb.Append("<nProt>" + nProt + "</nProt></infInut></retInutNFe>");
            return sb.ToString();
        }

        /// <summary>
        /// A nullification answer made up by the connector (no request went to SEFAZ) with the
        /// status and message given.
        /// </summary>
        public static string GetFakeNfeInutXml(string id, string version, int tpAmb, int cStat, string xMotivo, bool authorized = false)
        {
            string xml = "<retInutNFe versao=\"" + version + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infInut><tpAmb>" + tpAmb
                + "</tpAmb><verAplic>Oblato Enterprise</verAplic><cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo><cUF>" + id.Substring(2, 2)
                + "</cUF></infInut></retInutNFe>";
            return GetCompleteXmlInutNFe(xml, id, version, authorized);
        }

        #endregion

        #region Answers made up or mended

        /// <summary>
        /// A rejection answer that the number range is already nullified (the motive names the
        /// nullification's date and protocol) rewritten as the nullification's own answer (102).
        /// </summary>
        public static string FixXmlReturnNullify(string retXml, string documentKey, int firstNumber, int lastNumber)
        {
            string xml = uUtil.RemoveNamespaceFromXml(retXml);
            string xMotivo = GetTagValue(xml, "xMotivo");
            string nProt = Regex.Match(xMotivo, @"nProt\s*:?\s*(\d{15})", RegexOptions.IgnoreCase).Groups[1].Value;
            Match date = Regex.Match(xMotivo, @"\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}([+-]\d{2}:\d{2})?");
            string dhRecbto = date.Success ? date.Value : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

            XDocument doc = XDocument.Parse(xml);
            XElement inf = doc.FindElement("infInut") ?? doc.Root;
            SetChild(inf, "cStat", "102");
            SetChild(inf, "xMotivo", "Inutilizacao de numero homologado");
            bool cte = documentKey != null && documentKey.StartsWith("CTe", StringComparison.OrdinalIgnoreCase) || xml.Contains("retInutCTe");
            SetChild(inf, cte ? "nCTIni" : "nNFIni", firstNumber.ToString());
            SetChild(inf, cte ? "nCTFin" : "nNFFin", lastNumber.ToString());
            SetChild(inf, "dhRecbto", dhRecbto);
            SetChild(inf, "nProt", nProt);
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        private static void SetChild(XElement parent, string name, string value)
        {
            XElement child = parent.FindChild(name);
            if (child != null) child.Value = value;
            else parent.Add(new XElement(name, value));
        }

        /// <summary>
        /// The protocol answer of a document that SEFAZ did not authorise, made up from the status
        /// and message (the connector's own rejections, the lot rejections): the key and
        /// environment come from the document.
        /// </summary>
        public static string MountFakeInfProt(string documentXml, int cStat, string xMotivo)
        {
            XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(documentXml));
            XElement inf = doc.FindElement("infNFe");
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(inf.FindAttribute("Id").ValueOrDefault());
            string version = inf.FindAttribute("versao").ValueOrDefault();
            return "<protNFe versao=\"" + version + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infProt><tpAmb>" + doc.FindElement("tpAmb").ValueOrDefault()
                + "</tpAmb><verAplic>Oblato Enterprise</verAplic><chNFe>" + key + "</chNFe><dhRecbto>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")
                + "</dhRecbto><cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo></infProt></protNFe>";
        }

        /// <summary>
        /// The protocol answer of a document out of a lot answer that carries no protocol of its
        /// own (the lot's status and message).
        /// </summary>
        public static string MountFakeInfProt(string lotRetXml, string documentXml)
        {
            string ret = uUtil.RemoveNamespaceFromXml(lotRetXml);
            int cStat;
            int.TryParse(GetTagValue(ret, "cStat"), out cStat);
            return MountFakeInfProt(documentXml, cStat, GetTagValue(ret, "xMotivo"));
        }

        /// <summary>
        /// A lot answer (retConsReciNFe) written with element prefixes (ns2:protNFe) written
        /// without them, each element in its namespace.
        /// </summary>
        public static string FixRetConsReciNFe(string retConsReci)
        {
            if (string.IsNullOrEmpty(retConsReci) || !Regex.IsMatch(retConsReci, @"<\w+:\w")) return retConsReci;
            return RemovePrefixesAndFixNamespaces(retConsReci);
        }

        /// <summary>
        /// The proc documents of a consult answer (nfeProc, procEventoNFe and the CTe/MDFe ones)
        /// get back their own namespace, which the stripped answer lost and their signatures need.
        /// </summary>
        public static string FixProcXmlNamespaceError(string retXml)
        {
            if (string.IsNullOrEmpty(retXml)) return retXml;
            return Regex.Replace(retXml, @"<(nfeProc|procEventoNFe|cteProc|cteOSProc|procEventoCTe|mdfeProc|procEventoMDFe)(\s[^>]*)?>", m =>
            {
                string family = m.Groups[1].Value.ToLowerInvariant().Contains("mdfe") ? "mdfe" : m.Groups[1].Value.ToLowerInvariant().Contains("cte") ? "cte" : "nfe";
                string attributes = Regex.Replace(m.Groups[2].Value, @"\s+xmlns(:\w+)?\s*=\s*(""[^""]*""|'[^']*')", string.Empty);
                return "<" + m.Groups[1].Value + attributes + " xmlns=\"http://www.portalfiscal.inf.br/" + family + "\">";
            });
        }

        /// <summary>
        /// The checkout registration (regSaida) with its answer, in one proc document.
        /// </summary>
        public static string CreateProcCheckoutNFe(string eventXml, string retEventXml)
        {
            return CreateProcEvento(eventXml, retEventXml, "regSaida", "procRegSaida", "retRegSaida", "http://www.portalfiscal.inf.br/nfe");
        }

        public static string CreateProcCancCheckoutNFe(string eventXml, string retEventXml)
        {
            return CreateProcEvento(eventXml, retEventXml, "cancRegSaida", "procCancRegSaida", "retCancRegSaida", "http://www.portalfiscal.inf.br/nfe");
        }

        #endregion
    }
}
