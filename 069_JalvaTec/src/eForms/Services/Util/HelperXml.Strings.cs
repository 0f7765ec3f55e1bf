using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Util;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The string helpers the service layer calls as extensions (s.X()); each hands on to the
    /// part where it already stands (uUtil, Compression, DataServiceExtensions, DocKeyHelper).
    /// </summary>
    public static partial class HelperXml
    {
        public static string RemoveNamespaceFromXml(this string xml)
        {
            return DataServiceExtensions.RemoveNamespaceFromXml(xml);
        }

        public static string RemoveNamespaceRet(this string strRetorno)
        {
            return uUtil.RemoveNamespaceRet(strRetorno);
        }

        public static string DeCompress(this string stringToDecompress)
        {
            return Compression.DeCompress(stringToDecompress);
        }

        public static string Compress(this string stringToCompress)
        {
            return Compression.Compress(stringToCompress, Encoding.UTF8);
        }

        public static string Compress(this string stringToCompress, Encoding encoding)
        {
            return Compression.Compress(stringToCompress, encoding);
        }

        public static string GetRootCnpj(this string cnpj)
        {
            return uUtil.GetRootCnpj(cnpj);
        }

        public static byte[] ConvertStringByteArray(this string data)
        {
            return uUtil.ConvertStringByteArray(data);
        }

        public static byte[] ConvertStringByteArray(this string data, Encoding encoding)
        {
            return uUtil.ConvertStringByteArray(data, encoding);
        }

        public static string FormatCNPJ(this string cnpj)
        {
            return uUtil.FormatCNPJ(cnpj);
        }

        public static string FormatCPF(this string cpf)
        {
            return uUtil.FormatCPF(cpf);
        }

        public static string DecodeHTML(this string text)
        {
            return uUtil.DecodeHTML(text);
        }

        public static string GetDocumentNumberFromDocumentKey(this string documentKey)
        {
            return DocKeyHelper.GetDocumentNumberFromDocumentKey(documentKey);
        }

        public static string GetSerieFromDocumentKey(this string documentKey)
        {
            return DocKeyHelper.GetSerieFromDocumentKey(documentKey);
        }

        public static string GetStartDocNumberFromInutDocKey(this string documentKey)
        {
            return DocKeyHelper.GetStartDocNumberFromInutDocKey(documentKey);
        }

        public static string GetSerieFromInutDocKey(this string documentKey)
        {
            return DocKeyHelper.GetSerieFromInutDocKey(documentKey);
        }

        /// <summary>
        /// Drops the correction-letter formularies (event 110110) from an XmlData: the
        /// counterpart of GetCCeFormularyFromXmlData.
        /// </summary>
        public static string RemoveCCeFormularyFromXmlData(this string xmlData)
        {
            return FilterFormularies(xmlData, x => x.Contains("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPEVENTO</attribute><value>110110</value>"));
        }
        /// <summary>
        /// An object's XML without the xsi/xsd namespace declarations (053's CoreUtil).
        /// </summary>
        public static string SerializeWithoutNamespace(this object objToSerial)
        {
            return JalvaTec.eForms.VO.Util.CoreUtil.SerializeWithoutNamespace(objToSerial);
        }

        /// <summary>
        /// Writes a prefixed XML (ns2:NFe, with xmlns:ns2 declarations) without element prefixes:
        /// each element keeps its namespace, now declared as the default one where it changes; only
        /// the prefix declarations still used by attributes (xsi:...) stay.
        /// </summary>
        public static string RemovePrefixesAndFixNamespaces(this string xml)
        {
            if (string.IsNullOrEmpty(xml) || xml.IndexOf(':') == -1) return xml;
            XDocument doc = XDocument.Parse(xml);
            var elements = doc.Descendants().ToList();
            var attributeNamespaces = new HashSet<string>(elements.SelectMany(e => e.Attributes())
                .Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != XNamespace.None)
                .Select(a => a.Name.NamespaceName));
            foreach (var declaration in elements.SelectMany(e => e.Attributes()).ToList())
            {
                if (declaration.IsNamespaceDeclaration && declaration.Name.Namespace == XNamespace.Xmlns && !attributeNamespaces.Contains(declaration.Value))
                    declaration.Remove();
            }
            string result = doc.ToString(SaveOptions.DisableFormatting);
            return doc.Declaration != null ? doc.Declaration + result : result;
        }
    }
}
