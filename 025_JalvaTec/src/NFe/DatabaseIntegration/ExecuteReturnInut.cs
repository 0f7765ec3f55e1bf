/*
 * Stores an inutilização return, identified by the number range it covers rather than by a
 * document key. GetKey builds that id from cUF, CNPJ, mod, serie and the start and end numbers.
 * Execute logs the id, optionally normalizes dhRecbto through RemoveTimeZone, and with a "txt"
 * configuration flattens XML containing <infInut into a ';'-separated line through GetText.
 * Insertion happens only while connected. Otherwise, or on a result of 0 or less, the
 * configuration is marked offline and the content is saved under Inutilizacao, named after the id.
 * Exceptions are logged with the id and swallowed.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System.Xml.Linq;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Util.Log;
using JalvaTec.Util;
using log4net;

namespace JalvaTec.NFe.DatabaseIntegration
{
    public class ExecuteReturnInut : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnInut(IDatabaseIntegrationService s, DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log =  LogFactory.Instance.GetLogger( LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            string id = string.Empty;

            try
            {
                StringBuilder tmp = new StringBuilder();

                // The id is taken from the untouched value before RemoveTimeZone runs; dhRecbto is
                // not one of its parts, so this order does not change it.
                id = GetKey(value.ToString());

                _log.DebugFormat("Iniciando integração de inutilização ID {0}", id);

                value = RemoveTimeZone(value.ToString());

                if (_config.TypeFile.Equals("txt"))
                {
                    String teste = Convert.ToString(value);
                    // Semicolons become commas so that values cannot add fields to GetText's
                    // output.
                    tmp.Append(teste.IndexOf("<infInut") >= 0 ? GetText(value.ToString().Replace(";", ",")) : teste);
                }
                else
                {
                    tmp.Append(value);
                }

                int result = 0;
                if (_objdb.IsConnected(_config))
                    result = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(tmp.ToString(), 0, OutputKind.Nullify), _config, JalvaTec.Services.DAO.DBIntegrationType.Input);

                if (result > 0)
                {
                    _log.DebugFormat("Integração de inutilização ID {0} inserida no BD", id);
                }
                else
                {
                    _objdb.SetOffline(_config);

                    _log.DebugFormat("Não foi possível inserir a integração de inutilização ID {0} no BD", id);

                    string path = string.Format("{0}\\Inutilizacao", _config.FilePath);

                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    // The range id, not a document key, names the fallback file.
                    string fileName = uIO.VerifyAndDuplicateFile(path, id, _config.TypeFile);

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);

                    bool isWrite = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, tmp.ToString(), Encoding.UTF8);

                    _log.DebugFormat(isWrite ?
                        "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção"
                        : "Falha ao salvar o arquivo {0} no diretório {1}"
                        , fileName, path);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de inutilização ID {0} - Detalhes: {1}", id, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// When enabled and a literal &lt;dhRecbto&gt; start tag is present, parses the whole
        /// payload as XML, keeps the clock time and drops the offset in sortable form. For example,
        /// "2021-01-02T08:15:00-02:00" becomes "2021-01-02T08:15:00". The replace matches the exact
        /// element text, and a payload that is not valid XML throws into Execute's catch.
        /// </summary>
        private string RemoveTimeZone(string data)
        {
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRecbto>"))
                {
                    string dhRecbto = XDocument.Parse(data).FindElement("dhRecbto").Value;
                    string dhRecbtoConvertido = DateTimeOffset.Parse(dhRecbto).DateTime.ToString("s");
                    data = data.Replace("<dhRecbto>" + dhRecbto + "</dhRecbto>", "<dhRecbto>" + dhRecbtoConvertido + "</dhRecbto>");
                }
            }
            return data;
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder tmp = new StringBuilder();
            XmlManipulation serviceXmlManipulation = new XmlManipulation();

            // Fields in order, each ending in ';': infInut Id, tpAmb, verAplic, cStat, xMotivo,
            // cUF, ano, CNPJ, mod, serie, start number, end number, dhRecbto, nProt.
            tmp.Append(serviceXmlManipulation.TagSeekAttribute(xml.ToString(), @"infInut", "Id")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "tpAmb")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "verAplic")).Append(";");

            string cStat = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "cStat");
            // A cStat of exactly "12" is written as "012"; other values pass through unchanged.
            if (cStat.Equals("12"))
                tmp.Append("012").Append(";");
            else
                tmp.Append(cStat).Append(";");

            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "cUF")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "ano")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "CNPJ")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "mod")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "serie")).Append(";");

            // nNFIni is tried first, then nCTIni when that lookup returns null or empty; the end
            // number and GetKey use the same fallback.
            string nNFIni = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFIni");
            if (string.IsNullOrEmpty(nNFIni))
            {
                nNFIni = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTIni");
            }
            tmp.Append(nNFIni).Append(";");

            string nNFFin = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFFin");
            if (string.IsNullOrEmpty(nNFFin))
            {
                nNFFin = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTFin");
            }
            tmp.Append(nNFFin).Append(";");

            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "dhRecbto")).Append(";");
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");

            return tmp.ToString();
        }

        /// <summary>
        /// Concatenates cUF, CNPJ, mod, serie, start and end number with no separators. For
        /// example, "35", "12345678000195", "55", "1", "100" and "120" give
        /// "3512345678000195551100120". Field boundaries cannot be recovered from the result, ano
        /// is not included, and missing values add nothing, so the id can be shorter or empty.
        /// </summary>
        private string GetKey(object xml)
        {
            StringBuilder tmp = new StringBuilder();
            XmlManipulation serviceXmlManipulation = new XmlManipulation();

            string nNFIni = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFIni");
            if (string.IsNullOrEmpty(nNFIni))
            {
                nNFIni = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTIni");
            }

            string nNFFin = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFFin");
            if (string.IsNullOrEmpty(nNFFin))
            {
                nNFFin = serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTFin");
            }

            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "cUF"));
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "CNPJ"));
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "mod"));
            tmp.Append(serviceXmlManipulation.TagSeekWithAttribute(xml.ToString(), "serie"));
            tmp.Append(nNFIni);
            tmp.Append(nNFFin);

            return tmp.ToString();
        }
    }
}
