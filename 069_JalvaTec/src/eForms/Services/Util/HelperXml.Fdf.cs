/*
 * Re-escapes FDF field values and rebuilds SEFAZ cancellation answers. The FDF method first takes
 * off parenthesis escapes, shielding doubled backslashes, then re-escapes each "/V(" value up to
 * its ") >>". The CTe and NFe cancellation builders share RetCancPattern, which differ only in
 * root tag, key tag and namespace.
 */
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// FDF field values and cancellation answers in their SEFAZ layout.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Escapes the field values of an FDF again (parentheses and a trailing unpaired
        /// backslash) after its escapes were taken off, so the print form reads every value whole.
        /// </summary>
        public static string ReplaceFDFCSTAndTpDocValues(this string fdf, string xmlCTe)
        {
            // Doubled backslashes go to a placeholder so the two unescaping steps can't split
            // them; they come back right after.
            fdf = fdf.Replace(@"\\", "_Barras_");
            fdf = fdf.Replace(@"\(", "(");
            fdf = fdf.Replace(@"\)", ")");
            fdf = fdf.Replace("_Barras_", @"\\");
            // Each pass searches on from just past the last start, since the replace below can
            // change the text's length.
            for (int start = fdf.IndexOf("/V("); start > -1; start = fdf.IndexOf("/V(", start + 1))
            {
                int end = fdf.IndexOf(") >>", start);
                // With no closing ") >>" the rest of the FDF is left as it stands.
                if (end == -1) break;
                string value = fdf.Substring(start + 3, end - (start + 3));
                string escaped = value;

                // Parentheses are escaped only when the value holds no escaped one already.
                if (!value.Contains(@"\(") && !value.Contains(@"\)"))
                    escaped = escaped.Replace("(", @"\(").Replace(")", @"\)");
                if (escaped == @"\")
                    escaped += @"\";
                // A single trailing backslash is doubled, as "a\" to "a\\", so it can't escape the
                // closing parenthesis.
                if (escaped.Length > 1 && escaped.EndsWith(@"\") && escaped.Substring(escaped.Length - 2, 1) != @"\")
                    escaped += @"\";
                if (escaped.Length > 3 && escaped.EndsWith(@"\\\") && escaped.Substring(escaped.Length - 4, 1) != @"\")
                    escaped += @"\";

                // The replace changes every occurrence of this same value, not only the one at
                // start.
                fdf = fdf.Replace("/V(" + value + ") >>", "/V(" + escaped + ") >>");
            }
            return fdf;
        }

        /// <summary>
        /// Rebuilds the cancellation answer (retCancCTe) from the infCanc group of a cancellation or
        /// consult answer.
        /// </summary>
        public static string GetRetCancPatternCTe(string autXml, string cabVersionCanc)
        {
            return RetCancPattern(autXml, cabVersionCanc, "retCancCTe", "chCTe", "http://www.portalfiscal.inf.br/cte");
        }

        public static string GetRetCancPatternNFe(string autXml, string cabVersionCanc)
        {
            return RetCancPattern(autXml, cabVersionCanc, "retCancNFe", "chNFe", "http://www.portalfiscal.inf.br/nfe");
        }

        private static string RetCancPattern(string autXml, string version, string root, string keyTag, string ns)
        {
            autXml = uUtil.RemoveNamespaceFromXml(autXml);
            XDocument doc = XDocument.Parse(autXml);
            // Without an infCanc group, the fields are read from the root.
            XElement canc = doc.FindElement("infCanc") ?? doc.Root;

            var xml = new StringBuilder();
            xml.Append("<").Append(root).Append(" xmlns=\"").Append(ns).Append("\" versao=\"").Append(version).Append("\">");
            string id = canc.Attributes("Id").FirstOrDefault()?.Value;
            xml.Append(string.IsNullOrEmpty(id) ? "<infCanc>" : "<infCanc Id=\"" + id + "\">");
            // The tags are written in this fixed order, with keyTag giving the family's access
            // key.
            foreach (string tag in new[] { "tpAmb", "cUF", "verAplic", "cStat", "xMotivo", keyTag, "dhRecbto", "nProt" })
                xml.Append("<").Append(tag).Append(">").Append(canc.FindChild(tag).ValueOrDefault()).Append("</").Append(tag).Append(">");
            xml.Append("</infCanc></").Append(root).Append(">");
            return xml.ToString();
        }
    }
}
