/*
 * Sends a lot holding one CTe event for cancelling a service delivery in disagreement to SEFAZ and
 * records the result. Process allows a send only when more than 30 seconds have passed since
 * LastExecution; otherwise it puts itself back on the queue. SendEvent posts the lot XML.
 * ProcessAllowedReturn either retries tolerated cStat codes or closes them as rejections.
 * Otherwise ProcessReturn reads the reply, resolves a duplicate (631) through
 * ConsultDuplicateEvent and branches to HandleReceivedStatus or HandleRejectedStatus. Both
 * handlers add their database changes to one list of DAOMethodInvocationItem, which runs in a
 * single InvokeDAOMethods call.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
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

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class CTeCancelServiceDeliveryInDisagreementEventLotProcessor : AbstractProcessor, IProcessor
    {
        #region Attributes

        /// <summary>
        /// Data of the first event in the lot. Its ProcessID, LogDocID and EventID are the keys for
        /// every log message and DAO call made here.
        /// </summary>
        private EventProcessorVO _eventProcessor;
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);
        /// <summary>
        /// Event reception connection. Its cteReceiptEvents URL goes into the error log, and its
        /// CabReceiptEvents header is used to build the procEvento XML.
        /// </summary>
        private CteConnectionVO _connection;
        private EletronicSendVO _processor;
        private IProcessor _evtProcessor;
        /// <summary>
        /// Number of retries already made for a tolerated cStat. At 0 and 1 the lot is queued
        /// again; at 2 the reply is closed as a rejection.
        /// </summary>
        private byte _countResend = 0;

        private string _eventId = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// The casts throw InvalidCastException if the processor, the event data or the connection
        /// has another type.
        /// </summary>
        public CTeCancelServiceDeliveryInDisagreementEventLotProcessor(ProcessorVO processor) : base(processor)
        {
            _processor = (EletronicSendVO)processor;

            // Only the first ID in IdentifyList is used. An empty list throws
            // ArgumentOutOfRangeException, and an ID with no entry in DicProcessors throws
            // KeyNotFoundException.
            _eventId = _processor.IdentifyList[0];
            _evtProcessor = _processor.DicProcessors[_eventId];

            _eventProcessor = (EventProcessorVO)_evtProcessor.ProcessorData;

            _connection = (CteConnectionVO)_eventProcessor.OutputConnection;
        }

        #endregion

        #region Public Methods

        public string Name { get { return "Cancelamento Prestação do Serviço em Desacordo - CTe"; } }

        public void Process()
        {
            try
            {
                if (AllowProcess())
                {
                    // LastExecution is stamped before the send. A send that fails and is put back
                    // on top therefore still waits out the next 30-second window.
                    _processor.LastExecution = DateTime.Now;
                    SendEvent();
                }
                else
                {
                    // The short pause slows the dequeue and requeue loop while the 30-second
                    // window is still open.
                    Thread.Sleep(10);
                    Enqueue();
                }
            }
            catch (SEFAZConsultException wscEx)
            {
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", wscEx.Message);
                // The lot goes back to the head of the queue. Exceptions other than these two
                // propagate out of Process.
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (DataBaseException dbEx)
            {
                ProcessorData.DBException = dbEx;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        #endregion

        #region Private Methods

        private void Enqueue()
        {
            _processor.QueueManager.Enqueue(this);
        }

        private bool AllowProcess()
        {
            // Strictly greater than 30 seconds. With LastExecution at 12:00:00, a call at 12:00:30
            // gives 30, which is not enough, while 12:00:31 passes.
            return DateTime.Now.Subtract(_processor.LastExecution).TotalSeconds > 30;
        }

        private void SendEvent()
        {
            _log.DebugFormat("Enviando evento de {1} ID {0}", _processor.LotID, Name);
            MessagesManager.InsertLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, Messages.ProcessingBatch, eFormsMessages.StatusMessages.Processing);
            // A cStat of 0 means the call returned a reply to parse. The catch sets 999, and
            // ProcessAllowedReturn turns it into an uncatalogued-error rejection without parsing
            // anything.
            int cStat = 0;
            string procEventoRetXML = string.Empty;
            try
            {
                var wsParamsLog = LogFactory.Instance.GetLogger(LogFactory.WSParams);
                wsParamsLog.DebugFormat("EVENTO SENDO ENVIADO: {0}", _processor.eLotXml);

                // The synchronous web service client is built from the job's certificate name and
                // the CTe connection.
                object ws = WSCTeManager.GetWsRecepEventoSynchronous(_processor.TorrelioJob.CertName, _connection);
                procEventoRetXML = WSCTeManager.ReturnRecepcaoEventoAndGenerateCTe(_processor.eLotXml, ws);

                wsParamsLog.DebugFormat("Retorno SEFAZ para o evento de {2} ID {0} - RETORNO: {1}", _processor.LotID, procEventoRetXML, Name);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro enviando evento de {3} ID {0} na URL {1}. Detalhes: {2}", _processor.LotID, _connection.cteReceiptEvents, ex.FormatExceptionMsg(), Name);
                MessagesManager.InsertLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, Messages.ErrorSendingCTe, eFormsMessages.StatusMessages.Erro);

                // procEventoRetXML stays empty in this case, so the 999 branch must avoid
                // XDocument.Parse.
                cStat = 999;
            }

            // A false result means the lot was either queued again or already closed as rejected,
            // so the reply is not processed.
            if (ProcessAllowedReturn(cStat, procEventoRetXML))
                ProcessReturn(procEventoRetXML);
        }

        private bool ProcessAllowedReturn(int cStat, string xmlReturned)
        {
            string xMotivo = string.Empty;

            if (cStat == 999)
                xMotivo = "Rejeição: Erro não catalogado";
            else
            {
                // A reply that is not valid XML, or whose cStat is not an integer, throws here.
                // That exception is not caught by Process.
                XDocument xml = XDocument.Parse(xmlReturned);
                cStat = int.Parse(xml.FindElement("cStat").ValueOrDefault());
                xMotivo = xml.FindElement("xMotivo").ValueOrDefault();
            }

            // Worked sequence for a tolerated code. The first reply raises _countResend from 0 to
            // 1 and queues the lot. The second raises it to 2 and queues again. The third records
            // a rejection. Each retry also waits for the 30-second window.
            if (SendManager.cStatsCTe.Contains(cStat))
            {
                if (_countResend < 2)
                {
                    _log.DebugFormat("CSTAT tolerado para evento de {0}", Name);
                    MessagesManager.InsertLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, MessageFactoryType.CTe, eFormsMessages.StatusMessages.Erro, cStat);
                    _countResend++;
                    Enqueue();
                }
                else
                {
                    // A separate list is needed here because ProcessReturn is never reached. A
                    // null infEventoXml makes HandleRejectedStatus use DateTime.Now as the
                    // registration time.
                    var daoMethodInvocations = new List<DAOMethodInvocationItem>();
                    HandleRejectedStatus(null, cStat, xMotivo, daoMethodInvocations);
                    _processor.ProcessService.InvokeDAOMethods(daoMethodInvocations);
                }

                return false;
            }

            return true;
        }

        private void ProcessReturn(string xmlReturned)
        {
            // Fills the XML documents of every event processor in the lot before the reply is
            // read. FreeMemory releases them at the end of this method.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do ID: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);
            XDocument doc = XDocument.Parse(xmlReturned);
            var infEventoXml = doc.FindElement("infEvento").ToString();
            var cStat = int.Parse(doc.FindElement("cStat").ValueOrDefault());
            var xMotivo = doc.FindElement("xMotivo").ValueOrDefault();
            _log.DebugFormat("Evento de {0}: {1} - ID: {2} - CSTAT: {3} - Motivo: {4}", Name, _eventId, _processor.LotID, cStat, xMotivo);

            // Caso o cstat seja 631, buscar no serviço de consulta de evento
            if (cStat == 631)
            {
                // cStat and infEventoXml are passed by ref. They become 135 and the matching
                // retEvento when a registered duplicate is found. Otherwise cStat stays 631 and
                // the rejected branch runs.
                ConsultDuplicateEvent(ref cStat, ref infEventoXml, sameTransactionMethods);
            }

            // Both 135 and 136 count as received. The protocol number is read from the infEvento
            // block.
            if (cStat.IsIn(135, 136))
            {
                string nProt = XDocument.Parse(infEventoXml).FindElement("nProt").ValueOrDefault();
                HandleReceivedStatus(infEventoXml, nProt, cStat, sameTransactionMethods);
            }
            else
            {
                HandleRejectedStatus(infEventoXml, cStat, xMotivo, sameTransactionMethods);
            }

            // Every change queued by the chosen branch is applied here in one call.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            _log.DebugFormat("Evento de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        private void HandleReceivedStatus(string infEventoXml, string nProt, int cStat, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            _log.DebugFormat("Evento de {0}: {1} - ID: {2} - RECEBIDO", Name, _eventId, _processor.LotID);

            // Must be set before UpdateProcess, which copies eAutXml into the stored process.
            _eventProcessor.eAutXml = infEventoXml;

            UpdateProcess(sameTransactionMethods);

            // The procEvento is built from the original event XML, the infEvento reply and the
            // connection header. The same string is saved to the repository, used as the Cold
            // content and sent to PowerBI.
            string procEventoXML = B2BHelper.GetXmlEventB2BCTe(_eventProcessor.eXml, infEventoXml, _connection.CabReceiptEvents);
            SaveProcEvent(procEventoXML);
            CreateColdEventProcess(procEventoXML, _eventProcessor, sameTransactionMethods);

            // Records cStat, the registration time and the protocol on the event. The rejected
            // path passes null as the protocol.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, _eventProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt));

            //Status Autorizado Cancelamento Serviço Desacordo registrar status e mensagem
            MessagesManager.AddLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, MessageFactoryType.CTe, eFormsMessages.StatusMessages.Sucesso, cStat, sameTransactionMethods);
            // Two statuses are added in this order: service-disagreement cancellation first, then
            // event authorized.
            MessagesManager.AddLogStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.CancelServiceInDisagreement, sameTransactionMethods);
            MessagesManager.AddLogStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            ERPManager.CreateIntegrationProcess(_eventProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _eventProcessor.ProcessID, NewProcessStatus.Processed));

            // Called right away rather than queued, so it runs before the queued changes are
            // applied in ProcessReturn.
            HelperXml.VerifyProcessForAutoReprocess(_eventProcessor.ProcessID, cStat, _eventProcessor.LogDocID, false, _log, _processor.TorrelioJob.kind);

            // The job must be a TorrelioEntryCTeJobVO; any other type throws InvalidCastException
            // here.
            TorrelioEntryCTeJobVO torrelioEntryCTeJob = (TorrelioEntryCTeJobVO)_eventProcessor.TorrelioJob;

            // The analysis data is sent only when this job setting is on. The event type string is
            // the same code used in the saved file name.
            if (torrelioEntryCTeJob.XMLConfig.TORRELIOSpaceDataAnalysis)
            {
                string cteProc = GetProcCTe();
                // Parsing and calling ToString again reformats the procEvento XML.
                string cteProcEvento = XDocument.Parse(procEventoXML).ToString();

                var context = new CTeReceptionContext
                {
                    Job = torrelioEntryCTeJob,
                    DocumentKey = _eventProcessor.DocumentKey.RemoveDocumentKeyPrefix(),
                    ProcCTe = cteProc,
                    ProcEventoCTe = cteProcEvento,
                    EntryDate = DateTime.Now,
                    DocumentType = eForms.VO.PowerBI.Enum.DocumentTypeEnum.Documento,
                    EventType = "610111",
                    Origin = eForms.VO.PowerBI.Enum.OriginEnum.Others
                };

                PowerBIManager.InsertCTeReception(context);
            }
        }

        /// <summary>
        /// Looks for the EntryAuthorized process of this event's log document. If there is none, it
        /// tries each log document with the same key in entry jobs, and the first hit wins. It
        /// returns Document when non-empty, else OriginalDocument, and null when no process is
        /// found.
        /// </summary>
        private string GetProcCTe()
        {
            var process = _eventProcessor.ProcessService.GetProcess(_eventProcessor.LogDocID, LogDocumentStatusEnum.EntryAuthorized);

            if (process == null)
            {
                List<LogDocumentVO> logDocs = _eventProcessor.LogDocumentService.FindLogDocumentsByKeyInEntryJobs(_eventProcessor.DocumentKey.RemoveDocumentKeyPrefix());

                foreach (var logDoc in logDocs)
                {
                    process = _eventProcessor.ProcessService.GetProcess(logDoc.DocumentId, LogDocumentStatusEnum.EntryAuthorized);
                    if (process != null)
                    {
                        break;
                    }
                }
            }

            return !string.IsNullOrEmpty(process?.Document) ? process?.Document : process?.OriginalDocument;
        }

        private void HandleRejectedStatus(string infEventoXml, int cStat, string xMotivo, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            _log.DebugFormat("Evento de {0}: {1} - ID: {2} - REJEITADO", Name, _eventId, _processor.LotID);
            // The user message is built by CTe200SendFactory from cStat and xMotivo.
            string msg = HelperXml.GetDynamicMessage(new CTe200SendFactory(), cStat, xMotivo);

            MessagesManager.AddLogMessageAndStatus(_eventProcessor.ProcessID, _eventProcessor.LogDocID, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.CTe, eFormsMessages.StatusMessages.Erro, cStat, cStat, sameTransactionMethods, msg);

            // infEventoXml is null when the retry limit is reached in ProcessAllowedReturn, so the
            // current time stands in for the registration time.
            DateTime dhRegEvento = string.IsNullOrEmpty(infEventoXml) ? DateTime.Now : EventsHelper.GetDHRegEvento(infEventoXml);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, _eventProcessor.EventID, cStat, dhRegEvento, null));

            ERPManager.CreateIntegrationProcess(_eventProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);


            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _eventProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Unlike the received path, which sets Processed, the process ends in Error.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _eventProcessor.ProcessID, NewProcessStatus.Error));

            HelperXml.VerifyProcessForAutoReprocess(_eventProcessor.ProcessID, cStat, _eventProcessor.LogDocID, false, _log, _processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Any failure during the lookup is logged and swallowed, leaving cStat at 631. With doc
        /// search enabled, it polls every 500 ms until a non-empty reply arrives or ten web service timeouts pass. A reply holding
        /// cStat 000 throws and ends the polling.
        /// </summary>
        private void ConsultDuplicateEvent(ref int cStat, ref string infEventoXml, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // The 631 message is logged with a success status before the lookup starts.
            MessagesManager.AddLogMessage(_eventProcessor.ProcessID, _eventProcessor.LogDocID, MessageFactoryType.CTe, eFormsMessages.StatusMessages.Sucesso, cStat, sameTransactionMethods);

            string autXml = string.Empty;
            try
            {
                if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    const int intervalInMilli = 500;
                    // The deadline is ten times WSTimeOut, in milliseconds. For example, a
                    // WSTimeOut of 3000 gives a 30000 ms window, or about 60 polls at 500 ms each.
                    DateTime pollDeadline = DateTime.Now.AddMilliseconds(10 * GeneralSettings.Instance.WSTimeOut);
                    while (string.IsNullOrEmpty(autXml) && DateTime.Now < pollDeadline)
                    {
                        autXml = WSCTeManager.GetAutXmlFromDocSearch(_eventProcessor, false, false, true);
                        if (autXml != null && autXml.Contains("<cStat>000</cStat>"))
                            throw new SEFAZConsultException(new XmlManipulation().TagSeek(autXml, "xMotivo"));

                        if (string.IsNullOrEmpty(autXml)) Thread.Sleep(intervalInMilli);
                    }
                }
                else
                {
                    // Without doc search, the event query service is called once, with no polling.
                    autXml = WSCTeManager.GetAutXml(_eventProcessor.DocumentKey, _evtProcessor, _connection, false, false);
                }
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Ocorreu um erro durante processo de consulta de eventos duplicados de CT-e. Detalhes: {0}", ex.Message);
            }

            // Only replies containing a 135 status are scanned. The first 135 retEvento whose ID,
            // read from chCTe, matches _eventId replaces the infEvento.
            if (!string.IsNullOrEmpty(autXml) && autXml.IndexOf("<cStat>135</cStat>") > 0)
            {
                IList<string> retEventXmls = HelperXml.GetRetEventXmls(autXml);
                foreach (string evtXml in retEventXmls)
                {
                    if (evtXml.Contains("<cStat>135</cStat>"))
                    {
                        string eventId = EventsHelper.GetEventIdAttribute(evtXml, "chCTe", 3);
                        if (eventId == _eventId)
                        {
                            cStat = 135;
                            infEventoXml = evtXml;
                            break;
                        }
                    }
                }
            }
        }

        private void SaveProcEvent(string procEvento)
        {
            // For sequential number 2 the name is "{DocumentKey}-610111-2-evt.xml", stored under
            // the job ID, document key and log document.
            var fileName = string.Format("{0}-610111-{1}-evt.xml", _eventProcessor.DocumentKey, _eventProcessor.EventSequentialNumber);
            Repository.WriteFile(procEvento, fileName, _eventProcessor.TorrelioJob.id, _eventProcessor.DocumentKey, _eventProcessor.LogDocID);
        }

        private void UpdateProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // The stored process is loaded now, but its update with the new AutXml is only queued.
            NewProcessVO process = _processor.ProcessService.GetProcess(_eventProcessor.ProcessID);
            process.AutXml = _eventProcessor.eAutXml;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, process));
        }

        protected void CreateColdEventProcess(string procEvent, EventProcessorVO eventProcessor, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            ColdConnectionVO coldConnection = GetColdConnection();
            // Without a cold connection configured, no Cold insertion process is created.
            if (coldConnection == null) return;

            // The new event processor carries the procEvento as its XML and copies the identifiers
            // of the source event.
            EventProcessorVO newEventProcessor = new EventProcessorVO
            {
                eXml = procEvent,
                RegistryProcessID = eventProcessor.RegistryProcessID,
                OutputConnection = coldConnection,
                LogDocID = eventProcessor.LogDocID,
                QueueManager = eventProcessor.QueueManager,
                DocumentKey = eventProcessor.DocumentKey,
                TorrelioJob = eventProcessor.TorrelioJob,
                EventID = eventProcessor.EventID,
                EventSequentialNumber = eventProcessor.EventSequentialNumber,
                EventType = eventProcessor.EventType
            };

            NewProcessVO process = ReceiveManager.GetNewProcessVO(coldConnection, ProcessorEnum.EntryColdSendEvent, newEventProcessor);

            // For a 44-character key, the process waits unless some log document with that key has
            // EntryAuthorized. For other keys, only this event's own log document is checked.
            // Otherwise the status stays as GetNewProcessVO set it.
            if (eventProcessor.DocKeyWithoutPrefix.Length == 44)
            {
                var logDocIds = eventProcessor.LogDocumentService.FindAllLogDocIdByDocumentKey(eventProcessor.DocKeyWithoutPrefix);
                if (!logDocIds.Any(logDocId => eventProcessor.LogDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.EntryAuthorized)))
                    process.Status = NewProcessStatus.Waiting;
            }
            else if (!eventProcessor.LogDocumentService.HasStatus(eventProcessor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
            {
                process.Status = NewProcessStatus.Waiting;
            }

            _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", Name,
                process.Status.GetDescription(), eventProcessor.DocumentKey);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, process));
        }

        private ColdConnectionVO GetColdConnection()
        {
            // Any job that is not a TorrelioEntryCTeJobVO is cast to TorrelioEntryCTeOSJobVO, so
            // other job types throw. An ID of 0 or less means no cold connection.
            int coldConnectionID = _processor.TorrelioJob is TorrelioEntryCTeJobVO ? ((TorrelioEntryCTeJobVO)_processor.TorrelioJob).XMLConfig.CTeColdConnectionID : ((TorrelioEntryCTeOSJobVO)_processor.TorrelioJob).XMLConfig.CTeColdConnectionID;

            if (coldConnectionID > 0)
            {
                return (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(coldConnectionID);
            }

            return null;
        }

        private void SetEventLot(LotStatus lotStatus, DateTime returnDate, List<long> processIdList, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var eventLot = new EventLotVO();
            // LotID is converted with Convert.ToInt64, which throws if it is not numeric. Both
            // callers pass a null process ID list.
            eventLot.Lotid = Convert.ToInt64(_processor.LotID);
            eventLot.ReturnDate = returnDate;
            eventLot.Status = lotStatus;
            eventLot.EventProcessIdList = processIdList;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetEventsLot, eventLot));
        }

        public void Recovery(Exception ex)
        {
        }
        #endregion
    }
}
