/*
 * Turns a cancellation return XML into an integration file and writes it on a thread-pool worker
 * queued by DefaultIntegrationImpl.CallReturnCancel. Execute reads the document key through the
 * shared DefaultIntegrationImpl and slices CNPJ, series and number out of it. It can strip the
 * time-zone offset from dhRecbto, then either flattens the XML into one semicolon line or keeps it
 * whole. The named file is saved through RecordFile to the CNPJ folder, to the repository path
 * when one is set, and to each additional repository.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Oblato.Parser;
using log4net;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;

namespace JalvaTec.NFe.DefaultIntegration
{
    public class ExecuteReturnCanc
    {
        private DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnCanc(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
        {
            _objDefault = objDefault;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        /// <summary>
        /// Runs on a pool thread with the return XML as value; any exception, such as a key shorter
        /// than 34 characters making Substring throw, is caught and logged, and nothing further is
        /// written.
        /// </summary>
        public void Execute(Object value)
        {
            string key = string.Empty;

            try
            {
                StringBuilder sbData = new StringBuilder();

                key = _objDefault.GetKey(value.ToString()).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de cancelamento do documento {0}", key);

                // The offsets follow the 44-digit access key: characters 6–19 are the issuer CNPJ,
                // 22–24 the series and 25–33 the document number.
                string cnpj = key.Substring(6, 14);
                string serie = key.Substring(22, 3);
                string nfe = key.Substring(25, 9);

                value = RemoveTimeZone(value.ToString());

                // Semicolons in the XML become commas before flattening, so they cannot split a
                // field of the semicolon-separated line.
                if (_config.FileType.Equals("txt"))
                    sbData.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    sbData.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameCanc;
                generator.Key = key;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                generator.Serie = serie;
                generator.Nota = nfe;

                string name = generator.Format();

                // When no specification matches the CNPJ, GetFolder returns an empty string and
                // RecordFile falls back to config.FilePath.
                string folder = _objDefault.GetFolder(cnpj, serie, _config);
                _objDefault.RecordFile(folder, name, sbData, _config, false);

                if (!string.IsNullOrEmpty(_objDefault.RepositoryPath))
                    _objDefault.RecordFile(_objDefault.RepositoryPath, name, sbData, _config, false);

                _objDefault.SaveIntegrationToAdditionalRepositories(name, sbData, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de cancelamento do documento {0} - Detalhes: {1}", key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// When RemoveTimeZone is set, dhRecbto is rewritten in the "s" pattern, so a value ending
        /// in -03:00 loses its offset and keeps its clock time; the swap is plain text, so only a
        /// bare &lt;dhRecbto&gt; tag is changed.
        /// </summary>
        private string RemoveTimeZone(string data)
        {
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRecbto>"))
                {
                    string nFetData = XDocument.Parse(data).FindElement("dhRecbto").Value;
                    string nFeDataToConvert = DateTimeOffset.Parse(nFetData).DateTime.ToString("s");
                    data = data.Replace("<dhRecbto>" + nFetData + "</dhRecbto>", "<dhRecbto>" + nFeDataToConvert + "</dhRecbto>");
                }
            }

            return data;
        }

        /// <summary>
        /// Builds one line Id;cStat;xMotivo;key;date;protocol;replaced key, with no semicolon after
        /// the last field.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder sbData = new StringBuilder();

            XmlManipulation objManipulation = new XmlManipulation();

            var key = _objDefault.GetKey(xml.ToString()).RemoveDocumentKeyPrefix();
            var cStat = objManipulation.TagSeekWithAttribute(xml.ToString(), "cStat");

            // When infCanc carries no Id, the field becomes "ID" followed by the stripped key.
            var idCanc = objManipulation.TagSeekAttribute(xml.ToString(), "infCanc", "Id");
            if (string.IsNullOrEmpty(idCanc.Trim()))
            {
                idCanc = "ID" + key;
            }
            sbData.Append(idCanc).Append(";");
            // A status of 11 is padded to the three-digit form 011, and every other status is
            // written as found.
            if (cStat.Equals("11"))
                sbData.Append("011").Append(";");
            else
                sbData.Append(cStat).Append(";");

            sbData.Append(objManipulation.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");
            sbData.Append(key).Append(";");
            // When dhRecbto is empty, the event registration time dhRegEvento fills the date field
            // instead.
            var dhRecbto = objManipulation.TagSeekWithAttribute(xml.ToString(), "dhRecbto");
            if (string.IsNullOrEmpty(dhRecbto.Trim()))
            {
                dhRecbto = objManipulation.TagSeekWithAttribute(xml.ToString(), "dhRegEvento");
            }

            sbData.Append(dhRecbto).Append(";");

            sbData.Append(objManipulation.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");

            // Concatenates chNFe2 and chCTe2, so whichever is present becomes the last field, and
            // the field stays empty when both are empty.
            var keyReplaced = objManipulation.TagSeekWithAttribute(xml.ToString(), "chNFe2") + objManipulation.TagSeekWithAttribute(xml.ToString(), "chCTe2");
            sbData.Append(keyReplaced.RemoveDocumentKeyPrefix());

            return sbData.ToString();
        }
    }
}
