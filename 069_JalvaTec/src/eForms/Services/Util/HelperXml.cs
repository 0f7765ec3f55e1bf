using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// XML and access-key helpers of the service layer. Where the same helper already stands in
    /// another part (uUtil, DataServiceExtensions, CoreUtil, WSHelper) the member hands on to it.
    /// </summary>
    public static partial class HelperXml
    {
        public const string XMLFileDefinition = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";

        #region Exceptions and runtime

        public static string FormatExceptionMsg(this Exception ex)
        {
            return uUtil.FormatExceptionMsg(ex);
        }

        /// <summary>
        /// Whether the .NET Framework is 4.5 or later (release 378389 in the setup key); a runtime
        /// without that key (Mono) is judged by its own version.
        /// </summary>
        public static bool ValidDotVersion()
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                if (key != null && key.GetValue("Release") != null)
                    return (int)key.GetValue("Release") >= 378389;
            }
            return Environment.Version >= new Version(4, 0, 30319, 17001);
        }

        #endregion

        #region CNPJ

        /// <summary>
        /// Splits a CNPJ (or a CPF, padded to 14) into base, order and check digits. An
        /// alphanumeric CNPJ has no numeric parts: it is kept whole in CnpjStr.
        /// </summary>
        public static CNPJCPFAlfanumerico GetParamsCNPJAlfa(this string cnpj)
        {
            var result = new CNPJCPFAlfanumerico();
            if (string.IsNullOrWhiteSpace(cnpj)) return result;

            string clean = DataServiceExtensions.OnlyAlphanumerics(cnpj.Trim()).ToUpperInvariant();
            result.Cnpj = clean;

            if (clean.All(char.IsDigit))
            {
                clean = clean.PadLeft(14, '0');
                result.Cnpj = clean;
                result.CnpjBase = long.Parse(clean.Substring(0, clean.Length - 6));
                result.CnpjOrdem = int.Parse(clean.Substring(clean.Length - 6, 4));
                result.CnpjDv = byte.Parse(clean.Substring(clean.Length - 2, 2));
            }
            else
            {
                result.CnpjStr = clean;
            }
            return result;
        }

        /// <summary>
        /// A technical manager is linked either to a CNPJ base (8 digits: order and check digit
        /// stay null) or to a whole CNPJ.
        /// </summary>
        public static void ParseTechnicalManagerCnpj(string cnpj, out long? baseCnpj, out int? orderCnpj, out int? dvCnpj)
        {
            baseCnpj = null;
            orderCnpj = null;
            dvCnpj = null;
            if (string.IsNullOrWhiteSpace(cnpj)) return;

            string clean = DataServiceExtensions.OnlyNumerics(cnpj);
            if (clean.Length == 0) return;

            if (clean.Length <= 8)
            {
                baseCnpj = long.Parse(clean);
                return;
            }

            clean = clean.PadLeft(14, '0');
            baseCnpj = long.Parse(clean.Substring(0, clean.Length - 6));
            orderCnpj = int.Parse(clean.Substring(clean.Length - 6, 4));
            dvCnpj = int.Parse(clean.Substring(clean.Length - 2, 2));
        }

        #endregion

        #region Access keys

        /// <summary>
        /// Reads from an access key (with or without its NFe/CTe/MDFe prefix) the issuer CNPJ,
        /// model, series, number and emission type. A key too short leaves them empty and gives false.
        /// </summary>
        public static bool GetDocumentNumberFields(string documentKey, out string cnpj, out string model, out string serie, out string docNumber, out string tpEmis)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty);
            try
            {
                cnpj = key.Substring(6, 14);
                model = key.Substring(20, 2);
                serie = key.Substring(22, 3);
                docNumber = key.Substring(25, 9);
                // A key up to its number (34 digits) has no emission type.
                tpEmis = key.Length > 34 ? key.Substring(34, 1) : string.Empty;
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                cnpj = string.Empty;
                model = string.Empty;
                serie = string.Empty;
                docNumber = string.Empty;
                tpEmis = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// The Cold column that holds the document number for a model (57/67 CTe, 58 MDFe, else NFe).
        /// </summary>
        public static string GetColumnName(string model)
        {
            switch (model)
            {
                case "57":
                case "67":
                    return "IDE_NCT";
                case "58":
                    return "IDE_NMDF";
                default:
                    return "IDE_NNF";
            }
        }

        public static string GetColumnName(SpecialMetadataKind kind)
        {
            switch (kind)
            {
                case SpecialMetadataKind.CTe:
                case SpecialMetadataKind.CTeOS:
                case SpecialMetadataKind.CTeEntrada:
                    return "IDE_NCT";
                case SpecialMetadataKind.MDFe:
                    return "IDE_NMDF";
                default:
                    return "IDE_NNF";
            }
        }

        /// <summary>
        /// Puts the document prefix the model calls for in front of a bare access key; a key that
        /// already has a prefix is returned as it is.
        /// </summary>
        public static string MountDocumentKeyWithPrefix(string documentKey)
        {
            if (string.IsNullOrEmpty(documentKey)) return documentKey;
            if (DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey) != documentKey) return documentKey;
            if (documentKey.Length < 22) return documentKey;

            switch (documentKey.Substring(20, 2))
            {
                case "57":
                case "67":
                    return "CTe" + documentKey;
                case "58":
                    return "MDFe" + documentKey;
                default:
                    return "NFe" + documentKey;
            }
        }

        private static bool SplitAccessKey(string accessKey, bool withEmission, out string uf, out string year, out string month, out string cnpj, out string model,
                                           out string serie, out string number, out string emission, out string code, out string digit)
        {
            var key = DataServiceExtensions.RemoveDocumentKeyPrefix(accessKey ?? string.Empty);
            try
            {
                uf = key.Substring(0, 2);
                year = key.Substring(2, 2);
                month = key.Substring(4, 2);
                cnpj = key.Substring(6, 14);
                model = key.Substring(20, 2);
                serie = key.Substring(22, 3);
                number = key.Substring(25, 9);
                emission = withEmission ? key.Substring(34, 1) : string.Empty;
                code = withEmission ? key.Substring(35, 8) : key.Substring(34, 9);
                digit = key.Substring(43, 1);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                uf = year = month = cnpj = model = serie = number = emission = code = digit = string.Empty;
                return false;
            }
        }

        public static bool SplitAccessKeyNFe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie,
                                             out string number, out string emission, out string code, out string digit)
        {
            return SplitAccessKey(accessKey, true, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
        }

        public static bool SplitAccessKeyMDFe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie,
                                              out string number, out string emission, out string code, out string digit)
        {
            return SplitAccessKey(accessKey, true, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
        }

        public static bool SplitAccessKeyCTe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie,
                                             out string number, out string emission, out string code, out string digit)
        {
            return SplitAccessKey(accessKey, true, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
        }

        /// <summary>
        /// Old CTe layout (1.03): no emission type in the key, a nine-digit numeric code.
        /// </summary>
        public static bool SplitAccessKeyCTe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie,
                                             out string number, out string code, out string digit)
        {
            return SplitAccessKey(accessKey, false, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out _, out code, out digit);
        }

        #endregion

        #region XML reading

        /// <summary>
        /// The emission date of a document: dEmi for the old NFe layout (isNFe), else dhEmi; an
        /// event's dhEvento when neither is there. MinValue when none can be read.
        /// </summary>
        public static DateTime GetEmissionDate(string eXml, bool isNFe)
        {
            DateTime emissionDate = DateTime.MinValue;
            if (string.IsNullOrEmpty(eXml)) return emissionDate;

            string[] tags = isNFe ? new[] { "dEmi", "dhEmi", "dhEvento" } : new[] { "dhEmi", "dEmi", "dhEvento" };
            foreach (string tag in tags)
            {
                string value = GetTagValue(eXml, tag);
                if (string.IsNullOrEmpty(value)) continue;

                DateTimeOffset parsed;
                if (DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                    return parsed.DateTime;
            }
            return emissionDate;
        }

        public static string GetTagValue(this string xml, string tag)
        {
            if (string.IsNullOrEmpty(xml)) return string.Empty;
            int i1 = xml.IndexOf("<" + tag + ">", StringComparison.Ordinal);
            int i2 = i1 == -1 ? -1 : xml.IndexOf("</" + tag + ">", i1, StringComparison.Ordinal);
            return (i1 != -1 && i2 != -1) ? xml.Substring(i1 + tag.Length + 2, i2 - i1 - tag.Length - 2) : string.Empty;
        }

        /// <summary>
        /// Reads a value from the register layout (&lt;register&gt;&lt;attribute&gt;NAME&lt;/attribute&gt;&lt;value&gt;V&lt;/value&gt;)
        /// by the attribute name, given bare or with its attribute tags.
        /// </summary>
        public static string GetValueFromXmlDataAttribute(string xmlData, string attributeName)
        {
            if (string.IsNullOrEmpty(xmlData) || string.IsNullOrEmpty(attributeName)) return string.Empty;

            string search = attributeName.StartsWith("<attribute>") ? attributeName : "<attribute>" + attributeName + "</attribute>";
            int pos = xmlData.IndexOf(search, StringComparison.Ordinal);
            if (pos == -1) return string.Empty;

            int valueStart = xmlData.IndexOf("<value>", pos + search.Length, StringComparison.Ordinal);
            if (valueStart == -1) return string.Empty;
            valueStart += "<value>".Length;
            int valueEnd = xmlData.IndexOf("</value>", valueStart, StringComparison.Ordinal);
            return valueEnd == -1 ? string.Empty : xmlData.Substring(valueStart, valueEnd - valueStart);
        }

        public static bool TagIsValid(string xml, string tag)
        {
            return CoreUtil.TagIsValid(xml, tag);
        }

        public static bool TagIsValid(string xml, string tag, string group)
        {
            return CoreUtil.TagIsValid(xml, tag, group);
        }

        public static bool CheckWellFormedness(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return false;
            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    while (reader.Read()) { }
                }
            }
            catch (XmlException)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Text clean-up

        /// <summary>
        /// Line breaks and tabs become spaces, so that a text compares line-independent.
        /// </summary>
        public static string MakeCanonical(this string value)
        {
            return value.Replace("\r", " ").Replace("\t", " ").Replace("\n", " ");
        }

        public static string ReplaceCharactersInXML(this string xml)
        {
            return DataServiceExtensions.ReplaceCharactersInXML(xml);
        }

        public static string RemoveSpecialCaracters(string texto)
        {
            return DataServiceExtensions.RemoveSpecialCaracters(texto);
        }

        /// <summary>
        /// Keeps the letters and digits of a tax ID.
        /// </summary>
        public static string RemoveSpecialCharacters(string value)
        {
            return DataServiceExtensions.OnlyAlphanumerics(value);
        }

        /// <summary>
        /// Takes the accents off letters (decomposed form without its combining marks).
        /// </summary>
        public static string RemoveSpecialAndAccentedCharactersFromXml(string inputText)
        {
            var normalizedString = inputText.Normalize(NormalizationForm.FormD);
            StringBuilder strippedString = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]) != UnicodeCategory.NonSpacingMark)
                    strippedString.Append(normalizedString[i]);
            }

            return strippedString.ToString().Normalize(NormalizationForm.FormC).Replace('–', '-');
        }

        public static string RemoveHTMLCharacter(this string xml)
        {
            xml = xml.Replace(@"&quot;", "");
            xml = xml.Replace(@"&amp;", "");
            xml = xml.Replace(@"&apos;", "");
            xml = xml.Replace(@"&lt;", "");
            xml = xml.Replace(@"&gt;", "");
            xml = xml.Replace(@"quot;", "");
            xml = xml.Replace(@"amp;", "");
            xml = xml.Replace(@"apos;", "");
            xml = xml.Replace(@"lt;", "");
            xml = xml.Replace(@"gt;", "");
            return xml;
        }

        /// <summary>
        /// Drops whatever stands before the first tag (a byte order mark or other leading bytes).
        /// </summary>
        public static string RemoveByteOrderMarks(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            int posIni = xml.IndexOf("<", StringComparison.Ordinal);
            if (posIni > 0) xml = xml.Remove(0, posIni);
            return xml;
        }

        public static string RemoveIllegalCharactersFromFileName(string fileName)
        {
            string regexSearch = string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidFileNameChars())));
            return Regex.Replace(fileName, regexSearch, "");
        }

        /// <summary>
        /// Replaces the default lot number (fifteen zeros) with the lot's own id.
        /// </summary>
        public static string UpdateLotID(string lotXml, long lotID)
        {
            const string emptyLot = "<idLote>000000000000000</idLote>";
            if (lotXml.IndexOf(emptyLot, StringComparison.Ordinal) != -1)
                lotXml = lotXml.Replace(emptyLot, "<idLote>" + lotID.ToString().PadLeft(15, '0') + "</idLote>");
            return lotXml;
        }

        #endregion
    }
}
