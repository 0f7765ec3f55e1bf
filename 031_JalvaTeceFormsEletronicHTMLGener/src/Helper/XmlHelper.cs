/*
 * Strips xmlns namespace declarations, xsi schema attributes and each ":Signature" occurrence from
 * raw XML text in one regex pass, leaving everything else unchanged.
 */
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Helper
{
    public class XmlHelper
    {
        public static string RemoveNamespaceFromXml(string xml)
        {
            string pattern = @"(\sxsi:?[^=]*:[""][^""]*[""])|(\sxmlns:?[^=]*:[""][^""]*[""])|(\sxmlns:?[^=]*=[""][^""]*[""])|(\sxmlns:?[^=]*=['][^""]*['])|(\sxsi:schemaLocation:?[^=]*=[""][^""]*[""])|(:Signature)";

            string resp = Regex.Replace(xml, pattern, string.Empty);

            return resp;
 
        }
    }
}
