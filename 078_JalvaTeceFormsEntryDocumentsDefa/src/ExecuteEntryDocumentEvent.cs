/*
 * Writes an event document from an entry job to its integration folder, either as its XML or as
 * one semicolon-separated text line. Execute reads tpEvento and nSeqEvento from the original XML
 * and slices the document key for serie, nota and cnpj. It names the file from the configured
 * event pattern and hands the content to the shared DefaultIntegrationImpl for recording. It logs
 * and swallows every exception. GetIntegrationData builds the same content and name without
 * writing anything and lets exceptions reach its caller. Both call GetText when the configured
 * FileType is txt.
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
    public class ExecuteEntryDocumentEvent
    {
        private DefaultIntegrationImpl objDefault;
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

        public ExecuteEntryDocumentEvent(DefaultIntegrationImpl objDefault)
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
                // These tags must be read before GetText replaces Doc with text, because the text
                // line no longer carries XML tags.
                name.TpEvento = xmlManipulation.TagSeek(docAndID.Doc, "tpEvento");
                name.NSeqEvento = xmlManipulation.TagSeek(docAndID.Doc, "nSeqEvento");

                var key = objDefault.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();
                var cnpj = string.Empty;
                var serie = string.Empty;
                var nota = string.Empty;

                try
                {
                    // Fixed offsets: cnpj 6 to 19, serie 22 to 24, nota 25 to 33. A key under 34
                    // characters throws part way, and the empty catch leaves the remaining fields
                    // empty.
                    cnpj = key.Substring(6, 14);
                    serie = key.Substring(22, 3);
                    nota = key.Substring(25, 9);
                }
                catch (Exception) { }

                // The key is logged even when slicing failed, which helps trace a file written
                // with empty serie or nota.
                _log.DebugFormat("Iniciando integração de evento {0} do documento {1}", name.TpEvento, key);

                string fileType;
                if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The already sliced key is passed in, so the text line carries the same key
                    // used in the file name.
                    docAndID.Doc = GetText(docAndID, key);
                    fileType = "txt";
                }
                else fileType = "xml";

                StringBuilder integrationData = new StringBuilder();
                integrationData.Append(docAndID.Doc);

                name.Pattern = docAndID.ConfigVO.PatternFileNameEvent;
                // Unlike the DFe writer, the event name includes the full key, so events of
                // different documents get distinct names even with the same serie and nota.
                name.Key = key;
                name.Date = DateTime.Now.ToString("yyyyMMdd");
                name.Hour = DateTime.Now.ToString("HHmmss");
                name.HourComplete = DateTime.Now.ToString("HHmmssfff");
                name.Serie = serie;
                name.Nota = nota;

                string fileName = name.Format();

                string folder = objDefault.GetFolder(cnpj, serie, docAndID.ConfigVO);

                // If recording in the main folder throws, the outer catch skips the additional
                // repositories.
                objDefault.RecordFile(folder, fileName, integrationData, docAndID.ConfigVO, fileType);

                //Gravar em paralelo para repositorios adicionais
                objDefault.SaveIntegrationToAdditionalRepositories(fileName, integrationData, docAndID.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de evento. Detalhes: {0}", ex.FormatExceptionMsg());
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

            var key = objDefault.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();

            string fileType;
            if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
            {
                docAndID.Doc = GetText(docAndID, key);
                fileType = "txt";
            }
            else fileType = "xml";

            integrationData.Append(docAndID.Doc);

            name.Pattern = docAndID.ConfigVO.PatternFileNameEvent;
            name.Key = key;
            name.Date = DateTime.Now.ToString("yyyyMMdd");
            name.Hour = DateTime.Now.ToString("HHmmss");
            name.HourComplete = DateTime.Now.ToString("HHmmssfff");

            fileName = name.Format();
            // The extension is added only when missing, ignoring case: a formatted "abc" with txt
            // becomes "abc.txt", while "abc.TXT" stays as it is.
            if (!fileName.EndsWith("." + fileType, StringComparison.InvariantCultureIgnoreCase))
                fileName = fileName + "." + fileType;

            return integrationData.ToString();
        }

        /// <summary>
        /// Reparses the XML, applies the job's semicolon option, then builds the text line field by
        /// field instead of using a generic converter.
        /// </summary>
        private string GetText(DocAndEntryJobVO docAndID, string documentKey)
        {
            string doc = docAndID.Doc;

            System.Xml.XmlDocument docXml = new System.Xml.XmlDocument();
            docXml.LoadXml(doc);
            doc = docXml.InnerXml;

            ITorrelioJobService service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var entryJob = service.FindTorrelioEntryJobByCode(docAndID.EntryJobID);

            // A null job makes the read of kind throw. Kinds other than NFe, CTe and CTeOS skip
            // the replacements.
            switch ((TorrelioJobType)entryJob.kind)
            {
                case TorrelioJobType.EntryNFe:
                    var nfeJob = (TorrelioEntryNFeJobVO)entryJob;
                    // With ReplaceSemicolon set, each semicolon in the XML becomes a comma before
                    // the values below are read. Values then cannot add separators to the line,
                    // since ";" is the field delimiter.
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

            _log.Debug("Convertendo integração para formato texto");
            // The line holds fifteen values in fixed order joined by fourteen semicolons, with
            // none after the last. A tag TagSeek does not find still keeps its position in the
            // line.
            StringBuilder fileContent = new StringBuilder();
            Oblato.Parser.XmlManipulation pxm = new Oblato.Parser.XmlManipulation();

            fileContent.Append(pxm.TagSeekAttribute(doc, "infEvento ", "Id")).Append(";");         // Protocolo
            fileContent.Append(pxm.TagSeek(doc, "tpAmb")).Append(";");                             // Tp.Ambiente 1- Produção 2-Homologação
            fileContent.Append(pxm.TagSeek(doc, "verAplic")).Append(";");                          // Versão da aplicação
            fileContent.Append(pxm.TagSeek(doc, "cOrgao")).Append(";");                            // código do orgão
            fileContent.Append(pxm.TagSeek(doc, "cStat")).Append(";");                             // código do status
            fileContent.Append(pxm.TagSeek(doc, "xMotivo")).Append(";");                           // motivo da resposta
            // The key comes from the parameter, not from the XML, so it has any prefix already
            // removed.
            fileContent.Append(documentKey).Append(";");                                           // chave NF-e
            fileContent.Append(pxm.TagSeek(doc, "tpEvento")).Append(";");                          // tipo de evento
            fileContent.Append(pxm.TagSeek(doc, "xEvento")).Append(";");                           // descrição do evento
            fileContent.Append(pxm.TagSeek(doc, "nSeqEvento")).Append(";");                        // sequencia do evento
            fileContent.Append(pxm.TagSeek(doc, "CNPJDest")).Append(";");                          // CNPJ do destinatario (para cancelamento por empresa nao emitente)
            fileContent.Append(pxm.TagSeek(doc, "emailDest")).Append(";");                         // e-mail do destinatario (para carta de correcao)
            fileContent.Append(pxm.TagSeek(doc, "dhRegEvento")).Append(";");                       // data do evento
            fileContent.Append(pxm.TagSeek(doc, "nProt")).Append(";");                             // protocolo de registro
            fileContent.Append(pxm.TagSeek(doc, "chNFe2"));                                        // chave NFe referenciada (para cancelamento por empresa nao emitente)

            return fileContent.ToString();
        }
    }
}
