/*
 * Turns an Auditor NF-e result document into an integration file and hands it to the shared
 * DefaultIntegrationImpl for storage. The file is either the XML as received or a
 * semicolon-separated text layout. Execute reads the key, cuts folder and name parts out of it at
 * fixed offsets, builds the file name from the configured pattern, then records the file and
 * copies it to the additional repositories. GetIntegrationData builds the same content and a file
 * name in memory and returns them without writing anything. Both paths use GetText, which parses
 * the XML and emits numbered records from 0000 to 5000.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    /// <summary>
    /// Keeps no per-document state; each call works on the DocAndEntryJobVO it is given and
    /// delegates key extraction, folder lookup and writing to objDefault.
    /// </summary>
    public class ExecuteEntryDocumentAuditorNFe
    {
        private DefaultIntegrationImpl objDefault;
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

        public ExecuteEntryDocumentAuditorNFe(DefaultIntegrationImpl objDefault)
        {
            this.objDefault = objDefault;
        }

        /// <summary>
        /// value must be a DocAndEntryJobVO. Any other type throws InvalidCastException inside the
        /// outer try, so it is logged like every other failure and never reaches the caller.
        /// </summary>
        public void Execute(object value)
        {

            try
            {
                DocAndEntryJobVO docAndID = (DocAndEntryJobVO)value;

                string key = objDefault.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();

                string cnpjSerieNota = string.Empty, dia = string.Empty, serie = string.Empty;
                // Each Substring throws when the key is too short, and the empty catch keeps
                // whatever was assigned before the throw. For example, a 30-character key fills
                // cnpjSerieNota (chars 6–19) and dia (chars 22–24), but leaves serie empty because
                // chars 25–33 do not exist.
                try
                {
                    cnpjSerieNota = key.Substring(6, 14);
                    dia = key.Substring(22, 3);
                    serie = key.Substring(25, 9);
                }
                catch (Exception) { }

                _log.DebugFormat("Iniciando integração do Auditor NF-e do documento {0}", key);

                string fileType;

                StringBuilder content = new StringBuilder();

                // A null FileType throws NullReferenceException here, which the outer catch logs.
                // Any value other than "txt", in any letter case, writes the XML unchanged.
                if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Semicolons in values are turned into commas after parsing so they cannot
                    // break the record fields.
                    docAndID.Doc = GetText(docAndID.Doc);
                    fileType = "txt";
                }
                else
                {
                    fileType = "xml";
                }

                // In the text case Doc has already been overwritten with GetText's output, so the
                // caller's object holds text rather than XML from this point on.
                content.Append(docAndID.Doc);

                IntegrationFileNameGenerator nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = docAndID.ConfigVO.PatternFileNameAuditorNFe;
                nameGenerator.Key = key;
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                // The name generator's Serie receives the three characters at offset 22 (dia), and
                // Nota receives the nine at offset 25 (serie).
                nameGenerator.Serie = dia;
                nameGenerator.Nota = serie;

                string fileName = nameGenerator.Format();

                string folder = objDefault.GetFolder(cnpjSerieNota, dia, docAndID.ConfigVO);

                // The local file is written first. If RecordFile throws, the additional
                // repositories are never written and the error goes to the catch below.
                objDefault.RecordFile(folder, fileName, content, docAndID.ConfigVO, fileType);
                objDefault.SaveIntegrationToAdditionalRepositories(fileName, content, docAndID.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                // Every failure ends here: it is logged and swallowed, so Execute never reports an
                // error to its caller.
                _log.ErrorFormat("Erro ao executar integração do Auditor NF-e. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Unlike Execute, this method lets exceptions propagate, and it passes the key to the name
        /// generator as GetKey returns it, without RemoveDocumentKeyPrefix. Serie and Nota are not
        /// set here. Doc is overwritten in the text case just as in Execute.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobVO docAndID, out string fileName)
        {
            string key = objDefault.GetKey(docAndID.Doc);
            string fileType;
            StringBuilder content = new StringBuilder();

            if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
            {
                docAndID.Doc = GetText(docAndID.Doc);
                fileType = "txt";
            }
            else
            {
                fileType = "xml";
            }

            content.Append(docAndID.Doc);

            IntegrationFileNameGenerator nameGenerator = new IntegrationFileNameGenerator();
            nameGenerator.Pattern = docAndID.ConfigVO.PatternFileNameEnv;
            nameGenerator.Key = key;
            nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
            nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
            nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
            fileName = nameGenerator.Format();

            // The extension is added only when missing, compared case-insensitively. For example,
            // "abc" becomes "abc.txt", while "abc.TXT" is left as it is.
            if (!fileName.EndsWith("." + fileType, StringComparison.InvariantCultureIgnoreCase))
                fileName += "." + fileType;

            return content.ToString();
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder txt = new StringBuilder();


            // Namespaces are removed before parsing, so the plain element names used by
            // FindElement below match.
            XDocument outPutDocument = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml.ToString()));
            foreach (XText t in outPutDocument.DescendantNodes().OfType<XText>().ToList())
                t.Value = t.Value.Replace(";", ",");
            foreach (XAttribute a in outPutDocument.Descendants().Attributes().ToList())
                a.Value = a.Value.Replace(";", ",");


            // The header record is always written first, carrying the status element value, as in
            // "0000;AUDITORNFE;<status>".
            string valStatus = outPutDocument.FindElement("status").ValueOrDefault();

            txt.AppendLine(string.Format("0000;AUDITORNFE;{0}", valStatus));

            // The branch tests the original string, not the parsed document, for "<validNFe" in
            // any letter case. A document without that element gets only the 1000 and 2000
            // records.
            if (xml.ToString().IndexOf("<validNFe", StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                string chNFe = outPutDocument.FindElement("retorno").FindAttribute("chNFe").ValueOrDefault();
                // int.Parse turns the nine characters at offset 25 of the prefix-stripped key into
                // a number and drops leading zeros, so "000001234" is written as 1234. A key
                // shorter than 34 characters, or non-digits in that range, throws.
                int numNFe = int.Parse(chNFe.RemoveDocumentKeyPrefix().Substring(25, 9));
                string mensagem = outPutDocument.FindElement("mensagem").ValueOrDefault();

                txt.AppendLine(string.Format("1000;{0};{1}", chNFe, numNFe));
                txt.AppendLine(string.Format("2000;{0}", mensagem));
            }
            else
            {
                string chNFe = outPutDocument.FindElement("validNFe").FindAttribute("chNFe").ValueOrDefault();
                // Here numNFe is copied as the attribute text, so any leading zeros are kept,
                // unlike the int.Parse result in the other branch.
                string numNFe = outPutDocument.FindElement("validNFe").FindAttribute("numNFe").ValueOrDefault();
                string mensagem = outPutDocument.FindElement("mensagem").ValueOrDefault();
                string protocolo = outPutDocument.FindElement("protocolo").ValueOrDefault();
                string qtdeCriticas = outPutDocument.FindElement("qtdeCriticas").ValueOrDefault();
                string qtdeSugestoes = outPutDocument.FindElement("qtdeSugestoes").ValueOrDefault();

                txt.AppendLine(string.Format("1000;{0};{1}", chNFe, numNFe));
                txt.AppendLine(string.Format("2000;{0}", mensagem));
                txt.AppendLine(string.Format("3000;{0};{1};{2}", protocolo, qtdeCriticas, qtdeSugestoes));

                // Occurrence records are written only when the raw input contains "<ocorrencias".
                // They follow the 3000 record, one line per ocorrencia child, in document order.
                if (xml.ToString().IndexOf("<ocorrencias", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    foreach (XElement item in outPutDocument.FindElement("ocorrencias").FindChildren("ocorrencia"))
                    {
                        string id = item.FindAttribute("id").ValueOrDefault();
                        string nomForm = item.FindChild("nomForm").ValueOrDefault();
                        string ocorrNome = item.FindChild("Ocorr_Nome").ValueOrDefault();
                        string xMLnItem = item.FindChild("XML_nItem").ValueOrDefault();
                        string xMLinfo = item.FindChild("XML_Info").ValueOrDefault();
                        string ocorrDescr = item.FindChild("Ocorr_Descr").ValueOrDefault();

                        // The test searches the whole serialized item, values included, for
                        // "Sug_Ind" in any letter case. An item that mentions it anywhere gets a
                        // 4000 record; every other item gets a 5000 record.
                        if (item.ToString().IndexOf("Sug_Ind", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            string sugInd = item.FindChild("Sug_Ind").ValueOrDefault();
                            string sugComrc = item.FindChild("Sug_Comerc").ValueOrDefault();
                            string sugAtivo = item.FindChild("Sug_Ativo").ValueOrDefault();
                            string sugCons = item.FindChild("Sug_Cons").ValueOrDefault();
                            string sugServ = item.FindChild("Sug_Serv").ValueOrDefault();
                            string sugServIssqn = item.FindChild("Sug_Serv_ISSQN").ValueOrDefault();
                            string sugOutras = item.FindChild("Sug_Outras").ValueOrDefault();

                            // The 4000 record has 13 fields after the code. Ocorr_Descr comes
                            // last, after the seven Sug_ fields.
                            txt.AppendLine(string.Format("4000;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12}", id, nomForm, ocorrNome, xMLnItem, xMLinfo, sugInd, sugComrc, sugAtivo, sugCons, sugServ, sugServIssqn, sugOutras, ocorrDescr));
                        }
                        else
                        {
                            string sistNcm = item.FindChild("SIST_ncm").ValueOrDefault();
                            string sistCfop = item.FindChild("SIST_cfop").ValueOrDefault();
                            string Ncm = item.FindChild("NCM").ValueOrDefault();

                            // The 5000 record has 9 fields after the code. Ocorr_Descr is the
                            // sixth, followed by SIST_ncm, SIST_cfop and NCM.
                            txt.AppendLine(string.Format("5000;{0};{1};{2};{3};{4};{5};{6};{7};{8}", id, nomForm, ocorrNome, xMLnItem, xMLinfo, ocorrDescr, sistNcm, sistCfop, Ncm));
                        }
                    }
                }
            }

            return txt.ToString();
        }
    }
}
