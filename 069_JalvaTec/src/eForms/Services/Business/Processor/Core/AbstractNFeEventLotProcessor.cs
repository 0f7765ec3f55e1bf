/*
 * Sends a lot of NF-e events to the SEFAZ web services and turns the reply into log messages,
 * statuses and queued database work for every event in the lot. Process is the queue entry point:
 * it resolves the connection once, throttles resends, then runs SendEventLot, which for code
 * 110140 (whose handling sets EPEC statuses) first checks Pix data and locks the lot's documents,
 * then calls the service and picks an outcome from the returned cStat. Subclasses supply Name,
 * Code, the schema path and ProcessReturn for a processed lot. The lot's state lives in
 * _processor: IdentifyList holds the event keys still in the lot, DicProcessors maps each key to
 * its event processor, and eLotXml holds the XML to send, and several methods prune these
 * together. Most database changes are collected as DAOMethodInvocationItem lists and run through
 * one InvokeDAOMethods call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.SEFAZ.WebReferences.Exceptions;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Pix;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.PowerBI;
using JalvaTec.eForms.VO.Pix;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Parser = Oblato.Parser.XmlManipulation;

namespace JalvaTec.eForms.Services.Business.Processor.Core {
    /// <summary>
    /// Each instance owns one lot and is put back on its own queue for retries, so its fields carry
    /// state between runs: the resolved connection, the resend counter and the UF are kept, not
    /// recomputed.
    /// </summary>
    public abstract class AbstractNFeEventLotProcessor : AbstractProcessor, IProcessor {
        protected NfeConnectionVO _connection;
        protected EletronicSendVO _processor;
        /// <summary>
        /// Counts tolerated-cStat resends of this lot; SendEventLot raises it before each requeue
        /// and AllowProcess uses it to lengthen the wait. As a byte it holds 0 to 255.
        /// </summary>
        protected byte _countReSend;
        /// <summary>
        /// UF code passed to the web service calls; it comes from the connection, or from the first
        /// two digits of the first event's document key when the connection is SVRS-enabled.
        /// </summary>
        protected int _uf;
        protected int _ufOrig;
        /// <summary>
        /// Read from the first event's data in SetNFeConnection, and only for TorrelioNfeJobVO
        /// jobs; for entry jobs it stays empty, so every _tpEmis test in this class is false for
        /// them.
        /// </summary>
        private string _tpEmis = string.Empty;

        public abstract string Name { get; }

        public abstract string Code { get; }

        /// <summary>
        /// Both service handles are fetched from the factory when the processor object is built,
        /// once per instance.
        /// </summary>
        private readonly JalvaTec.Services.Business.OutputConnection.IOutputConnectionService _outputConnectionService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

        private readonly JalvaTec.Services.Business.LogDocument.ILogDocumentService _logDocumentService = (JalvaTec.Services.Business.LogDocument.ILogDocumentService) ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        /// <summary>
        /// The cast throws InvalidCastException unless the ProcessorVO is an EletronicSendVO, so
        /// only lot-style send data can build this class.
        /// </summary>
        public AbstractNFeEventLotProcessor(ProcessorVO processor) : base(processor) {
            _processor = (EletronicSendVO) processor;
        }

        /// <summary>
        /// Runs each time the queue hands this processor out. A DataBaseException puts it back at
        /// the head of the queue with the exception stored in ProcessorData; any other exception
        /// leaves this method.
        /// </summary>
        public virtual void Process() {
            try {
                // The connection is resolved on the first run only and reused by later runs of the
                // same object.
                if (_connection == null)
                    SetNFeConnection();

                // Too soon since the last attempt: instead of waiting here, the processor goes to
                // the back of the queue, and the 10 ms sleep slows a queue holding only this lot
                // from cycling it at full speed.
                if (!AllowProcess()) {
                    Thread.Sleep(10);
                    Enqueue();
                    return;
                }

                // Year 1 means FirstTimeExecution still holds default(DateTime), so it is set only
                // on the first run that passes the throttle.
                if (_processor.FirstTimeExecution.Year == 1)
                    _processor.FirstTimeExecution = DateTime.Now;
                // LastExecution is set before sending, so AllowProcess measures the wait from the
                // start of the previous attempt, not from its end.
                _processor.LastExecution = DateTime.Now;

                SendEventLot();
            } catch (eForms.Core.DataBaseException e) {
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex) {
            return;
        }

        /// <summary>
        /// Used by ValidateSchemaXML to validate each event of the lot on its own.
        /// </summary>
        protected abstract string GetSchemaFilePath();

        /// <summary>
        /// Called by SendEventLot only when the lot's cStat is 128, with either the service reply
        /// or the reply assembled from per-document queries.
        /// </summary>
        protected abstract void ProcessReturn(string xmlReturned);

        /// <summary>
        /// Message logged for each event before the lot is sent, except for 110140 events in a
        /// central ambient.
        /// </summary>
        protected abstract eFormsMessages.Messages GetSendingEventMessage();

        /// <summary>
        /// Picks the NfeConnectionVO and UF for this lot from the job type, the lot's emission type
        /// and the event Code; the first key of IdentifyList stands for the whole lot. Branches are
        /// tried in order, so a code fitting two of them takes the first: 110140 with _tpEmis "4"
        /// uses the CabEvents lookup with 91, with "6" or "7" the SVC connection, and with any
        /// other value the link component's connection.
        /// </summary>
        protected void SetNFeConnection() {
            if (_processor.TorrelioJob is TorrelioNfeJobVO) {
                TorrelioNfeJobVO job = (TorrelioNfeJobVO) _processor.TorrelioJob;
                // IdentifyList must hold at least one key; indexing an empty list throws
                // ArgumentOutOfRangeException here.
                _tpEmis = _processor.DicProcessors[_processor.IdentifyList[0]].ProcessorData.TpEmis;

                if (_tpEmis == "4" && Code.Equals("110140")) {
                    NfeConnectionVO torrelioLinkConnection = job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;
                    _connection = _outputConnectionService.FindNfeByCabUFAmbient(torrelioLinkConnection.CabEvents, 91, torrelioLinkConnection.ambientType, ProcessorEnum.NFeEvent);
                }
                else if (_tpEmis.IsIn("6", "7") && Code != "110110" && Code != "111500" && Code != "111501" && Code != "111502" && Code != "111503") {
                    _connection = (OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(_tpEmis), job.SVCConnection) ?? (NfeConnectionVO) job.TORRELIOLinkComponent.OutputConnection);
                }
                else if (Code.IsIn("110130", "110131", "110150")) {
                    _connection = (job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO);
                    _connection = _outputConnectionService.FindNfeByCabUFAmbient(_connection.CabEvents, 91, _connection.ambientType, ProcessorEnum.NFeEvent);
                }
                else if (Code.IsIn("110192", "110193", "110750", "110751", "112110", "211110", "212120", "212110", "110001", "112120", "112130", "112140", "112150", "110300")) {
                    _connection = (job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO);
                    _connection = _outputConnectionService.FindNfeByCabUFAmbient(_connection.CabEvents, 92, _connection.ambientType, ProcessorEnum.NFeEvent);
                }
                else {
                    _connection = (NfeConnectionVO) job.TORRELIOLinkComponent.OutputConnection;
                }

                // For SVRS-enabled connections the UF comes from the first two digits of the
                // document key, and the connection is replaced by the first one registered for
                // that UF and ambient; FirstOrDefault leaves _connection null when none is
                // registered.
                if (_connection.IsSVRSEnabled) {
                    _uf = int.Parse(_processor.DicProcessors[_processor.IdentifyList[0]].ProcessorData.DocKeyWithoutPrefix.Substring(0, 2));
                    _connection = _outputConnectionService.FindAllNfeConnectionsByUF(_uf.ToString(), _connection.ambientType.ToString()).FirstOrDefault();
                }
                else {
                    _uf = _connection.uf;
                }
            }
            else if (_processor.TorrelioJob is TorrelioEntryJobVO) {
                if (Code.IsIn("211110", "211124", "211128", "211130", "211140", "211150", "212110", "212120", "110001")) {
                    NfeConnectionVO entryConnection = (NfeConnectionVO) _processor.DicProcessors[_processor.IdentifyList[0]].ProcessorData.OutputConnection;
                    _connection = _outputConnectionService.FindNfeByCabUFAmbient(entryConnection.CabEvents, 92, entryConnection.ambientType, ProcessorEnum.NFeEvent);
                    _uf = _connection.uf;
                }
                else {
                    _connection = (NfeConnectionVO) _processor.DicProcessors[_processor.IdentifyList[0]].ProcessorData.OutputConnection;
                    if (_connection.IsSVRSEnabled) {
                        _uf = int.Parse(_processor.DicProcessors[_processor.IdentifyList[0]].ProcessorData.DocKeyWithoutPrefix.Substring(0, 2));
                        _connection = _outputConnectionService.FindAllNfeConnectionsByUF(_uf.ToString(), _connection.ambientType.ToString()).FirstOrDefault();
                    }
                    else {
                        _uf = _connection.uf;
                    }
                }
            }
        }

        /// <summary>
        /// Throttle for Process. The wait is 30 s while _countReSend is 0 or 1; from 2 on it is 20
        /// s for code 110140 and _countReSend × 30 s for any other code. Example: count 3 on a
        /// 110111 lot needs 90 s, so a run 45 s after the last one returns false and is requeued.
        /// </summary>
        protected bool AllowProcess() {
            TimeSpan timeDifference = DateTime.Now - _processor.LastExecution;

            int timeToWaitInSeconds = 30;
            if (_countReSend > 1) {
                if (Code.Equals("110140"))
                    timeToWaitInSeconds = 20;
                else
                    timeToWaitInSeconds = _countReSend * timeToWaitInSeconds;
            }

            // Reaching the wait exactly counts as allowed.
            return !(timeDifference.TotalSeconds < timeToWaitInSeconds);
        }

        /// <summary>
        /// Consulta se o evento duplicado realmente existe na SEFAZ
        /// </summary>
        /// <param name="eventProcessor">evento que será verificado</param>
        /// <param name="eventIdAttr">identificador do evento que será verificado</param>
        /// <param name="cStat">resultado da consulta do evento</param>
        /// <param name="infEventoXml">xml com a resposta do pedido de verificação do evento</param>
        /// <param name="sameTransactionMethods">metodos para persistencia no banco de dados</param>
        protected void ConsultDuplicateEvent(IProcessor eventProcessor, string eventIdAttr, ref int cStat, ref string infEventoXml, List<DAOMethodInvocationItem> sameTransactionMethods) {
            // The incoming cStat is logged as a warning before the lookup, whatever the lookup
            // finds; cStat and infEventoXml are overwritten only when a matching registered event
            // is found, otherwise they keep what the caller passed.
            MessagesManager.AddLogMessage(eventProcessor, MessageFactoryType.MessageFactory, StatusMessages.Warning, cStat, sameTransactionMethods);
            string autXml = string.Empty;
            try {
                if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch) {
                    // With document search, this polls every 500 ms until a reply arrives or ten web
                    // service timeouts pass. A cStat 000 reply throws, and the catch below logs it at debug
                    // level only.
                    DateTime pollDeadline = DateTime.Now.AddMilliseconds(10 * GeneralSettings.Instance.WSTimeOut);
                    while (string.IsNullOrEmpty(autXml) && DateTime.Now < pollDeadline) {
                        autXml = WSNFeManager.GetAutXmlFromDocSearch(eventProcessor.ProcessorData, false, false, true);
                        //jogar exception de consulta na sefaz, caso seja rejeitado
                        if (autXml != null && autXml.Contains("<cStat>000</cStat>")) {
                            throw new SEFAZConsultException(new Parser().TagSeek(autXml, "xMotivo"));
                        }
                        if (string.IsNullOrEmpty(autXml))
                            Thread.Sleep(500);
                    }
                }
                else {
                    NfeConnectionVO connection = this._connection;

                    // With _tpEmis "4" the query goes through the link component's own connection
                    // instead of the event connection chosen by SetNFeConnection.
                    if (_tpEmis == "4") {
                        connection = (NfeConnectionVO) _processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                        autXml = WSNFeManager.GetAutXml(eventProcessor.ProcessorData.DocumentKey, eventProcessor, connection, false, false);
                    }
                    else {
                        autXml = WSNFeManager.GetAutXml(eventProcessor.ProcessorData.DocumentKey, eventProcessor, connection, false, false);
                    }
                }
            } catch (Exception ex) {
                _log.DebugFormat("Ocorreu um erro durante processo de consulta de eventos duplicados de NF-e. Detalhes: {0}", ex.Message);
            }

            // IndexOf(...) > 0 needs the tag after the first character, which holds for any reply
            // wrapped in a root element. Each retEvento of the reply is then checked, and the
            // first one with cStat 135 or 136 whose event Id equals eventIdAttr wins; entries
            // about other events of the same document are skipped.
            if (!string.IsNullOrEmpty(autXml) && (autXml.IndexOf("<cStat>135</cStat>") > 0 || autXml.IndexOf("<cStat>136</cStat>") > 0)) {
                var xmlsList = HelperXml.GetRetEventXmls(autXml);
                foreach (var xml in xmlsList) {
                    if (xml.Contains("<cStat>135</cStat>")) {
                        string eventId = EventsHelper.GetEventIdAttribute(xml);
                        if (eventId == eventIdAttr) {
                            cStat = 135;
                            infEventoXml = xml;
                            break;
                        }
                    }
                    else if (xml.Contains("<cStat>136</cStat>")) {
                        string eventId = EventsHelper.GetEventIdAttribute(xml);
                        if (eventId == eventIdAttr) {
                            cStat = 136;
                            infEventoXml = xml;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues the writing of the processed event XML into writeRepositoryFilesMethods, then
        /// runs the financial reconciliation step at once. The file name joins key, Code and
        /// sequence: key K, code 110111 and sequence 2 give "K-110111-2-evt.xml", so each sequence
        /// of an event type gets its own file.
        /// </summary>
        protected void SaveProcEvent(List<MethodInvocationItem> writeRepositoryFilesMethods, EventProcessorVO evtProcessor, string procEventNFe) {
            var eventDocName = $"{evtProcessor.DocumentKey}-{Code}-{evtProcessor.EventSequentialNumber}-evt.xml";
            JalvaTec.Services.Util.Repository.AddWriteFileMethod(procEventNFe, eventDocName, evtProcessor.TorrelioJob.id, evtProcessor.DocumentKey, evtProcessor.LogDocID, writeRepositoryFilesMethods);
            ProcessEventForFinancialReconciliation(evtProcessor, procEventNFe);
        }

        /// <summary>
        /// Reads tpEvento from the event's own XML (eXml) using the root element's namespace, which
        /// also matches when the root has no namespace; FirstOrDefault()?.Value gives null when the
        /// tag is absent.
        /// </summary>
        private void ProcessEventForFinancialReconciliation(EventProcessorVO evtProcessor, string procEventNFe) {
            var xdoc = XDocument.Parse(evtProcessor.eXml);
            var ns = xdoc.Root.Name.Namespace;
            var tpEvento = xdoc.Descendants(ns + "tpEvento").FirstOrDefault()?.Value;

            // Issuer jobs with reconciliation enabled pass the event XML as the legacy document
            // and procEventNFe as the reply.
            if (_processor.TorrelioJob is TorrelioNfeJobVO _job &&
                _job.TORRELIOSpaceFinancialReconciliation) {
                var _nNFeEmissionContext = new NFeEmissionContext() {
                    Job = _job,
                    DocumentKey = evtProcessor.DocumentKey.RemoveDocumentKeyPrefix(),
                    DocumentLegacy = evtProcessor.eXml,
                    RetXml = procEventNFe, 
                    EventType = tpEvento,
                    DocumentType = JalvaTec.eForms.VO.PowerBI.Enum.DocumentTypeEnum.Documento
                };
                _log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", _nNFeEmissionContext.DocumentKey);
                TaxFinancialReconciliationManager.InsertNFeEmissionCFF(_nNFeEmissionContext);
            }

            // Entry jobs with reconciliation enabled also pass the authorized NF-e found by
            // GetProcNFe; a null result is passed on as it is.
            if (_processor.TorrelioJob is TorrelioEntryNFeJobVO _entryJob &&
                _entryJob.XMLConfig.TORRELIOSpaceFinancialReconciliation) {
                var _nNFeReceptionContext = new NFeReceptionContext() {
                    Job = _entryJob,
                    DocumentKey = evtProcessor.DocumentKey.RemoveDocumentKeyPrefix(),
                    ProcNFe = this.GetProcNFe(evtProcessor),
                    ProcEventoNFe = procEventNFe,
                    DocumentType = JalvaTec.eForms.VO.PowerBI.Enum.DocumentTypeEnum.Documento
                };
                _log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", _nNFeReceptionContext.DocumentKey);
                TaxFinancialReconciliationManager.InsertNFeReceptionCFF(_nNFeReceptionContext);
            }

        }

        /// <summary>
        /// Loads the stored process, sets its AutXml from the event and queues SetProcess in the
        /// caller's list; the returned object is the same instance handed to that DAO item.
        /// </summary>
        protected NewProcessVO UpdateProcess(List<DAOMethodInvocationItem> sameTransactionMethods, EventProcessorVO evtProcessor) {
            NewProcessVO currentProcess = evtProcessor.ProcessService.GetProcess(evtProcessor.ProcessID);
            currentProcess.AutXml = evtProcessor.eAutXml;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, currentProcess));
            return currentProcess;
        }

        /// <summary>
        /// Returns the cold connections for this job, or null. An entry job yields one connection
        /// when XMLConfig.NFeColdConnectionID is above 0 and null otherwise; another job whose link
        /// component is a non-empty group yields the members whose connection type is Cold,
        /// possibly an empty list; any other job gives null.
        /// </summary>
        protected List<ColdConnectionVO> GetColdConnections() {
            if (this._processor.TorrelioJob is TorrelioEntryJobVO) {
                // Only TorrelioEntryNFeJobVO jobs can pass this test, since the cast throws for
                // any other entry job type.
                if (((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO) this._processor.TorrelioJob).XMLConfig.NFeColdConnectionID > 0)
                    return new List<ColdConnectionVO> {
                        (ColdConnectionVO) OutputConnectionManager.Instance.GetOutputConnection(((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO) this._processor.TorrelioJob).XMLConfig.NFeColdConnectionID)
                    };
            }
            else if (_processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO torrelioLinkGroup && torrelioLinkGroup.TORRELIOLinkComponent.Count > 0) {
                return torrelioLinkGroup.TORRELIOLinkComponent.Where(component => component.OutputConnection.ConnectionType == OutputConnectionType.Cold).
                                                     Select(component => (ColdConnectionVO) component.OutputConnection).
                                                     ToList();
            }

            return null;
        }

        /// <summary>
        /// Passes null for the dictionary, which only entry jobs leave untouched, since other jobs
        /// write into it.
        /// </summary>
        protected void CreateColdEventProcess(string procEvent, EventProcessorVO evtProcessor, List<DAOMethodInvocationItem> sameTransactionMethods) {
            CreateColdEventProcess(procEvent, evtProcessor, sameTransactionMethods, null);
        }

        /// <summary>
        /// For each cold connection, builds a copy of the event whose XML is procEvent and queues
        /// AddProcess for a new cold process; nothing is written until the caller invokes
        /// sameTransactionMethods. Returns at once on null connections; an empty list adds nothing.
        /// </summary>
        protected void CreateColdEventProcess(string procEvent, EventProcessorVO evtProcessor, List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic) {
            var coldConnections = this.GetColdConnections();

            if (coldConnections == null)
                return;

            coldConnections.ForEach(delegate(ColdConnectionVO coldConnection) {
                EventProcessorVO coldEventProcessor = new EventProcessorVO {
                    eXml = procEvent,
                    RegistryProcessID = evtProcessor.RegistryProcessID,
                    OutputConnection = coldConnection,
                    LogDocID = evtProcessor.LogDocID,
                    QueueManager = evtProcessor.QueueManager,
                    DocumentKey = evtProcessor.DocumentKey,
                    TorrelioJob = evtProcessor.TorrelioJob,
                    EventID = evtProcessor.EventID,
                    EventSequentialNumber = evtProcessor.EventSequentialNumber,
                    EventType = evtProcessor.EventType
                };
                
                // Entry jobs get the entry cold-send process kind, every other job the plain
                // cold-send kind.
                NewProcessVO coldNewProcess = ReceiveManager.GetNewProcessVO(coldConnection, evtProcessor.TorrelioJob is TorrelioEntryJobVO ? ProcessorEnum.EntryColdSendEvent : ProcessorEnum.ColdSendEvent, evtProcessor);

                // An entry event's cold process waits until its NF-e is authorized. A 44-character
                // key is checked across every log document holding that key, so an authorization
                // recorded under another log document counts; any other key length checks only
                // this event's log document.
                if (evtProcessor.TorrelioJob is TorrelioEntryJobVO) {
                    if(evtProcessor.DocKeyWithoutPrefix.Length == 44) {
                        var logIdList = evtProcessor.LogDocumentService.FindAllLogDocIdByDocumentKey(evtProcessor.DocKeyWithoutPrefix);
                        bool isDocAuthorized = false;

                        foreach(var d in logIdList) {
                            if(evtProcessor.LogDocumentService.HasStatus(d, LogDocumentStatusEnum.EntryAuthorized)) {
                                isDocAuthorized = true;
                                break;
                            }
                        }

                        if(!isDocAuthorized)
                            coldNewProcess.Status = NewProcessStatus.Waiting;
                    }
                    else {
                        if (!evtProcessor.LogDocumentService.HasStatus(evtProcessor.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                            coldNewProcess.Status = NewProcessStatus.Waiting;
                    }
                }
                else {
                    // Other jobs record the pair so the caller can pass the dictionary to
                    // EnqueueColdProcess; entry processes are only added to the transaction list.
                    coldProcessDic[coldEventProcessor] = coldNewProcess;
                }

                _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}", uUtil.GetEnumDescription(evtProcessor.EventType), uUtil.GetEnumDescription(coldNewProcess.Status), evtProcessor.DocumentKey);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldNewProcess));
            });
        }

        /// <summary>
        /// Puts this processor at the back of the lot's queue; Process runs it again later and
        /// AllowProcess decides whether enough time has passed.
        /// </summary>
        protected void Enqueue() {
            _processor.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// Wraps the retEvento XMLs found by the per-document queries into a lot-shaped reply for
        /// the cStat 128 path. Example: fragments A and B give
        /// "&lt;retEnvEvento&gt;&lt;retEvento&gt;AB&lt;/retEvento&gt;&lt;/retEnvEvento&gt;"; an
        /// empty list gives the bare wrapper.
        /// </summary>
        protected string MountLotReturnFake(List<string> retEventsToCreateReturn) {
            var lotReturn = new StringBuilder("<retEnvEvento><retEvento>");
            retEventsToCreateReturn.ForEach(xml => lotReturn.Append(xml));
            lotReturn.Append("</retEvento></retEnvEvento>");
            return lotReturn.ToString();
        }

        /// <summary>
        /// Responsible for reject events.
        /// </summary>
        protected virtual void RejectEvents(int cStat, string xmlReturned) {
            // Every event gets the same rejection: messages, statuses and the event update are
            // queued in one list, the lot is marked Sent, and the whole list runs in a single
            // InvokeDAOMethods call at the end. xmlReturned may be null, as on the tolerated-cStat
            // path.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            _processor.IdentifyList.ForEach(delegate (string key) {
                IProcessor processor = _processor.DicProcessors[key];
                EventProcessorVO evtProcessor = (EventProcessorVO) processor.ProcessorData;
                // The reason is built from the same cStat and reply for each event, so all events
                // carry the same text.
                string reason = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, "", xmlReturned, false);
                MessagesManager.AddLogMessage(processor, Messages.LotAnswer, StatusMessages.Warning, sameTransactionMethods);
                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.MessageFactory, StatusMessages.Erro, cStat, sameTransactionMethods, reason);
                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, DateTime.Now, null));

                // Code 110111 on a job with IntegrateCancEventsAsCanc is integrated as a
                // cancellation; every other case uses the event integration kind.
                var evenProcessorKind = (_processor.TorrelioJob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc && Code == "110111") ? ProcessorEnum.IntegrationCancelFromCancelProcessRetXml : ProcessorEnum.IntegrationEventFromEventProcessRetXml;

                ERPManager.CreateIntegrationProcess(processor.ProcessorData, evenProcessorKind, sameTransactionMethods);

                if (Code == "110140")
                    MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EPECRejected, cStat, sameTransactionMethods);

                var checkRPV = false;
                if (Code == "110111")
                    checkRPV = true;

                // For these codes the auto-reprocess check runs at once, not through the queued
                // list, and only 110111 asks it to check RPV.
                if(Code.IsIn("110111", "210200", "210210", "210220", "210240"))
                    HelperXml.VerifyProcessForAutoReprocess(processor.ProcessorData.ProcessID, cStat, processor.ProcessorData.LogDocID, checkRPV, _log, _processor.TorrelioJob.kind);

                // Finalizing the document is the last item queued for each event, after all its
                // messages and statuses.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            });

            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            _log.DebugFormat("Rejeitados os {0} evento(s) do lote de {1} NFe {2}. Xml retornado: {3}", _processor.DicProcessors.Count, Name, _processor.LotID, xmlReturned);
        }

        /// <summary>
        /// Looks the document up by key among entry jobs and returns its DocumentId, or 0 after
        /// logging when no such document exists.
        /// </summary>
        private long ValidateDocInDatabase(EventProcessorVO evtProcessor) {
            LogDocumentVO docInDatabase = _logDocumentService.FindLogDocumentByKeyInEntryJobs(evtProcessor.DocKeyWithoutPrefix);

            if (docInDatabase == null) {
                _log.DebugFormat("O documento {0} não consta na base de processamento.", evtProcessor.DocumentKey);
                return 0;
            }

            return docInDatabase.DocumentId;
        }

        /// <summary>
        /// Works through the lot's events with a queue: an event whose Pix is still in processing
        /// goes back to the end, and the 2 s sleep happens only when it was the last one left, so
        /// other events are not delayed. Returns true when rejections have emptied IdentifyList,
        /// telling SendEventLot not to send.
        /// </summary>
        private bool CheckPixInfo(List<IProcessor> currentProcessorsList) {
            var pixService = ConnectorServiceFactory.Instance.GetService(ServiceConst.PixService) as IPixService;

            var actions = new Queue<IProcessor>(currentProcessorsList);
            if (currentProcessorsList.Count > 0) {
                PixVO pix = new PixVO();
                IProcessor pixProcessor = null;
                while (actions.Any()) {
                    pixProcessor = actions.Dequeue();
                    pix = new PixVO();
                    if (pix != null && pix.ProcessStatus == JalvaTec.eForms.VO.Pix.PixStatusEnum.EmProcessamento && pixProcessor != null) {
                        _log.Debug("Buscando retorno do pix para a chave: " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);
                        pix = pixService.GetPix(pixProcessor.ProcessorData.DocKeyWithoutPrefix);

                        // No Pix record for the key goes to CheckPixRejection, which may drop this
                        // document from the lot.
                        if (pix == null) {
                            this.CheckPixRejection(_processor.TorrelioJob as TorrelioNfeJobVO, currentProcessorsList, pixProcessor);
                        }

                        // A processed Pix with a reply adds qrcode and copiacola elements under
                        // pix/dados of the event's ExtraDoc, stores it through the process service
                        // and updates the in-memory copy; an ExtraDoc that already holds copiacola
                        // is left alone, so reruns do not add the elements twice.
                        if (!string.IsNullOrEmpty(pix?.retXml) && pix?.ProcessStatus == JalvaTec.eForms.VO.Pix.PixStatusEnum.Processado) {
                            var dados = XDocument.Parse(pixProcessor.ProcessorData.ExtraDoc);
                            if (!dados.Root.Element("pix").Element("dados").ContainsChild("copiacola")) {
                                dados.Root.Element("pix").Element("dados").Add(new XElement("qrcode", pix.QrCode));
                                dados.Root.Element("pix").Element("dados").Add(new XElement("copiacola", pix.CopiaCola));

                                currentProcessorsList.Find(proc => proc == pixProcessor).ProcessorData.ExtraDoc = dados.ToString();
                                var pixProcess = currentProcessorsList.Find(proc => proc == pixProcessor);

                                pixProcessor.ProcessorData.ProcessService.SetProcessDataExtraDoc(pixProcess.ProcessorData.TorrelioJob.id, pixProcess.ProcessorData.ProcessDataID, pixProcess.ProcessorData.ExtraDoc);

                                pixProcessor.ProcessorData.ExtraDoc = dados.ToString();

                                _log.Debug("Informações do pix adicionadas com sucesso ao extradoc para impressão de contingência. " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);
                            }
                        } else if (pix != null && pix.ProcessStatus == JalvaTec.eForms.VO.Pix.PixStatusEnum.Falha || pix?.ProcessStatus == JalvaTec.eForms.VO.Pix.PixStatusEnum.NaoEncontrado) {
                            if (!pix.retXml.Contains("Rejeição : Falha ao obter dados do pix")) {
                                _log.Debug("Pix ou retorno do pix falhou para o documento : " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);
                                MessagesManager.InsertLogMessage(pixProcessor, MessageFactoryType.MessageFactory, StatusMessages.Erro, 46);
                                pix.retXml = pix.retXml.Replace("cstatCode", "46").Replace("reason", MessageFactory.NFe.GetMessage(46));
                                ERPManager.Integrate(_processor.TorrelioJob, (_processor.TorrelioJob as TorrelioNfeJobVO).FileIntegration, pix.retXml, ERPCall.ReturnPix, (_processor.TorrelioJob as TorrelioNfeJobVO).Integration.Id, _log);
                                this.CheckPixRejection(_processor.TorrelioJob as TorrelioNfeJobVO, currentProcessorsList, pixProcessor);
                            }
                        } else if (pix != null && pix.ProcessStatus == JalvaTec.eForms.VO.Pix.PixStatusEnum.EmProcessamento) {
                            _log.Debug("Reenfilerando para processamento do pix : " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);

                            if (!actions.Any())
                                Thread.Sleep(2000);

                            actions.Enqueue(pixProcessor);
                        }
                    }
                }
            }

            // Counts IdentifyList rather than the list passed in, because CheckPixRejection
            // removes keys from IdentifyList only.
            return _processor.IdentifyList.Count == 0;
        }

        /// <summary>
        /// Does nothing unless the job has BlockSendWithoutPix. The document without Pix is marked
        /// EPECRejected, finalized and set to Error right away, not through a transaction list;
        /// then each event of the list whose log document has EPECRejected is cut from eLotXml and
        /// IdentifyList and queued for removal from the lot with Processed status.
        /// </summary>
        private void CheckPixRejection(TorrelioNfeJobVO nfeJob, List<IProcessor> currentProcessorsList, IProcessor pixProcessor) {
            if (nfeJob.BlockSendWithoutPix) {
                _log.Debug("Rejeitando documento pois está sem informações do PIX.");
                XDocument eLotDoc = XDocument.Parse(_processor.eLotXml);
                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

                MessagesManager.InsertLogStatus(pixProcessor.ProcessorData.ProcessID, pixProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECRejected);
                pixProcessor.ProcessorData.LogDocumentService.SetDocumentStatus(pixProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                _processorVO.ProcessService.SetProcessStatus(pixProcessor.ProcessorData.ProcessID, NewProcessStatus.Error);

                foreach (IProcessor processor in currentProcessorsList.Where(x => _logDocumentService.HasStatus(x.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECRejected))) {
                    _log.DebugFormat("Removendo o documento {0} do lote de eventos, pois não possui PIX", processor.ProcessorData.DocumentKey);
                    // Each removed document must still have an evento with its chNFe in eLotXml,
                    // since First() throws otherwise.
                    eLotDoc.FindElements("evento").First(x => x.FindChild("infEvento").FindChild("chNFe").Value.Equals(processor.ProcessorData.DocKeyWithoutPrefix)).Remove();
                    _processor.eLotXml = eLotDoc.ToString(SaveOptions.DisableFormatting);
                    // Keys are removed by substring match on the document key, so every event key
                    // containing that key leaves the lot.
                    _processor.IdentifyList.RemoveAll(x => x.Contains(processor.ProcessorData.DocKeyWithoutPrefix));

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveEventProcessFromLot, processor.ProcessorData.ProcessID, Convert.ToInt64(_processor.LotID)));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessorData.ProcessID, NewProcessStatus.Processed));

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
            }
        }

        /// <summary>
        /// Returns nothing; the outcome is left in the database and the queue: the lot is requeued,
        /// handed to ProcessReturn, sent through schema validation or rejected.
        /// </summary>
        protected void SendEventLot() {
            _log.DebugFormat("Enviando lote de eventos de {1} NFe ID {0}", _processor.LotID, Name);

            if (Code.Equals("110140")) {
                // Snapshot taken before the Pix and abort checks, so locks taken on it can be
                // released even for documents those checks remove.
                List<IProcessor> currentProcessorsList = _processor.IdentifyList.Select(key => _processor.DicProcessors[key]).ToList();

                // The Pix check runs only when Pix is enabled in the settings, and happens before
                // any document lock is taken.
                if (GeneralSettings.Instance.PixConfig.UsePix) {
                    if (this.CheckPixInfo(currentProcessorsList))
                        return;
                }

                // Up to three attempts, one second apart, to lock every document of the lot. If
                // all three fail, the lot is requeued untouched. Locks of documents removed during
                // validation are released right after it; the rest are released by
                // LiberateEPECLogDocIds in the finally block below.
                int tentativa = 0;
                do {
                    _log.DebugFormat("Processando o lote de eventos de EPEC {0} - tentativa {1}.", _processor.LotID, (tentativa + 1));

                    if (EPECDocumentManager.CanManipulateAllDocuments(currentProcessorsList.Select(x => x.ProcessorData.LogDocID).ToList())) {
                        break;
                    }
                    else
                        tentativa++;

                    Thread.Sleep(1000);
                } while (tentativa < 3);

                if (tentativa == 3) {
                    _log.DebugFormat("Algum evento de EPEC do lote {0} está sendo abortado, então o envio do lote não será realizado no momento", _processor.LotID);
                    Enqueue();
                    return;
                }

                bool allEventsRemoved = ValidateEPECEventLot();
                List<IProcessor> remainingProcessors = _processor.IdentifyList.Select(key => _processor.DicProcessors[key]).ToList();
                EPECDocumentManager.LiberateDocuments(currentProcessorsList.Where(x => !remainingProcessors.Contains(x)).Select(x => x.ProcessorData.LogDocID).ToList());

                // Returning here skips the finally block below, which leaves no lock behind
                // because an empty IdentifyList has nothing left to release.
                if (allEventsRemoved)
                    return;
            }

            // Each event gets its sending message before the call. In a central ambient, 110140
            // events get the central-ambient message and ContingencyInProcess only when they
            // differ from the last entries, so resends do not stack duplicates; elsewhere these
            // inserts run on every attempt.
            _processor.IdentifyList.ForEach(delegate (string key) {
                IProcessor processor = _processor.DicProcessors[key];

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && Code.Equals("110140")) {
                    _logDocumentService.InsertLogMessageIfNotEqualsLast(processor.ProcessorData.LogDocID, processor.ProcessorData.ProcessID, Messages.XMLTransmittedForCentralAmbient, StatusMessages.Informativo);
                    _logDocumentService.InsertLogStatusIfNotEqualsLast(processor.ProcessorData.LogDocID, processor.ProcessorData.ProcessID, LogDocumentStatusEnum.ContingencyInProcess);
                }
                else {
                    MessagesManager.InsertLogMessage(processor, GetSendingEventMessage(), StatusMessages.Informativo);

                    if (Code.Equals("110140")) {
                        MessagesManager.InsertLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.ContingencyInProcess);
                    }
                }
            });

            _log.DebugFormat("Adicionado processos de eventos no banco de dados.");

            // Set when the reply is assembled locally from per-document queries; its cStat is then
            // already chosen and is not parsed from the XML.
            bool tolerate = false;
            Parser doc = new Parser();
            int cStat = 0;
            string xmlReturnNf = string.Empty;

            try {
                ILog logSendParams = LogFactory.Instance.GetLogger(LogFactory.WSParams);
                bool isEPECAborted = false;
                try {
                    // If any 110140 event was aborted meanwhile, the method returns without
                    // sending or deciding anything; the finally block still releases the lot's
                    // locks.
                    if (Code.Equals("110140")) {
                        List<IProcessor> currentProcessorsList = _processor.IdentifyList.Select(key => _processor.DicProcessors[key]).ToList();

                        foreach (IProcessor processor in currentProcessorsList) {
                            isEPECAborted = _logDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAborted);
                            if (isEPECAborted) {
                                return;
                            }
                        }
                    }

                    logSendParams.DebugFormat("Parametros passados: {0}", _processor.eLotXml);
                    _log.DebugFormat("Enviando para a SEFAZ o lote de eventos de {0} NFe ID {1}", Name, _processor.LotID);
                    xmlReturnNf = CallWs();
                    _log.DebugFormat("Recebendo o retorno da SEFAZ para o lote de eventos de {0} NFe ID {1}", Name, _processor.LotID);
                } catch (NullReturnException) {
                    _log.DebugFormat("Retorno nulo para o lote de eventos de {1} NFe ID {0}. Iniciando consulta dos documentos do lote", _processor.LotID, Name);

                    if (_tpEmis == "4")
                        _connection = (NfeConnectionVO) _processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch) {
                        foreach (IProcessor eProcessor in _processor.DicProcessors.Values) {
                            var cUF = eProcessor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

                            WSParams docParams = WSNFeManager.GetWSParams(WSKindEnum.NFeConsultation, this._connection, Convert.ToInt32(cUF), _connection.nfeConsultation, _connection.CabConsultation, eProcessor.ProcessorData.TorrelioJob.CertName, string.Empty, _connection.CabReceipt);
                            var ws_params = docParams.Serialize();
                            var xmlConsult = HelperXml.GetXmlNode(HelperXml.CreateXmlConsult(this._connection, eProcessor.ProcessorData.DocumentKey), "consSitNFe").OuterXml;

                            // Retries every 500 ms until a protocol is returned; a document that
                            // already has a protocol skips the request.
                            while (string.IsNullOrEmpty(eProcessor.ProcessorData.DocSearchProtocol)) {
                                eProcessor.ProcessorData.DocSearchProtocol = DocSearchManager.Instance.DocSearch.AddRequest(this._connection.uf, eProcessor.ProcessorData.TorrelioJob.CertName, ws_params, xmlConsult);
                                if (string.IsNullOrEmpty(eProcessor.ProcessorData.DocSearchProtocol))
                                    Thread.Sleep(500);
                            }
                        }
                    }

                    List<string> retEventsToCreateReturn = new List<string>();

                    _log.DebugFormat("Realizando a consulta na SEFAZ para cada documento do lote ID {0}", _processor.LotID);

                    foreach (IProcessor processor in _processor.DicProcessors.Values) {
                        string autXml = string.Empty;
                        if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch) {
                            // A cStat 000 reply throws SEFAZConsultException, which the inner
                            // catch rethrows, so the outer catch sets cStat 999 for the lot.
                            while (string.IsNullOrEmpty(autXml)) {
                                autXml = WSNFeManager.GetAutXmlFromDocSearch(processor.ProcessorData, false, false, true);
                                //jogar exception de consulta na sefaz, caso seja rejeitado
                                if (autXml != null && autXml.Contains("<cStat>000</cStat>")) {
                                    throw new SEFAZConsultException(new Parser().TagSeek(autXml, "xMotivo"));
                                }
                                if (string.IsNullOrEmpty(autXml))
                                    Thread.Sleep(500);
                            }
                        } else
                            autXml = WSNFeManager.GetAutXml(processor.ProcessorData.DocumentKey, processor, this._connection, false, false);

                        if (!string.IsNullOrEmpty(autXml)) {
                            var xmlsList = HelperXml.GetRetEventXmls(autXml);
                            foreach (var xml in xmlsList) {
                                string eventId = EventsHelper.GetEventIdAttribute(xml);
                                // Only events still in this lot are kept; other events of the same
                                // document are ignored.
                                if (_processor.IdentifyList.Contains(eventId)) {
                                    _log.DebugFormat("Eventos de {3} NFe ID {0}, será utilizado para montar o retorno do lote ID {1}. Xml de registro do evento; {2}", eventId, _processor.LotID, xml, Name);
                                    retEventsToCreateReturn.Add(xml);
                                }
                            }
                        }
                    }

                    if (retEventsToCreateReturn.Count > 0) {
                        xmlReturnNf = MountLotReturnFake(retEventsToCreateReturn);
                        cStat = 128;
                        tolerate = true;
                    }
                    else {
                        cStat = 999;
                    }
                } catch (Exception e) {
                    throw;
                }

                logSendParams.DebugFormat("Retorno SEFAZ para o lote de eventos de {2} NFe ID {0} - RETORNO: {1}", _processor.LotID, xmlReturnNf, Name);

                if (!tolerate) {
                    // The first cStat tag of the reply becomes the lot status; a value that is not
                    // a number makes Int32.Parse throw, and the outer catch then sets 999.
                    cStat = Int32.Parse(doc.TagSeek(xmlReturnNf, "cStat"));
                    if (xmlReturnNf.IndexOf("<retEnvRegSaida") > -1 || xmlReturnNf.IndexOf("<retCancRegSaida") > -1) {
                        cStat = 128; // simulando retorno de lote processado para ser possível tratar os eventos individualmente
                    }
                }
            } catch (Exception e) {
                WSNFeManager.VerifyTimeoutExceptionAlert(e, "recepção de eventos", _connection);

                _processor.IdentifyList.ForEach(delegate (string key) {
                    IProcessor processor = _processor.DicProcessors[key];
                    MessagesManager.InsertLogMessage(processor, Messages.ERPRejection, StatusMessages.Erro);
                });

                _log.ErrorFormat("Erro enviando lote de eventos de {3} NFe ID {0} na URL {1}. Detalhes: {2}", _processor.LotID, _connection.NFeEvents, HelperXml.FormatExceptionMsg(e), Name);
                cStat = 999;
            } finally {
                _log.DebugFormat("Liberando LogDocIds do lote de eventos ID {0}", _processor.LotID);
                LiberateEPECLogDocIds();
            }

            _log.DebugFormat("CSTAT {0} retornado pelo WS de recepção de eventos para o lote de eventos de {2} NFe ID {1}", cStat, _processor.LotID, Name);
            // Tolerated cStats (SendManager.cStats) are retried before any decision. Entry jobs
            // retry while _countReSend is below the connection's NumberCstatTolerated; 110140 lots
            // retry twice, then are rejected and queued for abort; other lots retry twice. When
            // entry or other lots run out of retries, control falls through to the decision below
            // with the same cStat.
            if (SendManager.cStats.Contains(cStat)) {
                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                _log.DebugFormat("CSTAT tolerado para lote de eventos de {0} NFe", Name);

                if (_processor.TorrelioJob is TorrelioEntryJobVO) {
                    if (_countReSend < _connection.NumberCstatTolerated) {
                        InsertToleratedCStatMessage(cStat);
                        _countReSend++;
                        Enqueue();
                        return;
                    }
                }
                else {
                    if (Code.Equals("110140")) {
                        InsertToleratedCStatMessage(cStat);
                        // The first tolerated reply of a 110140 lot records EPECRejected with the
                        // cStat and then ContingencyInProcess for each event, in one transaction.
                        if (_countReSend == 0) {
                            _processor.IdentifyList.ForEach(delegate (string key) {
                                IProcessor processor = _processor.DicProcessors[key];
                                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECRejected, cStat, sameTransactionMethods);
                                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.ContingencyInProcess, sameTransactionMethods);
                            });
                            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        }

                        // With _countReSend 0 and 1 the lot is requeued, so a 110140 lot is sent
                        // at most three times, the third after a 20 s wait; on the third tolerated
                        // reply every event is rejected with no reply XML and its key goes to the
                        // abort list.
                        if (_countReSend < 2) {
                            _log.DebugFormat("Enfileirando tentativa {0} de reenvio do lote de eventos ID {1}", _countReSend, _processor.LotID);
                            _countReSend++;
                            Enqueue();
                        }
                        else {
                            RejectEvents(cStat, null);
                            _processor.IdentifyList.ForEach(delegate (string key) {
                                IProcessor processor = _processor.DicProcessors[key];
                                UnstableConnectionManager.Instance.AddToAbort(processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix());
                            });
                        }

                        return;
                    }
                    else {
                        if (Code.Equals("110140") == false) {
                            // Two requeues here as well, so up to three sends; AllowProcess waits
                            // 30 s before the second and 60 s before the third.
                            if (_countReSend < 2) {
                                InsertToleratedCStatMessage(cStat);
                                _countReSend++;
                                Enqueue();
                                return;
                            }
                        }
                    }
                }
            }

            // 128 is handled as a processed lot, including the assembled reply and the
            // retEnvRegSaida case set above, so per-event handling goes to the subclass.
            if (cStat == 128) {
                ProcessReturn(xmlReturnNf);
            }
            else if (cStat == 215 || cStat == 225 || cStat == 493) {
                if (_processor.SchemaValidated == false) {
                    ValidateSchemaXML(cStat, xmlReturnNf);
                }
                else {
                    RejectEvents(cStat, xmlReturnNf);
                }
            }
            else {
                RejectEvents(cStat, xmlReturnNf);
            }
        }

        /// <summary>
        /// Chooses the web service call by Code; every branch returns the reply with namespaces
        /// removed.
        /// </summary>
        private string CallWs() {
            // Code 110111 with emission type 6 or 7 goes first through the resolved connection;
            // when the reply's infEvento cStat is 220 or 501, or the call or parse throws, the lot
            // is sent again through the link component's connection.
            if (Code.Equals("110111") && _tpEmis.IsIn("6", "7")) {
                try {
                    string xmlReturn = WSNFeManager.CallEvent(_connection, _processor.TorrelioJob.CertName, _uf, _processor.eLotXml).RemoveNamespaceFromXml();
                    int cStat_Return = int.Parse(XDocument.Parse(xmlReturn).FindElement("infEvento").FindChild("cStat").ValueOrDefault());
                    if (!cStat_Return.IsEqualsAny(220, 501))
                        return xmlReturn;
                } catch {

                }

                _log.DebugFormat("Não foi possível efetuar o cancelamento no ambiente SVC, enviando para a SEFAZ estadual o lote de eventos de {0} NFe ID {1}", Name, _processor.LotID);
                NfeConnectionVO nfeConnection = (NfeConnectionVO) _processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                return WSNFeManager.CallEvent(nfeConnection, _processor.TorrelioJob.CertName, _uf, _processor.eLotXml).RemoveNamespaceFromXml();
            }
            else if (Code.Equals("700700")) {
                return WSNFeManager.CallCheckout(_connection, _processor.TorrelioJob.CertName, _uf, _processor.eLotXml).RemoveNamespaceFromXml();
            }
            else if (Code.Equals("700710")) {
                return WSNFeManager.CallCancCheckout(_connection, _processor.TorrelioJob.CertName, _uf, _processor.eLotXml).RemoveNamespaceFromXml();
            }
            else {
                return WSNFeManager.CallEvent(_connection, _processor.TorrelioJob.CertName, _uf, _processor.eLotXml).RemoveNamespaceFromXml();
            }
        }

        /// <summary>
        /// Releases the EPEC document locks of the events still in IdentifyList.
        /// </summary>
        private void LiberateEPECLogDocIds() {
            List<IProcessor> currentProcessorsList = _processor.IdentifyList.Select(key => _processor.DicProcessors[key]).ToList();

            EPECDocumentManager.LiberateDocuments(currentProcessorsList.Select(x => x.ProcessorData.LogDocID).ToList());
        }

        /// <summary>
        /// Writes one error message per event right away, not through a transaction list, using the
        /// tolerated cStat as the message code.
        /// </summary>
        protected virtual void InsertToleratedCStatMessage(int cStat) {
            _processor.IdentifyList.ForEach(delegate (string key) {
                IProcessor processor = _processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, MessageFactoryType.MessageFactory, StatusMessages.Erro, cStat);
            });
        }

        /// <summary>
        /// Drops every event whose log document is already EPECAborted: its evento leaves eLotXml,
        /// its keys leave IdentifyList, and removal from the lot plus Processed status are queued.
        /// If nothing remains, the lot is also marked Sent. All queued items run in one call, and
        /// the result tells SendEventLot whether the lot is now empty.
        /// </summary>
        private bool ValidateEPECEventLot() {
            _log.DebugFormat("Validando se possui eventos de {0} no lote ID {1} com status de EPEC Abortado.", Name, _processor.LotID);

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            List<IProcessor> currentProcessorsList = _processor.IdentifyList.Select(key => _processor.DicProcessors[key]).ToList();

            XDocument eLotDoc = XDocument.Parse(_processor.eLotXml);
            foreach (IProcessor processor in currentProcessorsList.Where(x => _logDocumentService.HasStatus(x.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAborted))) {
                _log.DebugFormat("Removendo o documento {0} do lote de eventos, pois já possui status de EPEC Abortado.", processor.ProcessorData.DocumentKey);
                eLotDoc.FindElements("evento").First(x => x.FindChild("infEvento").FindChild("chNFe").Value.Equals(processor.ProcessorData.DocKeyWithoutPrefix)).Remove();
                _processor.eLotXml = eLotDoc.ToString(SaveOptions.DisableFormatting);
                _processor.IdentifyList.RemoveAll(x => x.Contains(processor.ProcessorData.DocKeyWithoutPrefix));

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveEventProcessFromLot, processor.ProcessorData.ProcessID, Convert.ToInt64(_processor.LotID)));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessorData.ProcessID, NewProcessStatus.Processed));
            }

            if (_processor.IdentifyList.Count == 0) {
                SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
                _log.DebugFormat("Todos os eventos do lote de eventos de {0} NFe ID {1} estavam status de EPEC Abortado", Name, _processor.LotID);
            }

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            _log.DebugFormat("Terminando validação do lote de eventos de {0} ID {1}", Name, _processor.LotID);

            return _processor.IdentifyList.Count == 0;
        }

        /// <summary>
        /// Queues a SetEventsLot update carrying the lot id, status, return date and an optional
        /// list of process ids; nothing is written until the caller invokes the list.
        /// </summary>
        protected void SetEventLot(LotStatus lotStatus, DateTime returnDate, List<long> processIdList, List<DAOMethodInvocationItem> sameTransactionMethods) {
            EventLotVO evtLot = new EventLotVO();
            evtLot.Lotid = Convert.ToInt64(_processor.LotID);
            evtLot.ReturnDate = returnDate;
            evtLot.Status = lotStatus;
            evtLot.EventProcessIdList = processIdList;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetEventsLot, evtLot));
        }

        /// <summary>
        /// Runs after a schema-type rejection of the whole lot. Each event is cut out of eLotXml
        /// and validated alone against GetSchemaFilePath with the NF-e target namespace; failing
        /// events get their rejection queued, and if some pass, the lot is marked Sent with their
        /// process ids and DateTime.MinValue as return date, then requeued without the failing
        /// events. When none pass, the lot is closed as Sent.
        /// </summary>
        private void ValidateSchemaXML(int cStat, string xmlReturned) {
            try {
                HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

                _log.DebugFormat("Validando schema do lote de eventos de {0} NFe ID {1} com {2} eventos", Name, _processor.LotID, _processor.IdentifyList.Count);
                List<IProcessor> processorOk = new List<IProcessor>();
                List<string> processorKeysFailsSchema = new List<string>();
                // Starts as the full lot and loses each failing event's rebuilt text; Replace
                // removes it only when the rebuilt slice matches the lot text exactly.
                string xmlWithError = _processor.eLotXml;
                string motivo = MessageFactory.NFe.GetMessage(cStat);
                string xmlTargetName = "http://www.portalfiscal.inf.br/nfe";
                Parser parser = new Parser();
                Parser p = new Parser();
                p.XmlTargetName = xmlTargetName;
                p.UrlPath = this.GetSchemaFilePath();

                // Start offsets of every "<evento " tag; tags at 120 and 980 give [120, 980].
                List<int> eventosIndex = new List<int>();
                int evtIndex = _processor.eLotXml.IndexOf("<evento ");
                while (evtIndex > -1) {
                    eventosIndex.Add(evtIndex);
                    evtIndex = _processor.eLotXml.IndexOf("<evento ", evtIndex + 1);
                }

                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

                foreach (string key in _processor.IdentifyList) {
                    IProcessor processor = _processor.DicProcessors[key];
                    // The event's opening tag is the last "<evento " before the key: with offsets
                    // [120, 980] and the key at 1010, begin is 980, and end is the length of that
                    // tag up to its first '>'.
                    int indEvtId = _processor.eLotXml.IndexOf(key);
                    int begin = 0;
                    foreach (int idx in eventosIndex) {
                        if (idx < indEvtId)
                            begin = idx;
                        else {
                            break;
                        }
                    }
                    int end = _processor.eLotXml.IndexOf(">", begin) - begin + 1;
                    string openEvt = _processor.eLotXml.Substring(begin, end);
                    // Appends the infEvento whose Id attribute equals the key, so the slice
                    // becomes opening tag, infEvento, signature and closing tag.
                    openEvt = openEvt + parser.SelectTag(_processor.eLotXml, "infEvento", "Id", key);
                    int indexSignatureBegin = _processor.eLotXml.IndexOf("<Signature", indEvtId);
                    int indexSignatureEnd = _processor.eLotXml.IndexOf("</Signature>", indEvtId);
                    // Takes the first signature after the key; 12 is the length of "</Signature>".
                    // Example: "<Signature" at 1500 and "</Signature>" at 2400 give 912 characters
                    // starting at 1500.
                    string signature = _processor.eLotXml.Substring(indexSignatureBegin, indexSignatureEnd + 12 - indexSignatureBegin);
                    openEvt = openEvt + signature + "</evento>";

                    if (p.IsValidSchema(openEvt)) {
                        _log.DebugFormat("Lote de eventos de {0} NFe ID {1} evento {2} com schema válido", Name, _processor.LotID, key);
                        processorOk.Add(processor);
                    }
                    else {
                        processorKeysFailsSchema.Add(key);
                        _log.DebugFormat("Lote de eventos de {0} NFe ID {1} evento {2} schema inválido", Name, _processor.LotID, key);
                        _log.DebugFormat("evento de {0} NFe: {1} - REJEITADO - Motivo {2}", Name, key, motivo);

                        xmlWithError = xmlWithError.Replace(openEvt, "");

                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                            MessagesManager.AddLogMessage(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, MessageFactoryType.ERP, StatusMessages.Erro, Messages.NFeSchemaError.GetHashCode(), sameTransactionMethods);
                            MessagesManager.AddLogMessage(processor, MessageFactoryType.MessageFactory, StatusMessages.Erro, cStat, sameTransactionMethods);
                            MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods);
                        }
                        else {
                            MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.NFeSchemaError, StatusMessages.Erro, cStat, sameTransactionMethods);
                            MessagesManager.AddLogMessage(processor, MessageFactoryType.MessageFactory, StatusMessages.Erro, cStat, sameTransactionMethods);
                            MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods);
                        }

                        ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.ProcessorData.EventID, cStat, DateTime.Now, null));

                        if (Code == "110140")
                            MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECRejected, cStat, sameTransactionMethods);

                        // The document is finalized for every code except 110110, which is
                        // finalized only in a central ambient.
                        if(Code != "110110" || GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    }
                }

                // Failing keys leave DicProcessors and IdentifyList only after InvokeDAOMethods
                // succeeded, so a database error keeps the lot's keys and XML as they were.
                if (processorOk.Count > 0) {
                    List<long> processIDList = new List<long>();
                    processorOk.ForEach(pro => processIDList.Add(pro.ProcessorData.ProcessID));

                    SetEventLot(LotStatus.Sent, DateTime.MinValue, processIDList, sameTransactionMethods);

                    _processor.SchemaValidated = true;
                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    foreach (string key in processorKeysFailsSchema) {
                        _processor.DicProcessors.Remove(key);
                        _processor.IdentifyList.Remove(key);
                    }

                    _processor.eLotXml = xmlWithError;
                    Enqueue();
                }
                else {
                    SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    _log.DebugFormat("Todos os eventos do lote de eventos de {0} NFe ID {1} estavam com falha de schema", Name, _processor.LotID);
                }
            } catch (DataBaseException e) {
                _log.DebugFormat("Erro de banco de dados validando schema do lote de eventos de {1} NFe ID {0} Detalhes: {2}", _processor.LotID, Name, HelperXml.FormatExceptionMsg(e));
                throw e;
            } catch (Exception e) {
                _log.DebugFormat("Erro validando schema do lote de eventos de {1} NFe ID {0} Detalhes: {2}", _processor.LotID, Name, HelperXml.FormatExceptionMsg(e));
                RejectEvents(cStat, xmlReturned);
            }
        }

        /// <summary>
        /// Finds the authorized NF-e for an entry event: first the EntryAuthorized process of its
        /// own log document, then that of each log document with the same key among entry jobs,
        /// stopping at the first hit. Returns its Document, or OriginalDocument when Document is
        /// empty, and null when nothing is found.
        /// </summary>
        protected string GetProcNFe(EventProcessorVO evtProcessor) {
            var entryDoc = evtProcessor.ProcessService.GetProcess(evtProcessor.LogDocID, LogDocumentStatusEnum.EntryAuthorized);

            if (entryDoc == null) {
                List<LogDocumentVO> docsInDatabase = evtProcessor.LogDocumentService.FindLogDocumentsByKeyInEntryJobs(evtProcessor.DocKeyWithoutPrefix);

                foreach (LogDocumentVO log in docsInDatabase) {
                    entryDoc = evtProcessor.ProcessService.GetProcess(log.DocumentId, LogDocumentStatusEnum.EntryAuthorized);
                    if(entryDoc != null) {
                        break;
                    }
                }
            }

            return !string.IsNullOrEmpty(entryDoc?.Document) ? entryDoc?.Document : entryDoc?.OriginalDocument;
        }

        /// <summary>
        /// For each cold event VO, copies ProcessID and ProcessDataID from its NewProcessVO as they
        /// are when this runs, builds a processor of that process's type and puts it on the cold
        /// queue.
        /// </summary>
        protected void EnqueueColdProcess(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary) {
            foreach (ProcessorVO vo in coldProcessDictionary.Keys) {
                vo.ProcessID = coldProcessDictionary[vo].ProcessID;
                vo.ProcessDataID = coldProcessDictionary[vo].ProcessDataID;
                IProcessor coldProcessor = ProcessorFactory.Instance.CreateProcessor(coldProcessDictionary[vo].ProcessorType, vo);
                _processor.QueueManager.ColdQueue.Enqueue(coldProcessor);
            }
        }
    }
}
