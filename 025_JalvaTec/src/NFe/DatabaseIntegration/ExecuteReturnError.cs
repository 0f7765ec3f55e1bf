/*
 * Records a document's error return in the database, or in a .txt file under the Erro folder when
 * that fails. Execute first works out a key for logging and file naming from GetKey, falling back
 * to parsing the raw text. Then, when SchemaErrorIntegrationType is Text and the payload holds
 * <DocumentErrors>, it rewrites the XML into pipe-separated lines. The resulting text is inserted
 * only while connected; otherwise, or when the insert returns 0 or less, the configuration is
 * marked offline and the text is saved to disk. Exceptions are logged with the key found so far
 * and are not rethrown.
 */
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.NFe.DatabaseIntegration
{
    public class ExecuteReturnError : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private log4net.ILog _log;

        public ExecuteReturnError(IDatabaseIntegrationService s, DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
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
                chave = DatabaseIntegrationImpl.GetKey(value.ToString()).RemoveDocumentKeyPrefix();
                string outputObject = value.ToString();
                // Key fallbacks for non-XML payloads are tried in order. First, the text before
                // the first '|', with the prefix removed and cut to 44 characters. Next, the
                // fourth ';'-separated field, e.g. "A;B;C;KEY;E" gives "KEY". Last, the first 44
                // characters. Too few fields or characters throw and end in the catch below.
                if (String.IsNullOrWhiteSpace(chave))
                {
                    if (outputObject.Contains("|"))
                    {
                        chave = outputObject.Substring(0, outputObject.IndexOf('|')).RemoveDocumentKeyPrefix();
                        chave = chave.Length > 44 ? chave.Substring(0, 44) : chave;
                    }
                    else
                    {
                        if (value.ToString().Contains(";"))
                        {
                            chave = outputObject.Split(';')[3];
                        }
                        else
                        {
                            chave = outputObject.Substring(0, 44);
                        }
                    }

                }

                int result = 0;
                // The output's first line is "DocumentKey|Type". Each ValidationErrors element
                // then adds "LineNumber|GroupId|GroupName|TagName|ErrorDescription".
                if ((this._config.SchemaErrorIntegrationType == SchemaErrorIntegrationType.Text) && outputObject.IndexOf("<DocumentErrors>") > -1)
                {
                    StringBuilder builder = new StringBuilder(outputObject);
                    builder = new StringBuilder();
                    var document = XDocument.Parse(outputObject);
                    builder.Append(document.FindElement("DocumentKey").ValueOrDefault());
                    builder.Append("|");
                    builder.Append(document.FindElement("Type").ValueOrDefault());
                    // One line is written per ValidationErrors element, each read from that
                    // element's own values.
                    foreach (XElement _element in document.FindElements("ValidationErrors"))
                    {
                        XDocument item = new XDocument(_element);
                        // The line break comes before each record, so the text has no trailing
                        // newline, and a document without ValidationErrors yields only the header
                        // line.
                        builder.AppendLine();
                        builder.Append(item.FindElement("LineNumber").ValueOrDefault());
                        builder.Append("|");
                        builder.Append(item.FindElement("GroupId").ValueOrDefault());
                        builder.Append("|");
                        builder.Append(item.FindElement("GroupName").ValueOrDefault());
                        builder.Append("|");
                        builder.Append(item.FindElement("TagName").ValueOrDefault());
                        builder.Append("|");
                        builder.Append(item.FindElement("ErrorDescription").ValueOrDefault());
                    }
                    outputObject = builder.ToString();
                }

                _log.DebugFormat("Iniciando integração de erro do documento {0}", chave);

                // The converted text, not the original XML, is what reaches the database and the
                // fallback file.
                if (_objdb.IsConnected(_config))
                    result = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(outputObject, 0, OutputKind.Error), _config, DBIntegrationType.Input);

                if (result > 0)
                {
                    _log.DebugFormat("Integração de erro do documento {0} inserida no BD", chave);
                }
                else
                {
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de erro do documento {0} no BD", chave);

                    string path = _config.FilePath + "\\Erro";

                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    // The fallback file is always typed "txt", whatever TypeFile is configured.
                    string fileName = uIO.VerifyAndDuplicateFile(path, chave, "txt");

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool isWrite = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, outputObject, Encoding.UTF8);

                    _log.DebugFormat(isWrite ?
                        "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção"
                        : "Falha ao salvar o arquivo {0} no diretório {1}"
                        , fileName, path);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de erro do documento {0} - Detalhes: {1}", chave, ex.FormatExceptionMsg());
            }
        }
        
    }
}
