/*
 * Turns a print status record into an integration file. Execute casts its argument to PrintVO,
 * strips the key prefix and slices the CNPJ, series and number from the key. Depending on the
 * configured file type, it then writes either one semicolon-separated line or a small XML element.
 * Both formats carry the printed status, the print type TpImp and the operation TpOp with fixed
 * descriptions. The output is recorded under a name built from the print pattern, in the per-CNPJ
 * folder, the repository path when set and the additional repositories.
 */
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;

namespace JalvaTec.NFe.DefaultIntegration
{
    public class ExecuteReturnPrint
    {
        private DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private log4net.ILog _log;

        public ExecuteReturnPrint(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                // A value that is not a PrintVO throws here and is only logged.
                var print = (PrintVO)value;

                key = print.Key;

                _log.DebugFormat("Iniciando integração de impressão do documento {0}", key);

                // The key is logged before its prefix is removed. Slicing and the file name use
                // the stripped key, while the MDFe and CTe checks below look at the unstripped
                // print.Key.
                key = key.RemoveDocumentKeyPrefix();

                var cnpj = key.Substring(6, 14);
                var serie = key.Substring(22, 3);
                var nota = key.Substring(25, 9);

                // Text layout is key;status;statusDesc;tpImp;tpImpDesc;tpOp;tpOpDesc; with a
                // trailing semicolon. Example: a printed record with TpImp 1 and TpOp 2 gives
                // key;1;Impresso;1;Impressao Normal;2;Resultado da impressão física;.
                if (_config.FileType.Equals("txt"))
                {
                    _log.Debug("Convertendo integração para formato texto");

                    strb.Append(key).Append(";");

                    strb.Append(print.Printed ? "1;Impresso" : "0;Não Impresso").Append(";");

                    // A TpImp value with no case here, such as 3, appends nothing, so that line
                    // has two fewer fields.
                    switch (print.TpImp)
                    {
                        case 1:
                            strb.Append("1;Impressao Normal;");
                            break;
                        case 2:
                            strb.Append(print.Key.Contains("MDFe") ? "2;Impressao Contingencia MDF-e;" : "2;Impressao Contingencia OFFLINE;");
                            break;
                        case 4:
                            strb.Append(print.Key.Contains("CTe") ? "4;Impressao Contingencia EPEC;" : "4;Impressao Contingencia DPEC/EPEC;");
                            break;
                        case 5:
                            strb.Append("5;Impressao Contingencia FSDA;");
                            break;
                        case 6:
                            strb.Append("6;Impressao Contingencia SVC-AN;");
                            break;
                        case 7:
                            strb.Append("7;Impressao Contingencia SVC-RS;");
                            break;
                        case 8:
                            strb.Append("8;Impressao Contingencia SVC-SP;");
                            break;
                    }

                    // Only TpOp 1 and 2 are written; any other value leaves both fields out.
                    switch (print.TpOp)
                    {
                        case 1:
                            strb.Append("1;Solicitação/Automatização de impressão;");
                            break;
                        case 2:
                            strb.Append("2;Resultado da impressão física;");
                            break;
                    }
                }
                else
                {
                    _log.Debug("Convertendo integração para formato xml");

                    // The XML form always contains every element; a TpImp with no case below gives
                    // an empty tpImpDesc.
                    strb.Append("<Impressão>");

                    strb.Append("<chave>").Append(key).Append("</chave>");
                    strb.Append("<status>").Append(print.Printed ? "1" : "0").Append("</status>");
                    strb.Append("<statusDesc>").Append(print.Printed ? "Impresso" : "Não Impresso").Append("</statusDesc>");
                    strb.Append("<tpImp>").Append(print.TpImp.ToString()).Append("</tpImp>");

                    var tpImpDesc = string.Empty;

                    switch (print.TpImp)
                    {
                        case 1:
                            tpImpDesc = "Impressao Normal";
                            break;
                        case 2:
                            tpImpDesc = print.Key.Contains("MDFe") ? "Impressao Contingencia MDF-e" : "Impressao Contingencia OFFLINE";
                            break;
                        case 4:
                            tpImpDesc = print.Key.Contains("CTe") ? "Impressao Contingencia EPEC" : "Impressao Contingencia DPEC/EPEC";
                            break;
                        case 5:
                            tpImpDesc = "Impressao Contingencia FSDA";
                            break;
                        case 6:
                            tpImpDesc = "Impressao Contingencia SVC-AN";
                            break;
                        case 7:
                            tpImpDesc = "Impressao Contingencia SVC-RS";
                            break;
                        case 8:
                            tpImpDesc = "Impressao Contingencia SVC-SP";
                            break;
                    }

                    strb.Append("<tpImpDesc>").Append(tpImpDesc).Append("</tpImpDesc>");
                    strb.Append("<tpOp>").Append(print.TpOp.ToString()).Append("</tpOp>");
                    // Unlike the text form, any TpOp other than 1 is described as the physical
                    // print result.
                    strb.Append("<tpOpDesc>").Append(print.TpOp == 1 ? "Solicitação/Automatização de impressão" : "Resultado da impressão física").Append("</tpOpDesc>");
                    strb.Append("</Impressão>");
                }

                var nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = _config.PatternFileNamePrint;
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
                _log.ErrorFormat("Erro realizando integração de impressão do documento {0} - Detalhes: {1}", key, ex.FormatExceptionMsg());
            }
        }
    }
}
