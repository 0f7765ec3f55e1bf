/*
 * Writes the result of a query for MDF-e documents that were not closed, as one integration file
 * tied to no single key. The file name uses only the pattern and the current date and time. The
 * file goes to the configured FilePath instead of a per-CNPJ folder, then to the repository path
 * when set and to the additional repositories. For txt output, GetText builds a header record and
 * one record per listed MDF-e.
 */
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.NFe.DefaultIntegration;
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
    public class ExecuteReturnConsNotClosed
    {
        private DefaultIntegrationImpl _defaultIntegration;
        private DefaultIntegrationVO _config;
        private log4net.ILog _log;

        public ExecuteReturnConsNotClosed(DefaultIntegrationImpl defaultIntegration, DefaultIntegrationVO config)
        {
            _defaultIntegration = defaultIntegration;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        public void Execute(Object value)
        {
            try
            {
                _log.DebugFormat("Iniciando integração de consulta de documentos MDF-e não encerrados");

                var strb = new StringBuilder();

                // Semicolons in values become commas so the semicolon-separated records stay
                // aligned.
                if (_config.FileType.Equals("txt"))
                    strb.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    strb.Append(value);

                var nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = _config.PatternFileNameConsNaoEnc;
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");

                var cName = nameGenerator.Format();

                // No key is parsed, so there is no CNPJ or series to pick a folder from, and the
                // base FilePath is used as is.
                _defaultIntegration.RecordFile(_config.FilePath, cName, strb, _config, false);
                if (!String.IsNullOrEmpty(_defaultIntegration.RepositoryPath)) _defaultIntegration.RecordFile(_defaultIntegration.RepositoryPath, cName, strb, _config, false);
                _defaultIntegration.SaveIntegrationToAdditionalRepositories(cName, strb, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de consulta de documentos MDF-e não encerrados - Detalhes: {0}", ex.FormatExceptionMsg());
            }
        }

        private string GetText(Object value)
        {
            var strb = new StringBuilder();
            var doc = XDocument.Parse(value.ToString());

            strb.Append("00000;");
            strb.Append(doc.Root.FindAttribute("versao").ValueOrDefault()).Append(";");
            strb.Append(doc.FindElement("tpAmb").ValueOrDefault()).Append(";");
            strb.Append(doc.FindElement("verAplic").ValueOrDefault()).Append(";");
            strb.Append(doc.FindElement("cStat").ValueOrDefault()).Append(";");
            strb.Append(doc.FindElement("xMotivo").ValueOrDefault()).Append(";");
            strb.Append(doc.FindElement("cUF").ValueOrDefault());

            foreach (var item in doc.FindElements("infMDFe"))
            {
                strb.AppendLine();
                strb.Append("10000;");
                strb.Append(item.FindChild("chMDFe").ValueOrDefault()).Append(";");
                strb.Append(item.FindChild("nProt").ValueOrDefault());
            }

            return strb.ToString();
        }
    }
}
