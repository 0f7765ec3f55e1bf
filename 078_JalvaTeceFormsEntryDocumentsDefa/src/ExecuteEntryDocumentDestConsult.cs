/*
 * Produces the integration file for a destined-documents consultation. Execute runs on a
 * thread-pool thread, converts the XML to text when the configured type is txt, names the file
 * from PatternFileNameDestConsult without a key, and writes it through the shared
 * DefaultIntegrationImpl helpers, logging any failure. GetIntegrationData builds the same content
 * on the caller's thread and returns it with a file name. GetText normalizes the XML and,
 * depending on the entry job's settings, strips semicolons and HTML characters before converting
 * it to text.
 */
using log4net;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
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
    public class ExecuteEntryDocumentDestConsult
    {
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        private DefaultIntegrationImpl objDefault;

        public ExecuteEntryDocumentDestConsult(DefaultIntegrationImpl objDefault)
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
                // The key offsets supply cnpj and serie only for GetFolder and the name. When the
                // document yields no key long enough, both stay empty, and GetFolder finds no
                // match unless a specification has an empty CNPJ, so RecordFile falls back to
                // FilePath.
                try
                {
                    cnpj = key.Substring(6, 14);
                    serie = key.Substring(22, 3);
                    nota = key.Substring(25, 9);
                }
                catch (Exception ex)
                {
                }
                this._log.DebugFormat("Iniciando integração de documentos destinados do documento", new object[0]);
                string fileType;
                if (docAndEntryJobVo.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The text form replaces Doc on this work item before it is copied into the
                    // output buffer.
                    docAndEntryJobVo.Doc = this.GetText(docAndEntryJobVo);
                    fileType = "txt";
                }
                else
                    fileType = "xml";
                StringBuilder data = new StringBuilder();
                data.Append(docAndEntryJobVo.Doc);
                // The key is passed empty, so the name carries only the date, time, serie and
                // number values the pattern uses.
                string fileName = new IntegrationFileNameGenerator { Pattern = docAndEntryJobVo.ConfigVO.PatternFileNameDestConsult, Key = "", Date = DateTime.Now.ToString("yyyyMMdd"), Hour = DateTime.Now.ToString("HHmmss"), HourComplete = DateTime.Now.ToString("HHmmssfff"), Serie = serie, Nota = nota }.Format();
                string folder = this.objDefault.GetFolder(cnpj, serie, docAndEntryJobVo.ConfigVO);
                this.objDefault.RecordFile(folder, fileName, data, docAndEntryJobVo.ConfigVO, fileType);
                this.objDefault.SaveIntegrationToAdditionalRepositories(fileName, data, docAndEntryJobVo.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                this._log.ErrorFormat("Erro ao executar integração de envio. Detalhes: {0}", (object)ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Builds the same content as Execute on the caller's thread, but with no exception
        /// handling here, so failures in GetKey, XML loading or the job lookup reach the caller.
        /// The name uses PatternFileNameEnv and the key exactly as GetKey returns it, and the txt
        /// conversion overwrites docAndID.Doc.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobVO docAndID, out string fileName)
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
                Pattern = docAndID.ConfigVO.PatternFileNameEnv,
                Key = key,
                Date = DateTime.Now.ToString("yyyyMMdd"),
                Hour = DateTime.Now.ToString("HHmmss"),
                HourComplete = DateTime.Now.ToString("HHmmssfff")
            };
            fileName = fileNameGenerator.Format();
            // The extension check ignores case; a name without the extension, such as K_envi,
            // becomes K_envi.txt.
            if (!fileName.EndsWith("." + fileType, StringComparison.InvariantCultureIgnoreCase))
                fileName = fileName + "." + fileType;
            return data.ToString();
        }

        /// <summary>
        /// Parses the XML before the job lookup, so malformed input fails without a service call,
        /// and InnerXml gives the reserialized document. Stripping is applied only for NFe, CTe and
        /// CTe-OS entry jobs whose XML config sets ReplaceSemicolon: HTML characters are removed,
        /// any remaining "&amp;amp;" is deleted and each ";" becomes ",". Everything else goes to
        /// ConvertXmlToTxt as parsed.
        /// </summary>
        private string GetText(DocAndEntryJobVO docAndID)
        {
            string s = docAndID.Doc;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(s);
            s = xmlDocument.InnerXml;
            ITorrelioJobService service = (ITorrelioJobService)((AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService(ServiceConst.TorrelioJob);
            TorrelioEntryJobVO torrelioEntryJob = service.FindTorrelioEntryJobByCode(docAndID.EntryJobID);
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
