/*
 * Builds the partial views through which a user starts NF-e events on a single processed document:
 * request of extension, cancellation of that request, correction letter (CCe) and cancellation.
 * Most actions follow the same path. They reject a selection of more than one document and check
 * the status of the previous documents search. They then load the log document, its events or its
 * authorised process through the connector services and fill a view model. Event and item lists
 * are also stored in the session, so later requests such as GridRequestOfExtensionCancel read them
 * without querying again. Protocol numbers come from the nProt element of the authorised process
 * XML.
 */
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Adjust takes precedence over reject, so extensionName(true, true, "ped") returns
        /// "ped_adjust", extensionName(true, false, "ped") returns "ped_reject", and with both
        /// flags false the event name is returned unchanged.
        /// </summary>
        private static string extensionName(bool evtReject, bool pedAdjust, string eventName)
        {
            return pedAdjust ? $"{eventName}_adjust" : evtReject ? $"{eventName}_reject" : eventName;
        }

        /// <summary>
        /// Reads documentIds.Length before any null check, so a null array throws. An empty array
        /// passes the check and FirstOrDefault later yields document id 0.
        /// </summary>
        public ActionResult CreateRequestOfExtensionCancel(long[] documentIds)
        {
            // Validando se foi passado apenas um ID
            if (documentIds.Length > 1)
            {
                // More than one selected id ends the action with a JSON validation error instead
                // of the partial view.
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");
            }

            // Service
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // The event service is taken from ServiceFactory, while the log document service comes
            // from ConnectorServiceFactory.
            var eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);

            // Validando status da pesquisa
            var filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel") ?? new DocumentsFilterModel(LoadJobs()) { StatusId = 21 };
            // Only the Authorized case falls through; every other search status returns the
            // validation message.
            switch ((LogDocumentStatusEnum)filter.StatusId)
            {
                case LogDocumentStatusEnum.Authorized:
                    break;
                default:
                    return JsonValidationError(string.Empty, "Realize a pesquisa com o status de Autorizado para ter acesso a esta ação.");
            }

            // Buscando informações para tela proPedido
            var prorrogacaoProrrogacao = EventEnum.NFeRequestOfExtensionFirstTime;
            var desistenciaProrrogacao = EventEnum.NFeCancelOfRequestOfExtensionFirstTime;
            // Both the first-time request of extension and its cancellation are fetched, so the
            // grid shows requests and cancellations together.
            var events = new EventEnum[] { prorrogacaoProrrogacao, desistenciaProrrogacao };
            var documentId = documentIds.FirstOrDefault();
            // Events with no date are dropped and the rest are sorted by ascending date before
            // they are mapped to grid rows.
            var eventsList = eventService.FindEventsWithDocumentLegacyByLog(documentId, events).Where(x => x.EventDate != null).OrderBy(x => x.EventDate).Select(CreateExtensionListModel).ToList();

            // The result is not null-checked; a missing log document throws when JobId is read.
            var logDocument = logDocService.FindLogDocumentById(documentId);

            var model = new ProcessedDocumentsRequestOfExtensionCancelModel();
            model.LoadRequestTypes();
            model.JobId = logDocument.JobId;
            model.DocumentKey = logDocument.DocumentKey;
            model.DateRegister = DateTime.Now;
            model.EventList = eventsList;
            model.DocumentId = documentId;

            // The list is stored under the key that GridRequestOfExtensionCancel reads.
            // Session.Add replaces any list left there by an earlier document.
            Session.Add(SessionKeys.RequestOfExtensionCancel, eventsList);

            return PartialView("_RequestOfExtensionCancel", model);
        }

        [GridAction]
        public ActionResult GridRequestOfExtensionCancel()
        {
            // A missing session entry, or one of another type, gives an empty grid instead of an
            // error.
            var jsonResult = new JsonResult { Data = new GridModel<ExtensionListModel>(Session[SessionKeys.RequestOfExtensionCancel] as List<ExtensionListModel> ?? new List<ExtensionListModel>()) };

            return jsonResult;
        }

        /// <summary>
        /// Same selection and search-status checks as CreateRequestOfExtensionCancel, including the
        /// throw on a null array.
        /// </summary>
        public ActionResult CreateRequestOfExtension(long[] documentIds)
        {
            // Validando se foi passado apenas um ID
            if (documentIds.Length > 1)
            {
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");
            }

            // Service
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // Both the job and process services here come from ConnectorServiceFactory.
            var torrelioService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            // Validando status da pesquisa
            var filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel") ?? new DocumentsFilterModel(LoadJobs()) { StatusId = 21 };
            switch ((LogDocumentStatusEnum)filter.StatusId)
            {
                case LogDocumentStatusEnum.Authorized:
                    break;
                default:
                    return JsonValidationError(string.Empty, "Realize a pesquisa com o status de Autorizado para ter acesso a esta ação.");
            }

            // Buscando informações para tela proPedido
            var documentId = documentIds.FirstOrDefault();
            // Properly get the ProcessId from the document id and what is the last process registered for processing outcome
            var processId = processService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
            // The process is the one GetProcessId returns for the document and the Authorized
            // status; its AutXml holds the authorisation response.
            var process = processService.GetProcess(processId);
            // Namespaces are stripped first so that FindElement can match the plain element name
            // "nProt".
            var xmlDoc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.AutXml));
            var protNfe = xmlDoc.FindElement("nProt").ValueOrDefault();

            var logDocument = logDocService.FindLogDocumentById(documentId);
            var torrelioJob = torrelioService.FindTorrelioJobByCode((int)logDocument.JobId);

            var model = new ProcessedDocumentsRequestOfExtensionModel();
            model.LoadRequestTypes();
            model.DateRegister = DateTime.Now;
            model.JobId = logDocument.JobId;
            model.DocumentId = documentId;
            model.Protocol = protNfe;
            model.DocumentKey = logDocument.DocumentKey;

            // The stored document XML is compressed and must be decompressed before its items can
            // be read.
            var xmlAut = logDocService.FindDocumentXml(logDocument.JobId, logDocument.DocumentKey);
            var xmlDescompacted = Compression.DeCompress(xmlAut);

            // Item lines are extracted by getItemDetail from the decompressed XML.
            model.Itens = getItemDetail(xmlDescompacted);

            // The items are kept in the session under RequestOfExtensionList for later requests on
            // this form.
            Session[SessionKeys.RequestOfExtensionList] = model.Itens;
            return PartialView("_RequestOfExtension", model);
        }

        public ActionResult CreateCCe(long[] documentIds)
        {
            // The CCe list is cleared first, so every early return below leaves an empty list
            // instead of the events of a previously opened document.
            Session[SessionKeys.EventList] = new List<ProcessedDocumentsCCeModel>();

            // Unlike the other actions, a null or empty selection is accepted here and opens the
            // blank correction-letter form.
            if (documentIds == null || documentIds.Count() == 0)
            {
                return CreateCCeComplete();
            }

            // Services
            var torrelioService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // The process service comes from ServiceFactory, while the other services come from
            // ConnectorServiceFactory.
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

            var jsonResult = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };

            // Validando se foi passado apenas um ID
            if (documentIds.Length > 1)
            {
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");
            }

            // Validando status da pesquisa
            var filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel") ?? new DocumentsFilterModel(LoadJobs()) { StatusId = 21 };
            // CCe accepts three search statuses: Authorized, EventAuthorized and CCe.
            switch ((LogDocumentStatusEnum)filter.StatusId)
            {
                case LogDocumentStatusEnum.Authorized:
                case LogDocumentStatusEnum.EventAuthorized:
                case LogDocumentStatusEnum.CCe:
                    break;
                default:
                    return JsonValidationError(string.Empty, "Realize a pesquisa com o status de Autorizado, Evento Autorizado ou Carta de Correção para ter acesso a esta ação.");
            }


            // Buscando informações para tela proCce
            var documentId = documentIds.FirstOrDefault();

            // Validando status do documento
            var user = Helper.GetCurrentUser();
            // The user's job ids are widened to long so the status lookup covers only documents of
            // the user's own jobs.
            var userJobs = user.JobIdList.Select(id => (long)id).ToList();

            var logDocMonitorData = logDocService.FindLogDocumentStatus(documentId, userJobs);
            // The document's own status is compared as display text, so only the exact strings
            // "Autorizado" and "Evento autorizado" pass.
            if (logDocMonitorData.Status != "Autorizado" && logDocMonitorData.Status != "Evento autorizado")
            {
                return JsonValidationError(string.Empty, "Ação não permitida, o documento possui status diferente de Autorizado e de Evento Autorizado.");
            }

            // All existing CCe events of the document are loaded, both to list them and to work
            // out the next sequence.
            var ev = eventService.FindEventsWithDocumentLegacyByLog(documentId, EventEnum.NFeCCe);

            List<ProcessedDocumentsCCeModel> eventList = new List<ProcessedDocumentsCCeModel>();

            foreach (var item in ev)
            {
                ProcessedDocumentsCCeModel eventModel = new ProcessedDocumentsCCeModel();

                eventModel.DocumentId = item.LogDocid;
                eventModel.Sequence = item.NSeq;
                eventModel.DateRegister = item.EventDate;
                // The justification text is taken from the correction stored in each event's
                // legacy document.
                eventModel.Justify = GetJustificationCCe(Helper.GetCorrectionOfEvent(item.DocumentLegacy));

                eventList.Add(eventModel);
            }

            // The next sequence follows the event with the latest date, not the largest NSeq.
            // Events with NSeq 1 and 2, where 2 is the later one, give 3.
            var last = ev.OrderBy(x => x.EventDate).Select(x => x.NSeq).LastOrDefault();

            last += 1;

            var torrelioJob = torrelioService.FindTorrelioJobByCode(Convert.ToInt32(logDocMonitorData.JobId));

            // The email addresses returned for the document key are joined with ";" into the
            // single Email field.
            var emails = B2BEmailsCCe(logDocMonitorData.DocKey, processService, torrelioJob);

            // DateNewEvent uses the "K" specifier, so a local time carries its UTC offset, for
            // example "2020-01-01T10:00:00-03:00".
            var model = new ProcessedDocumentsCCeModel
            {
                DocumentId = documentId,
                JobId = Convert.ToInt32(logDocMonitorData.JobId),
                DocumentKey = logDocMonitorData.DocKey,
                DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                SequenceNewEvent = last,
                Email = string.Join(";", emails.Select(x => x.Value))
            };

            // The event list replaces the cleared one only after all checks have passed.
            Session[SessionKeys.EventList] = eventList;

            return PartialView("_CCe", model);
        }

        /// <summary>
        /// Builds the same CCe view as CreateCCe, but finds the document by job and key and skips
        /// the selection, search-filter and status checks.
        /// </summary>
        public ActionResult GetCCeInfo(int jobId, string documentKey)
        {
            // Services
            var torrelioService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

            var jsonResult = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };

            var logDoc = logDocService.FindLogDocumentByKey(jobId, documentKey);
            var documentId = logDoc?.DocumentId ?? 0;

            // An unknown key, or a null log document, returns JSON with CartasCorrecoes set to 0
            // instead of the view.
            if (documentId == 0)
            {
                return Json(new { CartasCorrecoes = 0 }, JsonRequestBehavior.AllowGet);
            }

            // Validando status do documento
            var user = Helper.GetCurrentUser();
            var userJobs = user.JobIdList.Select(id => (long)id).ToList();

            // The status record is used here only for its job id and document key.
            var logDocMonitorData = logDocService.FindLogDocumentStatus(documentId, userJobs);

            var ev = eventService.FindEventsWithDocumentLegacyByLog(documentId, EventEnum.NFeCCe);

            List<ProcessedDocumentsCCeModel> eventList = new List<ProcessedDocumentsCCeModel>();

            foreach (var item in ev)
            {
                ProcessedDocumentsCCeModel eventModel = new ProcessedDocumentsCCeModel();

                eventModel.DocumentId = item.LogDocid;
                eventModel.Sequence = item.NSeq;
                eventModel.DateRegister = item.EventDate;
                eventModel.Justify = GetJustificationCCe(Helper.GetCorrectionOfEvent(item.DocumentLegacy));

                eventList.Add(eventModel);
            }

            // Same rule as in CreateCCe: the NSeq of the latest-dated event plus one.
            var last = ev.OrderBy(x => x.EventDate).Select(x => x.NSeq).LastOrDefault();
            last += 1;

            var torrelioJob = torrelioService.FindTorrelioJobByCode(Convert.ToInt32(logDocMonitorData.JobId));
            var emails = B2BEmailsCCe(logDocMonitorData.DocKey, processService, torrelioJob);

            var model = new ProcessedDocumentsCCeModel
            {
                DocumentId = documentId,
                JobId = Convert.ToInt32(logDocMonitorData.JobId),
                DocumentKey = logDocMonitorData.DocKey,
                DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                SequenceNewEvent = last,
                Email = string.Join(";", emails.Select(x => x.Value))
            };

            Session[SessionKeys.EventList] = eventList;

            return PartialView("_CCe", model);
        }

        /// <summary>
        /// Opens an empty correction-letter form with no document chosen, the user's NF-e jobs to
        /// pick from, and sequence 1.
        /// </summary>
        public ActionResult CreateCCeComplete()
        {
            // Services
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

            var jsonResult = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };

            var model = new ProcessedDocumentsCCeCompleteModel
            {
                UserJobs = LoadNFeJobs(),
                DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                SequenceNewEvent = 1
            };

            return PartialView("_CCeComplete", model);
        }

        /// <summary>
        /// Cancellation requires the Authorized search status and a document whose status text is
        /// exactly "Autorizado". A null selection throws at Length.
        /// </summary>
        public ActionResult CreateCancel(long[] documentIds)
        {
            // Services
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var torrelioService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            var jsonResult = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };

            // Validando se foi passado apenas um ID
            if (documentIds.Length > 1)
            {
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");
            }

            // Validando status da pesquisa
            var filter = (DocumentsFilterModel)Helper.GetPreviousFilter("DocumentsFilterModel") ?? new DocumentsFilterModel(LoadJobs()) { StatusId = 21 };
            switch ((LogDocumentStatusEnum)filter.StatusId)
            {
                case LogDocumentStatusEnum.Authorized:
                    break;
                default:
                    return JsonValidationError(string.Empty, "Realize a pesquisa com o status de Autorizado para ter acesso a esta ação.");
            }

            // Buscando informações para tela proCancel
            var documentId = documentIds.FirstOrDefault();

            // Validando status do documento
            var user = Helper.GetCurrentUser();
            var userJobs = user.JobIdList.Select(id => (long)id).ToList();

            var logDocMonitorData = logDocService.FindLogDocumentStatus(documentId, userJobs);
            // Unlike CCe, a document with status "Evento autorizado" is refused here.
            if (logDocMonitorData.Status != "Autorizado")
            {
                return JsonValidationError(string.Empty, "Ação não permitida, o documento possui status diferente de Autorizado.");
            }

            // Properly get the ProcessId from the document id and what is the last process registered for processing outcome
            var processId = processService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
            // As in CreateRequestOfExtension, the protocol is read from the authorised process's
            // AutXml after namespaces are removed.
            var process = processService.GetProcess(processId);

            var xmlDoc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.AutXml));
            var protNfe = xmlDoc.FindElement("nProt").ValueOrDefault();

            var torrelioJob = torrelioService.FindTorrelioJobByCode(Convert.ToInt32(logDocMonitorData.JobId));
            // The emails are looked up by the document key with its prefix removed by
            // Extension.RemoveDocumentKeyPrefix, whereas CCe passes the full key.
            var emails = B2BEmailsCancel(Extension.RemoveDocumentKeyPrefix(logDocMonitorData.DocKey), processService, torrelioJob);

            // Cancellation always starts at sequence 1, with no lookup of earlier events.
            var model = new ProcessedDocumentsCancelModel
            {
                DocumentId = documentId,
                JobId = Convert.ToInt32(logDocMonitorData.JobId),
                DocumentKey = logDocMonitorData.DocKey,
                DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                SequenceNewEvent = 1,
                NProt = protNfe,
                Email = string.Join(";", emails.Select(x => x.Value))
            };

            return PartialView("_Cancel", model);
        }
    }
}
