using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    public static partial class HelperXml
    {
        /// <summary>
        /// The proc document (nfeProc, cteProc or mdfeProc, by the job's kind) of the document with that
        /// key and its protocol answer, as the CTe helper's CreateProcCTe builds it: the version comes
        /// from the document's inf group and is used for the protocol group too; an answer that is
        /// already the protocol group goes in as it is.
        /// </summary>
        public static string CreateProc(string docXml, string retXml, string documentKey, TorrelioJobVO job)
        {
            string family = job.kind == (int)TorrelioJobType.CTe ? "CTe" : job.kind == (int)TorrelioJobType.MDFe ? "MDFe" : "NFe";
            string infTag = family == "CTe" ? "infCte" : "inf" + family;
            string ns = "http://www.portalfiscal.inf.br/" + family.ToLowerInvariant();
            string procTag = family.ToLowerInvariant() + "Proc";
            string protTag = "prot" + family;

            XDocument doc = XDocument.Parse(docXml);
            string key = documentKey.RemoveDocumentKeyPrefix();
            XElement inf = doc.Descendants().Where(x => x.Name.LocalName == infTag)
                .FirstOrDefault(x => ((string)x.Attribute("Id") ?? string.Empty).EndsWith(key))
                ?? doc.Descendants().First(x => x.Name.LocalName == infTag);
            string version = (string)inf.Attribute("versao");
            string document = inf.Parent.ToString(SaveOptions.DisableFormatting);

            retXml = RemoveXmlDefinition(retXml).Trim();
            string protocol = retXml.StartsWith("<" + protTag)
                ? retXml
                : "<" + protTag + " versao=\"" + version + "\">" + retXml + "</" + protTag + ">";

            return "<" + procTag + " versao=\"" + version + "\" xmlns=\"" + ns + "\">" + document + protocol + "</" + procTag + ">";
        }
    }
}
