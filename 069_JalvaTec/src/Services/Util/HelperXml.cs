using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// XML, access-key and CNPJ helpers of the Connector services. Where the same helper stands in the
    /// shared parts (DataServices extensions, JalvaTec.Util), it hands on to it.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Characters of a 44-position access key: cUF(2) AAMM(4) CNPJ(14) mod(2) serie(3) number(9) tpEmis(1) code(8) DV(1).
        /// </summary>
        private const int AccessKeyLength = 44;

        public static string FormatExceptionMsg(Exception ex)
        {
            return ex.FormatExceptionMsg();
        }

        public static string ReplaceCharactersInXML(string xml)
        {
            return xml.ReplaceCharactersInXML();
        }

        /// <summary>
        /// The key without its "NFe"/"CTe"/"MDFe"/"ID" prefix, or null when it is no 44-position key.
        /// </summary>
        private static string BareAccessKey(string accessKey)
        {
            string key = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(accessKey?.Trim());
            return key != null && key.Length == AccessKeyLength ? key : null;
        }

        /// <summary>
        /// The fields a document number is looked up by: the issuer's CNPJ, model, series, number and
        /// emission type of the access key. False (all fields empty) when the key is no access key.
        /// </summary>
        public static bool GetDocumentNumberFields(string accessKey, out string cnpj, out string model, out string serie, out string number, out string tpEmis)
        {
            cnpj = model = serie = number = tpEmis = string.Empty;
            string key = BareAccessKey(accessKey);
            if (key == null)
                return false;

            cnpj = key.Substring(6, 14);
            model = key.Substring(20, 2);
            serie = key.Substring(22, 3);
            number = key.Substring(25, 9);
            tpEmis = key.Substring(34, 1);
            return true;
        }

        public static void SplitAccessKeyNFe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie, out string number, out string emission, out string code, out string digit)
        {
            SplitAccessKey(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
        }

        public static void SplitAccessKeyMDFe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie, out string number, out string emission, out string code, out string digit)
        {
            SplitAccessKey(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
        }

        public static void SplitAccessKeyCTe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie, out string number, out string emission, out string code, out string digit)
        {
            SplitAccessKey(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
        }

        /// <summary>
        /// CTe 1.03 key: no emission type of its own, the code takes its nine positions.
        /// </summary>
        public static void SplitAccessKeyCTe(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie, out string number, out string code, out string digit)
        {
            string emission;
            SplitAccessKey(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
            code = emission + code;
        }

        private static void SplitAccessKey(string accessKey, out string uf, out string aa, out string mm, out string cnpj, out string model, out string serie, out string number, out string emission, out string code, out string digit)
        {
            string key = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(accessKey?.Trim()) ?? string.Empty;
            if (key.Length != AccessKeyLength)
                throw new ArgumentException("Chave de acesso inválida: " + accessKey);

            uf = key.Substring(0, 2);
            aa = key.Substring(2, 2);
            mm = key.Substring(4, 2);
            cnpj = key.Substring(6, 14);
            model = key.Substring(20, 2);
            serie = key.Substring(22, 3);
            number = key.Substring(25, 9);
            emission = key.Substring(34, 1);
            code = key.Substring(35, 8);
            digit = key.Substring(43, 1);
        }

        /// <summary>
        /// The parts a CNPJ/CPF is stored by: a numeric one fills base (8), order (4) and check digits (2);
        /// an alphanumeric CNPJ is kept whole in CnpjStr and has no numeric parts.
        /// </summary>
        public static CNPJCPFAlfanumerico GetParamsCNPJAlfa(string cnpj)
        {
            var result = new CNPJCPFAlfanumerico { Cnpj = cnpj };
            string value = cnpj?.Trim();
            if (string.IsNullOrEmpty(value))
                return result;

            if (Regex.IsMatch(value, "^[0-9]+$"))
            {
                value = value.PadLeft(14, '0');
                if (value.Length == 14)
                {
                    result.CnpjBase = long.Parse(value.Substring(0, 8));
                    result.CnpjOrdem = int.Parse(value.Substring(8, 4));
                    result.CnpjDv = byte.Parse(value.Substring(12, 2));
                }
            }
            else
            {
                result.CnpjStr = value.ToUpperInvariant();
            }
            return result;
        }

        public static string RemoveSpecialCharacters(string input)
        {
            return new Regex("[^a-zA-Z0-9 ]").Replace(input, "");
        }

        public static string RemoveSpecialAndAccentedCharactersFromXml(string inputText)
        {
            var normalizedString = inputText.Normalize(NormalizationForm.FormD);
            var strippedString = new StringBuilder();
            foreach (char c in normalizedString)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    strippedString.Append(c);
            }
            return strippedString.ToString().Replace('–', '-');
        }

        /// <summary>
        /// The value of an attribute of the form's xmlData: "&lt;attribute&gt;NAME&lt;/attribute&gt;&lt;value&gt;...&lt;/value&gt;".
        /// </summary>
        public static string GetValueFromXmlDataAttribute(string xmlData, string attributeName)
        {
            int attributePosition = xmlData.IndexOf(attributeName) + "</attribute><value>".Length + attributeName.Length;
            string subDocValues = xmlData.Substring(attributePosition);
            int valueEnd = subDocValues.IndexOf("</value>");
            return xmlData.Substring(attributePosition, valueEnd);
        }

        public static string GetTagValue(string xml, string tag)
        {
            int i1 = xml.IndexOf("<" + tag + ">");
            int i2 = xml.IndexOf("</" + tag + ">");
            return (i1 != -1 && i2 != -1) ? xml.Substring(i1, i2 - i1).Replace("<" + tag + ">", "") : string.Empty;
        }

        /// <summary>
        /// dEmi of an NFe (dhEmi of the others), else dhEvento of an event; MinValue when none reads.
        /// </summary>
        public static DateTime GetEmissionDate(string eXml, bool isNFe)
        {
            DateTime emissionDate = DateTime.MinValue;
            try
            {
                var tagStart = isNFe ? "<dEmi>" : "<dhEmi>";
                var tagEnd = isNFe ? "</dEmi>" : "</dhEmi>";
                var startIndex = eXml.IndexOf(tagStart);
                var endIndex = eXml.IndexOf(tagEnd);

                if (startIndex == -1 && endIndex == -1)
                {
                    tagStart = "<dhEvento>";
                    tagEnd = "</dhEvento>";
                    startIndex = eXml.IndexOf(tagStart);
                    endIndex = eXml.IndexOf(tagEnd);
                }

                var dEmi = eXml.Substring(startIndex + tagStart.Length, endIndex - (startIndex + tagStart.Length));
                emissionDate = DateTimeOffset.Parse(dEmi).DateTime;
            }
            catch { }

            return emissionDate;
        }

        /// <summary>
        /// The Cold column holding the document number, by model ("55"), access key or document kind:
        /// IDE_NNF for NFe/NFCe, IDE_NCT for the CTe family, IDE_NMDF for MDFe; null for any other.
        /// </summary>
        public static string GetColumnName(string modelOrKey)
        {
            string value = modelOrKey?.Trim() ?? string.Empty;
            string key = BareAccessKey(value);
            if (key != null)
                value = key.Substring(20, 2);

            switch (value.ToUpperInvariant())
            {
                case "55":
                case "65":
                case "NFE":
                    return "IDE_NNF";
                case "57":
                case "67":
                case "CTE":
                case "CTEOS":
                case "CTEENTRADA":
                    return "IDE_NCT";
                case "58":
                case "MDFE":
                    return "IDE_NMDF";
                default:
                    return null;
            }
        }

        public static string GetColumnName(SpecialMetadataKind kind)
        {
            return GetColumnName(kind.ToString());
        }

        /// <summary>
        /// The key as the Cold tables keep it (IDE_ID), with its "NFe"/"CTe"/"MDFe" prefix.
        /// </summary>
        public static string MountDocumentKeyWithPrefix(string accessKey)
        {
            return accessKey.EnsureDocumentKeyPrefix();
        }

        public static string MakeCanonical(string value)
        {
            return value.Replace("\r", " ").Replace("\t", " ").Replace("\n", " ");
        }
    }
}
