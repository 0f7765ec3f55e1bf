/*
 * Turns one AD-e rejection document, received as XML text, into an integration file and writes it
 * to the configured folder, to the repository path when one is set, and to the additional
 * repositories. Execute gets the key from the input through the shared DefaultIntegrationImpl and
 * slices fixed positions out of it for the file name and the folder. It writes either the raw XML
 * or the semicolon text built by GetText, depending on the configured file type. Any exception
 * inside Execute is logged with the key and not rethrown.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.NFe.DefaultIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Text;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnADe
    {
        private DefaultIntegrationImpl _objDefault = null;
        private DefaultIntegrationVO _config = null;
        private ILog _log = null;

        public ExecuteReturnADe(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
        {
            _objDefault = objDefault;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        public void Execute(object value)
        {
            string proFolder = string.Empty;

            try
            {
                StringBuilder document = new StringBuilder();
                // The key is sliced at fixed positions below, so it needs at least 34 characters
                // once the prefix is removed. A shorter key makes Substring throw, which ends in
                // the error log with nothing written.
                proFolder = (_objDefault.GetKey(value.ToString())).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de rejeição AD-e do documento {0}", proFolder);

                // Substring takes a start and a length, so this is the 14 characters at positions
                // 6 to 19, not positions 6 to 14. For a 44-character key, serie is positions 22 to
                // 24 and nota is positions 25 to 33.
                string month = proFolder.Substring(6, 14);
                string serie = proFolder.Substring(22, 3);
                string nota = proFolder.Substring(25, 9);

                // Only the exact lowercase "txt" selects text output. Semicolons in the input
                // become commas first so they can't be mistaken for field separators in GetText's
                // output.
                if (_config.FileType.Equals("txt"))
                    document.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    document.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameADe;
                generator.Key = proFolder;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                generator.Serie = serie;
                generator.Nota = nota;

                string fileName = generator.Format();
                string folder = _objDefault.GetFolder(month, serie, _config);

                _objDefault.RecordFile(folder, fileName, document, _config, false);

                if (!string.IsNullOrEmpty(_objDefault.RepositoryPath))
                    _objDefault.RecordFile(_objDefault.RepositoryPath, fileName, document, _config, false);

                _objDefault.SaveIntegrationToAdditionalRepositories(fileName, document, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de rejeição AD-e do documento {0} - Detalhes: {1}", proFolder, ex.FormatExceptionMsg());
            }
        }

        private string GetText(string xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder document = new StringBuilder();
            XmlManipulation manipulation = new XmlManipulation();
            // The first line carries five fields joined by semicolons, with no separator after the
            // last one.
            document.Append(manipulation.TagSeek(xml, "chCTe")).Append(";");
            document.Append(manipulation.TagSeek(xml, "dtEmiCTe")).Append(";");
            document.Append(manipulation.TagSeek(xml, "serieCTe")).Append(";");
            document.Append(manipulation.TagSeek(xml, "numCTe")).Append(";");
            document.Append(manipulation.TagSeek(xml, "ParamLiberacaoNC"));

            XmlManipulation lstNC = new XmlManipulation();
            lstNC.ExecuteXMLReader(xml, "nConfADe", "nConfADe", true);

            // Each nConfADe element read here adds one line of Cod;xDesc;xRec. The line break is
            // written before each item, so the text has no trailing newline, and a document with
            // no items stays a single line.
            while (lstNC.Read())
            {
                document.AppendLine();
                document.Append(manipulation.TagSeek(lstNC.XMLResult, "Cod")).Append(";");
                document.Append(manipulation.TagSeek(lstNC.XMLResult, "xDesc")).Append(";");
                document.Append(manipulation.TagSeek(lstNC.XMLResult, "xRec"));
            }

            return document.ToString();
        }
    }
}
