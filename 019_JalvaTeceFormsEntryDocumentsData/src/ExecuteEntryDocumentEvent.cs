/*
 * Records an event message as an EntryKind.Event database integration, and falls back to an
 * "Evento" file when no positive id comes back. For XML input, GetText reparses the document. For
 * NFe, CTe and CTeOS jobs it applies the job's optional cleanup, removing HTML characters and
 * '&amp;' and turning ';' into ','. Instead of the generic XML-to-text conversion, it picks
 * fifteen values out of the markup and joins them with ';'. GetIntegrationData reuses that text
 * for the file form, names the file after the document key, and rewrites the caller's Doc along
 * the way.
 */
using System;
using System.Text;
using System.Xml;

using log4net;

using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;

using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;

using Oblato.Parser;

using JalvaTec.Util;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Através dessa classe o eForms executa a integração de eventos
    /// </summary>
    public class ExecuteEntryDocumentEvent : AbstractExecuteEntryDocument
    {
        public ExecuteEntryDocumentEvent(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            _service = s;
            objdb = o;
        }

        /// <summary>
        /// Método de execução da integração de eventos
        /// </summary>
        /// <param name="value"></param>
        public override void Execute(object value)
        {
            try
            {
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;
                // Timestamp plus tick count. ':' and '/' become '-' and spaces become '_', so
                // 10:30:00 appears as 10-30-00.
                string fileName = "Evento_" + DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                fileName = fileName.Replace(":", "-");
                fileName = fileName.Replace("/", "-");
                fileName = fileName.Replace(" ", "_");
                int IntegrationID = 0;
                StringBuilder IntegrationData = new StringBuilder();
                // XML is reduced to the fifteen-field line; other input is stored unchanged.
                IntegrationData.Append(CheckIsXML(docAndID) ? GetText(docAndID) : docAndID.Doc);

                if (objdb.IsConnected(docAndID.EntryJobId))
                {
                    try
                    {
                        DatabaseIntegrationDataVO dataVO = new DatabaseIntegrationDataVO(IntegrationData.ToString(), 0, EntryKind.Event);
                        IntegrationID = _service.AddDatabaseIntegration(dataVO, docAndID.ConfigVO, DBIntegrationType.Input);
                    }
                    catch (Exception ex)
                    {
                        // A thrown insert is logged and counted as no insert, so the fallback
                        // below handles the document.
                        _log.Error(ex);
                        IntegrationID = 0;
                    }
                }
                // An id of 0 or less means no connection or a failed insert, and the "Evento"
                // fallback runs.
                if (IntegrationID > 0)
                {
                    _log.Debug("Integração de evento inserida no BD");
                }
                else
                {
                    SetDBOfflineAndCreateIntegrationFile(docAndID, "Evento", fileName);
                }
            }
            catch (Exception ex)
            {
                // Nothing propagates from Execute: cast, parse and lookup errors all end in this
                // log entry.
                _log.ErrorFormat("Erro ao executar integração de evento. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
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
            // Key K gives Evento_K.txt when Doc was XML and Evento_K.xml otherwise.
            string dataName = "Evento_" + objdb.GetKey(docAndID.Doc);
            string extension = "xml";
            if (CheckIsXML(docAndID))
            {
                // The caller's Doc is replaced by the fifteen-field line, so the object no longer
                // holds XML after this call.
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
            // The field lookups below read this reserialized markup, not the raw input.
            xml = doc.InnerXml;

            ITorrelioJobService torrelioJobServ = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var job = torrelioJobServ.FindTorrelioEntryJobByCode(docAndID.EntryJobId);

            // Only these kinds get the cleanup; other kinds reach the field extraction unchanged.
            switch ((TorrelioJobType)job.kind)
            {
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO nfeJob = (TorrelioEntryNFeJobVO)job;
                    if (nfeJob.XMLConfig != null)
                    {
                        var config = nfeJob.XMLConfig;
                        if (config.ReplaceSemicolon)
                        {
                            // '&amp;' is removed before ';' becomes ','. Otherwise it would remain
                            // as '&amp,'. If RemoveHTMLCharacter leaves the entity, 'A&amp;B;C'
                            // ends as 'AB,C'.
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

            // When ReplaceSemicolon is on, the cleanup above has already removed every ';' from
            // the markup. The only ';' left in the line are the separators added below, so the
            // fields stay in place.
            _log.Debug("Convertendo integração para formato texto");
            var sb = new StringBuilder();
            var strXml = new XmlManipulation();
            // Id is read as an attribute of the tag named exactly "infEvento " with its trailing
            // space; the other fields are element values read by TagSeek.
            sb.Append(strXml.TagSeekAttribute(xml.ToString(), "infEvento ", "Id")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "tpAmb")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "verAplic")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "cOrgao")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "cStat")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "xMotivo")).Append(";");
            // The key comes from objdb.GetKey on the cleaned XML, with its prefix removed by the
            // RemoveDocumentKeyPrefix extension.
            sb.Append(objdb.GetKey(xml).RemoveDocumentKeyPrefix()).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "tpEvento")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "xEvento")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "nSeqEvento")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "CNPJDest")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "emailDest")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "dhRegEvento")).Append(";");
            sb.Append(strXml.TagSeek(xml.ToString(), "nProt")).Append(";");
            // The last field has no trailing ';', so a full line holds fifteen fields and fourteen
            // separators.
            sb.Append(strXml.TagSeek(xml.ToString(), "chNFe2"));
            return sb.ToString();
        }
    }
}
