using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// What identifies a document (the identify register of a form, the key of a fiscal XML or TXT
    /// layout), the keys of a TXT layout, and the conversion-error answers to the ERP, as 015's
    /// XmlHelper has them.
    /// </summary>
    public static partial class HelperXml
    {
        #region Identify register

        /// <summary>
        /// The identifying register of a document, dots taken out of its value.
        /// </summary>
        public static Register GetIdentifyRegister(string document)
        {
            Register reg = GetIdentifyRegister(document, false);
            if (reg != null && reg.Value != null) reg.Value = reg.Value.Replace(".", "").Trim();
            return reg;
        }

        public static Register GetIdentifyRegister(string document, TorrelioJobType kind)
        {
            return GetIdentifyRegister(document, false, kind);
        }

        /// <summary>
        /// A form job's document (Forms, SPL) is identified by its identify register as it stands;
        /// the fiscal kinds by the key (or, for a form, the document number) of the fiscal XML.
        /// </summary>
        public static Register GetIdentifyRegister(string document, bool isForm, TorrelioJobType kind)
        {
            if (kind == TorrelioJobType.Forms || kind.ToString() == "SPL")
            {
                string register = GetRegisterIdentify(document);
                return new Register { Attribute = GetTagValue(register, "attribute"), Value = GetTagValue(register, "value").Trim(), DataType = GetTagValue(register, "datatype"), Identify = true };
            }
            return GetIdentifyRegister(document, isForm);
        }

        /// <summary>
        /// The key of a fiscal XML (document, cancellation, consult, nullification, abort, adjust,
        /// event), with isForm the document number instead; a TXT layout gives its key; any other
        /// document its identify register, read as a number (0 when it is none).
        /// </summary>
        public static Register GetIdentifyRegister(string document, bool isForm)
        {
            string xml = MakeCanonical(document);
            Func<string, string, Register> reg = (attribute, value) => new Register { Attribute = attribute, Value = value, DataType = "TEXT", Identify = true };

            if (xml.IndexOf("<infNFe ") > -1) return reg("refNFe", isForm ? GetTagValue(xml, "nNF") : TagAttribute(xml, "infNFe", "Id"));
            if (xml.IndexOf("<cancNFe") > -1) return reg("Id", TagAttribute(xml, "infCanc", "Id").Replace("ID", "NFe"));
            if (xml.IndexOf("<consSitNFe") > -1) return reg("Id", GetTagValue(xml, "chNFe"));
            if (xml.IndexOf("<inutNFe") > -1) return reg("Id", TagAttribute(xml, "infInut", "Id"));

            if (xml.IndexOf("<infCte") > -1) return reg("Id", isForm ? GetTagValue(xml, "nCT") : TagAttribute(xml, "infCte", "Id"));
            if (xml.IndexOf("<cancCTe") > -1) return reg("chCTe", TagAttribute(xml, "infCanc", "Id").Replace("ID", "CTe"));
            if (xml.IndexOf("<consSitCTe") > -1) return reg("Id", GetTagValue(xml, "chCTe"));
            if (xml.IndexOf("<inutCTe") > -1) return reg("Id", TagAttribute(xml, "infInut", "Id"));

            if (xml.IndexOf("<nfeCancInut") > -1)
                return reg("Id", isForm ? DataServiceExtensions.RemoveDocumentKeyPrefix(GetTagValue(xml, "chNFe")).Substring(25, 9) : GetTagValue(xml, "chNFe"));
            if (xml.IndexOf("<cteCancInut") > -1)
                return reg("Id", isForm ? DataServiceExtensions.RemoveDocumentKeyPrefix(GetTagValue(xml, "chCTe")).Substring(25, 9) : GetTagValue(xml, "chCTe"));

            if (xml.Contains("<abort")) return reg("chave", GetTagValue(xml, "chave"));
            if (xml.Contains("<ajustar")) return reg("chave", "CTe" + GetTagValue(xml, "chave"));

            if (xml.Contains("<infEvento") && xml.IndexOf("chCTe") > 0) return reg("chCTe", "CTe" + GetTagValue(xml, "chCTe"));
            if (xml.Contains("<eventoMDFe")) return reg("chMDFe", "MDFe" + GetTagValue(xml, "chMDFe"));
            if (xml.Contains("<evento") && xml.IndexOf("chMDFe") < 0) return reg("chNFe", "NFe" + GetTagValue(xml, "chNFe"));

            if (xml.IndexOf("<infMDFe") > -1) return reg("Id", isForm ? GetTagValue(xml, "nMDF") : TagAttribute(xml, "infMDFe", "Id"));
            if (xml.IndexOf("<consSitMDFe") > -1) return reg("Id", GetTagValue(xml, "chMDFe"));

            if (!document.TrimStart().StartsWith("<"))
                return reg("refNFe", GetKeysFromTxt(document, string.Empty).Select(DataServiceExtensions.RemoveDocumentKeyPrefix).FirstOrDefault() ?? string.Empty);

            string register = GetRegisterIdentify(xml);
            int number;
            return new Register
            {
                Attribute = GetTagValue(register, "attribute"),
                Value = int.TryParse(GetTagValue(register, "value"), out number) ? number.ToString() : "0",
                DataType = GetTagValue(register, "datatype"),
                Identify = true
            };
        }

        /// <summary>
        /// The register of an XmlData or form marked identify (empty when none).
        /// </summary>
        private static string GetRegisterIdentify(string xmlData)
        {
            try
            {
                XDocument doc = XDocument.Parse(xmlData);
                XElement register = doc.Descendants().Where(x => x.Name.LocalName == "register")
                    .FirstOrDefault(x => x.Elements().Any(c => c.Name.LocalName == "identify" && c.Value.Trim().ToLower() == "true"));
                return register == null ? string.Empty : uUtil.RemoveNamespaceFromXml(register.ToString(SaveOptions.DisableFormatting));
            }
            catch (System.Xml.XmlException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An attribute of the first start tag of that name, read from the text.
        /// </summary>
        private static string TagAttribute(string xml, string tag, string attribute)
        {
            int start = xml.IndexOf("<" + tag);
            if (start == -1) return string.Empty;
            string startTag = xml.Substring(start, xml.IndexOf(">", start) - start + 1);
            var match = System.Text.RegularExpressions.Regex.Match(startTag, @"\s" + attribute + @"\s*=\s*(""([^""]*)""|'([^']*)')");
            return !match.Success ? string.Empty : match.Groups[2].Success && match.Groups[2].Length > 0 ? match.Groups[2].Value : match.Groups[3].Value;
        }

        #endregion

        #region TXT layouts

        /// <summary>
        /// The access keys (44 characters; 39 for a nullification Id) of the lines of a TXT layout
        /// that start with the record code given (every line with an empty code).
        /// </summary>
        public static List<string> GetKeysFromTxt(string fileContent, string fileType)
        {
            var keys = new List<string>();
            foreach (string line in fileContent.Split(new[] { "\r", "\n" }, StringSplitOptions.None))
            {
                if (!line.StartsWith(fileType ?? string.Empty)) continue;
                string key = line.Split(AbstractTransformToXml.Separator)
                    .FirstOrDefault(x => DataServiceExtensions.RemoveDocumentKeyPrefix(x).Length == 44 || DataServiceExtensions.RemoveDocumentKeyPrefix(x).Length == 39);
                if (!string.IsNullOrEmpty(key)) keys.Add(key);
            }
            return keys;
        }

        #endregion

        #region Conversion errors to the ERP

        /// <summary>
        /// The conversion errors of a document for the ERP (DocumentErrors); the type comes from the
        /// file name: 2 cancellation, 3 nullification, 0 both, 1 a document.
        /// </summary>
        public static string GetConversionErrorIntegrationXml(string documentKey, string inputFileName, List<TransformError> conversionErrors)
        {
            var errors = new StringBuilder();
            foreach (TransformError error in conversionErrors ?? new List<TransformError>())
                errors.Append(ConversionError(error.NumberLine, error.IdGroup, error.GroupName, error.Tag, error.Description));
            return DocumentErrorsXml(documentKey, inputFileName, errors.ToString());
        }

        /// <summary>
        /// The same answer for a document the content check refused, with the message of the check.
        /// </summary>
        public static string GetConversionErrorIntegrationXml(string documentKey, string inputFileName, ProcessorEnum integrationProcessType)
        {
            Messages message;
            switch (integrationProcessType)
            {
                case ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred: message = Messages.CHECK_FILE_CONTENT_ERROR_MODAL_FORM_NOT_CADASTRED; break;
                case ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML: message = Messages.CHECK_FILE_CONTENT_ERROR_BAD_FORM_XML; break;
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey: message = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_NFEKEY; break;
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey: message = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_CTEKEY; break;
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey: message = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_MDFEKEY; break;
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi: message = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_PROCEMI; break;
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis: message = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_TPEMIS; break;
                default: message = Messages.CHECK_FILE_CONTENT_ERROR; break;
            }
            return DocumentErrorsXml(documentKey, inputFileName, ConversionError(0, string.Empty, null, null, uUtil.GetEnumDescription(message)));
        }

        private static string ConversionError(int line, string idGroup, string groupName, string tag, string description)
        {
            var error = new StringBuilder("<Error><LineNumber>" + line + "</LineNumber><GroupId>" + SecurityElement.Escape(idGroup ?? string.Empty) + "</GroupId>");
            if (groupName != null) error.Append("<GroupName>" + SecurityElement.Escape(groupName) + "</GroupName>");
            if (tag != null) error.Append("<TagName>" + SecurityElement.Escape(tag) + "</TagName>");
            if (description != null) error.Append("<ErrorDescription>" + SecurityElement.Escape(description) + "</ErrorDescription>");
            return error.Append("</Error>").ToString();
        }

        private static string DocumentErrorsXml(string documentKey, string inputFileName, string errors)
        {
            string file = (inputFileName ?? string.Empty).ToLower();
            int type = file.Contains("ped-can.") ? 2 : file.Contains("ped-inu.") ? 3 : file.Contains("ped-can-inu.") ? 0 : 1;
            string xml = "<?xml version=\"1.0\" encoding=\"utf-16\"?><DocumentErrors><DocumentKey>" + DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty)
                + "</DocumentKey><Type>" + type + "</Type><ValidationErrors>" + errors + "</ValidationErrors></DocumentErrors>";
            return xml.Replace("&lt;", "").Replace("&gt;", "");
        }

        #endregion
    }
}
