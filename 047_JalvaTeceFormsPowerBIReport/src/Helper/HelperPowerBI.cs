/*
 * Builds the processed XML wrappers for NF-e and CT-e documents, events and inutNFe documents by
 * splicing a document string and its return XML into a wrapper element; the wrapper's versao is
 * read by parsing the document. Other methods list the distinct CNPJ/CPF identifiers of the
 * parties in a processed document, gzip-compress strings to Base64 and back, and build an infProt
 * return block from a stored document, a status code and a date. UtilPowerBI supplies the
 * namespace stripping that runs before that block is built. Every method is static and keeps no
 * state.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;

namespace JalvaTec.eForms.PowerBIReport.Helper
{
    public static class HelperPowerBI
    {
        #region Métodos de Montagem de XML

        /// <summary>
        /// Gera XML da NFe PROC
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="retxml"></param>
        /// <returns></returns>
        public static string MontarProcNFe(string doc, string retxml)
        {
            // The document is parsed only to read its version. The string embedded below is the
            // caller's original text, not a re-serialization, so its formatting stays untouched.
            // Malformed input makes Parse throw an XmlException.
            XDocument xDoc = XDocument.Parse(doc);

            // FindElement looks for infNFe in the root element's namespace. If the element or its
            // versao attribute is missing, the chain yields null, and interpolating null writes
            // versao="" into the wrapper.
            var versao = xDoc.FindElement("infNFe")?.FindAttribute("versao")?.ValueOrDefault();

            StringBuilder nfeProc = new StringBuilder();

            // AppendLine ends each piece with a newline, so the output is the nfeProc tag, the
            // document, protNFe wrapping retxml, then the closing tags, one per line.
            nfeProc.AppendLine($"<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"{versao}\">");
            nfeProc.AppendLine($"{doc}");
            nfeProc.AppendLine($"<protNFe versao=\"{versao}\">");
            // retxml is inserted as raw text with no parsing or escaping, so the whole output
            // parses only if retxml is already a well-formed fragment.
            nfeProc.AppendLine($"{retxml}");
            nfeProc.AppendLine("</protNFe>");
            nfeProc.AppendLine("</nfeProc>");

            return nfeProc.ToString();
        }

        /// <summary>
        /// Gera XML da CTe PROC
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="retxml"></param>
        /// <returns></returns>
        public static string MontarProcCTe(string doc, string retxml)
        {
            // Follows the same pattern as MontarProcNFe: it parses the document to read infCte's
            // versao and tpCTe, then embeds the original string unchanged.
            XDocument xDoc = XDocument.Parse(doc);

            var versao = xDoc.FindElement("infCte")?.FindAttribute("versao")?.ValueOrDefault();

            // A missing tpCTe element is treated as "0", which selects the regular cteProc
            // wrapper.
            var tpCTe = xDoc.FindElement("tpCTe")?.Value ?? "0";

            // The comparison is an exact string match. For example, tpCTe "5" or "6" gives
            // cteSimpProc, while "0", "1" or a missing element give cteProc.
            var cteProcName = tpCTe == "5" || tpCTe == "6" ? "cteSimpProc" : "cteProc";

            StringBuilder cteProc = new StringBuilder();

            cteProc.AppendLine($"<{cteProcName} xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"{versao}\">");
            cteProc.AppendLine($"{doc}");
            cteProc.AppendLine($"<protCTe versao=\"{versao}\">");
            cteProc.AppendLine($"{retxml}");
            cteProc.AppendLine("</protCTe>");
            // The closing tag reuses cteProcName, so it always matches the opening tag.
            cteProc.AppendLine($"</{cteProcName}>");

            return cteProc.ToString();
        }

        /// <summary>
        /// Gera XML da NFe PROCEVENTO
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="retxml"></param>
        /// <returns></returns>
        public static string MontarProcEventoNFe(string doc, string retxml)
        {
            XDocument xDoc = XDocument.Parse(doc);

            // The version comes from the evento element. If the element or attribute is absent,
            // both procEventoNFe and retEvento get versao="".
            var versao = xDoc.FindElement("evento")?.FindAttribute("versao")?.ValueOrDefault();

            StringBuilder procEventoNFe = new StringBuilder();

            procEventoNFe.AppendLine($"<procEventoNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"{versao}\">");
            procEventoNFe.AppendLine($"{doc}");
            procEventoNFe.AppendLine($"<retEvento versao=\"{versao}\">");
            procEventoNFe.AppendLine($"{retxml}");
            procEventoNFe.AppendLine("</retEvento>");
            procEventoNFe.AppendLine("</procEventoNFe>");

            return procEventoNFe.ToString();
        }

        /// <summary>
        /// Gera XML da CTe PROCEVENTO
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="retxml"></param>
        /// <returns></returns>
        public static string MontarProcEventoCTe(string doc, string retxml)
        {
            XDocument xDoc = XDocument.Parse(doc);

            // The version is read from eventoCTe with the same null-tolerant chain that the other
            // builders use.
            var versao = xDoc.FindElement("eventoCTe")?.FindAttribute("versao")?.ValueOrDefault();

            // Unlike the other builders, this one embeds only the eventoCTe element, re-serialized
            // on one line without indentation, so anything around it in doc is dropped.
            var xEvento = xDoc.FindElement("eventoCTe").ToString(SaveOptions.DisableFormatting);

            StringBuilder procEventoCTe = new StringBuilder();

            procEventoCTe.AppendLine($"<procEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"{versao}\">");
            procEventoCTe.AppendLine($"{xEvento}");
            procEventoCTe.AppendLine($"<retEventoCTe versao=\"{versao}\">");
            procEventoCTe.AppendLine($"{retxml}");
            procEventoCTe.AppendLine("</retEventoCTe>");
            procEventoCTe.AppendLine("</procEventoCTe>");

            return procEventoCTe.ToString();
        }

        /// <summary>
        /// Gera XML da NFe PROCINUT
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="retxml"></param>
        /// <returns></returns>
        public static string MontarProcInutNFe(string doc, string retxml)
        {
            XDocument xDoc = XDocument.Parse(doc);

            // The version comes from inutNFe. The layout mirrors MontarProcNFe, with retInutNFe
            // wrapping retxml.
            var versao = xDoc.FindElement("inutNFe")?.FindAttribute("versao")?.ValueOrDefault();

            StringBuilder procInutNFe = new StringBuilder();

            procInutNFe.AppendLine($"<procInutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"{versao}\">");
            procInutNFe.AppendLine($"{doc}");
            procInutNFe.AppendLine($"<retInutNFe versao=\"{versao}\">");
            procInutNFe.AppendLine($"{retxml}");
            procInutNFe.AppendLine("</retInutNFe>");
            procInutNFe.AppendLine("</procInutNFe>");

            return procInutNFe.ToString();
        }
        #endregion

        #region Métodos para Extrair Atores de DocumentXml Consolidado
        /// <summary>
        /// Collects the distinct CNPJ or CPF values of the dest party, the transp/transporta party
        /// and each autXML entry of a processed NF-e, in order of first appearance.
        /// </summary>
        public static List<string> ExtrairAtoresNFe(string procNFe)
        {
            List<string> atores = new List<string>();
            // Parse throws on malformed XML, and nothing in this method catches it.
            XDocument xDoc = XDocument.Parse(procNFe);

            // Both CNPJ and CPF are tried for each party; whichever is present is added, and
            // ExtrairAtor skips empty or repeated values.
            ExtrairAtor(xDoc, "dest", "CNPJ", atores);
            ExtrairAtor(xDoc, "dest", "CPF", atores);
            // The three-level overload walks transp, then transporta inside it, then the
            // identifier.
            ExtrairAtor(xDoc, "transp", "transporta", "CNPJ", atores);
            ExtrairAtor(xDoc, "transp", "transporta", "CPF", atores);

            // FindElementsByName matches on local name at any depth, so every autXML element is
            // visited whatever its namespace.
            foreach (var element in xDoc.FindElementsByName("autXML"))
            {
                // CNPJ takes precedence: an autXML element holding both CNPJ and CPF contributes
                // only its CNPJ.
                if (element.ElementoExiste("CNPJ"))
                {
                    string cnpj = element.FindElementByName("CNPJ").Value;

                    // List.Contains keeps the result free of duplicates. For example, a dest CNPJ
                    // "111" and an autXML CNPJ "111" yield a single entry.
                    if (!atores.Contains(cnpj))
                        atores.Add(cnpj);
                }
                else if (element.ElementoExiste("CPF"))
                {
                    string cpf = element.FindElementByName("CPF").Value;

                    if (!atores.Contains(cpf))
                        atores.Add(cpf);
                }
            }

            // The list is empty when no party carries an identifier.
            return atores;
        }
        /// <summary>
        /// Extrai atores no Documento XML da CTe
        /// </summary>
        /// <param name="procCTe">Documento XML da CTe</param>
        /// <returns>Lista de atores extraídos na forma de string</returns>
        public static List<string> ExtrairAtoresCTe(string procCTe)
        {
            // Applies the same approach as ExtrairAtoresNFe to the CT-e parties dest, receb,
            // exped, rem, toma and toma4.
            List<string> atores = new List<string>();
            XDocument xDoc = XDocument.Parse(procCTe);

            // The order of these calls fixes the order of the result. Each lookup takes only the
            // first matching element at any depth, so only the first dest, receb and so on is
            // read.
            ExtrairAtor(xDoc, "dest", "CNPJ", atores);
            ExtrairAtor(xDoc, "dest", "CPF", atores);
            ExtrairAtor(xDoc, "receb", "CNPJ", atores);
            ExtrairAtor(xDoc, "receb", "CPF", atores);
            ExtrairAtor(xDoc, "exped", "CNPJ", atores);
            ExtrairAtor(xDoc, "exped", "CPF", atores);
            ExtrairAtor(xDoc, "rem", "CNPJ", atores);
            ExtrairAtor(xDoc, "rem", "CPF", atores);
            ExtrairAtor(xDoc, "toma", "CNPJ", atores);
            ExtrairAtor(xDoc, "toma", "CPF", atores);
            // Both toma and toma4 are tried, so a document carrying either one contributes that
            // party's identifier.
            ExtrairAtor(xDoc, "toma4", "CNPJ", atores);
            ExtrairAtor(xDoc, "toma4", "CPF", atores);

            // This autXML loop repeats the NF-e logic, with CNPJ preferred over CPF.
            foreach (var element in xDoc.FindElementsByName("autXML"))
            {
                if (element.ElementoExiste("CNPJ"))
                {
                    string cnpj = element.FindElementByName("CNPJ").Value;

                    if (!atores.Contains(cnpj))
                        atores.Add(cnpj);
                }
                else if (element.ElementoExiste("CPF"))
                {
                    string cpf = element.FindElementByName("CPF").Value;

                    if (!atores.Contains(cpf))
                        atores.Add(cpf);
                }
            }

            return atores;
        }

        /// <summary>
        /// Adds the identifier found under the first parentElement to actors, unless the identifier
        /// is missing, empty or already present.
        /// </summary>
        private static void ExtrairAtor(XDocument xDoc, string parentElement, string childElement, List<string> actors)
        {
            // Lookups go by local name over all descendants, so namespaces are ignored and the
            // child may sit at any depth under the parent. For example,
            // <dest><CNPJ>111</CNPJ></dest> adds "111".
            string tagValue = xDoc.FindElementByName(parentElement)?.FindElementByName(childElement)?.Value;

            if (!string.IsNullOrEmpty(tagValue) && !actors.Contains(tagValue))
                actors.Add(tagValue);
        }

        /// <summary>
        /// Works like the two-level overload with one more nesting step; it is used for
        /// transp/transporta.
        /// </summary>
        private static void ExtrairAtor(XDocument xDoc, string parentElement, string childElement, string specificChildElement, List<string> actors)
        {
            string tagValue = xDoc.FindElementByName(parentElement)?.FindElementByName(childElement)?.FindElementByName(specificChildElement)?.Value;

            if (!string.IsNullOrEmpty(tagValue) && !actors.Contains(tagValue))
                actors.Add(tagValue);
        }
        #endregion

        #region Gzip Compression and Decompression
        /// <summary>
        /// Compacta uma string passada por parâmetro retornando a mesma string porém compactada
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string CompactarParaBase64String(this string data)
            => !string.IsNullOrWhiteSpace(data) ? System.Convert.ToBase64String(data.Compactar()) : null;

        /// <summary>
        /// Compacta uma string passada por parâmetro retornando o mesmo conteudo mais compactado em array de bytes
        /// </summary>
        /// <param name="data">Conteudo a ser compactado</param>
        /// <returns>Array de byte com o conteudo compactado</returns>
        public static byte[] Compactar(this string data)
        {
            // Null input returns null instead of being compressed, while an empty string still
            // produces a valid gzip stream.
            if (data == null)
                return null;

            // Encoding as UTF-8 here matches the UTF-8 decoding in Descompactar, so a round trip
            // restores the original text.
            byte[] arrayData = System.Text.Encoding.UTF8.GetBytes(data);

            return arrayData.Compactar();
        }

        /// <summary>
        /// Compacta um array de bytes
        /// </summary>
        /// <param name="arrayData">Array de bytes que quer ser compactado</param>
        /// <returns>Conteudo pasado por parametro compactado em Gz e convertido para array de bytes</returns>
        public static byte[] Compactar(this byte[] arrayData)
        {
            using (var outputStream = new MemoryStream())
            {
                // The gzip stream must be disposed before outputStream is read, because disposal
                // writes the final block and trailer; reading earlier would give truncated data.
                using (var zipStream = new GZipStream(outputStream, CompressionMode.Compress))
                {
                    zipStream.Write(arrayData, 0, arrayData.Length);
                }

                arrayData = null;

                // Disposing the GZipStream also closes outputStream, but MemoryStream.ToArray
                // still works on a closed stream.
                var result = outputStream.ToArray();

                return result;
            }
        }

        /// <summary>
        /// Descompacta uma string encodada em base 64 nas extensões do Gz e Gzip
        /// </summary>
        /// <param name="data">String que quer ser descompactada</param>
        /// <returns>Conteudo que veio no parametro descompactado</returns>
        public static string DescompactarDeBase64String(this string data)
        {
            try
            {
                // Null or whitespace input returns null, mirroring CompactarParaBase64String. As a
                // round trip, "abc" passed through CompactarParaBase64String and then this method
                // comes back as "abc".
                return !string.IsNullOrWhiteSpace(data) ? System.Convert.FromBase64String(data).Descompactar() : null;
            }
            catch (System.FormatException)
            {
                // Input that is not valid Base64 is returned as-is, so plain text passes through
                // unchanged. Only FormatException is caught, so valid Base64 that is not gzip data
                // still throws from the decompression.
                return data;
            }
        }

        /// <summary>
        /// Descompacta um array de bytes nas extensões do Gz e Gzip
        /// </summary>
        /// <param name="data">Array de bytes que quer ser descompactado</param>
        /// <returns>Conteudo que veio no parametro descompactado</returns>
        public static string Descompactar(this byte[] data)
        {
            // Null bytes give a null string.
            if (data == null)
                return null;

            using (var outputStream = new MemoryStream())
            {
                using (var compressedStream = new MemoryStream(data))
                {
                    using (var zipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                    {
                        // CopyTo reads the whole decompressed stream into outputStream before the
                        // wrapping streams are disposed.
                        zipStream.CopyTo(outputStream);
                    }

                    compressedStream.Flush();
                }

                // The decompressed bytes are decoded as UTF-8, the encoding that Compactar uses.
                var result = outputStream.ToArray();

                return System.Text.Encoding.UTF8.GetString(result);
            }
        }
        #endregion

        #region Métodos de Montagem de retorno para Solr
        /// <summary>
        /// Monta o retorno presente no XML procNFe original para guardar na coluna ret_xml da image
        /// </summary>
        /// <param name="documentlegacy">Documento XML de uma NFe</param>
        /// <param name="cstat">Status da NFe</param>
        /// <param name="datestatus">Data de processamento do status da NFe</param>
        /// <returns>Retorno montado</returns>
        public static string MontarRetornoNFe(string documentlegacy, int cstat, System.DateTime datestatus)
        {
            // Builds an infProt fragment from the stored NF-e, the status code and the status
            // date; NFeSendFactory supplies the reason text for cstat.
            var nfefacns = new NFeSendFactory();
            var protmp = new StringBuilder();
            // RemoveNamespaceFromXml strips xmlns/xsi attributes and ds:/ns2: prefixes before
            // parsing, so the lookups below run against unqualified names.
            var doc = XDocument.Parse(UtilPowerBI.RemoveNamespaceFromXml(documentlegacy));
            // The date is written as yyyy-MM-ddTHH:mm:ss followed by a fixed -03:00 offset,
            // whatever the DateTime's Kind.
            string dthexa = string.Format("{0:yyyy-MM-ddTHH:mm:ss}-03:00", datestatus);
            // A missing tpAmb gives null, which is appended as an empty tpAmb element.
            string tpamb = doc.FindElement("tpAmb")?.ValueOrDefault();
            // The key is the infNFe Id attribute with its leading prefix removed; for example,
            // "NFe123" becomes "123".
            string chnfe = doc.FindElement("infNFe")?.FindAttribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix();
            string motivo = nfefacns.GetMessage(cstat);

            // The elements are appended as raw text in a fixed order: tpAmb, verAplic, chNFe,
            // dhRecbto, cStat and xMotivo.
            protmp.Append(@"<infProt xmlns=""http://www.portalfiscal.inf.br/nfe"">");
            protmp.Append(@"<tpAmb>" + tpamb + "</tpAmb>");
            protmp.Append(@"<verAplic>JalvaTec</verAplic>");
            protmp.Append(@"<chNFe>" + chnfe + "</chNFe>");
            protmp.Append(@"<dhRecbto>" + dthexa + "</dhRecbto>");
            protmp.Append($"<cStat>{cstat}</cStat>");
            protmp.Append(@"<xMotivo>" + motivo + "</xMotivo>");
            protmp.Append(@"</infProt>");

            return protmp.ToString();
        }

        /// <summary>
        /// Monta o retorno presente no XML procCTe original para guardar na coluna ret_xml da image
        /// </summary>
        /// <param name="documentlegacy">Documento XML de uma CTe</param>
        /// <param name="cstat">Status da CTe</param>
        /// <param name="datestatus">Data de processamento do status da CTe</param>
        /// <returns>Retorno montado</returns>
        public static string MontarRetornoCTe(string documentlegacy, int cstat, System.DateTime datestatus)
        {
            // Mirrors MontarRetornoNFe for CT-e, taking the reason text from CTeSendFactory and
            // the key from infCte's Id.
            var ctefacns = new CTeSendFactory();
            var protmp = new StringBuilder();
            var doc = XDocument.Parse(UtilPowerBI.RemoveNamespaceFromXml(documentlegacy));
            string dthexa = string.Format("{0:yyyy-MM-ddTHH:mm:ss}-03:00", datestatus);
            string tpamb = doc.FindElement("tpAmb")?.ValueOrDefault();
            // RemoveDocumentKeyPrefix tries its prefixes case-insensitively, with ID checked
            // before CTe, and strips only the first match; for example, "CTe456" becomes "456".
            string chcte = doc.FindElement("infCte")?.FindAttribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix();
            string motivo = ctefacns.GetMessage(cstat);

            protmp.Append(@"<infProt xmlns=""http://www.portalfiscal.inf.br/cte"">");
            protmp.Append(@"<tpAmb>" + tpamb + "</tpAmb>");
            protmp.Append(@"<verAplic>JalvaTec</verAplic>");
            protmp.Append(@"<chCTe>" + chcte + "</chCTe>");
            protmp.Append(@"<dhRecbto>" + dthexa + "</dhRecbto>");
            protmp.Append(@"<cStat>" + cstat + "</cStat>");
            protmp.Append(@"<xMotivo>" + motivo + "</xMotivo>");
            protmp.Append(@"</infProt>");


            return protmp.ToString();
        }

        #endregion

    }

    /// <summary>
    /// Holds the regex-based namespace stripping used by MontarRetornoNFe and MontarRetornoCTe.
    /// </summary>
    public static class UtilPowerBI
    {
        public static string RemoveNamespaceFromXml(string xml)
        {
            // The first alternative removes a whitespace-led xmlns or xsi: attribute through its
            // closing double or single quote; for example, <NFe xmlns="a"> becomes <NFe>. The
            // other alternatives delete every ds:, ns2:, :ns2 and :Signature substring wherever it
            // occurs, text content included.
            string pattern = @"(\s(xmlns|xsi:)(([^\""]+\""[^\""]+\"")|([^']+'[^']+')))|(ds:)|(ns2:|:ns2|:Signature)";
            // Replace is purely textual and applies every alternative across the whole string in
            // one pass, so it works even on input that is not well-formed XML.
            return System.Text.RegularExpressions.Regex.Replace(xml, pattern, string.Empty);
        }
    }
}
