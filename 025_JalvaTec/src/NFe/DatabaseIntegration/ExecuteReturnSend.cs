/*
 * Takes one returned document as text, optionally rewrites its dhRecbto without a time zone,
 * optionally turns it into a semicolon-delimited record, and inserts it into the integration
 * database as a Send output. If the connection check fails or the insert returns zero, the
 * connection is marked offline and the content is written to an "Envio" subfolder of the
 * configured path for later insertion, with one retry. Any exception is logged with the document
 * key and swallowed, so the caller never sees a failure.
 */
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using log4net;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.NFe.DatabaseIntegration
{
    #region Processo de execução de retorno
    /// <summary>
    /// Executa os integradores para cada arquivo
    /// </summary>
    public class ExecuteReturnSend : IExecute
    {

        /// <summary>
        /// Gives the connection check before the insert and is switched offline whenever the insert
        /// does not happen.
        /// </summary>
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="s">Serviço que execua as transações</param>
        /// <param name="o">Objeto de conexões</param>
        /// <param name="config">Configurações</param>
        public ExecuteReturnSend(IDatabaseIntegrationService s, DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            _objdb = o;
            _service = s;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        /// <summary>
        /// Executa a inserção de um XML de documento
        /// </summary>
        /// <param name="value">Documento XML</param>
        public void Execute(Object value)
        {
            // Set before the try so the catch block can log it even when key extraction itself
            // throws.
            string currentKey = string.Empty;
            try
            {
                StringBuilder sbxmlreturn = new StringBuilder();
                // The key is read from the untouched input; it also names the fallback file.
                currentKey = DatabaseIntegrationImpl.GetKey(value.ToString());
                _log.DebugFormat("Iniciando integração de envio do documento {0}", currentKey);
                value = this.RemoveTimeZone(value.ToString());

                // Compared case-sensitively; any other TypeFile value stores the content
                // unchanged.
                if (_config.TypeFile.Equals("txt"))
                {
                    string v = Convert.ToString(value);
                    // Only content with an infProt element is converted. Semicolons become commas
                    // first so no field value can add a separator to the record.
                    sbxmlreturn.Append(v.IndexOf("<infProt") >= 0 ? GetText(value.ToString().Replace(";", ",")) : v);
                }
                else
                    sbxmlreturn.Append(value);

                // Stays 0 when not connected, which sends control into the offline branch just
                // like a failed insert.
                int ReturnExit = 0;
                if (_objdb.IsConnected(_config))
                    ReturnExit = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sbxmlreturn.ToString(), 0, OutputKind.Send), _config, DBIntegrationType.OutPut);

                if (ReturnExit > 0)
                    _log.DebugFormat("Integração de envio do documento {0} inserida no BD", currentKey);
                else
                {
                    _objdb.SetOffline(_config);
                    _log.DebugFormat("Não foi possível inserir a integração de envio do documento {0} no BD", currentKey);
                    // Built with a backslash separator appended to FilePath.
                    string folderReturn = _config.FilePath + "\\Envio";
                    if (!System.IO.Directory.Exists(folderReturn))
                        System.IO.Directory.CreateDirectory(folderReturn);

                    string finalfile = uIO.VerifyAndDuplicateFile(folderReturn, currentKey, _config.TypeFile);
                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", finalfile, folderReturn);
                    bool retorno = uIO.WriteFile(uIO.VerifyAndCreateFolder(folderReturn) + finalfile, sbxmlreturn.ToString(), Encoding.UTF8);

                    if (!retorno)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", finalfile, folderReturn);
                        // One retry only; if the second write also fails, the result is just
                        // logged and nothing further is attempted.
                        Thread.Sleep(100);
                        retorno = uIO.WriteFile(uIO.VerifyAndCreateFolder(folderReturn) + finalfile, sbxmlreturn.ToString(), Encoding.UTF8);
                        _log.DebugFormat(!retorno ? "Falha ao salvar o arquivo {0} no diretório {1}" : "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção", finalfile, folderReturn);
                    }
                    else
                        _log.DebugFormat("Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção", finalfile, folderReturn);
                }
            }
            catch (Exception ex)
            {
                // Swallowed here, so a parse or I/O failure for one document does not stop the
                // caller.
                _log.ErrorFormat("Erro realizando integração de envio do documento {0} - Detalhes: {1}", currentKey, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Only the first dhRecbto is read, and the text is swapped by exact match, so the original
        /// value must appear literally as "&lt;dhRecbto&gt;value&lt;/dhRecbto&gt;". The "s" format
        /// drops the offset: "2020-05-04T10:15:30-03:00" is written as "2020-05-04T10:15:30",
        /// whatever the machine's zone.
        /// </summary>
        private String RemoveTimeZone(String data)
        {
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRecbto>"))
                {
                    // Parses the whole text, so content that is not well-formed XML throws and
                    // ends in the catch block of Execute.
                    String docTime = XDocument.Parse(data).FindElement("dhRecbto").Value;
                    String dateStr = DateTimeOffset.Parse(docTime).DateTime.ToString("s");
                    data = data.Replace("<dhRecbto>" + docTime + "</dhRecbto>", "<dhRecbto>" + dateStr + "</dhRecbto>");
                }
            }
            return data;
        }

        /// <summary>
        /// Produces one record in a fixed field order ending with cMsg and xMsg; the last field has
        /// no trailing separator.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            StringBuilder sb = new StringBuilder();
            XmlManipulation xmlM = new XmlManipulation();
            string currentKey = DatabaseIntegrationImpl.GetKey(xml.ToString());
            string cStat = xmlM.TagSeekWithAttribute(xml.ToString(), "cStat");

            //Montando registro
            sb.Append(xmlM.TagSeekAttribute(xml.ToString(), "infProt", "Id")).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "tpAmb")).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "verAplic")).Append(";");
            sb.Append(currentKey).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "dhRecbto")).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "digVal")).Append(";");
            // Pads cStat "10" to "010"; any other value, such as "100", is written as read.
            if (cStat.Equals("10")) sb.Append("010").Append(";");
            else sb.Append(cStat).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "tpEmis")).Append(";");
            // Both tags are looked up and joined into a single field, so either document type
            // fills the same position.
            string chave = xmlM.TagSeekWithAttribute(xml.ToString(), "chNFe2") + xmlM.TagSeekWithAttribute(xml.ToString(), "chCTe2");
            sb.Append(chave).Append(";");
            // Added only when the text occurs anywhere in the input, so the record has 14 fields
            // with it and 13 without, and readers must accept both.
            if (xml.ToString().Contains("SegCodBarra")) sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "SegCodBarra")).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "cMsg")).Append(";");
            sb.Append(xmlM.TagSeekWithAttribute(xml.ToString(), "xMsg"));
            return sb.ToString();
        }
    }
    #endregion
}
