/*
 * Builds PDF printing items for logged fiscal documents and produces each document's PDF bytes for
 * a controller, leaving them in the session under SessionKeys.TempBuffer. CreatePDFPrintingItem
 * resolves the document's job and the cold connection to use, and CreatePDFFile then either reuses
 * bytes already on the item, downloads the PDF from that cold connection's web service, or renders
 * it locally. Local rendering needs CreateXmlData to assemble the print XML from the stored
 * process and GetByteArrayFromFile to read back the temporary file. Failures are reported through
 * SetActionResult as a model-state JSON result, while success returns null.
 */
using eMonitor.App_GlobalResources;
using log4net;
using TORRELIO.eForms.CstatHelper;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Cold;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Core.Service;
using System.Web.Mvc;
using eMonitor.Models;

namespace eMonitor.Helpers
{
    public class DocumentsHelper
    {
        /// <summary>
        /// Busca itens de impressão a partir de VO informada.
        /// </summary>
        /// <param name="documents">VO a ser convertida em itens de impressão</param>
        /// <returns>Lista de itens de impressão</returns>
        public static List<PDFPrintingItemVO> GetPDFPrintingItems(List<LogDocumentForActionVO> documents)
        {
            // Items are produced one per document in input order, so an empty input gives an empty
            // list.
            List<PDFPrintingItemVO> list = new List<PDFPrintingItemVO>();

            foreach (LogDocumentForActionVO document in documents)
            {
                PDFPrintingItemVO item = CreatePDFPrintingItem(document);
                list.Add(item);                
            }

            return list;
        }

        public static PDFPrintingItemVO CreatePDFPrintingItem(LogDocumentForActionVO document)
        {
            // Fields not set here, such as FileBytes, keep their defaults, so CreatePDFFile will
            // later have to fetch or render the PDF.
            PDFPrintingItemVO pDFPrintingItemVO = new PDFPrintingItemVO();
            pDFPrintingItemVO.AccessKey = document.DocKey;

            ITorrelioJobService torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            TorrelioJobVO torrelioJobVO = torrelioJobService.FindTorrelioJobByCode((int)document.JobId);
            ColdConnectionVO coldConnectionVO = null;

            // Entry jobs keep the cold connection id in their XML configuration, while every other
            // kind finds it through the job's link components.
            switch ((TorrelioJobType)torrelioJobVO.kind)
            {
                case TorrelioJobType.EntryNFe:
                case TorrelioJobType.EntryCTe:
                case TorrelioJobType.EntryMDFe:
                case TorrelioJobType.EntryCTeOS:
                    IOutputConnectionService outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

                    int idCold = 0;

                    // CTeOS jobs read the same CTe id field as CTe jobs. If none of the four type
                    // tests matches, idCold stays 0 and code 0 is looked up.
                    if (torrelioJobVO is TorrelioEntryNFeJobVO nfe)
                    {
                        idCold = nfe.XMLConfig.NFeColdConnectionID;
                    }
                    else if (torrelioJobVO is TorrelioEntryCTeJobVO cte)
                    {
                        idCold = cte.XMLConfig.CTeColdConnectionID;
                    }
                    else if (torrelioJobVO is TorrelioEntryMDFeJobVO mdfe)
                    {
                        idCold = mdfe.XMLConfig.MDFeColdConnectionID;
                    }
                    else if (torrelioJobVO is TorrelioEntryCTeOSJobVO cteOS)
                    {
                        idCold = cteOS.XMLConfig.CTeColdConnectionID;
                    }

                    coldConnectionVO = outputConnectionService.FindColdByCode(idCold);
                    break;
                default:
                    coldConnectionVO = GetColdConnection(torrelioJobVO.TORRELIOLinkComponent);
                    break;
            }

            // When no connection is found, Connection keeps its default, and CreatePDFFile then
            // reports Msg004 for colded documents.
            if (coldConnectionVO != null)
                pDFPrintingItemVO.Connection = coldConnectionVO;

            pDFPrintingItemVO.Colded = document.Cold;
            pDFPrintingItemVO.LogDocID = document.DocumentId;
            // JobKind is copied so that CreatePDFFile can send Event jobs to the cold web service
            // without looking the job up again.
            pDFPrintingItemVO.JobKind = torrelioJobVO.kind;

            return pDFPrintingItemVO;
        }

        public static ColdConnectionVO GetColdConnection(TORRELIOLinkComponentVO torrelioLink)
        {
            // Searches depth-first and returns the first cold connection found in group order. A
            // group whose members hold none gives null.
            if (torrelioLink is TORRELIOLinkGroupVO TORRELIOLinkGroupVO)
            {
                foreach (var link in TORRELIOLinkGroupVO.TORRELIOLinkComponent)
                {
                    var cold = GetColdConnection(link);
                    if (cold != null)
                        return cold;
                }
            }
            else
            {
                // A leaf whose output connection is not a ColdConnectionVO yields null through the
                // as cast, so the search goes on with the next sibling.
                return torrelioLink.OutputConnection as ColdConnectionVO;
            }

            return null;
        }

