/*
 * Writes the integration file for one Pix result. The key from GetKey supplies the series and
 * number slices, the configured Pix pattern names the file, and GetFolder picks the folder. With
 * FileType "txt", GetText reduces the XML to one semicolon-separated record line; otherwise the
 * XML is written as received. The file also goes to the repository path when set and to the
 * additional repositories, and exceptions inside Execute are logged with the key.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.NFe.DefaultIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public class ExecuteReturnPix
    {
        private DefaultIntegrationImpl _objDefault = null;
        private DefaultIntegrationVO _config = null;
        private ILog _log = null;

        public ExecuteReturnPix(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
        {
            _objDefault = objDefault;
            _config = config;
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        public void Execute(object value)
        {
            string proFolder = string.Empty;

            try
            {
                StringBuilder document = new StringBuilder();
                proFolder = _objDefault.GetKey(value.ToString());

                // Substring(start, length) takes 14 characters from position 6. The key is used as
                // GetKey returns it, with no prefix removal, and needs at least 34 characters or
                // the slice throws and is logged.
                string month = proFolder.Substring(6, 14);

                string serie = proFolder.Substring(22, 3);

                // Numero
                string nota = proFolder.Substring(25, 9);
                _log.DebugFormat("Iniciando integração de pix do documento " + proFolder);
                // Unlike the other txt branches in this document, the input's semicolons are not
                // changed to commas before conversion.
                if (_config.FileType.Equals("txt"))
                    document.Append(GetText(value.ToString()));
                else
                    document.Append(value);

                IntegrationFileNameGenerator generator = new IntegrationFileNameGenerator();
                generator.Pattern = _config.PatternFileNamePix;
                generator.Key = proFolder;
                generator.Date = DateTime.Now.ToString("yyyyMMdd");
                generator.Hour = DateTime.Now.ToString("HHmmss");
                generator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                generator.Serie = serie;
                generator.Nota = nota;

                string fileName = generator.Format();
                string folder = _objDefault.GetFolder(month, serie, _config);

                _objDefault.RecordFile(folder, fileName, document, _config, false);

                if (!string.IsNullOrEmpty(_objDefault.RepositoryPath))
                    _objDefault.RecordFile(_objDefault.RepositoryPath, fileName, document, _config, false);

                _objDefault.SaveIntegrationToAdditionalRepositories(fileName, document, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de pix do documento {0} - Detalhes: {1}", proFolder, ex.FormatExceptionMsg());
            }
        }

        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração do pix para formato texto");

            // Only direct children of the root element are read. A missing element yields null,
            // which the concatenation below writes as an empty field.
            XDocument doc = XDocument.Parse(xml.ToString());
            string chave = doc.Root.Element("chave")?.Value?.ToString();
            string idpix = doc.Root.Element("IDPIX")?.Value?.ToString();
            string copiaCola = doc.Root.Element("pixcopiacola")?.Value?.ToString();
            string qrCode = doc.Root.Element("qrcode")?.Value?.ToString();
            string status = doc.Root.Element("status")?.Value?.ToString();
            string cStat = doc.Root.Element("cstat")?.Value?.ToString();
            string xMotivo = doc.Root.Element("xMotivo")?.Value?.ToString();

            // The line starts with the fixed record code 5000 followed by seven fields. For
            // example, with no qrcode element it reads
            // "5000;chave;idpix;copia;;status;cstat;motivo".
            string documentInformation = "5000;" + chave + ";" + idpix + ";" + copiaCola + ";" + qrCode + ";" + status + ";" + cStat + ";" + xMotivo;

            return documentInformation;
        }
    }
}
