/*
 * Writes the integration file for a DPEC return on a thread-pool worker queued by
 * DefaultIntegrationImpl.CallReturnDPEC. Execute takes the key from the shared
 * DefaultIntegrationImpl and uses its unprefixed digits for CNPJ, series and number. It then
 * either flattens the XML to a semicolon line or keeps it whole. The file goes to the CNPJ folder
 * from GetFolder, to the repository path when set, and to each additional repository, with no
 * time-zone rewrite on this path.
 */
using System;
using System.Text;
using Oblato.Parser;
using log4net;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;

namespace JalvaTec.NFe.DefaultIntegration
{
    public class ExecuteReturnDPEC
    {
        private DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnDPEC(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
        {
            _objDefault = objDefault;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        /// <summary>
        /// Runs with the return XML as value; any failure is logged with whatever key was read so
        /// far, and nothing more is written.
        /// </summary>
        public void Execute(Object value)
        {
            string key = string.Empty;

            try
            {
                StringBuilder sbData = new StringBuilder();

                // The key is kept as found, prefix included; the Substring offsets below are read
                // from the key without its prefix.
                key = _objDefault.GetKey(value.ToString());
                string digits = key.RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de DPEC do documento {0}", key);

                // Characters 6–19, 22–24 and 25–33 of the digits give CNPJ, series and number;
                // fewer than 34 digits throws and lands in the catch.
                string cnpj = digits.Substring(6, 14);
                string serie = digits.Substring(22, 3);
                string nfe = digits.Substring(25, 9);

                if (_config.FileType.Equals("txt"))
                    sbData.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    sbData.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameDPEC;
                // The generator and the log messages receive the key with its prefix, while the
                // folder lookup uses the digits.
                generator.Key = key;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                generator.Serie = serie;
                generator.Nota = nfe;

                string name = generator.Format();

                // RecordFile can run once for this folder, once for the repository path and once
                // per additional repository, so one return can produce several copies of the same
                // file.
                string folder = _objDefault.GetFolder(cnpj, serie, _config);
                _objDefault.RecordFile(folder, name, sbData, _config, false);

                if (!string.IsNullOrEmpty(_objDefault.RepositoryPath))
                    _objDefault.RecordFile(_objDefault.RepositoryPath, name, sbData, _config, false);

                _objDefault.SaveIntegrationToAdditionalRepositories(name, sbData, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de DPEC do documento {0} - Detalhes: {1}", key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Produces Id;tpAmb;verAplic;cStat;xMotivo;key;dhRegDPEC;nRegDPEC; with a semicolon after
        /// every field, the last included.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder sbData = new StringBuilder();

            XmlManipulation objManipulation = new XmlManipulation();

            string strInformation = xml.ToString();

            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "Id")).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "tpAmb")).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "verAplic")).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "cStat")).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "xMotivo")).Append(";");
            // This field holds GetKey's raw result with the prefix included, because
            // RemoveDocumentKeyPrefix is not applied here.
            sbData.Append(_objDefault.GetKey(strInformation)).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "dhRegDPEC")).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "nRegDPEC")).Append(";");

            return sbData.ToString();
        }
    }
}
