/*
 * Controller actions that create NF-e and MDF-e events for received documents from the monitor
 * screens. The three generator actions share one path: resolve the Torrelio entry job for jobId,
 * find the document's process and connection, record the user's action in the log, call an
 * EventsHelper generator, then answer with a JSON message. KnowledgeOperation and the GET
 * TransportOperationConfirm call LoadDataAndSetViewBag and then read the selected documents from
 * Session["Params"]. The POST TransportOperationConfirm reads that session entry and removes it,
 * so the GET must run first in the same session. Exceptions are written to the Windows event
 * viewer and returned as JSON validation errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Log;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.UI;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using System.Diagnostics;
using JalvaTec.Services.Business.Process;
using Newtonsoft.Json;
using System.Threading;
using System.Web.Security;
using System.Net.Http;
using log4net;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
		#region Actions's

		/// <summary>
		/// tpEvent picks one of three generators by exact string match. A code outside the switch
		/// leaves result null, so no action is logged and the "missing information" message is
		/// returned.
		/// </summary>
		public ActionResult GenerateFinancialEvents(int jobId, long documentId, string documentKey, string cnpjDest, string tpEvent, string ufCode)
        {
            // Despite its name, this is the general log service (ILogService), used only to record
            // the user's action.
            var logDocumentService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var user = Helpers.Helper.GetCurrentUser();

            try
            {
                // First() throws InvalidOperationException when no job matches jobId; the general
                // catch below turns that into the generic error message.
                var torrelioEntryJob = Helpers.Helper.GetTorrelioEntryJob(new long[] {jobId}).First();

                // The process is the one recorded with Authorized status, whereas the other two
                // generator actions use Helper.GetDocumentProcess.
                var processId = processService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
                var processVO = processService.GetProcess(processId);
                var connection = Helpers.Helper.GetDocumentConnection(processVO);

                string result = null;

                // For example, tpEvent "211130" logs NFeItemImmobilizationEventAction and then
                // calls GenerateNFeItemImmobilizationEvent with the authorized process's document
                // XML.
                switch (tpEvent)
                {
                    case "211110":
                        // The action is recorded before the generator runs, so it stays logged
                        // even when generation then returns null or throws.
                        logDocumentService.AddAction(documentId, ActionEnum.NFePresumedCreditAppropriationEventAction, user.UserName, user.Domain);
                        result = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFePresumedCreditAppropriationEvent(torrelioEntryJob, connection, documentId, documentKey,
                                processVO.Document, ufCode, cnpjDest);
                        break;
                    case "211130":
                        logDocumentService.AddAction(documentId, ActionEnum.NFeItemImmobilizationEventAction, user.UserName, user.Domain);
                        result = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeItemImmobilizationEvent(torrelioEntryJob, connection, documentId, documentKey,
                                processVO.Document, ufCode, cnpjDest);
                        break;
                    case "211140":
                        logDocumentService.AddAction(documentId, ActionEnum.NFeFuelCreditAppropriationEventAction, user.UserName, user.Domain);
                        result = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeFuelCreditAppropriationEvent(torrelioEntryJob, connection, documentId, documentKey,
                                processVO.Document, ufCode, cnpjDest);
                        break;
                }

                // A null result is still sent through JsonValidationSucess, so the caller gets a
                // success-shaped response carrying the explanation as its message.
                if (result == null)
                    return JsonValidationSucess(String.Empty, "Não foi possível gerar o evento: o documento não possui as informações necessárias para gerar o evento.");

                return JsonValidationSucess(String.Empty, "Evento criado com sucesso.");
            }
            catch (FormatException ex)
            {
                // FormatException gets the shorter message; every other exception points the user
                // to the event logs. Both are written under the "JalvaTec e-Monitor" source.
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(String.Empty, "Erro ao gerar o evento.");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(String.Empty, "Erro ao gerar o evento. Verifique os logs de eventos para maiores detalhes.");
            }
        }

		/// <summary>
		/// The event to cancel is identified by its type, sequence and protocol, passed through as
		/// strings. Success is reported whenever the generator returns without throwing.
		/// </summary>
		public ActionResult GenerateEventCancellation(int jobId, long documentId, string documentKey, string cnpjDest, string tpEventToCancel, string nSeqEventToCancel, string protocolEventToCancel, string ufCode)
        {
            var logDocumentService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            var user = Helpers.Helper.GetCurrentUser();

            try
            {
                var torrelioEntryJob = Helpers.Helper.GetTorrelioEntryJob(new long[] {jobId}).First();
                var processVO = Helpers.Helper.GetDocumentProcess(documentId);
                var connection = Helpers.Helper.GetDocumentConnection(processVO);

                // As in the other actions, the action is logged before the event is generated.
                logDocumentService.AddAction(documentId, ActionEnum.NFeGenericCancellationEventAction, user.UserName, user.Domain);

                JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeGenericCancellationEvent(torrelioEntryJob, connection, documentId, documentKey, tpEventToCancel, nSeqEventToCancel, protocolEventToCancel, ufCode, cnpjDest);
                return JsonValidationSucess(String.Empty, "Evento criado com sucesso.");
            }
            catch (FormatException ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(String.Empty, "Erro ao gerar o evento.");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(String.Empty, "Erro ao gerar o evento. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        /// <summary>
        /// indAceitacao is passed unchanged to the generator, together with the process's document
        /// XML from Helper.GetDocumentProcess.
        /// </summary>
        public ActionResult GenerateDebitAcceptanceEvent(int jobId, long documentId, string documentKey, string cnpjDest, string indAceitacao, string ufCode)
        {
            var logDocumentService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            var user = Helpers.Helper.GetCurrentUser();

            try
            {
                var torrelioEntryJob = Helpers.Helper.GetTorrelioEntryJob(new long[] { jobId }).First();
                var processVO = Helpers.Helper.GetDocumentProcess(documentId);
                var connection = Helpers.Helper.GetDocumentConnection(processVO);

                logDocumentService.AddAction(documentId, ActionEnum.NFeDebitAcceptanceByCreditNoteEventAction, user.UserName, user.Domain);

                // Nothing from this call is inspected, so the success message depends only on the
                // absence of an exception.
                JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeDebitAcceptanceByCreditNoteEvent(torrelioEntryJob, connection, documentId, documentKey, processVO.Document, indAceitacao, ufCode, cnpjDest);

                return JsonValidationSucess(String.Empty, "Evento criado com sucesso.");
            }
            catch (FormatException ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(String.Empty, "Erro ao gerar o evento.");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(String.Empty, "Erro ao gerar o evento. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        /// <summary>
        /// Unlike JsonValidationError, this leaves ModelState alone and returns only { key, message
        /// }, with AllowGet so GET requests can receive it.
        /// </summary>
        private JsonResult JsonValidationSucess(string key, string message)
        {
            return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { key, message } };
        }

        /// <summary>
        /// Confirms the operation for the selected received documents: it rejects MDF-e keys and
        /// then chooses between two partial views and the two-argument overload, based on ViewBag
        /// flags.
        /// </summary>
        public ActionResult KnowledgeOperation(long[] documentIds, bool allSearch)
        {
            // When no filter is stored in the session, a default filter with DocumentReceivedId
            // and OperationType set to -1 is used.
            var filterModel = (Models.EntryDocumentsFilterModel)Helpers.Helper.GetObjectInSession("EntryDocumentsFilterModel");

            if (filterModel == null)
            {
                filterModel = new Models.EntryDocumentsFilterModel(LoadJobs())
                {
                    DocumentReceivedId = -1,
                    OperationType = -1,
                };
            }

            // The lines below rely on Session["Params"] and the ViewBag flags
            // GenerateManifestation and MissingCNPJ being available after this call.
            LoadDataAndSetViewBag(documentIds, allSearch, filterModel, "Ciência da operação", Url.Action("KnowledgeOperation", "EntryDocuments"), EventEnum.NFeOperationKnowledge);

            var selectedDocuments = (List<LogDocumentForActionVO>)Session["Params"];

            // A single MDF-e key anywhere in the selection rejects the whole request.
            if (selectedDocuments.Any(x => x.DocKey.ToLower().StartsWith("mdfe")))
                return JsonValidationError("", "Ação indisponível para documentos MDF-e");

            // Outcomes: manifestation disabled → _IgnoreSefaz view; enabled but CNPJ missing →
            // _EmptyMissingCNPJ view; otherwise the two-argument overload handles the request.
            if (!ViewBag.GenerateManifestation)
                return ReturnJasonResult("Content", Helpers.Helper.RenderPartialView(this, "_IgnoreSefaz", null));

            if (ViewBag.GenerateManifestation && ViewBag.MissingCNPJ)
            {
                return ReturnJasonResult("Content", Helpers.Helper.RenderPartialView(this, "_EmptyMissingCNPJ", null));
            }
            else
            {
                return KnowledgeOperation(false, null);
            }
        }

        /// <summary>
        /// GET step of the transport confirmation: it accepts exactly one authorized document and
        /// returns the form prefilled with key, protocol, current time and next sequence number.
        /// </summary>
        public ActionResult TransportOperationConfirm(long[] documentIds, bool allSearch)
        {
           
                var filterModel = (Models.EntryDocumentsFilterModel)Helpers.Helper.GetObjectInSession("EntryDocumentsFilterModel");

                // The default filter here uses OperationType 0, while KnowledgeOperation uses -1.
                if (filterModel == null)
                {
                    filterModel = new Models.EntryDocumentsFilterModel(LoadJobs())
                    {
                        DocumentReceivedId = -1,
                        OperationType = 0
                    };
                }

                // Both selection-count checks run before LoadDataAndSetViewBag, so a rejected
                // request leaves the session untouched.
                if (documentIds == null || documentIds.Length == 0)
                    return JsonValidationError(string.Empty, eMonitor.App_GlobalResources.Language._ActionSelectADocument);

                if (documentIds.Length > 1)
                    return JsonValidationError(string.Empty, eMonitor.App_GlobalResources.Language.ProcessDocumentOnlyOneDocument);

                LoadDataAndSetViewBag(documentIds, allSearch, filterModel, "Confirmação do Serviço de Transporte", Url.Action("TransportOperationConfirm", "EntryDocuments"), EventEnum.MDFeOperationConfirm);

                var selectedDocuments = (List<LogDocumentForActionVO>)Session["Params"];

                // The first selected document must be Authorized or have a Kind byte value of 99.
                if (selectedDocuments.First().Kind != LogDocumentStatusEnum.Authorized && !((byte)selectedDocuments.First().Kind == 99))
                {
                    return JsonValidationError(string.Empty, "Selecione um documento com status de \"Autorizado\"");
                }
                    

                var logDocService =
                    (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

                    var processService =
                        (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

                var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

                var selectedDocumentId = documentIds.FirstOrDefault();

                // The authorized process's Document is parsed as XML below; XDocument.Parse throws
                // if it is not well-formed.
                var processId = processService.GetProcessId(selectedDocumentId, LogDocumentStatusEnum.Authorized);
                var processVO = processService.GetProcess(processId);

                var xDocument = XDocument.Parse(processVO.Document);

                IList<EventsVO> eventsVo = eventService.FindEventsWithDocumentLegacyByLog(selectedDocumentId,
                    EventEnum.MDFeOperationConfirm);

                // The NSeq of the most recently registered event is taken and then incremented.
                // For example, events with NSeq 1 then 2 give a next sequence of 3; with no
                // events, the type's default is incremented.
                var sequenceNumber = eventsVo.OrderBy(x => x.DHRegEvento).Select(x => x.NSeq).LastOrDefault();

                sequenceNumber++;

                // DateTime.Now has local kind, so the "K" specifier appends the local UTC offset
                // to the timestamp.
                var TransportOperationConfirmModel = new Models.EntryDocuments.EntryDocumentsTransportOperationConfirmModel()
                {
                    DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                    DocumentKey = selectedDocuments.First().DocKey,
                    ProtocolNumber = xDocument.FindElement("nProt").ValueOrDefault(),
                    SequenceNumber = sequenceNumber.ToString()
                };

                return PartialView("_TransportOperationConfirm", TransportOperationConfirmModel);
           
        }

        /// <summary>
        /// POST step: the date, key, protocol and sequence come from the form posted by the GET's
        /// partial view, while the document itself comes from Session["Params"].
        /// </summary>
        [HttpPost]
        public JsonResult TransportOperationConfirm(DateTime dateEvent, string documentKey, string protocolNumber,
           string sequenceNumber)
        {

            var logDocService =
                (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // This entry must have been stored during the GET step; the First() calls below depend
            // on it holding at least one document.
            var selectedDocuments = (List<LogDocumentForActionVO>)Session["Params"];
            var jsonResult = new JsonResult();
            jsonResult.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            var log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);

            var user = Helpers.Helper.GetCurrentUser();
            // The user's job ids are widened to long for the status lookup, whose JobId then
            // selects the Torrelio entry job.
            var jobs = user.JobIdList.Select(j => (long)j).ToList();

            var logDocumentVO = logDocService.FindLogDocumentStatus(
                selectedDocuments.First().DocumentId, jobs);

            // The selection is removed before the try, so even a failed attempt consumes it and a
            // repeated post finds no Params.
            Session.Remove("Params");

            try
            {
                bool hasErrors = false;
                int count = 0;
                int errors = 0;
                // This instance is replaced by the out argument of the check below.
                MdfeConnectionVO connectionMdfe = new MdfeConnectionVO();

                var torrelioEntryJob = Helpers.Helper.GetTorrelioEntryJob(new long[] { logDocumentVO.JobId }).First();

                // The connection used for the event comes from this check's out parameter; when
                // the check returns false, the document is only logged as ignored.
                if (GenerateEventTransportOperationConfirm(selectedDocuments.First().DocumentId, EventEnum.MDFeOperationConfirm, out connectionMdfe))
                {
                    log.DebugFormat("Gerando evento de 'Confirmação do Serviço de Transporte' para o LogDocId: {0}. Usuário: {1}.",
                            selectedDocuments.First().DocumentId, HttpContext.User.Identity.Name);

                    try
                    {
                        // The CNPJ and document id come from the session selection; the key,
                        // protocol, sequence and date come from the posted form.
                        JalvaTec.eForms.Services.Business.Events.EventsHelper.CreateTransportOperationConfirmEventProcess(selectedDocuments.First().CNPJDest, selectedDocuments.First().DocumentId, torrelioEntryJob, documentKey, protocolNumber, sequenceNumber, connectionMdfe, dateEvent);
                        // With a single document, count and errors can each only end at 0 or 1.
                        count++;
                        log.DebugFormat("Evento de 'Confirmação do Serviço de Transporte' gerado com sucesso para o LogDocId: {0}.", selectedDocuments.First().DocumentId);
                        // The action is logged only after the event process was created without an
                        // exception.
                        Helpers.Helper.LogAction(selectedDocuments.First().DocumentId, ActionEnum.TransportOperationConfirm);
                    }
                    catch (Exception ex)
                    {
                        // A failure here is counted rather than rethrown, so the response still
                        // goes through SetResultOperation with hasErrors set.
                        log.ErrorFormat("Erro ao gerar o evento de 'Confirmação do Serviço de Transporte' para o LogDocId: {0}. Detalhes: {1}.", selectedDocuments.First().DocumentId, ex.Message);
                        hasErrors = true;
                        errors++;
                    }
                }
                else
                {
                    log.DebugFormat("Ignorando documento (LogDocId: {0}). Usuário: {1}.", selectedDocuments.First().DocumentId, HttpContext.User.Identity.Name);
                }
                // After one successful event, for example, the message reads "...com sucesso: 1.
                // Documento com erro : 0".
                return SetResultOperation(ref jsonResult, hasErrors, "Information",
                            string.Format("Evento de Confirmação do Serviço de Transporte processado com sucesso: {0}. Documento com erro : {1}", count, errors), "Evento de confirmação do serviço de transporte processado com sucesso");

            }
            catch (Exception ex)
            {
                // Failures outside the inner try, such as the job lookup, reach ErrorException,
                // which logs to log4net and the event viewer before returning the message.
                return ErrorException(log, ex, "Não foi possivel processar o evento de Confirmação do Serviço de Transporte para o(s) documento(s). Verifique seu Event Viewer para mais detalhes.");
            }
        }

        #endregion
    }
}
