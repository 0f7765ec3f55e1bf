/*
 * Turns an EPEC return XML into a database integration row, running on a thread-pool thread queued
 * by DatabaseIntegrationImpl.CallReturnEPEC. Execute reads the document key first. It then
 * rewrites an event-style return (one containing infEvento) into the ERP EPEC layout and, when
 * configured, drops the offset from dhRegEPEC. For text-type integrations it flattens a retEPEC
 * into semicolon-separated fields. The row is inserted only if the shared connection check passes;
 * otherwise the integration is marked offline and the payload is saved under FilePath\EPEC.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using log4net;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Connector.DatabaseIntegration;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using Oblato.Parser;

namespace JalvaTec.NFe.DatabaseIntegration
{
    public class ExecuteReturnEPEC: IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnEPEC(IDatabaseIntegrationService s, DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            _objdb = o;
            _service = s;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        /// <summary>
        /// The value is the object handed to ThreadPool.QueueUserWorkItem, here the XML string.
        /// Every exception is caught and logged at the end, so nothing escapes the worker thread.
        /// </summary>
        public void Execute(Object value)
        {
            var documentKey = string.Empty;
            try
            {
                StringBuilder result = new StringBuilder();
                // The key is read from the XML as received, before any conversion, and is used
                // both in log lines and as the base of the fallback file name.
                documentKey = DatabaseIntegrationImpl.GetKey(value.ToString());
                _log.DebugFormat("Iniciando integração de EPEC do documento {0}", documentKey);


                int InsertId = 0;

                // The conversion runs before RemoveTimeZone and the text step, so both of those
                // work on the converted layout rather than on the raw event.
                if (value.ToString().Contains("infEvento"))
                    value = ConvertInfEventoToEPEC(value);

                value = RemoveTimeZone(value.ToString());

                if (_config.TypeFile.Equals("txt"))
                {
                    var xml = Convert.ToString(value);
                    // Semicolons in the XML become commas before GetText, because GetText uses ';'
                    // as its field separator; a value containing ';' would otherwise shift every
                    // later column.
                    result.Append((xml.IndexOf("<retEPEC") >= 0)
                        ? GetText(value.ToString().Replace(";", ","))
                        : xml);
                }
                else
                {
                    result.Append(value);
                }

                // IsConnected may itself run ProcessFiles synchronously the first time a check
                // succeeds, so pending files can be replayed before this insert. When it reports
                // no connection, InsertId stays 0 and the offline branch below is taken.
                if (_objdb.IsConnected(_config))
                    InsertId = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(result.ToString(),
                                                                                        0,
                                                                                        OutputKind.EPEC),
                                                                                        _config,
                                                                                        DBIntegrationType.Input);

                if (InsertId > 0)
                    _log.DebugFormat("Integração de EPEC do documento {0} inserida no BD", documentKey);
                else
                {
                    //Desativando integração para posterior ativação das integrações pendentes
                    _objdb.SetOffline(_config);
                    // SetOffline has just cleared the connection flag, so the next IsConnected
                    // call checks the database again and, on success, replays the folders scanned
                    // by ProcessFiles.
                    _log.DebugFormat("Não foi possível inserir a integração de EPEC do documento {0} no BD", documentKey);
                    string path = String.Concat(_config.FilePath, "\\EPEC");
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);
                    string fileName = uIO.VerifyAndDuplicateFile(path, documentKey, _config.TypeFile);
                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, path);
                    // The result of the write is only logged; a failed save is not retried here.
                    bool grava = uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + fileName, result.ToString(), Encoding.UTF8);
                    _log.DebugFormat((grava ? "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção" : "Falha ao salvar o arquivo {0} no diretório {1}"), fileName, path);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de EPEC do documento {0} - Detalhes: {1}", documentKey, HelperXml.FormatExceptionMsg(ex));
            }

        }

        private string RemoveTimeZone(string data)
        {
            // The tag is replaced as the exact text "<dhRegEPEC>value</dhRegEPEC>", so nothing
            // changes if the element carries attributes or is written differently.
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRegEPEC>"))
                {
                    XDocument oDoc = XDocument.Parse(data);
                    string strValue = oDoc.FindElement("dhRegEPEC").Value;
                    // DateTimeOffset.Parse parses with the current culture and keeps the clock
                    // time as written. The "s" pattern then writes it as yyyy-MM-ddTHH:mm:ss with
                    // no offset.
                    string _newValue = DateTimeOffset.Parse(strValue).DateTime.ToString("s");
                    data = data.Replace("<dhRegEPEC>" + strValue + "</dhRegEPEC>", "<dhRegEPEC>" + _newValue + "</dhRegEPEC>");
                }
            }

            return data;
        }

        private object ConvertInfEventoToEPEC(object value)
        {
            // Any occurrence of "chNFe" in the text selects the NF-e layout; everything else is
            // treated as a CT-e event and read through chCTe.
            XDocument xDoc = XDocument.Parse(value.ToString());

            string documentKey = string.Empty;
            string cnpj = string.Empty;
            string tpAmb = xDoc.FindElement("tpAmb").ValueOrDefault(); //Tipo de Ambiente.
            // When nProt is absent, a protocol of fifteen zeros is used so the ERP layout still
            // gets a value.
            string nProt = xDoc.FindElement("nProt").ValueOrNull() ?? "000000000000000";
            int cStat = Convert.ToInt32(xDoc.FindElement("cStat").ValueOrDefault());

            string valueConverted = string.Empty;

            if (value.ToString().Contains("chNFe"))
            {
                documentKey = xDoc.FindElement("chNFe").ValueOrDefault();
                // The CNPJ is not read from the XML; it is derived from the access key.
                cnpj = uUtil.GetCNPJFromDocumentKey(documentKey);
                valueConverted = HelperXml.GetEPECNFeXmlERP(documentKey, cStat, cnpj, tpAmb, nProt);

                if (xDoc.Document.ToString().Contains("<dadosAdic>"))
                {
                    // The dadosAdic element is copied as XML, with line breaks removed, just
                    // before the closing retEPECErp tag, which keeps the converted payload on one
                    // line.
                    valueConverted = valueConverted.Replace("</retEPECErp>", (xDoc.FindElement("dadosAdic").ToString().Replace("\n", "").Replace("\r", "")) + "</retEPECErp>");
                }
            }
            else
            {
                documentKey = xDoc.FindElement("chCTe").ValueOrDefault();
                cnpj = uUtil.GetCNPJFromDocumentKey(documentKey);
                // For CT-e, the event registration time dhRegEvento is passed on as the EPEC
                // registration time.
                string dhRegEPEC = xDoc.FindElement("dhRegEvento").ValueOrDefault();
                valueConverted = HelperXml.GetEPECCTeXmlERP(documentKey, cStat, cnpj, tpAmb, dhRegEPEC, nProt);
            }

            return valueConverted;
        }

        /// <summary>
        /// Converte a integracao de XML para texto.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns>Retorna a integracao no formato de texto.</returns>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            // The first line holds eight fields, each followed by ';', in fixed order: Id, tpAmb,
            // verAplic, cStat, xMotivo, key, dhRegEPEC, nRegEPEC. A field whose tag is absent
            // still keeps its slot, so the column positions stay fixed.
            var save = new StringBuilder();

            var xmlManipulation = new XmlManipulation();
            string xmlModified = xml.ToString();

            save.Append(xmlManipulation.TagSeekWithAttribute(xmlModified, "Id")).Append(";");
            save.Append(xmlManipulation.TagSeekWithAttribute(xmlModified, "tpAmb")).Append(";");
            save.Append(xmlManipulation.TagSeekWithAttribute(xmlModified, "verAplic")).Append(";");
            save.Append(xmlManipulation.TagSeekWithAttribute(xmlModified, "cStat")).Append(";");
            save.Append(xmlManipulation.TagSeekWithAttribute(xmlModified, "xMotivo")).Append(";");
            save.Append(DatabaseIntegrationImpl.GetKey(xmlModified).ToLower().RemoveDocumentKeyPrefix()).Append(";");
            save.Append(xmlManipulation.TagSeekWithAttribute(xmlModified, "dhRegEPEC")).Append(";");
            save.Append(xmlManipulation.TagSeekWithAttribute(xmlModified, "nRegEPEC")).Append(";");

            // The pending keys are searched without regard to case, and the XML is parsed only
            // when they are present. They go on a second line joined by ';' with no trailing
            // separator; for example, two pending keys A and B give "A;B".
            if (xmlModified.IndexOf("chNFePend", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                var xDoc = XDocument.Parse(xmlModified);
                var pendList = xDoc.FindElements("chNFePend").Select(pendKey => pendKey.Value).ToList();

                save.Append(Environment.NewLine);
                save.Append(string.Join(";", pendList));
            }

            return save.ToString();
        }
    }
}
