/*
 * Stores a recipient query as a database integration under EntryKind.Consult, and tags its
 * fallback with "DestConsulta". Execute builds the stored text from the raw document or, for XML,
 * from GetText. GetText reparses the XML and looks up the entry job. For NFe, CTe and CTeOS jobs
 * with ReplaceSemicolon set, it removes HTML characters and '&amp;' and turns ';' into ',' before
 * HelperXml.ConvertXmlToTxt. When there is no connection or the insert gives no positive id, the
 * base class fallback takes over. GetIntegrationData returns the same text and a key-based file
 * name, and leaves the converted text in the caller's object.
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
    /// Same flow as the query integration, but files are tagged "DestConsulta" and the database row
    /// is still stored with EntryKind.Consult.
    /// </summary>
    public class ExecuteEntryDocumentDestConsult : AbstractExecuteEntryDocument
    {
        public ExecuteEntryDocumentDestConsult(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            _service = s;
            objdb = o;
        }

        public override void Execute(object value)
        {
            try
            {
                // A wrong argument type throws InvalidCastException here, which the outer catch
                // only logs.
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;
                // Timestamp plus tick count. ':' and '/' become '-' and spaces become '_', so a
                // time of 10:30:00 ends as 10-30-00 in the name.
                string fileName = "DestConsulta_" + DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                fileName = fileName.Replace(":", "-");
                fileName = fileName.Replace("/", "-");
                fileName = fileName.Replace(" ", "_");
                int IntegrationID = 0;
                StringBuilder IntegrationData = new StringBuilder();
                // Non-XML input is stored as received; XML is converted first and can throw on
                // malformed markup.
                IntegrationData.Append(CheckIsXML(docAndID) ? GetText(docAndID) : docAndID.Doc);

                if (objdb.IsConnected(docAndID.EntryJobId))
                {
                    try
                    {
                        DatabaseIntegrationDataVO dataVO = new DatabaseIntegrationDataVO(IntegrationData.ToString(), 0, EntryKind.Consult);
                        IntegrationID = _service.AddDatabaseIntegration(dataVO, docAndID.ConfigVO, DBIntegrationType.Input);
                    }
                    catch (Exception ex)
                    {
                        // Insert failures are logged, and the id is forced to 0 so the fallback
                        // below still runs.
                        _log.Error(ex);
                        IntegrationID = 0;
                    }
                }
                // Any id of 0 or less, from a missing connection or a failed insert, sends the
                // document to the "DestConsulta" fallback.
                if (IntegrationID > 0)
                {
                    _log.Debug("Integração de consulta do destinatário inserida no BD");
                }
                else
                {
                    SetDBOfflineAndCreateIntegrationFile(docAndID, "DestConsulta", fileName);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de consulta do destinatário. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        public string GetIntegrationData(DocAndEntryJobIDVO docAndID, out string fileName)
        {
            var sb = new StringBuilder();
            // The prefix here is "DestConsult" with no underscore, so key K gives DestConsultK.txt
            // for converted XML and DestConsultK.xml otherwise.
            string dataName = "DestConsult" + objdb.GetKey(docAndID.Doc);
            string extension = "xml";
            if (CheckIsXML(docAndID))
            {
                // Overwrites the caller's Doc with the converted text, so later readers of this
                // object see text rather than XML.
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
            // InnerXml gives reserialized markup from the parsed document. LoadXml throws on
            // malformed input, and Execute's outer handler catches it.
            xml = doc.InnerXml;

            ITorrelioJobService torrelioJobServ = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var job = torrelioJobServ.FindTorrelioEntryJobByCode(docAndID.EntryJobId);

            // Only these three kinds get the optional cleanup; any other kind is converted as is.
            switch ((TorrelioJobType)job.kind)
            {
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO nfeJob = (TorrelioEntryNFeJobVO)job;
                    if (nfeJob.XMLConfig != null)
                    {
                        var config = nfeJob.XMLConfig;
                        if (config.ReplaceSemicolon)
                        {
                            // '&amp;' is removed before ';' becomes ','. Swapping the order would
                            // leave '&amp,' behind. If the entity survives RemoveHTMLCharacter,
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

            return HelperXml.ConvertXmlToTxt(xml);
        }
    }
}
