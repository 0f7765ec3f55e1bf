/*
 * Stores a DPEC return as a database integration record, and falls back to a file under the DPEC
 * folder when the insert cannot happen. Execute logs the key, and with a "txt" configuration it
 * flattens XML containing <retDPEC into a semicolon-separated line through GetText; any other
 * payload is stored verbatim. Unlike the cancellation path, the key keeps its document prefix and
 * no time-zone rewriting is done. No connection or a result of 0 or less marks the configuration
 * offline on the shared DatabaseIntegrationImpl. Exceptions are only logged.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using Oblato.Parser;

namespace JalvaTec.NFe.DatabaseIntegration
{
    public class ExecuteReturnDPEC : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnDPEC(IDatabaseIntegrationService s, DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            string chave = string.Empty;

            try
            {
                StringBuilder tmp = new StringBuilder();

                // GetKey is used here without RemoveDocumentKeyPrefix, so the logged key and the
                // fallback file name carry whatever prefix it returns.
                chave = DatabaseIntegrationImpl.GetKey(value.ToString());

                _log.DebugFormat("Iniciando integração de DPEC do documento {0}", chave);

                int result = 0;

                if (_config.TypeFile.Equals("txt"))
                {
                    String teste = Convert.ToString(value);
                    // Semicolons become commas first, so no value can split a field of GetText's
                    // ';'-separated line.
                    tmp.Append(teste.IndexOf("<retDPEC") >= 0 ? GetText(value.ToString().Replace(";", ",")) : teste);
                }
                else
                {
                    tmp.Append(value);
                }
           
                if (_objdb.IsConnected(_config))
                    result = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(tmp.ToString(), 0, OutputKind.DPEC), _config, JalvaTec.Services.DAO.DBIntegrationType.Input);

                if (result > 0)
                {
                    _log.DebugFormat("Integração de DPEC do documento {0} inserida no BD", chave);
                }
                else
                {
                    _objdb.SetOffline(_config);
                    
                    _log.DebugFormat("Não foi possível inserir a integração de DPEC do documento {0} no BD", chave);

                    // The path is FilePath followed by "\DPEC", joined by plain string
                    // concatenation rather than a path API.
                    string path = _config.FilePath + "\\DPEC";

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
                _log.ErrorFormat("Erro realizando integração de DPEC do documento {0} - Detalhes: {1}", chave, ex.FormatExceptionMsg());
            }
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder stringBuilder = new StringBuilder();
            XmlManipulation xmlManipulation = new XmlManipulation();

            string xmlString = xml.ToString();

            // Writes eight fields, each followed by ';', so the line ends with a separator: Id,
            // tpAmb, verAplic, cStat, xMotivo, key, dhRegDPEC, nRegDPEC. Id is passed to
            // TagSeekWithAttribute as a tag name, while the cancellation and inutilização layouts
            // read Id through TagSeekAttribute on a named element.
            stringBuilder.Append(xmlManipulation.TagSeekWithAttribute(xmlString, "Id")).Append(";");
            stringBuilder.Append(xmlManipulation.TagSeekWithAttribute(xmlString, "tpAmb")).Append(";");
            stringBuilder.Append(xmlManipulation.TagSeekWithAttribute(xmlString, "verAplic")).Append(";");
            stringBuilder.Append(xmlManipulation.TagSeekWithAttribute(xmlString, "cStat")).Append(";");
            stringBuilder.Append(xmlManipulation.TagSeekWithAttribute(xmlString, "xMotivo")).Append(";");
            stringBuilder.Append(DatabaseIntegrationImpl.GetKey(xmlString)).Append(";");
            stringBuilder.Append(xmlManipulation.TagSeekWithAttribute(xmlString, "dhRegDPEC")).Append(";");
            stringBuilder.Append(xmlManipulation.TagSeekWithAttribute(xmlString, "nRegDPEC")).Append(";");

            return stringBuilder.ToString();
        }
    }
}
