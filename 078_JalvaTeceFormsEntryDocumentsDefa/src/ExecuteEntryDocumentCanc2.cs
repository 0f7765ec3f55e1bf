/*
 * Writes the integration file for a reduced cancellation result. The file is either one
 * semicolon-separated line made of the chave, cStat, xMotivo, nProt and dhRecbto values, or the
 * XML with its chave value rewritten. Execute reads the key from the chave element, cuts folder
 * and name parts out of it at fixed offsets, then records the file and copies it to the additional
 * repositories through the shared DefaultIntegrationImpl. GetIntegrationData builds the same kind
 * of content and file name in memory for the caller, taking the key from GetKey instead.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Text;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class ExecuteEntryDocumentCanc2
    {
        private DefaultIntegrationImpl objDefault;
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

        public ExecuteEntryDocumentCanc2(DefaultIntegrationImpl objDefault)
        {
            this.objDefault = objDefault;
        }

        /// <summary>
        /// value must be a DocAndEntryJobVO. A wrong type, a missing chave or a write failure is
        /// caught at the end and only logged.
        /// </summary>
        public void Execute(object value)
        {

            try
            {
                XmlManipulation xmlManipulation = new XmlManipulation();
                StringBuilder content = new StringBuilder();

                DocAndEntryJobVO docAndID = (DocAndEntryJobVO)value;

                // The key comes from the chave element rather than objDefault.GetKey, and it is
                // stripped of its prefix before being split.
                string key = xmlManipulation.TagSeekWithAttribute(docAndID.Doc, "chave").ToString().RemoveDocumentKeyPrefix();

                string cnpjSerieNota = string.Empty, dia = string.Empty, serie = string.Empty;

                // A key shorter than the offsets need leaves the remaining parts empty instead of
                // stopping the job. For example, a 24-character key sets only cnpjSerieNota,
                // because Substring(22, 3) needs at least 25 characters.
                try
                {
                    cnpjSerieNota = key.Substring(6, 14);
                    dia = key.Substring(22, 3);
                    serie = key.Substring(25, 9);
                }
                catch (Exception)
                {
                }

                _log.DebugFormat("Iniciando integração de cancelamento reduzido do documento {0}", key);

                string fileType;
                // As in the other handlers this test ignores case, so "TXT" also selects text
                // output.
                if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Semicolons are replaced across the whole raw document, markup included,
                    // before the values are read, so no value can add an extra field to the output
                    // line.
                    content.Append(GetText(docAndID.Doc.Replace(";", ",")));
                    fileType = "txt";
                }
                else
                {
                    // Every occurrence of the chave value anywhere in the document is replaced
                    // with the prefix-stripped key, not only the one inside the chave element.
                    string chNFe = xmlManipulation.TagSeekWithAttribute(docAndID.Doc, "chave");
                    docAndID.Doc = docAndID.Doc.Replace(chNFe, key);
                    content.Append(docAndID.Doc);
                    fileType = "xml";
                }

                IntegrationFileNameGenerator nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = docAndID.ConfigVO.PatternFileNameCanc2;
                nameGenerator.Key = key.RemoveDocumentKeyPrefix();
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                nameGenerator.Serie = dia;
                nameGenerator.Nota = serie;

                // The name uses PatternFileNameCanc2 for both text and XML output. Serie and Nota
                // carry the offset-22 and offset-25 parts, and are empty when the key was too
                // short.
                string fileName = nameGenerator.Format();

                string folder = objDefault.GetFolder(cnpjSerieNota, dia, docAndID.ConfigVO);

                // The local file is written before the copies; a failure here skips the additional
                // repositories.
                objDefault.RecordFile(folder, fileName, content, docAndID.ConfigVO, fileType);
                objDefault.SaveIntegrationToAdditionalRepositories(fileName, content, docAndID.ConfigVO, fileType);

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de cancelamento reduzido. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Exceptions propagate to the caller here. In the XML case the document is returned
        /// unchanged, without the key rewrite Execute performs. Doc is overwritten with the text
        /// line in the text case.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobVO docAndID, out string fileName)
        {
            StringBuilder content = new StringBuilder();
            string key = objDefault.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();
            string fileType;
            if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
            {
                docAndID.Doc = GetText(docAndID.Doc.Replace(";", ","));
                fileType = "txt";
            }
            else
            {
                fileType = "xml";
            }

            content.Append(docAndID.Doc);

            IntegrationFileNameGenerator nameGenerator = new IntegrationFileNameGenerator();
            nameGenerator.Pattern = docAndID.ConfigVO.PatternFileNameCanc2;
            nameGenerator.Key = key.RemoveDocumentKeyPrefix();
            nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
            nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
            nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
            fileName = nameGenerator.Format();

            // Adds ".txt" or ".xml" only when the generated name does not already end with it,
            // ignoring letter case.
            if (!fileName.EndsWith("." + fileType, StringComparison.InvariantCultureIgnoreCase))
                fileName += "." + fileType;


            return content.ToString();
        }

        /// <summary>
        /// Produces one line with five fields and no trailing semicolon or line break, for example
        /// "K;S;M;P;D". Each value is looked up independently in the raw string, and only the chave
        /// value is prefix-stripped.
        /// </summary>
        private string GetText(string xml)
        {
            StringBuilder txt = new StringBuilder();
            XmlManipulation xmlManipulation = new XmlManipulation();

            txt.Append(xmlManipulation.TagSeekWithAttribute(xml, "chave").RemoveDocumentKeyPrefix()).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml, "cStat")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml, "xMotivo")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml, "nProt")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml, "dhRecbto"));

            return txt.ToString();
        }
    }
}
