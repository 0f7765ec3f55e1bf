/*
 * Takes a returned AD-e rejection document and either turns it into semicolon-separated text, when
 * the configured file type is "txt", or keeps it as is. The result is inserted into the
 * integration database as an OutputKind.RejectionADe output when the database is connected. If
 * there is no connection or the insert gives no positive id, the configuration is marked offline
 * and the raw document is written to an ADe subfolder of the configured path, with one retry.
 * Errors are logged, not rethrown, so a caller never sees a failure from Execute.
 */
using log4net;
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnADe : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        /// <summary>
        /// Supplies TypeFile, which picks text or raw output, and FilePath, the root of the
        /// fallback folder; the same object is passed to IsConnected, AddDatabaseIntegration and
        /// SetOffline.
        /// </summary>
        private DatabaseIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnADe(IDatabaseIntegrationService s,
                 DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            // Declared outside the try so the catch can log it; if GetKey or the prefix removal
            // throws, the error is logged with an empty key.
            string key = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();

                key = DatabaseIntegrationImpl.GetKey(value.ToString()).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de rejeição AD-e do documento {0}", key);

                // Stays 0 when the database is not connected, which sends control to the file
                // fallback just as a failed insert does.
                int id = 0;

                if (_config.TypeFile.Equals("txt"))
                {
                    // Semicolons in the XML become commas before conversion, so no field value can
                    // contain the separator that GetText puts between fields.
                    sb.Append(GetText(value.ToString().Replace(";", ",")));
                }
                else
                {
                    sb.Append(value.ToString());
                }

                if (_objdb.IsConnected(_config))
                    id = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(),
                        0, OutputKind.RejectionADe), _config, JalvaTec.Services.DAO.DBIntegrationType.OutPut);

                if (id > 0)
                {
                    _log.DebugFormat("Integração de rejeição AD-e do documento {0} inserida no BD", key);
                }
                else
                {
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de rejeição AD-e do documento {0} no BD", key);

                    string path = _config.FilePath + @"\ADe";

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    // The fallback file gets an xml extension, and below it receives the original
                    // value rather than the built text, whatever TypeFile says.
                    string fileName = uIO.VerifyAndDuplicateFile(path, key, "xml");

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool written = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, value.ToString(), Encoding.UTF8);

                    if (!written)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", fileName, path);

                        // One retry after a 100 ms pause; if the second write also fails, the
                        // document is only logged as not saved.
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
                _log.ErrorFormat("Erro realizando integração de rejeição AD-e do documento {0} - Detalhes: {1}",
                    key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Builds a header line chCTe;dtEmiCTe;serieCTe;numCTe, then one line Cod;xDesc;xRec for
        /// each nConfADe element. A document with two nConfADe entries gives three lines, and no
        /// line ends with a semicolon.
        /// </summary>
        private string GetText(string xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            StringBuilder sb = new StringBuilder();
            XmlManipulation x = new XmlManipulation();

            sb.Append(x.TagSeek(xml, "chCTe")).Append(";");
            sb.Append(x.TagSeek(xml, "dtEmiCTe")).Append(";");
            sb.Append(x.TagSeek(xml, "serieCTe")).Append(";");
            sb.Append(x.TagSeek(xml, "numCTe"));

            // This second instance steps through the nConfADe elements, while x does the tag
            // lookups inside each element's XMLResult.
            XmlManipulation tags = new XmlManipulation();

            tags.ExecuteXMLReader(xml, "nConfADe", "nConfADe", true);

            while (tags.Read())
            {
                sb.AppendLine();
                sb.Append(x.TagSeek(tags.XMLResult, "Cod")).Append(";");
                sb.Append(x.TagSeek(tags.XMLResult, "xDesc")).Append(";");
                sb.Append(x.TagSeek(tags.XMLResult, "xRec"));
            }

            return sb.ToString();
        }

    }
}
