/*
 * Backs the dialogs and submissions that record a recipient's disagreement with entry documents.
 * Each dialog action starts from the list filter saved in the session, or builds a default one. It
 * resolves the selected documents, rejects any whose key prefix does not fit the action, and
 * stores the accepted list in Session["Params"] before rendering a partial view. Each matching
 * POST action reads and removes that list, so the dialog must be opened before every submit. The
 * POST then works through the documents one at a time, counting successes, errors and documents
 * that already had the event, and returns a single summary message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using Events = JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using Log = JalvaTec.Util.Log;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        /// <summary>
        /// Picks which dialog to show for the "operation not confirmed" manifestation. It uses the
        /// selection size and, for a single document, the sequence number of that event already
        /// registered for it.
        /// </summary>
        public ActionResult OperationNotConfirmed(long[] documentIds, bool allSearch)
        {
            // If no filter was saved in the session, a fresh one is built from LoadJobs with
            // DocumentReceivedId and OperationType both set to -1. The same fallback opens every
            // dialog action here.
            var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");


            if (filter == null)
            {
                filter = new EntryDocumentsFilterModel(this.LoadJobs());
                filter.DocumentReceivedId = -1;
                filter.OperationType = -1;
            }

            // This check runs before any session data is read, so an empty selection is rejected
            // without loading documents.
            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(String.Empty, App_GlobalResources.Language.ProcessDocumentSelectLeastOneDocument);

            else
            {
                this.LoadDataAndSetViewBag(documentIds, allSearch, filter, "Operação não confirmada", Url.Action("OperationNotConfirmed", "EntryDocuments"), Events.EventEnum.NFeOperationNotConfirmed);

                // The list is read from the session right after LoadDataAndSetViewBag. The code
                // relies on that call to have stored it under "Params"; this is also the list the
                // submit step will consume.
                var param = (List<LogDocumentForActionVO>)Session["Params"];

                // The prefix test is case-insensitive. One MDF-e key anywhere in the selection
                // rejects the whole request.
                if (param.Any(x => x.DocKey.ToLower().StartsWith("mdfe")))
                    return JsonValidationError("", "Ação indisponível para documentos MDF-e");
                else
                {

                    // With a single document, the dialog depends on how many "operation not
                    // confirmed" events it already has. 0 gives sequence "1", 2 is refused, and
                    // any other positive count leads on to the branch below.
                    if (documentIds.Length == 1)
                    {
                        // A value of 0 means no earlier event of this type. It leads to a blank
                        // justification form that carries the document key, the current timestamp
                        // and sequence "1".
                        int nSeq = GetNseqLastEspecificEvent(documentIds[0], Events.EventEnum.NFeOperationNotConfirmed);
                        if (nSeq == 0)
                        {
                            var model =
                                new EntryDocumentManifestationModel
                                {
                                    DocumentId = documentIds[0],
                                    DocumentKey = param[0].DocKey,
                                    EventDescription = Events.EventEnum.NFeOperationNotConfirmed.GetDescription(),
                                    DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                                    SequenceNumber = "1",
                                    EventType = Events.EventEnum.NFeOperationNotConfirmed
                                };

                            return PartialView("_Justification", model);
                        }
                        else
                        {
                            ViewBag.Nseq = nSeq;

                            // Two is the ceiling. The message tells the user that at most two
                            // conclusive manifestations are allowed per document key.
                            if (nSeq == 2)
                            {
                                return JsonValidationError("", "É permitido ao destinatário registrar até 2(duas) manifestações conclusivas por chave de documento");
                            }
                            else if (nSeq > 0)
                            {
                                // The document's row is looked up in the cached search results
                                // under SessionKeys.Data. Only its LastManifestation is needed.
                                var modelMDFe = (Session[SessionKeys.Data] as List<EntryDocumentManagerVO>).Find(x => x.DocumentId == documentIds[0]);

                                nSeq = nSeq + 1;

                                // If this same event is already the latest manifestation, a
                                // different view (_ActionOperationNotConfirmed) is shown. Its
                                // model carries only the id, description and event type, with no
                                // key, date or sequence.
                                if (modelMDFe.LastManifestation == Events.EventEnum.NFeOperationNotConfirmed) {
                                    var model =
                                        new EntryDocumentManifestationModel
                                        {
                                            DocumentId = documentIds[0],
                                            EventDescription = Events.EventEnum.NFeOperationNotConfirmed.GetDescription(),
                                            EventType = Events.EventEnum.NFeOperationNotConfirmed
                                        };
                                    return PartialView("_ActionOperationNotConfirmed", model);
                                }
                                else {
                                    // If another manifestation was the latest, the form is offered
                                    // again as the second event, with sequence "2".
                                    var model =
                                        new EntryDocumentManifestationModel
                                        {
                                            DocumentId = documentIds[0],
                                            DocumentKey = param[0].DocKey,
                                            EventDescription = Events.EventEnum.NFeOperationNotConfirmed.GetDescription(),
                                            DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                                            SequenceNumber = "2",
                                            EventType = Events.EventEnum.NFeOperationNotConfirmed
                                        };

                                    return PartialView("_Justification", model);
                                }
                            }
                        }
                    }
                    // A negative sequence on a single document skips both branches and ends at the
                    // four-argument overload below.
                    if (documentIds.Length > 1)
                    {
                        // For several documents, ViewBag.GenerateManifestation comes from
                        // LoadDataAndSetViewBag. The batch form has no document id or key, because
                        // the selection is already kept in the session.
                        if (ViewBag.GenerateManifestation)
                        {
                            var model =
                                new EntryDocumentManifestationModel
                                {
                                    SequenceNumber = "1",
                                    EventDescription = Events.EventEnum.NFeOperationNotConfirmed.GetDescription(),
                                    DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                                    EventType = Events.EventEnum.NFeOperationNotConfirmed
                                };


                            // The batch path wraps the rendered HTML in a JSON "Content" result,
                            // whereas the single-document paths return the partial view directly.
                            return this.ReturnJasonResult("Content", Helper.RenderPartialView(this, "_Justification", model));
                        }
                    }
                    // Every case that does not return a dialog above ends here, delegating to the
                    // overload with null arguments, 1 and an empty string.
                    return OperationNotConfirmed(null, null, 1, "");
                }
            }

        }

        /// <summary>
        /// Opens the service-in-disagreement dialog. It accepts only CT-e documents: a selection
        /// containing any key that starts with "mdfe" or "nfe", ignoring case, is rejected whole.
        /// </summary>
        public ActionResult ServiceInDisagreement(long[] documentIds, bool allSearch)
        {
            var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");

            if (filter == null)
            {
                filter = new EntryDocumentsFilterModel(this.LoadJobs());
                filter.DocumentReceivedId = -1;
                filter.OperationType = -1;
            }

            List<LogDocumentForActionVO> response = this.GetDocumentsFromAction(documentIds, allSearch, filter);

            if (response.Any(x => x.DocKey.ToLower().StartsWith("mdfe") || x.DocKey.ToLower().StartsWith("nfe")))
                return JsonValidationError("", "Está ação está disponível apenas para documentos de entrada CT-e, atualize ou refaça a pesquisa.");
            else
            {
                // Session.Add stores the accepted documents for the POST overload, which removes
                // them again after reading.
                Session.Add("Params", response);


                var model = new EntryDocumentsServiceInDisagreementModel();

                // The "K" specifier appends the local time zone offset, such as "-03:00", so the
                // date carries its offset into the form.
                model.DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
                // The key and CNPJToma are taken from the first document only. IsOnlyOneDocument
                // lets the view tell a single selection from a batch.
                model.DocumentKey = response[0].DocKey;
                model.IsOnlyOneDocument = response.Count == 1;
                model.CNPJToma = response[0].CNPJToma;


                return this.ReturnJasonResult("Content", Helper.RenderPartialView(this, "_ServiceInDisagreement", model));
            }
        }

        /// <summary>
        /// Submits the service-in-disagreement event for every document kept in the session. The
        /// observation and event date are shared by all of them.
        /// </summary>
        [HttpPost]
        public ActionResult ServiceInDisagreement(string observation, string dateEvent)
        {
            var inputService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            // The JsonResult is filled in by SetResultOperation through its ref parameter.
            // AllowGet permits it to be returned for GET requests too.
            var output = new JsonResult();
            output.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            var logger = Log.LogFactory.Instance.GetLogger(Log.LogFactory.eMonitor);

            // Reading and removing here means a repeated post without reopening the dialog finds
            // no stored list.
            var param = (List<LogDocumentForActionVO>)Session["Params"];
            Session.Remove("Params");

            try
            {
                var success = 0;
                var error = 0;
                var alreadyGenerated = 0;

                foreach (var doc in param)
                {
                    CteConnectionVO cte;
                    // Each document is processed under its own job, looked up by JobId, and
                    // First() takes the single match.
                    var job = Helper.GetTorrelioEntryJob(new long[] { doc.JobId }).First();

                    // Starts as true, so a document that needs no prior confirmation goes straight
                    // to the event checks.
                    var confirmIgnoreSefaz = true;

                    // When NeedGenerateEntryAuthConfirmProcessor holds, the document must first be
                    // confirmed. A false result or an exception clears the flag, and the document
                    // is then counted as an error instead of getting an event.
                    if (this.NeedGenerateEntryAuthConfirmProcessor(doc.DocumentId))
                    {
                        // The job is cast to the CT-e entry job type to read
                        // DontValidateDocumentOnSefaz from its XML configuration. That value is
                        // passed to Confirm.
                        var ignoreSefaz = ((JalvaTec.eForms.Services.Business.TorrelioJob.XMLEntryConfigVO)(((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)job)).XMLConfig).DontValidateDocumentOnSefaz;
                        // The "{1}" slot is empty when SEFAZ is ignored and "Não " otherwise, so
                        // one template produces both forms of the log line.
                        logger.DebugFormat("Confirmando documento (LogDocId: {0}) {1}ignorando a SEFAZ. Usuário: {2}.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ", HttpContext.User.Identity.Name);

                        try
                        {
                            var result = JalvaTec.eForms.Services.Business.EntryDocuments.eMonitorActionManager.Confirm(doc.DocumentId, ignoreSefaz);

                            if (result)
                            {
                                logger.DebugFormat("Documento (LogDocId: {0}) confirmado {1}ignorando a SEFAZ com sucesso.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ");

                                Helper.LogAction(doc.DocumentId, JalvaTec.eForms.VO.Log.ActionEnum.Confirm);
                            }
                            else
                            {
                                confirmIgnoreSefaz = false;

                                logger.DebugFormat("Não foi possivel confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ");
                            }
                        }
                        catch (Exception ex)
                        {
                            confirmIgnoreSefaz = false;

                            logger.ErrorFormat("Erro ao confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ. Detalhes: {2}.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ", ex);
                        }
                    }

                    // The order of the && matters. The confirmation flag is tested first, then
                    // GenerateEventServiceInDisagreement fills cte, then the job must have
                    // ProcessEvents. If any of these fails, the else branch counts an error.
                    if (confirmIgnoreSefaz && this.GenerateEventServiceInDisagreement(doc.DocumentId, Events.EventEnum.CTeServiceDeliveryInDisagreement, out cte) && job.ProcessEvents)
                    {
                        // An existing event of this type with the value 1 counts the document as
                        // already generated and sends nothing.
                        if (!this.HasEvent(doc.DocumentId, Events.EventEnum.CTeServiceDeliveryInDisagreement, 1))
                        {
                            logger.DebugFormat("Gerando evento de 'Prestação de Serviço em Desacordo' para o LogDocId: {0}. Usuário: {1}.", doc.DocumentId, HttpContext.User.Identity.Name);

                            try
                            {
                                // dateEvent is parsed with Convert.ToDateTime under the current
                                // culture. A bad date throws inside this try, so it is counted as
                                // an error for each document rather than ending the loop.
                                EventsHelper.GenerateEvtSerivceInDisagreement(doc.DocumentId, job, doc.DocKey, doc.CNPJToma, observation, cte, Convert.ToDateTime(dateEvent));

                                success++;

                                logger.DebugFormat("Evento de 'Prestação de Serviço em Desacordo' gerado com sucesso para o LogDocId: {0}.", doc.DocumentId);

                                Helper.LogAction(doc.DocumentId, JalvaTec.eForms.VO.Log.ActionEnum.ServiceInDisagreement);
                            }
                            catch (Exception e)
                            {
                                error++;

                                logger.ErrorFormat("Erro ao gerar o evento de 'Prestação de Serviço em Desacordo' para o LogDocId: {0}. Detalhes: {1}.", doc.DocumentId, e.Message);
                            }
                        }
                        else
                        {
                            alreadyGenerated++;
                        }
                    }
                    else
                    {
                        // Documents rejected by the checks above are counted as errors, not as
                        // already generated.
                        logger.DebugFormat("Ignorando documento (LogDocId: {0}). Usuário: {1}.", doc.DocumentId, HttpContext.User.Identity.Name);

                        error++;
                    }
                }


                // Any error selects the first message. For example, three documents with one new
                // event, one already present and one skipped give success 1, error 1 and already
                // 1, with the error-count text.
                return SetResultOperation(ref output, error > 0, "Information", 
                    string.Format("Evento(s) de Prestação de Serviço em Desacordo processado(s) com sucesso: {0}. Documento(s) com erro: {1}. Já possuiam o evento: {2}.", success, error, alreadyGenerated),
                    string.Format("Evento(s) de Prestação de Serviço em Desacordo processado(s) com sucesso: {0}. Já possuiam o evento: {1}.", success, alreadyGenerated));
            }
            catch (Exception ex)
            {
                // Only failures outside the per-document try blocks land here, such as a missing
                // session list or job lookup.
                return ErrorException(logger, ex, "Não foi possivel processar o evento de Prestação de Serviço em Desacordo para o(s) documento(s). Verifique seu Event Viewer para mais detalhes.");
            }
        }


        /// <summary>
        /// Opens the dialog for cancelling a service-in-disagreement event. The checks run in
        /// order: CT-e only, exactly one selected id, then an existing disagreement event on that
        /// document.
        /// </summary>
        public ActionResult CancelServiceInDisagreement(long[] documentIds, bool allSearch)
        {
            var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");

            if (filter == null)
            {
                filter = new EntryDocumentsFilterModel(this.LoadJobs());
                filter.DocumentReceivedId = -1;
                filter.OperationType = -1;
            }

            try
            {
                List<LogDocumentForActionVO> response = this.GetDocumentsFromAction(documentIds, allSearch, filter);

                if (response.Any(x => x.DocKey.ToLower().StartsWith("mdfe") || x.DocKey.ToLower().StartsWith("nfe")))
                    return this.JsonValidationError(String.Empty, "Está ação está disponível apenas para documentos de entrada CT-e, atualize ou refaça a pesquisa.");
                else if (documentIds.Length > 1)
                    return this.JsonValidationError(String.Empty, "Selecione apenas um documento para fazer o evento canc. da prestação de serv. em desacordo.");
                else if (!this.HasEvent(response[0].DocumentId, Events.EventEnum.CTeServiceDeliveryInDisagreement, 1))
                    return this.JsonValidationError(String.Empty, "Evento não possui uma prestação de desacordo vinculado.");
                else
                {
                    // The list is kept in the session for the POST overload. That overload will
                    // loop over it even though only one document is allowed here.
                    Session.Add("Params", response);

                    var eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
                    // Only events of the disagreement type are requested, because the cancellation
                    // must reference that event's protocol.
                    var events = eventService.FindEventsWithDocumentLegacyByLog(response[0].DocumentId, new Events.EventEnum[] { Events.EventEnum.CTeServiceDeliveryInDisagreement });

                    var model = new EntryDocumentsCancelServiceInDisagreementModel();

                    model.DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
                    model.DocumentKey = response[0].DocKey;
                    model.IsOnlyOneDocument = response.Count == 1;
                    model.CNPJToma = response[0].CNPJToma;
                    // Events are ordered by registration time and the last NProt is taken. With
                    // two disagreement events, the later one's protocol is used; with none, the
                    // value is null.
                    model.Nprot = events.OrderBy(x => x.DHRegEvento).Select(x => x.NProt).LastOrDefault();

                    return this.ReturnJasonResult("Content", Helper.RenderPartialView(this, "_CancelServiceInDisagreement", model));
                }
            }
            catch (Exception ex)
            {
                // Any exception is written to the event viewer and reported with a generic
                // resource message.
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");

                return this.JsonValidationError(String.Empty, App_GlobalResources.Language.ProcessedDocumentsPrintDefaultError);
            }
        }

        /// <summary>
        /// Submits the cancellation event for the stored documents, using the protocol number
        /// chosen in the dialog. Its confirmation and counting steps follow the
        /// service-in-disagreement POST.
        /// </summary>
        [HttpPost]
        public ActionResult CancelServiceInDisagreement(string nprot, string dateEvent)
        {
            var inputService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var output = new JsonResult();
            output.JsonRequestBehavior = JsonRequestBehavior.AllowGet;

            var logger = Log.LogFactory.Instance.GetLogger(Log.LogFactory.eMonitor);

            var param = (List<LogDocumentForActionVO>)Session["Params"];
            Session.Remove("Params");

            try
            {
                var success = 0;
                var error = 0;
                var alreadyGenerated = 0;

                foreach (var doc in param)
                {
                    CteConnectionVO cte;
                    var job = Helper.GetTorrelioEntryJob(new long[] { doc.JobId }).First();

                    var confirmIgnoreSefaz = true;

                    if (this.NeedGenerateEntryAuthConfirmProcessor(doc.DocumentId))
                    {
                        var ignoreSefaz = ((JalvaTec.eForms.Services.Business.TorrelioJob.XMLEntryConfigVO)(((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)job)).XMLConfig).DontValidateDocumentOnSefaz;
                        logger.DebugFormat("Confirmando documento (LogDocId: {0}) {1}ignorando a SEFAZ. Usuário: {2}.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ", HttpContext.User.Identity.Name);

                        try
                        {
                            var result = JalvaTec.eForms.Services.Business.EntryDocuments.eMonitorActionManager.Confirm(doc.DocumentId, ignoreSefaz);

                            if (result)
                            {
                                logger.DebugFormat("Documento (LogDocId: {0}) confirmado {1}ignorando a SEFAZ com sucesso.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ");

                                Helper.LogAction(doc.DocumentId, JalvaTec.eForms.VO.Log.ActionEnum.Confirm);
                            }
                            else
                            {
                                confirmIgnoreSefaz = false;

                                logger.DebugFormat("Não foi possivel confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ");
                            }
                        }
                        catch (Exception ex)
                        {
                            confirmIgnoreSefaz = false;

                            logger.ErrorFormat("Erro ao confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ. Detalhes: {2}.", doc.DocumentId, ignoreSefaz ? string.Empty : "Não ", ex);
                        }
                    }

                    // GenerateEventCancelServiceInDisagreement provides cte. As before, it runs
                    // only after the confirmation flag is checked, and ProcessEvents is checked
                    // last.
                    if (confirmIgnoreSefaz && this.GenerateEventCancelServiceInDisagreement(doc.DocumentId, Events.EventEnum.CTeCancelServiceDeliveryInDisagreement, out cte) && job.ProcessEvents)
                    {
                        // A cancellation is sent only if none exists yet and an original
                        // disagreement event does. If either condition fails, including a missing
                        // original event, the document is counted as already generated.
                        if (!this.HasEvent(doc.DocumentId, Events.EventEnum.CTeCancelServiceDeliveryInDisagreement, 1) && this.HasEvent(doc.DocumentId, Events.EventEnum.CTeServiceDeliveryInDisagreement, 1))
                        {
                            logger.DebugFormat("Gerando evento de 'Cancelamento da Prestação de Serviço em Desacordo' para o LogDocId: {0}. Usuário: {1}.", doc.DocumentId, HttpContext.User.Identity.Name);

                            try
                            {
                                // The nprot from the form is sent unchanged. dateEvent is parsed
                                // here, so a parse failure counts as an error for this document.
                                EventsHelper.GenerateEvtCancelServiceInDisagreement(doc.DocumentId, job, doc.DocKey, doc.CNPJToma, nprot, cte, Convert.ToDateTime(dateEvent));

                                success++;

                                logger.DebugFormat("Evento de 'Cancelamento Prestação de Serviço em Desacordo' gerado com sucesso para o LogDocId: {0}.", doc.DocumentId);

                                Helper.LogAction(doc.DocumentId, JalvaTec.eForms.VO.Log.ActionEnum.CancelServiceInDisagreement);
                            }
                            catch (Exception e)
                            {
                                error++;

                                logger.ErrorFormat("Erro ao gerar o evento de 'Cancelamento da Prestação de Serviço em Desacordo' para o LogDocId: {0}. Detalhes: {1}.", doc.DocumentId, e.Message);
                            }
                        }
                        else
                        {
                            alreadyGenerated++;
                        }
                    }
                    else
                    {
                        logger.DebugFormat("Ignorando documento (LogDocId: {0}). Usuário: {1}.", doc.DocumentId, HttpContext.User.Identity.Name);

                        error++;
                    }
                }


                // The error count decides which message SetResultOperation uses, with the same
                // counters as the disagreement submit.
                return SetResultOperation(ref output, error > 0, "Information",
                    string.Format("Evento de Cancelamento da Prestação de Serviço em Desacordo processado com sucesso: {0}. Documento(s) com erro: {1}. Já possuiam o evento: {2}.", success, error, alreadyGenerated),
                    string.Format("Evento de Cancelamento da Prestação de Serviço em Desacordo processado com sucesso: {0}. Já possuiam o evento: {1}.", success, alreadyGenerated));
            }
            catch (Exception ex)
            {
                return ErrorException(logger, ex, "Não foi possivel processar o evento de Cancelamento da Prestação de Serviço em Desacordo para o documento. Verifique seu Event Viewer para mais detalhes.");
            }
        }


        /// <summary>
        /// Opens the financial events view for exactly one document. Empty and multiple selections
        /// are rejected before any lookup.
        /// </summary>
        public ActionResult CreateFinancialEvents(long[] documentIds)
        {
            var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");

            if (filter == null)
            {
                filter = new EntryDocumentsFilterModel(this.LoadJobs());
                filter.DocumentReceivedId = -1;
                filter.OperationType = -1;
            }

            if (documentIds == null || documentIds.Length == 0)
                return JsonValidationError(String.Empty, App_GlobalResources.Language._ActionSelectADocument);
            else if (documentIds.Length > 1)
                return JsonValidationError(String.Empty, App_GlobalResources.Language.ProcessDocumentOnlyOneDocument);

            // allSearch is fixed to false, so only the given id is resolved.
            List<LogDocumentForActionVO> response = this.GetDocumentsFromAction(documentIds, false, filter);

            // Session.Add stores the resolved document under "Params", as the other dialogs do.
            Session.Add("Params", response);

            // JobId is narrowed to int with Convert.ToInt32, which throws if it exceeds the int
            // range. CnpjDest is left-padded with zeros to 14 characters, so a 12-digit value
            // gains two leading zeros, and a null stays null because of "?.".
            var model = new ProcessedDocumentsFinancialEventsModel
            {
                DocumentId = response[0].DocumentId,
                JobId = Convert.ToInt32(response[0].JobId),
                DocumentKey = response[0].DocKey,
                CnpjDest = response[0].CNPJDest?.PadLeft(14, '0')
            };

            // Unlike the disagreement dialogs, this view is returned directly rather than wrapped
            // in a JSON result.
            return PartialView("_FinancialEvents", model);
        }
    }
}
