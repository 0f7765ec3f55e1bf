/*
 * Queues NF-e and CT-e documents on the input connection from the monitor: generic event
 * cancellations, estimated delivery date updates, number-range nullifications with the form that
 * prepares them, and ICMS extension requests and their cancellations. Each action resolves its
 * services from the service factories, looks up the job by code, has a helper build the XML or
 * event text, and passes the result to the input connection service, which queues it under a
 * numeric event code. Actions on a single document first record a log action for the current user.
 * Results go back as JSON validation success or error, while the nullify form returns partial
 * views. Caught exceptions are written to the event viewer under a fixed source name and turned
 * into error messages.
 */
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.EventReasons;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Nullify;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Builds a generic cancellation event for an earlier event of the document and queues it
        /// on the input connection. The type, sequence and protocol strings of the event to cancel
        /// go to the helper unchanged, with no parsing here. Services and the current user are
        /// resolved before the try block, so a failure while resolving them is not turned into a
        /// JSON error.
        /// </summary>
        public ActionResult GenerateEventCancellation(int jobId, long documentId, string documentKey, string tpEventToCancel, string nSeqEventToCancel, string protocolEventToCancel)
        {
            #region SERVICES
            IInputConnectionService inputConnectionService = (IInputConnectionService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.InputConnection);
            ITorrelioJobService torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            ILogService logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);

            JalvaTec.eForms.Services.Business.User.UserEntityDTO user = Helper.GetCurrentUser();
            #endregion

            try
            {
                // Cancellation events are queued under the event code 110001 on the input connection.
                Int32 tpOutputConnection = 110001;

                // The job supplies the settings the helper needs. The same object is later cast to
                // TORRELIOEletronicJobVO because that is the type the queue call takes.
                TorrelioJobVO torrelioJobVo = torrelioJobService.FindTorrelioJobByCode(jobId);

                // The action is logged before the event is built, so it stays recorded even if
                // building or queueing then fails.
                logService.AddAction(documentId, JalvaTec.eForms.VO.Log.ActionEnum.NFeGenericCancellationEventAction, user.UserName, user.Domain);

                string EventCancellation = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeGenericCancellationEvent(torrelioJobVo, documentKey, tpEventToCancel, nSeqEventToCancel, protocolEventToCancel);

                // Queues the event text under the document key with the event code set above.
                inputConnectionService.CreateEventOnInputConnection((TORRELIOEletronicJobVO)torrelioJobVo, EventCancellation, documentKey, tpOutputConnection);

                return JsonValidationSucess(string.Empty, "Evento criado com sucesso.");
            }
            catch (FormatException formatExec)
            {
                // A FormatException gets a short message, while any other exception sends the user
                // to the event logs. Both are written to the event viewer before the JSON error is
                // returned.
                uUtil.WriteExceptionOnEventViewer(formatExec, "JalvaTec e-Monitor");
                return JsonValidationError("Erro ao gerar o evento");
            }
            catch (Exception exec)
            {
                uUtil.WriteExceptionOnEventViewer(exec, "JalvaTec e-Monitor");
                return JsonValidationError("Erro ao gerar o evento. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        /// <summary>
        /// Follows the same steps as GenerateEventCancellation but builds an estimated delivery
        /// date update. The date arrives as a string and is handed to the helper as it is, so any
        /// parsing or format check happens there.
        /// </summary>
        public ActionResult GenerateUpdateEstimatedDeliveryDate(int jobId, long documentId, string documentKey, string estimatedDeliveryDate)
        {
            #region SERVICES
            IInputConnectionService inputConnectionService = (IInputConnectionService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.InputConnection);
            ITorrelioJobService torrelioJobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            ILogService logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
    
            JalvaTec.eForms.Services.Business.User.UserEntityDTO user = Helper.GetCurrentUser();
            #endregion

            try
            {
                // The delivery-date event is queued under its event code 112150.
                Int32 tpOutputConnection = 112150;

                TorrelioJobVO torrelioJobVo = torrelioJobService.FindTorrelioJobByCode(jobId);

                // Logged before the event is built, so the action is recorded even when generation
                // fails.
                logService.AddAction(documentId, JalvaTec.eForms.VO.Log.ActionEnum.NFeUpdateEstimatedDeliveryDateEventAction, user.UserName, user.Domain);

                string deliveryDateEvent = JalvaTec.eForms.Services.Business.Events.EventsHelper.GenerateNFeUpdateEstimatedDeliveryDateEvent(torrelioJobVo, documentKey, estimatedDeliveryDate);

                // Queued under the delivery-date code set above, keyed by the document key.
                inputConnectionService.CreateEventOnInputConnection((TORRELIOEletronicJobVO)torrelioJobVo, deliveryDateEvent, documentKey, tpOutputConnection);

                return JsonValidationSucess(string.Empty, "Evento criado com sucesso.");
            }
            catch (FormatException formatExec)
            {
                uUtil.WriteExceptionOnEventViewer(formatExec, "JalvaTec e-Monitor");
                return JsonValidationError("Erro ao gerar o evento");
            }
            catch (Exception exec)
            {
                uUtil.WriteExceptionOnEventViewer(exec, "JalvaTec e-Monitor");
                return JsonValidationError("Erro ao gerar o evento. Verifique os logs de eventos para maiores detalhes.");
            }
        }
        
        /// <summary>
        /// Prepares the nullification form. Without document ids it returns an empty _Nullify form.
        /// With ids it loads their numbering data and returns either _Nullify carrying the reason
        /// the data cannot be used, or _NullifyComplete prefilled from that data. Every branch gets
        /// the same job and UF lists.
        /// </summary>
        public ActionResult CreateNullify(long[] documentIds)
        {
            // Only rows whose KIND is NFe or TorrelioNestJob are kept, sorted by SORTER and then
            // by NAME. The first column of each row becomes the option value and the second
            // becomes its label.
            SelectList jobList = new SelectList(Helper.GetJobs(true)
                                            .Select(String.Format("KIND = {0} OR KIND = {1}", (int)TorrelioJobType.NFe, (int)TorrelioJobType.TorrelioNestJob), "SORTER ASC, NAME ASC").ToList(),
                                            "ItemArray[0]",
                                            "ItemArray[1]");

            SelectList ufList = FindAllNullifyUF();

            if (documentIds != null) 
            {
                IInputConnectionService inputConnectionService = (IInputConnectionService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.InputConnection);

                // Returns null, or the series, job ids and CNPJs found among the selected
                // documents along with an initial and a final number.
                JalvaTec.eForms.Services.Business.Nullify.NullifyDataVO dataList = inputConnectionService.FindDocumentsInfoForNullify(documentIds);

                string validationMSG = String.Empty;

                // Rejects the data when it is null or holds more than one series, job or CNPJ,
                // because the complete form can only prefill one of each.
                if (this.InvalidModelData(dataList, out validationMSG))
                {
                    ProcessedDocumentsNullifyModel simpleModel = new ProcessedDocumentsNullifyModel();

                    // The validation text begins mid-sentence and is appended after whatever
                    // Message the new model already holds.
                    simpleModel.Message = simpleModel.Message + validationMSG;

                    simpleModel.LoadJobs(jobList);

                    simpleModel.LoadUF(ufList);

                    return PartialView("_Nullify", simpleModel);
                }
                else
                {
                    ProcessedDocumentsNullifyCompleteModel completeModel = new ProcessedDocumentsNullifyCompleteModel();

                   // Replaces the instance created on the line before, so only the converter's
                   // values reach the view.
                   completeModel = NullifyVOToNullifyModel(dataList);

                   completeModel.LoadJobs(jobList);

                   completeModel.LoadUF(ufList);

                   return PartialView("_NullifyComplete", completeModel);   
                }
            }
            else
            {
                ProcessedDocumentsNullifyModel simpleModel = new ProcessedDocumentsNullifyModel();

                simpleModel.LoadJobs(jobList);

                simpleModel.LoadUF(ufList);

                return PartialView("_Nullify", simpleModel);
            }
        }

        /// <summary>
        /// Builds the UF drop-down: a "Selecione" entry with value 0, then each state with its
        /// numeric code as the value and "sigla - name" as the label. The 0 entry matters because
        /// GenerateNullify rejects a UF of 0 or less when IsSVRSEnabled is set.
        /// </summary>
        private SelectList FindAllNullifyUF()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                    new SelectListItem { Value = "0", Text = "Selecione" },
                    new SelectListItem { Value = "11", Text = "RO - Rondônia"},
	                new SelectListItem { Value = "12", Text = "AC - Acre"},
	                new SelectListItem { Value = "13", Text = "AM - Amazonas"},
	                new SelectListItem { Value = "14", Text = "RR - Roraima"},
	                new SelectListItem { Value = "15", Text = "PA - Pará"},
	                new SelectListItem { Value = "16", Text = "AP - Amapá"},
	                new SelectListItem { Value = "17", Text = "TO - Tocantins"},
	                new SelectListItem { Value = "21", Text = "MA - Maranhão"},
	                new SelectListItem { Value = "22", Text = "PI - Piauí"},
	                new SelectListItem { Value = "23", Text = "CE - Ceará"},
	                new SelectListItem { Value = "24", Text = "RN - Rio Grande do Norte"},
	                new SelectListItem { Value = "25", Text = "PB - Paraíba"},
	                new SelectListItem { Value = "26", Text = "PE - Pernambuco"},
	                new SelectListItem { Value = "27", Text = "AL - Alagoas"},
	                new SelectListItem { Value = "28", Text = "SE - Sergipe"},
	                new SelectListItem { Value = "29", Text = "BA - Bahia"},
	                new SelectListItem { Value = "31", Text = "MG - Minas Gerais"},
	                new SelectListItem { Value = "32", Text = "ES - Espírito Santo"},
	                new SelectListItem { Value = "33", Text = "RJ - Rio de Janeiro"},
	                new SelectListItem { Value = "35", Text = "SP - São Paulo"},
	                new SelectListItem { Value = "41", Text = "PR - Paraná"},
	                new SelectListItem { Value = "42", Text = "SC - Santa Catarina"},
	                new SelectListItem { Value = "43", Text = "RS - Rio Grande do Sul"}, 
	                new SelectListItem { Value = "50", Text = "MS - Mato Grosso do Sul"}, 
	                new SelectListItem { Value = "51", Text = "MT - Mato Grosso"}, 
	                new SelectListItem { Value = "52", Text = "GO - Goiás"}, 
	                new SelectListItem { Value = "53", Text = "DF - Distrito Federal"}
            };

            // "Value" and "Text" name the SelectListItem properties that supply each option's
            // value and label.
            return new SelectList(list, "Value", "Text");
        }

        /// <summary>
        /// Copies the first CNPJ, job id and series, plus the number range, into the complete
        /// model. Only element 0 of each list is read. CreateNullify calls this only after
        /// InvalidModelData has found no list with more than one entry. A null input gives an empty
        /// model.
        /// </summary>
        private ProcessedDocumentsNullifyCompleteModel NullifyVOToNullifyModel(NullifyDataVO dataList)
        {
            if (dataList == null)
                return new ProcessedDocumentsNullifyCompleteModel();

            ProcessedDocumentsNullifyCompleteModel completeModel = new ProcessedDocumentsNullifyCompleteModel
            {
                InutCNPJ = dataList.CNPJs[0].PadLeft(14, '0'),
                InutJobId = Convert.ToInt32(dataList.JobIds[0]),
                InutSerie = Convert.ToInt32(dataList.Series[0]),
                InutInitialNumber = dataList.InitialNumber,
                InutFinalNumber = dataList.FinalNumber
            };

            return completeModel;
        }

        /// <summary>
        /// Maps a complete model back to the simple one. CNPJ and job id carry over as they are.
        /// Series and both numbers become strings, so series 1 with the range 10 to 20 becomes "1",
        /// "10" and "20". The series moves from InutSerie to InutSeries.
        /// </summary>
        private ProcessedDocumentsNullifyModel ConvertNullifyCompleteModelToSimpleModel(ProcessedDocumentsNullifyCompleteModel complete)
        {
            ProcessedDocumentsNullifyModel simple;
            simple = new ProcessedDocumentsNullifyModel
            {
                InutCNPJ = complete.InutCNPJ,
                InutJobId = Convert.ToInt32(complete.InutJobId),
                InutSeries = complete.InutSerie.ToString(),
                InutInitialNumber = complete.InutInitialNumber.ToString(),
                InutFinalNumber = complete.InutFinalNumber.ToString()
            };

            return simple;
        }

        /// <summary>
        /// Returns true when the data cannot prefill the complete form and puts the reason in msg.
        /// The checks run in order (null, series, jobs, CNPJs) and stop at the first failure, so
        /// data with two series and two jobs reports only the series message. Lists with zero or
        /// one entry pass, and msg stays empty whenever the result is false.
        /// </summary>
        private Boolean InvalidModelData(NullifyDataVO dataList, out string msg)
        {
            Boolean invalid = false;
            msg = String.Empty;

            if (dataList == null)
            {
                invalid = true;
                msg = "não existir um documento passivel de inutilização na lista de documentos selecionados.";
                return invalid;
            }

            if (dataList.Series.Count > 1)
            {
                invalid = true;
                msg = "existir mais de uma Série na lista de documentos selecionados.";
                return invalid;
            }

            if (dataList.JobIds.Count > 1)
            {
                invalid = true;
                msg = "existir mais de um Job na lista de documentos selecionados.";
                return invalid;
            }

            if (dataList.CNPJs.Count > 1)
            {
                invalid = true;
                msg = "existir mais de um CNPJ emitente na lista de documentos selecionados.";
                return invalid;
            }

            return invalid;
        }

        /// <summary>
        /// Builds the nullification request XML for an NF-e or CT-e job and queues it on the input
        /// connection together with the identifier the helper returns in validation. For both kinds
        /// the CNPJ is padded to 14 characters. Early validation returns inside the try send their
        /// JSON error without writing anything to the event viewer.
        /// </summary>
        public ActionResult GenerateNullify(int jobId, short year, string cnpj, int series, long initialNumber, long finalNumber, string justify, int uf = 0)
        {
            try
            {
                IInputConnectionService inputConnectionService = (IInputConnectionService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.InputConnection);
                ITorrelioJobService torrelioJobService = (ITorrelioJobService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.TorrelioJob);

                TorrelioJobVO jobVo = torrelioJobService.FindTorrelioJobByCode(jobId);

                string xmlInu = String.Empty,
                       validation = String.Empty;

                // NF-e path. The UF comes from the output connection unless IsSVRSEnabled is set.
                // In that case the uf argument is required and used instead, so its default of 0
                // fails the check below.
                if (jobVo is TorrelioNfeJobVO)
                {
                    NfeConnectionVO connectionVo = (NfeConnectionVO)jobVo.TORRELIOLinkComponent.OutputConnection;

                    int UF = connectionVo.uf;

                    if (connectionVo.IsSVRSEnabled) 
                    {
                        // A value of 0 or less, such as the form's "Selecione" entry, stops the
                        // request before any XML is built.
                        if (uf <= 0)
                        {
                            return JsonValidationError("Selecione uma UF válida para continuar.");
                        }

                        UF = uf;
                    }
                    
                    // CabReceipt is passed as the header for the NF-e request, and the helper
                    // fills validation through the out parameter.
                    xmlInu = InutilizationHelper.GenerateInuXmlNFe(
                        connectionVo.ambientType,
                        UF,
                        year,
                        cnpj.PadLeft(14, '0'),
                        series,
                        initialNumber,
                        finalNumber,
                        justify,
                        connectionVo.CabReceipt,
                        out validation);
                }
                else if(jobVo is TorrelioCteJobVO)
                {
                    // CT-e path. The UF always comes from the connection, so the uf argument is
                    // ignored here, and CabSynchronous is used as the header instead of a receipt
                    // header.
                    CteConnectionVO connectionVo = (CteConnectionVO)jobVo.TORRELIOLinkComponent.OutputConnection;

                    // Desabilita inutilização para CTe 4.00
                    bool isConnectionVo300 = connectionVo.ConnectionCte400;
                    if (isConnectionVo300)
                    {
                        return JsonValidationError("Inutilização desativada para a versão do cabeçalho.");
                    }

                    // Read only once the version check has passed, and handed to the helper as the
                    // request header.
                    string cabSynchronous = connectionVo.CabSynchronous;

                    xmlInu = InutilizationHelper.GenerateInuXmlCTe(
                        connectionVo.ambientType,
                        connectionVo.uf,
                        year,
                        cnpj.PadLeft(14, '0'),
                        series,
                        initialNumber,
                        finalNumber,
                        justify,
                        cabSynchronous,
                        out validation);
                }
                
                // validation is filled by the helper (the request Id) and is handed on with the XML as its file name.
                inputConnectionService.CreatePedInuOnInputConnection((TORRELIOEletronicJobVO)jobVo, xmlInu, validation);

                return JsonValidationSucess(string.Empty, "Inutilização gerada com sucesso.");
            }
            catch (Exception exc)
            {
                // Any exception, including a failed cast of the job or its output connection, ends
                // up here and gets the generic message pointing to the event logs.
                uUtil.WriteExceptionOnEventViewer(exc, "JalvaTec e-Monitor");
                return JsonValidationError("Erro ao gerar a inutilização. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        /// <summary>
        /// Cancels one of the document's ICMS extension requests. currentEvent is the zero-based
        /// position of the chosen request among the document's request events, ordered by date. The
        /// type of the chosen request selects both the output code and the cancellation type whose
        /// sequence is counted. The request's protocol number and the event id read from its stored
        /// document go into the cancellation event, which is then queued on the input connection.
        /// </summary>
        public ActionResult GenerateCancelRequestOfExtension(int currentEvent, int jobId, long documentId, string documentKey)
        {
            #region SERVICES
            IInputConnectionService inputConnectionService = (IInputConnectionService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.InputConnection);
            IEventService eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
            ITorrelioJobService torrelioJobService = (ITorrelioJobService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.TorrelioJob);
            ILogService logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            #endregion

            // The value 999 is rejected before anything is logged or looked up.
            if (currentEvent == 999)
            {
                return this.JsonValidationError("Erro ao gerar o cancelamento da prorrogação de ICMS. Selecione um pedido de prorrogação.");
            }

            JalvaTec.eForms.Services.Business.User.UserEntityDTO user = Helper.GetCurrentUser();

            // Logged before the request is resolved, so the action is recorded even when the type
            // check below rejects the event or building it fails.
            logService.AddAction(documentId, ActionEnum.RequestOfExtensionCancel, user.UserName, user.Domain);
            
            var events = new List<EventEnum> { EventEnum.NFeRequestOfExtensionFirstTime, EventEnum.NFeRequestOfExtensionSecondTime };

            // Both request types are fetched together and ordered by EventDate. currentEvent
            // indexes this merged, date-ordered list, so positions count across first and second
            // requests alike.
            List<ExtensionListModel> eventsList = eventService.FindEventsWithDocumentLegacyByLog(documentId, events.ToArray())
                                                        .OrderBy(s => s.EventDate)
                                                        .Select(CreateExtensionListModel).ToList();

            ExtensionListModel selectedEvent = eventsList[currentEvent];

            #region ENVIO DE CANCELAMENTO PARA O SEFAZ
            int tpOutputConnection = 0;

            // Each request type maps to its own cancellation output code. Any other type returns
            // an error, after the log action has already been written.
            switch (selectedEvent.EventType)
            {
                case (int)EventEnum.NFeRequestOfExtensionFirstTime:
                    tpOutputConnection = 111502;
                    break;
                case (int)EventEnum.NFeRequestOfExtensionSecondTime:
                    tpOutputConnection = 111503;
                    break;
                default:
                    return this.JsonValidationError("Erro ao gerar o cancelamento da prorrogação de ICMS. Tipo de evento inválido.");
            }
             #endregion

            #region BUSCA ULTIMO QUE O USUARIO MANDOU PARA PREENCHER
            // The sequence for a cancellation is counted over the events that match the type being
            // cancelled, not over the requests themselves. A plain request maps to
            // NFeCancelOfRequestOfExtensionFirstTime and a second-term request maps to
            // NFeCancelOfRequestOfExtensionSecondTime.
            EventEnum[] events1;

            switch (selectedEvent.EventType)
            {
                case (int)EventEnum.NFeRequestOfExtensionFirstTime:
                    events1 = new List<EventEnum> { EventEnum.NFeCancelOfRequestOfExtensionFirstTime }.ToArray();
                    break;
                case (int)EventEnum.NFeRequestOfExtensionSecondTime:
                    events1 = new List<EventEnum> { EventEnum.NFeCancelOfRequestOfExtensionSecondTime }.ToArray();
                    break;
                default:
                    events1 = new List<EventEnum> {}.ToArray();
                    break;
            }
            
            // Uses CreateEventExtensionListModel rather than the mapper above, to read each
            // earlier cancellation's Sequential. These lookups and the parse below run before the
            // try block, so a non-numeric Sequential does not reach the handlers there.
            List<ExtensionListModel> eventsList1 = eventService.FindEventsWithDocumentLegacyByLog(documentId, events1)
                                                                            .OrderBy(s => s.EventDate)
                                                                            .Select(CreateEventExtensionListModel).ToList();
            
            // The sequence number is the Sequential of the latest matching event by date,
            // plus one. For example, if the last one is "2", the result is 3. With no earlier
            // event the sequence starts at 1.
            int nSeqEvento = eventsList1.Count > 0 ? (int.Parse(eventsList1.Select(s => s.Sequential).LastOrDefault()) + 1) : 1;
            #endregion

            try
            {   
                #region SINCRONIZAÇÃO
                // The event id handed to the helper is taken from the selected request's
                // DocumentLegacy by getEventId, so the cancellation points at that request.
                string eventId = getEventId(selectedEvent.DocumentLegacy);

                TorrelioJobVO jobVo = torrelioJobService.FindTorrelioJobByCode(jobId);

                // The helper gets the output code and the sequence, so this one call builds either
                // kind of cancellation.
                string protocoloCancelamento = JalvaTec.eForms.Services.Business.Events.EventsHelper.ConvertRequestCancelToEvt(documentKey, selectedEvent.NumberProtocol, eventId, jobVo, tpOutputConnection, nSeqEvento);

                // The job is cast to the NF-e job type before the electronic job type, so a job of
                // another kind fails here and is reported by the general handler.
                inputConnectionService.CreateEventOnInputConnection((TORRELIOEletronicJobVO)(TorrelioNfeJobVO)jobVo, protocoloCancelamento, documentKey, tpOutputConnection);
                #endregion

                return this.JsonValidationSucess(string.Empty, "Prorrogação de ICMS gerada com sucesso.");
            }
            catch (FormatException formatExec)
            {
                uUtil.WriteExceptionOnEventViewer(formatExec, "JalvaTec e-Monitor");
                // A FormatException gets the fixed date-format hint. Other exceptions include
                // exec.Message in the reply, unlike the two event actions at the top, which only
                // point to the logs.
                return this.JsonValidationError("Erro ao gerar o cancelamento de prorrogação de ICMS. Verifique se a Data e Hora do evento foram informados corretamente Ex: YYYY-MM-DDTHH:MM:SS-03:00 (-03:00 - Fuso Horário).");
            }
            catch (Exception exec)
            {
                uUtil.WriteExceptionOnEventViewer(exec, "JalvaTec e-Monitor");
                return this.JsonValidationError(string.Format("Erro ao gerar o cancelamento de prorrogação de ICMS. {0}.", exec.Message));
            }
        }

        /// <summary>
        /// Creates an ICMS extension request for the document. requestType "0" or "1" selects the
        /// first-time or second-time request, itens carries the items, nProt the protocol and
        /// dateEvent an optional date. The next sequence for that type is counted from earlier
        /// requests of the same type, then the event is built and queued on the input connection.
        /// </summary>
        public ActionResult GenerateRequestOfExtension(int jobId, long documentId, string documentKey, string requestType, string nProt, string dateEvent, string itens)
        {
            #region SERVICES
            IInputConnectionService inputConnectionService = (IInputConnectionService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.InputConnection);
            ITorrelioJobService torrelioJobService = (ITorrelioJobService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.TorrelioJob);
            IEventReasonsService servicoMotivo = (IEventReasonsService)(ConnectorServiceFactory.Instance).GetService(ServiceConst.EventReasons);
            IEventService eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
            ILogService logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            
            JalvaTec.eForms.Services.Business.User.UserEntityDTO user = Helper.GetCurrentUser();
            #endregion
            // An empty or null items string is rejected before anything is logged.
            if (string.IsNullOrEmpty(itens))
            {
                return this.JsonValidationError("Erro ao gerar a prorrogação de ICMS. Informe os itens para a prorroção.");
            }

            // Logged before requestType is checked, so a request with an unknown type is still
            // recorded as an action.
            logService.AddAction(documentId, ActionEnum.RequestOfExtension, user.UserName, user.Domain);

            #region BUSCA ULTIMO ID QUE O USUARIO GEROU PARA PREENCHER
            EventEnum[] events;

            switch (requestType)
            {
                case "0":
                    events = new List<EventEnum> { EventEnum.NFeRequestOfExtensionFirstTime }.ToArray();
                    break;
                case "1":
                    events = new List<EventEnum> { EventEnum.NFeRequestOfExtensionSecondTime }.ToArray();
                    break;
                default:
                    events = new List<EventEnum> {}.ToArray();
                    break;
            }

            // Only earlier requests of the chosen type are read, so first-time and second-time
            // requests keep separate sequences. If the latest first-time request has "2", a new
            // first-time request gets 3, even when a second-time request already has 5.
            List<ExtensionListModel> eventsList = eventService.FindEventsWithDocumentLegacyByLog(documentId, events)
                                                                        .OrderBy(s => s.EventDate)
                                                                        .Select(CreateEventExtensionListModel).ToList();
            
            // This works the same way as the cancellation sequence. The last matching request by
            // date is the base and its Sequential plus one is used, so "4" gives 5. With no
            // earlier request the sequence starts at 1. With an unknown requestType the array is
            // empty, and the switch below rejects that type afterwards.
            int idEvent = eventsList.Count > 0 ? ((int.Parse(eventsList.Select(s => s.Sequential).LastOrDefault()))+1) : 1;
            #endregion

            #region ENVIO PARA O SEFAZ
            int tpOutputConnection = 0;
            // Maps the request type to its output code. This is where an unknown requestType is
            // finally rejected, after the lookup above has run with an empty type array.
            switch (requestType)
            {
                case "0":
                    tpOutputConnection = 111500;
                    break;
                case "1":
                    tpOutputConnection = 111501;
                    break;
                default:
                    return this.JsonValidationError("Erro ao gerar a prorrogação de ICMS. Tipo de prorrogação inválida.");
            }
            #endregion


            try
            {
                // The items string is parsed inside the try, so any failure while parsing it is
                // caught and reported.
                List<JalvaTec.eForms.VO.Monitor.RequestOfExtensionItens> itensNew = getRequestOfExtensionItens(itens);

                TorrelioJobVO jobVo = torrelioJobService.FindTorrelioJobByCode(jobId);

                // Convert.ToDateTime runs here, so a malformed dateEvent raises FormatException
                // and gets the date message below. An empty dateEvent passes DateTime.MinValue,
                // for which the event takes the current time.
                string protocoloProrrogacao = JalvaTec.eForms.Services.Business.Events.EventsHelper.ConvertRequestToEvt(documentKey, nProt, jobVo, itensNew, tpOutputConnection, idEvent, string.IsNullOrEmpty(dateEvent) ? new DateTime() : Convert.ToDateTime(dateEvent));

                // As in the cancellation action, the job is cast to the NF-e job type first, so a
                // job of another kind raises an InvalidCastException, which the general handler
                // reports with its message.
                inputConnectionService.CreateEventOnInputConnection((TORRELIOEletronicJobVO)(TorrelioNfeJobVO)jobVo, protocoloProrrogacao, documentKey, tpOutputConnection);

                return this.JsonValidationSucess(string.Empty, "Prorrogação de ICMS gerada com sucesso.");
            }
            catch (FormatException formatExec)
            {
                uUtil.WriteExceptionOnEventViewer(formatExec, "JalvaTec e-Monitor");
                // A malformed dateEvent from Convert.ToDateTime lands here and gets the hint about
                // the expected date and time format.
                return this.JsonValidationError("Erro ao gerar a prorrogação de ICMS. Verifique se a Data e Hora do evento foram informados corretamente Ex: YYYY-MM-DDTHH:MM:SS-03:00 (-03:00 - Fuso Horário).");
            }
            catch (Exception exec)
            {
                uUtil.WriteExceptionOnEventViewer(exec, "JalvaTec e-Monitor");
                // Any other exception puts exec.Message into the JSON reply after it has been
                // written to the event viewer.
                return this.JsonValidationError(string.Format("Erro ao gerar a prorrogação de ICMS. {0}.", exec.Message));
            }
        }
    }
}
