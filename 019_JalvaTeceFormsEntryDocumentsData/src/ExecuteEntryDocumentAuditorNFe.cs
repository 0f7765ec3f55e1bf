/*
 * Converts auditor validation XML into semicolon-delimited records and stores them. Execute casts
 * its argument to DocAndEntryJobIDVO and converts XML content. When the entry job is connected it
 * inserts the result as an AuditorNFe input integration; otherwise it passes it to
 * SetDBOfflineAndCreateIntegrationFile with a timestamped name. GetIntegrationData returns the
 * same text with a key-based file name. The conversion writes a 0000 status record, then either a
 * 1000/2000 pair from the retorno element or, for validNFe documents, 1000 to 3000 records plus
 * one 4000 or 5000 line per ocorrencia.
 */
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.DAO;
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Classe para execução da integração da entrada do XML de entrada AuditorNFe 
    /// </summary>
    public class ExecuteEntryDocumentAuditorNFe : AbstractExecuteEntryDocument
    {
        /// <summary>
        /// Construtor da classe de integração do XML de AuditorNFe
        /// </summary>
        /// <param name="s">Service de integração do Banco de dados</param>
        /// <param name="o">Configuração do Banco de dados</param>
        public ExecuteEntryDocumentAuditorNFe(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            // Execute reads both fields; GetIntegrationData uses objdb.GetKey for the file name.
            _service = s;
            objdb = o;
        }

        public override void Execute(object value)
        {
            try
            {
                // An argument of another type throws InvalidCastException, which the outer catch
                // only logs.
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;

                // TickCount separates documents handled within the same second. Colons and slashes
                // become hyphens and spaces become underscores, so 14:05:09 becomes 14-05-09.
                string fileNamePath = "AuditorNFe_" + DateTime.Now.ToString() + Environment.TickCount.ToString();
                fileNamePath = fileNamePath.Replace(":", "-");
                fileNamePath = fileNamePath.Replace("/", "-");
                fileNamePath = fileNamePath.Replace(" ", "_");
                int update = 0;
                StringBuilder sb = new StringBuilder();

                // Semicolons in values become commas because each output field is separated
                // by semicolons.
                sb.Append(CheckIsXML(docAndID) ? GetText(docAndID.Doc) : docAndID.Doc);

                if (this.objdb.IsConnected(docAndID.EntryJobId))
                {
                    try
                    {
                        // The record is tagged EntryKind.AuditorNFe. An exception is logged and
                        // treated like a failed insert, leaving update at 0.
                        update = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(), 0, EntryKind.AuditorNFe), docAndID.ConfigVO, DBIntegrationType.Input);
                    }
                    catch (Exception e)
                    {
                        _log.Error(e);
                        update = 0;
                    }
                }

                // Only a positive count means the record was stored; otherwise the text goes to
                // SetDBOfflineAndCreateIntegrationFile with the AuditorNFe label.
                if (update > 0)
                {
                    _log.Debug("Integração do Auditor NF-e inserida no BD");
                }
                else
                {
                    SetDBOfflineAndCreateIntegrationFile(docAndID, "AuditorNFe", fileNamePath);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro ao executar integração do Auditor NF-e. Detalhes: {0}", e.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Retorna o arquivo de integração do tipo validNFe
        /// </summary>
        /// <param name="docAndID"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetIntegrationData(DocAndEntryJobIDVO docAndID, out string fileName)
        {
            StringBuilder sb = new StringBuilder();
            // The key comes from the original XML before Doc is overwritten below. Converted XML
            // is named .txt; other content keeps .xml.
            string fileNamePath = "AuditorNFe_" + objdb.GetKey(docAndID.Doc);
            string extension = "xml";

            if (CheckIsXML(docAndID)) //Se for formato XML
            {
                // Overwrites docAndID.Doc, so the caller's VO holds the converted text afterwards.
                docAndID.Doc = GetText(docAndID.Doc);
                extension = "txt";
            }

            sb.Append(docAndID.Doc);
            fileName = fileNamePath + "." + extension;

            return sb.ToString();
        }

        /// <summary>
        /// Each record is written with AppendLine, so every line starts with its record type and
        /// ends with a newline, including the last.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            StringBuilder sb = new StringBuilder();
            XDocument xmlDoc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml.ToString()));
            // Semicolons in every text node and attribute value are rewritten before anything is
            // read. ToList snapshots the nodes, so each loop runs over a fixed list while values
            // change.
            foreach (XText t in xmlDoc.DescendantNodes().OfType<XText>().ToList())
                t.Value = t.Value.Replace(";", ",");
            foreach (XAttribute a in xmlDoc.Descendants().Attributes().ToList())
                a.Value = a.Value.Replace(";", ",");

            string status = xmlDoc.FindElement("status").ValueOrDefault();

            // The header always comes first; for example, a status of X gives 0000;AUDITORNFE;X.
            sb.AppendLine(string.Format("0000;AUDITORNFE;{0}", status));

            // This test runs case-insensitively on the raw input string, not on the parsed tree.
            // Without validNFe, only a key record and a message record follow.
            if (xml.ToString().IndexOf("<validNFe", StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                string chNFe = xmlDoc.FindElement("retorno").FindAttribute("chNFe").ValueOrDefault();
                // In the 44-digit NF-e access key, state, year-month, issuer CNPJ, model and
                // series fill the first 25 digits, and the next 9 are the note number. int.Parse
                // drops leading zeros, so 000001234 becomes 1234. A key under 34 characters, or
                // with non-digits in that span, throws.
                int numNFe = int.Parse(chNFe.RemoveDocumentKeyPrefix().Substring(25, 9));
                string mensagem = xmlDoc.FindElement("mensagem").ValueOrDefault();

                sb.AppendLine(string.Format("1000;{0};{1}", chNFe, numNFe));
                sb.AppendLine(string.Format("2000;{0}", mensagem));
            }
            else
            {
                string chNFe = xmlDoc.FindElement("validNFe").FindAttribute("chNFe").ValueOrDefault();
                // Here numNFe is the attribute text, so leading zeros are kept, unlike the parsed
                // number in the other branch.
                string numNFe = xmlDoc.FindElement("validNFe").FindAttribute("numNFe").ValueOrDefault();
                string mensagem = xmlDoc.FindElement("mensagem").ValueOrDefault();
                string protocolo = xmlDoc.FindElement("protocolo").ValueOrDefault();
                string qtdeCriticas = xmlDoc.FindElement("qtdeCriticas").ValueOrDefault();
                string qtdeSugestoes = xmlDoc.FindElement("qtdeSugestoes").ValueOrDefault();

                sb.AppendLine(string.Format("1000;{0};{1}", chNFe, numNFe));
                sb.AppendLine(string.Format("2000;{0}", mensagem));
                sb.AppendLine(string.Format("3000;{0};{1};{2}", protocolo, qtdeCriticas, qtdeSugestoes));

                // Occurrence lines are written only when the raw input mentions ocorrencias; each
                // ocorrencia child then yields exactly one 4000 or 5000 line.
                if (xml.ToString().IndexOf("<ocorrencias", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    foreach (XElement occurrence in xmlDoc.FindElement("ocorrencias").FindChildren("ocorrencia"))
                    {
                        string id = occurrence.FindAttribute("id").ValueOrDefault();
                        string form = occurrence.FindChild("nomForm").ValueOrDefault();
                        string name = occurrence.FindChild("Ocorr_Nome").ValueOrDefault();
                        string item = occurrence.FindChild("XML_nItem").ValueOrDefault();
                        string content = occurrence.FindChild("XML_Info").ValueOrDefault();
                        string error;

                        // Any occurrence whose markup contains Sug_Ind anywhere, even inside a
                        // value, takes the suggestion layout.
                        if (occurrence.ToString().IndexOf("Sug_Ind", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            string industry = occurrence.FindChild("Sug_Ind").ValueOrDefault();
                            string trade = occurrence.FindChild("Sug_Comerc").ValueOrDefault();
                            string tax = occurrence.FindChild("Sug_Ativo").ValueOrDefault();
                            string other = occurrence.FindChild("Sug_Cons").ValueOrDefault();
                            string service = occurrence.FindChild("Sug_Serv").ValueOrDefault();
                            string issqn = occurrence.FindChild("Sug_Serv_ISSQN").ValueOrDefault();
                            string others = occurrence.FindChild("Sug_Outras").ValueOrDefault();

                            error = occurrence.FindChild("Ocorr_Descr").ValueOrDefault();
                            // Thirteen fields: the five common ones, seven suggestions, then the
                            // description last.
                            sb.AppendLine(string.Format("4000;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12}", id, form, name, item, content, industry, trade, tax, other, service, issqn, others, error));
                        }
                        else
                        {
                            string ncm = occurrence.FindChild("SIST_ncm").ValueOrDefault();
                            string cfop = occurrence.FindChild("SIST_cfop").ValueOrDefault();
                            string codigoNCM = occurrence.FindChild("NCM").ValueOrDefault();
                            error = occurrence.FindChild("Ocorr_Descr").ValueOrDefault();
                            // Nine fields: the five common ones, the description, then SIST_ncm,
                            // SIST_cfop and NCM.
                            sb.AppendLine(string.Format("5000;{0};{1};{2};{3};{4};{5};{6};{7};{8}", id, form, name, item, content, error, ncm, cfop, codigoNCM));
                        }
                    }
                }
            }

            return sb.ToString();
        }
    }
}
