/*
 * Writes the integration file for a processed event. The key from GetKey supplies fixed series and
 * number slices, and tpEvento and nSeqEvento from the XML join them in the file name built with
 * the procEvent pattern. With FileType "txt", the XML goes to ConvertXmlToTxt after its semicolons
 * become commas; otherwise it is written as received. The same file goes to the GetFolder folder,
 * to the repository path when set, and to the additional repositories, and exceptions inside
 * Execute are logged with the key.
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
    public class ExecuteReturnProcEvent
    {
        private DefaultIntegrationImpl _objDefault = null;
        private DefaultIntegrationVO _config = null;
        private ILog _log = null;

        public ExecuteReturnProcEvent(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                XmlManipulation manipulation = new XmlManipulation();
                StringBuilder document = new StringBuilder();

                // No prefix removal is applied, so the positions below count from the start of
                // what GetKey returns.
                proFolder = _objDefault.GetKey(value.ToString());

                _log.DebugFormat("Iniciando integração de procEvento do documento {0}", proFolder);

                // Substring(start, length) takes 14 characters from position 6. The three slices
                // need at least 34 characters, or Substring throws and the error is logged with
                // nothing written.
                string month = proFolder.Substring(6, 14);

                string serie = proFolder.Substring(22, 3);

                // Numero
                string nota = proFolder.Substring(25, 9);

                // Si o usuario integrar como texto envia o procEvento como texto
                if (_config.FileType.Equals("txt"))
                    document.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    document.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameProcEvent;
                generator.Key = proFolder;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                // Looked up in the unconverted input, so the file name does not depend on the
                // output format.
                generator.TpEvento = manipulation.TagSeek(value.ToString(), "tpEvento");
                generator.NSeqEvento = manipulation.TagSeek(value.ToString(), "nSeqEvento");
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
                _log.ErrorFormat("Erro realizando integração de procEvento do documento {0} - Detalhes: {1}", proFolder, ex.FormatExceptionMsg());
            }
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            // All conversion rules live in ConvertXmlToTxt; this method only adds the debug log.
            return xml.ToString().ConvertXmlToTxt();
        }
    }
}
