/*
 * Writes an Auditor NF-e return for one document to disk. Execute takes the return, extracts the
 * document key, slices CNPJ, series and number out of it, builds a file name and target folder,
 * and writes the content as-is or, when the configured file type is "txt", as semicolon-separated
 * records built by GetText. The same content is then written to the repository path, if one is
 * set, and to any additional repositories, in that order. Any failure along the way is logged with
 * the key and stops the remaining writes.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.NFe.DefaultIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnAuditorNFe
    {
        /// <summary>
        /// Supplies key extraction, folder resolution and the file-writing routines that Execute
        /// calls.
        /// </summary>
        private DefaultIntegrationImpl _defaultIntegration;
        /// <summary>
        /// Holds the file-name pattern, the output file type and the settings passed through to the
        /// folder and file writes.
        /// </summary>
        private DefaultIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnAuditorNFe(DefaultIntegrationImpl defaultIntegration, DefaultIntegrationVO config)
        {
            _defaultIntegration = defaultIntegration;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        /// <summary>
        /// Nothing is thrown to the caller: a null value or a key shorter than 34 characters raises
        /// inside the try and is only logged.
        /// </summary>
        public void Execute(object value)
        {
            // Declared outside the try so the catch can log it; it stays empty if extracting the
            // key is what failed.
            string key = string.Empty;
            try
            {
                StringBuilder xmlReturn = new StringBuilder();
                key = _defaultIntegration.GetKey(value.ToString()).RemoveDocumentKeyPrefix();
                _log.DebugFormat("Iniciando integração do Auditor NF-e do documento {0}", key);

                // Fixed offsets into the key: characters 6–19 (14), 22–24 (3) and 25–33 (9); the
                // series and number also feed the file-name pattern.
                string cnpj = key.Substring(6, 14);
                string serie = key.Substring(22, 3);
                string nota = key.Substring(25, 9);
                IntegrationFileNameGenerator nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = _config.PatternFileNameAuditorNFe;
                nameGenerator.Key = key;
                // DateTime.Now is read separately for each of these three values.
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                nameGenerator.Serie = serie;
                nameGenerator.Nota = nota;

                string fileName = nameGenerator.Format();
                // The folder depends on the CNPJ and series, so outputs are grouped per issuer and
                // series.
                string pathIntegration = _defaultIntegration.GetFolder(cnpj, serie, _config);

                //Verifica se é para integrar como XML ou como texto
                if (_config.FileType.Equals("txt"))
                    xmlReturn.Append(this.GetText(value.ToString().Replace(";", ",")));
                else
                    xmlReturn.Append(value);

                //Grava arquivo na pasta de integração
                _defaultIntegration.RecordFile(pathIntegration, fileName, xmlReturn, _config, false);

                //Grava arquivo do repositório da nota, caso a variável 'RepositoryPath' esteja preenchida
                if (!string.IsNullOrEmpty(_defaultIntegration.RepositoryPath))
                    _defaultIntegration.RecordFile(_defaultIntegration.RepositoryPath, fileName, xmlReturn, _config, false);

                //Verifica se existe repositórios adicionais a serem salvos as integrações
                _defaultIntegration.SaveIntegrationToAdditionalRepositories(fileName, xmlReturn, _config, false);
            }
            catch (Exception ex)
            {
                // key is empty here if the failure happened before the key was read.
                _log.ErrorFormat("Erro realizando integração do Auditor NF-e do documento {0} - Detalhes: {1}", key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Output is one line per record. 0000 carries the status, 1000 the key and number, 2000
        /// the message, 3000 the protocol and counts, 4000 a suggestion occurrence and 5000 a
        /// critique occurrence.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            StringBuilder txt = new StringBuilder();
            // Element lookups below run on the output of uUtil.RemoveNamespaceFromXml, not on the
            // original text.
            XDocument xDocument = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml.ToString()));
            string status = xDocument.FindElement("status").ValueOrDefault();

            txt.AppendLine(string.Format("0000;AUDITORNFE;{0}", status));

            // A raw-text search, ignoring case, decides the branch. With no validNFe element the
            // return is treated as a request error and produces only the 1000 and 2000 lines.
            if (xml.ToString().IndexOf("<validNFe", StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                //Erro na requisição da nota
                string chaveNota = xDocument.FindElement("retorno").FindAttribute("chNFe").ValueOrDefault();
                // int.Parse drops leading zeros, so a number slice of "000001234" is written as
                // 1234. In the other branch numNFe is copied unchanged.
                int numeroNota = int.Parse(chaveNota.RemoveDocumentKeyPrefix().Substring(25, 9));
                string mensagem = xDocument.FindElement("mensagem").ValueOrDefault();

                txt.AppendLine(string.Format("1000;{0};{1}", chaveNota, numeroNota));
                txt.AppendLine(string.Format("2000;{0}", mensagem));
            }
            else
            {
                string chaveNota = xDocument.FindElement("validNFe").FindAttribute("chNFe").ValueOrDefault();
                string numeroNota = xDocument.FindElement("validNFe").FindAttribute("numNFe").ValueOrDefault();
                string mensagem = xDocument.FindElement("mensagem").ValueOrDefault();
                string protocolo = xDocument.FindElement("protocolo").ValueOrDefault();
                string qtdCriticas = xDocument.FindElement("qtdeCriticas").ValueOrDefault();
                string qtdSugestoes = xDocument.FindElement("qtdeSugestoes").ValueOrDefault();

                txt.AppendLine(string.Format("1000;{0};{1}", chaveNota, numeroNota));
                txt.AppendLine(string.Format("2000;{0}", mensagem));
                txt.AppendLine(string.Format("3000;{0};{1};{2}", protocolo, qtdCriticas, qtdSugestoes));

                // Occurrence lines are produced only when the text contains "<ocorrencias";
                // otherwise the output ends at the 3000 line.
                if (xml.ToString().IndexOf("<ocorrencias", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    XElement xOcorrencias = xDocument.FindElement("ocorrencias");
                    foreach (XElement xElement in xOcorrencias.FindChildren("ocorrencia"))
                    {
                        string xmlId = xElement.FindAttribute("id").ValueOrDefault();
                        string formulario = xElement.FindChild("nomForm").ValueOrDefault();
                        string titulo = xElement.FindChild("Ocorr_Nome").ValueOrDefault();
                        string item = xElement.FindChild("XML_nItem").ValueOrDefault();
                        string campo = xElement.FindChild("XML_Info").ValueOrDefault();
                        string ocorrenciaDescricao = xElement.FindChild("Ocorr_Descr").ValueOrDefault();

                        // The test searches the element's whole serialized XML for "Sug_Ind". Any
                        // match yields a 13-field 4000 line; otherwise a 9-field 5000 line is
                        // written.
                        if (xElement.ToString().IndexOf("Sug_Ind", StringComparison.InvariantCultureIgnoreCase) > -1) //é uma ocorrência do tipo sugestão
                        {
                            string sugInd = xElement.FindChild("Sug_Ind").ValueOrDefault();
                            string sugComerc = xElement.FindChild("Sug_Comerc").ValueOrDefault();
                            string sugAtivo = xElement.FindChild("Sug_Ativo").ValueOrDefault();
                            string sugCons = xElement.FindChild("Sug_Cons").ValueOrDefault();
                            string sugServ = xElement.FindChild("Sug_Serv").ValueOrDefault();
                            string sugServIssqn = xElement.FindChild("Sug_Serv_ISSQN").ValueOrDefault();
                            string sugOutras = xElement.FindChild("Sug_Outras").ValueOrDefault();

                            txt.AppendLine(string.Format("4000;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12}", xmlId, formulario, titulo, item, campo, sugInd, sugComerc, sugAtivo, sugCons, sugServ, sugServIssqn, sugOutras, ocorrenciaDescricao));
                        }
                        else ////é uma ocorrência do tipo crítica
                        {
                            string sistNcm = xElement.FindChild("SIST_ncm").ValueOrDefault();
                            string sistCfop = xElement.FindChild("SIST_cfop").ValueOrDefault();
                            string ncm = xElement.FindChild("NCM").ValueOrDefault();
                            txt.AppendLine(string.Format("5000;{0};{1};{2};{3};{4};{5};{6};{7};{8}", xmlId, formulario, titulo, item, campo, ocorrenciaDescricao, sistNcm, sistCfop, ncm));
                        }
                    }
                }
            }

            return txt.ToString();
        }
    }
}
