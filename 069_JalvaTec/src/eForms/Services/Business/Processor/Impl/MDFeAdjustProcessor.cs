/*
 * Reconciles an MDF-e document's stored processing records with the authorization return fetched
 * for its key, running as a queued processor. Process throttles each run through the processor's
 * LastExecution. AdjustMDFe then finds the log document and its send processes, checks the license
 * when the ambient type is 1, and gets the return either through a doc-search request-and-poll
 * cycle or directly. ProcessReturn passes the protMDFe and each procEventoMDFe to handlers that
 * update processes, events, statuses and integrations, mostly by appending DAO calls to
 * _sameTransactionMethods, which the finalize methods invoke. Cold and Forms send processors
 * collected in _coldAndFormsProcessDic are queued only after repository files are written.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.MDFeControl;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.License.VO.Enum;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public partial class MDFeAdjustProcessor : AbstractProcessor, IProcessor
    {
        private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.Adjust);
        /// <summary>
        /// Set true when this adjust changes the document's status (authorization, cancellation or
        /// closing). If it is still false at the end and the adjust XML asks for
        /// integrarStatusFinal 1, ProcessReturn creates a consult process instead.
        /// </summary>
        private bool _updatedStatus;

        /// <summary>
        /// Typed view of the base processor VO. The constructor cast throws InvalidCastException
        /// for any other ProcessorVO type.
        /// </summary>
        private MDFeProcessorVO _processor;

        /// <summary>
        /// Shared Cold service whose ConnectionData is reassigned before each query, so each
        /// GetEventsSummary or GetDocumentStatus call reads the connection set just before it.
        /// </summary>
        private JalvaTec.Services.Business.Cold.IColdService _coldService =
            (JalvaTec.Services.Business.Cold.IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold);

        private Events.IEventService _eventService =
            (Events.IEventService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.EventsService);
        
        /// <summary>
        /// DAO calls collected during the adjust (processes, statuses, messages, statistics,
        /// integrations). ProcessService.InvokeDAOMethods runs them as a group in FinalizeProcess
        /// and FinalizeWithNoSendDocumentAdjust.
        /// </summary>
        private List<DAOMethodInvocationItem> _sameTransactionMethods = new List<DAOMethodInvocationItem>();

        /// <summary>
        /// Pending writes of the -mdfe.xml, -extradoc.xml and -aut.xml files queued by
        /// VerifyAndHandleProt. Process writes them after AdjustMDFe returns.
        /// </summary>
        private List<MethodInvocationItem> _writeRepositoryFilesMethods = new List<MethodInvocationItem>();

        private MdfeConnectionVO _connection;

        /// <summary>
        /// Starts true and is cleared whenever a Cold send (authorization or event) is created, or
        /// when no send process matches the returned digest. ProcessReturn calls SetAllowDelete
        /// only while it is still true.
        /// </summary>
        private bool _changeAllowDelete = true;

        /// <summary>
        /// Maps each Cold or Forms processor VO built during the pass to the NewProcessVO added for
        /// it in the transaction list. Process copies that row's ids back onto the processor before
        /// it is created and queued.
        /// </summary>
        private IDictionary<ProcessorVO, NewProcessVO> _coldAndFormsProcessDic =
            new Dictionary<ProcessorVO, NewProcessVO>();
       
        public MDFeAdjustProcessor(ProcessorVO processorVO) : base(processorVO)
        {
            // The cast fails for any processor VO that isn't MDFeProcessorVO, so the factory must
            // pass the MDF-e type.
            _processor = (MDFeProcessorVO)processorVO;
        }

        /// <summary>
        /// Runs a full adjust only when more than 15 seconds have passed since LastExecution;
        /// otherwise it waits 10 ms and re-queues itself. For example, LastExecution 12 s ago means
        /// the processor is re-queued, and 16 s ago means it runs. Any exception finalizes the log
        /// document and marks the process as Error.
        /// </summary>
        public void Process()
        {
            try
            {
                if (DateTime.Now.Subtract(_processor.LastExecution).TotalSeconds > 15)
                {
                    // Cleared per pass, so a processor that re-queued itself (for example while
                    // waiting on doc search) doesn't resend Cold or Forms processors from an
                    // earlier pass.
                    _coldAndFormsProcessDic.Clear();
                    // Stamped before the adjust, so the 15-second gap counts from the start of
                    // this pass, including passes that end by re-queuing.
                    _processor.LastExecution = DateTime.Now;
                    AdjustMDFe();
                    // Repository files are written after AdjustMDFe has returned, which on most
                    // paths is after the DAO list has already been invoked.
                    Repository.WriteFiles(_writeRepositoryFilesMethods);
                    foreach (ProcessorVO colProcessor in _coldAndFormsProcessDic.Keys)
                    {
                        // The queued processor takes the ids of the process row added for it, so
                        // it works on that stored process.
                        colProcessor.ProcessID = _coldAndFormsProcessDic[colProcessor].ProcessID;
                        colProcessor.ProcessDataID = _coldAndFormsProcessDic[colProcessor].ProcessDataID;
                        //CRIA O PROCESSADOR COLD OU FORMS E JOGA NA FILA
                        IProcessor processor = ProcessorFactory.Instance.CreateProcessor(_coldAndFormsProcessDic[colProcessor].ProcessorType,
                            colProcessor);
                        
                        // Forms processors go to the forms lot manager; Cold authorization and
                        // Cold event processors go to the Cold queue.
                        if (colProcessor is FormsProcessorVO)
                            FormsLotManager.Instance.EnqueueProcessor(processor);
                        else
                            _processor.QueueManager.ColdQueue.Enqueue(processor);
                    }
                }
                else
                {
                    // The short pause keeps a processor that is still inside its 15-second window
                    // from cycling through the queue without delay.
                    System.Threading.Thread.Sleep(10);
                    Enqueue();
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged. The DAO calls already queued for this pass are not
                // invoked on this path.
                _log.ErrorFormat("Ocorreu um erro ao processar ajuste, o processo será finalizado com erro. Ex: {0}", ex.Message);
                _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID,
                    LogDocumentPendingStatusEnum.Finalized);
                _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Error);
            }
        }

        /// <summary>
        /// Efetua o processo de ajuste do MDFe
        /// </summary>
        private void AdjustMDFe()
        {
            // A LogDocID below 1 means no id is known, so the lookup uses the document key within
            // the job. If the key is empty too, logDocument stays null.
            LogDocumentVO logDocument = null;
            if (_processor.LogDocID < 1)
            {
                if (!string.IsNullOrEmpty(_processor.DocumentKey))
                    logDocument = _processor.LogDocumentService.FindLogDocumentByKey(_processor.TorrelioJob.id,
                        _processor.DocumentKey);
            }
            else
            {
                logDocument = _processor.LogDocumentService.FindLogDocumentById(_processor.LogDocID);
            }

            // A missing log document leads to a rule-24 integration with no base process, and the
            // process is then finalized.
            if (logDocument == null)
            {
                _log.DebugFormat("Documento {0} não consta na base de processamento", _processor.DocumentKey);
                FinalizeWithNoSendDocumentAdjust();
                return;
            }
            // The stored key replaces the processor's key, which matters when the document was
            // found by id.
            _processor.DocumentKey = logDocument.DocumentKey;
            // Send processes are looked up by the processor's LogDocID, not by the id of the log
            // document just found.
            List<NewProcessVO> sendProcessList = _processor.ProcessService.GetProcessList(_processor.LogDocID, ProcessorEnum.MDFeSend);

            // With no MDFeSend process there is nothing to reconcile, so it ends the same way as a
            // missing document.
            if (sendProcessList.Count == 0)
            {
                _log.DebugFormat("Documento {0} não possui processo de envio na base de processamento",
                    _processor.DocumentKey);
                FinalizeWithNoSendDocumentAdjust();
                return;
            }
            // The job's output connection must be an MdfeConnectionVO. Any other type throws, and
            // the Process catch handles it.
            _connection = (MdfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            // The CNPJ taken from the document key is the party whose MDF-e license is checked.
            string cnpj = uUtil.GetCNPJFromDocumentKey(_processor.DocumentKey);

            // The license is checked only when AmbientType is 1; any other value skips the check.
            if (_connection.AmbientType == 1)
            {
                if (!VerifyLicense(_processor, cnpj, ProductCode.MDFe, _sameTransactionMethods))
                {
                    // FinalizeProcess also runs any DAO calls VerifyLicense added to
                    // _sameTransactionMethods.
                    FinalizeProcess();
                    return;
                }
            }


            


            string autXml = string.Empty;
            try
            {
                // Doc search works in two passes. A processor with no DocSearchProtocol creates
                // the request and re-queues itself. A later pass that has a protocol polls for the
                // XML and re-queues again while the result is empty.
                if (GeneralSettings.Instance.GeneralSettingsConfig != null &&
                    GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                    {
                        autXml = WSMDFeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                        if (string.IsNullOrEmpty(autXml))
                        {
                            Enqueue();
                            return;
                        }

                        // A returned XML containing cStat 000 counts as no return, so the process
                        // ends with the 999 integration on the first send process.
                        if (autXml.Contains("<cStat>000</cStat>"))
                        {
                            FinalizeWithNoReturnSefazAdjust(sendProcessList[0]);
                            return;
                        }
                    }
                    else
                    {
                        WSMDFeManager.CreateRequestToDocSearch(_processor);
                        Enqueue();
                        return;
                    }
                }
                else
                autXml = WSMDFeManager.GetAutXml(_processor.DocumentKey, this, _connection);
            }
            catch (Exception e)
            {
                // Any failure while fetching the return is treated like an empty return: status
                // 999 and an integration are recorded on the first send process.
                _log.ErrorFormat("Ocorreu um erro ao se comunicar com o WebService. Ex: " + e.Message);
                _log.DebugFormat("Finalizando processo por instabilidade do WebServcice");
                FinalizeWithNoReturnSefazAdjust(sendProcessList[0]);
                return;
            }

            // An empty return from either path ends with 999; otherwise the return is applied.
            if (string.IsNullOrEmpty(autXml))
            {
                FinalizeWithNoReturnSefazAdjust(sendProcessList[0]);
            }
            else
                ProcessReturn(autXml, sendProcessList);
        }

        /// <summary>
        /// Applies the fetched return. It records the adjust-return message, parses the XML without
        /// namespaces, resolves the protMDFe and each procEventoMDFe, then decides the
        /// specific-cStat integration, allow-delete and a final-status consult before finalizing.
        /// Event handling needs a resolved send process: either the one already recorded as
        /// Authorized or the one HandleProtMDFeReturn finds by digest.
        /// </summary>
        private void ProcessReturn(string autXml, List<NewProcessVO> sendProcessList)
        {
            NewProcessVO correctSendProcess = null;
            // The document's status history. It drives which send process is preloaded, whether
            // the prot is applied again and whether printing is queued.
            List<LogDocumentStatusEnum> statusList = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
            
            // Queued against the first send process, so it is saved with the other DAO calls at
            // finalize.
            MessagesManager.AddLogMessage(sendProcessList[0].ProcessID, _processor.LogDocID, JalvaTec.eFormsMessages.Messages.retorno_ajuste, StatusMessages.nao_executada, _sameTransactionMethods);

            XDocument xDocAut = XDocument.Parse(uUtil.RemoveNamespaceFromXml(autXml));
            // The null-conditional makes a return without protMDFe give null here rather than
            // throw.
            var protMDFe = xDocAut.FindElement("protMDFe")?.FindChild("infProt");
            IEnumerable<XElement> procEventMDFeList = xDocAut.FindElements("procEventoMDFe");

            // An Authorized history preloads the authorized send process, so HandleProtMDFeReturn
            // skips the digest search.
            if (statusList.Contains(LogDocumentStatusEnum.Authorized))
            {
                correctSendProcess = _processor.ProcessService.GetProcess(_processor.LogDocID, ProcessorEnum.MDFeSend, LogDocumentStatusEnum.Authorized);
            }

            if (protMDFe != null)
            {
                XDocument xDocProtMDFe = XDocument.Parse(uUtil.RemoveNamespaceFromXml(protMDFe.ToString()));
                HandleProtMDFeReturn(sendProcessList, statusList, xDocProtMDFe, ref correctSendProcess);
            }

            // Events are applied only when a send process is known. Without one, any returned
            // events are ignored in this pass.
            if (correctSendProcess != null && procEventMDFeList.Any())
            {
                HandleProcEventoReturn(correctSendProcess, procEventMDFeList);
            }

            // Convert.ToInt32 gives 0 for a null string, so a missing cStat counts as none of 100,
            // 101 or 132.
            int cStat = Convert.ToInt32(xDocAut.FindElement("cStat").ValueOrDefault());
            // This branch applies only when there is no protMDFe. For example, a top-level cStat
            // of 217 is recorded as SpecificCStatForIntegration 217, and an integration is created
            // on the first send process.
            if (protMDFe == null && !cStat.IsEqualsAny(100, 101, 132))
            {
                _log.DebugFormat("Documento {0} não está autorizado, cancelado e nem denegado na SEFAZ", _processor.DocumentKey);
                MessagesManager.AddLogStatus(sendProcessList[0].ProcessID, _processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration,
                    Convert.ToInt32(xDocAut.FindElement("cStat").ValueOrDefault()), _sameTransactionMethods);

                CreateIntegration(ProcessorEnum.IntegrationSendSpecificCStat, sendProcessList[0]);
            }

            // Written directly rather than through the transaction list, and only while no Cold
            // send or digest miss has cleared the flag.
            if (_changeAllowDelete)
            {
                _processor.LogDocumentService.SetAllowDelete(_processor.LogDocID, _changeAllowDelete);
            }

            // The consult is created only when nothing in this pass changed the status and the
            // adjust XML requests it.
            if (!_updatedStatus && NeedToIntegrateFinalStatus())
            {
                ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.MDFeConsult, "1", _sameTransactionMethods);
            }

            // Marks the process Processed and the document Finalized, then invokes every queued
            // DAO call.
            FinalizeProcess();
        }

        #region HANDLE EVENTS
        /// <summary>
        /// Brings each returned procEventoMDFe into the base. It matches the event to stored rows
        /// by kind and sequence number and, failing that, by digest. It creates or updates the
        /// event and its process when needed, then checks whether the event must be sent to each
        /// Cold connection. The Cold check runs for every returned event, whether or not the base
        /// was updated.
        /// </summary>
        private void HandleProcEventoReturn(NewProcessVO correctSendProcess, IEnumerable<XElement> procEventMDFeList)
        {
            foreach (XElement procEventMDFe in procEventMDFeList)
            {
                // A namespace-free copy of the whole procEventoMDFe, used only for the DigestValue
                // comparison below.
                XDocument xDocProcEventoMDFe =
                    XDocument.Parse(uUtil.RemoveNamespaceFromXml(procEventMDFe
                        .ToString()));
                var eventoMDFe = procEventMDFe.FindChild("eventoMDFe");
                var infEvento = eventoMDFe.FindChild("infEvento");
                // The chained FindChild calls expect eventoMDFe, retEventoMDFe and both infEvento
                // children to be present.
                var retInfEvento = procEventMDFe.FindChild("retEventoMDFe")
                    .FindChild("infEvento");

                var tpEvento = infEvento.FindChild("tpEvento").ValueOrDefault();
                var nSeqEvento = infEvento.FindChild("nSeqEvento").ValueOrDefault();
                var xmlCStat = retInfEvento.FindChild("cStat").ValueOrDefault();
                var xmlNProt = retInfEvento.FindChild("nProt").ValueOrDefault();

                bool create = false;
                EventsVO eventsVO = null;
                NewProcessVO eventProcess = null;

                // Maps the tpEvento code to an EventEnum, then loads stored events of that kind
                // with the same sequence number for this log document.
                var eventKind = EventsHelper.GetEventTypeByTpEventoCode(tpEvento, new TorrelioMDFeJobVO());
                var events = _eventService.FindEvents(_processor.LogDocID, eventKind,
                    Convert.ToInt16(nSeqEvento));


                // With no stored event, the event process and event rows are inserted immediately,
                // not through the transaction list, and the event is then updated like any other.
                if (events.Count == 0)
                {
                    eventsVO = CreateEvent(correctSendProcess, eventoMDFe, infEvento, retInfEvento, nSeqEvento, xmlCStat, xmlNProt, eventKind, eventProcess);
                    create = true;
                }
                else
                {
                    //VERIFICA SE O EVENTO JÁ EXISTIA NA BASE E NÃO FOI ATUALIZADO
                    eventsVO = events.FirstOrDefault(x => x.CStat.ToString().IsIn("135", "136", "155"));
                    // A stored event with cStat 135, 136 or 155 means the base is already current,
                    // so create stays false. Otherwise the stored event whose document digest
                    // equals the returned event's digest is chosen.
                    if (eventsVO == null)
                    {
                        //O EVENTO JÁ FOI ENVIADO MAS NÃO FOI ATUALIZADO NA BASE DE DADOS
                        foreach (EventsVO oldEvent in events)
                        {
                            string actualDocument =
                                _processor.ProcessService.GetDocumentLegacyFromProcessData(
                                    oldEvent.ProcessDataID);

                            // Each stored event's document is reparsed without namespaces, so
                            // DigestValue is found by name as on the returned event.
                            XDocument xDocActualDocument = XDocument.Parse(uUtil.RemoveNamespaceFromXml(actualDocument));
                            string docEventDigest = xDocActualDocument.FindElement("DigestValue").ValueOrDefault();
                            string procEventDigest = xDocProcEventoMDFe.FindElement("DigestValue").ValueOrDefault();
                            if (docEventDigest == procEventDigest)
                            {
                                eventsVO = oldEvent;
                                break;
                            }
                        }

                        // With no digest match, the last stored event is reused. Its process data
                        // is rewritten with the returned event and return, with processor type
                        // MDFeCancelEvent.
                        if (eventsVO == null)
                        {
                            _log.DebugFormat(
                                "Evento de {0} não foi encontrado na base de processamento, será substituído no último evento.",
                                uUtil.GetEnumDescription(eventKind));
                            eventsVO = events.Last();
                            NewProcessVO process = new NewProcessVO();
                            process.ProcessorType = ProcessorEnum.MDFeCancelEvent;
                            process.ProcessDataID = eventsVO.ProcessDataID;
                            process.Document = eventoMDFe.ToString();
                            process.AutXml = retInfEvento.ToString();
                            _processor.ProcessService.SetProcessData(process);
                        }
                        else
                        {
                            // A digest match means the document is the same, so only the return
                            // XML is stored on it.
                            _processor.ProcessService.SetProcessDataRetXml(_processor.TorrelioJob.id, eventsVO.ProcessDataID,retInfEvento.ToString());
                        }

                        create = true;
                    }
                }

                // The inner call finds the process by the event's processor type and process data
                // id; the outer call loads the process from that result.
                eventProcess = _processor.ProcessService.GetProcess(_processor.ProcessService.GetProcess(EventsHelper.GetEventProcessorTypeByEventType(eventKind), eventsVO.ProcessDataID));

                if (create)
                {
                    VerifyAndHandleEvent(eventsVO, eventProcess, procEventMDFe, nSeqEvento, Convert.ToInt16(xmlCStat), Convert.ToInt64(xmlNProt), eventKind);
                }
                else
                {
                    _log.DebugFormat("Documento {0} já encontra-se atualizado na base de processamento.", _processor.DocumentKey);
                }

                // The Cold check also runs for events that were already up to date, so a missing
                // Cold copy is still sent.
                VerifyAndCreateEventsColdProcess(eventsVO, eventProcess, procEventMDFe, eventKind, tpEvento);
            }
        }

        /// <summary>
        /// Brings an event SEFAZ returned up to date in the base, as the NF-e adjust does: the event row (cStat,
        /// registration date, protocol), the event process with the return as its authorization, and per kind the
        /// document status and the integration of the event; cancellations also go to B2B and the statistics.
        /// </summary>
        private void VerifyAndHandleEvent(EventsVO correctEvent, NewProcessVO eventProcess, XElement procEvento, string nSeq, short cStat, long nProt, EventEnum eventKind)
        {
            // The same retEventoMDFe/infEvento that the caller parsed cStat and nProt from
            // supplies the registration date and the return XML.
            var infEventoRet = procEvento.FindChild("retEventoMDFe").FindChild("infEvento");

            _log.DebugFormat("Inserindo informações de evento de {0}", eventKind.GetDescription());

            correctEvent.CStat = cStat;
            correctEvent.DHRegEvento = EventsHelper.GetDHRegEvento(infEventoRet.ToString());
            correctEvent.NProt = nProt;
            // The event row is updated immediately; the event process is saved later through the
            // transaction list.
            _eventService.UpdateEvent(correctEvent.EventID, Convert.ToInt32(correctEvent.CStat), correctEvent.DHRegEvento.Value, correctEvent.NProt.ToString());

            eventProcess.AutXml = infEventoRet.ToString();

            // The B2B data is copied before SetProcessData is queued, so the filled ExtraDoc is
            // saved with the process.
            if (eventKind == EventEnum.MDFeCancel)
                SearchAutomaticallyB2BForCancel(eventProcess);

            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessData, eventProcess));

            switch (eventKind)
            {
                // A cancellation sets the document to Cancelled, creates B2B and ERP integration
                // processes, and records cancel statistics.
                case EventEnum.MDFeCancel:
                    _log.Debug("Inserindo evento de cancelamento na base de processamento.");
                    _updatedStatus = true;
                    MessagesManager.AddLogMessageAndStatus(eventProcess.ProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.Cancelled, MessageFactoryType.MDFe, StatusMessages.Sucesso, cStat, _sameTransactionMethods);
                    B2BHelper.CreateB2BProcess(procEvento.ToString(), eventProcess.ExtraDoc, eventProcess, true, _sameTransactionMethods, _log);
                    CreateIntegration(ProcessorEnum.IntegrationEventFromEventProcessRetXml, eventProcess);
                    _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, eventProcess.AutXml, _processor.DocumentKey, true, StatisticsDocumentType.Saida, _processor.TorrelioJob, _processor.LogDocID, _connection.AmbientType));
                    break;

                // A closing sets the document to Closed and creates the ERP integration; it adds
                // no B2B or statistics.
                case EventEnum.MDFeClosing:
                    _log.Debug("Inserindo evento de encerramento na base de processamento.");
                    _updatedStatus = true;
                    MessagesManager.AddLogMessageAndStatus(eventProcess.ProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.Closed, MessageFactoryType.MDFe, StatusMessages.Sucesso, cStat, _sameTransactionMethods);
                    CreateIntegration(ProcessorEnum.IntegrationEventFromEventProcessRetXml, eventProcess);
                    break;

                // Other event kinds only get an ERP integration and leave _updatedStatus
                // unchanged, so they don't block the final-status consult.
                default:
                    _log.DebugFormat("Inserindo evento de {0} na base de processamento.", eventKind.GetDescription());
                    CreateIntegration(ProcessorEnum.IntegrationEventFromEventProcessRetXml, eventProcess);
                    break;
            }

            // Every handled event marks its own process ProcessedEvent and the adjust process
            // AutomaticallyUpdated, with the event's cStat.
            MessagesManager.AddLogStatus(eventProcess.ProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.ProcessedEvent, _sameTransactionMethods);
            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.AutomaticallyUpdated, MessageFactoryType.MDFe, StatusMessages.Sucesso, (int)cStat, (int)JalvaTec.eFormsMessages.Messages.AtualizadoAutomaticamente, _sameTransactionMethods);
        }

        /// <summary>
        /// Queries each Cold connection in the job's link group for the events it already holds for
        /// this document key. For cancellation, closing, conductor inclusion and DFe inclusion
        /// events that a connection lacks, it creates a Cold event send process. Jobs whose link
        /// component isn't a non-empty group create nothing.
        /// </summary>
        private void VerifyAndCreateEventsColdProcess(EventsVO correctEvent, NewProcessVO eventProcess, XElement procEvento,
            EventEnum eventKind, string tpEvento)
        {
            // Keyed by connection object, so the same connection appearing twice in the group
            // makes Add throw.
            Dictionary<ColdConnectionVO, DataSet> connectionAndEventsDic = new Dictionary<ColdConnectionVO, DataSet>();

            if (_processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO &&
                ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (var outputConn in ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (outputConn.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold:
                            // ConnectionData must be set before GetEventsSummary, because the
                            // service queries whichever connection was set last.
                            _coldService.ConnectionData =
                                OutputConnectionManager.Instance.GetOutputConnection(
                                    outputConn.OutputConnection.id) as ColdConnectionVO;
                            var eventsTable =
                                _coldService.GetEventsSummary(
                                    ((ColdConnectionVO)outputConn.OutputConnection).tablename,
                                    new List<string> { _processor.DocumentKey });
                            connectionAndEventsDic.Add(outputConn.OutputConnection as ColdConnectionVO, eventsTable);
                            break;
                    }
                }
            }

            foreach (KeyValuePair<ColdConnectionVO, DataSet> connectionAndEvents in connectionAndEventsDic)
            {
                XElement infEvento = procEvento.FindChild("eventoMDFe").FindChild("infEvento");
                string idEvento = infEvento.FindAttribute("Id").ValueOrDefault();

                // Only the four listed event kinds go to Cold; any other tpEvento is just logged
                // for each connection.
                if (!tpEvento.IsIn(EventsHelper.GetTpEventoCode(EventEnum.MDFeCancel),
                    EventsHelper.GetTpEventoCode(EventEnum.MDFeClosing),
                    EventsHelper.GetTpEventoCode(EventEnum.MDFeConductorInclusion),
                    EventsHelper.GetTpEventoCode(EventEnum.MDFeDFeInclusion)))
                {
                    _log.DebugFormat("TpEvento {0} não será enviado para o Cold", tpEvento);
                }
                else if (!EventIsInCold(connectionAndEvents, idEvento, tpEvento))
                {
                    // A pending Cold send keeps the document from being marked deletable at the
                    // end of ProcessReturn.
                    _changeAllowDelete = false;
                    _log.DebugFormat("Gerando processo de envio para Cold do evento de {0}", uUtil.GetEnumDescription(eventKind));
                    CreateColdEventProcess(connectionAndEvents, procEvento, eventKind, correctEvent, eventProcess);
                }
            }
        }

        /// <summary>
        /// Builds an event processor for one Cold connection from the returned procEventoMDFe and
        /// the event's ids. It pairs the processor with a new ColdSendEvent process that is added
        /// through the transaction list and queued by Process.
        /// </summary>
        private void CreateColdEventProcess(KeyValuePair<ColdConnectionVO, DataSet> connectionAndEvents, XElement procEvento, EventEnum eventKind,
            EventsVO eventsvo, NewProcessVO eventProcess)
        {
            EventProcessorVO processorVO = new EventProcessorVO
            {
                eXml = procEvento.ToString(),
                RegistryProcessID = eventProcess.RegistryProcessID,
                OutputConnection = connectionAndEvents.Key,
                LogDocID = eventProcess.LogDocId,
                QueueManager = _processor.QueueManager,
                DocumentKey = _processor.DocumentKey,
                TorrelioJob = _processor.TorrelioJob,
                EventID = eventsvo.EventID,
                EventSequentialNumber = eventsvo.NSeq,
                EventType = eventKind
            };
            //CRIA O NOVO PROCESSO COLD
            NewProcessVO newProcess = ReceiveManager.GetNewProcessVO(connectionAndEvents.Key, ProcessorEnum.ColdSendEvent, _processor);
            
            // The processor VO is the key, and Process copies this row's ids onto it before
            // queuing.
            _coldAndFormsProcessDic[processorVO] = newProcess;
            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
        }

        /// <summary>
        /// Checks the first table of the Cold summary for an event whose rebuilt Id attribute (from
        /// IDE_ID, TPEVENTO and NSEQ) equals the returned event's Id. It returns true at the first
        /// match and false when no row matches or the table is empty.
        /// </summary>
        private bool EventIsInCold(KeyValuePair<ColdConnectionVO, DataSet> connectionAndEvents, String idEvento, string tpEvento)
        {
            foreach (var eventRow in connectionAndEvents.Value.Tables[0].Rows)
            {
                var docId = Convert.ToString(((DataRow)eventRow)["IDE_ID"]);
                var nSeq = Convert.ToInt16(((DataRow)eventRow)["NSEQ"]);
                // The stored TPEVENTO number is cast straight to EventEnum, so the enum values
                // must equal the tpEvento codes.
                var tpEvent = (EventEnum)Convert.ToInt16(((DataRow)eventRow)["TPEVENTO"]);
                string eventId = EventsHelper.GetEventIdAttribute(tpEvent, docId, nSeq);

                if (eventId == idEvento)
                {
                    _log.DebugFormat("O evento com TpEvento {0} e sequencial {1} já está no Cold", tpEvento, nSeq);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For a cancellation whose process has no B2B data in ExtraDoc, copies the B2B elements
        /// and the B2B directory from the document's send process when the job enables this.
        /// Otherwise the process is left as it was.
        /// </summary>
        private void SearchAutomaticallyB2BForCancel(NewProcessVO process)
        {
            // The as-cast gives null for a job that isn't TORRELIOEletronicJobVO, and the property
            // read below would then throw.
            var torrelioEletronicJob = (_processor.TorrelioJob as TORRELIOEletronicJobVO);
            if (torrelioEletronicJob.SearchAutomaticallyB2BForCancel && (string.IsNullOrEmpty(process.ExtraDoc) ||
                                                                    !process.ExtraDoc.ToLower().Contains("<b2b")))
            {
                NewProcessVO sendProcess = null;
                // The send process is looked up by the cancel process's DocumentKey.
                sendProcess = _processor.ProcessService.GetProcess(process.DocumentKey, ProcessorEnum.MDFeSend);

                if (sendProcess != null && !string.IsNullOrEmpty(sendProcess.ExtraDoc) &&
                    sendProcess.ExtraDoc.ToLower().Contains("<b2b"))
                {
                    XDocument xDocExtraDoc = XDocument.Parse(sendProcess.ExtraDoc);
                    var b2bList = xDocExtraDoc.FindElements("B2B");
                    var b2bDirectory = xDocExtraDoc.FindElement("B2BDirectory").ToStringOrEmpty();

                    // The copied B2B elements and the B2BDirectory value are wrapped in
                    // extradoc/dadosAdic, replacing the cancel process's ExtraDoc.
                    process.ExtraDoc = string.Format("<extradoc><dadosAdic>{0}{1}</dadosAdic></extradoc>",
                        (!(b2bList is null) ? string.Join(string.Empty, b2bList) : string.Empty), b2bDirectory);
                }
            }
        }

        /// <summary>
        /// Processo que cria o evento em Processdata e na tabela de Eventos do forms
        /// </summary>
        /// <param name="correctSendProcess"></param>
        /// <param name="eventoCTe"></param>
        /// <param name="infEvento"></param>
        /// <param name="infEventoRet"></param>
        /// <param name="nSeqEvento"></param>
        /// <param name="cStat"></param>
        /// <param name="nProt"></param>
        /// <param name="eventKind"></param>
        /// <param name="eventProcess"></param>
        /// <returns></returns>
        private EventsVO CreateEvent(NewProcessVO correctSendProcess, XElement eventoCTe,
            XElement infEvento, XElement infEventoRet, string nSeqEvento, string cStat,
            string nProt, EventEnum eventKind, NewProcessVO eventProcess)
        {
            // The parameter is overwritten here, so the caller's variable still holds null after
            // the call.
            eventProcess = new NewProcessVO();
            eventProcess.Document = eventoCTe.ToString();
            eventProcess.AutXml = infEventoRet.ToString();
            eventProcess.InputFileName = "EventoAjuste-ped-evt.xml";
            eventProcess.JobID = _processor.TorrelioJob.id;
            eventProcess.LogDocId = correctSendProcess.LogDocId;
            eventProcess.Status = NewProcessStatus.Processed;
            eventProcess.StartDate = DateTime.Now;
            eventProcess.EndDate = DateTime.Now;
            eventProcess.ProcessorType =
                EventsHelper.GetEventProcessorTypeByEventType(eventKind);
            eventProcess.ConnectionID = ((ConnectionVO)_connection).id;
            eventProcess.RegistryProcessID = correctSendProcess.RegistryProcessID;
            
            // Added immediately rather than queued, so the event row below can take ProcessDataID
            // from this process.
            _processor.ProcessService.AddProcess(eventProcess);

            EventsVO eventsvo = new EventsVO();
            eventsvo.CStat = Convert.ToInt16(cStat);
            eventsvo.DHRegEvento =
                EventsHelper.GetDHRegEvento(infEventoRet.ToString());
            eventsvo.NProt = Convert.ToInt64(nProt);
            // For an int-backed enum GetHashCode returns the underlying value, so this stores the
            // enum's numeric value.
            eventsvo.TpEvento = Convert.ToInt16(eventKind.GetHashCode());
            eventsvo.NSeq = Convert.ToInt16(nSeqEvento);
            eventsvo.EventDate =
                EventsHelper.GetEventDate(infEvento.ToString());
            eventsvo.LogDocid = correctSendProcess.LogDocId;
            // New events start as not sent to Cold.
            eventsvo.Colded = false;
            eventsvo.ProcessDataID = eventProcess.ProcessDataID;
            _eventService.InsertEvent(eventsvo);

            return eventsvo;
        }
        #endregion

        #region HANDLE RETURN
        /// <summary>
        /// Efetua a verificação e tratamento do protMDFe do retorno da consulta.
        /// </summary>
        /// <param name="sendProcessList"></param>
        /// <param name="statusList">Lista de status anteriores do documento</param>
        /// <param name="protMDFe">protMDFe do retorno da consulta do WS MDFe</param>
        /// <param name="correctSendProcess"></param>
        private void HandleProtMDFeReturn(List<NewProcessVO> sendProcessList, List<LogDocumentStatusEnum> statusList, XDocument protMDFe, ref NewProcessVO correctSendProcess)
        {
            // Only cStat 100 counts as authorized here; any other value goes to the else branch
            // and only clears the control record.
            int cStatAut = Convert.ToInt32(protMDFe.FindElement("cStat").ValueOrDefault());
            if (cStatAut == 100)
            {
                XDocument xDocSendProcess = null;
                // With no preloaded send process, the one whose signed document DigestValue equals
                // the protocol's digVal is chosen, and the first match wins.
                if (correctSendProcess == null)
                {
                    string digVal = protMDFe.FindElement("digVal").ValueOrDefault();
                    foreach (NewProcessVO processVO in sendProcessList)
                    {
                        xDocSendProcess = XDocument.Parse(uUtil.RemoveNamespaceFromXml(processVO.Document));
                        string digestValue = xDocSendProcess.FindElement("DigestValue").ValueOrDefault();
                        if (digestValue == digVal)
                        {
                            correctSendProcess = processVO;
                            break;
                        }
                    }
                }
                else
                {
                    xDocSendProcess = XDocument.Parse(uUtil.RemoveNamespaceFromXml(correctSendProcess.Document));
                }

                // With no digest match, a document-not-found message is queued and the prot is
                // ignored. No Cold or Forms process or status change follows.
                if (correctSendProcess == null)
                {
                    _changeAllowDelete = false;
                    _log.DebugFormat("Não foi encontrado na base processo de envio com o com DigestValue correspondente ao digVal da consulta para o documento {0}. Será integrado 999",
                        _processor.DocumentKey);

                    MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.documento_nao_encontrado_na_sefaz, StatusMessages.var, _sameTransactionMethods);
                    return;
                }

                // Cold and Forms sends are decided before the prot is applied, using the status
                // history read at the start.
                VerifyAndCreateColdAndFormsProcess(statusList, correctSendProcess, protMDFe);
                VerifyAndHandleProt(statusList, correctSendProcess, protMDFe, xDocSendProcess);

                if (((TorrelioMDFeJobVO)_processor.TorrelioJob).WaitPendingCancOrCloseEvents)
                {
                    // When the job waits for pending cancellation or closing events, an authorized
                    // document gets an MDF-e control record built from its send document.
                    var mdfeControl = MDFeControlHelper.GetMdfeControlFieldsFromXml(correctSendProcess.Document, correctSendProcess.LogDocId);
                    _log.Debug($"Adicionando registro de controle para o documento MDF-e com LogDocId {correctSendProcess.LogDocId} através do processo de ajuste");
                    _processor.MdfeControlService.Add(mdfeControl);
                }
            }
            else
            {
                _log.Debug("O protMDFe retornado não estava com o status de autorizado");
                if (((TorrelioMDFeJobVO)_processor.TorrelioJob).WaitPendingCancOrCloseEvents)
                {
                    // A non-authorized return removes the control record, using the send process's
                    // log document when one is known and the processor's otherwise.
                    _processor.MdfeControlService.Remove(correctSendProcess != null ? correctSendProcess.LogDocId : _processor.LogDocID);
                }
            }
        }

        /// <summary>
        /// Decides the post-authorization outputs for each connection in the job's link group. A
        /// Cold connection gets an authorization send unless Cold already holds a final status. A
        /// Forms connection gets a print process unless the document was already printed or
        /// printing is suppressed in ExtraDoc.
        /// </summary>
        private void VerifyAndCreateColdAndFormsProcess(List<LogDocumentStatusEnum> statusList, NewProcessVO correctSendProcess, XDocument protMDFe)
        {
            // Set when ExtraDoc carries BloquearImpressao or NaoImprimirDocumento. When true, no
            // Forms process is created.
            bool hasPrint = false;
            if (!string.IsNullOrEmpty(correctSendProcess.ExtraDoc))
            {
                if (correctSendProcess.ExtraDoc.Contains("<BloquearImpressao"))
                {
                    // The print-blocked status is written immediately, not through the transaction
                    // list.
                    MessagesManager.InsertLogMessageAndStatus(correctSendProcess.ProcessID,
                        correctSendProcess.LogDocId, LogDocumentStatusEnum.PrintBlockedByERP,
                        JalvaTec.eFormsMessages.Messages.impressao_bloqueada, StatusMessages.Sucesso);
                    hasPrint = true;
                    _log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", correctSendProcess.DocumentKey);
                }

                if (correctSendProcess.ExtraDoc.InvariantContains("<NaoImprimirDocumento"))
                {
                    hasPrint = true;
                }
            }

            #region OUTPUT CONN

            if (_processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO &&
                ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (var outputConn in ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (outputConn.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold:
                            _coldService.ConnectionData =
                                OutputConnectionManager.Instance.GetOutputConnection(
                                    outputConn.OutputConnection.id) as ColdConnectionVO;
                            // Cold keys the document as MDFe followed by the document key without
                            // its prefix.
                            var docStatus =
                                _coldService.GetDocumentStatus(
                                    $"MDFe{_processor.DocumentKey.RemoveDocumentKeyPrefix()}",
                                    ((ColdConnectionVO)outputConn.OutputConnection).tablename);

                            // Cold statuses 100, 101 and 132 count as final, so no new
                            // authorization is sent to that connection.
                            if (docStatus == 100 || docStatus == 101 || docStatus == 132)
                            {
                                _log.DebugFormat(
                                    "O documento {0} já possui um status final no Cold então não será gerado um processo de envio Cold.",
                                    _processor.DocumentKey);
                            }
                            else
                            {
                                _changeAllowDelete = false;
                                CreateColdAuthProcess(protMDFe.ToString(), outputConn.OutputConnection as ColdConnectionVO, correctSendProcess, ProcessorEnum.ColdSend);
                            }
                            break;
                        case OutputConnectionType.Form:
                            // Printing is skipped if the history holds Printed or
                            // PrintedInMDFeContingency, as the array overload of Contains decides.
                            if (!statusList.Contains(new[]
                            {
                                LogDocumentStatusEnum.Printed, LogDocumentStatusEnum.PrintedInMDFeContingency
                            }) && !hasPrint)
                            {
                                CreateFormsAuthProcess(correctSendProcess, protMDFe.ToString(), outputConn.OutputConnection as FormConnectionVO);
                            }

                            break;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Builds a Forms processor for the authorized send process and, when the chosen connection
        /// prints and a processor is built, adds a FormsSend process and records the pair for
        /// queuing.
        /// </summary>
        private void CreateFormsAuthProcess(NewProcessVO correctSendProcess, string autXml, FormConnectionVO formsConnection)
        {
            // The processor VO starts from this adjust processor and takes the send process's
            // document, ExtraDoc, file name and ids.
            ProcessorVO processorVO = ReceiveManager.GetProcessorVO(this);
            processorVO.eAutXml = autXml;
            processorVO.eXml = correctSendProcess.Document;
            processorVO.ExtraDoc = correctSendProcess.ExtraDoc;
            processorVO.InputFileName = correctSendProcess.InputFileName;
            processorVO.RegistryProcessID = correctSendProcess.RegistryProcessID;
            processorVO.ProcessDataID = correctSendProcess.ProcessDataID;

            // A Forms connection selected by ExtraDoc takes precedence, and the job's connection
            // is used otherwise.
            var dynamicOutput = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(processorVO.ExtraDoc);
            if (dynamicOutput == null)
            {
                dynamicOutput = formsConnection;
            }

            // A connection with Print off gets no process at all.
            if (dynamicOutput.Print)
            {
                string protDocObject = string.Empty;
                FormsProcessorVO formsProcessorVO =
                    ReceiveManager.GetFormsProcessorVO(processorVO, dynamicOutput, ref protDocObject, true, _processor.TpEmis.IsIn("2"));
                if (formsProcessorVO != null)
                {
                    NewProcessVO newProcess = ReceiveManager.GetNewProcessVO(dynamicOutput, ProcessorEnum.FormsSend, processorVO);
                    // The printer id is set only when the Forms processor resolved one above 0.
                    if (formsProcessorVO.PrinterId > 0) newProcess.PrinterID = formsProcessorVO.PrinterId;

                    _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                    _coldAndFormsProcessDic[formsProcessorVO] = newProcess;
                }
            }
        }

        #region COLD
        /// <summary>
        /// Cria um processo de envio para o Cold
        /// </summary>
        /// <param name="autXml"></param>
        /// <param name="connectionCold"></param>
        /// <param name="sendProcess"></param>
        /// <param name="coldKindProcessor">ColdSend ou ColdSendFiscalDocument</param>
        private void CreateColdAuthProcess(string autXml, ColdConnectionVO connectionCold,
            NewProcessVO sendProcess, ProcessorEnum coldKindProcessor)
        {
            // The Cold processor starts from this adjust processor's VO and carries the send
            // document, the prot and the send process ids.
            ProcessorVO processorVO = ReceiveManager.GetProcessorVO(this);
            processorVO.eAutXml = autXml;
            processorVO.eXml = sendProcess.Document;
            // An empty ExtraDoc is passed to Cold as null.
            processorVO.ExtraDoc = !string.IsNullOrEmpty(sendProcess.ExtraDoc) ? sendProcess.ExtraDoc : null;
            processorVO.InputFileName = sendProcess.InputFileName;
            processorVO.RegistryProcessID = sendProcess.RegistryProcessID;
            processorVO.ProcessDataID = sendProcess.ProcessDataID;

            string documentRetorno = null;
            ColdProcessorVO coldProcessor = ReceiveManager.GetColdProcessorVO(processorVO, connectionCold,
                ref documentRetorno);

            NewProcessVO newProcess = ReceiveManager.GetNewProcessVO(connectionCold, coldKindProcessor, coldProcessor);
            
            // Process copies the new row's ids onto this Cold processor before queuing it.
            _coldAndFormsProcessDic[coldProcessor] = newProcess;
            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
        }
        #endregion
        /// <summary>
        /// Applies an authorization the base doesn't record yet. It queues repository files, saves
        /// the prot on the send process, and adds B2B, statistics, the Authorized status, an ERP
        /// integration and the AutomaticallyUpdated message. A history that already holds
        /// Authorized or AuthorizedOutOfDate only logs.
        /// </summary>
        private void VerifyAndHandleProt(List<LogDocumentStatusEnum> statusList,
            NewProcessVO correctSendProcess, XDocument protMDFe, XDocument xDocSendProcess)
        {
            if (statusList.Contains(new[] { LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.AuthorizedOutOfDate }))
            {
                _log.DebugFormat("O documento {0} já está autorizado na base de processamento.", _processor.DocumentKey);
            }
            else
            {
                // Marks the status as changed, so ProcessReturn skips the final-status consult.
                _updatedStatus = true;
                string document = xDocSendProcess.FindElement("MDFe").ToString();
                // Files are named from the document key: key-mdfe.xml, key-extradoc.xml when
                // ExtraDoc isn't empty, and key-aut.xml.
                string fileName = _processor.DocumentKey + "-mdfe.xml";
                Repository.AddWriteFileMethod(document, fileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);
                correctSendProcess.AutXml = protMDFe.ToString();
                // The send process is saved through the transaction list with the prot as its
                // authorization XML.
                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, correctSendProcess));
                if (!string.IsNullOrEmpty(correctSendProcess.ExtraDoc))
                {
                    fileName = _processor.DocumentKey + "-extradoc.xml";
                    Repository.AddWriteFileMethod(correctSendProcess.ExtraDoc, fileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);
                }

                fileName = _processor.DocumentKey + "-aut.xml";
                Repository.AddWriteFileMethod(protMDFe.ToString(), fileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);

                B2BHelper.CreateB2BProcess(correctSendProcess.Document, correctSendProcess.ExtraDoc, correctSendProcess, false, _sameTransactionMethods, _log);
                
                StatisticsItemVO statsVO = new StatisticsItemVO(correctSendProcess.Document, _processor.DocumentKey, StatisticsStatus.Authorized, false, StatisticsDocumentType.Saida, _processor.TorrelioJob, _connection.AmbientType);
                
                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statsVO));
                MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, _processor.LogDocID,
                    LogDocumentStatusEnum.Authorized, MessageFactoryType.aut, StatusMessages.Sucesso, 100,
                    _sameTransactionMethods);
                
                CreateIntegration(ProcessorEnum.IntegrationSendFromSendProcessRetXml, correctSendProcess);
                MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.AutomaticallyUpdated, MessageFactoryType.autorizada_pelo_ajuste, StatusMessages.Sucesso, 100, JalvaTec.eFormsMessages.Messages.documento_atualizado_pelo_ajuste.GetHashCode(), _sameTransactionMethods, null, MessageType.NFe);
            }
        }
        #endregion

        /// <summary>
        /// Uses the dedicated adjust queue when the queue manager has one and the general queue
        /// otherwise.
        /// </summary>
        private void Enqueue()
        {
            if (_processor.QueueManager.AdjustQueue != null)
                _processor.QueueManager.AdjustQueue.Enqueue(this);
            else
                _processor.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// Used when no log document or no send process exists. It queues a rule-24 integration
        /// without a base process, runs the DAO list, then finalizes.
        /// </summary>
        private void FinalizeWithNoSendDocumentAdjust()
        {
            CreateIntegration(ProcessorEnum.IntegrationSendRule24, null);
            _processor.ProcessService.InvokeDAOMethods(_sameTransactionMethods);
            FinalizeProcess();
        }

        /// <summary>
        /// Efetua o encerramento do processo
        /// </summary>
        private void FinalizeProcess()
        {
            // Both statuses are written directly, before the queued DAO calls run.
            _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
            _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
            _processor.ProcessService.InvokeDAOMethods(_sameTransactionMethods);
        }

        /// <summary>
        /// Used when the return can't be obtained or counts as absent. The first send process gets
        /// SpecificCStatForIntegration 999 and an integration before finalizing.
        /// </summary>
        private void FinalizeWithNoReturnSefazAdjust(NewProcessVO sendProcess)
        {
            _log.DebugFormat("Não foi possível obter retorno do WS de consulta para o documento {0}", _processor.DocumentKey);
            MessagesManager.AddLogStatus(sendProcess.ProcessID, _processor.LogDocID,
                LogDocumentStatusEnum.SpecificCStatForIntegration, 999, _sameTransactionMethods);

            CreateIntegration(ProcessorEnum.IntegrationSendSpecificCStat, sendProcess);
            FinalizeProcess();
        }

        /// <summary>
        /// With a base process, the integration is created from the job and that process; with
        /// null, it is created from the adjust processor itself.
        /// </summary>
        private void CreateIntegration(ProcessorEnum integrationProcessType, NewProcessVO baseProcess)
        {
            if (baseProcess != null)
                ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, baseProcess, integrationProcessType,
                    _sameTransactionMethods, NewProcessStatus.NotProcessed);
            else
                ERPManager.CreateIntegrationProcess(_processor, integrationProcessType, _sameTransactionMethods, NewProcessStatus.NotProcessed);
        }

        /// <summary>
        /// Reads integrarStatusFinal from the adjust request XML. For example,
        /// &lt;integrarStatusFinal&gt;1&lt;/integrarStatusFinal&gt; gives true, while 0, an empty
        /// value or a missing element gives false.
        /// </summary>
        private bool NeedToIntegrateFinalStatus()
        {
            XDocument xDocAdjust = XDocument.Parse(_processor.eXml);
            string intFinalSt = xDocAdjust.FindElement("integrarStatusFinal").ValueOrDefault();

            return !string.IsNullOrEmpty(intFinalSt) && intFinalSt == "1";
        }


        /// <summary>
        /// Only MDFeException marks the process as Error. Other exceptions are ignored here, and a
        /// failure while setting the status is logged with the process id and input file.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is MDFeException)
            {
                try
                {
                    this._processorVO.ProcessService.SetProcessStatus(this._processorVO.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    string message =
                        string.Format("Erro no processo de recuperação do processo: {0} - arquivo: {1}", this._processorVO.ProcessID, this._processorVO.InputFileName);
                    _log.Error(message, e);
                }
            }
        }

        public string Name { get { return "MDFeAdjust"; } }
    }
}
