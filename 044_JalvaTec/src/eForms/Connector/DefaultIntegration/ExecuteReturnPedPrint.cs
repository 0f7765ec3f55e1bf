/*
 * Writes an error integration file that holds the received text unchanged. The key comes from the
 * input through GetKey or, when that comes back blank, from the start of the raw text. Its fixed
 * slices feed the file name, built from the error pattern, and the folder returned by GetFolder.
 * The file is written to that folder, to the repository path when set, and to the additional
 * repositories; any exception inside the try is logged with the key.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.NFe.DefaultIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnPedPrint
    {
        private DefaultIntegrationImpl _objDefault = null;
        private DefaultIntegrationVO _config = null;
        private ILog _log = null;

        public ExecuteReturnPedPrint(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                proFolder = _objDefault.GetKey(value.ToString());
                string validValue = value.ToString();

                //caso for pedido de impressao e outro formato do mesmo (bordero, relatorio de venda, malote) --> retirado o id do arquivo
                if (string.IsNullOrWhiteSpace(proFolder))
                {
                    if (proFolder.Contains("|"))
                        proFolder = validValue.Substring(0, validValue.IndexOf("|"));
                    else
                    {
                        // When a "|" is present, the key is the text before the first "|" with its
                        // prefix removed, cut to 44 characters, so "KEY|extra" gives "KEY" before
                        // prefix removal.
                        if (value.ToString().Contains("|"))
                        {
                            proFolder = validValue.Substring(0, value.ToString().IndexOf("|")).RemoveDocumentKeyPrefix();
                            proFolder = proFolder.Length > 44 ? proFolder.Substring(0, 44) : proFolder;
                        }
                        else
                        {
                            // Without a separator the first 44 characters are used. Input shorter
                            // than 44 characters makes Substring throw, which is logged.
                            proFolder = validValue.Substring(0, 44);
                        }
                    }
                }
                _log.DebugFormat("Iniciando integração de erro do documento {0}", proFolder);

                // Substring(start, length) takes 14 characters from position 6. The slices need a
                // key of at least 34 characters.
                string month = proFolder.Substring(6, 14);

                string serie = proFolder.Substring(22, 3);

                // Numero
                string nota = proFolder.Substring(25, 9);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameError;
                generator.Key = proFolder;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                generator.Serie = serie;
                generator.Nota = nota;

                string fileName = generator.Format();
                string folder = _objDefault.GetFolder(month, serie, _config);

                // No text conversion happens here: the file holds the input exactly as received,
                // whatever FileType is set to.
                StringBuilder document = new StringBuilder(validValue);

                // Both writes here pass true as the last RecordFile argument, while the
                // additional-repository call below passes false.
                _objDefault.RecordFile(folder, fileName, document, _config, true);

                if (!string.IsNullOrEmpty(_objDefault.RepositoryPath))
                    _objDefault.RecordFile(_objDefault.RepositoryPath, fileName, document, _config, true);
                _objDefault.SaveIntegrationToAdditionalRepositories(fileName, document, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de erro do documento {0} - Detalhes: {1}", proFolder, ex.FormatExceptionMsg());
            }
        }
    }
}
