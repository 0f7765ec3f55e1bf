/*
 * Processes a returned event document. The key is taken from it, the dhRegEvento offset may be
 * stripped depending on configuration, and for "txt" output any document containing infEvento is
 * flattened into one semicolon-separated line. The content is inserted as an OutputKind.Event
 * output when the database is connected. Otherwise, or when no positive id comes back, the
 * configuration is marked offline and the content is written to an Evento folder, with one retry.
 * RemoveTimeZone runs before the format choice, so both text and XML output see the adjusted time.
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
using System.Xml.Linq;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnEvent : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnEvent(IDatabaseIntegrationService s,
                 DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            // Declared before the try so the catch can log it; it is empty when GetKey or the
            // prefix removal fails.
            string key = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();

                key = DatabaseIntegrationImpl.GetKey(value.ToString()).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de evento do documento {0}", key);

                // Must run before conversion so that GetText reads the adjusted dhRegEvento; a
                // parse failure inside throws into the catch below, and nothing is stored.
                value = RemoveTimeZone(value.ToString());

                if (_config.TypeFile.Equals("txt"))
                {
                    string valueString = Convert.ToString(value);
                    // Only documents containing an infEvento element are converted; any other
                    // content passes through as received. The check runs on the string before the
                    // semicolon-to-comma replacement whose result GetText receives.
                    sb.Append(valueString.IndexOf("<infEvento") >= 0 ? GetText(value.ToString().Replace(";", ",")) : valueString);
                }
                else
                {
                    sb.Append(value);
                }

                int id = 0;

                if (_objdb.IsConnected(_config))
                    id = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(),
                        0, OutputKind.Event), _config, JalvaTec.Services.DAO.DBIntegrationType.OutPut);

                if (id > 0)
                {
                    _log.DebugFormat("Integração de evento do documento {0} inserida no BD", key);
                }
                else
                {
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de evento do documento {0} no BD", key);

                    string path = _config.FilePath + @"\Evento";

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    // The file is named from the prefix-stripped key with TypeFile as its
                    // extension, and it holds the same content that was built for the database.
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
                _log.ErrorFormat("Erro realizando integração de evento do documento {0} - Detalhes: {1}",
                    key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Returns the input unchanged unless the configuration's RemoveTimeZone flag is set and
        /// the literal text &lt;dhRegEvento&gt; occurs. An element written with attributes or a
        /// namespace prefix does not match that check.
        /// </summary>
        private string RemoveTimeZone(string data)
        {

            if (((AbstractIntegrationVO)_config).RemoveTimeZone)
            {
                if (data.Contains("<dhRegEvento>"))
                {
                    var dhRegEvento = XDocument.Parse(data)
                    .FindElement("dhRegEvento").Value;

                    // Format "s" drops the offset, for example "2024-01-31T10:15:00-03:00" becomes
                    // "2024-01-31T10:15:00". The clock time is kept as written in the event, whatever
                    // the server's offset.
                    var dhRegEventoWithoutTimezone = DateTimeOffset.Parse(dhRegEvento).DateTime.ToString("s");

                    // Replaces the whole element text, so every identical dhRegEvento element in
                    // the document is rewritten, not just the first one found.
                    data = data.Replace($"<dhRegEvento>{dhRegEvento}</dhRegEvento>", $"<dhRegEvento>{dhRegEventoWithoutTimezone}</dhRegEvento>");
                }
            }

            return data;
        }

        /// <summary>
        /// Builds one line of semicolon-separated fields in a fixed order. CNPJDest and emailDest
        /// are added only when the XML mentions neither chMDFe nor chCTe, and CCe and Motivo only
        /// when a CampoAdicional element is present. For example, a CT-e event without
        /// CampoAdicional yields 13 fields, from the infEvento Id through chNFe2.
        /// </summary>
        private string GetText(Object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder sb = new StringBuilder();
            XmlManipulation tags = new XmlManipulation();
            // Read again from the XML without prefix removal, so this field can differ from the
            // stripped key used for logging and the file name.
            var key = DatabaseIntegrationImpl.GetKey(xml.ToString());

            sb.Append(tags.TagSeekAttribute(xml.ToString(), "infEvento ", "Id")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "tpAmb")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "verAplic")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "cOrgao")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "cStat")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "xMotivo")).Append(";");
            sb.Append(key).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "tpEvento")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "xEvento")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "nSeqEvento")).Append(";");

            // A plain substring test on the whole XML, so either name appearing anywhere, even
            // inside another value, skips these two fields.
            if (!xml.ToString().Contains("chMDFe") && !xml.ToString().Contains("chCTe"))
            {
                sb.Append(tags.TagSeek(xml.ToString(), "CNPJDest")).Append(";");
                sb.Append(tags.TagSeek(xml.ToString(), "emailDest")).Append(";");
            }

            sb.Append(tags.TagSeek(xml.ToString(), "dhRegEvento")).Append(";");
            sb.Append(tags.TagSeek(xml.ToString(), "nProt")).Append(";");
            // Nothing follows chNFe2, so without the block below there is no trailing separator;
            // with it, a semicolon separates chNFe2 from CCe.
            sb.Append(tags.TagSeek(xml.ToString(), "chNFe2"));

            if (xml.ToString().Contains("<CampoAdicional>"))
            {
                // This branch leaves a trailing semicolon after Motivo, which the base line does
                // not have.
                sb.Append(";").Append(tags.TagSeek(xml.ToString(), "CCe")).Append(";");
                sb.Append(tags.TagSeek(xml.ToString(), "Motivo")).Append(";");
            }

            return sb.ToString();
        }
    }
}
