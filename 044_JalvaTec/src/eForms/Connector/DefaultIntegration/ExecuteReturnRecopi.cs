/*
 * Writes the integration file for one RECOPI response, named by the IdInterno of its Solicitacao
 * element rather than by a document key. Execute reads that id first, then builds either the raw
 * XML or the layout from GetText. In that layout each line starts with a record code: 0000 header,
 * 1000 request data, 1100 followed by one 1110 per paper item, and 1200, 1300 and 2000 lines only
 * when their number or status values are non-blank. The file goes to the GetFolder folder only
 * when the RECOPI file-name pattern is set, but to the repository path and the additional
 * repositories regardless. Errors inside the try are logged with the id.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnRecopi
    {
        private JalvaTec.NFe.DefaultIntegration.DefaultIntegrationImpl _objDefault = null;
        private DefaultIntegrationVO _config = null;
        private ILog _log = null;

        public ExecuteReturnRecopi(JalvaTec.NFe.DefaultIntegration.DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
        {
            _objDefault = objDefault;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        public void Execute(object value)
        {
            // GetInternalId runs before the try, so a parse error in the input reaches the caller
            // instead of the error log.
            string id = GetInternalId(value.ToString());

            try
            {
                StringBuilder document = new StringBuilder();

                _log.DebugFormat("Iniciando integração do RECOPI para o id interno {0}", id);

                if (_config.FileType.Equals("txt"))
                    document.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    document.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNameRecopi;
                generator.InternalId = id;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");

                string fileName = generator.Format();
                // No key is taken here, so GetFolder gets empty strings where the other
                // integrations pass key slices.
                string folder = _objDefault.GetFolder(string.Empty, string.Empty, _config);

                // A blank pattern skips only this write. The repository and additional-repository
                // writes below still run, using the name Format produced.
                if (!string.IsNullOrWhiteSpace(_config.PatternFileNameRecopi))
                    _objDefault.RecordFile(folder, fileName, document, _config, false);
                else
                    _log.DebugFormat("Integração do RECOPI para o id interno {0} não será realizada, pois a configuração para o nome do arquivo não está informada.", id);

                if (!string.IsNullOrEmpty(_objDefault.RepositoryPath))
                    _objDefault.RecordFile(_objDefault.RepositoryPath, fileName, document, _config, false);

                _objDefault.SaveIntegrationToAdditionalRepositories(fileName, document, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração do RECOPI para o id interno {0}. Detalhes: {1}", id, ex.FormatExceptionMsg());
            }
        }

        private string GetText(string xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder document = new StringBuilder();
            XDocument xdocument = XDocument.Parse(xml);
            document.Append("0000;RECOPI");
            XElement solicitacao = xdocument.FindElement("Solicitacao");

            document.AppendLine();
            // Seven request fields follow the record code, the last one without a separator.
            document.Append("1000;");
            document.Append(solicitacao.FindChild("IdInterno").ValueOrDefault()).Append(";");
            document.Append(solicitacao.FindChild("TipoOperacao").ValueOrDefault()).Append(";");
            document.Append(solicitacao.FindChild("CNPJOrigem").ValueOrDefault()).Append(";");
            document.Append(solicitacao.FindChild("CNPJOrigemUF").ValueOrDefault()).Append(";");
            document.Append(solicitacao.FindChild("CNPJDestino").ValueOrDefault()).Append(";");
            document.Append(solicitacao.FindChild("CNPJDestinoUF").ValueOrDefault()).Append(";");
            document.Append(solicitacao.FindChild("CFOP").ValueOrDefault());

            document.AppendLine();
            // This line holds only its record code, and the quantities follow as separate 1110
            // lines. With two items the text reads "1100;" and then "1110;code;qty" twice.
            document.Append("1100;");

            // Quantidade separada por itens de papel
            foreach (XElement item in solicitacao.FindChildren("ItemPapel"))
            {
                document.AppendLine();
                document.Append("1110;");
                document.Append(item.FindChild("CodigoPapel").ValueOrDefault()).Append(";");
                document.Append(item.FindChild("Quantidade").ValueOrDefault());
            }

            // Retorno RECOPI RESP
            var numero = solicitacao.FindChild("Numero").ValueOrDefault();

            // Number, series, dates and value are written only when Numero is non-blank; a blank
            // Numero drops the whole 1200 line.
            if (!string.IsNullOrWhiteSpace(numero))
            {
                document.AppendLine();
                document.Append("1200;");
                document.Append(numero).Append(";");
                document.Append(solicitacao.FindChild("Serie").ValueOrDefault()).Append(";");
                document.Append(solicitacao.FindChild("DataEmissao").ValueOrDefault()).Append(";");
                document.Append(solicitacao.FindChild("DataEntrada").ValueOrDefault()).Append(";");
                document.Append(solicitacao.FindChild("DataSaida").ValueOrDefault()).Append(";");
                document.Append(solicitacao.FindChild("Valor").ValueOrDefault());
            }

            // Retorno de erro
            var erroStatus = solicitacao.FindChild("ErroStatus").ValueOrDefault();

            // The same rule holds for the error block: a blank ErroStatus leaves out the 1300
            // line.
            if (!string.IsNullOrWhiteSpace(erroStatus))
            {
                document.AppendLine();
                document.Append("1300;");
                document.Append(erroStatus).Append(";");
                document.Append(solicitacao.FindChild("ErroDescricao").ValueOrDefault()).Append(";");
                document.Append(solicitacao.FindChild("CodigoControle").ValueOrDefault());
            }

            // Erro geral
            var erroGeralStatus = xdocument.FindElement("ErroGeralStatus").ValueOrDefault();

            // The general error is looked up from the whole document through FindElement, not
            // under Solicitacao like the fields above.
            if (!string.IsNullOrWhiteSpace(erroGeralStatus))
            {
                document.AppendLine();
                document.Append("2000;");
                document.Append(erroGeralStatus).Append(";");
                document.Append(xdocument.FindElement("ErroGeralDescricao").ValueOrDefault());
            }

            return document.ToString();
        }

        private string GetInternalId(string xml)
        {
            // Busca id interno para assumir como nome do arquivo
            var xdocument = XDocument.Parse(xml);
            var solicitacao = xdocument.FindElement("Solicitacao");
            // This value serves both as the id in the log lines and as InternalId for the file
            // name.
            var result = solicitacao.FindChild("IdInterno").ValueOrDefault();

            return result;
        }
    }
}
