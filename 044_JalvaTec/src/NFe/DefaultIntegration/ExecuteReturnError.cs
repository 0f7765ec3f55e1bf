/*
 * Writes the error return of a document as an integration file. Execute derives the access key
 * from the raw text, cuts the CNPJ, series and number out of it, and builds a file name from the
 * error pattern and the current date and time. When the configuration asks for text and the
 * payload holds a DocumentErrors element, the XML is rewritten as pipe-separated lines; otherwise
 * the text is written as received. The file goes to the per-CNPJ folder, to the repository path
 * when one is set and to the additional repositories, and any failure is only logged.
 */
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.NFe.DefaultIntegration
{
    public class ExecuteReturnError
    {
        private DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private log4net.ILog _log;

        public ExecuteReturnError(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
        {
            _objDefault = objDefault;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        public void Execute(Object value)
        {
            var key = string.Empty;

            try
            {
                // GetKey is tried first; the fallbacks below run only when it returns a blank key.
                key = _objDefault.GetKey(value.ToString());

                var document = value.ToString();

                if (string.IsNullOrWhiteSpace(key))
                {                  
                    if (key.Contains("|"))
                        key = document.Substring(0, document.IndexOf("|"));
                    else
                    {
                        // Fallbacks in order: the text before the first pipe, with its prefix
                        // removed and cut to 44 characters; else the fourth semicolon-separated
                        // field; else the first 44 characters, which throws for shorter text.
                        if (value.ToString().Contains("|"))
                        {
                            key = document.Substring(0, value.ToString().IndexOf("|")).RemoveDocumentKeyPrefix();
                            key = (key.Length > 44 ? key.Substring(0, 44) : key);
                        }
                        else
                        {
                            if(value.ToString().Contains(";"))
                            {
                                key = document.Split(';')[3];
                            }
                            else
                            {
                                key = document.Substring(0, 44);
                            }
                        }
                    }
                }

                _log.DebugFormat("Iniciando integração de erro do documento {0}", key);

                // Fixed offsets: characters 6 to 19 are the CNPJ, 22 to 24 the series and 25 to 33
                // the number. A key under 34 characters throws here, so nothing is written.
                var cnpj = key.Substring(6, 14);
                var serie = key.Substring(22, 3);
                var nota = key.Substring(25, 9);

                var nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = _config.PatternFileNameError;
                nameGenerator.Key = key;
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                nameGenerator.Serie = serie;
                nameGenerator.Nota = nota;

                var cName = nameGenerator.Format();

                var path = _objDefault.GetFolder(cnpj, serie, _config);

                StringBuilder strb = new StringBuilder(document);
                // Only the Text setting with a DocumentErrors payload is reshaped into pipe
                // text; every other case writes the document unchanged.
                if (_config.SchemaErrorIntegrationType == SchemaErrorIntegrationType.Text)
                {
                    if (document.IndexOf("<DocumentErrors>") > -1)
                    {
                        // The first line is DocumentKey|Type, and each error then adds
                        // LineNumber|GroupId|GroupName|TagName|ErrorDescription on its own line.
                        strb = new StringBuilder();
                        XDocument xDoc = XDocument.Parse(document);
                        strb.Append(xDoc.FindElement("DocumentKey").ValueOrDefault());
                        strb.Append("|");
                        strb.Append(xDoc.FindElement("Type").ValueOrDefault());

                        // Adds one line per ValidationErrors element, with the fields read from
                        // that item.
                        var items = xDoc.FindElements("ValidationErrors");
                        foreach (var item in items)
                        {
                            // A separate XDocument for each item keeps the lookups below inside
                            // this ValidationErrors element.
                            XDocument itemDoc = new XDocument(item);
                            strb.AppendLine();
                            strb.Append(itemDoc.FindElement("LineNumber").ValueOrDefault());
                            strb.Append("|");
                            strb.Append(itemDoc.FindElement("GroupId").ValueOrDefault());
                            strb.Append("|");
                            strb.Append(itemDoc.FindElement("GroupName").ValueOrDefault());
                            strb.Append("|");
                            strb.Append(itemDoc.FindElement("TagName").ValueOrDefault());
                            strb.Append("|");
                            strb.Append(itemDoc.FindElement("ErrorDescription").ValueOrDefault());
                        }
                    }
                }

                // An exception in any of these writes skips the writes after it.
                _objDefault.RecordFile(path, cName, strb, _config, true);
                if (!String.IsNullOrEmpty(_objDefault.RepositoryPath)) _objDefault.RecordFile(_objDefault.RepositoryPath, cName, strb, _config, true);
                _objDefault.SaveIntegrationToAdditionalRepositories(cName, strb, _config, true);
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown; key is still empty if GetKey itself failed.
                _log.ErrorFormat("Erro realizando integração de erro do documento {0} - Detalhes: {1}", key, ex.FormatExceptionMsg());
            }
        }
    }
}
