using System.Text;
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
    }
}
