/*
 * Takes a returned boleto document and either converts it to two semicolon-separated lines, when
 * the configured file type is "txt", or keeps it unchanged. The result is inserted into the
 * integration database as an OutputKind.Bol output when connected. A missing connection or a
 * non-positive id marks the configuration offline and writes the raw document into a Bol subfolder
 * of the configured path, retrying once after a short pause. Any exception is caught and logged
 * with the document key.
 */
using log4net;
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnBol : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnBol(IDatabaseIntegrationService s,
                 DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            // Kept outside the try so the error log can name the document; it is empty if the key
            // extraction itself fails.
            string key = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();

                key = DatabaseIntegrationImpl.GetKey(value.ToString()).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de boleto do documento {0}", key);

                int id = 0;

                if (_config.TypeFile.Equals("txt"))
                {
                    // The key passed on already has its document prefix removed, so the text
                    // header carries the stripped key.
                    sb.Append(GetText(value.ToString().Replace(";", ","), key));
                }
                else
                {
                    sb.Append(value.ToString());
                }

                // When not connected, id stays 0 and the insert is skipped, so the file fallback
                // runs.
                if (_objdb.IsConnected(_config))
                    id = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(),
                        0, OutputKind.Bol), _config, JalvaTec.Services.DAO.DBIntegrationType.OutPut);

                if (id > 0)
                {
                    _log.DebugFormat("Integração de boleto do documento {0} inserida no BD", key);
                }
                else
                {
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de boleto do documento {0} no BD", key);

                    string path = _config.FilePath + @"\Bol";

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    // The name is built from the key with an xml extension, and the raw value is
                    // what gets written, not the text from GetText.
                    string fileName = uIO.VerifyAndDuplicateFile(path, key, "xml");

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, value.ToString(), Encoding.UTF8);

                    if (!written)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", fileName, path);

                        // Pause before the single retry; a second failure is logged and the
                        // document is neither stored nor saved.
                        Thread.Sleep(100);

                        written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, value.ToString(), Encoding.UTF8);

                        _log.DebugFormat(
                            written
                                ? "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção"
                                : "Falha ao salvar o arquivo {0} no diretório {1}", fileName, path);
                    }
                    else
                        _log.DebugFormat("Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção",
                            fileName, path);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de boleto do documento {0} - Detalhes: {1}",
                    key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Produces exactly two lines: a 00000 record with the retBoleto versao attribute and the
        /// key, and a 10000 record with status and motivo. For versao V, key K, status S and motivo
        /// M the result is 00000;V;K, a platform newline, then 10000;S;M.
        /// </summary>
        private string GetText(string xml, string key)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder sb = new StringBuilder();

            // XDocument.Parse throws on malformed XML; the exception reaches the catch in Execute,
            // and nothing is inserted or written.
            XDocument doc = XDocument.Parse(xml);
            string versao = doc.FindElement("retBoleto").FindAttribute("versao").ValueOrDefault();
            string status = doc.FindElement("status").ValueOrDefault();
            string motivo = doc.FindElement("motivo").ValueOrDefault();

            sb.Append(string.Format("00000;{0};{1}", versao, key));
            sb.Append(Environment.NewLine);
            sb.Append(string.Format("10000;{0};{1}", status, motivo));

            return sb.ToString();
        }

    }
}