        /// <summary>
        /// Returns null on success, with the PDF bytes stored in the session. On any failure it
        /// returns a JSON validation result that carries the access key and a localized message.
        /// The flags are passed only to local rendering.
        /// </summary>
        public static ActionResult CreatePDFFile(Controller controller, PDFPrintingItemVO vo, bool canceled = false, bool closed = false, bool forbidden = false)
        {
            if (vo.FileBytes == null)
            {
                var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

                // The Colded status in the log is checked before the item's own Colded flag, so
                // such documents get Msg007 and no file.
                if (logDocumentService.HasStatus(vo.LogDocID, LogDocumentStatusEnum.Colded))
                {
                    return SetActionResult(controller, vo.AccessKey, string.Empty, string.Format(Language.ProcessedDocumentsGetFileCold_Msg007));
                }
                else if (vo.Colded || vo.JobKind == (int)TorrelioJobType.Event)
                {
                    // Event jobs are always served from the cold web service even when the
                    // document is not flagged as colded.
                    if (vo.Connection != null && vo.Connection.webServiceAddress != string.Empty)
                    {
                        try
                        {
                            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                            // ConnectionData is set before the call so that the service works
                            // against this item's connection.
                            coldService.ConnectionData = vo.Connection;
                            byte[] pdfGenerated = coldService.GetPDFFromWebService(vo.Connection.webServiceAddress, vo.Connection.id, vo.AccessKey);

                            // A null or empty download counts as not found (Msg001) and nothing is
                            // written to the session.
                            if (pdfGenerated == null || pdfGenerated.Length == 0)
                                return SetActionResult(controller, vo.AccessKey, string.Empty, Language.ProcessedDocumentsGetFileCold_Msg001);

                            controller.Session[SessionKeys.TempBuffer] = pdfGenerated;
                        }
                        catch (System.Reflection.TargetInvocationException e)
                        {
                            JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                            return SetActionResult(controller, vo.AccessKey, string.Empty, Language.ProcessedDocumentsGetFileCold_Msg002);
                        }
                        catch (Exception e)
                        {
                            JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                            return SetActionResult(controller, vo.AccessKey, string.Empty, string.Format(Language.ProcessedDocumentsGetFileCold_Msg003, e.Message));
                        }
                    }
                    else
                        return SetActionResult(controller, vo.AccessKey, string.Empty, Language.ProcessedDocumentsGetFileCold_Msg004);
                }
                else
                {
                    var torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

                    // The job is loaded again from the log document rather than taken from the
                    // item, because rendering needs the full job configuration.
                    var logDocument = logDocumentService.FindLogDocumentById(vo.LogDocID);
                    var job = torrelioJobService.FindTorrelioJobByCode((int)logDocument.JobId);

                    string xml = CreateXmlData(logDocument, job);
                    // An empty string means no process was found for the document key, so no PDF
                    // can be rendered.
                    if (string.IsNullOrEmpty(xml))
                        return SetActionResult(controller, vo.AccessKey, string.Empty, Language.ProcessedDocumentsGetFileCold_Msg006);

                    // Takes the parent folder of the Content directory as the output folder: for
                    // example "C:\site\Content" gives "C:\site".
                    string directoryName = Path.GetDirectoryName(HttpContext.Current.Server.MapPath("~/Content"));

                    // The cast assumes every job reaching local rendering is a
                    // TORRELIOEletronicJobVO; any other type throws InvalidCastException.
                    string fileName = B2BHelper.CreatePDFFile(logDocument.DocumentKey, xml, (TORRELIOEletronicJobVO)job, null, false, directoryName, canceled, closed, forbidden);
                    if (string.IsNullOrEmpty(fileName))
                        return SetActionResult(controller, vo.AccessKey, string.Empty, Language.ProcessedDocumentsGetFileCold_Msg006);

                    // The temporary file is read into the session and then deleted. If reading
                    // fails, null is stored and the method still returns success.
                    controller.Session[SessionKeys.TempBuffer] = GetByteArrayFromFile(fileName);
                    System.IO.File.Delete(fileName);
                }
            }
            else
                controller.Session[SessionKeys.TempBuffer] = vo.FileBytes;

            return null;
        }

