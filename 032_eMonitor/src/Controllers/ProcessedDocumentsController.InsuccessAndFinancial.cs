/*
 * Builds the forms for a single processed document's delivery-failure event, the cancellation of
 * that event, an interested-party event and a financial event, then generates and queues the
 * chosen financial event. Each Create action accepts exactly one document id and looks up the
 * document's status, limited to the current user's jobs. It rejects a document whose status text
 * is not "Autorizado" (the cancel action also accepts "Evento autorizado"). It then returns a
 * partial view whose model holds the document id, job, key and, for most forms, a timestamp and
 * event sequence. Sequence numbers come from existing events of the matching type: they are
 * ordered by registration date, the last sequence is taken and one is added.
 * GenerateFinancialEvents receives the chosen event type code, checks the job, id and key again,
 * logs an action, builds the event XML and hands it to the input connection service.
 */
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region CreateInsuccess

        /// <summary>
        /// Cria um evento de Insucesso na entrega 
        /// </summary>
        /// <returns></returns>
        public ActionResult CreateInsuccess(long[] documentIds)
        {
            // The session list is emptied first, so an early validation error never leaves the
            // previous document's events in the session; the list is replaced once the events are
            // loaded.
            Session[Helpers.SessionKeys.EventList] = new List<Models.ProcessedDocumentsInsuccessModel>();

            // Services are resolved per request and cast to their interfaces; a registered service
            // that does not implement the interface throws InvalidCastException here, before any
            // validation runs.
            JalvaTec.Services.Business.LogDocument.ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService iTorrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            JalvaTec.eForms.Services.Business.Events.IEventService iEventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            JalvaTec.Services.Business.Process.IProcessService iProcessService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            var result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            // Only one document is handled per call: a null or empty array gets the localized
            // "select at least one" message, and two or more ids get a fixed message.
            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(string.Empty, App_GlobalResources.Language.ProcessDocumentSelectLeastOneDocument);
            else if (documentIds.Length > 1)
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");

            // The array is known to hold exactly one id at this point, so FirstOrDefault returns
            // that id rather than the default 0.
            long documentId = documentIds.FirstOrDefault();

            //Buscar o número da sequencia
            var events = iEventService.FindEventsWithDocumentLegacyByLog(documentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeInsuccess);

            var eventLst = new List<Models.ProcessedDocumentsInsuccessModel>();

            // Each existing delivery-failure event becomes a row holding its document id, sequence
            // and event date, which is what gets stored in the session list.
            foreach (var eventDto in events)
            {
                var eventModel = new Models.ProcessedDocumentsInsuccessModel();
                eventModel.DocumentId = eventDto.LogDocid;
                eventModel.Sequence = eventDto.NSeq;
                eventModel.DateRegister = eventDto.EventDate;

                eventLst.Add(eventModel);
            }

            Session[Helpers.SessionKeys.EventList] = eventLst;
            // The next sequence follows the event registered last, not the largest NSeq. For
            // example, sequence 1 registered at 10:00 and sequence 2 at 11:00 give 2, then 3. With
            // no events, LastOrDefault yields 0 and the new event gets 1.
            var nextSequence = events.OrderBy(x => x.DHRegEvento).Select(x => x.NSeq).LastOrDefault();
            nextSequence++;

            var filterModel = (Models.DocumentsFilterModel)Helpers.Helper.GetPreviousFilter(nameof(Models.DocumentsFilterModel));
            // Without a search kept from earlier, a default filter is built whose status is
            // Authorized.
            if (filterModel == null)
            {
                filterModel = new Models.DocumentsFilterModel(LoadJobs());
                filterModel.StatusId = (short)LogDocumentStatusEnum.Authorized; //Autorizado para receber o evento de insucesso
            }

            LogDocumentStatusEnum? status = (LogDocumentStatusEnum)filterModel.StatusId;
            // The user's job ids are widened to long so the status lookup only finds documents in
            // jobs this user may see.
            var user = Helpers.Helper.GetCurrentUser();
            var jobs = user.JobIdList.Select(j => (long)j).ToList();

            // The status is compared as display text, so any wording other than exactly
            // "Autorizado" is refused, whatever the filter held.
            var logDocumentStatus = logDocumentService.FindLogDocumentStatus(documentId, jobs);
            if (logDocumentStatus.Status != "Autorizado")
                return JsonValidationError(string.Empty, "Ação não permitida, o documento possui status diferente de Autorizado.");

            // The Authorized process is loaded and its AutXml parsed after namespaces are
            // stripped; malformed XML throws here and the action fails before a view is returned.
            var processIdDocument = iProcessService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
            var process = iProcessService.GetProcess(processIdDocument);
            var xDocument = System.Xml.Linq.XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.AutXml));

            var torrelioJob = iTorrelioJobService.FindTorrelioJobByCode(Convert.ToInt32(logDocumentStatus.JobId));

            // DateNewEvent uses the "K" specifier, so for DateTime.Now the string ends with the
            // local UTC offset, such as -03:00. JobId comes from the status record and throws
            // FormatException if that value is not numeric.
            var eventModelViewModel = new Models.ProcessedDocumentsInsuccessModel
            {
                DocumentId = documentId,
                JobId = Convert.ToInt32(logDocumentStatus.JobId),
                DocumentKey = logDocumentStatus.DocKey,
                DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                SequenceNewEvent = nextSequence
            };

            return PartialView("_Insuccess", eventModelViewModel);
        }

        #endregion

        #region CreateInsuccessCancel

        /// <summary>
        /// Cria um evento de Cancelamento do evento de Insucesso na entrega 
        /// </summary>
        /// <returns></returns>
        public ActionResult CreateCancelInsuccess(long[] documentIds)
        {
            // The process service here comes from ServiceFactory.Instance.Factory, while the other
            // three come from ConnectorServiceFactory.
            JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService iTorrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            JalvaTec.Services.Business.LogDocument.ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            JalvaTec.Services.Business.Process.IProcessService iProcessService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            JalvaTec.eForms.Services.Business.Events.IEventService iEventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(string.Empty, App_GlobalResources.Language.ProcessDocumentSelectLeastOneDocument);

            var result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            // Only a single document may be cancelled at a time.
            if (documentIds?.Length > 1)
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");

            var filterModel = (Models.DocumentsFilterModel)Helpers.Helper.GetPreviousFilter(nameof(Models.DocumentsFilterModel));
            if (filterModel == null)
            {
                filterModel = new Models.DocumentsFilterModel(LoadJobs());
                filterModel.StatusId = (short)LogDocumentStatusEnum.Authorized; //Autorizado para receber o evento de insucesso
            }

            LogDocumentStatusEnum? status = (LogDocumentStatusEnum)filterModel.StatusId;

            // The array holds exactly one id here, so this is that id.
            long documentId = documentIds.FirstOrDefault();

            var user = Helpers.Helper.GetCurrentUser();
            var jobs = user.JobIdList.Select(j => (long)j).ToList();

            var logDocumentStatus = logDocumentService.FindLogDocumentStatus(documentId, jobs);
            // Both status texts are accepted, so a document whose status has become "Evento
            // autorizado" can still have its delivery-failure event cancelled.
            if (logDocumentStatus.Status != "Autorizado" && logDocumentStatus.Status != "Evento autorizado")
                return JsonValidationError(string.Empty, "Ação não permitida, o documento possui status diferente de Autorizado e de Evento Autorizado.");

            //Buscar o número da sequencia
            var events = iEventService.FindEventsWithDocumentLegacyByLog(documentId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancelInsuccess);
            // The cancellation sequence is derived from earlier cancellation events with the same
            // rule as CreateInsuccess. With no prior cancellation it is 1, so cancellation n pairs
            // with delivery-failure event n.
            var nextSequence = events.OrderBy(x => x.DHRegEvento).Select(x => x.NSeq).LastOrDefault();
            nextSequence++;

            string nProtIE = string.Empty;
            // The incoming nProtIE value is ignored by the helper, which overwrites it and returns
            // the protocol of the delivery-failure event whose sequence equals nextSequence.
            nProtIE = getnProtEventInsuccess(iEventService, documentId, nextSequence, nProtIE);

            // No matching delivery-failure event, or one with no protocol, stops the action; the
            // message names the sequence looked for. For example, a second cancellation looks for
            // sequence 2.
            if (string.IsNullOrEmpty(nProtIE))
                return JsonValidationError(string.Empty, "O evento de insucesso na entrega sequencial " + nextSequence + " não encontrado na base");

            var torrelioJob = iTorrelioJobService.FindTorrelioJobByCode(Convert.ToInt32(logDocumentStatus.JobId));

            // Besides the usual fields, the cancellation model carries the protocol of the event
            // being cancelled.
            var eventModelViewModel = new Models.ProcessedDocumentsCancelInsuccessModel
            {
                DocumentId = documentId,
                JobId = Convert.ToInt32(logDocumentStatus.JobId),
                DocumentKey = logDocumentStatus.DocKey,
                DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                SequenceNewEvent = nextSequence,
                NProtIE = nProtIE
            };

            return PartialView("_CancelInsuccess", eventModelViewModel);
        }

        /// <summary>
        /// Busca o protoloco do evento de Insucesso na entrega
        /// </summary>
        /// <param name="eventService"></param>
        /// <param name="logDocId"></param>
        /// <param name="nextSequence"></param>
        /// <param name="nProtIE"></param>
        /// <returns></returns>
        private static string getnProtEventInsuccess(JalvaTec.eForms.Services.Business.Events.IEventService eventService, long logDocId, short nextSequence, string nProtIE)
        {
            //Pegar o número de protocolo do evento de insucesso da sequência informada
            var events = eventService.FindEventsWithDocumentLegacyByLog(logDocId, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeInsuccess);
            // Among delivery-failure events with the requested sequence, the one registered last
            // is used; when none match, outputEvent is null.
            var outputEvent = events.Where(x => x.NSeq == nextSequence).OrderBy(x => x.DHRegEvento).LastOrDefault();
            // The null-conditional makes a missing event produce null text, which falls through to
            // the empty-string branch.
            if (!string.IsNullOrEmpty(outputEvent?.NProt.ToString()))
            {
                nProtIE = outputEvent.NProt.ToString();
            }
            else
            {
                nProtIE = string.Empty;
            }

            // The empty string is what CreateCancelInsuccess treats as "not found".
            return nProtIE;
        }

        #endregion

        #region CreateInterestedActor

        /// <summary>
        /// Cria um evento de Ator Interessado na entrega 
        /// </summary>
        /// <returns></returns>
        public ActionResult CreateInterestedActor(long[] documentIds)
        {
            // Services are resolved up front, in the same way as the other Create actions.
            JalvaTec.Services.Business.LogDocument.ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService iTorrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            JalvaTec.eForms.Services.Business.Events.IEventService iEventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            JalvaTec.Services.Business.Process.IProcessService iProcessService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            var result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            // The same one-document rule applies, with identical messages.
            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(string.Empty, App_GlobalResources.Language.ProcessDocumentSelectLeastOneDocument);

            if (documentIds.Length > 1)
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");

            // The filter saved from the last search is read; without one, a default filter with
            // the Authorized status is built, which passes the check below.
            var filterModel = (Models.DocumentsFilterModel)Helpers.Helper.GetPreviousFilter(nameof(Models.DocumentsFilterModel));
            if (filterModel == null)
            {
                filterModel = new Models.DocumentsFilterModel(LoadJobs());
                filterModel.StatusId = (short)LogDocumentStatusEnum.Authorized;
            }

            LogDocumentStatusEnum? status = (LogDocumentStatusEnum)filterModel.StatusId;

            // The action is allowed only when the kept search used the Authorized status, as the
            // default filter built above does.
            if (LogDocumentStatusEnum.Authorized != status)
                return JsonValidationError(string.Empty, "Realize a pesquisa com o status de Autorizado para ter acesso a esta ação.");

            // Exactly one id remains after the checks above.
            long documentId = documentIds.FirstOrDefault();

            var user = Helpers.Helper.GetCurrentUser();
            // The status lookup below is restricted to the user's jobs, as in the other actions.
            var jobs = user.JobIdList.Select(j => (long)j).ToList();

            var logDocumentStatus = logDocumentService.FindLogDocumentStatus(documentId, jobs);
            // Both the kept filter and the document's own status text must say Authorized before
            // the form opens.
            if (logDocumentStatus.Status != "Autorizado")
                return JsonValidationError(string.Empty, "Ação não permitida, o documento possui status diferente de Autorizado.");

            // The authorized XML is loaded and parsed in the same way as in CreateInsuccess; a
            // parse failure ends the action.
            var processIdDocument = iProcessService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
            var process = iProcessService.GetProcess(processIdDocument);
            var xDocument = System.Xml.Linq.XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.AutXml));

            var torrelioJob = iTorrelioJobService.FindTorrelioJobByCode(Convert.ToInt32(logDocumentStatus.JobId));

            // No event history is read for this form: the sequence is fixed at 1 and the party's
            // CNPJ starts empty.
            var eventModelViewModel = new Models.ProcessedDocumentsInterestedActorModel
            {
                DocumentId = documentId,
                JobId = Convert.ToInt32(logDocumentStatus.JobId),
                DocumentKey = logDocumentStatus.DocKey,
                DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                SequenceNewEvent = 1,
                CNPJAtorInteressado = ""
            };

            // The partial view receives only the fields set just above.
            return PartialView("_InterestedActor", eventModelViewModel);
        }

        #endregion

        #region CreateFinancialEvents

        /// <summary>
        /// Cria um evento financeiro
        /// </summary>
        /// <returns></returns>
        public ActionResult CreateFinancialEvents(long[] documentIds)
        {
            JalvaTec.Services.Business.LogDocument.ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService iTorrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            JalvaTec.eForms.Services.Business.Events.IEventService iEventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            JalvaTec.Services.Business.Process.IProcessService iProcessService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            var result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            // Financial events are also created for one document at a time.
            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(string.Empty, App_GlobalResources.Language.ProcessDocumentSelectLeastOneDocument);

            if (documentIds.Length > 1)
                return JsonValidationError(string.Empty, "Selecione apenas um documento por vez.");

            // The kept filter, or a default Authorized filter, supplies the status checked below.
            var filterModel = (Models.DocumentsFilterModel)Helpers.Helper.GetPreviousFilter(nameof(Models.DocumentsFilterModel));
            if (filterModel == null)
            {
                filterModel = new Models.DocumentsFilterModel(LoadJobs());
                filterModel.StatusId = (short)LogDocumentStatusEnum.Authorized;
            }

            LogDocumentStatusEnum? status = (LogDocumentStatusEnum)filterModel.StatusId;

            // The same rule as for interested-party events: a search with the Authorized status
            // must have been kept.
            if (LogDocumentStatusEnum.Authorized != status)
                return JsonValidationError(string.Empty, "Realize a pesquisa com o status de Autorizado para ter acesso a esta ação.");

            // The single remaining id is the document to act on.
            long documentId = documentIds.FirstOrDefault();

            var user = Helpers.Helper.GetCurrentUser();
            var jobs = user.JobIdList.Select(j => (long)j).ToList();

            var logDocumentStatus = logDocumentService.FindLogDocumentStatus(documentId, jobs);
            // A document not in "Autorizado" status cannot open the financial event form.
            if (logDocumentStatus.Status != "Autorizado")
                return JsonValidationError(string.Empty, "Ação não permitida, o documento possui status diferente de Autorizado.");

            // The authorized process XML is loaded and parsed as in the other Create actions;
            // malformed XML throws here.
            var processIdDocument = iProcessService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
            var process = iProcessService.GetProcess(processIdDocument);
            var xDocument = System.Xml.Linq.XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.AutXml));

            var torrelioJob = iTorrelioJobService.FindTorrelioJobByCode(Convert.ToInt32(logDocumentStatus.JobId));

            // Only id, job and key are passed on; these are the values GenerateFinancialEvents
            // later checks against the status record.
            var eventModelViewModel = new Models.ProcessedDocumentsFinancialEventsModel
            {
                DocumentId = documentId,
                JobId = Convert.ToInt32(logDocumentStatus.JobId),
                DocumentKey = logDocumentStatus.DocKey,
            };

            return PartialView("_FinancialEvents", eventModelViewModel);
        }
        #endregion

        #region GenerateFinancialEvents
        /// <summary>
        /// The event type code arrives as a string, and only four codes are recognised. Job, id and
        /// key are posted back from the form, so they are checked again before anything is logged
        /// or sent.
        /// </summary>
        public ActionResult GenerateFinancialEvents(int jobId, long documentId, string documentKey, string tpEvent)
        {
            IInputConnectionService iInputConnectionService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            IProcessService processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            ITorrelioJobService torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            ILogService iLogService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            var user = Helpers.Helper.GetCurrentUser();

            try
            {
                var jobs = user.JobIdList.Select(j => (long)j).ToList();
                // A job outside the user's list is refused before any document lookup.
                if (!jobs.Contains((long)jobId))
                    return JsonValidationError("Ação não permitida para o documento informado.");

                var logDocumentStatus = logDocumentService.FindLogDocumentStatus(documentId, jobs);
                // The status record must exist and match both the posted job and key, so the three
                // values must describe one document the user can see; any mismatch gets the same
                // message.
                if (logDocumentStatus == null
                    || Convert.ToInt32(logDocumentStatus.JobId) != jobId
                    || Convert.ToString(logDocumentStatus.DocKey) != documentKey)
                    return JsonValidationError("Ação não permitida para o documento informado.");

                var iTorrelioJobVO = torrelioJobService.FindTorrelioJobByCode(jobId);
                // Only NFeSend processes are searched, and the first with non-empty AutXml is
                // used; a null list or no such process leaves processXml null.
                var processes = processService.GetProcessList(documentId, new[] { ProcessorEnum.NFeSend });
                var processXml = processes?.FirstOrDefault(x => !string.IsNullOrEmpty(x.AutXml));

                string eventXml = null;
                // Each recognised case logs its action and then builds the XML, so the action is
                // logged even if generation returns null. An unrecognised code leaves eventXml
                // null and ends at the check below.
                switch (tpEvent)
                {
                    case "112110":
                        iLogService.AddAction(documentId, JalvaTec.eForms.VO.Log.ActionEnum.NFeEffectivePaymentEventAction, user.UserName, user.Domain);
                        eventXml = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeEffectivePaymentEvent(iTorrelioJobVO, documentKey);
                        break;
                    case "112120":
                        iLogService.AddAction(documentId, JalvaTec.eForms.VO.Log.ActionEnum.NFeImportALCZFMEventAction, user.UserName, user.Domain);
                        // When no authorized process was found, null is passed as the document and
                        // the helper decides whether it can still build the event.
                        eventXml = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeImportALCZFMEvent(iTorrelioJobVO, documentKey, processXml == null ? null : processXml.Document);
                        break;
                    case "112140":
                        iLogService.AddAction(documentId, JalvaTec.eForms.VO.Log.ActionEnum.NFeNoSupplyWithAdvancePaymentEventAction, user.UserName, user.Domain);
                        eventXml = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeNoSupplyWithAdvancePaymentEvent(iTorrelioJobVO, documentKey, processXml == null ? null : processXml.Document);
                        break;
                    case "211110":
                        // The `as` cast gives null when the output connection is not an
                        // NfeConnectionVO, and that null is passed to the helper.
                        var connection = iTorrelioJobVO.TORRELIOLinkComponent.OutputConnection as JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO;
                        iLogService.AddAction(documentId, JalvaTec.eForms.VO.Log.ActionEnum.NFePresumedCreditAppropriationEventAction, user.UserName, user.Domain);
                        // Here processXml.Document is read directly, so a document without an
                        // authorized NFeSend process raises an exception that the general catch
                        // below reports.
                        eventXml = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFePresumedCreditAppropriationEvent((TorrelioEntryJobVO)null, connection, documentId, documentKey, processXml.Document, null, null);
                        break;
                }

                // A null XML, from an unknown code or missing data, stops the action before
                // anything is sent.
                if (eventXml == null)
                {
                    return JsonValidationError("Não foi possível gerar o evento: o documento não possui as informações necessárias para gerar o evento.");
                }

                // The type code is converted for the call; for example, "112110" becomes 112110.
                // The cast through object throws InvalidCastException if the job found is not a
                // TORRELIOEletronicJobVO; the general catch handles that case.
                iInputConnectionService.CreateEventOnInputConnection((JalvaTec.Services.Business.TorrelioJob.TORRELIOEletronicJobVO)(object)iTorrelioJobVO, eventXml, documentKey, Convert.ToInt32(tpEvent));

                return JsonValidationSucess(string.Empty, "Evento criado com sucesso.");
            }
            catch (FormatException ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError("Erro ao gerar o evento");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError("Erro ao gerar o evento. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        #endregion
    }
}
