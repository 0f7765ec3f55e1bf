/*
 * Carries out the bulk and single-document actions of the entry documents monitor. Reject,
 * Reprocess and SearchEvents each restore the search filter from session, resolve the selection
 * through GetDocumentsFromAction, and then act on every document in turn. They count successes and
 * failures per document and record successful actions with Helper.LogAction. Download and
 * ConsultDFe build models for partial views, and DoDownload then serves the chosen content.
 * PrepareCSV builds a CSV FileContentResult and parks it in session under SessionKeys.TempBuffer,
 * so GetCSVFile only returns a file after PrepareCSV has succeeded earlier in the same session.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        #region Actions

        /// <summary>
        /// Rejeita os documentos selecionados
        /// </summary>
        /// <param name="documentIds"></param>
        /// <param name="allSearch"></param>
        /// <returns></returns>
        public JsonResult Reject(long[] documentIds, bool allSearch)
        {
            // Reuses the filter that the search screen stored in session. When none exists, it
            // builds one from LoadJobs with DocumentReceivedId and OperationType set to -1, so
            // GetDocumentsFromAction always has a filter to resolve allSearch against.
            var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel")
                         ?? new EntryDocumentsFilterModel(LoadJobs())
                         {
                             DocumentReceivedId = -1,
                             OperationType = -1
                         };
            // This empty JsonResult is only a starting value. SetResultOperation or ErrorException
            // replaces it before it is returned.
            JsonResult result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            var log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);

            try
            {
                // With allSearch true, the selection comes from the filter. Otherwise it comes
                // from the given ids.
                List<LogDocumentForActionVO> docs = GetDocumentsFromAction(documentIds, allSearch, filter);
                // Refuses the whole batch before any document is changed. The key test ignores
                // case, so one key starting with "MDFe" in a selection of ten blocks all ten. A
                // null DocKey throws here and falls to the outer catch.
                if(docs.Any(x => x.DocKey.ToLower().StartsWith("mdfe")))
                {
                    return JsonValidationError("", "Ação indisponível para documentos MDF-e");
                }           

                // These counters feed both result messages. Each document increments exactly one
                // of them.
                int contSucess = 0, contError = 0;
                foreach (var doc in docs)
                {
                    log.DebugFormat("Aguardando cancelamento para o documento (LogDocId: {0}). Usuário: {1}", doc.DocumentId, HttpContext.User.Identity.Name);

                    // The per-document try means one failing document is counted and logged while
                    // the rest of the batch still runs.
                    try
                    {
                        // A false return is counted as an error without throwing. An exception is
                        // also counted as an error, in the catch below.
                        if (eMonitorActionManager.WaitCancel(doc.DocumentId))
                        {
                            contSucess++;
                            log.DebugFormat("Documento (LogDocId: {0}) alterado para aguardando cancelamento com sucesso.", doc.DocumentId);
                            // The user action is recorded only for documents that actually moved
                            // to waiting-cancelling.
                            Helper.LogAction(doc.DocumentId, ActionEnum.WaitingCancelling);
                        }
                        else
                        {
                            contError++;
                            log.DebugFormat("Não foi possivel alterar o documento (LogDocId: {0}) para aguardando cancelamento.", doc.DocumentId);
                        }
                    }
                    catch (Exception ex)
                    {
                        contError++;
                        log.ErrorFormat("Erro ao alterar o documento (LogDocId: {0}) para aguardando cancelamento. Detalhes: {1}", doc.DocumentId, ex);
                    }
                }

                // Both messages are formatted every time, and the error flag is passed along with
                // them. For example, 3 successes and 1 failure give message 002 formatted with 3
                // and 1, and message 001 formatted with 3.
                result = SetResultOperation(ref result, contError > 0, "Information", String.Format(Language.EntryDocumentsRejectActionMsg_002, contSucess, contError), String.Format(Language.EntryDocumentsRejectActionMsg_001, contSucess));
                   
            }
            catch (Exception ex)
            {
                // Reached when resolving the documents or building the result throws. Failures of
                // individual documents never reach this catch.
                result = ErrorException(log, ex, Language.EntryDocumentsRejectDefaultError);
            }

            return result;
        }

        /// <summary>
        /// Reprocessa manualmente documentos selecionados
        /// </summary>
        /// <param name="documentIds"></param>
        /// <param name="allSearch"></param>
        /// <returns></returns>
        public JsonResult Reprocess(long[] documentIds, bool allSearch)
        {
            var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel")
                         ?? new EntryDocumentsFilterModel(LoadJobs())
                         {
                             DocumentReceivedId = -1,
                             OperationType = -1
                         };
            JsonResult result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            var log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);

            try
            {
                int contSucess = 0, contError = 0; 
                bool flagPpedDownError = false;

                // Gates the whole action on the filter's StatusId. When this returns false, no
                // document is reprocessed, and the outcome depends only on ModelState at the check
                // below.
                if (ValidateActionDocumentEntry("reprocess", filter.StatusId))
                {
                    List<LogDocumentForActionVO> docs = GetDocumentsFromAction(documentIds, allSearch, filter);
                    // Same MDF-e guard as Reject: a single matching key stops the batch before any
                    // reprocessing.
                    if (docs.Any(x => x.DocKey.ToLower().StartsWith("mdfe")))
                    {
                        return JsonValidationError("", "Ação indisponível para documentos MDF-e"); 
                    }
                    
                    foreach (var doc in docs)
                    {
                        
                        log.DebugFormat("Reprocessando documento (LogDocId: {0}). Usuário: {1}", doc.DocumentId, HttpContext.User.Identity.Name);

                        try
                        {
                            // A false return counts as a failure without an exception, and no
                            // action is logged for that document.
                            if (eMonitorActionManager.Reprocess(doc.DocumentId))
                            {
                                contSucess++;
                                log.DebugFormat("Documento (LogDocId: {0}) reprocessado com sucesso.", doc.DocumentId);
                                Helper.LogAction(doc.DocumentId, ActionEnum.Reprocess);
                            }
                            else
                            {
                                contError++;
                                log.DebugFormat("Não foi possivel reprocessado o documento (LogDocId: {0}).", doc.DocumentId);
                            }
                        }
                        catch (PedDownReprocessException ex)
                        {
                            // The flag stays set for the rest of the batch, so one PedDown failure
                            // decides the final message even if other documents fail for other
                            // reasons. This catch must come before the general Exception catch for
                            // it to be reached at all.
                            flagPpedDownError = true;
                            contError++;
                            log.ErrorFormat("Erro ao reprocessar o documento (LogDocId: {0}). Detalhes: {1}", doc.DocumentId, ex);
                        }
                        catch (Exception ex) { 
                            contError++;
                            log.ErrorFormat("Erro ao reprocessar o documento (LogDocId: {0}). Detalhes: {1}", doc.DocumentId, ex);
                        }
                    }
                    // Three outcomes. No errors and no PedDown failure give an information message
                    // with the success count. Errors without a PedDown failure give message 002.
                    // Any PedDown failure gives PedDownReprocessReject. For example, 5 documents
                    // with 4 successes and 1 PedDown failure produce PedDownReprocessReject
                    // formatted with 4 and 1.
                    if (contError == 0 && !flagPpedDownError) 
                    {
                        result.Data = new JString("Information", String.Format(Language.EntryDocumentsReprocessActionMsg_001, contSucess));
                    }
                    else if(!flagPpedDownError)
                    {
                        this.ModelState.AddModelError("", string.Format(Language.EntryDocumentsReprocessActionMsg_002, contSucess, contError));
                    }
                    else
                    {
                        this.ModelState.AddModelError("", string.Format(Language.PedDownReprocessReject, contSucess, contError));
                    }

                }

                // Any model error, whether added just above or earlier in the request, replaces
                // the result with validation JSON.
                if (!ModelState.IsValid)
                    result = ModelState.JsonValidation();

            }
            catch (Exception ex)
            {
                result = ErrorException(log, ex, Language.EntryDocumentsRejectDefaultError);
            }

            return result;
        }

        #region Search Events

        /// <summary>
        /// Gera eventos de busca para os documentos selecionados
        /// </summary>
        /// <param name="documentIds"></param>
        /// <param name="allSearch"></param>
        /// <returns></returns>
        public JsonResult SearchEvents(long[] documentIds, bool allSearch)
        {
            var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel")
                         ?? new EntryDocumentsFilterModel(LoadJobs())
                         {
                             DocumentReceivedId = -1,
                             OperationType = -1
                         };
            JsonResult result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            var log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);
            // Caches the job configuration by JobId for this request. A batch of many documents
            // from the same job then queries the service once for that job.
            IDictionary<long, TorrelioEntryJobVO> jobs = new Dictionary<long, TorrelioEntryJobVO>();


            try
            {
                List<LogDocumentForActionVO> docs = GetDocumentsFromAction(documentIds, allSearch, filter);

                if (docs.Any(x => x.DocKey.ToLower().StartsWith("mdfe")))
                {
                    return JsonValidationError("", "Ação indisponível para documentos MDF-e");
                }

                int successCount = 0, errorCount = 0;
                #region Search events

                var service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

                foreach (var doc in docs)
                {
                    log.DebugFormat("Buscando eventos para o documento (LogDocId: {0}). Usuário: {1}", doc.DocumentId, HttpContext.User.Identity.Name);

                    try
                    {
                        // Verifica se já tem a configuração no dicionario
                        TorrelioEntryJobVO vo;
                        // When the key is absent, TryGetValue leaves vo null, which triggers the
                        // lookup below.
                        jobs.TryGetValue(doc.JobId, out vo);

                        // Consulta se ainda não tem a configuração
                        if (vo == null)
                        {
                            // The long JobId is narrowed with Convert.ToInt32, which throws on
                            // values outside the int range. The per-document catch counts that as
                            // an error.
                            vo = service.FindTorrelioEntryJobByCode(Convert.ToInt32(doc.JobId));
                            jobs.Add(doc.JobId, vo);
                        }
                        bool success = false;
                        // The match on the first three characters is case-sensitive. Only keys
                        // beginning exactly with "NFe" or "CTe" are handled. Any other prefix
                        // leaves success false and counts as an error. A key shorter than three
                        // characters throws in Substring and is also counted as an error.
                        switch (doc.DocKey.Substring(0, 3))
                        {
                            case "NFe": // Busca de eventos da NFe                            
                                success = EventsHelper.CreateSearchEventsProcess(vo, doc.DocumentId, -1);
                                break;
                            case "CTe": // Busca de eventos da CTe
                                // Reading kind throws if no configuration was found for the job.
                                // That exception lands in the per-document catch.
                                if (vo.kind == 12) // Somente processo eventos de CTe por eventos
                                {
                                    success = EventsHelper.CreateSearchEventsProcessCTe(vo, doc.DocumentId, -1, string.Empty, string.Empty, true, false);
                                }
                                else
                                {
                                    // For other job kinds, it first checks whether a waiting
                                    // EntrySearchEventsCTe process already exists for this
                                    // document. The answer picks which
                                    // CreateSearchEventsProcessCTe overload and flags are used.
                                    var processServiceVerify = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
                                    var hasCheckEvent = processServiceVerify.HasProcess(doc.DocumentId, ProcessorEnum.EntrySearchEventsCTe, NewProcessStatus.Waiting);

                                    if (hasCheckEvent)
                                        success = EventsHelper.CreateSearchEventsProcessCTe(vo, doc.DocumentId, -1, string.Empty, string.Empty, false, true);
                                    else
                                        success = EventsHelper.CreateSearchEventsProcessCTe(vo, doc.DocumentId, -1, false);
                                }

                                break;
                        }

                        // Counting and action logging mirror Reject. The action is recorded only
                        // for documents whose search process was created.
                        if (success)
                        {
                            successCount++;
                            log.DebugFormat("Busca de eventos para o documento (LogDocId: {0}) gerada com sucesso.", doc.DocumentId);
                            Helper.LogAction(doc.DocumentId, ActionEnum.SearchEvents);
                        }
                        else
                        {
                            errorCount++;
                            log.DebugFormat("Não foi possivel gerar a busca de eventos para o documento (LogDocId: {0}).", doc.DocumentId);
                        }
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        log.ErrorFormat("Erro ao gerar a busca de eventos para o documento (LogDocId: {0}). Detalhes: {1}", doc.DocumentId, ex);
                    }
                }

                #endregion

                // As in Reject, one counter holds the successes and the other the failures.
                result = SetResultOperation(ref result, errorCount > 0, "Information", String.Format(Language.EntryDocumentsSearchEventsActionMsg_002, successCount, errorCount), String.Format(Language.EntryDocumentsSearchEventsActionMsg_001, successCount));
            }
            catch (Exception ex)
            {
                // Only failures outside the per-document loop reach here, such as resolving the
                // selection or obtaining the service.
                result = ErrorException(log, ex, Language.EntryDocumentsSearchEventsDefaultError);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Retorna o partialview para realizar os tipos de downloads possíveis para determinado monitor de X documentos
        /// </summary>
        /// <param name="documentIds"></param>
        /// <param name="allSearch"></param>
        /// <returns></returns>
        public ActionResult Download(long[] documentIds, bool allSearch)
        {
            // Same session-or-default filter as the bulk actions, written here as an explicit null
            // check.
            EntryDocumentsFilterModel filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");

            if (filter == null)
            {
                filter = new EntryDocumentsFilterModel(LoadJobs())
                             {
                                 DocumentReceivedId = -1,
                                 OperationType = -1
                             };
            }

            JsonResult result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };

            // Exactly one document must be selected. Zero selected gives message 002, and more
            // than one gives message 001, both before any service call.
            if (documentIds.Length == 0)
                return JsonValidationError(string.Empty, Language.EntryDocumentsDownloadActionMsg_002);
            if (documentIds.Length > 1)
                return JsonValidationError(string.Empty, Language.EntryDocumentsDownloadActionMsg_001);

            try
            {
                // Passes false instead of allSearch, so only the single given id is resolved. If
                // nothing is found, doc is null, and the dereference that follows throws into the
                // catch below.
                LogDocumentForActionVO doc = GetDocumentsFromAction(documentIds, false, filter).FirstOrDefault();

                var service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

                // The document's JobId is narrowed to int for the lookup. The job supplies the
                // name and id that go into the model.
                SimpleJobVO job = service.FindSimpleJobById((int)doc.JobId);

                if (!ModelState.IsValid)
                    result = ModelState.JsonValidation();

                EntryDocumentsDownloadModel model = new EntryDocumentsDownloadModel
                {
                    DocumentId = doc.DocumentId,
                    DocumentNumber = doc.DocNumber,
                    DocumentKey = doc.DocKey,
                    JobName = job.JobName,
                    JobId = job.Id,
                    ProcessId = 0
                };

                // Fills model.ListFormat with the download kinds available for this document. An
                // empty list ends the action with message 005 instead of showing the dialog.
                GetDownloadKinds(model);

                if (model.ListFormat.Count <= 0)
                    return JsonValidationError(string.Empty, Language.EntryDocumentsDownloadActionMsg_005);

                // Binds the formats to a drop-down using their Value and Text properties.
                model.Formats = new SelectList(model.ListFormat, "Value", "Text");
                return PartialView("_Download", model);
            }
            catch (Exception ex)
            {
                // The exception is written to the Windows event log under the "JalvaTec e-Monitor"
                // source. The user only sees generic message 003.
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.EntryDocumentsDownloadActionMsg_003);

            }
        }

        /// <summary>
        /// Retorna o modal para realizar as consultas possiveis do NF-e Analysis
        /// </summary>
        /// <param name="documentIds"></param>
        /// <param name="allSearch"></param>
        /// <returns></returns>
        public ActionResult ConsultDFe(long[] documentIds, bool allSearch)
        {
            // The service is obtained up front because the no-selection branch uses it to list
            // every entry NF-e job.
            var service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

            EntryDocumentsFilterModel filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");

            if (filter == null)
            {
                filter = new EntryDocumentsFilterModel(LoadJobs())
                {
                    DocumentReceivedId = -1,
                    OperationType = -1
                };
            }

            JsonResult result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };

            try
            {
                // Three cases. No selection opens the dialog blank, with every entry NF-e job to
                // choose from. One selection prefills the document and its own job. Two or more
                // selections give message 001.
                if (documentIds == null || documentIds.Length == 0)
                {
                    // captura a lista de jobs

                    DataSet ds = service.FindAllEntryNFeJobs();
                    // Reads the first table of the returned DataSet. It expects "ID" and "NAME"
                    // columns, and Convert.ToInt32 throws into the catch if an ID is not numeric.
                    DataRowCollection drc = ds.Tables[0].Rows;
                    List<SelectListItem> lstJobs = new List<SelectListItem>();
                    foreach (DataRow dr in drc)
                    {
                        int id = Convert.ToInt32(dr["ID"]);

                        string JobName = dr["NAME"].ToString();
                        lstJobs.Add(new SelectListItem { Value = id.ToString(), Text = JobName });
                    }
                    var ListJobs = new SelectList((IEnumerable<SelectListItem>)lstJobs, "Value", "Text");

                    var model = new EntryDocumentsConsultDFeModel
                    {
                        DocumentId = 0,
                        DocumentNumber = string.Empty,
                        DocumentKey = string.Empty,
                        JobName = string.Empty,
                        JobId = 0,
                        ProcessId = 0,
                        JobList = new SelectList((IEnumerable<SelectListItem>)ListJobs, "Value", "Text")

                    };

                    return PartialView("_ConsultDFe", model);
                }
                else if (documentIds.Length == 1)
                {
                    // As in Download, only the single given id is resolved, whatever allSearch
                    // says.
                    LogDocumentForActionVO doc = GetDocumentsFromAction(documentIds, false, filter).FirstOrDefault();

                    service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

                    SimpleJobVO job = service.FindSimpleJobById((int)doc.JobId);

                    if (!ModelState.IsValid)
                        result = ModelState.JsonValidation();

                    // The job list holds just the document's own job, so the dialog offers no
                    // other job choice.
                    List<SelectListItem> lstJobs = new List<SelectListItem>() {
                                        new SelectListItem { Value = job.Id.ToString(), Text = job.JobName}
                    };
                    var ListJobs = new SelectList((IEnumerable<SelectListItem>)lstJobs, "Value", "Text");

                    EntryDocumentsConsultDFeModel model = new EntryDocumentsConsultDFeModel
                    {
                        DocumentId = doc.DocumentId,
                        DocumentNumber = doc.DocNumber,
                        DocumentKey = doc.DocKey.RemoveDocumentKeyPrefix(),
                        JobName = job.JobName,
                        JobId = job.Id,
                        ProcessId = 0,
                        JobList = ListJobs
                    };

                    return PartialView("_ConsultDFe", model);
                }
                else
                {
                    return JsonValidationError(string.Empty, Language.EntryDocumentsConsultDFeActionMsg_001);
                }
            }
            catch (Exception ex)
            {
                // Same event-log handling as Download, followed by generic message 002.
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.EntryDocumentsConsultDFeActionMsg_002);
            }
        }

        public ActionResult DoDownload(EntryDocumentsDownloadModel document)
        {
            JsonResult jsonResult = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };

            string documentContent = string.Empty;
            string downloadFileName = string.Empty;
            var service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            SimpleJobVO job = service.FindSimpleJobById(document.JobId);
            // DownloadType "2" needs an integration file configured on the job. Without one, the
            // request is refused before any content is fetched.
            if (document.DownloadType == "2" && string.IsNullOrWhiteSpace(job.FileIntegration))
            {
                return JsonValidationError(string.Empty, "Processo não permitido. \nNão existe dll de integração cadastrada no job selecionado.");
            }

            // GetDownloadContent returns the content and sets downloadFileName through the out
            // parameter. The name is then used to choose the final extension.
            documentContent = GetDownloadContent(document, out downloadFileName);
            
            // Starts as an empty array, so null or empty content produces a zero-byte file instead
            // of throwing.
            byte[] buffer = new byte[0];

            // Empty content leaves buffer empty.
            if (!string.IsNullOrEmpty(documentContent))
                buffer = Encoding.UTF8.GetBytes(documentContent);

            FileContentResult fileResult = new FileContentResult(buffer, "application/doDownload");

            // Extension checks ignore case. A name with neither .txt nor .xml gets .xml when the
            // content is well-formed XML and .txt otherwise, so "nota" with "<a/>" becomes
            // "nota.xml". A .xml name with malformed content is lowercased and every ".xml"
            // becomes ".txt", so "NFe.XML" becomes "nfe.txt". A .txt name, or a .xml name with
            // well-formed content, is kept unchanged.
            if (!downloadFileName.ToLower().EndsWith(".txt") && !downloadFileName.ToLower().EndsWith(".xml"))
                fileResult.FileDownloadName = string.Format("{0}.{1}", downloadFileName, HelperXml.CheckWellFormedness(documentContent) ? "xml" : "txt");
            else
                if(downloadFileName.ToLower().EndsWith(".xml"))
                    if (!HelperXml.CheckWellFormedness(documentContent))
                        fileResult.FileDownloadName = downloadFileName.ToLower().Replace(".xml", ".txt");
                    else
                        fileResult.FileDownloadName = downloadFileName;
                else
                    fileResult.FileDownloadName = downloadFileName;

            // The download is recorded against the document id sent by the client.
            Helper.LogAction(document.DocumentId, ActionEnum.Download);

            return SetResultOperation(ref jsonResult, false, "Information", string.Empty, string.Empty);
        }

        #region Exportar CSV
        /// <summary>
        /// Gera File com resultado baseado na lista do grid
        /// </summary>
        /// <param name="exportData">IsAllSearch - Todos os reultados no CommandBuilder OU Seleção específica dos checkbox.
        /// FileName - Nome do arquivo de download
        /// DocumentIds - IDs dos logdocs do grid select.
        /// </param>
        /// <returns>Partial View "_DownloadCompleted"</returns>
        public ActionResult PrepareCSV(EntryDocumentsExportCSVModel exportData)
        {
            // Remains null only until one of the branches below assigns a result.
            ActionResult result = null;
            try
            {
                var logDocService = 
                    (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                var localPath = string.Empty;

                var selectedData = new List<EntryDocumentManagerVO>();
                // The source rows depend on the database provider. Under Informix, they come from
                // the LogDocumentMonitorEntryVO list cached in session and are copied into
                // EntryDocumentManagerVO. Otherwise, the EntryDocumentManagerVO list stored under
                // SessionKeys.Data is used directly.
                if (DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorInformixProvider)
                {
                    List<LogDocumentMonitorEntryVO> lstDocsFromSearch = (List<LogDocumentMonitorEntryVO>)Helper.GetObjectInSession("EntryDocumentsListInformix");
                    foreach (var doc in lstDocsFromSearch)
                    {
                        EventEnum lastManifestationreal = doc.LastManifestation;
                        EntryDocumentManagerVO entry = new EntryDocumentManagerVO()
                        {
                            DocumentId = doc.DocumentId,
                            Serie = doc.Serie,
                            DocNumber = doc.DocNumber,
                            CnpjEmit = doc.CnpjEmit,
                            EmissionDate = doc.EmissionDate,
                            Kind = doc.Kind,
                            LastEventStatus = String.IsNullOrWhiteSpace(doc.LastEventStatus) ? string.Empty
                                            : doc.LastEventStatus.Equals("success") ? "135" : "999",
                            Cold = doc.Cold,
                            LastManifestation = lastManifestationreal,
                            TotalValue = doc.TotalValue,
                            TotalValueDFe = doc.TotalValueDFe,
                            LastInteraction = doc.LastInteraction,
                            XPed = doc.XPed,
                            DestName = doc.DestName,
                            LastRejectionCode = doc.LastRejectionCode,
                            LastRejection = doc.LastRejection,
                            CorporateName = doc.CorporateName,
                            CnpjDest = doc.CNPJDest
                        };
                        selectedData.Add(entry);
                    }
                }
                else
                {
                    // The "as" cast yields null when the session entry is missing or of another
                    // type. That null is handled by the empty check below, unless the id filter
                    // runs on it first.
                    selectedData = Session[SessionKeys.Data] as List<EntryDocumentManagerVO>;
                }

                // With a specific selection, the rows are narrowed to the checked DocumentIds.
                // With IsAllSearch, every row from the last search is exported.
                if (!exportData.IsAllSearch) //Exportação por item escolhido exportData.DocumentIds
                {
                    selectedData = selectedData.Where(x => x.DocumentId.IsIn(exportData.DocumentIds)).ToList();
                }

                // An empty export never produces a file. The user is asked to select a document
                // instead.
                if (selectedData == null || !selectedData.Any())
                {
                    result = JsonValidationError(string.Empty, Language._ActionSelectADocument);
                }
                else
                {
                    // The suffix check is case-sensitive, so "relatorio.CSV" becomes
                    // "relatorio.CSV.csv".
                    if (!exportData.FileName.EndsWith(".csv"))
                    {
                        exportData.FileName += ".csv";
                    }

                    var user = Helper.GetCurrentUser();

                    // The user's configuration flag AllowColumnISIBSCBSReception is passed to the
                    // report builder along with the rows.
                    var buffer = ReportsHelper.GetMonitorCSVReport(selectedData, true, user.Config.Fields.AllowColumnISIBSCBSReception).ToArray();

                    var fileResult = new FileContentResult(buffer, "application/download");
                    fileResult.FileDownloadName = exportData.FileName;
                    result = fileResult;
                    // The file is parked in session, and the client receives a JSON result with
                    // two empty strings. The browser must then call GetCSVFile in the same session
                    // to get the bytes.
                    Session[SessionKeys.TempBuffer] = result;

                    result = new JsonResult
                    {
                        JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                        Data = new JString(string.Empty, string.Empty)
                    };
                }
            }
            catch
            {
                // Any exception, including a missing Informix session list, turns into a generic
                // error message. The exception itself is not logged.
                result = new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new JString("Error", "Não foi possivel localizar o arquivo")
                };
            }

            return result;
        }

        /// <summary>
        /// Accepts POST only. It returns whatever PrepareCSV last stored in this session. The entry
        /// is not cleared, so repeated calls return the same file. Before any successful
        /// PrepareCSV, the cast yields null.
        /// </summary>
        [HttpPost]
        public FileContentResult GetCSVFile()
        {
            return ((FileContentResult)Session[SessionKeys.TempBuffer]);
        }


        #endregion
        #endregion
    }
}
