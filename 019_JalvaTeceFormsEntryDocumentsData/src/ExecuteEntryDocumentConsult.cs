/*
 * Stores a query result as an EntryKind.Consult database integration and falls back to a
 * "Consulta" file when the insert cannot be made. Execute converts XML input to text through
 * GetText. GetText reparses the XML and looks up the entry job by its id. For NFe, CTe and CTeOS
 * jobs whose XML settings ask for it, it strips HTML characters and '&amp;' and swaps ';' for ','.
 * HelperXml.ConvertXmlToTxt then produces the text. GetIntegrationData builds the same text plus a
 * file name from the document key, and writes the converted text back into the object it is given.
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
    public class ExecuteEntryDocumentConsult : AbstractExecuteEntryDocument
    {
        public ExecuteEntryDocumentConsult(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            _service = s;
            objdb = o;
        }

        /// <summary>
        /// value must be a DocAndEntryJobIDVO. A wrong type, malformed XML or a failed job lookup
        /// throws inside the outer try and is only logged, so callers never see an exception.
        /// </summary>
        public override void Execute(object value)
        {
            try
            {
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;
                string fileName = "Consulta_" + DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                fileName = fileName.Replace(":", "-");
                fileName = fileName.Replace("/", "-");
                fileName = fileName.Replace(" ", "_");
                int IntegrationID = 0;
                StringBuilder IntegrationData = new StringBuilder();
                // docAndID.Doc is not modified on this path; only the converted text goes to the
                // database.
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
                        _log.Error(ex);
                        IntegrationID = 0;
                    }
                }
                // A non-positive id covers three cases: no connection, an insert that threw, or a
                // service that returned 0 or less.
                if (IntegrationID > 0)
                {
                    _log.Debug("Integração de consulta inserida no BD");
                }
                else
                {
                    SetDBOfflineAndCreateIntegrationFile(docAndID, "Consulta", fileName);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de consulta. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Unlike Execute, this path overwrites docAndID.Doc with the converted text. It names the
        /// file "Consulta_" plus the key, with the txt extension for converted XML and xml
        /// otherwise, so key K gives Consulta_K.txt.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobIDVO docAndID, out string fileName)
        {
            var sb = new StringBuilder();
            string dataName = "Consulta_" + objdb.GetKey(docAndID.Doc);
            string extension = "xml";
            if (CheckIsXML(docAndID))
            {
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
            // InnerXml reserializes the parsed document, so the replacements below work on
            // normalized markup rather than the raw input; LoadXml throws on malformed XML.
            xml = doc.InnerXml;

            ITorrelioJobService torrelioJobServ = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var job = torrelioJobServ.FindTorrelioEntryJobByCode(docAndID.EntryJobId);

            // Job kinds other than these three leave the XML unchanged before conversion.
            switch ((TorrelioJobType)job.kind)
            {
                case TorrelioJobType.EntryNFe:
                    TorrelioEntryNFeJobVO nfeJob = (TorrelioEntryNFeJobVO)job;
                    if (nfeJob.XMLConfig != null)
                    {
                        var config = nfeJob.XMLConfig;
                        if (config.ReplaceSemicolon)
                        {
                            // '&amp;' is removed before ';' is replaced, or it would become
                            // '&amp,' and stay in the text. Turning ';' into ',' means the
                            // document adds no ';' of its own to the output.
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
