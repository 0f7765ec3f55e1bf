/*
 * Writes a boleto return for a document as an integration file. Execute takes the access key
 * through GetKey, removes its prefix and slices the CNPJ, series and number. For txt output it
 * calls GetText; otherwise the XML is written unchanged. The file name comes from the boleto
 * pattern, and the file is recorded in the per-CNPJ folder, the repository path when set and the
 * additional repositories.
 */
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;
using System.Xml.Linq;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnBol
    {
        private JalvaTec.NFe.DefaultIntegration.DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private log4net.ILog _log;

        public ExecuteReturnBol(JalvaTec.NFe.DefaultIntegration.DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                var strb = new StringBuilder();

                key = _objDefault.GetKey(value.ToString()).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de boleto do documento {0}", key);

                var cnpj = key.Substring(6, 14);
                var serie = key.Substring(22, 3);
                var nota = key.Substring(25, 9);

                // Semicolons in values become commas so the two records that GetText builds keep
                // their field positions.
                if (_config.FileType.Equals("txt"))
                    strb.Append(GetText(value.ToString().Replace(";", ","), key));
                else
                    strb.Append(value);

                var nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = _config.PatternFileNameBol;
                nameGenerator.Key = key;
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                nameGenerator.Serie = serie;
                nameGenerator.Nota = nota;

                var cName = nameGenerator.Format();

                var path = _objDefault.GetFolder(cnpj, serie, _config);

                _objDefault.RecordFile(path, cName, strb, _config, false);
                if (!String.IsNullOrEmpty(_objDefault.RepositoryPath)) _objDefault.RecordFile(_objDefault.RepositoryPath, cName, strb, _config, false);
                _objDefault.SaveIntegrationToAdditionalRepositories(cName, strb, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de boleto do documento {0} - Detalhes: {1}", key, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Builds two lines: a 00000 record with the versao attribute of retBoleto and the key,
        /// then a 10000 record with status and motivo. Example: versao 1.00 and status 100 give
        /// 00000;1.00;key followed by 10000;100;motivo.
        /// </summary>
        private string GetText(string xml, string key)
        {
            _log.Debug("Convertendo integração para formato texto");

            var strb = new StringBuilder();
            var doc = XDocument.Parse(xml);
            var versao = doc.FindElement("retBoleto").FindAttribute("versao").ValueOrDefault();
            var status = doc.FindElement("status").ValueOrDefault();
            var motivo = doc.FindElement("motivo").ValueOrDefault();

            strb.Append($"00000;{versao};{key}");
            strb.Append(Environment.NewLine);
            strb.Append($"10000;{status};{motivo}");

            return strb.ToString();
        }
    }
}
