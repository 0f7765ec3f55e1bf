/*
 * Sends a DFe distribution document to the database as an EntryKind.DFe input integration. XML
 * input is first reparsed and the entry job is fetched by id. For NFe, CTe or CTeOS jobs with
 * ReplaceSemicolon set, the markup loses HTML characters and '&amp;', and ';' is replaced by ','.
 * HelperXml.ConvertXmlToTxt then produces the stored text. When the connection check fails, or the
 * insert throws or returns no positive id, the base class fallback runs with the "DFe" label and a
 * time-based name.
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

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Records a DFe distribution document under EntryKind.DFe, falling back to a "DFe" file when
    /// the database cannot take it.
    /// </summary>
    public class ExecuteEntryDocumentDFe : AbstractExecuteEntryDocument
    {
        public ExecuteEntryDocumentDFe(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            _service = s;
            objdb = o;
        }

        public override void Execute(object value)
        {
            try
            {
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;
                // Current time plus tick count. ':' and '/' become '-' and spaces become '_',
                // since ':' and '/' cannot appear in Windows file names; a time of 10:30:00
                // becomes 10-30-00.
                string fileName = "DFe_" + DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                fileName = fileName.Replace(":", "-");
                fileName = fileName.Replace("/", "-");
                fileName = fileName.Replace(" ", "_");
                int IntegrationID = 0;
                StringBuilder IntegrationData = new StringBuilder();
                // Non-XML input is stored verbatim. XML goes through GetText, which can throw, and
                // the outer handler then catches it.
                IntegrationData.Append(CheckIsXML(docAndID) ? GetText(docAndID) : docAndID.Doc);

                if (objdb.IsConnected(docAndID.EntryJobId))
                {
                    try
                    {
                        DatabaseIntegrationDataVO dataVO = new DatabaseIntegrationDataVO(IntegrationData.ToString(), 0, EntryKind.DFe);
                        IntegrationID = _service.AddDatabaseIntegration(dataVO, docAndID.ConfigVO, DBIntegrationType.Input);
                    }
                    catch (Exception ex)
                    {
                        // A failed insert is logged and treated like an offline database, so the
                        // document still reaches the fallback.
                        _log.Error(ex);
                        IntegrationID = 0;
                    }
                }
                if (IntegrationID > 0)
                {
                    _log.Debug("Integração de distribuição DFe inserida no BD");
                }
                else
                {
                    SetDBOfflineAndCreateIntegrationFile(docAndID, "DFe", fileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a wrong type for value, ends here and is not rethrown.
                _log.ErrorFormat("Erro ao executar integração de distribuição DFe. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        private string GetText(DocAndEntryJobIDVO docAndID)
        {
            string xml = docAndID.Doc;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The replacements below act on markup reserialized from the parsed document.
            xml = doc.InnerXml;

            ITorrelioJobService torrelioJobServ = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var job = torrelioJobServ.FindTorrelioEntryJobByCode(docAndID.EntryJobId);

            // job is cast to the concrete VO that matches its kind; any other kind skips the
            // cleanup.
            switch ((TorrelioJobType)job.kind)
            {
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO nfeJob = (TorrelioEntryNFeJobVO)job;
                    if (nfeJob.XMLConfig != null)
                    {
                        var config = nfeJob.XMLConfig;
                        if (config.ReplaceSemicolon)
                        {
                            // Order matters: '&amp;' is removed before ';' becomes ','. Otherwise
                            // a leftover '&amp;' would turn into '&amp,' and survive. If
                            // RemoveHTMLCharacter leaves it, 'A&amp;B;C' ends as 'AB,C'.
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
