/*
 * Reads contingency entries from an extra-document XML and edits the infRespTec group of a
 * document XML, each call parsing its own string input with no state shared between calls.
 * GetLastContingency filters Contingencia entries by tpEmis and then by IsValidAccessKey, and
 * returns the last survivor. UpdateHashRespTec overwrites the hashCSRT inside infRespTec, and
 * RemoveInfRespTec deletes infRespTec entirely. No public method lets an exception escape: the
 * lookup returns null and the two editors return their input unchanged.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using log4net;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Automate
{
    public class ContingencyInfo
    {
        /// <summary>
        /// Only keys that pass IsValidAccessKey ever reach a ContingencyInfo returned by
        /// GetLastContingency.
        /// </summary>
        public string Chave { get; set; }
        public string HashCSRT { get; set; }

        public static class XmlProcessingTechnicalService
        {
            /// <summary>
            /// Captura o último elemento de contingência com base no valor de tpEmis.
            /// </summary>
            public static ContingencyInfo GetLastContingency(string extraDocContent, string tpEmis)
            {
                try
                {
                    XDocument doc = XDocument.Parse(extraDocContent);
                    // These names are matched with no namespace, unlike the LocalName matching
                    // used by the editors below. When no dadosAdic exists, RespTecContingencias is
                    // looked for directly under the root.
                    XElement dadosAdic = doc.Descendants("dadosAdic").FirstOrDefault() ?? doc.Root;
                    if (dadosAdic == null)
                        return null;

                    XElement respTecContingencias = dadosAdic.Element("RespTecContingencias");
                    // LastOrDefault runs after the key filter, so with entry A (valid key)
                    // followed by entry B (bad key) for the same tpEmis, A is returned. A null
                    // tpEmis throws inside the filter once any entry exists and ends as null
                    // through the catch.
                    return respTecContingencias?.Elements("Contingencia")
                        .Where(c => ((string)c.Element("tpEmis"))?.Trim() == tpEmis.ToString())
                        .Select(c => new ContingencyInfo
                        {
                            Chave = (string)c.Element("chave"),
                            HashCSRT = (string)c.Element("hashCSRT")
                        })
                        .Where(info => IsValidAccessKey(info.Chave, tpEmis))
                        .LastOrDefault();
                }
                catch
                {
                    // Malformed XML, a null or empty string and any other exception all come back
                    // as null, which looks the same as "no match".
                    return null;
                }
            }

            /// <summary>
            /// Atualiza o hashCSRT dentro do elemento 'infRespTec' no XML.
            /// </summary>
            public static string UpdateHashRespTec(string xmlContent, string novoHashCSRT)
            {
                ILog _log = LogFactory.Instance.GetLogger(LogFactory.GenerateNewDocumens);

                try
                {
                    XDocument doc = XDocument.Parse(xmlContent);

                    // Only the first infRespTec in document order is touched, and only a direct
                    // child hashCSRT of it. Matching by local name accepts any namespace.
                    XElement infRespTec = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == "infRespTec");
                    if (infRespTec == null)
                    {
                        _log.Debug("Elemento 'infRespTec' não encontrado no XML.");
                        return xmlContent;
                    }

                    XElement hashCSRTElement = infRespTec.Elements().FirstOrDefault(x => x.Name.LocalName == "hashCSRT");
                    if (hashCSRTElement == null)
                    {
                        _log.Debug("Elemento 'hashCSRT' não encontrado dentro de 'infRespTec'.");
                        return xmlContent;
                    }

                    // A null novoHashCSRT makes this setter throw, which lands in the catch and
                    // returns the input unchanged.
                    hashCSRTElement.Value = novoHashCSRT;
                    _log.Debug("Elemento 'hashCSRT' dentro de 'infRespTec' atualizado com sucesso.");
                    // The document was parsed without preserving whitespace, so the output is
                    // re-indented and carries no XML declaration.
                    return doc.ToString();
                }
                catch (Exception ex)
                {
                    _log.Error("Erro ao atualizar o hashCSRT no XML.", ex);
                    return xmlContent;
                }
            }

            public static string RemoveInfRespTec(string xmlContent)
            {
                ILog _log = LogFactory.Instance.GetLogger(LogFactory.GenerateNewDocumens);
                try
                {
                    // Preserving whitespace on parse and disabling formatting on output keep the
                    // rest of the layout as parsed. The whitespace that surrounded the removed
                    // element stays in place.
                    XDocument doc = XDocument.Parse(xmlContent, LoadOptions.PreserveWhitespace);

                    XElement infRespTec = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == "infRespTec");
                    if (infRespTec != null)
                    {
                        infRespTec.Remove();
                        _log.Debug("Tag 'infRespTec' removida do documento (contingência não informada no grupo RespTecContingencias).");
                        return doc.ToString(SaveOptions.DisableFormatting);
                    }

                    return xmlContent;
                }
                catch (Exception ex)
                {
                    _log.Error("Erro ao remover a tag 'infRespTec' do XML.", ex);
                    return xmlContent;
                }
            }

            /// <summary>
            /// Verifica se a chave é válida com base no valor de tpEmis.
            /// </summary>
            private static bool IsValidAccessKey(string accessKey, string tpEmis)
            {
                // The key must be exactly 44 characters, and its character at index 34 (the 35th)
                // must equal the whole tpEmis string. A tpEmis of "1" passes for a key with '1'
                // there, while a tpEmis of two or more characters never passes.
                return !string.IsNullOrEmpty(accessKey) &&
                       accessKey.Length == 44 &&
                       accessKey[34].ToString() == tpEmis;
            }
        }
    }
}
