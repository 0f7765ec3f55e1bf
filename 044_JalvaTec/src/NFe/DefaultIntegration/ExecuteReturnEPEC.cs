/*
 * Writes the integration file for an EPEC return on a thread-pool worker queued by
 * DefaultIntegrationImpl.CallReturnEPEC. Execute reads the key from the incoming XML. When that
 * XML holds an infEvento, ConvertInfEventoToEPEC first rebuilds it into the ERP EPEC document. The
 * result may have the dhRegEPEC offset stripped, is flattened to a semicolon line or kept whole,
 * and is saved through RecordFile to the CNPJ folder, the repository path when set, and each
 * additional repository.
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
    public class ExecuteReturnEPEC
    {
        private DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private ILog _log;


        public ExecuteReturnEPEC(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
        {
            _objDefault = objDefault;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        /// <summary>
        /// Runs with the return XML as value; failures, including XML parse errors and short keys,
        /// are caught and logged with the key read so far.
        /// </summary>
        public void Execute(Object value)
        {
            string key = string.Empty;

            try
            {
                StringBuilder sbData = new StringBuilder();
                // The key is read before any conversion, so it comes from the original event XML
                // rather than from the rebuilt document.
                key = _objDefault.GetKey(value.ToString()).RemoveDocumentKeyPrefix();

                if (value.ToString().Contains("infEvento"))
                    value = ConvertInfEventoToEPEC(value);

                _log.DebugFormat("Iniciando integração de EPEC do documento {0}", key);

                // Characters 6–19, 22–24 and 25–33 of the stripped key are CNPJ, series and
                // number; a shorter key throws into the catch.
                string cnpj = key.Substring(6, 14);
                string serie = key.Substring(22, 3);
                string nfe = key.Substring(25, 9);

                // This runs after the conversion, so it acts on whichever document is about to be
                // written, converted or not.
                value = RemoveTimeZone(value.ToString());

                // Semicolons become commas first, so they cannot split a field of the
                // semicolon-separated line.
                if (_config.FileType.Equals("txt"))
                    sbData.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    sbData.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameEPEC;
                generator.Key = key;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                generator.Serie = serie;
                generator.Nota = nfe;

                string name = generator.Format();

                string folder = _objDefault.GetFolder(cnpj, serie, _config);
                _objDefault.RecordFile(folder, name, sbData, _config, false);

                if (!string.IsNullOrEmpty(_objDefault.RepositoryPath))
                    _objDefault.RecordFile(_objDefault.RepositoryPath, name, sbData, _config, false);

                _objDefault.SaveIntegrationToAdditionalRepositories(name, sbData, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de EPEC do documento {0} - Detalhes: {1}", key, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// When RemoveTimeZone is set, the first dhRegEPEC value is reformatted to the sortable "s"
        /// pattern, e.g. 2019-03-01T10:00:00-03:00 becomes 2019-03-01T10:00:00, its own clock time.
        /// The value is swapped by plain text, so the tag must appear exactly as &lt;dhRegEPEC&gt;
        /// with no attributes.
        /// </summary>
        private string RemoveTimeZone(string data)
        {
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRegEPEC>"))
                {
                    string epecDateProp = XDocument.Parse(data).FindElement("dhRegEPEC").Value;
                    string epecDateToConvert = DateTimeOffset.Parse(epecDateProp).DateTime.ToString("s");
                    data = data.Replace("<dhRegEPEC>" + epecDateProp + "</dhRegEPEC>", "<dhRegEPEC>" + epecDateToConvert + "</dhRegEPEC>");
                }
            }

            return data;
        }

        /// <summary>
        /// Metodo responsável por converter infEvento para o retorno EPEC do ERP.
        /// </summary>
        /// <param name="value">Documento com infEvento.</param>
        /// <returns>Documento EPEC para o ERP</returns>
        private Object ConvertInfEventoToEPEC(Object value)
        {
            // Parses the event and collects tpAmb, nProt and cStat, then branches on the raw text:
            // any occurrence of chNFe selects the NF-e builder, and anything else selects the CT-e
            // builder with dhRegEvento.
            XDocument infEvento = XDocument.Parse(value.ToString());

            string chAut = string.Empty;
            string digest = string.Empty;
            string tpAmb = infEvento.FindElement("tpAmb").ValueOrDefault();
            // A missing nProt becomes fifteen zeros, so the builders never receive null for the
            // protocol.
            string nProt = infEvento.FindElement("nProt").ValueOrNull() ?? "000000000000000";
            int cStat = Convert.ToInt32(infEvento.FindElement("cStat").ValueOrDefault());
            string response = string.Empty;

            if (value.ToString().Contains("chNFe"))
            {
                chAut = infEvento.FindElement("chNFe").ValueOrDefault();
                // The CNPJ read from the access key is passed to the builder as its third
                // argument.
                digest = uUtil.GetCNPJFromDocumentKey(chAut);
                response = HelperXml.GetEPECNFeXmlERP(chAut, cStat, digest, tpAmb, nProt);

                // For NF-e, the dadosAdic element is serialized with its line breaks removed and
                // inserted before each closing retEPECErp tag of the built response.
                if (infEvento.Document.ToString().Contains("<dadosAdic>"))
                {
                    response = response.Replace("</retEPECErp>", infEvento.FindElement("dadosAdic").ToString().Replace("\n", "").Replace("\r", "") + "</retEPECErp>");
                }
            }
            else
            {
                chAut = infEvento.FindElement("chCTe").ValueOrDefault();
                digest = uUtil.GetCNPJFromDocumentKey(chAut);
                string dhRegEvento = infEvento.FindElement("dhRegEvento").ValueOrDefault();
                response = HelperXml.GetEPECCTeXmlERP(chAut, cStat, digest, tpAmb, dhRegEvento, nProt);
            }

            return response;
        }

        /// <summary>
        /// Produces Id;tpAmb;verAplic;cStat;xMotivo;key;dhRegEPEC;nRegEPEC; and adds a second line
        /// when pending keys exist.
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
            // The key is lower-cased before the prefix is removed, so prefix removal works on the
            // lower-case text.
            sbData.Append(_objDefault.GetKey(strInformation).ToLower().RemoveDocumentKeyPrefix()).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "dhRegEPEC")).Append(";");
            sbData.Append(objManipulation.TagSeekWithAttribute(strInformation, "nRegEPEC")).Append(";");

            // A case-insensitive check gates the parse; every chNFePend value is then listed on a
            // new line joined by semicolons with no trailing separator, so two pending keys give
            // key1;key2.
            if (strInformation.IndexOf("chNFePend", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                var xDocument = XDocument.Parse(strInformation);

                var pendingKeyList = xDocument.FindElements("chNFePend").Select(pendKey => pendKey.Value).ToList();

                sbData.Append(Environment.NewLine);

                sbData.Append(string.Join(";", pendingKeyList));
            }

            return sbData.ToString();
        }
    }
}
