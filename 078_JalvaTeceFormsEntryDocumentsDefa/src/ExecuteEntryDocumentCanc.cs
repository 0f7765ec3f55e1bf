/*
 * Produces cancellation integration content for one document. Execute writes it to disk on a
 * thread-pool thread, while GetIntegrationData returns it with its file name on the caller's
 * thread. Both convert the XML to text when the configured file type is txt, and the entry job's
 * settings decide whether semicolons and HTML characters are stripped first. Execute also derives
 * the CNPJ, serie and number from the key to choose the folder and name, passes the result to the
 * shared DefaultIntegrationImpl helpers, and only logs its errors.
 */
using log4net;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Text;
using System.Xml;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class ExecuteEntryDocumentCanc
    {
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        private DefaultIntegrationImpl objDefault;

        public ExecuteEntryDocumentCanc(DefaultIntegrationImpl objDefault)
        {
            this.objDefault = objDefault;
        }

        public void Execute(object value)
        {
            try
            {
                DocAndEntryJobVO docAndEntryJobVo = (DocAndEntryJobVO)value;
                string key = this.objDefault.GetKey(docAndEntryJobVo.Doc).RemoveDocumentKeyPrefix();
                string cnpj = string.Empty;
                string serie = string.Empty;
                string nota = string.Empty;
                // Same fixed key offsets as the other workers. A key too short for them leaves the
                // later fields empty, and the exception is discarded.
                try
                {
                    cnpj = key.Substring(6, 14);
                    serie = key.Substring(22, 3);
                    nota = key.Substring(25, 9);
                }
                catch (Exception ex)
                {
                }
                this._log.DebugFormat("Iniciando integração de cancelamento do documento {0}", (object)key);
                string fileType;
                if (docAndEntryJobVo.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The text form replaces Doc on this work item, so the original XML is no
                    // longer held once the conversion is done.
                    docAndEntryJobVo.Doc = this.GetText(docAndEntryJobVo);
                    fileType = "txt";
                }
                else
                    fileType = "xml";
                StringBuilder data = new StringBuilder();
                data.Append(docAndEntryJobVo.Doc);
                // The name comes from PatternFileNameCanc with the stripped key, the date as
                // yyyyMMdd, the time as both HHmmss and HHmmssfff, and the serie and number.
                string fileName = new IntegrationFileNameGenerator { Pattern = docAndEntryJobVo.ConfigVO.PatternFileNameCanc, Key = key, Date = DateTime.Now.ToString("yyyyMMdd"), Hour = DateTime.Now.ToString("HHmmss"), HourComplete = DateTime.Now.ToString("HHmmssfff"), Serie = serie, Nota = nota }.Format();
                string folder = this.objDefault.GetFolder(cnpj, serie, docAndEntryJobVo.ConfigVO);
                this.objDefault.RecordFile(folder, fileName, data, docAndEntryJobVo.ConfigVO, fileType);
                this.objDefault.SaveIntegrationToAdditionalRepositories(fileName, data, docAndEntryJobVo.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                this._log.ErrorFormat("Erro ao executar integração de cancelamento. Detalhes: {0}", (object)ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Builds the same content as Execute without writing it. Unlike Execute, it puts the key
        /// into the name exactly as GetKey returns it, without RemoveDocumentKeyPrefix, and sets no
        /// serie or number. The txt conversion overwrites docAndID.Doc on the caller's object. A
        /// failure is logged and yields an empty string, and fileName stays empty when the failure
        /// comes before the name is built.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobVO docAndID, out string fileName)
        {
            fileName = string.Empty;
            try
            {
                StringBuilder data = new StringBuilder();
                string key = this.objDefault.GetKey(docAndID.Doc);
                string fileType;
                if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    docAndID.Doc = this.GetText(docAndID);
                    fileType = "txt";
                }
                else
                    fileType = "xml";
                data.Append(docAndID.Doc);
                IntegrationFileNameGenerator fileNameGenerator = new IntegrationFileNameGenerator()
                {
                    Pattern = docAndID.ConfigVO.PatternFileNameCanc,
                    Key = key,
                    Date = DateTime.Now.ToString("yyyyMMdd"),
                    Hour = DateTime.Now.ToString("HHmmss"),
                    HourComplete = DateTime.Now.ToString("HHmmssfff")
                };
                fileName = fileNameGenerator.Format();
                // The extension check ignores case, so a name already ending in .TXT is kept as it
                // is, while a name such as K_canc becomes K_canc.txt.
                if (!fileName.EndsWith("." + fileType, StringComparison.InvariantCultureIgnoreCase))
                    fileName = fileName + "." + fileType;
                return data.ToString();
            }
            catch (Exception ex)
            {
                this._log.ErrorFormat("Erro ao obter dados de integração documento de cancelamento: {0}", (object)ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks up the job by EntryJobID to read its XML settings. Loading the document into
        /// XmlDocument and taking InnerXml reserializes it, and malformed input throws
        /// XmlException. For NFe, CTe and CTe-OS entry jobs whose XML config sets ReplaceSemicolon,
        /// HTML characters are removed, any remaining "&amp;amp;" is deleted and each ";" becomes
        /// ",". Other job kinds, and jobs without that setting, go to ConvertXmlToTxt unchanged.
        /// </summary>
        private string GetText(DocAndEntryJobVO docAndID)
        {
            ITorrelioJobService service = (ITorrelioJobService)((AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService(ServiceConst.TorrelioJob);
            TorrelioEntryJobVO torrelioEntryJob = service.FindTorrelioEntryJobByCode(docAndID.EntryJobID);
            string s = docAndID.Doc;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(s);
            s = xmlDocument.InnerXml;
            // The job's kind picks the branch; each case then casts the job to its specific VO
            // type to reach XMLConfig.
            switch ((TorrelioJobType)((TorrelioJobVO)torrelioEntryJob).kind)
            {
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO torrelioEntryNfeJob = (TorrelioEntryNFeJobVO)torrelioEntryJob;
                    if (torrelioEntryNfeJob.XMLConfig != null && ((XMLEntryConfigVO)torrelioEntryNfeJob.XMLConfig).ReplaceSemicolon)
                    {
                        s = s.RemoveHTMLCharacter();
                        s = s.Replace("&amp;", "");
                        s = s.Replace(";", ",");
                        break;
                    }
                    break;
                case TorrelioJobType.EntryCTe:
                    TorrelioEntryCTeJobVO torrelioEntryCteJob = (TorrelioEntryCTeJobVO)torrelioEntryJob;
                    if (torrelioEntryCteJob.XMLConfig != null && ((XMLEntryConfigVO)torrelioEntryCteJob.XMLConfig).ReplaceSemicolon)
                    {
                        s = s.RemoveHTMLCharacter();
                        s = s.Replace("&amp;", "");
                        s = s.Replace(";", ",");
                        break;
                    }
                    break;
                case TorrelioJobType.EntryCTeOS:
                    TorrelioEntryCTeOSJobVO torrelioEntryCteosJob = (TorrelioEntryCTeOSJobVO)torrelioEntryJob;
                    if (torrelioEntryCteosJob.XMLConfig != null && ((XMLEntryConfigVO)torrelioEntryCteosJob.XMLConfig).ReplaceSemicolon)
                    {
                        s = s.RemoveHTMLCharacter();
                        s = s.Replace("&amp;", "");
                        s = s.Replace(";", ",");
                        break;
                    }
                    break;
            }
            return s.ConvertXmlToTxt();
        }
    }
}
