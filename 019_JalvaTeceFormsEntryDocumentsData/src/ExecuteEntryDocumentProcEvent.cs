/*
 * Records a processed event as an EntryKind.ProcEvent database integration, and falls back to a
 * "ProcEvento" file when the insert yields no positive id. XML input is reparsed and converted
 * with HelperXml.ConvertXmlToTxt. Before that, the entry job is looked up through ServiceFactory.
 * If it is an NFe, CTe or CTeOS job, or an MDFe job when no entry job is found, its
 * ReplaceSemicolon setting can strip HTML characters and '&amp;' and turn ';' into ','.
 * GetIntegrationData builds the file form from the same text and a key-based name.
 */
using System;
using System.Text;
using System.Xml;

using log4net;

using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;

using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;

using Oblato.Parser;

using JalvaTec.Util;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Através dessa classe o eForms executa a integração de procEventos
    /// </summary>
    public class ExecuteEntryDocumentProcEvent : AbstractExecuteEntryDocument
    {
        /// <summary>
        /// Records a processed event under EntryKind.ProcEvent; unlike the other types it also
        /// accepts MDFe jobs when preparing the text.
        /// </summary>
        public ExecuteEntryDocumentProcEvent(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            _service = s;
            objdb = o;
        }

        /// <summary>
        /// Método de execução da integração de procEventos
        /// </summary>
        /// <param name="value"></param>
        public override void Execute(object value)
        {
            try
            {
                // A value of another type throws here and is logged by the outer catch.
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;
                // Time plus tick count. ':' and '/' become '-' and spaces become '_', so 10:30:00
                // becomes 10-30-00 in the name.
                string fileName = "ProcEvento_" + DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                fileName = fileName.Replace(":", "-");
                fileName = fileName.Replace("/", "-");
                fileName = fileName.Replace(" ", "_");
                int IntegrationID = 0;
                StringBuilder IntegrationData = new StringBuilder();
                // Raw non-XML text is stored as is; XML is converted by GetText and can throw on
                // bad markup.
                IntegrationData.Append(CheckIsXML(docAndID) ? GetText(docAndID) : docAndID.Doc);

                if (objdb.IsConnected(docAndID.EntryJobId))
                {
                    try
                    {
                        DatabaseIntegrationDataVO dataVO = new DatabaseIntegrationDataVO(IntegrationData.ToString(), 0, EntryKind.ProcEvent);
                        IntegrationID = _service.AddDatabaseIntegration(dataVO, docAndID.ConfigVO, DBIntegrationType.Input);
                    }
                    catch (Exception ex)
                    {
                        // An insert exception is logged and treated as no insert, so the document
                        // still reaches the fallback.
                        _log.Error(ex);
                        IntegrationID = 0;
                    }
                }
                // A non-positive id, from a failed connection check or a failed insert, routes to
                // the "ProcEvento" fallback.
                if (IntegrationID > 0)
                {
                    _log.Debug("Integração de procEvento inserida no BD");
                }
                else
                {
                    SetDBOfflineAndCreateIntegrationFile(docAndID, "ProcEvento", fileName);
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here and is only logged; Execute never throws to its caller.
                _log.ErrorFormat("Erro ao executar integração de procEvento. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Método  utilizado para retornar os dados para a integração do tipo arquivo caso 
        /// o Offline esteja ativo
        /// </summary>
        /// <param name="docAndID"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetIntegrationData(DocAndEntryJobIDVO docAndID, out string fileName)
        {
            var sb = new StringBuilder();
            // Uses the "Evento_" prefix, the same as the event integration, so key K gives
            // Evento_K.txt or Evento_K.xml.
            string dataName = "Evento_" + objdb.GetKey(docAndID.Doc);
            string extension = "xml";
            if (CheckIsXML(docAndID))
            {
                // The caller's Doc is overwritten with the converted text, so the object holds
                // text after this call.
                docAndID.Doc = GetText(docAndID);
                extension = "txt";
            }

            sb.Append(docAndID.Doc);

            fileName = dataName + "." + extension;
            return sb.ToString();
        }

        private string GetText(DocAndEntryJobIDVO docAndID)
        {
            string xml = docAndID.Doc;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            xml = doc.InnerXml;

            // Here the service comes from ServiceFactory.Instance.Factory rather than the
            // ConnectorServiceFactory used by the other entry types.
            ITorrelioJobService torrelioJobServ = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            var job = torrelioJobServ.FindTorrelioEntryJobByCode(docAndID.EntryJobId);

            // A missing entry job sends the lookup on to MDFe jobs below instead of reading kind
            // from null.
            if (job != null)
            {
                switch ((TorrelioJobType)job.kind)
                {
                    case TorrelioJobType.EntryNFe:
                        TorrelioEntryNFeJobVO nfeJob = (TorrelioEntryNFeJobVO)job;
                        if (nfeJob.XMLConfig != null)
                        {
                            var config = nfeJob.XMLConfig;
                            if (config.ReplaceSemicolon)
                            {
                                // '&amp;' is removed before ';' becomes ','. Otherwise it would
                                // remain as '&amp,'. If the entity survives RemoveHTMLCharacter,
                                // 'A&amp;B;C' ends as 'AB,C'.
                                xml = HelperXml.RemoveHTMLCharacter(xml);
                                xml = xml.Replace("&amp;", "");
                                xml = xml.Replace(";", ",");
                            }
                        }
                        break;
                    case TorrelioJobType.EntryCTe:
                        TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)job;
                        if (cteJob.XMLConfig != null)
                        {
                            var config = cteJob.XMLConfig;
                            if (config.ReplaceSemicolon)
                            {
                                xml = HelperXml.RemoveHTMLCharacter(xml);
                                xml = xml.Replace("&amp;", "");
                                xml = xml.Replace(";", ",");
                            }
                        }
                        break;
                    case TorrelioJobType.EntryCTeOS:
                        TorrelioEntryCTeOSJobVO cteOSJob = (TorrelioEntryCTeOSJobVO)job;
                        if (cteOSJob.XMLConfig != null)
                        {
                            var config = cteOSJob.XMLConfig;
                            if (config.ReplaceSemicolon)
                            {
                                xml = HelperXml.RemoveHTMLCharacter(xml);
                                xml = xml.Replace("&amp;", "");
                                xml = xml.Replace(";", ",");
                            }
                        }
                        break;
                }
            }
            else
            {
                // If neither lookup finds a job, or the MDFe job has no XMLConfig, the XML reaches
                // the conversion unchanged.
                var jobmdfe = torrelioJobServ.FindTorrelioEntryMDFeJobByCode(docAndID.EntryJobId);
                if (jobmdfe != null)
                {
                    if (jobmdfe.XMLConfig != null)
                    {
                        var config = jobmdfe.XMLConfig;
                        if (config.ReplaceSemicolon)
                        {
                            xml = HelperXml.RemoveHTMLCharacter(xml);
                            xml = xml.Replace("&amp;", "");
                            xml = xml.Replace(";", ",");
                        }
                    }
                }
            }

            // Conversion always runs on the reserialized markup, cleaned or not.
            return HelperXml.ConvertXmlToTxt(xml);
        }
    }
}
