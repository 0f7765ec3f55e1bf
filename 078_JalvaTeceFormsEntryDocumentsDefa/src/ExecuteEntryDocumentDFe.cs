/*
 * Writes a DFe distribution document from an entry job to its integration folder, either as the
 * XML it arrived in or as text when the job's configuration asks for txt. Execute casts its
 * argument to DocAndEntryJobVO and slices the document key to name the file and pick the folder.
 * GetText converts the content when text is wanted, and the shared DefaultIntegrationImpl records
 * the result. Every exception is logged and swallowed, so a failed document produces no file and
 * no error for the caller.
 */
using log4net;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class ExecuteEntryDocumentDFe
    {

        private DefaultIntegrationImpl objDefault;
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

        public ExecuteEntryDocumentDFe(DefaultIntegrationImpl objDefault)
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
                DocAndEntryJobVO docAndID = (DocAndEntryJobVO)value;
                // The fields below are cut at fixed positions, so anything GetKey or
                // RemoveDocumentKeyPrefix leave in front of the key would shift every one of them.
                var key = objDefault.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();
                var cnpj = string.Empty;
                var serie = string.Empty;
                var nota = string.Empty;

                // cnpj takes characters 6 to 19, serie 22 to 24 and nota 25 to 33, so a full slice
                // needs 34 characters. A shorter key throws, and the empty catch keeps whatever
                // was already taken: with 24 characters cnpj is filled, but serie and nota stay
                // empty and the file is still written.
                try
                {
                    cnpj = key.Substring(6, 14);
                    serie = key.Substring(22, 3);
                    nota = key.Substring(25, 9);
                }
                catch (Exception) { }

                _log.DebugFormat("Iniciando integração de distribuição DFe");

                string fileType;
                // The comparison ignores case, so "TXT" also selects text. Any other value keeps
                // the XML unchanged, and a null FileType throws, so the document is only logged as
                // an error.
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

                IntegrationFileNameGenerator name = new IntegrationFileNameGenerator();
                name.Pattern = docAndID.ConfigVO.PatternFileNameDFe;
                // DFe names get an empty Key, so only serie, nota and the time stamps can tell
                // these files apart.
                name.Key = string.Empty;
                name.Date = DateTime.Now.ToString("yyyyMMdd");
                name.Hour = DateTime.Now.ToString("HHmmss");
                name.HourComplete = DateTime.Now.ToString("HHmmssfff");
                name.Serie = serie;
                name.Nota = nota;

                string fileName = name.Format();

                string folder = objDefault.GetFolder(cnpj, serie, docAndID.ConfigVO);

                // The main folder is written first; if RecordFile throws, the additional
                // repositories are not written.
                objDefault.RecordFile(folder, fileName, integrationData, docAndID.ConfigVO, fileType);

                //Gravar em paralelo para repositorios adicionais
                objDefault.SaveIntegrationToAdditionalRepositories(fileName, integrationData, docAndID.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de distribuição DFe. Detalhes: {0}", ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Reparses the XML through XmlDocument, so malformed input throws and Execute logs it. It
        /// then applies the job's semicolon option and converts the result to text.
        /// </summary>
        private string GetText(DocAndEntryJobVO docAndID)
        {
            string doc = docAndID.Doc;

            System.Xml.XmlDocument docXml = new System.Xml.XmlDocument();
            docXml.LoadXml(doc);
            doc = docXml.InnerXml;

            // A null job makes the read of kind throw, so nothing is written. Kinds other than the
            // three below leave the content as it is.
            ITorrelioJobService service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var entryJob = service.FindTorrelioEntryJobByCode(docAndID.EntryJobID);

            switch ((TorrelioJobType)entryJob.kind)
            {
                case TorrelioJobType.EntryNFe:
                    var nfeJob = (TorrelioEntryNFeJobVO)entryJob;
                    // A null XMLConfig counts as false, so only jobs with ReplaceSemicolon set
                    // have HTML characters stripped, every "&amp;" removed and every semicolon
                    // turned into a comma.
                    if (nfeJob.XMLConfig != null && nfeJob.XMLConfig.ReplaceSemicolon)
                    {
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
            }

            return HelperXml.ConvertXmlToTxt(doc);
        }
    }
}
