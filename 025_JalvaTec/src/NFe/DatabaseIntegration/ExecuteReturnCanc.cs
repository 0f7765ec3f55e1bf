/*
 * Saves a cancellation return as a database integration record, or as a file when the insert
 * cannot happen. Execute reads the key, optionally strips the offset from dhRecbto, and with a
 * "txt" configuration flattens XML containing <infCanc into one semicolon-separated line through
 * GetText; any other payload is kept as is. The record is inserted only while the shared
 * DatabaseIntegrationImpl reports this configuration connected. No connection or a result of 0 or
 * less marks the configuration offline and writes the same content under the Cancelamento folder.
 * Every exception is logged and swallowed, so callers never see a failure.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System.Xml.Linq;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.Util;

namespace JalvaTec.NFe.DatabaseIntegration
{
    public class ExecuteReturnCanc : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnCanc(IDatabaseIntegrationService s, DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            // Declared outside the try so the catch can log whatever key was obtained before the
            // failure, or an empty one.
            string chave = string.Empty;

            try
            {
                StringBuilder tmp = new StringBuilder();

                // The key is read from the raw value before RemoveTimeZone rewrites it, and with
                // the document prefix removed. GetText reads its own key later without that
                // removal.
                chave = DatabaseIntegrationImpl.GetKey(value.ToString()).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de cancelamento do documento {0}", chave);

                value = RemoveTimeZone(value.ToString());

                if (_config.TypeFile.Equals("txt"))
                {
                    String teste = Convert.ToString(value);
                    // Semicolons in the payload become commas before GetText runs, because its
                    // output uses ';' as the field separator. A txt payload without <infCanc is
                    // stored verbatim.
                    tmp.Append(teste.IndexOf("<infCanc") >= 0 ? GetText(value.ToString().Replace(";", ",")) : teste);
                }
                else
                {
                    tmp.Append(value);
                }

                int result = 0;
                // When not connected, result stays 0 and falls through to the file fallback below,
                // exactly as a failed insert does.
                if (_objdb.IsConnected(_config))
                    result = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(tmp.ToString(), 0, OutputKind.Cancel), _config, JalvaTec.Services.DAO.DBIntegrationType.Input);

                if (result > 0)
                {
                    _log.DebugFormat("Integração de cancelamento do documento {0} inserida no BD", chave);
                }
                else
                {
                    // A result of 0 or less flags this configuration offline on the shared
                    // DatabaseIntegrationImpl before the content is saved to disk.
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de cancelamento do documento {0} no BD", chave);

                    string path = string.Format("{0}\\Cancelamento", _config.FilePath);

                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    string fileName = uIO.VerifyAndDuplicateFile(path, chave, _config.TypeFile);

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool isWrite = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, tmp.ToString(), Encoding.UTF8);

                    _log.DebugFormat(isWrite ?
                        "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção"
                        : "Falha ao salvar o arquivo {0} no diretório {1}"
                        , fileName, path);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de cancelamento do documento {0} - Detalhes: {1}", chave, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// When enabled, rewrites dhRecbto in sortable form without offset, e.g.
        /// "2020-05-10T14:30:00-03:00" becomes "2020-05-10T14:30:00", whatever the machine's
        /// zone. The whole payload must parse as XML or this throws.
        /// </summary>
        private string RemoveTimeZone(string data)
        {
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRecbto>"))
                {
                    string dhRecbto = XDocument.Parse(data).FindElement("dhRecbto").Value;
                    string dhRecbtoConvertido = DateTimeOffset.Parse(dhRecbto).DateTime.ToString("s");
                    data = data.Replace("<dhRecbto>" + dhRecbto + "</dhRecbto>", "<dhRecbto>" + dhRecbtoConvertido + "</dhRecbto>");
                }
            }
            return data;
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder tmp = new StringBuilder();
            XmlManipulation serviceXmlManipulation = new XmlManipulation();

            string chave = DatabaseIntegrationImpl.GetKey(xml.ToString());

            string cStat = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "cStat");

            // Fields in order are infCanc Id, status, xMotivo, key, dhRecbto, nProt and the
            // replacement key. Every field but the last is followed by ';', so the line has no
            // trailing separator.
            tmp.Append(serviceXmlManipulation.TagSeekAttribute(xml.ToString(), @"infCanc", "Id")).Append(";");

            // A cStat of exactly "11" is written as "011"; every other value, including an empty
            // one, passes through unchanged.
            if (cStat.Equals("11"))
                tmp.Append("011").Append(";");
            else
                tmp.Append(cStat).Append(";");

            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");
            tmp.Append(chave).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "dhRecbto")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");

            // chNFe2 and chCTe2 share one field. They are concatenated, so whichever is present
            // fills it, and a null result adds nothing because C# concatenates null as empty.
            string chaveSubstituta = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "chNFe2")
                                   + serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "chCTe2");
            tmp.Append(chaveSubstituta);
            return tmp.ToString();
        }
    }
}
