/*
 * Helpers for fiscal NFe, CTe and MDFe documents that edit XML or line-based text as strings: they
 * add namespace attributes and a Signature block, strip Signature blocks, compute the access-key
 * check digit, and add a state's UTC offset to date-time values. The state is erpUfCode when it is
 * positive, otherwise the first two digits of the document's access key. GetTimeZone turns that
 * code into an offset string and GetTimeZoneInfo into a TimeZoneInfo; both switch on StateEnum and
 * throw for codes they do not list. ValidateTimeZone only appends an offset to values that have
 * none, while ChangeDocumentDate and CreateOrUpdateDateHourOut first convert the stored time into
 * the state's zone. No member keeps state between calls; the XML methods parse the string, edit
 * the tree and serialize it again.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.Extensions.Helper
{
    public static class DataServiceHelper
    {
        /// <summary>
        /// Parses the whole string, so malformed XML throws from XDocument.Parse.
        /// </summary>
        public static string InsertSignature(this string xmlToSign)
        {
            try
            {
                var xDocument = XDocument.Parse(xmlToSign);
                var eventLots = xDocument.FindElements("infEvento");
                foreach (XElement element in eventLots)
                {
                    // The Signature element goes in as the next sibling of each infEvento, not
                    // inside it; every match gets its own parsed copy of the block.
                    element.AddAfterSelf(XElement.Parse(AssinarNFe()));
                }
                // XDocument.ToString writes indented output without the XML declaration, so any
                // declaration in the input is not returned.
                return xDocument.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the same Signature element text on every call, with one fixed Reference URI,
        /// digest, signature value and certificate; nothing is computed from the document being
        /// signed.
        /// </summary>
        public static string AssinarNFe()
        {
            return "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\"/><Reference URI=\"#NFe42070662691043001270550010000000032200000013\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\"/><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\"/><DigestValue>5tKl0nvn5J+CYnPoNkVm/ummz+A=</DigestValue></Reference></SignedInfo><SignatureValue>WdRWaG2OzzcQerFZYeHL8FcMS80D5h93LZpqS5GOhEffAethZgb0Lida7CeK63tYZaUnnszdQOmD2gVQrMmVATI8tC7mxHp/MTNdoNEH4ba30R6HY5jhFevoz5VON7sOaWJhC8+i3pXb/Oq9ZUcGhYAUTzXbjGmMpTf0VfAhPM8=</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIFUjCCBDqgAwIBAgIEQ+EeujANBgkqhkiG9w0BAQUFADBaMQswCQYDVQQGEwJicjETMBEGA1UEChMKSUNQLUJyYXNpbDEgMB4GA1UECxMXQ2FpeGEgRWNvbm9taWNhIEZlZGVyYWwxFDASBgNVBAMTC0FDIENBSVhBIFBKMB4XDTA2MDQwNDEyMzkwN1oXDTA5MDQwNDEzMDkwN1owgaExCzAJBgNVBAYTAmJyMRMwEQYDVQQKEwpJQ1AtQnJhc2lsMSAwHgYDVQQLExdDYWl4YSBFY29ub21pY2EgRmVkZXJhbDEUMBIGA1UECxMLQUMgQ0FJWEEgUEoxRTAYBgNVBAUTEUM5MzM4NTQwNDk5MS0xMTExMCkGA1UEAxMiTkRESUdJVEFMIERFU0VOVi4gREUgU0lTVEVNQVMgTFREQTCBnzANBgkqhkiG9w0BAQEFAAOBjQAwgYkCgYEAnuX7fHL2YytiQDVVrnb9B/EuAilGsU9mPq1P9zKKubnJQQ8OT9jnGceDR+688EX2owSEKhtVwbEAVnBPQzqck6FE1px4Zyh49bDz80rW2xqZm//mcNdw6UtgsPvKlwKHVmYQRsYL3ww5sOviS2tIZCXvWWK3QKu0x06ypCIbmeUCAwEAAaOCAlowggJWMA4GA1UdDwEB/wQEAwIF4DArBgNVHRAEJDAigA8yMDA2MDQwNDEyMzkwN1qBDzIwMDkwMzI0MTMwOTA3WjBXBgNVHSAEUDBOMEwGBmBMAQIDCTBCMEAGCCsGAQUFBwIBFjRodHRwOi8vaWNwLmNhaXhhLmdvdi5ici9yZXBvc2l0b3Jpby9kcGNhY2NhaXhhcGoucGRmMIG7BgNVHREEgbMwgbCBGGphY2tzb25AbmRkaWdpdGFsLmNvbS5icqA+BgVgTAEDBKA1BDMyOTA5MTk3NzkzMzg1NDA0OTkxMTI0NTIwMDA5NDAwMDAwMTI0NTIwMDA5NDBTU1AgU0OgIAYFYEwBAwKgFwQVSkFDS1NPTiBBTlRPTklPIENFTkNJoBkGBWBMAQMDoBAEDjA2MjU1NjkyMDAwMTAzoBcGBWBMAQMHoA4EDDAwMDAwMDAwMDAwMDCBuAYDVR0fBIGwMIGtMHGgb6BtpGswaTELMAkGA1UEBhMCYnIxEzARBgNVBAoTCklDUC1CcmFzaWwxIDAeBgNVBAsTF0NhaXhhIEVjb25vbWljYSBGZWRlcmFsMRQwEgYDVQQDEwtBQyBDQUlYQSBQSjENMAsGA1UEAxMEQ1JMMTA4oDagNIYyaHR0cDovL2ljcC5jYWl4YS5nb3YuYnIvcmVwb3NpdG9yaW8vQUNDQUlYQVBKMS5jcmwwHwYDVR0jBBgwFoAUMK8t9TN1Y4hKtCZpHhrjtKBqVgQwCQYDVR0TBAIwADAZBgkqhkiG9n0HQQAEDDAKGwRWNy4wAwIDqDANBgkqhkiG9w0BAQUFAAOCAQEACDpvDI02T31Jg1RiXOuAYjgKptqDEqB8rrUodw9eVfem++a3S822yEX2TBy8o56P1jUhpJicdz3BykbTzIDknQZDeKevFQcLYHCVg2ZPDB/gYqy2PxsPG4Cfxz+JMzIDze4bB/hR4uKPE4eGqUeT2yOpl2ViuOHFZHVvQ3hSDdry7LcwTqrL+eFAW52o1WzJzNm4XW6V0SKLR4JpEN17k7/St6zjWEe54X53QcRgR0zbW33+lD5z1b7ZFS8HmmWmIzknXT/cUE0cCjVRUfh1B/n6aZ+1uCzUXmw0YRGFHTUVAnkTuOF5tyEWsR2A/3MmiDGR1BB6UaaAv7b49ccJHA==</X509Certificate></X509Data></KeyInfo></Signature>";
        }

        /// <summary>
        /// Plain text replacements: a tag only matches when a space follows its name, so tags
        /// written without attributes (such as a bare "&lt;evento&gt;") are left as they are.
        /// </summary>
        public static string InsertXmlnsNFeTags(this string xml)
        {
            xml = xml.Replace("<procEventoNFe ", "<procEventoNFe xmlns='http://www.portalfiscal.inf.br/nfe' ");
            // envEvento and distDFeInt also appear in the CTe and MDFe variants with other
            // namespaces, so the caller must pick the method that matches the document kind.
            xml = xml.Replace("<envEvento ", "<envEvento xmlns='http://www.portalfiscal.inf.br/nfe' ");
            xml = xml.Replace("<evento ", "<evento xmlns='http://www.portalfiscal.inf.br/nfe' ");
            xml = xml.Replace("<consNFeDest ", "<consNFeDest xmlns='http://www.portalfiscal.inf.br/nfe' ");
            xml = xml.Replace("<distDFeInt ", "<distDFeInt xmlns='http://www.portalfiscal.inf.br/nfe' ");
            return xml;
        }

        public static string InsertXmlnsCTeTags(this string xml)
        {
            xml = xml.Replace("<envEventoCTe ", "<envEventoCTe xmlns='http://www.portalfiscal.inf.br/cte' ");
            xml = xml.Replace("<eventoCTe ", "<eventoCTe xmlns='http://www.portalfiscal.inf.br/cte' ");
            // These event bodies are matched by their bare tag with ">", so only start tags
            // without attributes get the namespace.
            xml = xml.Replace("<evCancCTe>", "<evCancCTe xmlns='http://www.portalfiscal.inf.br/cte'>");
            xml = xml.Replace("<evCCeCTe>", "<evCCeCTe xmlns='http://www.portalfiscal.inf.br/cte'>");
            xml = xml.Replace("<evRegMultimodal>", "<evRegMultimodal xmlns='http://www.portalfiscal.inf.br/cte'>");
            xml = xml.Replace("<distDFeInt ", "<distDFeInt xmlns='http://www.portalfiscal.inf.br/cte' ");
            return xml;
        }

        public static string InsertXmlnsMDFeTags(this string xml)
        {
            // These patterns have no trailing space, so any start tag whose name begins with the
            // same text also matches; the inserted text ends with a space that sits before the
            // tag's original ">" or attributes.
            xml = xml.Replace("<evEncMDFe", "<evEncMDFe xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            xml = xml.Replace("<evCancMDFe", "<evCancMDFe xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            xml = xml.Replace("<evIncCondutorMDFe", "<evIncCondutorMDFe xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            xml = xml.Replace("<evIncDFeMDFe", "<evIncDFeMDFe xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            xml = xml.Replace("<envEvento ", "<envEvento xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            xml = xml.Replace("<eventoMDFe ", "<eventoMDFe xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            xml = xml.Replace("<consMDFeDest ", "<consMDFeDest xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            xml = xml.Replace("<distDFeInt ", "<distDFeInt xmlns='http://www.portalfiscal.inf.br/mdfe' ");
            return xml;
        }

        /// <summary>
        /// Removes each span from "&lt;Signature" to the first "&lt;/Signature&gt;" after deleting
        /// the previous span, repeating until no opening tag is found.
        /// </summary>
        public static string RemoveSignature(this string xml)
        {
            var sb = new StringBuilder(xml);
            var temp = xml.ToString();

            var indexOf = "<Signature";
            var lastIndexOf = "</Signature>";
            var c = temp.IndexOf(indexOf);
            var l = temp.IndexOf(lastIndexOf);

            while (c > 0)
            {
                // The length adds 12, the length of "</Signature>", so the closing tag goes with
                // the block; e.g. opening at 100 and closing at 500 removes 412 characters.
                temp = temp.Remove(c, (l + 12) - c);
                c = temp.IndexOf(indexOf);
                l = temp.IndexOf(lastIndexOf);
            }
            sb.Length = 0;
            sb.Append(temp);
            return sb.ToString();
        }

        /// <summary>
        /// Non-extension wrapper that hands the string to the RemoveEnviCTe400FromXml extension.
        /// </summary>
        public static string RemoveEnviCte400(string xml)
        {
            return xml.RemoveEnviCTe400FromXml();
        }

        /// <summary>
        /// Modulo-11 check digit over the key's digits; on any exception the caller gets an "Erro
        /// no cálculo" message string instead of a digit.
        /// </summary>
        public static string CheckVerifierDigit(this string accessKey)
        {
            try
            {
                // There are 43 weights, cycling 2..9 from the right, so the last character gets 2;
                // a key longer than 43 characters runs past the array and ends in the error
                // string.
                int[] rgbPesos = new int[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
                long soma = 0;
                for (int i = 0; i < accessKey.Length; ++i)
                {
                    soma += CharToValue(accessKey[i]) * rgbPesos[i];
                }
                var resto = (int)(soma % 11);
                // Remainders 0 and 1 both give digit 0; e.g. a sum of 105 leaves 105 % 11 = 6, so
                // the digit is 11 - 6 = 5.
                var digito = (resto == 0 || resto == 1) ? 0 : 11 - resto;
                return digito.ToString();
            }
            catch (Exception ex)
            {
                return "Erro no cálculo " + ex.Message;
            }
        }

        private static Int32 CharToValue(Char c)
        {
            // Only characters that sort below '0' make the result negative and are rejected here.
            var iValue = (int)(c - '0');
            if (iValue < 0)
            {
                throw new ArgumentException(string.Format("Caractere inválido para cálculo: {0}", c));
            }
            return iValue;
        }

        /// <summary>
        /// Passes the value to DataServiceExtensions.RemoveSpecialCaracters and returns its result.
        /// </summary>
        public static string RemoveSpecialCaracters(string value)
        {
            return DataServiceExtensions.RemoveSpecialCaracters(value);
        }

        /// <summary>
        /// Null, empty or whitespace input is returned untouched; otherwise isXml selects the XML
        /// or the separated-text path, both of which rewrite content in place.
        /// </summary>
        public static string ValidateTimeZone(string content, bool isXml, int erpUfCode, char txtSplitterCharacter)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return content;
            }

            if (!isXml)
            {
                AddTimezoneForTextDocuments(ref content, erpUfCode, txtSplitterCharacter);
                return content;
            }

            AddTimezoneForXmlDocuments(ref content, erpUfCode);
            return content;
        }

        private static void AddTimezoneForXmlDocuments(ref string content, int erpUfCode)
        {
            var xDocument = XDocument.Parse(content);
            var invoices = xDocument.FindElements("NFe");
            string timeZone;
            // The pattern needs ">" right before the date and "<" right after the seconds, so it
            // only matches an element whose text is a bare date-time with no offset; values that
            // already carry one are skipped, and a second call adds nothing.
            var reg = @">[0-9]{4}-[0-1][0-9]-[0-3][0-9]T[0-2][0-9]:[0-5][0-9]:[0-5][0-9]<";                       

            foreach (var invoice in invoices)
            {
                // The Id attribute's digits are the access key, whose first two digits are the
                // state code, e.g. "NFe35..." gives 35.
                var ufCodeByAccessKey = Convert.ToInt32(invoice.FindChild("infNFe").FindAttribute("Id").ValueOrDefault().OnlyNumerics().Substring(0, 2));

                if (invoice.FindChild("infNFe").FindAttribute("versao").ValueOrDefault().Contains("2.00"))
                {
                    // Returns without assigning content, so for a version 2.00 invoice the caller
                    // gets the input back unchanged, including any edits already made to earlier
                    // invoices.
                    return;
                }

                timeZone = GetTimeZone(erpUfCode > 0 ? erpUfCode : ufCodeByAccessKey);

                var ide = invoice.FindChild("ide");
                // The case-insensitive text search checks that the tag is present before FindChild
                // is used; the regex then runs on the element's serialized form.
                if (ide.ToString().IndexOf("dhemi", StringComparison.InvariantCultureIgnoreCase) > -1 
                    && Regex.Match(ide.FindChild("dhEmi").ToString(), reg).Success)
                {
                    // Appends the offset to the existing text, e.g. "2020-05-01T10:00:00" for
                    // state code 35 outside daylight time becomes "2020-05-01T10:00:00-03:00".
                    string newDate = ide.FindChild("dhEmi").Value + timeZone;
                    ide.FindChild("dhEmi").SetValue(newDate);

                }

                if (ide.ToString().IndexOf("dhSaiEnt", StringComparison.InvariantCultureIgnoreCase) > -1
                    && Regex.Match(ide.FindChild("dhSaiEnt").ToString(), reg).Success)
                {
                    string newDate = ide.FindChild("dhSaiEnt").Value + timeZone;
                    ide.FindChild("dhSaiEnt").SetValue(newDate);
                }

                if (ide.ToString().IndexOf("dhCont", StringComparison.InvariantCultureIgnoreCase) > -1
                    && Regex.Match(ide.FindChild("dhCont").ToString(), reg).Success)
                {
                    string newDate = ide.FindChild("dhCont").Value + timeZone;
                    ide.FindChild("dhCont").SetValue(newDate);
                }
            }

            var events = xDocument.FindElements("evento");
            foreach (var paramEvent in events)
            {
                // Events take the state code from the first two digits of chNFe inside infEvento.
                var ufCodeByAccessKey = Convert.ToInt32(paramEvent.FindChild("infEvento").FindChild("chNFe").ValueOrDefault().OnlyNumerics().Substring(0, 2));
                timeZone = GetTimeZone(erpUfCode > 0 ? erpUfCode : ufCodeByAccessKey);

                if (paramEvent.ToString().IndexOf("dhEvento", StringComparison.InvariantCultureIgnoreCase) > -1
                    && Regex.Match(paramEvent.FindChild("infEvento").FindChild("dhEvento").ToString(), reg).Success)
                {
                    string newDate = paramEvent.FindChild("infEvento").FindChild("dhEvento").Value + timeZone;
                    paramEvent.FindChild("infEvento").FindChild("dhEvento").SetValue(newDate);
                }
            }
            content = xDocument.ToString();
        }

        private static void AddTimezoneForTextDocuments(ref string document, int erpUfCode, char txtSplitterCharacter)
        {
            // Splits on any of CRLF, CR or LF; the lines are joined again with
            // Environment.NewLine, so line endings come back in the host's form.
            var lines = Regex.Split(document, "\r\n|\r|\n");
            // The second field of the header line is the layout version; a header without the
            // separator throws here.
            var layout = lines.FirstOrDefault().Split(txtSplitterCharacter)[1];
            // The header decides the path: "envio" marks invoice files and "evento" marks event
            // files; a header with neither text leaves every line unchanged.
            bool isInvoiceDocument = lines.FirstOrDefault().IndexOf("envio", StringComparison.InvariantCultureIgnoreCase) > -1;
            bool isEvent = lines.FirstOrDefault().IndexOf("evento", StringComparison.InvariantCultureIgnoreCase) > -1;
            string timeZone;

            if (isInvoiceDocument && layout != "2.00")
            {
                // The state code is the first two digits of the third field of the line starting
                // with "2000" and the separator.
                var ufCodeByAccessKey = Convert.ToInt32(lines.FirstOrDefault(x => x.StartsWith($"2000{txtSplitterCharacter}")).Split(txtSplitterCharacter)[2].OnlyNumerics().Substring(0, 2));
                timeZone = GetTimeZone(erpUfCode > 0 ? erpUfCode : ufCodeByAccessKey);
                for (int i = 0; i < lines.Length; i++)
                {
                    // Only lines of record types 2100 and 2180 receive the offset in invoice
                    // files.
                    if (lines[i].StartsWith($"2100{txtSplitterCharacter}") || lines[i].StartsWith($"2180{txtSplitterCharacter}"))
                    {
                        AddTimezoneToDateTimeTXT(ref lines[i], timeZone, txtSplitterCharacter);
                    }
                }
            }

            if (isEvent)
            {
                // For events the key is the sixth field of the first 2100 or 21000 line; with no
                // such line FirstOrDefault returns null and the Split throws.
                var ufCodeByAccessKey = Convert.ToInt32(lines.FirstOrDefault(x => x.StartsWith($"2100{txtSplitterCharacter}") || x.StartsWith($"21000{txtSplitterCharacter}")).Split(txtSplitterCharacter)[5].OnlyNumerics().Substring(0, 2));
                timeZone = GetTimeZone(erpUfCode > 0 ? erpUfCode : ufCodeByAccessKey);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].StartsWith($"2100{txtSplitterCharacter}") || lines[i].StartsWith($"21000{txtSplitterCharacter}"))
                    {
                        AddTimezoneToDateTimeTXT(ref lines[i], timeZone, txtSplitterCharacter);
                    }
                }
            }

            document = string.Join(Environment.NewLine, lines);
        }

        private static void AddTimezoneToDateTimeTXT(ref string line, string timezone, char txtSplitterCharacter)
        {
            // Matches a bare date-time that is directly followed by the separator; the separator
            // is escaped so characters such as "|" are taken literally.
            var regex = $@"[0-9]{{4}}-[0-1][0-9]-[0-3][0-9]T[0-2][0-9]:[0-5][0-9]:[0-5][0-9]\{txtSplitterCharacter}";
            var matches = Regex.Matches(line, regex);
            foreach (Match match in matches)
            {
                // Inserts the offset before the separator, e.g. with "|" and "-03:00" the text
                // "2020-05-01T10:00:00|" becomes "2020-05-01T10:00:00-03:00|"; a date-time that
                // ends the line has no separator after it and is not changed.
                line = line.Replace(match.Value, match.Value.Replace(txtSplitterCharacter.ToString(), timezone + txtSplitterCharacter));
            }
        }

        public static string GetTimeZone(int ufCode)
        {
            var state = (StateEnum)ufCode;
            // Daylight time counts only for states listed in IsDayLightSaveTimeParticipant, and it
            // is checked for the current moment, not for the date being stamped; for other states
            // GetTimeZoneInfo is not called.
            var isDayLightSaveTimeParticipant = IsDayLightSaveTimeParticipant(state) && GetTimeZoneInfo(ufCode).IsDaylightSavingTime(DateTime.Now);
            switch (state)
            {
                case StateEnum.Acre:
                    // Daylight time moves each offset one hour toward zero, e.g. Acre is "-05:00"
                    // normally and "-04:00" in daylight time.
                    return isDayLightSaveTimeParticipant ? "-04:00" : "-05:00";
                case StateEnum.Rondonia:
                case StateEnum.Amazonas:
                case StateEnum.Roraima:
                case StateEnum.MatoGrossoDoSul:
                case StateEnum.MatoGrosso:
                    return isDayLightSaveTimeParticipant ? "-03:00" : "-04:00";
                case StateEnum.Para:
                case StateEnum.Amapa:
                case StateEnum.Tocantins:
                case StateEnum.Maranhao:
                case StateEnum.Piaui:
                case StateEnum.Ceara:
                case StateEnum.RioGrandeDoNorte:
                case StateEnum.Paraiba:
                case StateEnum.Pernambuco:
                case StateEnum.Alagoas:
                case StateEnum.Sergipe:
                case StateEnum.Bahia:
                case StateEnum.MinasGerais:
                case StateEnum.EspiritoSanto:
                case StateEnum.RioDeJaneiro:
                case StateEnum.SaoPaulo:
                case StateEnum.Parana:
                case StateEnum.SantaCatarina:
                case StateEnum.RioGrandeDoSul:
                case StateEnum.Goias:
                case StateEnum.DistritoFederal:
                    return isDayLightSaveTimeParticipant ? "-02:00" : "-03:00";
            }
            // Codes that match no case end up here, so the caller gets
            // ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException("ufCode");
        }

        private static bool IsDayLightSaveTimeParticipant(StateEnum state)
        {
            switch (state)
            {
                case StateEnum.MinasGerais:
                case StateEnum.EspiritoSanto:
                case StateEnum.RioDeJaneiro:
                case StateEnum.SaoPaulo:
                case StateEnum.Parana:
                case StateEnum.SantaCatarina:
                case StateEnum.RioGrandeDoSul:
                case StateEnum.MatoGrossoDoSul:
                case StateEnum.MatoGrosso:
                case StateEnum.Goias:
                case StateEnum.DistritoFederal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The zones are looked up by their Windows IDs; hosts that only know the IANA IDs (Mono on
        /// Linux) get the same zone by its IANA name.
        /// </summary>
        private static TimeZoneInfo FindTimeZone(string windowsId, string ianaId)
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(windowsId);
            }
            catch (TimeZoneNotFoundException)
            {
                // When the IANA ID is unknown as well, TimeZoneNotFoundException from this second
                // lookup reaches the caller.
                return TimeZoneInfo.FindSystemTimeZoneById(ianaId);
            }
        }

        private static TimeZoneInfo GetTimeZoneInfo(int ufCode)
        {
            // The states are grouped in the same way as in GetTimeZone, so the TimeZoneInfo and
            // the offset string agree for each state.
            switch ((StateEnum)ufCode)
            {
                case StateEnum.Acre:
                    return FindTimeZone("SA Pacific Standard Time", "America/Rio_Branco");
                case StateEnum.Rondonia:
                case StateEnum.Amazonas:
                case StateEnum.Roraima:
                    return FindTimeZone("SA Western Standard Time", "America/Manaus");
                case StateEnum.MatoGrossoDoSul:
                case StateEnum.MatoGrosso:
                    return FindTimeZone("Central Brazilian Standard Time", "America/Cuiaba");
                case StateEnum.Para:
                case StateEnum.Amapa:
                case StateEnum.Tocantins:
                case StateEnum.Maranhao:
                case StateEnum.Piaui:
                case StateEnum.Ceara:
                case StateEnum.RioGrandeDoNorte:
                case StateEnum.Paraiba:
                case StateEnum.Pernambuco:
                case StateEnum.Alagoas:
                case StateEnum.Sergipe:
                case StateEnum.Bahia:
                    return FindTimeZone("SA Eastern Standard Time", "America/Fortaleza");
                case StateEnum.MinasGerais:
                case StateEnum.EspiritoSanto:
                case StateEnum.RioDeJaneiro:
                case StateEnum.SaoPaulo:
                case StateEnum.Parana:
                case StateEnum.SantaCatarina:
                case StateEnum.RioGrandeDoSul:
                case StateEnum.Goias:
                case StateEnum.DistritoFederal:
                    return FindTimeZone("E. South America Standard Time", "America/Sao_Paulo");
            }
            throw new ArgumentOutOfRangeException("ufCode");
        }

        public static string ChangeDate(DateTime date, int ufCode)
        {
            // Converts the date into the state's zone, formats it without an offset, then appends
            // the offset GetTimeZone reports for the current moment.
            return ChangeDateWithoutTimeZone(date, ufCode) + GetTimeZone(ufCode);
        }

        public static string ChangeDateWithoutTimeZone(DateTime date, int ufCode)
        {
            // ConvertTime reads the source zone from date.Kind: Utc values are converted from UTC,
            // and Local or Unspecified values from the host's local zone.
            return TimeZoneInfo.ConvertTime(date, GetTimeZoneInfo(ufCode))
                               .ToString("yyyy-MM-ddTHH:mm:ss");
        }

        /// <summary>
        /// Converts the stored date-times of the first NFe or evento element into the state's zone
        /// and writes them back with an offset; a value with an offset is parsed into host local
        /// time first.
        /// </summary>
        public static string ChangeDocumentDate(string content)
        {
            var xDocument = XDocument.Parse(content);
            // This raw, case-insensitive text search picks the branch, so any document containing
            // "<NFe" is treated as an invoice even if it also holds events.
            if (content.IndexOf("<NFe", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                var infNFe = xDocument.FindElement("NFe");
                var ufCodeByAccessKey = Convert.ToInt32(infNFe.FindChild("infNFe").FindAttribute("Id").ValueOrDefault().OnlyNumerics().Substring(0, 2));                

                var ide = infNFe.FindChild("ide");
                if(ide.ToString().IndexOf("dhemi", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    var nodeDhEmi = ide.FindChild("dhEmi");
                    // E.g. "2020-05-01T10:00:00-03:00" on a UTC host parses to 13:00 local,
                    // ChangeDate converts that to 10:00 in the state's zone, and writes
                    // "2020-05-01T10:00:00-03:00".
                    var dDhEmi = Convert.ToDateTime(nodeDhEmi.Value);
                    var newDate = ChangeDate(dDhEmi, ufCodeByAccessKey);
                    nodeDhEmi.SetValue(newDate);
                }

                if (ide.ToString().IndexOf("dhSaiEnt", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    var nodeDhEmi = ide.FindChild("dhSaiEnt");
                    var dDhEmi = Convert.ToDateTime(nodeDhEmi.Value);
                    var newDate = ChangeDate(dDhEmi, ufCodeByAccessKey);
                    nodeDhEmi.SetValue(newDate);
                }

                if (ide.ToString().IndexOf("dhCont", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    var nodeDhEmi = ide.FindChild("dhCont");
                    var dDhEmi = Convert.ToDateTime(nodeDhEmi.Value);
                    var newDate = ChangeDate(dDhEmi, ufCodeByAccessKey);
                    nodeDhEmi.SetValue(newDate);
                }
            }
            else if (content.IndexOf("<evento", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                var infEvento = xDocument.FindElement("evento");

                // The state code always comes from the event's chNFe key here; this method takes
                // no erpUfCode.
                var ufCodeByAccessKey = Convert.ToInt32(infEvento.FindChild("infEvento").FindChild("chNFe").ValueOrDefault().OnlyNumerics().Substring(0, 2));
                if(infEvento.ToString().IndexOf("dhEvento", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    var nodeDhEvento = infEvento.FindChild("infEvento").FindChild("dhEvento");
                    var dDhEvento = Convert.ToDateTime(nodeDhEvento.Value);
                    var newDateEvento = ChangeDate(dDhEvento, ufCodeByAccessKey);
                    nodeDhEvento.SetValue(newDateEvento);
                }
            }
            return xDocument.ToString();
        }

        /// <summary>
        /// Sets the NFe exit date-time (dhSaiEnt) to the current time in the state's zone, creating
        /// the element right after dhEmi when it is missing.
        /// </summary>
        public static string CreateOrUpdateDateHourOut(string content)
        {
            var xDocument = XDocument.Parse(content);
            // The key is read before the "<NFe" check, so a document without an NFe element fails
            // here rather than being returned unchanged.
            var ufCodeByAccessKey = Convert.ToInt32(xDocument.FindElement("NFe").FindChild("infNFe").FindAttribute("Id").ValueOrDefault().OnlyNumerics().Substring(0, 2));
            if (content.IndexOf("<NFe", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                var node = xDocument.FindElement("NFe").FindChild("ide");
                // The local time is formatted and parsed back, which yields an Unspecified value
                // that ConvertTime treats as host local time.
                var dhEmiOut = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

                if (node.ToString().IndexOf("dhSaiEnt", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    var nodeSaida = node.FindChild("dhSaiEnt");
                    dhEmiOut = ChangeDate(Convert.ToDateTime(dhEmiOut), ufCodeByAccessKey);
                    nodeSaida.SetValue(dhEmiOut);
                }
                else
                {
                    // The new element has no namespace; under a namespaced parent it serializes
                    // with xmlns="", and that attribute is stripped from the output text below.
                    var dhSaiEnt = new XElement("dhSaiEnt");
                    dhSaiEnt.Value = ChangeDate(Convert.ToDateTime(dhEmiOut), ufCodeByAccessKey);
                    node.FindChild("dhEmi").AddAfterSelf(dhSaiEnt);
                }
            }
            // The replacement applies to the whole output, so every empty default-namespace
            // attribute in the document is removed, not just the one added above.
            return xDocument.ToString().Replace(" xmlns=\"\"", String.Empty);
        }

        /// <summary>
        /// Same conversion as ChangeDateWithoutTimeZone, returned as a DateTime instead of a
        /// formatted string.
        /// </summary>
        public static DateTime ChangeDateToSpecificTimeZone(DateTime date, int ufCode)
        {
            return TimeZoneInfo.ConvertTime(date, GetTimeZoneInfo(ufCode));
        }

        public static void WriteMessageOnEventViewer(String message, EventLogEntryType type, string source)
        {
            try
            {
                // A null or empty source falls back to "JalvaTec eForms"; any failure to write is
                // swallowed, so logging never interrupts the caller.
                EventLog.WriteEntry(string.IsNullOrEmpty(source) ? "JalvaTec eForms" : source, message, type);
            }
            catch (Exception)
            {
                //Do not need to control the possible exception thrown here.
            }
        }
    }
}
