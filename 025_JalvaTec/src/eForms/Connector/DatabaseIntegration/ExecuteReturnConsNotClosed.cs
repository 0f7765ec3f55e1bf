/*
 * Handles the response to a query for MDF-e documents that are not closed. When the configured
 * file type is "txt", the returned XML becomes a header line plus one line per listed MDF-e;
 * otherwise it is kept whole. The result is inserted as an OutputKind.ConsultDocNotClosed output
 * when the database is connected. If there is no connection or the id is not positive, the
 * configuration is marked offline and the built content is saved in a ConsNaoEnc folder under a
 * time-based name, with one retry. Exceptions are caught and logged, never rethrown.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.Services.Util;
using System.Threading;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnConsNotClosed : IExecute
    {
        private DatabaseIntegrationImpl _databaseIntegration;
        private IDatabaseIntegrationService _integrationService;
        private DatabaseIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnConsNotClosed(IDatabaseIntegrationService integrationService,
                 DatabaseIntegrationImpl databaseIntegration, DatabaseIntegrationVO config)
        {
            this._databaseIntegration = databaseIntegration;
            this._integrationService = integrationService;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            try
            {
                _log.DebugFormat("Iniciando integração de consulta de documentos MDF-e não encerrados");

                StringBuilder sb = new StringBuilder();

                // Semicolons in the response become commas before conversion, so values cannot
                // split the semicolon-separated fields.
                if (_config.TypeFile.Equals("txt"))
                    sb.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    sb.Append(value);

                int id = 0;
                // Without a connection, id remains 0, which leads to the file fallback below.
                if (_databaseIntegration.IsConnected(_config))
                    id = _integrationService.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(),
                        0, OutputKind.ConsultDocNotClosed), _config, JalvaTec.Services.DAO.DBIntegrationType.OutPut);

                if (id > 0)
                {
                    _log.DebugFormat("Integração de consulta de documentos MDF-e não encerrados inserida no BD");
                }
                else
                {
                    _databaseIntegration.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de consulta de documentos MDF-e não encerrados no BD");

                    string path = _config.FilePath + @"\ConsNaoEnc";

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    // The response carries no document key to name the file, so the name is built
                    // from a pattern and the current date and time values set below.
                    var generator = new IntegrationFileNameGenerator();

                    generator.Pattern = "{data}_{hora}_consNaoEnc";
                    generator.Date = DateTime.Now.ToString("yyyyMMdd");
                    generator.Hour = DateTime.Now.ToString("HHmmss");
                    generator.HourComplete = DateTime.Now.ToString("HHmmssfff");

                    // Unlike the key-based handlers, the extension follows TypeFile, and the file
                    // receives sb, the same content that would have gone to the database.
                    string fileName = uIO.VerifyAndDuplicateFile(path, generator.Format(), _config.TypeFile);

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, sb.ToString(), Encoding.UTF8);

                    if (!written)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", fileName, path);

                        // One retry after 100 ms; a second failure is only logged.
                        Thread.Sleep(100);

                        written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, sb.ToString(), Encoding.UTF8);

                        _log.DebugFormat(
                            written
                                ? "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção"
                                : "Falha ao salvar o arquivo {0} no diretório {1}", fileName, path);
                    }
                    else
                    {
                        _log.DebugFormat("Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção",
                            fileName, path);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de consulta de documentos MDF-e não encerrados - Detalhes: {0}",
                    HelperXml.FormatExceptionMsg(ex));
            }
        }

        private string GetText(object value)
        {
            StringBuilder sb = new StringBuilder();

            // A malformed response makes Parse throw, and the catch in Execute logs it without
            // storing anything.
            XDocument doc = XDocument.Parse(value.ToString());

            sb.Append("00000;");
            sb.Append(doc.Root.FindAttribute("versao").ValueOrDefault()).Append(";");
            sb.Append(doc.FindElement("tpAmb").ValueOrDefault()).Append(";");
            sb.Append(doc.FindElement("verAplic").ValueOrDefault()).Append(";");
            sb.Append(doc.FindElement("cStat").ValueOrDefault()).Append(";");
            sb.Append(doc.FindElement("xMotivo").ValueOrDefault()).Append(";");
            sb.Append(doc.FindElement("cUF").ValueOrDefault());

            foreach (var element in doc.FindElements("infMDFe"))
            {
                sb.AppendLine();
                sb.Append("10000;");
                sb.Append(element.FindChild("chMDFe").ValueOrDefault()).Append(";");
                sb.Append(element.FindChild("nProt").ValueOrDefault());
            }

            return sb.ToString();
        }
    }
}
