/*
 * Writes the authorization return of a sent document as an integration file. Execute reads the
 * access key with GetKey and slices the CNPJ, series and number from it. Before output it may
 * blank the digVal content and strip the time zone from dhRecbto. For txt the XML becomes one
 * semicolon-separated line through GetText; otherwise it is written as is. The file is named from
 * the send pattern and recorded in the per-CNPJ folder, the repository path when set and the
 * additional repositories.
 */
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;
using System.Xml.Linq;
using JalvaTec.Util;

namespace JalvaTec.NFe.DefaultIntegration
{
    public class ExecuteReturnSend
    {
        private DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private log4net.ILog _log;

        public ExecuteReturnSend(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                // The key is taken from the untouched XML, before digVal or dhRecbto are changed.
                key = _objDefault.GetKey(value.ToString());

                _log.DebugFormat("Iniciando integração de envio do documento {0}", key);

                var cnpj = key.Substring(6, 14);
                var serie = key.Substring(22, 3);
                var nota = key.Substring(25, 9);

                // When the configuration excludes the digest value, its content is cut out but an
                // empty digVal element is kept.
                if (!_config.HaveDigVal)
                {
                    XmlManipulation xmlmanip = new XmlManipulation(value.ToString());
                    value = xmlmanip.XMLBase.Replace("<digVal>" + xmlmanip.TagSeek("digVal") + "</digVal>", "<digVal></digVal>");
                }

                // Changes dhRecbto only when the flag is on and the element exists. Its text is
                // then replaced with the sortable clock time without offset.
                value = RemoveTimeZone(value.ToString());

                if (_config.FileType.Equals("txt"))
                    strb.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    strb.Append(value);

                var nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = _config.PatternFileNameEnv;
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
                _log.ErrorFormat("Erro realizando integração de envio do documento {0} - Detalhes: {1}", key, ex.FormatExceptionMsg());
            }
        }

        private string RemoveTimeZone(string data)
        {
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRecbto>"))
                {
                    var node = XDocument.Parse(data).FindElement("dhRecbto");
                    var nodeValue = node.Value;

                    var newValue = DateTimeOffset.Parse(nodeValue).DateTime.ToString("s");

                    data = data.Replace($"<dhRecbto>{nodeValue}</dhRecbto>", $"<dhRecbto>{newValue}</dhRecbto>");
                }
            }

            return data;
        }

        /// <summary>
        /// Field order is the infProt Id, tpAmb, verAplic, key, dhRecbto, nProt, digVal, cStat,
        /// xMotivo, tpEmis, the second key, the optional SegCodBarra, cMsg and xMsg. There is no
        /// semicolon after the last field.
        /// </summary>
        private string GetText(Object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            var strb = new StringBuilder();
            var xmlManipulation = new XmlManipulation();

            // GetKey runs again, this time on the comma-converted text.
            var key = _objDefault.GetKey(xml.ToString());

            var codStatus = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "cStat");

            strb.Append(xmlManipulation.TagSeekAttribute(xml.ToString(), "infProt", "Id")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "tpAmb")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "verAplic")).Append(";");
            strb.Append(key).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "dhRecbto")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "digVal")).Append(";");

            // Status 10 is written as 010; others are written as read.
            if (codStatus.Equals("10"))
                strb.Append("010").Append(";");
            else
                strb.Append(codStatus).Append(";");

            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "tpEmis")).Append(";");

            // The three tags are concatenated, so the column holds whichever of them the return
            // has, or nothing.
            var chave = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chNFe2") + xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chCTe2") + xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chMDFe2");

            strb.Append(chave).Append(";");

            // SegCodBarra adds a column only when the tag text appears, so lines with and without
            // it differ in column count.
            if(xml.ToString().Contains("SegCodBarra"))
                strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "SegCodBarra")).Append(";");

            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "cMsg")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "xMsg"));

            return strb.ToString();
        }
    }
}
