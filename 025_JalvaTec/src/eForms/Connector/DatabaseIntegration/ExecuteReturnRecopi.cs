/*
 * Stores a RECOPI return in the database or, failing that, on disk for later. Execute reads
 * IdInterno from the Solicitacao element for logging and file naming. When TypeFile is txt, it
 * converts the XML to semicolon-separated records with GetText. It inserts through the integration
 * service only while IsConnected holds. When no positive id comes back, the connection is marked
 * offline and the raw XML is written under FilePath\RECOPI with an xml extension.
 */
using log4net;
using System;
using System.Text;
using System.Xml.Linq;
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class ExecuteReturnRecopi : IExecute
    {
        private DatabaseIntegrationImpl _objdb;
        private IDatabaseIntegrationService _service;
        private DatabaseIntegrationVO _config;
        private ILog _log;

        public ExecuteReturnRecopi(IDatabaseIntegrationService s
            , DatabaseIntegrationImpl o
            , DatabaseIntegrationVO config)
        {
            _objdb = o;
            _service = s;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        public void Execute(object value)
        {
            // GetInternalId parses the payload before the try, so a parse error there throws out
            // of Execute instead of being logged by the catch.
            var idInterno = GetInternalId(value.ToString());
            try
            {
                var data = new StringBuilder();
                _log.DebugFormat("Iniciando integração do RECOPI para o id interno {0}", idInterno);

                var id = 0;

                // Only the exact, case-sensitive value "txt" converts; other types store the XML
                // unchanged.
                if (_config.TypeFile.Equals("txt"))
                {
                    // Semicolons become commas first because GetText joins fields with semicolons.
                    data.Append(GetText(value.ToString().Replace(";", ",")));
                }
                else
                {
                    data.Append(value.ToString());
                }

                // When IsConnected is false, id stays 0 and the fallback below runs.
                if (_objdb.IsConnected(_config))
                    id = _service.AddDatabaseIntegration(
                        new DatabaseIntegrationDataVO(data.ToString(), 0, OutputKind.Recopi), _config, DBIntegrationType.Input);

                if (id > 0)
                {
                    _log.DebugFormat("Integração do RECOPI para o id interno {0} inserida no BD", idInterno);
                }
                else
                {
                    _objdb.SetOffline(_config); //Seta como offline caso tenha falhado realmente a conexão.
                    _log.DebugFormat("Não foi possível inserir a integração do RECOPI para o id interno {0} no BD", idInterno);
                    var directoryPath = _config.FilePath + "\\RECOPI";
                    if (!System.IO.Directory.Exists(directoryPath))
                        System.IO.Directory.CreateDirectory(directoryPath);

                    // The extension is fixed as xml whatever TypeFile says, matching the raw XML
                    // written next.
                    var fileName = uIO.VerifyAndDuplicateFile(directoryPath, idInterno, "xml");
                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, directoryPath);
                    // If the first attempt fails, it is written once more after 100 ms; a second
                    // failure is only logged.
                    var fileSaved = uIO.WriteFile(uIO.VerifyAndCreateFolder(directoryPath) + fileName, value.ToString(), Encoding.UTF8);
                    if (!fileSaved)
                    {
                        _log.DebugFormat("Falha ao salvar o arquivo {0} no diretório {1}. Tentando novamente...", fileName, directoryPath);
                        System.Threading.Thread.Sleep(100); //Aguarda 0,1 segundos para tentar salvar novamente - para evitar falhas por concorrência de outro processo.
                        fileSaved = uIO.WriteFile(uIO.VerifyAndCreateFolder(directoryPath) + fileName, value.ToString(), Encoding.UTF8);
                        _log.DebugFormat(fileSaved ? "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção" : "Falha ao salvar o arquivo {0} no diretório {1}", fileName, directoryPath);
                    }
                    else
                    {
                        _log.DebugFormat("Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção", fileName, directoryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from conversion, insert or file writing end here and are not
                // rethrown.
                _log.ErrorFormat("Erro realizando integração do RECOPI para o id interno {0}. Detalhes: {1}", idInterno, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// The records have no trailing newline: each AppendLine comes before the next record, so
        /// "0000;RECOPI" opens the text and the last record closes it without a line break.
        /// </summary>
        private string GetText(string xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            var data = new StringBuilder();
            // Parsed as given, with no namespace removal step.
            var xDocument = XDocument.Parse(xml);

            // Cabeçalho da operação
            data.Append("0000;RECOPI");
            var solicitacao = xDocument.FindElement("Solicitacao");
            // Record 1000 holds seven Solicitacao fields in fixed order, IdInterno first and CFOP
            // last.
            data.AppendLine()
                .Append("1000;")
                .Append(solicitacao.FindChild("IdInterno").ValueOrDefault()).Append(";")
                .Append(solicitacao.FindChild("TipoOperacao").ValueOrDefault()).Append(";")
                .Append(solicitacao.FindChild("CNPJOrigem").ValueOrDefault()).Append(";")
                .Append(solicitacao.FindChild("CNPJOrigemUF").ValueOrDefault()).Append(";")
                .Append(solicitacao.FindChild("CNPJDestino").ValueOrDefault()).Append(";")
                .Append(solicitacao.FindChild("CNPJDestinoUF").ValueOrDefault()).Append(";")
                .Append(solicitacao.FindChild("CFOP").ValueOrDefault());

            // Papeis informados na solicitação
            data.AppendLine().Append("1100;");
            // The 1100 line is always written, even with no ItemPapel; each ItemPapel then adds
            // one 1110 line, so two papers give "1100;" followed by two 1110 lines.
            foreach (var itemPapel in solicitacao.FindChildren("ItemPapel"))
            {
                data.AppendLine().Append("1110;")
                    .Append(itemPapel.FindChild("CodigoPapel").ValueOrDefault()).Append(";")
                    .Append(itemPapel.FindChild("Quantidade").ValueOrDefault());
            }

            // Informações da NF-e, sobre a operação
            var numero = solicitacao.FindChild("Numero").ValueOrDefault();
            // The 1200 invoice line appears only when Numero is not blank, with whitespace
            // counting as blank.
            if(!String.IsNullOrWhiteSpace(numero))
            {
                data.AppendLine().Append("1200;")
                    .Append(numero).Append(";")
                    .Append(solicitacao.FindChild("Serie").ValueOrDefault()).Append(";")
                    .Append(solicitacao.FindChild("DataEmissao").ValueOrDefault()).Append(";")
                    .Append(solicitacao.FindChild("DataEntrada").ValueOrDefault()).Append(";")
                    .Append(solicitacao.FindChild("DataSaida").ValueOrDefault()).Append(";")
                    .Append(solicitacao.FindChild("Valor").ValueOrDefault());
            }

            // Erro na operação
            var errorStatus = solicitacao.FindChild("ErroStatus").ValueOrDefault();
            // The 1300 line appears only when ErroStatus is not blank, and it carries
            // ErroDescricao and CodigoControle with it.
            if (!String.IsNullOrWhiteSpace(errorStatus))
            {
                data.AppendLine().Append("1300;")
                    .Append(errorStatus).Append(";")
                    .Append(solicitacao.FindChild("ErroDescricao").ValueOrDefault()).Append(";")
                    .Append(solicitacao.FindChild("CodigoControle").ValueOrDefault());
            }

            // Erro geral
            var erroGeralStatus = xDocument.FindElement("ErroGeralStatus").ValueOrDefault();
            // ErroGeralStatus is looked up from the document root rather than inside Solicitacao,
            // and a non-blank value adds the 2000 line.
            if (!String.IsNullOrWhiteSpace(erroGeralStatus))
            {
                data.AppendLine().Append("2000;")
                    .Append(erroGeralStatus).Append(";")
                    .Append(xDocument.FindElement("ErroGeralDescricao").ValueOrDefault());
            }

            return data.ToString();
        }

        /// <summary>
        /// Parses the payload a second time just to read IdInterno; Execute uses the result in its
        /// logs and as the fallback file name.
        /// </summary>
        private string GetInternalId(string xml)
        {
            var xDocument = XDocument.Parse(xml);
            var solicitacao = xDocument.FindElement("Solicitacao");
            var idInterno = solicitacao.FindChild("IdInterno").ValueOrDefault();
            return (idInterno);
        }
    }
}
