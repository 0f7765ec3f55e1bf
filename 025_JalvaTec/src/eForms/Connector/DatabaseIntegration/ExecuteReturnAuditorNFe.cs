/*
 * Turns an Auditor NF-e return into a database integration record, or into a file kept for later
 * when the insert cannot be made. Execute reads the key from the payload and converts the XML to
 * semicolon-separated text with GetText when the configured type is txt. It inserts the result
 * through the integration service only while IsConnected holds. When no positive id comes back,
 * the connection is marked offline and the raw payload, not the converted text, is written under
 * FilePath\AuditorNFe. RepositoryAuditorNFeThread passes file contents to this same Execute, so
 * raw content read back from a file is converted again.
 */
using System;
using System.Text;
using System.Xml.Linq;
using log4net;
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnAuditorNFe : IExecute
    {
        /// <summary>
        /// IsConnected gates the insert, and SetOffline is called after any insert that returns no
        /// positive id.
        /// </summary>
        private DatabaseIntegrationImpl _databaseIntegration;
        private IDatabaseIntegrationService _integrationService;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnAuditorNFe(IDatabaseIntegrationService integrationService
            , DatabaseIntegrationImpl databaseIntegration
            , DatabaseIntegrationVO config)
        {
            _databaseIntegration = databaseIntegration;
            _integrationService = integrationService;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        /// <summary>
        /// Processa e envia os dados para banco de dados.
        /// </summary>
        /// <param name="value">Retorno da integração obtida do Auditor NF-e.</param>
        public void Execute(object value)
        {
            // Declared before the try so the catch can log it; it stays empty when the failure
            // happens before the key is read.
            string key = string.Empty;

            try
            {
                var data = new StringBuilder();
                // GetKey works on the raw payload, before any semicolon replacement; the result
                // after RemoveDocumentKeyPrefix is used in the logs and as the fallback file name.
                key = DatabaseIntegrationImpl.GetKey(value.ToString()).RemoveDocumentKeyPrefix();
                _log.DebugFormat("Iniciando integração do Auditor NF-e do documento {0}", key);

                // Equals is case-sensitive, so only exactly "txt" converts; a value such as "TXT"
                // or "xml" stores the payload unchanged.
                if (_config.TypeFile.Equals("txt"))
                {
                    // Semicolons become commas before parsing because GetText uses the semicolon
                    // as its field separator; a message "a;b" stays one field, "a,b", instead of
                    // splitting in two.
                    data.Append(GetText(value.ToString().Replace(";", ",")));
                }
                else
                {
                    data.Append(value);
                }

                // id stays 0 when IsConnected is false, so a disconnected database takes the same
                // fallback path as a failed insert.
                var id = 0;
                if (_databaseIntegration.IsConnected(_config))
                    id = _integrationService.AddDatabaseIntegration(
                        new DatabaseIntegrationDataVO(data.ToString(), 0, OutputKind.AuditorNFe), _config, DBIntegrationType.Input);

                // Only a positive id counts as success; 0 or a negative value goes to the file
                // fallback.
                if (id > 0)
                {
                    _log.DebugFormat("Integração do Auditor NF-e do documento {0} inserida no BD", key);
                }
                else
                {
                    _databaseIntegration.SetOffline(_config); //Seta como offline caso tenha falhado realmente a conexão.
                    _log.DebugFormat("Não foi possível inserir a integração do Auditor NF-e do documento {0} no BD", key);
                    // The folder is FilePath plus a backslash and AuditorNFe, created here on
                    // first use.
                    var directoryPath = _config.FilePath + "\\AuditorNFe";
                    if (!System.IO.Directory.Exists(directoryPath))
                        System.IO.Directory.CreateDirectory(directoryPath);

                    var fileName = uIO.VerifyAndDuplicateFile(directoryPath, key, _config.TypeFile);
                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, directoryPath);
                    // The original payload is saved, so the file holds XML even when TypeFile is
                    // txt and gives the extension.
                    var fileSaved = uIO.WriteFile(uIO.VerifyAndCreateFolder(directoryPath) + fileName, value.ToString(), Encoding.UTF8);
                    // There is one retry after the short wait; if the second write also fails,
                    // only a debug line records it.
                    if (!fileSaved)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", fileName, directoryPath);
                        System.Threading.Thread.Sleep(100); //Aguarda 0,1 segundos para tentar salvar novamente - para evitar falhas por concorrência de outro processo.
                        fileSaved = uIO.WriteFile(uIO.VerifyAndCreateFolder(directoryPath) + fileName, value.ToString(), Encoding.UTF8);
                        _log.DebugFormat(fileSaved ? "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção" : "Falha ao salvar o arquivo {0} no diretório {1}", fileName, directoryPath);
                    }
                    else
                    {
                        _log.DebugFormat("Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção", fileName, directoryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, including a parse or number error in
                // GetText or an I/O error, so Execute returns normally and a replaying repository
                // process goes on to delete its file.
                _log.ErrorFormat("Erro realizando integração do Auditor NF-e do documento {0} - Detalhes: {1}", key, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Builds a 0000 status line. An error return adds a 1000 line with key and number and a
        /// 2000 message line. A validation return adds 1000, 2000, a 3000 line with protocol and
        /// counts, and one 4000 or 5000 line per occurrence.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            var data = new StringBuilder();
            // Parsing the namespace-free copy lets the lookups below use bare element names.
            var xDocument = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml.ToString()));

            // Status
            var status = xDocument.FindElement("status").ValueOrDefault();
            data.AppendLine(String.Format("0000;AUDITORNFE;{0}", status));

            // Se for um erro
            if (xml.ToString().IndexOf("<validNFe", StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                // The text has no <validNFe tag, compared case-insensitively, so this is an error
                // return; the key comes from the chNFe attribute of retorno.
                var chNfe = xDocument.FindElement("retorno").FindAttribute("chNFe").ValueOrDefault();
                // Takes nine characters from index 25 of the key after RemoveDocumentKeyPrefix and
                // parses them as an int, so "000001234" becomes 1234; a shorter key or non-digits
                // there throw, and Execute's catch logs it.
                var numNfe = int.Parse(chNfe.RemoveDocumentKeyPrefix().Substring(25, 9));
                var mensagem = xDocument.FindElement("mensagem").ValueOrDefault();

                data.AppendLine(String.Format("1000;{0};{1}", chNfe, numNfe));
                data.AppendLine(String.Format("2000;{0}", mensagem));
            }
            else
            {
                //Nota
                var chNfe = xDocument.FindElement("validNFe").FindAttribute("chNFe").ValueOrDefault();
                // Here the number is copied as text from the numNFe attribute, with no parsing.
                var numNfe = xDocument.FindElement("validNFe").FindAttribute("numNFe").ValueOrDefault();

                // Mensagem
                var mensagem = xDocument.FindElement("mensagem").ValueOrDefault();

                // Protocolo
                var protocolo = xDocument.FindElement("protocolo").ValueOrDefault();

                // Quantidade de crítcas
                var qtdeCriticas = xDocument.FindElement("qtdeCriticas").ValueOrDefault();

                // Quantidade de sugestões
                var qtdeSugestoes = xDocument.FindElement("qtdeSugestoes").ValueOrDefault();

                data.AppendLine(String.Format("1000;{0};{1}", chNfe, numNfe));
                data.AppendLine(String.Format("2000;{0}", mensagem));
                // Example: protocol P1 with 2 criticisms and 1 suggestion gives "3000;P1;2;1".
                data.AppendLine(String.Format("3000;{0};{1};{2}", protocolo, qtdeCriticas, qtdeSugestoes));

                // Percorrer todas as ocorrências
                if (xml.ToString().IndexOf("<ocorrencias", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    // Reached only when the raw text contains an <ocorrencias tag, compared
                    // case-insensitively; without it the output ends at the 3000 line.
                    var ocorrencias = xDocument.FindElement("ocorrencias").FindChildren("ocorrencia");
                    foreach (var ocorrencia in ocorrencias)
                    {
                        var id = ocorrencia.FindAttribute("id").ValueOrDefault();
                        var nomForm = ocorrencia.FindChild("nomForm").ValueOrDefault();
                        var ocorrNome = ocorrencia.FindChild("Ocorr_Nome").ValueOrDefault();
                        var xmlNItem = ocorrencia.FindChild("XML_nItem").ValueOrDefault();
                        var xmlInfo = ocorrencia.FindChild("XML_Info").ValueOrDefault();
                        var ocorrDescr = ocorrencia.FindChild("Ocorr_Descr").ValueOrDefault();

                        // An occurrence whose XML text contains Sug_Ind anywhere, in any case, is
                        // a suggestion; every other occurrence is written as a criticism.
                        if (ocorrencia.ToString().IndexOf("Sug_Ind", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            // Para sugestões
                            var sugInd = ocorrencia.FindChild("Sug_Ind").ValueOrDefault();
                            var sugComerc = ocorrencia.FindChild("Sug_Comerc").ValueOrDefault();
                            var sugAtivo = ocorrencia.FindChild("Sug_Ativo").ValueOrDefault();
                            var sugCons = ocorrencia.FindChild("Sug_Cons").ValueOrDefault();
                            var sugServ = ocorrencia.FindChild("Sug_Serv").ValueOrDefault();
                            var sugServIssqn = ocorrencia.FindChild("Sug_Serv_ISSQN").ValueOrDefault();
                            var sugOutras = ocorrencia.FindChild("Sug_Outras").ValueOrDefault();

                            // Suggestion line: 4000 followed by 13 fields, with the description
                            // last, after the seven Sug_ values.
                            data.AppendLine(String.Format("4000;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12}",
                                id,
                                nomForm,
                                ocorrNome,
                                xmlNItem,
                                xmlInfo,
                                sugInd,
                                sugComerc,
                                sugAtivo,
                                sugCons,
                                sugServ,
                                sugServIssqn,
                                sugOutras,
                                ocorrDescr
                                ));
                        }
                        else
                        {
                            // Para críticas
                            var sistNcm = ocorrencia.FindChild("SIST_ncm").ValueOrDefault();
                            var sistCfop = ocorrencia.FindChild("SIST_cfop").ValueOrDefault();
                            var ncm = ocorrencia.FindChild("NCM").ValueOrDefault();

                            // Criticism line: 5000 followed by nine fields; the description is
                            // sixth, before SIST_ncm, SIST_cfop and NCM, and not last as in 4000
                            // lines.
                            data.AppendLine(String.Format("5000;{0};{1};{2};{3};{4};{5};{6};{7};{8}",
                                id,
                                nomForm,
                                ocorrNome,
                                xmlNItem,
                                xmlInfo,
                                ocorrDescr,
                                sistNcm,
                                sistCfop,
                                ncm
                                ));
                        }
                    }
                }
            }

            return data.ToString();
        }
    }
}
