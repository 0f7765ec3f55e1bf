/*
 * Writes the return for an infInut document, which carries a start and an end number, as an
 * integration file. Execute first builds an ID from fixed-width XML fields through GetName and
 * slices the CNPJ, series and number out of it. If that fails, the file is still produced under a
 * placeholder name in the temporary folder. RemoveTimeZone can then strip the offset from the
 * receipt time, and GetText turns the XML into one semicolon-separated line when the configured
 * file type is txt. Both paths end by sending the file to the additional repositories.
 */
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.NFe.DefaultIntegration
{
    public class ExecuteReturnInut
    {
        private DefaultIntegrationImpl _objDefault;
        private DefaultIntegrationVO _config;
        private log4net.ILog _log;

        public ExecuteReturnInut(DefaultIntegrationImpl objDefault, DefaultIntegrationVO config)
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
                StringBuilder strb = new StringBuilder();
                bool haveError = false;

                var cnpj = string.Empty;
                var serie = string.Empty;
                var nota = string.Empty;

                var name = string.Empty;

                // Name parsing has its own try so that a malformed return still yields a file,
                // marked by haveError and a fixed name.
                try
                {
                    name = GetName(value);
                    key = name;
                    _log.DebugFormat("Iniciando integração de inutilização ID {0}", key);

                    // With nNFIni the ID holds a two-digit ano after cUF, so every offset moves by
                    // two. The layout cUF(2) ano(2) CNPJ(14) mod(2) series(3) start(9) end(9) puts
                    // the CNPJ at 4, the series at 20 and the start number at 23. Without ano they
                    // sit at 2, 18 and 21.
                    if (value.ToString().Contains("nNFIni"))
                    {
                        cnpj = name.Substring(4, 14);
                        serie = name.Substring(20, 3);
                        nota = name.Substring(23, 9);
                    }
                    else
                    {
                        cnpj = name.Substring(2, 14);
                        serie = name.Substring(18, 3);
                        nota = name.Substring(21, 9);
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro ao obter ID da inutilização - Detalhes: {0}", ex.FormatExceptionMsg());
                    haveError = true;
                    name = "erro_ao_gerar_arquivo";
                }

                // The time zone is removed before the txt conversion so that the text line also
                // carries the adjusted dhRecbto.
                value = RemoveTimeZone(value.ToString());

                // Semicolons inside values become commas so they cannot split the
                // semicolon-separated fields that GetText writes.
                if (_config.FileType.Equals("txt"))
                    strb.Append(GetText(value.ToString().Replace(";", ",")));
                else
                    strb.Append(value);

                var nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = _config.PatternFileNameInut;
                nameGenerator.Key = name;
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                nameGenerator.Serie = serie;
                nameGenerator.Nota = nota;

                var cName = nameGenerator.Format();

                string path = string.Empty;

                // On a name failure the file is written straight to PathTemp as ASCII, skipping
                // the per-CNPJ folder and the repository path. The additional repositories below
                // still receive it.
                if (haveError)
                {
                    path = _objDefault.PathTemp;

                    _log.DebugFormat("Salvando arquivo {0} no diretório {1}", cName, path);

                    uIO.WriteFile(uIO.VerifyAndCreateFolder(path) + cName + "." + _config.FileType, strb.ToString(), System.Text.Encoding.ASCII);
                }
                else
                {
                    path = _objDefault.GetFolder(cnpj, serie, _config);

                    _objDefault.RecordFile(path, cName, strb, _config, false);
                    if (!String.IsNullOrEmpty(_objDefault.RepositoryPath)) _objDefault.RecordFile(_objDefault.RepositoryPath, cName, strb, _config, false);
                }

                _objDefault.SaveIntegrationToAdditionalRepositories(cName, strb, _config, false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro realizando integração de inutilização ID {0} - Detalhes: {1}", key, ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Acts only when the configuration enables it and a dhRecbto element exists. The data must
        /// then be well-formed XML, or Parse throws and Execute ends in its catch.
        /// </summary>
        private string RemoveTimeZone(string data)
        {
            if (_config.RemoveTimeZone)
            {
                if (data.Contains("<dhRecbto>"))
                {
                    var node = XDocument.Parse(data).FindElement("dhRecbto");
                    var nodeValue = node.Value;

                    // Format "s" gives the sortable form of the receipt's own clock time with no
                    // offset, e.g. 2020-01-02T10:00:00.
                    var newValue = DateTimeOffset.Parse(nodeValue).DateTime.ToString("s");

                    // The replacement matches the element's exact original text, so every
                    // occurrence of that same element and value is rewritten.
                    data = data.Replace($"<dhRecbto>{nodeValue}</dhRecbto>", $"<dhRecbto>{newValue}</dhRecbto>");
                }
            }

            return data;
        }

        /// <summary>
        /// Produces the single txt line: the infInut Id, tpAmb, verAplic, cStat, xMotivo, cUF, ano,
        /// CNPJ, mod, series, start, end, dhRecbto and nProt. Each field is followed by a
        /// semicolon, the last one included.
        /// </summary>
        private string GetText(Object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            var strb = new StringBuilder();
            var xmlManipulation = new XmlManipulation();
            var codStatus = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "cStat");

            strb.Append(xmlManipulation.TagSeekAttribute(xml.ToString(), "infInut", "Id")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "tpAmb")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "verAplic")).Append(";");

            // Status 12 is written as 012; any other status is written as read.
            if (codStatus.Equals("12"))
                strb.Append("012").Append(";");
            else
                strb.Append(codStatus).Append(";");

            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "cUF")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "ano")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "CNPJ")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "mod")).Append(";");
            // The series is zero-padded to three digits, so 1 becomes 001.
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "serie").PadLeft(3, '0')).Append(";");

            // CT-e returns carry nCTIni/nCTFin instead, so those are read when the NF tags are
            // empty. Both numbers are padded to nine digits, so 15 becomes 000000015.
            var nNFIni = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFIni");
            if(string.IsNullOrEmpty(nNFIni))
            {
                nNFIni = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTIni");
            }
            strb.Append(nNFIni.PadLeft(9, '0')).Append(";");

            var nNFFin = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFFin");
            if (string.IsNullOrEmpty(nNFFin))
            {
                nNFFin = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTFin");
            }
            strb.Append(nNFFin.PadLeft(9, '0')).Append(";");

            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "dhRecbto")).Append(";");
            strb.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");

            return strb.ToString();
        }

        /// <summary>
        /// Concatenates fixed-width parts into the ID that Execute slices. A missing or
        /// wrong-length cUF or CNPJ becomes ERRO, and a bad ano or mod becomes 00. Example: cUF 35,
        /// ano 20, a 14-digit CNPJ, mod 55, series 1 and range 10 to 20 give 3520, the CNPJ, 55001,
        /// 000000010 and 000000020 run together, 41 characters.
        /// </summary>
        private string GetName(Object xml)
        {
            var strb = new StringBuilder();
            var xmlManipulation = new XmlManipulation();

            var cUF = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "cUF");
            if (!string.IsNullOrEmpty(cUF) && cUF.Length == 2)
                strb.Append(cUF);
            else
                strb.Append("ERRO");

            // ano is added only when the return has nNFIni, which is why Execute uses two sets of
            // offsets.
            if (xml.ToString().Contains("nNFIni"))
            {
                var ano = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "ano");
                if (!string.IsNullOrEmpty(ano) && ano.Length == 2)
                    strb.Append(ano);
                else
                    strb.Append("00");
            }

            var cnpj = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "CNPJ");
            if (!string.IsNullOrEmpty(cnpj) && cnpj.Length == 14)
                strb.Append(cnpj);
            else
                strb.Append("ERRO");

            var mod = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "mod");
            if (!string.IsNullOrEmpty(mod) && mod.Length == 2)
                strb.Append(mod);
            else
                strb.Append("00");

            // Both branches pad the series to three digits, so a short value like 7 still gives
            // 007.
            var serie = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "serie");
            if (!string.IsNullOrEmpty(serie) && serie.Length == 3)
                strb.Append(serie.PadLeft(3, '0'));
            else
                strb.Append(serie.PadLeft(3, '0'));

            var nNFIni = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFIni");
            if (string.IsNullOrEmpty(nNFIni))
                nNFIni = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTIni");

            strb.Append(nNFIni.PadLeft(9, '0'));

            var nNFFin = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nNFFin");

            if (string.IsNullOrEmpty(nNFFin))
                nNFFin = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nCTFin");

            strb.Append(nNFFin.PadLeft(9, '0'));

            return strb.ToString();
        }
    }
}
