/*
 * Records print status for a document in the database, or in a file under the Impressao folder
 * when the insert cannot be done. Execute accepts a PrintVO, which it renders through GetText as a
 * ';'-separated line or through GetXml as an <Impressão> XML fragment, depending on TypeFile. Any
 * other object's text is stored as is. The key for logging and file naming comes from the PrintVO
 * or is cut out of that text. No connection or a result of 0 or less marks the configuration
 * offline and writes the content to disk, and exceptions are only logged.
 */
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;
using log4net;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using IO = System.IO;

namespace JalvaTec.NFe.DatabaseIntegration
{
    public class ExecuteReturnPrint : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnPrint(IDatabaseIntegrationService s, DatabaseIntegrationImpl o, DatabaseIntegrationVO config)
        {
            this._objdb = o;
            this._service = s;
            this._config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            string chave = string.Empty;
            try
            {
                StringBuilder tmp = new StringBuilder();
                Int32 result = 0;

                if (value is PrintVO)
                {
                    PrintVO reqPrint = (PrintVO)value;
                    chave = reqPrint.Key.RemoveDocumentKeyPrefix();
                    tmp.Append(_config.TypeFile.Equals("txt") ? GetText(reqPrint) : GetXml(reqPrint));
                }
                else
                {
                    // For raw text without an <Impressão> element, the key is everything before
                    // the first ';'. With one, the key is the 44 characters after "<chave>", which
                    // is 7 characters long. A shorter tail throws and is caught below.
                    if (value.ToString().IndexOf("<Impressão>").Equals(-1))
                    {
                        String[] fim = value.ToString().Split(';');
                        chave = fim[0];
                    }
                    else
                        chave = value.ToString().Substring(value.ToString().IndexOf("<chave>") + 7, 44);

                    // Raw text is stored unchanged whatever TypeFile says; only PrintVO input is
                    // converted.
                    tmp.Append(value.ToString());
                }

                _log.DebugFormat("Iniciando integração de impressão do documento {0}", chave);
               
                if (_objdb.IsConnected(_config))
                    result = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(tmp.ToString(), 0, OutputKind.Print), _config, JalvaTec.Services.DAO.DBIntegrationType.Input);

                if (result > 0)
                {
                    _log.DebugFormat("Integração de impressão do documento {0} inserida no BD", chave);
                }
                else
                {
                    _objdb.SetOffline(_config);
                    
                    _log.DebugFormat("Não foi possível inserir a integração de impressão do documento {0} no BD", chave);

                    string path = _config.FilePath + "\\Impressao";

                    if (!IO.Directory.Exists(path))
                        IO.Directory.CreateDirectory(path);

                    string fileName = uIO.VerifyAndDuplicateFile(path, chave, _config.TypeFile);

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
                _log.ErrorFormat("Erro realizando integração de impressão do documento {0} - Detalhes: {1}", chave, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Produces key;status;status text;tpImp;tpImp text;tpOp;tpOp text; with a trailing
        /// separator. For example, Printed true, TpImp 1 and TpOp 2 give
        /// "KEY;1;Impresso;1;Impressao Normal;2;Resultado da impressão física;". A TpImp outside 1,
        /// 2 and 4 to 8, or a TpOp other than 1 or 2, adds nothing and leaves fewer fields.
        /// </summary>
        private string GetText(PrintVO print)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder tmp = new StringBuilder();

            tmp.Append(print.Key.RemoveDocumentKeyPrefix()).Append(";");
            tmp.Append(print.Printed ? "1;Impresso" : "0;Não Impresso").Append(";");

            switch (print.TpImp)
            {
                case 1: tmp.Append("1;Impressao Normal;"); break;
                // The MDFe and CTe checks test print.Key as given, not the prefix-stripped key
                // written at the start of the line.
                case 2: tmp.Append(print.Key.Contains("MDFe") ? "2;Impressao Contingencia MDF-e;" : "2;Impressao Contingencia OFFLINE;"); break;
                case 4: tmp.Append(print.Key.Contains("CTe") ? "4;Impressao Contingencia EPEC;" : "4;Impressao Contingencia DPEC/EPEC;"); break;
                case 5: tmp.Append("5;Impressao Contingencia FSDA;"); break;
                case 6: tmp.Append("6;Impressao Contingencia SVC-AN;"); break;
                case 7: tmp.Append("7;Impressao Contingencia SVC-RS;"); break;
                case 8: tmp.Append("8;Impressao Contingencia SVC-SP;"); break;
            }

            switch (print.TpOp)
            {
                case 1: tmp.Append("1;Solicitação/Automatização de impressão;"); break;
                case 2: tmp.Append("2;Resultado da impressão física;"); break;
            }

            return tmp.ToString();
        }

        private string GetXml(PrintVO print)
        {
            _log.Debug("Convertendo integração para formato xml");

            StringBuilder tmp = new StringBuilder();

            // Builds one line of <Impressão> holding chave, status, statusDesc, tpImp, tpImpDesc,
            // tpOp and tpOpDesc. Execute's raw-text path recognizes this form by <Impressão> and
            // <chave>.
            tmp.Append("<Impressão>");
            tmp.Append("<chave>").Append(print.Key.RemoveDocumentKeyPrefix()).Append("</chave>");
            tmp.Append("<status>").Append((print.Printed ? "1" : "0")).Append("</status>");
            tmp.Append("<statusDesc>").Append(print.Printed ? "Impresso" : "Não Impresso").Append("</statusDesc>");
            tmp.Append("<tpImp>").Append(print.TpImp.ToString()).Append("</tpImp>");

            string tpImpDesc = string.Empty;

            // Uses the same tpImp texts as GetText. An unlisted TpImp leaves tpImpDesc empty while
            // tpImp still carries the number.
            switch (print.TpImp)
            {
                case 1: tpImpDesc = "Impressao Normal"; break;
                case 2: tpImpDesc = print.Key.Contains("MDFe") ? "Impressao Contingencia MDF-e" : "Impressao Contingencia OFFLINE"; break;
                case 4: tpImpDesc = print.Key.Contains("CTe") ? "Impressao Contingencia EPEC" : "Impressao Contingencia DPEC/EPEC"; break;
                case 5: tpImpDesc = "Impressao Contingencia FSDA"; break;
                case 6: tpImpDesc = "Impressao Contingencia SVC-AN"; break;
                case 7: tpImpDesc = "Impressao Contingencia SVC-RS"; break;
                case 8: tpImpDesc = "Impressao Contingencia SVC-SP"; break;
            }

            tmp.Append("<tpImpDesc>").Append(tpImpDesc).Append("</tpImpDesc>");
            tmp.Append("<tpOp>").Append(print.TpOp.ToString()).Append("</tpOp>");
            // Any TpOp other than 1 gets the second description here, whereas GetText writes
            // nothing for values outside 1 and 2.
            tmp.Append("<tpOpDesc>").Append((print.TpOp.Equals(1) ? "Solicitação/Automatização de impressão" : "Resultado da impressão física")).Append("</tpOpDesc>");

            tmp.Append("</Impressão>");

            return tmp.ToString();
        }
    }
}
