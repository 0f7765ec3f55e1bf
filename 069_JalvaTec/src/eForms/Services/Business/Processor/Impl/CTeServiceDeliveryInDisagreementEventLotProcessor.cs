/*
 * Sends the CTe service-delivery-in-disagreement event of one lot to the SEFAZ event-reception web
 * service and turns the reply into database updates. Process allows one run per 30 seconds of the
 * shared EletronicSendVO's LastExecution and otherwise requeues itself. SendEvent posts eLotXml.
 * ProcessAllowedReturn screens the first cStat in the reply: for codes in SendManager.cStatsCTe it
 * requeues up to two times and then records a rejection. ProcessReturn reads the event result, may
 * consult for an already registered event, and branches to HandleReceivedStatus or
 * HandleRejectedStatus. Both handlers append DAOMethodInvocationItem entries to one list, which is
 * then passed to a single InvokeDAOMethods call.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Every event-level field comes from the first identifier in IdentifyList. _eventId is the
    /// only event ID this class compares or logs.
    /// </summary>
    public class CTeServiceDeliveryInDisagreementEventLotProcessor : AbstractProcessor, IProcessor
    {
        private EventProcessorVO _eventProcessor;
        private CteConnectionVO _connection;
        private EletronicSendVO _processor;
        private string _eventId = string.Empty;
        private IProcessor _evtProcessor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);
        /// <summary>
        /// Counts requeues for tolerated cStat values. It lives on this instance, and Enqueue puts
        /// back this same object, so the count survives across retries.
        /// </summary>
        private byte _countResend;

        /// <summary>
        /// The casts require an EletronicSendVO whose first identifier maps in DicProcessors to a
        /// processor holding an EventProcessorVO with a CteConnectionVO. An empty IdentifyList or a
        /// missing key throws here.
        /// </summary>
        public CTeServiceDeliveryInDisagreementEventLotProcessor(ProcessorVO processor) : base(processor)
        {
            _processor = (EletronicSendVO)processor;
            _eventId = _processor.IdentifyList[0];
            _evtProcessor = _processor.DicProcessors[_eventId];
            _eventProcessor = (EventProcessorVO)_evtProcessor.ProcessorData;
            _connection = (CteConnectionVO)_eventProcessor.OutputConnection;
        }

        #region OVERRIDES

        public string Name => "Prestação do Serviço em Desacordo - CTe";
        /// <summary>
        /// Only SEFAZConsultException and DataBaseException are handled here; any other exception
        /// propagates to the caller.
        /// </summary>
        public void Process()
        {
            try
            {
                if (AllowProcess())
                {
                    // Stamped before SendEvent, so a run within the next 30 seconds is deferred
                    // even if this send throws.
                    _processor.LastExecution = DateTime.Now;
                    SendEvent();
                }
                else
                {
                    // A short pause before going to the back of the queue, so an item that is not
                    // yet due is not picked up again in a tight loop.
                    Thread.Sleep(10);
                    Enqueue();
                }
            }
            catch (SEFAZConsultException ex)
            {
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);
                // Goes back to the front of the queue, so the retry comes before other queued
                // work.
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (DataBaseException exdb)
            {
                // The exception is kept on ProcessorData, and the processor returns to the front
                // of the queue.
                ProcessorData.DBException = exdb;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }
        

        private void Enqueue()
        {
            _processor.QueueManager.Enqueue(this);
        }

        private bool AllowProcess()
        {
            // The check is strictly greater than 30 seconds. Example: with LastExecution at
            // 10:00:00, a call at 10:00:30 is deferred and one just after passes. A LastExecution
            // of DateTime.MinValue gives a huge difference, so it passes at once.
            return DateTime.Now.Subtract(_processor.LastExecution).TotalSeconds > 30;
        }

        #endregion OVERRIDES

        #region SEND PROCESS

        private void SendEvent()
        {
            _log.DebugFormat("Enviando evento de {1} ID {0}", _processor.LotID, Name);
            MessagesManager.InsertLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, Messages.MessageFailedSendStatus, StatusMessages.Informativo, MessageType.Informative);

            // cStat stays 0 when the call returns. 999 is set locally only on a communication
            // failure, and it tells ProcessAllowedReturn not to parse xmlReturned.
            var cStat = 0;
            string xmlReturned = string.Empty;

            try
            {
                var logParam = LogFactory.Instance.GetLogger(LogFactory.WSParams);

                logParam.DebugFormat("EVENTO SENDO ENVIADO: {0}", _processor.eLotXml);

                // Builds a synchronous event-reception client from the job's certificate name and
                // the CTe connection.
                var _service = WSCTeManager.GetWsRecepEventoSynchronous(_processor.TorrelioJob.CertName, _connection);
                xmlReturned = WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe<object>(_processor.eLotXml, _service);

                logParam.DebugFormat("Retorno SEFAZ para o evento de {2} ID {0} - RETORNO: {1}", _processor.LotID, xmlReturned, Name);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro enviando evento de {3} ID {0} na URL {1}. Detalhes: {2}", _processor.LotID, _connection.cteReceiptEvents, HelperXml.FormatExceptionMsg(ex), Name);
                MessagesManager.InsertLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, Messages.MessageWebServiceCommunicationError, StatusMessages.Erro, MessageType.Informative);
                cStat = 999;
            }

            // When ProcessAllowedReturn returns false, it has already requeued or recorded a
            // rejection, so the event-level handling is skipped.
            if (ProcessAllowedReturn(cStat, xmlReturned)) ProcessReturn(xmlReturned);
        }

        #endregion 

        #region PROCESS RETURN

        /// <summary>
        /// Returns true only when the reply's cStat is outside SendManager.cStatsCTe. The local 999
        /// goes through the same membership test with a fixed message, so whether it is retried
        /// depends on whether that set holds 999.
        /// </summary>
        private bool ProcessAllowedReturn(int cStat, string xmlReturned)
        {
            var msgError = string.Empty;

            if (cStat == 999)
            {
                msgError = "Rejeição: Erro não catalogado";
            }
            else
            {
                var result = XDocument.Parse(xmlReturned);
                // Takes the first cStat and xMotivo found in the reply. int.Parse needs the cStat
                // to be numeric.
                cStat = int.Parse(result.FindElement("cStat").ValueOrDefault());
                msgError = result.FindElement("xMotivo").ValueOrDefault();
            }

            if (SendManager.cStatsCTe.Contains(cStat))
            {
                // Example: the first tolerated reply requeues with the counter going from 0 to 1,
                // and the second from 1 to 2. The third reaches the else branch and is recorded as
                // a rejection.
                if (_countResend < 2)
                {
                    _log.DebugFormat("CSTAT tolerado para evento de {0}", Name);
                    MessagesManager.InsertLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, MessageFactoryType.CTe, StatusMessages.Erro, cStat, null, MessageType.Informative);
                    _countResend += 1;
                    Enqueue();
                }
                else
                {
                    // This path has its own list because ProcessReturn's list is never created
                    // here. No infEvento exists yet, so null is passed.
                    var sameTransactionMethods = new List<DAOMethodInvocationItem>();
                    HandleRejectedStatus(null, cStat, msgError, sameTransactionMethods);
                    // The updates run right away, because the invoke call in ProcessReturn is not
                    // reached on this path.
                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }

                return false;
            }

            return true;
        }

        private void ProcessReturn(string xmlReturned)
        {
            // Loads the XML documents of every processor in the lot before handling. It is paired
            // with FreeMemory at the end.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            var sameTransactionMethodsList = new List<DAOMethodInvocationItem>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do ID: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            var doc = XDocument.Parse(xmlReturned);
            // This infEvento text is what both handlers store and parse. ConsultDuplicateEvent may
            // replace it with a registered retEvento.
            var infEventoXml = doc.FindElement("infEvento").ToString();

            var cStat = int.Parse(doc.FindElement("cStat").ValueOrDefault());
            var xMotivo = doc.FindElement("xMotivo").ValueOrDefault();

            _log.DebugFormat("Evento de {0}: {1} - ID: {2} - CSTAT: {3} - Motivo: {4}", Name, _eventId, _processor.LotID, cStat, xMotivo);

            // For cStat 631, the consult may change cStat to 135 and infEventoXml to the matching
            // retEvento through ref. The branch below then works on the consult result.
            if (cStat == 631) ConsultDuplicateEvent(ref cStat, ref infEventoXml, sameTransactionMethodsList);

            if (cStat.IsIn(new[] { 135, 136 }))
            {
                // nProt is read from infEventoXml, which after a successful consult is the
                // retEvento and not the original infEvento.
                string nProt = XDocument.Parse(infEventoXml).FindElement("nProt").ValueOrDefault();
                HandleReceivedStatus(infEventoXml, nProt, cStat, sameTransactionMethodsList);
            }
            else
            {
                HandleRejectedStatus(infEventoXml, cStat, xMotivo, sameTransactionMethodsList);
            }

            // Runs every update appended by the chosen handler in one call, after that handler has
            // finished.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethodsList); 

            _log.DebugFormat("Evento de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// SaveProcEvent and the Power BI insert happen right away. The process, event, log-status,
        /// lot and process-status updates are only appended to sameTransactionMethods for the
        /// caller to invoke.
        /// </summary>
        private void HandleReceivedStatus(string infEventoXml, string nProt, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            _log.DebugFormat("Evento de {0}: {1} - ID: {2} - RECEBIDO", Name, _eventId, _processor.LotID);

            // Must be set before UpdateProcess, which copies eAutXml into the stored process.
            _eventProcessor.eAutXml = infEventoXml;

            UpdateProcess(sameTransactionMethods);

            // procEvent combines the original event XML with the returned infEvento. It is written
            // to the repository, used as eXml of the Cold process, and re-parsed for analytics.
            var procEvent = B2BService.B2BHelper.GetXmlEventB2BCTe(_eventProcessor.eXml, infEventoXml, _connection.CabReceiptEvents);
            SaveProcEvent(procEvent);

            CreateColdEventProcess(procEvent, _eventProcessor, sameTransactionMethods);

            // The receipt date and the protocol number both come from the returned infEvento.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, _eventProcessor.EventID, cStat, Services.Business.Events.EventsHelper.GetDHRegEvento(infEventoXml), nProt));
            MessagesManager.AddLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, MessageFactoryType.CTe, StatusMessages.Sucesso, cStat, sameTransactionMethods, null, MessageType.Informative);
            MessagesManager.AddLogStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.ServiceInDisagreement, sameTransactionMethods);
            MessagesManager.AddLogStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            ERPManager.CreateIntegrationProcess(_eventProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            // The process is marked Processed; the rejected path marks it Error instead.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _eventProcessor.ProcessID, NewProcessStatus.Processed));

            HelperXml.VerifyProcessForAutoReprocess(_eventProcessor.ProcessID, cStat, _eventProcessor.LogDocID, false, _log, _processor.TorrelioJob.kind);

            var ddJobVO = _eventProcessor.TorrelioJob as TorrelioEntryCTeJobVO;

            // Analytics run only for TorrelioEntryCTeJobVO jobs with TORRELIOSpaceDataAnalysis enabled. CTe
            // OS jobs are skipped.
            if (ddJobVO != null && ddJobVO.XMLConfig.TORRELIOSpaceDataAnalysis)
            {
                var procCTE = GetProcCTe();

                // Round-trips procEvent through XDocument, so the stored text is the re-serialized
                // form. This also throws if procEvent is not well-formed XML.
                var procEventoCTe = XDocument.Parse(procEvent).ToString();

                var context = new CTeReceptionContext
                {
                    Job = ddJobVO,
                    DocumentKey = _eventProcessor.DocumentKey.RemoveDocumentKeyPrefix(),
                    ProcCTe = procCTE,
                    ProcEventoCTe = procEventoCTe,
                    EntryDate = DateTime.Now,
                    DocumentType = DocumentTypeEnum.Documento,
                    EventType = "610110",
                    Origin = OriginEnum.Others
                };

                PowerBIManager.InsertCTeReception(context);
            }
        }

        /// <summary>
        /// Looks for the EntryAuthorized process of this log document. If there is none, it tries
        /// each log document with the same key in entry jobs and stops at the first hit. It returns
        /// Document, or OriginalDocument when Document is empty, or null when no process is found.
        /// </summary>
        private string GetProcCTe()
        {
            var process = _eventProcessor.ProcessService.GetProcess(_eventProcessor.LogDocID, LogDocumentStatusEnum.EntryAuthorized);

            if (process == null)
            {
                var logDocs = _eventProcessor.LogDocumentService.FindLogDocumentsByKeyInEntryJobs(_eventProcessor.DocumentKey.RemoveDocumentKeyPrefix());
                
                foreach (var logDoc in logDocs)
                {
                    process = _eventProcessor.ProcessService.GetProcess(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized);

                    if (process != null)
                    {
                        break;  
                    }
                }
            }

            return (!string.IsNullOrEmpty(process?.Document)) ? process?.Document : process?.OriginalDocument;
        }

        /// <summary>
        /// Same list-building pattern as the received path, but no file, Cold process or analytics
        /// entry is created, and the process ends in Error.
        /// </summary>
        private void HandleRejectedStatus(string infEventoXml, int cStat, string xMotivo, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            _log.DebugFormat("Evento de {0}: {1} - ID: {2} - REJEITADO", Name, _eventId, _processor.LotID);

            // Builds the message text from cStat and xMotivo without adding the code to the text.
            var message = HelperXml.GetDynamicMessage(new CTe200SendFactory(), cStat, xMotivo, processId: null, toAddCStatInMessage: false);

            // Three statuses are queued in this order: the cStat-specific integration status,
            // RejectedEvent together with its message, and then the general Rejected status.
            MessagesManager.AddLogStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods, MessageFactoryType.CTe);
            MessagesManager.AddLogMessageAndStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.CTe, StatusMessages.Erro, cStat, cStat, sameTransactionMethods, message, MessageType.Informative);
            MessagesManager.AddLogStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.CTe);
            // A null or empty infEventoXml, as passed from ProcessAllowedReturn, falls back to the
            // current time as the receipt date.
            var dhRecebimento = string.IsNullOrEmpty(infEventoXml) ? DateTime.Now : Services.Business.Events.EventsHelper.GetDHRegEvento(infEventoXml);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, _eventProcessor.EventID, cStat, dhRecebimento, null));
            ERPManager.CreateIntegrationProcess(_eventProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _eventProcessor.ProcessID, NewProcessStatus.Error));

            HelperXml.VerifyProcessForAutoReprocess(_eventProcessor.ProcessID, cStat, _eventProcessor.LogDocID, false, _log, _processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Looks up the registered events of the document. If a retEvento with cStat 135 carries
        /// this event's ID, the method adopts it by rewriting cStat and infEventoXml through ref.
        /// If nothing matches, both stay unchanged and the caller rejects with the original status.
        /// </summary>
        private void ConsultDuplicateEvent(ref int cStat, ref string infEventoXml, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // A success message for the incoming cStat is queued before the consult, whatever the
            // consult returns.
            MessagesManager.AddLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, MessageFactoryType.CTe, StatusMessages.Sucesso, cStat, sameTransactionMethods, null, MessageType.Informative);

            string xmlConsult = string.Empty;

            try
            {
                // Doc search is used only when the settings object exists and enables it;
                // otherwise one GetAutXml call is made.
                if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    // Polls doc search every 500 ms until a non-empty reply arrives, ten web
                    // service timeouts pass or an exception stops it.
                    DateTime pollDeadline = DateTime.Now.AddMilliseconds(10 * GeneralSettings.Instance.WSTimeOut);
                    // The deadline scales with WSTimeOut, read as milliseconds. Example: a
                    // WSTimeOut of 5000 gives up to 50000 ms of polling.
                    while (string.IsNullOrEmpty(xmlConsult) && DateTime.Now < pollDeadline)
                    {
                        xmlConsult = WSCTeManager.GetAutXmlFromDocSearch(_eventProcessor, false, false, true);

                        // A reply containing cStat 000 stops the poll by throwing. The catch below
                        // only logs it, so xmlConsult keeps that reply for the check after the
                        // try.
                        if (xmlConsult != null && xmlConsult.Contains("<cStat>000</cStat>"))
                            throw new SEFAZConsultException(new XmlManipulation().TagSeek(xmlConsult, "xMotivo"));

                        if (string.IsNullOrEmpty(xmlConsult))
                            Thread.Sleep(500);
                    }
                }
                else
                {
                    xmlConsult = WSCTeManager.GetAutXml(_eventProcessor.DocumentKey, _evtProcessor, _connection);
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the method continues with whatever xmlConsult holds.
                _log.DebugFormat("Ocorreu um erro durante processo de consulta de eventos duplicados de CT-e. Detalhes: {0}", e.Message);
            }

            // Only a reply containing a cStat 135 is scanned. Each retEvento with 135 is then
            // compared by event ID.
            if (!string.IsNullOrEmpty(xmlConsult) && xmlConsult.IndexOf("<cStat>135</cStat>") > 0)
            {
                var listRetEvent = HelperXml.GetRetEventXmls(xmlConsult);

                foreach (var retEvent in listRetEvent)
                {
                    if (retEvent.Contains("<cStat>135</cStat>"))
                    {
                        // The ID is taken from the retEvento using the chCTe key and 3. The loop
                        // stops at the first ID equal to _eventId.
                        var eventId = Services.Business.Events.EventsHelper.GetEventIdAttribute(retEvent, "chCTe", 3);

                        if (eventId == _eventId)
                        {
                            cStat = 135;
                            infEventoXml = retEvent;
                            break;
                        }
                    }
                }
            }
        }

        private void SaveProcEvent(string procEvento)
        {
            // Example: document key K with sequential number 1 gives the file name
            // "K-610110-1-evt.xml".
            var outputName = $"{_eventProcessor.DocumentKey}-610110-{_eventProcessor.EventSequentialNumber}-evt.xml";

            Repository.WriteFile(procEvento, outputName, _eventProcessor.TorrelioJob.id, _eventProcessor.DocumentKey, _eventProcessor.LogDocID);
        }

        private void UpdateProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // The stored process is read now, but the SetProcess write happens only when the list
            // is invoked.
            var eventProcess = _processor.ProcessService.GetProcess(_eventProcessor.ProcessID);
            eventProcess.AutXml = _eventProcessor.eAutXml;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, eventProcess));
        }

        protected void CreateColdEventProcess(string procEvent, EventProcessorVO eventProcessor, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // With no Cold connection configured, no Cold process is queued.
            var coldCon = GetColdConnection();

            if (coldCon == null)
                return;

            var newEventProc = new EventProcessorVO
            {
                eXml = procEvent,
                RegistryProcessID = eventProcessor.RegistryProcessID,
                OutputConnection = coldCon,
                LogDocID = eventProcessor.LogDocID,
                QueueManager = eventProcessor.QueueManager,
                DocumentKey = eventProcessor.DocumentKey,
                TorrelioJob = eventProcessor.TorrelioJob,
                EventID = eventProcessor.EventID,
                EventSequentialNumber = eventProcessor.EventSequentialNumber,
                EventType = eventProcessor.EventType
            };

            var newProcess = ReceiveManager.GetNewProcessVO(coldCon, ProcessorEnum.EntryColdSendEvent, eventProcessor);

            // The new Cold process is set to Waiting unless an EntryAuthorized log document
            // exists. For a key of exactly 44 characters, any log document with that key counts;
            // otherwise only this LogDocID is checked.
            if (eventProcessor.DocKeyWithoutPrefix.Length == 44)
            {
                var logDocs = eventProcessor.LogDocumentService.FindAllLogDocIdByDocumentKey(eventProcessor.DocKeyWithoutPrefix);

                if (!logDocs.Any(logDocId => eventProcessor.LogDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.EntryAuthorized)))
                    newProcess.Status = NewProcessStatus.Waiting;
            }
            else if (!eventProcessor.LogDocumentService.HasStatus(eventProcessor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
            {
                newProcess.Status = NewProcessStatus.Waiting;
            }

            _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", Name, newProcess.Status.GetDescription(), eventProcessor.DocumentKey);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
        }

        private ColdConnectionVO GetColdConnection()
        {
            // The job must be TorrelioEntryCTeJobVO or TorrelioEntryCTeOSJobVO. Any other type makes the
            // second cast null and throws.
            var coldConnectionID = _processor.TorrelioJob is TorrelioEntryCTeJobVO ?
                (_processor.TorrelioJob as TorrelioEntryCTeJobVO).XMLConfig.CTeColdConnectionID :
                (_processor.TorrelioJob as TorrelioEntryCTeOSJobVO).XMLConfig.CTeColdConnectionID;

            // An ID of zero or below means the job has no Cold connection.
            return coldConnectionID <= 0 ? null :(ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(coldConnectionID);
        }

        /// <summary>
        /// Queues a lot update keyed by LotID. Both callers here pass LotStatus.Sent, the current
        /// time and a null process ID list.
        /// </summary>
        private void SetEventLot(LotStatus lotStatus, DateTime returnDate, List<long> processIdList, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var evtLot = new EventLotVO();

            evtLot.Lotid = Convert.ToInt64(_processor.LotID);
            evtLot.ReturnDate = returnDate;
            evtLot.Status = lotStatus;
            evtLot.EventProcessIdList = processIdList;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetEventsLot, evtLot));
        }

        #endregion

        public void Recovery(Exception ex)
        {
        }
    }
}
