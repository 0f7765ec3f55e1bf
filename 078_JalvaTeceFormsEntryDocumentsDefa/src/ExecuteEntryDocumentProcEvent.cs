/*
 * Writes a procEvento document from an entry job to its integration folder as XML or as text.
 * Execute and GetIntegrationData read tpEvento and nSeqEvento before any conversion, because
 * GetText replaces the document with text. Execute slices the key for serie, nota and cnpj,
 * records the file through the shared DefaultIntegrationImpl, then writes it to the additional
 * repositories, and it logs and swallows every exception. GetIntegrationData only returns the
 * content and file name and lets exceptions propagate. GetText also covers MDFe jobs, both by kind
 * and through a separate MDFe lookup when the general lookup returns null.
 */
using log4net;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class ExecuteEntryDocumentProcEvent
    {
        private DefaultIntegrationImpl objDefault;
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

        public ExecuteEntryDocumentProcEvent(DefaultIntegrationImpl objDefault)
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
                Oblato.Parser.XmlManipulation xmlManipulation = new Oblato.Parser.XmlManipulation();

                DocAndEntryJobVO docAndID = (DocAndEntryJobVO)value;

                var name = new IntegrationFileNameGenerator();
                name.TpEvento = xmlManipulation.TagSeek(docAndID.Doc, "tpEvento");
                name.NSeqEvento = xmlManipulation.TagSeek(docAndID.Doc, "nSeqEvento");

                var key = objDefault.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();
                var cnpj = string.Empty;
                var serie = string.Empty;
                var nota = string.Empty;

                try
                {
                    // Needs a key of at least 34 characters: cnpj 6 to 19, serie 22 to 24, nota 25
                    // to 33. A shorter key leaves the remaining fields empty and the file is still
                    // written.
                    cnpj = key.Substring(6, 14);
                    serie = key.Substring(22, 3);
                    nota = key.Substring(25, 9);
                }
                catch (Exception) { }

                _log.DebugFormat("Iniciando integração de procEvento {0} do documento {1}", name.TpEvento, key);

                string fileType;
                // Case-insensitive, so "TXT" selects text; any other value keeps the XML, and a
                // null FileType ends in the outer catch.
                if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    docAndID.Doc = GetText(docAndID);
                    fileType = "txt";
                }
                else
                {
                    fileType = "xml";
                }

                StringBuilder integrationData = new StringBuilder();
                integrationData.Append(docAndID.Doc);

                // Names use the procEvento pattern, separate from the plain event pattern.
                name.Pattern = docAndID.ConfigVO.PatternFileNameProcEvent;
                name.Key = key;
                name.Date = DateTime.Now.ToString("yyyyMMdd");
                name.Hour = DateTime.Now.ToString("HHmmss");
                name.HourComplete = DateTime.Now.ToString("HHmmssfff");
                name.Serie = serie;
                name.Nota = nota;

                string fileName = name.Format();

                string folder = objDefault.GetFolder(cnpj, serie, docAndID.ConfigVO);

                // Recording in the main folder comes first; a throw there skips the additional
                // repositories.
                objDefault.RecordFile(folder, fileName, integrationData, docAndID.ConfigVO, fileType);

                //Gravar em paralelo para repositorios adicionais
                objDefault.SaveIntegrationToAdditionalRepositories(fileName, integrationData, docAndID.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de procEvento. Detalhes: {0}", ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Obtem o conteúdo da integração construída e o nome do arquivo
        /// </summary>
        /// <param name="docAndID"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetIntegrationData(DocAndEntryJobVO docAndID, out string fileName)
        {
            Oblato.Parser.XmlManipulation xmlManipulation = new Oblato.Parser.XmlManipulation();
            
            StringBuilder integrationData = new StringBuilder();
            var name = new IntegrationFileNameGenerator();
            name.TpEvento = xmlManipulation.TagSeek(docAndID.Doc, "tpEvento");
            name.NSeqEvento = xmlManipulation.TagSeek(docAndID.Doc, "nSeqEvento");

            // Here the key keeps whatever GetKey returns, with no RemoveDocumentKeyPrefix, and
            // Serie and Nota are left unset on the name below.
            string key = objDefault.GetKey(docAndID.Doc);

            string fileType;
            if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
            {
                docAndID.Doc = GetText(docAndID);
                fileType = "txt";
            }
            else
            {
                fileType = "xml";
            }

            integrationData.Append(docAndID.Doc);

            name.Pattern = docAndID.ConfigVO.PatternFileNameProcEvent;
            name.Key = key;
            name.Date = DateTime.Now.ToString("yyyyMMdd");
            name.Hour = DateTime.Now.ToString("HHmmss");
            name.HourComplete = DateTime.Now.ToString("HHmmssfff");

            fileName = name.Format();
            // Appends the extension only when the name lacks it, ignoring case: "abc" with xml
            // becomes "abc.xml".
            if(!fileName.EndsWith("." + fileType, StringComparison.InvariantCultureIgnoreCase))
                fileName = fileName + "." + fileType;

            return integrationData.ToString();
        }

        /// <summary>
        /// Reparses the XML, so malformed input throws, then applies the job's semicolon option and
        /// converts the result to text.
        /// </summary>
        private string GetText(DocAndEntryJobVO docAndID)
        {
            string doc = docAndID.Doc;

            System.Xml.XmlDocument docXml = new System.Xml.XmlDocument();
            docXml.LoadXml(doc);
            doc = docXml.InnerXml;

            // This lookup goes through ServiceFactory.Instance.Factory, unlike the event and DFe
            // writers, which use ConnectorServiceFactory.
            ITorrelioJobService service = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            var entryJob = service.FindTorrelioEntryJobByCode(docAndID.EntryJobID);
            
            // Unlike the other writers, a null job does not throw here; the else branch tries an
            // MDFe-specific lookup instead.
            if (entryJob != null)
            {
                switch ((TorrelioJobType)entryJob.kind)
                {
                    case TorrelioJobType.EntryNFe:
                        var nfeJob = (TorrelioEntryNFeJobVO)entryJob;
                        if (nfeJob.XMLConfig != null && nfeJob.XMLConfig.ReplaceSemicolon)
                        {
                            // With a null XMLConfig the replacements are skipped; otherwise HTML
                            // characters are stripped, every "&amp;" removed and every semicolon
                            // turned into a comma.
                            doc = doc.RemoveHTMLCharacter();
                            doc = doc.Replace("&amp;", "");
                            doc = doc.Replace(";", ",");
                        }
                        break;
                    case TorrelioJobType.EntryCTe:
                        var cteJob = (TorrelioEntryCTeJobVO)entryJob;
                        if (cteJob.XMLConfig != null && cteJob.XMLConfig.ReplaceSemicolon)
                        {
                            doc = doc.RemoveHTMLCharacter();
                            doc = doc.Replace("&amp;", "");
                            doc = doc.Replace(";", ",");
                        }
                        break;
                    case TorrelioJobType.EntryCTeOS:
                        var cteosJob = (TorrelioEntryCTeOSJobVO)entryJob;
                        if (cteosJob.XMLConfig != null && cteosJob.XMLConfig.ReplaceSemicolon)
                        {
                            doc = doc.RemoveHTMLCharacter();
                            doc = doc.Replace("&amp;", "");
                            doc = doc.Replace(";", ",");
                        }
                        break;
                    case TorrelioJobType.EntryMDFe:
                        var mdfeJob = (TorrelioEntryMDFeJobVO)entryJob;
                        if (mdfeJob.XMLConfig != null && mdfeJob.XMLConfig.ReplaceSemicolon)
                        {
                            doc = doc.RemoveHTMLCharacter();
                            doc = doc.Replace("&amp;", "");
                            doc = doc.Replace(";", ",");
                        }
                        break;
                }
            }
            else
            {
                // If this lookup is also null, or the job has no ReplaceSemicolon, the XML is
                // converted unchanged.
                TorrelioEntryMDFeJobVO mdfeJob = service.FindTorrelioEntryMDFeJobByCode(docAndID.EntryJobID);
                if(mdfeJob != null)
                {
                    if (mdfeJob.XMLConfig != null && mdfeJob.XMLConfig.ReplaceSemicolon)
                    {
                        doc = doc.RemoveHTMLCharacter();
                        doc = doc.Replace("&amp;", "");
                        doc = doc.Replace(";", ",");
                    }
                }
            }

            return HelperXml.ConvertXmlToTxt(doc);
        }
    }
}
