/*
 * Sends a CT-e CCe event to the web service and records the outcome in the process, event and
 * log-document tables. CCeEvent loads the connection, process and log document, and fills in the
 * event XML from stored process data when it is missing. It creates the event row on the first
 * attempt, then validates and signs the XML before TryToSend posts it. ProcessAllowedReturn either
 * requeues this instance for tolerated cStats, counting retries in _countReSent, or rejects the
 * event. ProcessWSReturn handles a usable response: on success it builds B2B, cold and forms
 * processes and queues them; on failure it rejects, and central-ambient 635 rejections are
 * requeued with a corrected date. Some writes run at once through InvokeSingleMethod, while others
 * are queued in _transactionManager and run together on InvokeTransactionMethods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioHardwareResource;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Queues;
using JalvaTec.eForms.New.Core.Util;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Util.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Cache;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.Services.Util;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeCCeEventProcessor : AbstractCCeEventProcessor
    {
        /// <summary>
        /// Reloaded at the start of every CCeEvent run; it supplies the web-service endpoint, the
        /// tolerated-cStat limit and the event header version.
        /// </summary>
        private CteConnectionVO _connection;
        /// <summary>
        /// Pairs each processor DTO for a forms or cold output with the ProcessVO created for it.
        /// At the end of ProcessWSReturn, each ProcessVO's ids are copied into its DTO and the
        /// processor is queued. It is created once in the constructor, so a requeued instance keeps
        /// its entries.
        /// </summary>
        private Dictionary<ProcessorDTO, ProcessVO> coldAndFormsProcessDic;
        /// <summary>
        /// Number of times this instance has requeued itself after a tolerated cStat. Zero marks
        /// the first attempt, the only one that runs IsAValidProcess and creates the event row.
        /// </summary>
        private byte _countReSent;
        /// <summary>
        /// Loaded in CCeEvent and loaded again from the database in RejectEvent, which drops any
        /// in-memory changes.
        /// </summary>
        private ProcessVO _process;
        /// <summary>
        /// Loaded once per CCeEvent run and passed to every InsertLogMessage call as the document
        /// the messages belong to.
        /// </summary>
        private LogDocumentVO _logDocument;

        // Atributos IOC
        private IIntegrationHelper _integrationHelper = null;
        /// <summary>
        /// The helpers are dereferenced without null checks, so they must be assigned before
        /// CCeEvent runs.
        /// </summary>
        private IEventsHelperCTe _eventsHelperCTe = null;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IB2BHelperCTe _b2bHelperCTe = null;
        private IProcessorHelperCTe _processorHelperCTe = null;
        /// <summary>
        /// Collects database actions through AddMethod. They run only when
        /// _databaseFacade.InvokeTransactionMethods is called with it, so anything queued before
        /// that call is pending.
        /// </summary>
        private ITransactionMethodsManager _transactionManager = null;

        /// <summary>
        /// The dictionary is created here, not per run, so retries of the same instance share it.
        /// </summary>
        public CTeCCeEventProcessor(EventProcessorDTO processorDTO) : base(processorDTO)
        {
            coldAndFormsProcessDic = new Dictionary<ProcessorDTO, ProcessVO>();
        }

        /// <summary>
        /// Entry point for one send attempt. When a tolerated cStat requeues the instance, the same
        /// method runs again with _countReSent above zero, which skips validation and event
        /// creation. The web-service response only reaches ProcessWSReturn when signing succeeds
        /// and TryToSend returns a non-empty string.
        /// </summary>
        public override void CCeEvent()
        {
            _connection = _processorHelperCTe.GetConnection(_processorDTO);
            _process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            _logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(_processorDTO.LogDocID));

            string retXml = string.Empty;

            // When the DTO carries no XML, the stored DocumentLegacy becomes the event XML, and a
            // non-empty stored ExtraDoc replaces the DTO's ExtraDoc.
            if (string.IsNullOrEmpty(_processorDTO.eXml))
            {
                _process.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_process.ProcessDataId));
                _processorDTO.eXml = _process.ProcessData.DocumentLegacy;
                if (!string.IsNullOrEmpty(_process.ProcessData.ExtraDoc)) _processorDTO.ExtraDoc = _process.ProcessData.ExtraDoc;
            }

            // A sequence number below 1 counts as unset and is read from the event XML; for
            // example, 0 is replaced by the value the helper finds there.
            if (_processorDTO.EventSequentialNumber < 1) _processorDTO.EventSequentialNumber = _eventsHelperCTe.GetEventSequentialNumber(_processorDTO.eXml);

            // Runs only on the first attempt, so a requeued run neither checks validity again nor
            // inserts a second event row.
            if (_countReSent == 0)
            {
                // An invalid process ends the run before anything is signed or sent.
                if (!IsAValidProcess()) return;

                // An EventId below 1 means the event has not been stored yet. Create returns the
                // stored event, which replaces the DTO's copy so later updates target the created
                // row.
                if (_processorDTO.EventId < 1)
                {
                    _processorDTO.Event.EventDate = DateTime.Now;
                    _processorDTO.Event.ProcessDataId = _processorDTO.ProcessDataID;
                    _processorDTO.Event.LogDocument = _logDocument;
                    _processorDTO.Event.NSeq = _processorDTO.EventSequentialNumber;
                    _processorDTO.Event = _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Create(_processorDTO.Event));
                    _log.DebugFormat("Evento {3} sequencial {0} para o documento {1} inserido na base. EVENTID: {2}",
                        _processorDTO.EventSequentialNumber, _processorDTO.DocumentKey, _processorDTO.EventId, Name);
                }
            }

            string eventXml = _processorDTO.eXml;

            // eventXml is passed by ref and receives the signed XML. When validation or signing
            // fails, nothing is sent and no response is processed.
            if (_xmlHelperCTe.ValidateAndSignXml(ref eventXml, _log, _processorDTO, _xmlHelperCTe.SignXmlEventCTe))
            {
                _processorDTO.eXml = eventXml;
                
                // The message code is the hash code of the enum value returned by
                // GetSendingEventMessage.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso,
                                        GetSendingEventMessage().GetHashCode(), null));

                // An empty string means either that sending failed or that ProcessAllowedReturn
                // already handled the response by requeuing or rejecting.
                retXml = TryToSend(eventXml);

                if (!string.IsNullOrEmpty(retXml))
                    ProcessWSReturn(retXml);
            }
        }

        /// <summary>
        /// Returns the raw response XML, or an empty string when there is no usable response.
        /// Exceptions are caught here, so a connection failure ends the attempt without reaching
        /// the caller.
        /// </summary>
        private string TryToSend(string xmlCCe)
        {
            int cStat = 0;
            var code = string.Empty;
            object wsServiceObject;
            try
            {
                // Builds the synchronous event-reception client from the job's certificate name
                // and the current connection.
                wsServiceObject = WSCTeManager.GetWsRecepEventoSynchronous((_processorDTO.TorrelioJob as TorrelioEletronicJobVO).CertficateName, _connection);

                _log.Debug("EVENTO SENDO ENVIADO: " + xmlCCe);
                code = WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe(xmlCCe, wsServiceObject);

                _log.DebugFormat("Retorno de envio de evento do processo {0} - retorno {1}", _processorDTO.ProcessID, code);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro ao enviar evento para o documento {0} - Detalhes: {1}", _processorDTO.DocumentKey, ex.FormatExceptionMsg());
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Informativo,
                                    eFormsMessages.Messages.ErroConexaoInternet.GetHashCode(), null));
                // 999 marks the absence of a response; code stays empty and ProcessAllowedReturn
                // skips parsing for this value.
                cStat = 999;               
            }

            //Checks if the CSTAT returned is an allowed CSTAT 
            if (!ProcessAllowedReturn(cStat, code))
            {
                // Clearing code stops CCeEvent from calling ProcessWSReturn for a response that
                // has already been requeued or rejected.
                code = string.Empty;
            }

            return code;
        }

        /// <summary>
        /// Returns false when cStat is listed in SendManager.cStatsCTe, and commits the queued
        /// transaction actions in that case. Only a real response is parsed; 999 is checked against
        /// the list as it is. Example with NumberCstatTolerated = 3: listed cStats arriving at
        /// counts 0, 1 and 2 requeue the instance, and a fourth arrives at count 3 and rejects the
        /// event.
        /// </summary>
        private bool ProcessAllowedReturn(int cStat, string xmlReturned)
        {
            //Caso retorno do método de envio de evento do CT-e seja diferente do cStat "999", significa que houve um retorno
            // então salva o CSTAT do retorno
            if (cStat != 999)
            {
                var xDoc = XDocument.Parse(xmlReturned);
                // Uses the first cStat element found in the response.
                cStat = int.Parse(xDoc.FindElement("cStat").ValueOrDefault());
            }

            if (SendManager.cStatsCTe.Contains(cStat))
            {
                if (_countReSent < _connection.ConfigXmlObject.Fields.NumberCstatTolerated)
                {
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Informativo,
                                                    cStat, null));
                    _log.DebugFormat("CSTAT tolerado para lote de eventos de {0}", Name);
                    // The count is raised before Enqueue so the requeued run already sees the new
                    // value.
                    _countReSent++;

                    Enqueue();
                }
                else
                {
                    // Without a response the sequence in the id is fixed at 1. For tpEvento code T
                    // and key K the id is "ID" + T + K + "01".
                    string eventIdAttr = string.Format("ID{0}{1}0{2}", _eventsHelperCTe.GetTpEventoCode(_processorDTO.Event.TpEvento), _processorDTO.DocumentKey, 1);
                    RejectEvent(cStat, eventIdAttr, null);

                    _log.DebugFormat("Terminou de processar o retorno do evento de {0}: {1}", JalvaTec.Util.uUtil.GetEnumDescription(_processorDTO.Event.TpEvento), _processorDTO.ProcessID);
                    // Once the limit is reached, the document is finalized the same way as at the
                    // end of ProcessWSReturn.
                    _repositoryHelper.WriteFiles();

                    _process.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(_process.LogDocument,
                        _process.LogDocument.GetPropertyInfo(() => _process.LogDocument.DocumentStatus)));
                }

                // Runs the actions RejectEvent queued, or nothing new when the instance was only
                // requeued.
                _databaseFacade.InvokeTransactionMethods(_transactionManager);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Puts this same instance back on the processor queue, so its fields, including
        /// _countReSent, carry over to the next run.
        /// </summary>
        protected void Enqueue()
        {
            _processorDTO.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// True when any formulary of the CTe job has InitialTag "EVTCCE" and is not flagged
        /// NotPrint. The loop stops at the first match.
        /// </summary>
        private bool HasCCeFormulary()
        {
            var retorno = false;

            foreach (var form in ((TorrelioCteJobVO)_processorDTO.TorrelioJob).Formularys)
            {
                if (form.InitialTag == "EVTCCE" && !form.NotPrint)
                {
                    retorno = true;
                    break;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Parses the response and settles the final cStat, calling ConsultDuplicateEvent for the
        /// already-registered case. Then it runs either the success path, which stores the return
        /// XML, creates the outputs and queues statuses, or RejectEvent. Both paths end by
        /// committing the transaction, finalizing the log document and queuing the forms and cold
        /// processors collected in coldAndFormsProcessDic.
        /// </summary>
        private void ProcessWSReturn(string xmlReturned)
        {
            string returnXml = string.Empty;
            var xml = XDocument.Parse(xmlReturned);

            // ProcessData is null here when the DTO arrived with its own XML, because CCeEvent
            // loads it only when eXml is empty.
            if (_process.ProcessData == null)
                _process.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_process.ProcessDataId));

            _process.Event = _processorDTO.Event;

            _log.DebugFormat("Processando o retorno do evento de {0} LogDocId: {1}", JalvaTec.Util.uUtil.GetEnumDescription(_processorDTO.Event.TpEvento), _processorDTO.LogDocID);

            var infEventoXml = xml.FindElement("retEventoCTe").FindChild("infEvento").ToString();
            var nSeqEvento = xml.FindElement("nSeqEvento").ValueOrDefault();
            // A missing nSeqEvento counts as sequence 1, matching the id built in
            // ProcessAllowedReturn.
            if (string.IsNullOrWhiteSpace(nSeqEvento)) nSeqEvento = "1";

            // Example: a tpEvento code T, key K and nSeqEvento 2 give "ID" + T + K + "02". The id
            // is compared with stored events in ConsultDuplicateEvent and written to logs.
            var eventIdAttr = string.Format("ID{0}{1}0{2}", _eventsHelperCTe.GetTpEventoCode(_processorDTO.Event.TpEvento), _processorDTO.DocumentKey, nSeqEvento);

            var cStatXmlEvento = XDocument.Parse(infEventoXml).FindElement("cStat").ValueOrDefault();
            // The infEvento cStat wins; when it is blank, the first cStat in the whole response is
            // used.
            cStatXmlEvento = string.IsNullOrWhiteSpace(cStatXmlEvento) ? xml.FindElement("cStat").ValueOrDefault() : cStatXmlEvento;

            // Convert.ToInt32 turns a null string into 0, so a response with no cStat gives 0 and
            // ends in RejectEvent.
            var cStat = Convert.ToInt32(cStatXmlEvento);
            var xMotivo = xml.FindElement("xMotivo").ValueOrDefault();

            _log.DebugFormat("Evento de {0}: {1} - CSTAT: {2} - Motivo: {3}", JalvaTec.Util.uUtil.GetEnumDescription(_processorDTO.Event.TpEvento), eventIdAttr, cStat, xMotivo);

            if (cStat == (int)LoteRetCTe.CCE_EVENT_ALREADY_REGISTRED)
            {
                // On a matching stored event this turns cStat into the OK value and swaps
                // infEventoXml for the stored return, so the success branch below runs.
                ConsultDuplicateEvent(_processorDTO, eventIdAttr, ref cStat, ref infEventoXml);
            }

            if (cStat == (int)LoteRetCTe.CCE_EVENT_OK)
            {
                // Tells the print blocker that this job reached the web service.
                FSDAPrintBlockerManager.Instance.InformComunicationsOnline(_processorDTO.TorrelioJob.Id, _process, _b2bHelperCTe, null);

                _log.DebugFormat("Evento de {0}: {1} RECEBIDO", JalvaTec.Util.uUtil.GetEnumDescription(_processorDTO.Event.TpEvento), eventIdAttr);

                _processorDTO.eAutXml = infEventoXml;

                // Merges the sent event XML and the returned infEvento into the event document. It
                // is then saved, turned into a cold process and used for the report data.
                var idEventSucess = _xmlHelperCTe.GetXmlEventB2B(_processorDTO.eXml, infEventoXml, _connection.CabVersionEvent);

                base.SaveProcEvent(idEventSucess);

                _process.ProcessData.RetXml = infEventoXml;
                // Only the RetXml column is written, straight away.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(_process.ProcessData, _process.ProcessData.GetPropertyInfo(() => _process.ProcessData.RetXml)));
                _b2bHelperCTe.CreateB2BProcess(_processorDTO.eXml, _processorDTO.AddDataXml, _process, true, _log, null);
                base.CreateColdEventProcess(idEventSucess, coldAndFormsProcessDic);

                // Checks if it must and may generate a report
                if (_processorDTO.TorrelioJob.JobConfigXmlObject.Fields.PrintCCe && HasCCeFormulary())
                {
                    // The report path runs only when the job enables PrintCCe and a printable
                    // EVTCCE formulary exists. The event's extra document is wrapped in a
                    // documentos element so UpdateExtraDoc can merge it into another document.
                    base.ProcessorData.ExtraDoc = "<documentos>" + _xmlHelperCTe.CreateXmlExtraDocFromProcEventCTe(idEventSucess) + "</documentos>";
                    base.ProcessorData.LogDocID = _processorDTO.LogDocID;
                    base.ProcessorData.DocumentKey = _processorDTO.DocumentKey;
                    base.ProcessorData.DocumentNumber = _processorDTO.DocumentNumber;

                    // Looks for the authorized process of the same log document. When found, the
                    // report is built on the authorized document and its return.
                    var autProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(_processorDTO.LogDocID, ProcessorEnum.PETP_PROC_AUT, LogDocumentStatusEnum.Authorized));
                    var fptXml = string.Empty;

                    // Check if the original document for this event was sent by legacy processor
                    if (autProcess == null && _processorDTO.TorrelioJob.JobConfigXmlObject.Fields.SearchColdDoc)
                    {
                        // Reached when no authorized process exists and SearchColdDoc is enabled.
                        // The first group child whose output is a Cold connection is taken;
                        // without one, autProcess stays null and fptXml stays empty.
                        var cold = (ColdConnectionVO)((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.FirstOrDefault(x => x.OutputConnection.ConnectionType == OutputConnectionType.Cold)?.OutputConnection;
                        if (cold != null)
                        {
                            //Localiza o Context do Spring para carregar dinamicamente o Dao
                            var coldKey = $"{cold.Name}{cold.Id}";
                            // Any existing context with this key is removed first, so the context
                            // is rebuilt from the current cold connection settings.
                            if (SpringContextManager.Instance.DynamicContextExists(coldKey))
                            {
                                SpringContextManager.Instance.RemoveContext(coldKey); 
                            }

                            SpringContextManager.Instance.CreateDynamicContext(cold.DatabaseConnection, cold.ProviderKind, coldKey, false, cold.Tablename, typeof(JalvaTec.eForms.New.Mappings.Connection.ColdConnectionVOMap));
                            // The cold-connection service is fetched by name from the dynamic
                            // context just created.
                            var service = (JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Cold.IColdConnectionService)SpringContextManager.Instance.GetObjectFromContext(coldKey, "ColdConnectionService");

                            autProcess = _databaseFacade.InvokeSingleMethod(() => service.GetDocumentInCold(cold.Tablename, _processorDTO.DocumentKey));
                            if (!string.IsNullOrEmpty(autProcess.ProcessData.DocumentLegacy))
                            {

                                // Sets the FPT and AUT
                                base.ProcessorData.eXml = autProcess.ProcessData.DocumentLegacy;
                                base.ProcessorData.eAutXml = autProcess.ProcessData.RetXml;
                                // Merges this event's documentos block into the authorized
                                // document's extra document and queues the update.
                                UpdateExtraDoc(autProcess);
                            }
                            else
                            {
                                UpdateExtraDoc(_process);
                                // As in the non-cold branch, the event's own extra document is
                                // used here after UpdateExtraDoc has queued its update.
                                ProcessorData.ExtraDoc = _process.ProcessData.ExtraDoc;
                                // fptXml is built from the event only when there is no authorized
                                // document. Otherwise it starts empty and the output helpers fill
                                // it through their ref parameter.
                                fptXml = _xmlHelperCTe.CreateXmlDataFromProcEventCTe(idEventSucess, (TorrelioCteJobVO)_processorDTO.TorrelioJob);
                            }
                        }
                    }
                    else
                    {
                        // Also reached when no authorized process exists and SearchColdDoc is off.
                        if (autProcess != null)
                        {
                            autProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(autProcess.ProcessDataId));
                            base.ProcessorData.eXml = autProcess.ProcessData.DocumentLegacy;
                            base.ProcessorData.eAutXml = autProcess.ProcessData.RetXml;
                            UpdateExtraDoc(autProcess);
                        }
                        else
                        {
                            UpdateExtraDoc(_process);
                            base.ProcessorData.ExtraDoc = _process.ProcessData.ExtraDoc;
                            fptXml = _xmlHelperCTe.CreateXmlDataFromProcEventCTe(idEventSucess, (TorrelioCteJobVO)_processorDTO.TorrelioJob);
                        }
                    }

                    // Outputs are created only when the job's link component is a group with at
                    // least one child.
                    if ((_processorDTO.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO) && ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
                    {
                        // Checks if it has an allowed cStat to print and if there's constraint
                        var pode_imprimir = true;
                        // A job blocked by the print blocker gets message 342 and a Blocked
                        // status, written at once.
                        if (!FSDAPrintBlockerManager.Instance.CanPrint(_processorDTO.TorrelioJob.Id))
                        {
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(_processorDTO.ProcessID, _processorDTO.LogDocID, MessageKindEnum.Geral, StatusMessages.Sucesso, 342, null, MessageType.Geral, null));
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.Create(_processorDTO.ProcessID, _processorDTO.LogDocID, default(int?), LogDocumentStatusEnum.Blocked, null));
                            pode_imprimir = false;
                        }
                        // An ERP print block is checked by a direct service call rather than
                        // through _databaseFacade.
                        if (_servicesPool.LogDocumentStatusService.HasStatus(_processorDTO.LogDocID, LogDocumentStatusEnum.PrintBlockedByERP))
                        {
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso,
                                        eFormsMessages.Messages.ImpressaoAutomaticaBloqueadaPeloERP.GetHashCode(), null));

                            _log.DebugFormat("O evento do documento {0} não será impresso pois possui o status de Impressão Bloqueada pelo ERP", _processorDTO.DocumentKey);
                            pode_imprimir = false;
                        }

                        // Starts the outputs
                        var children = ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.OrderBy(x => x.OutputConnection.ConnectionType).ToList();
                        // Children are ordered by ConnectionType, so all outputs of one kind are
                        // handled together, in the enum's order.
                        foreach (var outputConnection in children)
                        {
                            switch (outputConnection.OutputConnection.ConnectionType)
                            {
                                // Forms processors
                                case OutputConnectionType.Form:
                                    // This break only leaves the switch, so cold outputs are still
                                    // created when printing is blocked.
                                    if (!pode_imprimir)
                                    {
                                        break;
                                    }

                                    var formConnection = (FormConnectionVO)outputConnection.OutputConnection;
                                    if (formConnection.PrintDirect)
                                    {
                                        // fptXml is passed by ref and carries over between
                                        // iterations, so each later output starts from whatever
                                        // the previous helper left in it.
                                        var sProcessorDTO = (FormsProcessorDTO)_processorHelper.GetFormsProcessorDTO(_processorDTO, outputConnection.OutputConnection, ref fptXml, false, false, false);
                                        // With an authorized document, the Dacte formulary and
                                        // Dacte info are stripped from the data so the report
                                        // carries only the event part.
                                        if (autProcess != null)
                                        {
                                            fptXml = _xmlHelperCTe.RemoveDacteFormulary(fptXml);
                                            fptXml = _xmlHelperCTe.RemoveDacteInfoFromCceXmlData(fptXml);
                                        }
                                        returnXml = fptXml;
                                        // sProcessorDTO is only dereferenced after this test.
                                        if (sProcessorDTO != null)
                                        {
                                            sProcessorDTO.XmlData = fptXml;
                                            var formsProcess = _processorHelper.GetProcessVO(formConnection, ProcessorEnum.PETP_EMP_FORMULARIO, _processorDTO);
                                            // A positive PrinterId from the DTO overrides the
                                            // process's printer; a missing PrinterVO is created
                                            // first.
                                            if ( sProcessorDTO.PrinterId >0)
                                            {
                                                if ( formsProcess.Printer == null )
                                                    formsProcess.Printer = new Core.Business.Model.VO.Print.PrinterVO();
                                                formsProcess.Printer.Id = sProcessorDTO.PrinterId;
                                            }
                                                
                                            // Forms processes are created at once, while cold
                                            // processes are only queued in _transactionManager.
                                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(formsProcess));
                                            coldAndFormsProcessDic[sProcessorDTO] = formsProcess;
                                        }
                                    }
                                    break;

                                // Cold processor
                                case OutputConnectionType.Cold:
                                    ColdProcessorDTO coldProcessorDTO = (ColdProcessorDTO)_processorHelper.GetColdProcessorDTO(_processorDTO, outputConnection.OutputConnection, ref fptXml, false, false);
                                    coldProcessorDTO.ProcessType = ProcessorEnum.PETP_EMP_COLETOR;

                                    if (autProcess != null)
                                    {
                                        fptXml = _xmlHelperCTe.RemoveDacteFormulary(fptXml);
                                        fptXml = _xmlHelperCTe.RemoveDacteInfoFromCceXmlData(fptXml);
                                    }
                                    coldProcessorDTO.XmlData = fptXml;

                                    var coldProcessVO = _processorHelper.GetProcessVO(outputConnection.OutputConnection, ProcessorEnum.PETP_PROC_COLD, _processorDTO);
                                    // This Create runs during the InvokeTransactionMethods call
                                    // further down, which happens before the final loop reads the
                                    // process ids.
                                    _transactionManager.AddMethod(() => _servicesPool.ProcessService.Create(coldProcessVO));
                                    coldAndFormsProcessDic[coldProcessorDTO] = coldProcessVO;
                                    break;
                            }
                        }
                    }

                }

                // Both statuses are queued in order, EventInProcess first and then ProcessedEvent.
                // The B2B integration process after them is created with no transaction manager.
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _process.LogDocument, cStat, LogDocumentStatusEnum.EventInProcess));

                // Create the next status on the logDocumentStatus
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _process.LogDocument, cStat, LogDocumentStatusEnum.ProcessedEvent));
                // Create the B2B
                _integrationHelper.CreateIntegrationProcess(_processorDTO, ProcessorEnum.PETP_INTEG_B2B, null, ProcessStatusEnum.NotProcessed);

                // Read with Value rather than ValueOrDefault, then converted to a long for the
                // event's NProt.
                var nProt = XDocument.Parse(infEventoXml).FindElement("nProt").Value;
                
                _process.Event.DHRegEvento = _eventsHelperCTe.GetDHRegEvento(infEventoXml);
                _process.Event.NProt = Convert.ToInt64(nProt);
                _process.Event.CStat = cStat;
                // ProcessStatus is set only on the in-memory process; the event update below
                // writes only DHRegEvento, NProt and CStat.
                _process.ProcessStatus = ProcessStatusEnum.Processed;

                _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(_process.Event,
                                               _process.Event.GetPropertyInfo(() => _process.Event.DHRegEvento),
                                               _process.Event.GetPropertyInfo(() => _process.Event.NProt),
                                               _process.Event.GetPropertyInfo(() => _process.Event.CStat)));

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso,
                                    cStat, null));
            }
            else
            {
                // Passes the response's infEvento, so the rejection uses its registration date and
                // xMotivo.
                RejectEvent(cStat, eventIdAttr, infEventoXml);
            }

            _log.DebugFormat("Terminou de processar o retorno do evento de {0}: {1}", JalvaTec.Util.uUtil.GetEnumDescription(_processorDTO.Event.TpEvento), _processorDTO.ProcessID);

            // Runs everything queued by the success path or by RejectEvent, including the cold
            // process creates, before the final loop needs their ids.
            _databaseFacade.InvokeTransactionMethods(_transactionManager);

            // Antes de finalizar o envio, reenvia o evento rejeitado com cStat 635
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !_processorDTO.eXml.Contains("<Signature"))
            {
                // Requeuing runs only for cStat 635, in the central ambient, and when the event
                // XML contains no Signature element.
                if (cStat == 635)
                {
                    ReprocessCtat635(xml, cStat);
                }
            }

            // Finalization runs on both the success and the rejection path.
            _repositoryHelper.WriteFiles();
            _process.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(_process.LogDocument,
                                        _process.LogDocument.GetPropertyInfo(() => _process.LogDocument.DocumentStatus)));

            // Coisa que tava no Report... não me pergunte o que é isso...
            var formsQueue = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", System.Threading.ThreadPriority.Normal, false);

            // For each collected DTO, the ids of its created process and process data are copied
            // in, and a processor is built by name from the process kind and job. Forms processors
            // go to the forms batch queue and all others to the cold queue.
            foreach (var p in coldAndFormsProcessDic.Keys)
            {
                p.ProcessID = coldAndFormsProcessDic[p].Id;
                p.ProcessDataID = coldAndFormsProcessDic[p].ProcessData.Id;
                var processor = (Core.IBusiness.Interfaces.Processor.IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(coldAndFormsProcessDic[p].Kind, _processorDTO.TorrelioJob), new[] { p });
                // Coloca direto na fila de impressão
                if (p is FormsProcessorDTO)
                    formsQueue.EnqueueProcessor(processor);
                else
                    _processorDTO.QueueManager.ColdQueue.Enqueue(processor);
            }
        }

        private void ReprocessCtat635(XDocument xDoc, int cStat)
        {
            // Evita que seja reprocessado mais de uma vez caso a sefaz retorne CTAT635 novamente após o reprocessamento
            if (IsEventAlreadyReprocessed())
            {
                // One automatic requeue per sequence number: the EventRequeuedForSending status
                // written below is what this check finds next time.
                _log.DebugFormat("Documento com cStat 635 ja foi reprocessado, portanto não será realizada nova tentativa automatica de reenvio");
                return;
            }

            // Blocks the current thread for 5 seconds before requeuing.
            System.Threading.Thread.Sleep(5000);

            _log.DebugFormat("Documento rejeitado com cStat 635 será reprocessado utilizando a data do retorno da Sefaz como data do evento");

            // Registra cStat 635, ultima ocorrencia sobre o evento
            UpdateEventStatus();

            // Retira documento da etapa de tratamento de retorno para ser reenviado
            _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(_process.Id, ProcessStatusEnum.Processed));

            // Gerar mensagens informando que ocorreu rejeição do evento, que o documento será reenviado com atualização da data do evento
            InsertLogMessages();

            // Gera log do status de documento "Em processo de reenvio"
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _process.LogDocument, cStat, LogDocumentStatusEnum.EventRequeuedForSending));

            // Adiciona o evento para envio novamente
            ResendEventWithUpdatedDHevento(xDoc);
            // The status, message and event actions queued above are committed by
            // AddUpdatedXmlToTransactionManager, after the requeued input has also been queued.
            _log.DebugFormat("Documento reenfileirado para envio");
        }

        /// <summary>
        /// Função para gerar as mensagens do CStat 635, com mensagens apropriadas para o LogDocument
        /// </summary>
        /// <param name="msgDescription">Complemento da mensagem 492, responsável por afirmar que o CTE foi rejeitado por erro na IE do tomador</param>
        private void InsertLogMessages(string msgDescription = null)
        {
            // msgDescription defaults to null, so the message is queued without a description when
            // called with no argument.
            _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.Geral, StatusMessages.Informativo,
                                                            eFormsMessages.Messages.CorrigidaDataDeProcessamentoEReenviadoEvento.GetHashCode(), msgDescription));
        }

        /// <summary>
        /// Marks the event with cStat 635 at once, with a full Update rather than a field-limited
        /// UpdateById.
        /// </summary>
        private void UpdateEventStatus()
        {
            var eventVO = _processorDTO.Event;
            eventVO.CStat = 635;
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.Update(eventVO));
        }

        /// <summary>
        /// Função que verifica se o evento ja foi reprocessado
        /// </summary>
        private bool IsEventAlreadyReprocessed()
        {
            // The two event kinds are combined with a bitwise OR. NSeq is compared as a string.
            return _databaseFacade.InvokeSingleMethod(() => _servicesPool.EventService.HasStatusWithSameNSec(_processorDTO.LogDocID, LogDocumentStatusEnum.EventRequeuedForSending,
                                                                                    _process.Event.NSeq.ToString(), EventEnum.CTeCCe | EventEnum.CTeAutomaticPassageRegistry));
        }

        /// <summary>
        /// Função para recuperar o XML original do evento salvo no _processDataDAO e enviar novamente pelo repositorio para envio
        /// </summary>
        private void ResendEventWithUpdatedDHevento(XDocument xDoc)
        {
            // Any failure while building or queuing the new input is logged and then rethrown to
            // the caller.
            try
            {
                string returnDate = GetReturnDateFromXml(xDoc);
                string updatedXml = GenerateUpdatedXml(returnDate);
                AddUpdatedXmlToTransactionManager(updatedXml);
            }
            catch (Exception ex)
            {
                _log.DebugFormat(string.Format("Erro durante o processo de reenfileiramento do documento. Exceção: {0}", ex));
                throw ex;
            }
        }

        private void AddUpdatedXmlToTransactionManager(string updatedXml)
        {
            // The corrected XML becomes a new database input under the key JobKey + "_evt"; for
            // example, job key ABC gives "ABC_evt".
            _transactionManager.AddMethod(() => _servicesPool.DynamicDatabaseInputService.InsertDatabaseInput(updatedXml, _processorDTO.TorrelioJob.JobKey + "_evt", _processorDTO.TorrelioJob.Id));
            // Commits this insert together with every action still queued, including those queued
            // by ReprocessCtat635.
            _databaseFacade.InvokeTransactionMethods(_transactionManager);
        }

        private string GenerateUpdatedXml(string returnDate)
        {
            // Loads the process data again, so the XML that is edited is the stored DocumentLegacy
            // and not the in-memory copy.
            ProcessDataVO processDataObj = GetProcessData();
            string processDataXml = processDataObj.DocumentLegacy;
            // dhEvento takes the registration date from the response, and the signature is
            // removed, so the requeued XML goes in unsigned.
            string updatedXml = HelperXml.UpdateTagValue(processDataXml, "dhEvento", returnDate);
            updatedXml = HelperXml.RemoveSignatureTag(updatedXml);
            return updatedXml;
        }

        private ProcessDataVO GetProcessData()
        {
            return _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_process.ProcessDataId));
        }

        private static string GetReturnDateFromXml(XDocument xDoc)
        {
            // Takes the first dhRegEvento in the response. When it is missing, local time is used
            // in the same shape, date and time followed by a +hh:mm offset.
            var dhRegEvento = xDoc.FindElement("dhRegEvento").ValueOrDefault();
            if (string.IsNullOrEmpty(dhRegEvento)) dhRegEvento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            return dhRegEvento;
        }

        /// <summary>
        /// Merges ProcessorData.ExtraDoc, a documentos block holding this event's documento, into
        /// Process.ProcessData.ExtraDoc and queues the update. Without an existing value, the block
        /// is wrapped in extradoc; without a documentos element, the block goes before the closing
        /// extradoc tag. Otherwise older EVTCCE entries are dropped and the new entries are
        /// appended inside the existing documentos element.
        /// </summary>
        private void UpdateExtraDoc(ProcessVO Process)
        {
            // Normalizes an opening tag written with a space, so the Contains and Replace checks
            // below match it.
            if (!string.IsNullOrWhiteSpace(Process.ProcessData.ExtraDoc))
                Process.ProcessData.ExtraDoc = Process.ProcessData.ExtraDoc.Replace("<documentos >", "<documentos>");
            if (string.IsNullOrEmpty(Process.ProcessData.ExtraDoc))
                Process.ProcessData.ExtraDoc = "<extradoc>" + ProcessorData.ExtraDoc + "</extradoc>";
            else
            {
                if (!Process.ProcessData.ExtraDoc.Contains("<documentos>"))
                    Process.ProcessData.ExtraDoc = Process.ProcessData.ExtraDoc.Replace("</extradoc>", ProcessorData.ExtraDoc + "</extradoc>");
                else
                {
                    var xml = XDocument.Parse(Process.ProcessData.ExtraDoc);
                    var documentos = xml.FindElement("documentos").FindChildren("documento");
                    var atualizado = new List<XNode>();

                    // DOCUMENTO_ is removed before the lookup, so a tag written as
                    // DOCUMENTO_EVENTO_NSEQEVENTO also matches EVENTO_NSEQEVENTO.
                    var nseq = Convert.ToInt32(HelperXml.GetTagValue(ProcessorData.ExtraDoc.Replace("DOCUMENTO_", ""), "EVENTO_NSEQEVENTO"));

                    foreach (var item in documentos)
                    {
                        var formulario = HelperXml.GetTagValue(item.ToString(), "formulario");
                        if (formulario == "EVTCCE")
                        {
                            var atual = Convert.ToInt32(HelperXml.GetTagValue(item.ToString().Replace("DOCUMENTO_", ""), "EVENTO_NSEQEVENTO"));
                            // Only EVTCCE entries with a lower sequence are dropped. For new
                            // sequence 3, existing entries 1 and 2 go, while 3 and any other
                            // formulary stay.
                            if (nseq > atual)
                                atualizado.Add(item);
                        }
                    }

                    if (atualizado.Count > 0)
                    {
                        // Nodes are removed only after the loop, so the sequence being enumerated
                        // is not changed while it is read.
                        atualizado.ForEach(n => n.Remove());
                        Process.ProcessData.ExtraDoc = xml.ToString();
                    }

                    // When every entry was removed, XDocument writes "<documentos />". The two
                    // Replace calls turn it into the whole new block, opening tag included.
                    if (Process.ProcessData.ExtraDoc.Contains("<documentos />"))
                    {
                        // Example: with the existing value
                        // "<extradoc><documentos><documento>A</documento></documentos></extradoc>"
                        // and new block "<documentos><documento>B</documento></documentos>", the
                        // else branch gives
                        // "<extradoc><documentos><documento>A</documento><documento>B</documento></documentos></extradoc>".
                        Process.ProcessData.ExtraDoc = Process.ProcessData.ExtraDoc
                                            .Replace("<documentos />", "</documentos>")
                                            .Replace("</documentos>", ProcessorData.ExtraDoc);
                    }
                    else
                        Process.ProcessData.ExtraDoc = Process.ProcessData.ExtraDoc
                                .Replace("</documentos>", ProcessorData.ExtraDoc.Replace("<documentos>", ""));
                }
            }
            // Queued, not run: the update waits for the next InvokeTransactionMethods and names
            // the CompressedExtraDoc property.
            _transactionManager.AddMethod(() => _servicesPool.ProcessDataService.UpdateById(Process.ProcessData, Process.ProcessData.GetPropertyInfo(() => Process.ProcessData.CompressedExtraDoc)));
        }

        /// <summary>
        /// Marks the event and process as failed, writing the log message at once and queuing the
        /// status, process, integration and event updates. Every caller calls
        /// InvokeTransactionMethods afterwards to run the queued actions.
        /// </summary>
        private void RejectEvent(int cStat, string eventIdAttr, string infEventoXml)
        {
            _log.DebugFormat("Evento de {0}: {1} - REJEITADO", this.Name, eventIdAttr);

            // The process is reloaded, so later changes start from the stored row.
            _process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            _process.Event = _processorDTO.Event;
            // Without a response, the registration date is the current time.
            _process.Event.DHRegEvento = string.IsNullOrEmpty(infEventoXml) ? DateTime.Now : _eventsHelperCTe.GetDHRegEvento(infEventoXml);
            _process.Event.CStat = cStat;
            _process.ProcessStatus = ProcessStatusEnum.Error;

            // The central ambient records a contingency-sending status; elsewhere, RejectedEvent
            // and then Failed are queued.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _process.LogDocument, cStat, LogDocumentStatusEnum.SENDING_EVENT_IN_CONTINGENCY));
            }
            else
            {
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _process.LogDocument, cStat, LogDocumentStatusEnum.RejectedEvent));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _process.LogDocument, cStat, LogDocumentStatusEnum.Failed));
            }

            _transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_process, _process.GetPropertyInfo(() => _process.ProcessStatus)));

            // Insert log message
            string description = string.IsNullOrEmpty(infEventoXml) ? MessageFactory.CTe200.GetMessage(cStat) : XDocument.Parse(infEventoXml).FindElement("xMotivo").ValueOrDefault();

            // The description comes from infEvento's xMotivo when a response exists, and otherwise
            // from the CTe200 message factory for the cStat. The helper then builds the final text
            // from cStat and that description.
            string msgDescription = _xmlHelperCTe.GetDynamicMessage(cStat, description);
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument, MessageKindEnum.CTe, StatusMessages.Informativo,
                                cStat, msgDescription));

            // Unlike the B2B integration on the success path, this integration process is queued
            // in the transaction.
            _integrationHelper.CreateIntegrationProcess(_processorDTO, ProcessorEnum.PETP_INTEG, _transactionManager, ProcessStatusEnum.NotProcessed);
            
            _transactionManager.AddMethod(() => _servicesPool.EventService.UpdateById(_process.Event, _process.Event.GetPropertyInfo(() => _process.Event.CStat),
                                            _process.Event.GetPropertyInfo(() => _process.Event.DHRegEvento)));
        }

        public eFormsMessages.Messages GetSendingEventMessage()
        {
            // Its hash code is the message code logged in CCeEvent before sending.
            return eFormsMessages.Messages.EnviandoEventoCartaDeCorrecao;
        }

        /// <summary>
        /// Looks up the events already registered for the document and, when one with the OK cStat
        /// carries the same id attribute, switches cStat and infEventoXml to it. Any lookup error
        /// is only logged, so cStat keeps its duplicate value and the caller rejects the event.
        /// </summary>
        protected void ConsultDuplicateEvent(IProcessorDTO eventProcessor, string eventIdAttr, ref int cStat, ref string infEventoXml)
        {
            var autXml = string.Empty;
            try
            {
                //Deve ser consultada a SEFAZ para a identificação do evento que originou este rejeição.
                if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
                {
                    // Polls until a non-empty response arrives, sleeping 500 ms after each empty
                    // one. A response holding cStat 000 throws, which leaves the loop and is
                    // caught below.
                    while (string.IsNullOrEmpty(autXml))
                    {
                        autXml = WSCTeManager.GetAutXmlFromDocSearch(_processorDTO, false, false, true);
                        if (autXml != null && autXml.Contains("<cStat>000</cStat>"))
                            throw new JalvaTec.eForms.VO.SEFAZConsultException(XDocument.Parse(autXml).FindElement("xMotivo").ValueOrDefault());
                        //Aguarda 1/2 segundo caso docSearch não retorne nada
                        if (string.IsNullOrEmpty(autXml)) System.Threading.Thread.Sleep(500);
                    }
                }
                else
                {
                    // Without the document search, the authorization XML is fetched by document
                    // key through the current connection.
                    autXml = WSCTeManager.GetAutXml(eventProcessor.DocumentKey, this, _connection);
                }
            }
            catch (Exception e)
            {
                _log.DebugFormat("Ocorreu um erro durante processo de consulta de eventos duplicados de CT-e. Detalhes: {0}", e.Message);
            }

			// < 0 significa que não foi encontrado tal cStat
            if (!string.IsNullOrEmpty(autXml) && autXml.IndexOf("<cStat>" + ((int)LoteRetCTe.CCE_EVENT_OK).ToString() + "</cStat>") > 0)
            {
                // Each returned event XML with the OK cStat has its id attribute read, with
                // argument 2, and compared with eventIdAttr. The first match ends the loop.
                IList<string> retEventXmls = _xmlHelperCTe.GetRetEventXmls(autXml);
                foreach (string retEventXml in retEventXmls)
                    if (retEventXml.Contains("<cStat>" + ((int)LoteRetCTe.CCE_EVENT_OK).ToString() + "</cStat>"))
                    {
                        string evtXml = _eventsHelperCTe.GetEventIdAttribute(retEventXml, 2);
                        if (evtXml == eventIdAttr)
                        {
                            cStat = (int)LoteRetCTe.CCE_EVENT_OK;
                            infEventoXml = retEventXml;
                            break;
                        }
                    }
            }
        }

        /// <summary>
        /// Used in this class's log lines and to identify the event type.
        /// </summary>
        public override string Name { get { return "CCe CTe"; } }

        public override string Code { get { return "110110"; } }
    }
}
