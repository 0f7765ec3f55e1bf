/*
 * Takes a Pix return document and, when the configured file type is "txt", reduces it to a single
 * 5000 record of semicolon-separated fields. The result is inserted as an OutputKind.Pix output
 * when the database is connected. If there is no connection or the id is not positive, the
 * configuration goes offline and the content is written to a Pix folder under a name made from the
 * key, with one retry after a short pause. The key is used as GetKey returns it, without prefix
 * removal. Failures are caught and logged.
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
    public class ExecuteReturnPix : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnPix(IDatabaseIntegrationService s,
                 DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            string key = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();

                key = DatabaseIntegrationImpl.GetKey(value.ToString());

                // Substring(25, 9) needs a key of at least 34 characters. A shorter key throws
                // ArgumentOutOfRangeException, which the catch logs with the key already set, and
                // nothing is inserted or written.
                var competencia = key.Substring(6, 14);
                var cnpj = key.Substring(22, 3);
                var idEnvio = key.Substring(25, 9);

                _log.DebugFormat("Iniciando integração de pix do documento " + key);

                if (_config.TypeFile.Equals("txt"))
                {
                    // Unlike the other handlers, no semicolon-to-comma replacement is done before
                    // conversion.
                    sb.Append(GetText(value.ToString()));
                }
                else
                {
                    sb.Append(value);
                }

                int id = 0;

                // Without a connection, id stays 0, which leads to the file fallback.
                if (_objdb.IsConnected(_config))
                    id = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(),
                        0, OutputKind.Pix), _config, JalvaTec.Services.DAO.DBIntegrationType.OutPut);

                if (id > 0)
                {
                    _log.DebugFormat("Integração de pix do documento {0} inserida no BD", key);
                }
                else
                {
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de pix do documento {0} no BD", key);

                    string path = _config.FilePath + @"\Pix";

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    // Named from the full key with TypeFile as its extension; the file holds the
                    // content built for the database.
                    string fileName = uIO.VerifyAndDuplicateFile(path, key, _config.TypeFile);

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, sb.ToString(), Encoding.UTF8);

                    if (!written)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", fileName, path);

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
                _log.ErrorFormat("Erro realizando integração de pix do documento {0} - Detalhes: {1}",
                    key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Reads only the direct children of the root; a missing element gives null, which string
        /// concatenation treats as empty. With qrcode absent the result is
        /// 5000;chave;idpix;pixcopiacola;;status;cstat;xMotivo, which still has all eight fields.
        /// Element names match case-sensitively, for example IDPIX and xMotivo.
        /// </summary>
        private string GetText(Object xml)
        {
            _log.Debug("Convertendo integração do pix para formato texto");

            // Malformed XML makes Parse throw, and the catch in Execute logs the error.
            XDocument doc = XDocument.Parse(xml.ToString());

            var chave = doc.Root.Element("chave")?.Value?.ToString();
            var idpix = doc.Root.Element("IDPIX")?.Value?.ToString();
            var pixcopiacola = doc.Root.Element("pixcopiacola")?.Value?.ToString();
            var qrCode = doc.Root.Element("qrcode")?.Value?.ToString();
            var status = doc.Root.Element("status")?.Value?.ToString();
            var cstat = doc.Root.Element("cstat")?.Value?.ToString();
            var xmotivo = doc.Root.Element("xMotivo")?.Value?.ToString();

            string returnPix =
                "5000;"
                + chave + ";"
                + idpix + ";"
                + pixcopiacola + ";"
                + qrCode + ";"
                + status + ";"
                + cstat + ";"
                + xmotivo;

            return returnPix;
        }

    }
}
