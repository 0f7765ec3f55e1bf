/*
 * Writes a rejection for an entry document to its integration folder, either as the XML received
 * or as four semicolon-separated values. Execute reads the key from the chave element, slices it
 * for serie, nota and cnpj, and names the file with the error pattern. The shared
 * DefaultIntegrationImpl records the file in the main folder and then in the additional
 * repositories. Every exception is logged and swallowed.
 */
using log4net;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class ExecuteEntryDocumentReject
    {
        private DefaultIntegrationImpl objDefault;
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

        public ExecuteEntryDocumentReject(DefaultIntegrationImpl objDefault)
        {
            this.objDefault = objDefault;
        }

        /// <summary>
        /// Execute the integration
        /// </summary>
        /// <param name="value">DocAndEntryJobVO</param>
        public void Execute(object value)
        {
            try
            {
                StringBuilder rejectData = new StringBuilder();
                DocAndEntryJobVO docAndID = (DocAndEntryJobVO)value;
                Oblato.Parser.XmlManipulation xmlManipulation = new Oblato.Parser.XmlManipulation();

                // The key is read with TagSeekWithAttribute from chave, not through GetKey as in
                // the other writers.
                var key = xmlManipulation.TagSeekWithAttribute(docAndID.Doc, "chave").RemoveDocumentKeyPrefix();
                var cnpj = string.Empty;
                var serie = string.Empty;
                var nota = string.Empty;

                try
                {
                    // Fixed offsets, so a key under 34 characters leaves serie and nota, and
                    // possibly cnpj, empty without stopping the write.
                    cnpj = key.Substring(6, 14);
                    serie = key.Substring(22, 3);
                    nota = key.Substring(25, 9);
                }
                catch (Exception){}

                _log.DebugFormat("Iniciando integração de rejeição do documento {0}", key);

                string fileType;
                if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Semicolons in the whole document become commas before extraction, so no
                    // value can add a separator to the four-field line.
                    rejectData.Append(GetText(docAndID.Doc.Replace(";", ",")));
                    fileType = "txt";
                }
                else
                {
                    // In XML mode the document is written unchanged, semicolons included.
                    rejectData.Append(docAndID.Doc);
                    fileType = "xml";
                }

                IntegrationFileNameGenerator name = new IntegrationFileNameGenerator();
                // Rejections use their own file-name pattern.
                name.Pattern = docAndID.ConfigVO.PatternFileNameError;
                name.Key = key;
                name.Date = DateTime.Now.ToString("yyyyMMdd");
                name.Hour = DateTime.Now.ToString("HHmmss");
                name.HourComplete = DateTime.Now.ToString("HHmmssfff");
                name.Serie = serie;
                name.Nota = nota;

                string fileName = name.Format();

                string folder = objDefault.GetFolder(cnpj, serie, docAndID.ConfigVO);

                objDefault.RecordFile(folder, fileName, rejectData, docAndID.ConfigVO, fileType);

                //Gravar em paralelo para repositorios adicionais
                objDefault.SaveIntegrationToAdditionalRepositories(fileName, rejectData, docAndID.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de rejeição. Detalhes: {0}", ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Returns documento, chave, codigo and motivo in that order, joined by three semicolons
        /// with none after the last.
        /// </summary>
        private string GetText(string xml)
        {
            StringBuilder fileContent = new StringBuilder();
            Oblato.Parser.XmlManipulation pxm = new Oblato.Parser.XmlManipulation();

            fileContent.Append(pxm.TagSeekWithAttribute(xml, "documento")).Append(";");
            fileContent.Append(pxm.TagSeekWithAttribute(xml, "chave")).Append(";");
            fileContent.Append(pxm.TagSeekWithAttribute(xml, "codigo")).Append(";");
            fileContent.Append(pxm.TagSeekWithAttribute(xml, "motivo"));

            return fileContent.ToString();
        }
    }
}
