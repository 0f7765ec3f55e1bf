/*
 * Writes the integration file for one event document. The key is read from the input XML, the
 * event registration time may be rewritten without its offset, and the result is stored as raw XML
 * or as one semicolon-separated line. The file name combines the configured event pattern with
 * slices of the key, the current time, and the event type and sequence number read from the XML.
 * The same file goes to the folder chosen by GetFolder, to the repository path when set, and to
 * the additional repositories. Failures inside Execute are logged with the key and swallowed.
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
using System.Xml.Linq;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnEvent
    {
        private DefaultIntegrationImpl _objDefault = null;
        private DefaultIntegrationVO _config = null;
        private ILog _log = null;

        public ExecuteReturnEvent(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                proFolder = (_objDefault.GetKey(value.ToString())).RemoveDocumentKeyPrefix();

                _log.DebugFormat("Iniciando integração de evento do documento {0}", proFolder);

                // Substring(start, length) takes 14 characters from position 6. The three slices
                // need a key of at least 34 characters; a shorter one throws and is logged with no
                // file written.
                string month = proFolder.Substring(6, 14);

                string serie = proFolder.Substring(22, 3);

                // Numero
                string nota = proFolder.Substring(25, 9);
                // The rewritten text replaces value here, so the txt conversion, the raw output
                // and the tpEvento and nSeqEvento lookups all see the offset-free time.
                value = RemoveTimeZone(value.ToString());

                if (_config.FileType.Equals("txt"))
                    document.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    document.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameEvent;
                generator.Key = proFolder;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                // Read from the full XML rather than from the txt conversion, so the file name is
                // the same whichever FileType is set.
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
                _log.ErrorFormat("Erro realizando integração de evento do documento {0} - Detalhes: {1}", proFolder, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// With RemoveTimeZone set, rewrites dhRegEvento in the sortable "s" form, which has no
        /// offset, so "2020-01-02T10:00:00-03:00" keeps its clock time with the offset dropped.
        /// </summary>
        private string RemoveTimeZone(string data)
        {
            if (_config.RemoveTimeZone)
            {
                // The substring test skips parsing when the element is absent. In that case, or
                // with RemoveTimeZone off, the text comes back unchanged. A parse error here
                // throws and is caught in Execute.
                if (data.Contains("<dhRegEvento>"))
                {
                    var dhEmi = XDocument.Parse(data).FindElement("dhRegEvento").Value;
                    var newDhEmi = DateTimeOffset.Parse(dhEmi).DateTime.ToString("s");
                    // string.Replace swaps every occurrence of this exact opening tag, value and
                    // closing tag.
                    data = data.Replace($"<dhRegEvento>{dhEmi}</dhRegEvento>", $"<dhRegEvento>{newDhEmi}</dhRegEvento>");
                }
            }

            return data;
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder document = new StringBuilder();
            XmlManipulation manipulation = new XmlManipulation();
            // Unlike in Execute, this key keeps whatever prefix GetKey returns, because
            // RemoveDocumentKeyPrefix is not applied here.
            string key = _objDefault.GetKey(xml.ToString());
            // Ten fields come before the optional part, and each of them is followed by a
            // semicolon.
            document.Append(manipulation.TagSeekAttribute(xml.ToString(), "infEvento ", "Id")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "tpAmb")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "verAplic")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "cOrgao")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "cStat")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "xMotivo")).Append(";");
            document.Append(key).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "tpEvento")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "xEvento")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "nSeqEvento")).Append(";");

            // Request for information when the event is not MDfe or CTe
            if (!xml.ToString().Contains("chMDFe") && !xml.ToString().Contains("chCTe"))
            {
                // The check above is a plain substring test over the whole text. If either key
                // name appears anywhere, even inside an element value, these two fields are
                // dropped.
                document.Append(manipulation.TagSeek(xml.ToString(), "CNPJDest")).Append(";");
                document.Append(manipulation.TagSeek(xml.ToString(), "emailDest")).Append(";");
            }

            document.Append(manipulation.TagSeek(xml.ToString(), "dhRegEvento")).Append(";");
            document.Append(manipulation.TagSeek(xml.ToString(), "nProt")).Append(";");
            // chNFe2 has no trailing separator, so a separator is written before the CCe field
            // appended below.
            document.Append(manipulation.TagSeek(xml.ToString(), "chNFe2"));

            if (xml.ToString().Contains("<CampoAdicional>"))
            {
                // With CampoAdicional present, the line gains CCe and Motivo and ends in a
                // separator, e.g. "...;nProt;chNFe2;CCe;Motivo;". Without it, the line ends at
                // chNFe2.
                document.Append(";").Append(manipulation.TagSeek(xml.ToString(), "CCe")).Append(";");
                document.Append(manipulation.TagSeek(xml.ToString(), "Motivo")).Append(";");
            }

            return document.ToString();
        }
    }
}
