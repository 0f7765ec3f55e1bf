/*
 * Writes the integration file for a relationship document that carries chaveOriginal and
 * chaveAlterada values. Execute reads the key with GetKey, slices series and number out of it for
 * the file name built from the related pattern and for GetFolder, and writes either raw XML or a
 * one-line text form. Copies go to the repository path when set and to the additional
 * repositories, and exceptions inside Execute are logged with the key.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.NFe.DefaultIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Text;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnRelated
    {
        private DefaultIntegrationImpl _objDefault = null;
        private DefaultIntegrationVO _config = null;
        private ILog _log = null;

        public ExecuteReturnRelated(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                // No prefix removal is applied to this key. The slices below need at least 34
                // characters, or Substring throws and the error is logged.
                proFolder = _objDefault.GetKey(value.ToString());

                _log.DebugFormat("Iniciando integração de relacionamento do documento {0}", proFolder);

                // Substring(start, length) returns the 14 characters at positions 6 to 19.
                string month = proFolder.Substring(6, 14);

                string serie = proFolder.Substring(22, 3);

                // Numero
                string nota = proFolder.Substring(25, 9);

                // Semicolons in the input become commas so they can't split the two output fields.
                if (_config.FileType.Equals("txt"))
                    document.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    document.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameRelated;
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
                _log.ErrorFormat("Erro realizando integração de relacionamento do documento {0} - Detalhes: {1}", proFolder, ex.FormatExceptionMsg());
            }
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            XmlManipulation manipulation = new XmlManipulation();

            // The text form is a single line of the two values joined by one semicolon, e.g.
            // "K1;K2".
            string chaveOriginal = manipulation.TagSeekWithAttribute(xml.ToString(), "chaveOriginal") + ";";
            string chaveAlterada = manipulation.TagSeekWithAttribute(xml.ToString(), "chaveAlterada");
            string documentInformation = chaveOriginal + chaveAlterada;
            return documentInformation;
        }
    }
}
