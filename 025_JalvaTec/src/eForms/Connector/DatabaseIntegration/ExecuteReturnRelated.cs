/*
 * Stores an NF-e relationship return in the database or, when that fails, in a file under
 * FilePath\Relacionamento. With TypeFile txt, only payloads containing <abort> are reduced by
 * GetText to the chaveOriginal and chaveAlterada values joined by a semicolon; other payloads pass
 * through unchanged. The fallback file holds the data as it may have been converted, and it is
 * written in one attempt.
 */
using System;
using System.IO;
using System.Text;
using log4net;
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnRelated : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnRelated(IDatabaseIntegrationService s
            , DatabaseIntegrationImpl o
            , DatabaseIntegrationVO config)
        {
            _objdb = o;
            _service = s;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        /// <summary>
        /// Processa e envia os dados para banco de dados.
        /// </summary>
        /// <param name="value">Retorno da integração obtida para relacionamento de NF-e.</param>
        public void Execute(object value)
        {
            // Kept outside the try so the catch can log it; it stays empty if GetKey fails.
            string key = string.Empty;

            try
            {
                var data = new StringBuilder();
                // The key is used as read, with no prefix removal, in the logs and the file name.
                key = DatabaseIntegrationImpl.GetKey(value.ToString());
                _log.DebugFormat("Iniciando integração de relacionamento do documento {0}", key);

                var id = 0;
                if (_config.TypeFile.Equals("txt"))
                {
                    // With TypeFile "txt", a payload containing <abort> has its semicolons turned
                    // into commas and is reduced to two values; a payload without <abort> is
                    // stored unchanged.
                    data.Append((value.ToString().Contains("<abort>")) ? GetText(value.ToString().Replace(";", ",")) : value.ToString());
                }
                else
                {
                    data.Append(value);
                }

                // id stays 0 when the database is not connected, which leads to SetOffline and the
                // file fallback.
                if (_objdb.IsConnected(_config))
                    id = _service.AddDatabaseIntegration(
                        new DatabaseIntegrationDataVO(data.ToString(), 0, OutputKind.Related), _config, DBIntegrationType.Input);

                if (id > 0)
                {
                    _log.DebugFormat("Integração de relacionamento do documento {0} inserida no BD", key);
                }
                else
                {
                    _objdb.SetOffline(_config); //Seta como offline caso tenha falhado realmente a conexão.
                    _log.DebugFormat("Não foi possível inserir a integração de relacionamento do documento {0} no BD", key);
                    var directoryPath = _config.FilePath + "\\Relacionamento";
                    if (!Directory.Exists(directoryPath))
                        Directory.CreateDirectory(directoryPath);

                    var fileName = uIO.VerifyAndDuplicateFile(directoryPath, key, _config.TypeFile);
                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, directoryPath);
                    // The outcome of this single write is only logged.
                    var fileSaved = uIO.WriteFile(uIO.VerifyAndCreateFolder(directoryPath) + fileName, data.ToString(), Encoding.UTF8);

                    _log.DebugFormat(fileSaved ?
                        "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção" :
                        "Falha ao salvar o arquivo {0} no diretório {1}", fileName, directoryPath);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so Execute returns normally.
                _log.ErrorFormat("Erro realizando integração de relacionamento do documento {0} - Detalhes: {1}", key, ex.FormatExceptionMsg());
            }
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            // Both values are looked up in the same comma-substituted text with
            // XmlManipulation.TagSeekWithAttribute.
            var xmlParser = new XmlManipulation();
            var value1 = xmlParser.TagSeekWithAttribute(xml.ToString(), "chaveOriginal");
            var value2 = xmlParser.TagSeekWithAttribute(xml.ToString(), "chaveAlterada");

            // The result has no record code and no newline, only the two values around one
            // semicolon.
            return (value1 + ";" + value2);
        }
    }
}
