/*
 * Handles a processed-event return. The key is read from the document, text output is produced
 * only for documents containing infEvento, and the content is inserted as an OutputKind.ProcEvent
 * output when the database is connected. Without a connection or a positive id, the configuration
 * is marked offline and the content goes to a ProcEvento folder, with one retry after 100 ms.
 * Unlike the event handler, the key keeps its prefix and no time-zone adjustment is made.
 * Exceptions are logged, never rethrown.
 */
using log4net;
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnProcEvent : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnProcEvent(IDatabaseIntegrationService s,
                 DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            // Set before the try so the catch can include it; it is empty if GetKey fails.
            string key = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();

                key = DatabaseIntegrationImpl.GetKey(value.ToString());

                _log.DebugFormat("Iniciando integração de procEvento do documento {0}", key);

                // Stays 0 when not connected, which routes control to the file fallback.
                int id = 0;

                if (_config.TypeFile.Equals("txt"))
                {
                    string valueString = Convert.ToString(value);
                    // Content without an infEvento element passes through as received; otherwise
                    // semicolons become commas before the text conversion.
                    sb.Append(valueString.IndexOf("<infEvento") >= 0 ? GetText(value.ToString().Replace(";", ",")) : valueString);
                }
                else
                {
                    sb.Append(value);
                }

                if (_objdb.IsConnected(_config))
                    id = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(),
                        0, OutputKind.ProcEvent), _config, JalvaTec.Services.DAO.DBIntegrationType.OutPut);

                if (id > 0)
                {
                    _log.DebugFormat("Integração de procEvento do documento {0} inserida no BD", key);
                }
                else
                {
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de procEvento do documento {0} no BD", key);

                    string path = _config.FilePath + @"\ProcEvento";

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    // The file name is the key, prefix included, with the TypeFile extension; the
                    // file holds the same content prepared for the database.
                    string fileName = uIO.VerifyAndDuplicateFile(path, key, _config.TypeFile);

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, sb.ToString(), Encoding.UTF8);

                    if (!written)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", fileName, path);

                        // Single retry; a second failure is logged, and the document is neither
                        // inserted nor saved.
                        Thread.Sleep(100);

                        written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, sb.ToString(), Encoding.UTF8);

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
                _log.ErrorFormat("Erro realizando integração de procEvento do documento {0} - Detalhes: {1}",
                    key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// All formatting is delegated to HelperXml.ConvertXmlToTxt, so the field layout for
        /// processed events is defined there, not in this class.
        /// </summary>
        private string GetText(Object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            return HelperXml.ConvertXmlToTxt(xml.ToString());
        }
    }
}