        public static string CreateXmlData(LogDocumentVO logDocument, TorrelioJobVO job)
        {
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // CTe jobs map to CTeSend, NFe jobs to NFeSend, and every other kind to FormsSend.
            // This kind selects the process to load.
            var kind = job.kind == TorrelioJobType.CTe.GetHashCode() ? ProcessorEnum.CTeSend : job.kind == TorrelioJobType.NFe.GetHashCode() ? ProcessorEnum.NFeSend : ProcessorEnum.FormsSend;
            // The authorized process is preferred, and any process for the key is the fallback.
            var process = processService.GetProcessAuthorized(logDocument.DocumentKey, kind);

            if (process == null)
                process = processService.GetProcess(logDocument.DocumentKey, kind);

            if (kind == ProcessorEnum.NFeSend)
            {
                var calcelSubstitutionEvent = logDocService.FindAllLogDocumentStatusByKind(logDocument.DocumentId, LogDocumentStatusEnum.Evento_cancelamento_por_substituicao_de_NFe_sob_contigencia_EPEC_Autorizado)?.FirstOrDefault();

                // The == false test is true only when ExtraDoc exists and lacks the boleto marker.
                // A null process or a null ExtraDoc gives null, so the process is not reloaded
                // with the EPEC substitution cancellation ticket.
                if (calcelSubstitutionEvent != null && process?.ExtraDoc?.Contains("<documento tipo=\"boleto\">") == false)
                {
                    process = processService.GetProcessAuthorizedWithTicket(logDocument.DocumentKey, kind, calcelSubstitutionEvent);
                }
            }

            if (process == null)
                return string.Empty;

            // The XML data logger is installed on the static service before any of the GetXmlData
            // calls below.
            ILog xmlDataLog = LogFactory.Instance.GetLogger(LogFactory.XmlData);
            XmlDataService.SetLogger(xmlDataLog);

            // Jobs that are neither CTe nor NFe fall to the MDFe branch and are cast to
            // TorrelioMDFeJobVO.
            if (job is TorrelioCteJobVO)
            {
                var param = new JalvaTec.eForms.DataServices.XmlData.Parameters.CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(param, (TorrelioCteJobVO)job);
                param.VerifyNotPrintFormulary = true;
                param.FilePath = process.InputFileName;
                // Each HelperXml step takes the previous step's output, starting from the document
                // joined with its authorization XML. Changing the order changes the XML that later
                // steps see.
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithNprot(process.Document, process.AutXml);
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithNRegEPEC(logDocument.DocumentId, param.Xml);
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithDescDocOriginal(logDocument.DocumentId, param.Xml);
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithRePrintMessage(logDocument.DocumentId, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                param.ExtraDoc = process.ExtraDoc;
                // A PrinterID of 0 or less passes null instead of looking up a cached printer.
                XMLDataUtil.FillConvertPrinterVO(param, process.PrinterID > 0 ? PrinterCacheManager.Instance.GetPrinter(process.PrinterID) : null);
                param.DocumentKey = logDocument.DocumentKey;
                param.ConvertCodesToString = true;

                return XmlDataService.GetXmlDataCTe(param);
            }
            else if (job is TorrelioNfeJobVO)
            {
                var param = new JalvaTec.eForms.DataServices.XmlData.Parameters.NFeXmlDataParameters();
                XMLDataUtil.FillConvertNFeXmlDataVO(param, (TorrelioNfeJobVO)job);
                param.VerifyNotPrintFormulary = true;
                param.FilePath = process.InputFileName;
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithNprot(process.Document, process.AutXml);
                // NFe adds the EPEC registration only when the job uses EPEC, while CTe always
                // adds it and MDFe never does.
                if ((job as TorrelioNfeJobVO).UseEPEC)
                    param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithNRegEPEC(logDocument.DocumentId, param.Xml);
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithDescDocOriginal(logDocument.DocumentId, param.Xml);
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithRePrintMessage(logDocument.DocumentId, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                param.ExtraDoc = process.ExtraDoc;
                XMLDataUtil.FillConvertPrinterVO(param, process.PrinterID > 0 ? PrinterCacheManager.Instance.GetPrinter(process.PrinterID) : null);
                // Unlike the CTe and MDFe branches, NFe leaves ConvertCodesToString unset.
                param.DocumentKey = logDocument.DocumentKey;

                return XmlDataService.GetXmlDataNFe(param);
            }
            else
            {
                var param = new JalvaTec.eForms.DataServices.XmlData.Parameters.MDFeXmlDataParameters();
                XMLDataUtil.FillConvertMDFeXmlDataVO(param, (TorrelioMDFeJobVO)job);
                param.VerifyNotPrintFormulary = true;
                param.FilePath = process.InputFileName;
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithNprot(process.Document, process.AutXml);
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithDescDocOriginal(logDocument.DocumentId, param.Xml);
                param.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithRePrintMessage(logDocument.DocumentId, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                param.ExtraDoc = process.ExtraDoc;
                XMLDataUtil.FillConvertPrinterVO(param, process.PrinterID > 0 ? PrinterCacheManager.Instance.GetPrinter(process.PrinterID) : null);
                param.DocumentKey = logDocument.DocumentKey;
                param.ConvertCodesToString = true;

                return XmlDataService.GetXmlDataMDFe(param);
            }
        }

        public static byte[] GetByteArrayFromFile(string fileName)
        {
            try
            {
                byte[] buff = null;
                FileStream fs = new FileStream(fileName, FileMode.Open);
                // The buffer is sized from the file length found on disk, and a single Read call
                // fills it.
                long numBytes = new FileInfo(fileName).Length;
                buff = new byte[numBytes];
                fs.Read(buff, 0, buff.Length);
                fs.Close();

                return buff;
            }
            catch { }
            return null;
        }

        public static ActionResult SetActionResult(Controller controller, string accessKey, string key, string message)
        {
            // An empty key records the message as a model-level error rather than a field error,
            // and every caller here passes an empty key.
            controller.ModelState.AddModelError(key, message);

            return controller.ModelState.JsonValidation(accessKey);
        }
      
    }
}
