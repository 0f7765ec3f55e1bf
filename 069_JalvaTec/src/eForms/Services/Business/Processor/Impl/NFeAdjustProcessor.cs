/*
 * Reconciles one NFe's local processing records with the authorization, cancellation and event
 * data returned by a status lookup, either the SEFAZ web service or the doc search, and then
 * queues the follow-up work. Process throttles runs by LastExecution and calls AdjustNFe, which
 * finds the log document and its send processes, checks the licence and fetches the reply XML.
 * AdjustNFe then hands that reply to ProcessReturn, which branches into the protNFe, procEventoNFe
 * and retCancNFe handlers. Most of the handlers' work is deferred: DAO calls go to
 * _sameTransactionMethods, file writes to _writeRepositoryFilesMethods, and new Cold or Forms
 * processors to _coldAndFormsProcessDic. FinalizeProcess or the no-consult path runs the DAO
 * batch, after which Process writes the files and hands each queued Cold or Forms processor to its
 * queue. _updatedStatus and _changeAllowDelete carry decisions between handlers within a run.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.License.VO.Enum;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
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
    public partial class NFeAdjustProcessor : AbstractProcessor, IProcessor
    {
        #region Atributos

        #region Private

        /// <summary>
        /// Set to true by VerifyAndHandleProt, VerifyAndHandleRetCanc and the cancellation branch
        /// of VerifyAndHandleEvent when this run records a new final status. While true,
        /// ProcessReturn queues no NFeConsult and HandleColdProcessForProcessWithoutConsult flushes
        /// the DAO list. Nothing in this class sets it back to false.
        /// </summary>
        private bool _updatedStatus = false;

        /// <summary>
        /// The constructor's processor VO, cast to NFeProcessorVO. It gives access to
        /// LastExecution, TpEmis, DocSearchProtocol, the queue manager and the services used
        /// throughout.
        /// </summary>
        private NFeProcessorVO _processor;

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.Adjust);

        /// <summary>
        /// Resolved once per instance and shared by every Cold link. Its ConnectionData is
        /// reassigned to the current link's connection right before each GetEventsSummary or
        /// GetDocumentStatus call, so every call must follow such an assignment.
        /// </summary>
        private IColdService _coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);

        /// <summary>
        /// Used directly, not through the batched DAO list, to find, insert and update event rows.
        /// Its changes therefore take effect before the batch runs.
        /// </summary>
        private IEventService _eventService = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

        /// <summary>
        /// Loaded in AdjustNFe once the send process list is known to be non-empty. ProcessReturn
        /// and every handler below read its ambientType, id and Cab* values, so none of them may
        /// run before that assignment.
        /// </summary>
        private JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO _connection;

        /// <summary>
        /// Pending DAO calls collected by the handlers and run as one batch by InvokeDAOMethods.
        /// This happens in FinalizeProcess, FinalizeWithNoSendDocumentAdjust or
        /// HandleColdProcessForProcessWithoutConsult, and only the last of these clears the list.
        /// </summary>
        List<DAOMethodInvocationItem> _sameTransactionMethods = new List<DAOMethodInvocationItem>();

        /// <summary>
        /// Repository file writes (nfe, aut, den, can, extradoc, evt) queued by the handlers.
        /// Process passes this list to Repository.WriteFiles once AdjustNFe has returned.
        /// </summary>
        List<MethodInvocationItem> _writeRepositoryFilesMethods = new List<MethodInvocationItem>();

        /// <summary>
        /// Starts true and is only ever set to false. That happens when a Cold send process is
        /// queued, or when a returned protocol or cancellation cannot be matched to a local send or
        /// cancel process. ProcessReturn calls SetAllowDelete only while the flag is still true.
        /// </summary>
        private bool _changeAllowDelete = true;

        /// <summary>
        /// Maps each new Cold or Forms processor VO to the process row queued for it with
        /// AddProcess. Process clears it at the start of each run and, after AdjustNFe, copies the
        /// row's ProcessID and ProcessDataID onto the key. Because the VO is the key, adding the
        /// same VO twice keeps only the last row.
        /// </summary>
        private IDictionary<ProcessorVO, NewProcessVO> _coldAndFormsProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();

        #endregion

        #endregion

        #region Construtores

        /// <summary>
        /// The base constructor receives the VO, and the cast below throws InvalidCastException
        /// unless it is an NFeProcessorVO.
        /// </summary>
        public NFeAdjustProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            this._processor = (NFeProcessorVO)processorVO;
        }

        #endregion

        #region Implementação de IProcessor

        /// <summary>
        /// Processa o ajuste das NFes 
        /// </summary>
        public void Process()
        {
            // Any exception escaping the run ends the process as Error and the log document as
            // Finalized. This includes exceptions from Repository.WriteFiles or from processor
            // creation. The catch itself does not run the pending DAO calls.
            try
            {
                // LastExecution is reset to the current time before the work starts. A processor
                // that AdjustNFe puts back on the queue therefore comes back here with a short
                // interval.
                var time = DateTime.Now.Subtract(this._processor.LastExecution);

                // Strictly more than 15 seconds must have passed. With LastExecution 10 s ago, the
                // processor sleeps and goes back on the queue unchanged; at 20 s it runs. A
                // processor re-queued while waiting for a doc search answer therefore waits at
                // least 15 s between lookups.
                if (time.TotalSeconds > 15)
                {
                    /**Para cada ciclo, limpa os Dic de controle de geração de processo e faz a lógica abaixo**/
                    _coldAndFormsProcessDic.Clear();

                    // Atualiza o tempo para evitar erro de execução do processo no server
                    _processor.LastExecution = DateTime.Now;

                    this.AdjustNFe();

                    // Files are written after AdjustNFe in every branch, so all writes queued by
                    // the handlers go out together. On the early-return branches the list may hold
                    // nothing from this run.
                    Repository.WriteFiles(_writeRepositoryFilesMethods);

                    // Entries are only added inside ProcessReturn, which always ends in
                    // FinalizeProcess. The AddProcess calls for these rows have therefore been
                    // invoked before this loop copies their ids onto the processor VOs.
                    foreach (ProcessorVO key in _coldAndFormsProcessDic.Keys)
                    {
                        key.ProcessID = _coldAndFormsProcessDic[key].ProcessID;
                        key.ProcessDataID = _coldAndFormsProcessDic[key].ProcessDataID;
                        // The row's ProcessorType selects the concrete processor: ColdSend,
                        // ColdSendEvent, ColdSendCanc, ColdSendForbidden or FormsSend.
                        // FormsProcessorVO keys go to the Forms lot manager, and every other key
                        // goes to the Cold queue.
                        IProcessor processor = ProcessorFactory.Instance.CreateProcessor(_coldAndFormsProcessDic[key].ProcessorType, key);
                        if (key is FormsProcessorVO)
                            FormsLotManager.Instance.EnqueueProcessor(processor);
                        else
                            _processor.QueueManager.ColdQueue.Enqueue(processor);
                    }
                }
                else
                {
                    // The 10 ms pause slows the loop when the same throttled processor is dequeued
                    // again at once.
                    System.Threading.Thread.Sleep(10);
                    this.Enqueue();
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Ocorreu um erro ao processar ajuste, o processo será finalizado com erro. Ex: {0}", ex.Message);
                _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Error);
            }
        }

        /// <summary>
        /// Each early exit either finalizes the process itself or re-queues this processor, so a
        /// caller must not finalize again. When the reply is usable, the method passes it to
        /// ProcessReturn.
        /// </summary>
        private void AdjustNFe()
        {
            LogDocumentVO logDoc = null;
            // A LogDocID below 1 means the processor carries only a document key, so the lookup
            // uses the job id and that key. With neither an id nor a key, logDoc stays null and
            // the run ends as a document with no send.
            if (_processor.LogDocID < 1)
            {
                if (!String.IsNullOrEmpty(_processor.DocumentKey))
                    logDoc = _processor.LogDocumentService.FindLogDocumentByKey(_processor.TorrelioJob.id, _processor.DocumentKey);
            }
            else
            {
                logDoc = _processor.LogDocumentService.FindLogDocumentById(_processor.LogDocID);
            }

            if (logDoc == null)
            {
                _log.DebugFormat("Documento {0} não consta na base de processamento", _processor.DocumentKey);
                FinalizeWithNoSendDocumentAdjust();
                return;
            }
            else
            {
                // The key stored on the log document replaces the processor's key. File names,
                // CNPJ extraction and log lines below all use the stored key.
                _processor.DocumentKey = logDoc.DocumentKey;
            }

            // Every handler below reuses this list to see whether a status is already recorded.
            // Statuses added during the current run are not in it.
            List<LogDocumentStatusEnum> statusList = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
            if (statusList.Contains(LogDocumentStatusEnum.Nullify))
            {
                _log.Debug("O processo será finalizado pois este documento já possui o status de inutilizado.");
                //Verificação para evitar que quando o processo inutilizado entrar novamente pra ajuste, cai nesse if e não gere log duplicado de integration
                var inutProcess = _processor.ProcessService.GetProcess(_processor.ProcessService.GetProcessId(_processor.LogDocID, LogDocumentStatusEnum.Nullify));
                // The nullify process is looked up before the flag check. Its ProcessorType picks
                // the integration: NFeCancelOrInut yields
                // IntegrationCancelFromCanInuProcessRetXml, and any other type yields
                // IntegrationNullifyFromNullifyProcessRetXml. The integration is created only when
                // integrarStatusFinal is "1".
                if (this.NeedToIntegrateFinalStatus())
                {
                    ProcessorEnum integrationInutType = inutProcess.ProcessorType == ProcessorEnum.NFeCancelOrInut ? ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml : ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml;
                    this.CreateIntegration(integrationInutType, inutProcess);
                }
                this.FinalizeProcess();
                return;
            }


            // With no NFeSend process there is nothing to reconcile. The run ends with an
            // IntegrationSendRule24 integration built from the processor itself.
            var sendProcessList = _processor.ProcessService.GetProcessList(_processor.LogDocID, ProcessorEnum.NFeSend);
            if (sendProcessList.Count == 0)
            {
                _log.DebugFormat("Documento {0} não possui processo de envio na base de processamento", _processor.DocumentKey);
                this.FinalizeWithNoSendDocumentAdjust();
                return;
            }

            _connection = ProcessorHelper.GetNFeConnection(_processor);

            // The licence check below is made against the emitter CNPJ taken from the document
            // key, and it runs only when ambientType is 1. A failed check finalizes the process
            // without any lookup, running whatever VerifyLicense added to the DAO list.
            var cnpjEmit = uUtil.GetCNPJFromDocumentKey(_processor.DocumentKey);

            //License
            if (_connection.ambientType == 1)
            {
                if (!VerifyLicense(_processor, cnpjEmit, ProductCode.NFe, _sameTransactionMethods))
                {
                    this.FinalizeProcess();
                    return;
                }
            }

            string autXml;
            //busca autorização de uso

            try
            {
                // Doc search mode spreads the lookup over several runs. With no protocol yet, a
                // request is created and the processor re-queued. With a protocol, the reply is
                // polled and the processor re-queued while it is empty. A reply containing cStat
                // 000 ends like a missing reply, with a 999 integration on the first send process.
                // Without doc search, the web service is queried directly.
                if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                    {
                        autXml = WSNFeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                        if (string.IsNullOrEmpty(autXml))
                        {
                            Enqueue();
                            return;
                        }
                        else if(autXml.Contains("<cStat>000</cStat>"))
                        {
                            FinalizeWithNoReturnSefazAdjust(sendProcessList[0]);
                            return;
                        }
                    }
                    else
                    {
                        WSNFeManager.CreateRequestToDocSearch(this._processor);
                        Enqueue();
                        return;
                    }
                }
                else
                {
                    autXml = WSNFeManager.GetAutXml(_processor.DocumentKey, this, _connection);
                }
            }
            catch (Exception ex)
            {
                // A communication failure is not retried. The process ends with the same 999
                // integration used when the service returns nothing.
                _log.ErrorFormat("Ocorreu um erro ao se comunicar com o WebService. Ex: " + ex.Message);
                _log.DebugFormat("Finalizando processo por instabilidade do WebServcice");
                this.FinalizeWithNoReturnSefazAdjust(sendProcessList[0]);
                return;
            }

            if (String.IsNullOrEmpty(autXml))
            {
                this.FinalizeWithNoReturnSefazAdjust(sendProcessList[0]);
                return;
            }

            this.ProcessReturn(autXml, statusList, sendProcessList);
        }


        /// <summary>
        /// The three reply parts are handled in a fixed order. The protocol comes first, because it
        /// may find correctSendProcess by digest. The events come next, because they need that
        /// process, and the cancellation comes last. Allow-delete, the optional consult, the DAO
        /// flush and finalization follow in that order.
        /// </summary>
        private void ProcessReturn(string autXml, List<LogDocumentStatusEnum> statusList, IList<NewProcessVO> sendProcessList)
        {
            NewProcessVO correctSendProcess = null;
            // The RealizandoProcessoDeAjuste message is logged on the first send process of the
            // list, whatever process is matched later.
            MessagesManager.AddLogMessage(sendProcessList[0].ProcessID, _processor.LogDocID, JalvaTec.eFormsMessages.Messages.RealizandoProcessoDeAjuste, JalvaTec.eFormsMessages.StatusMessages.Informativo, _sameTransactionMethods);

            var xmlRetorno = XDocument.Parse(autXml);
            // The null-conditional call keeps a reply without protNFe from throwing; protNFe then
            // stays null and its handler is skipped.
            var protNFe = xmlRetorno.FindElement("protNFe")?.FindChild("infProt");
            var retCancNFe = xmlRetorno.FindElement("retCancNFe");
            IEnumerable<XElement> procEventNFeList = xmlRetorno.FindElements("procEventoNFe");

            // If the status check for Authorized and Forbidden passes, the send process tied to
            // that status is loaded, Authorized first with Forbidden as fallback. Otherwise
            // correctSendProcess stays null for HandleProtNFeReturn to find by digest.
            if (statusList.Contains(LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Forbidden))
            {
                correctSendProcess = _processor.ProcessService.GetProcess(_processor.LogDocID, ProcessorEnum.NFeSend, LogDocumentStatusEnum.Authorized) ??
                    _processor.ProcessService.GetProcess(_processor.LogDocID, ProcessorEnum.NFeSend, LogDocumentStatusEnum.Forbidden);
            }

            if (protNFe != null)
            {
                // infProt is re-parsed without namespaces. Later FindElement calls and the XML
                // stored as AutXml therefore carry no namespace.
                XDocument xDocSendProcess = XDocument.Parse(protNFe.ToString().RemoveNamespaceFromXml());
                HandleProtNFeReturn(sendProcessList, statusList, xDocSendProcess, ref correctSendProcess);
            }

            // Events are handled only once a send process is known. New event rows and the CCe
            // extradoc take that process's LogDocId and RegistryProcessID.
            if (correctSendProcess != null && procEventNFeList.Any())
            {
                HandleProcEventoReturn(correctSendProcess, procEventNFeList);
            }
            if (retCancNFe != null)
            {
                HandleRetCancNFe(correctSendProcess, statusList, retCancNFe);
            }


            // With neither a protocol nor a cancellation in the reply, the reply's root cStat is
            // recorded as SpecificCStatForIntegration on the first send process. An
            // IntegrationSendSpecificCStat integration is then created on that same process.
            if (protNFe == null && retCancNFe == null)
            {
                //Integrar 999 - Intuitivamente achamos que o cStat unico que pode estar chegando sem protNFe e retCancNFe é o 999
                _log.DebugFormat("Documento {0} não está autorizado, cancelado e nem denegado na SEFAZ", _processor.DocumentKey);
                MessagesManager.AddLogStatus(sendProcessList[0].ProcessID, _processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, Convert.ToInt32(xmlRetorno.FindElement("cStat").ValueOrDefault()), _sameTransactionMethods);
                CreateIntegration(ProcessorEnum.IntegrationSendSpecificCStat, sendProcessList[0]);
            }

            if (_changeAllowDelete)
            {
                _processor.LogDocumentService.SetAllowDelete(_processor.LogDocID, _changeAllowDelete);
            }

            // A consult is queued only when nothing in this run changed the final status and the
            // document asks for final-status integration.
            if (!_updatedStatus && NeedToIntegrateFinalStatus())
            {
                ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", _sameTransactionMethods);
            }

            HandleColdProcessForProcessWithoutConsult();

            FinalizeProcess();
        }


        /// <summary>
        /// Each returned procEventoNFe is matched against the local event rows of the same kind and
        /// sequence number, which are then inserted, corrected or left as they are. Cold copies are
        /// then queued, and for tpEvento 110110 the CCe extradoc print as well.
        /// </summary>
        private void HandleProcEventoReturn(NewProcessVO correctSendProcess, IEnumerable<XElement> procEventNFeList)
        {
            foreach (XElement procEvento in procEventNFeList)
            {
                // This namespace-free copy of the event is used only for the DigestValue
                // comparison further down.
                XDocument procEventoXDoc = XDocument.Parse(procEvento.ToString().RemoveNamespaceFromXml());
                var evento = procEvento.FindChild("evento");
                var infEvento = evento.FindChild("infEvento");
                var infEventoRet = procEvento.FindChild("retEvento").FindChild("infEvento");
                var tpEvento = infEvento.FindChild("tpEvento").ValueOrDefault();
                var nSeqEvento = infEvento.FindChild("nSeqEvento").ValueOrDefault();
                var cStat = infEventoRet.FindChild("cStat").ValueOrDefault();
                var nProt = infEventoRet.FindChild("nProt").ValueOrDefault();
                EventsVO correctEvent = null;
                NewProcessVO eventProcess = null;
                bool updateOrInstertEvent = false;
                EventEnum eventKind = EventsHelper.GetEventTypeByTpEventoCode(tpEvento);

                // Only events whose kind is the enum's default value, EPEC or cancellation go
                // further. Every other kind is skipped before any database work.
                if (!eventKind.IsEqualsAny(default(EventEnum), EventEnum.NFeEPEC, EventEnum.NFeCanc))
                {
                    continue;
                }

                // Rows are looked up by log document, event kind and nSeqEvento. Convert.ToInt16
                // throws FormatException on a non-numeric sequence.
                var events = _eventService.FindEvents(_processor.LogDocID, eventKind, Convert.ToInt16(nSeqEvento));
                // When there is no local row, CreateEvent inserts both a process row and the event
                // row at once, outside the DAO batch. The new event is then always passed on for
                // update.
                if (events.Count == 0)
                {
                    correctEvent = CreateEvent(correctSendProcess, evento, infEvento, infEventoRet, nSeqEvento, cStat, nProt, eventKind, eventProcess);
                    updateOrInstertEvent = true;
                }
                else
                {
                    // A stored row whose CStat is 135, 136 or 155 is taken as already final. It
                    // becomes correctEvent, updateOrInstertEvent stays false, and nothing is
                    // rewritten. Digest matching is tried only when no row has one of these
                    // values.
                    correctEvent = events.FirstOrDefault(x => x.CStat.ToString().IsIn("135", "136", "155"));
                    if (correctEvent == null)
                    {
                        // Each candidate's stored document is loaded, and its DigestValue is
                        // compared with the returned event's. The first equal pair wins.
                        foreach (var eventItem in events)
                        {
                            var documentLegacy = _processor.ProcessService.GetDocumentLegacyFromProcessData(eventItem.ProcessDataID);
                            var eventItemDoc = XDocument.Parse(documentLegacy.RemoveNamespaceFromXml());
                            var digestValueEventItem = eventItemDoc.FindElement("DigestValue").ValueOrDefault();
                            var digestValueCurrentEvent = procEventoXDoc.FindElement("DigestValue").ValueOrDefault();
                            if (digestValueEventItem == digestValueCurrentEvent)
                            {
                                correctEvent = eventItem;
                                break;
                            }
                        }

                        // Without a digest match, the last row returned by FindEvents is reused:
                        // its process data is overwritten with the returned evento and infEvento
                        // under NFeCancelEvent. A digest match only stores the returned infEvento
                        // as that row's return XML.
                        if (correctEvent == null)
                        {
                            _log.DebugFormat("Evento de {0} não foi encontrado na base de processamento, será substituído no último evento.", eventKind.GetDescription());
                            correctEvent = events.Last();
                            var wrongEventProcess = new NewProcessVO();
                            wrongEventProcess.ProcessorType = ProcessorEnum.NFeCancelEvent;
                            wrongEventProcess.ProcessDataID = correctEvent.ProcessDataID;
                            wrongEventProcess.Document = evento.ToString();
                            wrongEventProcess.AutXml = infEventoRet.ToString();
                            _processor.ProcessService.SetProcessData(wrongEventProcess);
                        }
                        else
                        {
                            _processor.ProcessService.SetProcessDataRetXml(_processor.TorrelioJob.id, correctEvent.ProcessDataID, infEventoRet.ToString());
                        }

                        updateOrInstertEvent = true;
                    }
                }

                // The inner GetProcess turns the event's processor type and ProcessDataID into a
                // process id, and the outer call loads that process. eventProcess is always read
                // here, because the object CreateEvent builds is not handed back to this method.
                eventProcess = _processor.ProcessService.GetProcess(_processor.ProcessService.GetProcess(EventsHelper.GetEventProcessorTypeByEventType(eventKind), correctEvent.ProcessDataID));

                if (updateOrInstertEvent)
                {
                    // cStat and nProt are converted again from the returned strings, so
                    // non-numeric values throw FormatException.
                    VerifyAndHandleEvent(correctEvent, eventProcess, procEvento, nSeqEvento, Convert.ToInt16(cStat), Convert.ToInt64(nProt), eventKind);
                }
                else
                {
                    _log.DebugFormat("Documento {0} já encontra-se atualizado na base de processamento.", _processor.DocumentKey);
                }

                //Cold
                CreateEventsColdProcess(correctEvent, eventProcess, procEvento, eventKind, tpEvento);

                //Evento CCe gera extra doc
                if (tpEvento == "110110")
                {
                    // correctSendProcess cannot be null here, since ProcessReturn calls this
                    // method only when it is set.
                    this.CreateExtraDocColdProcess(correctSendProcess.LogDocId, correctSendProcess, procEvento);
                }

            }
        }

        /// <summary>
        /// Appends the returned CCe to the authorized send process's extradoc and, when the job has
        /// output links, queues Forms print and Cold send processes for it. This runs only when the
        /// job is a TorrelioNfeJobVO with PrintCCe set and some formulary prints EVTCCE; for any
        /// other job type the cast throws.
        /// </summary>
        private void CreateExtraDocColdProcess(long logDocid, NewProcessVO correctSendProcess, XElement procEvento)
        {
            if (((TorrelioNfeJobVO)this._processor.TorrelioJob).PrintCCe && this.HasCCeFormulary())
            {
                var baseProcess = ProcessorData.ProcessService.GetProcess(logDocid, ProcessorEnum.NFeSend, LogDocumentStatusEnum.Authorized);
                if (baseProcess != null)
                {
                    // The ProcessorData values set here are read by UpdateExtraDoc. ExtraDoc wraps
                    // the converted event in <documentos> so that UpdateExtraDoc can splice it
                    // into the stored extradoc.
                    ProcessorData.eXml = baseProcess.Document;
                    ProcessorData.eAutXml = baseProcess.AutXml;
                    ProcessorData.ExtraDoc = "<documentos>" + HelperXml.CreateXmlExtraDocFromProcEventNFe(procEvento.ToString()) + "</documentos>";
                    UpdateExtraDoc(_sameTransactionMethods, baseProcess);
                }

                if (this._processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                {
                    // Starts true. An FSDA print block, logged at once through its own DAO list,
                    // or a PrintBlockedByERP status turns it false. False skips Forms links only;
                    // Cold links are always processed.
                    bool hasEFormsPrint = true;
                    if (!FSDAPrintBlockerManager.Instance.CanPrint(this._processor.TorrelioJob.id))
                    {
                        var methodInvocationItens = new List<DAOMethodInvocationItem>();
                        MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, correctSendProcess.LogDocId, LogDocumentStatusEnum.FSDAPrintBlocked, JalvaTec.eFormsMessages.Messages.ImpressaoAutomaticaFSDABloqueada, JalvaTec.eFormsMessages.StatusMessages.Sucesso, methodInvocationItens);
                        hasEFormsPrint = false;
                        _processor.ProcessService.InvokeDAOMethods(methodInvocationItens);
                    }

                    if (_processor.LogDocumentService.HasStatus(logDocid, LogDocumentStatusEnum.PrintBlockedByERP))
                    {
                        _log.DebugFormat("O extradoc do documento {0} não será impresso pois possui o status de Impressão Bloqueada pelo ERP", _processor.DocumentKey);
                        hasEFormsPrint = false;
                    }

                    // serial is shared by reference across all links, taken in ConnectionType
                    // order. Whatever one ReceiveManager call leaves in it is passed to the next
                    // link.
                    string serial = string.Empty;
                    foreach (var item in ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.OrderBy(x => x.OutputConnection.ConnectionType))
                    {
                        switch (item.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Form:
                                {
                                    if (!hasEFormsPrint)
                                        break;

                                    var formsConn = (FormConnectionVO)item.OutputConnection;
                                    if (formsConn.Print)
                                    {
                                        var formProcessorAut = ReceiveManager.GetFormsProcessorVO(this, (OutputConnectionVO)formsConn, ref serial);
                                        if (baseProcess != null)
                                        {
                                            // The serial stripped here also carries over through
                                            // the shared ref to any Cold link that comes later in
                                            // the order.
                                            serial = serial.RemoveDanfeFormulary().RemoveDanfeInfoFromCceXmlData();
                                        }
                                        if (formProcessorAut != null)
                                        {
                                            formProcessorAut.XmlData = serial;
                                            var newProcess = ReceiveManager.GetNewProcessVO(formsConn, ProcessorEnum.FormsSend, this);

                                            // A PrinterId of zero or less leaves PrinterID as
                                            // GetNewProcessVO set it.
                                            if (formProcessorAut.PrinterId > 0)
                                                newProcess.PrinterID = formProcessorAut.PrinterId;

                                            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                                            _coldAndFormsProcessDic[formProcessorAut] = newProcess;
                                        }
                                    }
                                    break;
                                }

                            case OutputConnectionType.Cold:
                                {
                                    // The Cold processor is built with the extra true flag and the
                                    // current serial. Its row is queued even when Forms printing
                                    // was blocked.
                                    var coldProcessorAut = ReceiveManager.GetColdProcessorVO(this, (OutputConnectionVO)item.OutputConnection, ref serial, true);
                                    var correctEventProcess = ReceiveManager.GetNewProcessVO((OutputConnectionVO)item.OutputConnection, ProcessorEnum.ColdSend, coldProcessorAut);
                                    _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, correctEventProcess));
                                    _coldAndFormsProcessDic[coldProcessorAut] = correctEventProcess;
                                    break;
                                }
                        }
                    }
                }
            }
        }

        #region UpdateExtradoc

        /// <summary>
        /// Merges ProcessorData.ExtraDoc, a &lt;documentos&gt; block, into the process's extradoc
        /// and queues SetProcessData. An empty extradoc is replaced by the block wrapped in
        /// &lt;extradoc&gt;. An extradoc without &lt;documentos&gt; gets the block inserted before
        /// &lt;/extradoc&gt;. Otherwise the existing document list is edited as below.
        /// </summary>
        private void UpdateExtraDoc(List<DAOMethodInvocationItem> sameTransactionMethods, NewProcessVO process)
        {
            if (string.IsNullOrEmpty(process.ExtraDoc))
                process.ExtraDoc = "<extradoc>" + ProcessorData.ExtraDoc + "</extradoc>";
            
            else if (!process.ExtraDoc.Contains("<documentos>"))
                process.ExtraDoc = process.ExtraDoc.Replace("</extradoc>", ProcessorData.ExtraDoc + "</extradoc>");
            else
            {
                XDocument authorizedExtraDoc = XDocument.Parse(process.ExtraDoc);
                var documents = authorizedExtraDoc.FindElement("documentos").FindChildren("documento");
                var documentsToRemove = new List<XNode>();
                // Every stored EVTCCE document whose EVENTO_NSEQEVENTO is at most the incoming
                // sequence is dropped. For example, stored sequences 1, 2 and 3 with an incoming 2
                // drop 1 and 2 and keep 3. Non-CCe documents are never removed.
                int sendCce = Convert.ToInt32(HelperXml.GetTagValue(ProcessorData.ExtraDoc, "EVENTO_NSEQEVENTO"));
                foreach (var document in documents)
                {
                    var formularyTag = HelperXml.GetTagValue(document.ToString(), "formulario");
                    if (formularyTag == "EVTCCE")
                    {
                        int authorizedCce = Convert.ToInt32(HelperXml.GetTagValue(document.ToString(), "EVENTO_NSEQEVENTO"));
                        if (sendCce >= authorizedCce)
                            documentsToRemove.Add(document);
                    }
                }
                // The XDocument is serialized back only when something was removed, so an
                // untouched extradoc keeps its original text.
                if (documentsToRemove.Count > 0)
                {
                    documentsToRemove.ForEach(n => n.Remove());
                    process.ExtraDoc = authorizedExtraDoc.ToString();
                }

                // Removing every child leaves "<documentos />". That is rewritten as a lone
                // "</documentos>", which the incoming block, opening tag included, then replaces.
                // Otherwise the old closing tag is replaced by the block minus its opening tag, so
                // the block's own </documentos> closes the list.
                if (process.ExtraDoc.Contains("<documentos />"))
                {
                    process.ExtraDoc = process.ExtraDoc.Replace("<documentos />", "</documentos>").Replace("</documentos>", ProcessorData.ExtraDoc);
                }
                else
                    process.ExtraDoc = process.ExtraDoc.Replace("</documentos>", ProcessorData.ExtraDoc.Replace("<documentos>", ""));
            }

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessData, process));
        }

        #endregion

        /// <summary>
        /// True when any job formulary has InitialTag EVTCCE and NotPrint false. Each formulary is
        /// cast to FormularyDefault, which throws for any other type.
        /// </summary>
        private bool HasCCeFormulary()
        {
            var hasCCe = false;
            foreach (var formulary in _processor.TorrelioJob.Formulary)
            {
                if (((FormularyDefault)formulary).InitialTag == "EVTCCE" && !((FormularyDefault)formulary).NotPrint)
                {
                    hasCCe = true;
                    break;
                }
            }
            return hasCCe;
        }

        /// <summary>
        /// Reads the events summary for the document from every Cold link first, then queues a
        /// ColdSendEvent process for each link whose table does not yet hold this event.
        /// </summary>
        private void CreateEventsColdProcess(EventsVO correctEvent, NewProcessVO eventProcess, XElement procEvento, EventEnum eventKind, string tpEvento)
        {
            Dictionary<ColdConnectionVO, DataSet> coldDsDictionary = new Dictionary<ColdConnectionVO, DataSet>();
            if (this._processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (var item in ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (item.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold:
                            // ConnectionData must point at this link's connection before the
                            // query, because one service instance serves every link.
                            _coldService.ConnectionData = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(item.OutputConnection.id);
                            var ds = _coldService.GetEventsSummary(((ColdConnectionVO)item.OutputConnection).tablename, new List<string>() { _processor.DocumentKey });
                            coldDsDictionary.Add(item.OutputConnection as ColdConnectionVO, ds);
                            break;
                    }
                }
            }
            foreach (var connectionAndEvents in coldDsDictionary)
            {
                var id = procEvento.FindChild("evento").FindChild("infEvento").FindAttribute("Id").ValueOrDefault();
                // Only cancellation, CCe, EPEC and the four NFeOperation* kinds go to Cold. The
                // test compares tpEvento codes, not EventEnum values.
                if (!tpEvento.IsIn(EventsHelper.GetTpEventoCode(EventEnum.NFeCanc), EventsHelper.GetTpEventoCode(EventEnum.NFeCCe), EventsHelper.GetTpEventoCode(EventEnum.NFeEPEC), EventsHelper.GetTpEventoCode(EventEnum.NFeOperationConfirm), EventsHelper.GetTpEventoCode(EventEnum.NFeOperationKnowledge), EventsHelper.GetTpEventoCode(EventEnum.NFeOperationUnknown), EventsHelper.GetTpEventoCode(EventEnum.NFeOperationNotConfirmed)))
                {
                    this._log.DebugFormat("TpEvento {0} não será enviado para o Cold", tpEvento);
                    continue;
                }

                if (EventIsInCold(connectionAndEvents, id, tpEvento))
                    continue;

                // Queueing a Cold event process stops the allow-delete update at the end of
                // ProcessReturn.
                _changeAllowDelete = false;
                _log.DebugFormat("Gerando processo de envio para Cold do evento de {0}", eventKind.GetDescription());
                CreateColdEventProcess(connectionAndEvents, procEvento, eventKind, correctEvent, eventProcess);
            }
        }

        /// <summary>
        /// Rebuilds an event Id for each row from IDE_ID, NSEQ and TPEVENTO through
        /// GetEventIdAttribute, and compares it with the returned event's Id. Only the DataSet's
        /// first table is read, and an empty table means the event is not in Cold.
        /// </summary>
        private bool EventIsInCold(KeyValuePair<ColdConnectionVO, DataSet> connectionAndEvents, string idEvento, string tpEvento)
        {
            foreach (DataRow row in connectionAndEvents.Value.Tables[0].Rows)
            {
                var idFieldName = Convert.ToString(row["IDE_ID"]);
                var nSeqFieldName = Convert.ToInt16(row["NSEQ"]);
                var eventKind = (EventEnum)Convert.ToInt16(row["TPEVENTO"]);
                var attributeValue = EventsHelper.GetEventIdAttribute(eventKind, idFieldName, nSeqFieldName);
                if (attributeValue == idEvento)
                {
                    _log.DebugFormat("O evento com TpEvento {0} e sequencial {1} já está no Cold", tpEvento, nSeqFieldName);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The EventProcessorVO takes the returned procEventoNFe as eXml together with the event id
        /// and sequence, while the row is built from _processor as ColdSendEvent. Process later
        /// copies the row's ids onto this VO.
        /// </summary>
        private void CreateColdEventProcess(KeyValuePair<ColdConnectionVO, DataSet> connectionAndEvents, XElement procEvento, EventEnum eventKind, EventsVO eventsvo, NewProcessVO eventProcess)
        {
            EventProcessorVO processor = new EventProcessorVO()
            {
                eXml = procEvento.ToString(),
                RegistryProcessID = eventProcess.RegistryProcessID,
                OutputConnection = connectionAndEvents.Key,
                LogDocID = eventProcess.LogDocId,
                QueueManager = this._processor.QueueManager,
                DocumentKey = _processor.DocumentKey,
                TorrelioJob = _processor.TorrelioJob,
                EventID = eventsvo.EventID,
                EventSequentialNumber = eventsvo.NSeq,
                EventType = eventKind
            };

            NewProcessVO correctEventProcess = ReceiveManager.GetNewProcessVO(connectionAndEvents.Key, ProcessorEnum.ColdSendEvent, _processor);
            _coldAndFormsProcessDic[processor] = correctEventProcess;
            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, correctEventProcess));
        }

        /// <summary>
        /// Writes the returned status onto the event, queues B2B, file, integration and status work
        /// according to the event kind, and marks this adjust process as AutomaticallyUpdated.
        /// </summary>
        private void VerifyAndHandleEvent(EventsVO correctEvent, NewProcessVO eventProcess, XElement procEvento, string nSeq, short cStat, long nProt, EventEnum eventKind)
        {

            var evento = procEvento.FindChild("evento");
            var infEvento = evento.FindChild("infEvento");
            var infEventoRet = procEvento.FindChild("retEvento").FindChild("infEvento");
            var tpEvento = infEvento.FindChild("tpEvento").ValueOrDefault();

            _log.DebugFormat("Inserindo informações de evento de {0}", eventKind.GetDescription());

            correctEvent.CStat = cStat;
            correctEvent.DHRegEvento = EventsHelper.GetDHRegEvento(infEventoRet.ToString());
            correctEvent.NProt = nProt;
            // The event row is updated at once through the event service, not through the batch.
            // DHRegEvento.Value throws InvalidOperationException if GetDHRegEvento returned null.
            _eventService.UpdateEvent(correctEvent.EventID, Convert.ToInt32(correctEvent.CStat), correctEvent.DHRegEvento.Value, correctEvent.NProt.ToString());

            var xmlB2BForEvent = JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlEventB2BNFe(evento.ToString(), procEvento.FindChild("retEvento").ToString(), _connection.CabEvents);
            // For a key that becomes K once its prefix is removed, with tpEvento T and nSeq 1, the
            // file name is "NFeK-T-1-evt.xml".
            var eventFileName = string.Format("{0}-{1}-{2}-evt.xml", "NFe" + _processor.DocumentKey.RemoveDocumentKeyPrefix(), tpEvento, nSeq);
            Repository.AddWriteFileMethod(xmlB2BForEvent, eventFileName, _processor.TorrelioJob.id, "NFe" + _processor.DocumentKey.RemoveDocumentKeyPrefix(), _processor.LogDocID, _writeRepositoryFilesMethods);

            // eAutXml is set on the clone rather than on _processor, and only the cancellation
            // statistics call below reads it.
            NFeProcessorVO processor = (NFeProcessorVO)_processor.Clone();

            processor.eAutXml = infEventoRet.ToString(); //evento da NFe é o retorno do evento como indica no Manual de Orientação.
            eventProcess.AutXml = processor.eAutXml;

            // For cancellation and CCe, the extradoc may be replaced by B2B data from the NFeSend
            // process before SetProcessData is queued. The B2B process created below therefore
            // sees the replaced extradoc.
            if (eventKind == EventEnum.NFeCanc)
                SearchAutomaticallyB2BForCancel(eventProcess);

            if (eventKind == EventEnum.NFeCCe)
                SearchAutomaticallyB2BForCCe(eventProcess);

            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessData, eventProcess));

            switch (eventKind)
            {
                // InsertLogMessage and InsertLogStatus run at once, unlike the Add* calls that
                // join the batch. cStat 155 adds CancelledOutOfDate next to Cancelled.
                // IntegrateCancEventsAsCanc chooses the cancel-process integration type instead of
                // the event one.
                case EventEnum.NFeCanc:
                    _log.Debug("Inserindo evento de cancelamento na base de processamento.");
                    _updatedStatus = true;
                    MessagesManager.InsertLogMessage(eventProcess.ProcessID, eventProcess.LogDocId, JalvaTec.eFormsMessages.Messages.DocumentoCancelado, JalvaTec.eFormsMessages.StatusMessages.Sucesso);
                    MessagesManager.InsertLogStatus(eventProcess.ProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.Cancelled);

                    if (cStat == 155)
                        MessagesManager.InsertLogStatus(eventProcess.ProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.CancelledOutOfDate);

                    var processorType = (_processor.TorrelioJob as TorrelioNfeJobVO).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelFromCancelProcessRetXml : ProcessorEnum.IntegrationCancelFromEventProcessRetXml;
                    JalvaTec.eForms.Services.Business.B2BService.B2BHelper.CreateB2BProcess(xmlB2BForEvent, eventProcess.ExtraDoc, eventProcess, true, _sameTransactionMethods, _log);
                    ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, eventProcess, processorType, _sameTransactionMethods);
                    _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, processor.eAutXml, _processor.DocumentKey, true, StatisticsDocumentType.Saida, _processor.TorrelioJob, _processor.LogDocID, _connection.ambientType));
                    break;

                case EventEnum.NFeCCe:
                    _log.Debug("Inserindo evento de carta de correção na base de processamento.");
                    JalvaTec.eForms.Services.Business.B2BService.B2BHelper.CreateB2BProcess(xmlB2BForEvent, eventProcess.ExtraDoc, eventProcess, true, _sameTransactionMethods, _log);
                    ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, eventProcess, ProcessorEnum.IntegrationEventFromEventProcessRetXml, _sameTransactionMethods);
                    break;

                // EPEC only records EPECAuthorized and its integration; no B2B process is created.
                case EventEnum.NFeEPEC:
                    _log.Debug("Inserindo evento de EPEC na base de processamento.");
                    MessagesManager.AddLogStatus(eventProcess.ProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.EPECAuthorized, _sameTransactionMethods);
                    ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, eventProcess, ProcessorEnum.IntegrationEPECAuthorized, _sameTransactionMethods);
                    break;
            }

            // ProcessedEvent goes on the event process at once. AutomaticallyUpdated, with the
            // event's cStat, goes on this adjust process through the batch.
            MessagesManager.InsertLogStatus(eventProcess.ProcessID, eventProcess.LogDocId, LogDocumentStatusEnum.ProcessedEvent);
            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.AutomaticallyUpdated, JalvaTec.eFormsMessages.MessageFactoryType.CTe, JalvaTec.eFormsMessages.StatusMessages.Sucesso, (int)cStat, (int)JalvaTec.eFormsMessages.Messages.AtualizadoAutomaticamente, _sameTransactionMethods);
        }

        /// <summary>
        /// Runs when the job enables it and the extradoc has no "&lt;b2b" in any letter case. It
        /// copies the B2B elements and the first B2BDirectory from the NFeSend process with the
        /// same key into a new extradoc, which replaces the old one entirely. The job must be a
        /// TORRELIOEletronicJobVO, or reading the flag throws NullReferenceException.
        /// </summary>
        private void SearchAutomaticallyB2BForCancel(NewProcessVO process)
        {
            if ((_processor.TorrelioJob as TORRELIOEletronicJobVO).SearchAutomaticallyB2BForCancel && (string.IsNullOrEmpty(process.ExtraDoc) || !process.ExtraDoc.ToLower().Contains("<b2b")))
            {
                _log.DebugFormat("Procurando processo de B2B para cancelamento para processos de ped-ajuste. Documento: " + process.DocumentKey);

                NewProcessVO b2bProcess = null;

                b2bProcess = _processor.ProcessService.GetProcess(process.DocumentKey, ProcessorEnum.NFeSend);

                if (b2bProcess != null && !String.IsNullOrEmpty(b2bProcess.ExtraDoc) && b2bProcess.ExtraDoc.ToLower().Contains("<b2b"))
                {
                    var xDocB2b = XDocument.Parse(b2bProcess.ExtraDoc);
                    var b2bTags = xDocB2b.FindElements("B2B");
                    var b2bDirectory = xDocB2b.FindElement("B2BDirectory").ToStringOrEmpty();

                    process.ExtraDoc = String.Format("<extradoc><dadosAdic>{0}{1}</dadosAdic></extradoc>", b2bTags == null ? String.Empty : String.Join(String.Empty, b2bTags), b2bDirectory);
                }
            }
        }

        /// <summary>
        /// Works like the cancellation variant, except that a whitespace-only extradoc counts as
        /// empty and every B2BDirectory element is copied, not only the first.
        /// </summary>
        private void SearchAutomaticallyB2BForCCe(NewProcessVO process)
        {
            if ((_processor.TorrelioJob as TORRELIOEletronicJobVO).SearchAutomaticallyB2BForCCe && (String.IsNullOrWhiteSpace(process.ExtraDoc) || !process.ExtraDoc.ToLower().Contains("<b2b")))
            {
                _log.DebugFormat("Procurando processo de B2B para carta de correção para processos de ped-ajuste. Documento: " + process.DocumentKey);

                NewProcessVO b2bProcess = null;

                b2bProcess = _processor.ProcessService.GetProcess(process.DocumentKey, ProcessorEnum.NFeSend);

                if (b2bProcess != null && !String.IsNullOrWhiteSpace(b2bProcess.ExtraDoc) && b2bProcess.ExtraDoc.ToLower().Contains("<b2b"))
                {
                    var xDocB2b = XDocument.Parse(b2bProcess.ExtraDoc);
                    var b2bTags = xDocB2b.FindElements("B2B");
                    var b2bDirectoryTags = xDocB2b.FindElements("B2BDirectory");

                    string b2b = b2bTags == null ? String.Empty : String.Join(String.Empty, b2bTags);
                    string b2bDirectory = b2bDirectoryTags == null ? String.Empty : String.Join(String.Empty, b2bDirectoryTags);

                    process.ExtraDoc = String.Format("<extradoc><dadosAdic>{0}{1}</dadosAdic></extradoc>", b2b, b2bDirectory);
                }
            }
        }

        /// <summary>
        /// Inserts, both at once, a Processed process row and an event row for a returned event
        /// that had no local row. The process takes the send process's LogDocId and
        /// RegistryProcessID and a fixed input file name. The event links to it through the
        /// ProcessDataID held on the object after AddProcess. Assigning the eventProcess parameter
        /// does not reach the caller's variable.
        /// </summary>
        private EventsVO CreateEvent(NewProcessVO correctSendProcess, XElement eventoCTe, XElement infEvento, XElement infEventoRet, string nSeqEvento, string cStat, string nProt, EventEnum eventKind, NewProcessVO eventProcess)
        {
            eventProcess = new NewProcessVO();
            eventProcess.Document = eventoCTe.ToString();
            eventProcess.AutXml = infEventoRet.ToString();
            eventProcess.InputFileName = "EventoAjuste-ped-evt.xml";
            eventProcess.JobID = this._processor.TorrelioJob.id;
            eventProcess.LogDocId = correctSendProcess.LogDocId;
            eventProcess.Status = NewProcessStatus.Processed;
            eventProcess.StartDate = DateTime.Now;
            eventProcess.EndDate = DateTime.Now;
            eventProcess.ProcessorType = EventsHelper.GetEventProcessorTypeByEventType(eventKind);
            eventProcess.ConnectionID = this._connection.id;
            eventProcess.RegistryProcessID = correctSendProcess.RegistryProcessID;
            this._processor.ProcessService.AddProcess(eventProcess);

            EventsVO correctEvent = new EventsVO();
            correctEvent.CStat = Convert.ToInt16(cStat);
            correctEvent.DHRegEvento = EventsHelper.GetDHRegEvento(infEventoRet.ToString());
            correctEvent.NProt = Convert.ToInt64(nProt);
            correctEvent.TpEvento = Convert.ToInt16(eventKind.GetHashCode());
            correctEvent.NSeq = Convert.ToInt16(nSeqEvento);
            correctEvent.EventDate = EventsHelper.GetEventDate(infEvento.ToString());
            correctEvent.LogDocid = correctSendProcess.LogDocId;
            correctEvent.Colded = false;
            correctEvent.ProcessDataID = eventProcess.ProcessDataID;
            _eventService.InsertEvent(correctEvent);
            return correctEvent;
        }

        /// <summary>
        /// Acts only on a retCancNFe whose cStat is 101 or 155; any other value is ignored. The
        /// local cancel process comes from the Cancelled status when one is recorded. Otherwise the
        /// DigestValue of each NFeCancel and NFeCancelOrInut document is compared with the returned
        /// digVal.
        /// </summary>
        private void HandleRetCancNFe(NewProcessVO correctSendProcess, List<LogDocumentStatusEnum> statusList, XElement retCancNFe)
        {
            NewProcessVO correctCancelProcess = null;
            int statusCode = Convert.ToInt32(retCancNFe.FindChild("cStat").ValueOrDefault());
            if (statusCode == 101 || statusCode == 155)
            {
                if (statusList.Contains(LogDocumentStatusEnum.Cancelled))
                {
                    correctCancelProcess = _processor.ProcessService.GetProcess(_processor.LogDocID, ProcessorEnum.NFeCancel, LogDocumentStatusEnum.Cancelled);
                }
                else
                {
                    var cancProcessList = _processor.ProcessService.GetProcessList(_processor.LogDocID, ProcessorEnum.NFeCancel);
                    cancProcessList.AddRange(_processor.ProcessService.GetProcessList(_processor.LogDocID, ProcessorEnum.NFeCancelOrInut));
                    foreach (NewProcessVO process in cancProcessList)
                    {
                        XDocument xDocument = XDocument.Parse(process.Document.RemoveNamespaceFromXml());
                        string cancDigVal = xDocument.FindElement("DigestValue").ValueOrDefault();
                        string retCancDigVal = retCancNFe.FindChild("digVal").ValueOrDefault();
                        if (cancDigVal == retCancDigVal)
                        {
                            correctCancelProcess = process;
                            break;
                        }
                    }
                }

                // With no matching cancel process, 999 is recorded on this processor, an
                // integration is built from the processor itself, and allow-delete is blocked.
                if (correctCancelProcess == null)
                {
                    _changeAllowDelete = false;
                    _log.DebugFormat("Documento {0} está cancelado na SEFAZ mas não possui processo de cancelamento na base de processamento", _processor.DocumentKey);
                    MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, 999, _sameTransactionMethods);
                    CreateIntegration(ProcessorEnum.IntegrationSendSpecificCStat, null);
                }
                else
                {
                    // The Cold cancellation copy is queued only when a send process is known, but
                    // the status handling below runs either way.
                    if (correctSendProcess != null)
                        this.VerifyAndCreateRetCancColdProcess(correctCancelProcess, retCancNFe);
                    else
                        _log.DebugFormat("Não será gerado processo Cold para o documento {0} pois não foi retornado o protNFe e não há autorização na base de processamento", _processor.DocumentKey);

                    this.VerifyAndHandleRetCanc(statusList, correctCancelProcess, retCancNFe);
                }

            }
        }

        /// <summary>
        /// Records the cancellation only once: it returns early when the
        /// Cancelled/CancelledOutOfDate check passes.
        /// </summary>
        private void VerifyAndHandleRetCanc(List<LogDocumentStatusEnum> statusList, NewProcessVO correctCancelProcess, XElement retCancNFe)
        {
            if (statusList.Contains(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.CancelledOutOfDate))
            {
                _log.DebugFormat("O documento {0} já está cancelado na base de processamento.", _processor.DocumentKey);
                return;
            }

            _updatedStatus = true;

            var completeXmlCanc = correctCancelProcess.Document;
            // A combined cancel-or-nullify document is replaced by a newly built cancel XML. That
            // XML is made from its xMotivoCanc and the returned nProt and signed with the job
            // certificate, and it feeds the B2B file and the statistics.
            if (completeXmlCanc.Contains("nfeCancInut"))
            {
                var xmlCurrent = XDocument.Parse(correctCancelProcess.Document.RemoveNamespaceFromXml());
                var motivo = xmlCurrent.FindElement("xMotivoCanc").ValueOrDefault();
                var nProt = retCancNFe.FindChild("nProt").ValueOrDefault();
                completeXmlCanc = HelperXml.CreateXmlCancelNFe(_connection, _processor.DocumentKey, nProt, motivo);
                completeXmlCanc = HelperXml.SignXML(completeXmlCanc, _processor.TorrelioJob.CertName, false, HelperXml.SignXmlCancNFe);
            }

            var xmlB2B = JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlCancB2B(completeXmlCanc, HelperXml.GetCompleteRetCancNfeXml(retCancNFe.ToString(), _processor.DocumentKey, _connection.CabCanceling, true), this._connection.CabCanceling);
            JalvaTec.eForms.Services.Business.B2BService.B2BHelper.CreateB2BProcess(xmlB2B, correctCancelProcess.ExtraDoc, correctCancelProcess, false, _sameTransactionMethods, _log);
            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, completeXmlCanc, _processor.DocumentKey, true, StatisticsDocumentType.Saida, _processor.TorrelioJob, _processor.LogDocID, _connection.ambientType));

            // The B2B cancel XML is written as "<key>-can.xml".
            var fileName = _processor.DocumentKey + "-can.xml";
            Repository.AddWriteFileMethod(xmlB2B, fileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);

            // The Cancelled status is recorded with 101 even when the reply carried 155.
            MessagesManager.AddLogMessageAndStatus(correctCancelProcess.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Cancelled, MessageFactoryType.NFe, StatusMessages.Sucesso, 101, _sameTransactionMethods);
            correctCancelProcess.AutXml = retCancNFe.ToString();

            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, correctCancelProcess));


            // The integration type follows the cancel process type; any other type leaves
            // ProcessorEnum.Empty.
            ProcessorEnum processorType = ProcessorEnum.Empty;
            if (correctCancelProcess.ProcessorType == ProcessorEnum.NFeCancel)
                processorType = ProcessorEnum.IntegrationCancelFromCancelProcessRetXml;
            else if (correctCancelProcess.ProcessorType == ProcessorEnum.NFeCancelOrInut)
                processorType = ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml;

            CreateIntegration(processorType, correctCancelProcess);
            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.AutomaticallyUpdated, MessageFactoryType.CTe, StatusMessages.Sucesso, 101, (int)JalvaTec.eFormsMessages.Messages.AtualizadoAutomaticamente, _sameTransactionMethods);
        }

        /// <summary>
        /// For each Cold link whose table does not already report 101 for the document, it blocks
        /// allow-delete and queues a ColdSendCanc process. That process carries a B2B cancel XML
        /// built from the stored cancel document, not from the rebuilt one of
        /// VerifyAndHandleRetCanc.
        /// </summary>
        private void VerifyAndCreateRetCancColdProcess(NewProcessVO correctCancelProcess, XElement retCancNFe)
        {
            if (this._processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (var item in ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (item.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold:
                            _coldService.ConnectionData = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(item.OutputConnection.id);
                            int databaseStatus = _coldService.GetDocumentStatus("NFe" + _processor.DocumentKey.RemoveDocumentKeyPrefix(), ((ColdConnectionVO)item.OutputConnection).tablename);
                            if (databaseStatus == 101)
                            {
                                _log.DebugFormat("O documento {0} já possui um status final no Cold então não será gerado um processo de envio Cold.", _processor.DocumentKey);
                                continue;
                            }
                            _changeAllowDelete = false;
                            var xmlB2BNFeCanc = JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlCancB2B(correctCancelProcess.Document, HelperXml.GetCompleteRetCancNfeXml(retCancNFe.ToString(), _processor.DocumentKey, _connection.CabCanceling, true), this._connection.CabCanceling);
                            CreateColdCancProcess(xmlB2BNFeCanc, (ColdConnectionVO)item.OutputConnection, correctCancelProcess, _sameTransactionMethods);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The row is derived from the cancel process by GetNewProcessVO, retyped to ColdSendCanc
        /// and given the same ProcessDataID, so it shares the cancel process's data row.
        /// </summary>
        private void CreateColdCancProcess(string xmlProcCanc, ColdConnectionVO connectionCold, NewProcessVO cancProcess, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            ColdProcessorVO coldCancProcessor = new ColdProcessorVO();
            coldCancProcessor.eXml = xmlProcCanc;
            coldCancProcessor.RegistryProcessID = cancProcess.RegistryProcessID;
            coldCancProcessor.OutputConnection = connectionCold;
            coldCancProcessor.LogDocID = _processor.LogDocID;
            coldCancProcessor.QueueManager = _processor.QueueManager;
            coldCancProcessor.DocumentKey = _processor.DocumentKey;
            coldCancProcessor.TorrelioJob = _processor.TorrelioJob;
            NewProcessVO correctCancelProcess = ReceiveManager.GetNewProcessVO(cancProcess);
            correctCancelProcess.ProcessorType = ProcessorEnum.ColdSendCanc;
            correctCancelProcess.ProcessDataID = cancProcess.ProcessDataID;
            _coldAndFormsProcessDic[coldCancProcessor] = correctCancelProcess;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, correctCancelProcess));
        }

        /// <summary>
        /// Acts on cStat 100, 110 and 301 to 306; any other value is only logged.
        /// </summary>
        private void HandleProtNFeReturn(IList<NewProcessVO> sendProcessList, List<LogDocumentStatusEnum> statusList, XDocument protNFe, ref NewProcessVO correctSendProcess)
        {
            int statusCode = Convert.ToInt32(protNFe.FindElement("cStat").ValueOrDefault());
            if (statusCode == 100 || statusCode.IsIn(110, 301, 302, 303, 304, 305, 306))
            {
                XDocument xDocSendProcess = null;
                // Without a known send process, each candidate's DigestValue is compared with
                // digVal. xDocSendProcess ends as the parsed document of the match, or of the last
                // candidate when none matches.
                if (correctSendProcess == null)
                {
                    var digVal = protNFe.FindElement("digVal").ValueOrDefault();
                    foreach (NewProcessVO process in sendProcessList)
                    {
                        xDocSendProcess = XDocument.Parse(process.Document.RemoveNamespaceFromXml());
                        var digestValue = xDocSendProcess.FindElement("DigestValue").ValueOrDefault();
                        if (digestValue == digVal)
                        {
                            correctSendProcess = process;
                            break;
                        }
                    }
                }
                else
                {
                    xDocSendProcess = XDocument.Parse(correctSendProcess.Document.RemoveNamespaceFromXml());
                }

                // An unmatched protocol blocks allow-delete and logs
                // ErroNaoEncontradoDocumentoNFeReferenteAutorizacao on this processor. No Cold,
                // Forms or status work follows.
                if (correctSendProcess == null)
                {
                    _changeAllowDelete = false;
                    _log.DebugFormat("Não foi encontrado na base processo de envio com o com DigestValue correspondente ao digVal da consulta para o documento {0}. Será integrado 999", _processor.DocumentKey);
                    MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.ErroNaoEncontradoDocumentoNFeReferenteAutorizacao, JalvaTec.eFormsMessages.StatusMessages.Erro, _sameTransactionMethods);
                    return;
                }

                // Cold and Forms processes are decided before the status is recorded, using the
                // status list read at the start of the run.
                VerifyAndCreateColdAndFormsProcess(statusList, correctSendProcess, protNFe, statusCode);

                this.VerifyAndHandleProt(statusList, correctSendProcess, protNFe, statusCode, xDocSendProcess);
                return;
            }

            _log.Debug("O protNFe retornado não estava com o status de autorizado/denegado");
        }

        /// <summary>
        /// Records the authorization (cStat 100) or denial (any other accepted cStat) only once.
        /// Nothing happens when the Authorized/AuthorizedOutOfDate/Forbidden check passes.
        /// </summary>
        private void VerifyAndHandleProt(List<LogDocumentStatusEnum> statusList, NewProcessVO correctSendProcess, XDocument protNFe, int cstat, XDocument xDocSendProcess)
        {
            if (statusList.Contains(LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.AuthorizedOutOfDate, LogDocumentStatusEnum.Forbidden))
            {
                _log.DebugFormat("O documento {0} já está autorizado ou denegado na base de processamento.", _processor.DocumentKey);
                return;
            }
            // The NFe element from the matched send document is written as "<key>-nfe.xml".
            // "<key>-extradoc.xml" follows when an extradoc exists.
            var huNFeElem = xDocSendProcess.FindElement("NFe");
            var eNFe = huNFeElem.ToString();
            var huNFe = _processor.DocumentKey;
            var nfeFileName = huNFe + "-nfe.xml";

            Repository.AddWriteFileMethod(eNFe, nfeFileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);
            correctSendProcess.AutXml = protNFe.ToString();
            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, correctSendProcess));
            // A previous ReturnAborted status is removed in the same batch that stores the
            // protocol.
            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus, _processor.LogDocID, LogDocumentStatusEnum.ReturnAborted));

            if (!string.IsNullOrEmpty(correctSendProcess.ExtraDoc))
            {
                nfeFileName = _processor.DocumentKey + "-extradoc.xml";
                Repository.AddWriteFileMethod(correctSendProcess.ExtraDoc, nfeFileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);
            }

            _updatedStatus = true;
            // cStat 100 leads to a B2B process, Authorized statistics and status, "<key>-aut.xml"
            // and IntegrationSendFromSendProcessRetXml. The other accepted values (110, 301 to
            // 306) lead to a Forbidden status with that cStat, "<key>-den.xml" and
            // IntegrationSendForbidden, with no B2B process.
            if (cstat == 100)
            {
                JalvaTec.eForms.Services.Business.B2BService.B2BHelper.CreateB2BProcess(correctSendProcess.Document, correctSendProcess.ExtraDoc, correctSendProcess, false, _sameTransactionMethods, _log);
                var item = new StatisticsItemVO(correctSendProcess.Document, _processor.DocumentKey, StatisticsStatus.Authorized, true, StatisticsDocumentType.Saida, _processor.TorrelioJob, _connection.ambientType);
                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Authorized, MessageFactoryType.NFe, StatusMessages.Sucesso, 100, _sameTransactionMethods);

                nfeFileName = _processor.DocumentKey + "-aut.xml";
                Repository.AddWriteFileMethod(protNFe.ToString(), nfeFileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);

                CreateIntegration(ProcessorEnum.IntegrationSendFromSendProcessRetXml, correctSendProcess);

            }
            else
            {
                MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Forbidden, MessageFactoryType.NFe, StatusMessages.Sucesso, cstat, _sameTransactionMethods);
                var item = new StatisticsItemVO(correctSendProcess.Document, _processor.DocumentKey, StatisticsStatus.Forbidden, true, StatisticsDocumentType.Saida, _processor.TorrelioJob, _connection.ambientType);
                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                nfeFileName = _processor.DocumentKey + "-den.xml";
                Repository.AddWriteFileMethod(protNFe.ToString(), nfeFileName, _processor.TorrelioJob.id, _processor.DocumentKey, _processor.LogDocID, _writeRepositoryFilesMethods);

                CreateIntegration(ProcessorEnum.IntegrationSendForbidden, correctSendProcess);
            }

            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.AutomaticallyUpdated, MessageFactoryType.CTe, StatusMessages.Sucesso, cstat, (int)JalvaTec.eFormsMessages.Messages.AtualizadoAutomaticamente, _sameTransactionMethods);
        }

        private void CompressXmls(NewProcessVO process)
        {
            var encodingToCompress = JalvaTec.eForms.Services.Util.EncodingManager.GetEncodingToCompress(process.JobID);
            process.Document = string.IsNullOrEmpty(process.Document) ? null : Compression.Compress(process.Document, encodingToCompress);
            process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : Compression.Compress(process.ExtraDoc, encodingToCompress);
        }

        /// <summary>
        /// Queues Cold and Forms processes for the authorization or denial of the matched send
        /// process, one per output link of the job.
        /// </summary>
        private void VerifyAndCreateColdAndFormsProcess(List<LogDocumentStatusEnum> statusList, NewProcessVO correctSendProcess, XDocument protNFe, int cstat)
        {
            if (this._processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                // In this method a true value suppresses Forms printing. An FSDA block (logged at
                // once), a <BloquearImpressao tag (PrintBlockedByERP inserted at once) or a
                // <NaoImprimirDocumento tag sets it.
                bool hasEFormsPrint = false;
                if (!FSDAPrintBlockerManager.Instance.CanPrint(this._processor.TorrelioJob.id))
                {
                    var methodInvocationItens = new List<DAOMethodInvocationItem>();
                    MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, correctSendProcess.LogDocId, LogDocumentStatusEnum.FSDAPrintBlocked, JalvaTec.eFormsMessages.Messages.ImpressaoAutomaticaFSDABloqueada, JalvaTec.eFormsMessages.StatusMessages.Sucesso, methodInvocationItens);
                    hasEFormsPrint = true;
                    _processor.ProcessService.InvokeDAOMethods(methodInvocationItens);
                }

                if (!string.IsNullOrEmpty(correctSendProcess.ExtraDoc))
                {
                    if (correctSendProcess.ExtraDoc.InvariantContains("<BloquearImpressao"))
                    {
                        MessagesManager.InsertLogMessageAndStatus(correctSendProcess.ProcessID, correctSendProcess.LogDocId, LogDocumentStatusEnum.PrintBlockedByERP, JalvaTec.eFormsMessages.Messages.ImpressaoAutomaticaBloqueadaPeloERP, JalvaTec.eFormsMessages.StatusMessages.Sucesso);
                        hasEFormsPrint = true;
                        _log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", correctSendProcess.DocumentKey);
                    }
                    if (correctSendProcess.ExtraDoc.InvariantContains("<NaoImprimirDocumento"))
                    {
                        hasEFormsPrint = true;
                    }
                }

                foreach (var item in ((TORRELIOLinkGroupVO)this._processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (item.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold:
                            _coldService.ConnectionData = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(item.OutputConnection.id);
                            int databaseStatus = _coldService.GetDocumentStatus("NFe" + _processor.DocumentKey.RemoveDocumentKeyPrefix(), ((ColdConnectionVO)item.OutputConnection).tablename);
                            // A Cold status of 100 or 101 in the link's table skips that link.
                            // Otherwise ColdSend is queued for cStat 100 and ColdSendForbidden for
                            // the rest.
                            if (databaseStatus == 100 || databaseStatus == 101)
                            {
                                _log.DebugFormat("O documento {0} já possui um status final no Cold então não será gerado um processo de envio Cold.", _processor.DocumentKey);
                                continue;
                            }
                            _changeAllowDelete = false;
                            CreateColdAuthProcess(protNFe.ToString(), (ColdConnectionVO)item.OutputConnection, correctSendProcess, (cstat == 100 ? ProcessorEnum.ColdSend : ProcessorEnum.ColdSendForbidden));
                            break;
                        case OutputConnectionType.Form:
                            // Forms printing also needs no Printed* status on record and a cStat
                            // outside 110 and 301 to 306. HandleProtNFeReturn passes only those
                            // values or 100, so only an authorization is printed.
                            if (!statusList.Contains(LogDocumentStatusEnum.Printed, LogDocumentStatusEnum.PrintedInFS, LogDocumentStatusEnum.PrintedInDPEC, LogDocumentStatusEnum.PrintedInEPEC, LogDocumentStatusEnum.PrintedInFSDA, LogDocumentStatusEnum.PrintedInSVC) && !hasEFormsPrint && !(cstat).IsEqualsAny(110, 301, 302, 303, 304, 305, 306))
                            {
                                this.CreateFormsAuthProcess(correctSendProcess, protNFe.ToString(), (FormConnectionVO)item.OutputConnection);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a processor VO carrying the send process's document, extradoc, file name and ids
        /// plus the protocol, and queues a FormsSend row for it when the chosen connection prints.
        /// A connection returned by GetFormsConnectionByExtraDoc overrides the link's connection
        /// when it is not null.
        /// </summary>
        private void CreateFormsAuthProcess(NewProcessVO correctSendProcess, string autXml, FormConnectionVO formsConnection)
        {
            ProcessorVO formProcessorAut = ReceiveManager.GetProcessorVO(this);
            formProcessorAut.eAutXml = autXml;
            formProcessorAut.eXml = correctSendProcess.Document;
            formProcessorAut.ExtraDoc = correctSendProcess.ExtraDoc;
            formProcessorAut.InputFileName = correctSendProcess.InputFileName;
            formProcessorAut.RegistryProcessID = correctSendProcess.RegistryProcessID;
            formProcessorAut.ProcessDataID = correctSendProcess.ProcessDataID;

            FormConnectionVO formsConn = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(formProcessorAut.ExtraDoc) ?? formsConnection;

            if (formsConn.Print)
            {
                string serial = string.Empty;
                // The last argument is true when TpEmis is anything other than "1", "4", "6" or
                // "7". For example, "5" gives true and "1" gives false.
                var formsProcessor = ReceiveManager.GetFormsProcessorVO(formProcessorAut, formsConn, ref serial, true, !_processor.TpEmis.IsIn("1", "4", "6", "7"));

                if (formsProcessor != null)
                {
                    NewProcessVO authorizedProcess = ReceiveManager.GetNewProcessVO(formsConn, ProcessorEnum.FormsSend, formProcessorAut);

                    if (formsProcessor.PrinterId > 0)
                        authorizedProcess.PrinterID = formsProcessor.PrinterId;

                    _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, authorizedProcess));
                    _coldAndFormsProcessDic[formsProcessor] = authorizedProcess;
                }
            }
        }

        /// <summary>
        /// An empty extradoc is passed on as null. For ColdSendForbidden, the Cold processor takes
        /// the new row's ProcessDataID and is flagged IsForbidden. For ColdSend it keeps what
        /// GetColdProcessorVO gave it.
        /// </summary>
        private void CreateColdAuthProcess(string autXml, ColdConnectionVO connectionCold, NewProcessVO sendProcess, ProcessorEnum coldProcessorKind)
        {
            ProcessorVO processor = ReceiveManager.GetProcessorVO(this);
            processor.eAutXml = autXml;
            processor.eXml = sendProcess.Document;
            processor.ExtraDoc = !String.IsNullOrEmpty(sendProcess.ExtraDoc) ? sendProcess.ExtraDoc : null;
            processor.InputFileName = sendProcess.InputFileName;
            processor.RegistryProcessID = sendProcess.RegistryProcessID;
            processor.ProcessDataID = sendProcess.ProcessDataID;

            string serialNumber = null;
            var coldProcessor = ReceiveManager.GetColdProcessorVO(processor, connectionCold, ref serialNumber);
            var correctSendProcess = ReceiveManager.GetNewProcessVO(connectionCold, coldProcessorKind, coldProcessor);

            if (coldProcessorKind == ProcessorEnum.ColdSendForbidden)
            {
                coldProcessor.ProcessDataID = correctSendProcess.ProcessDataID;
                coldProcessor.IsForbidden = true;
            }

            _coldAndFormsProcessDic[coldProcessor] = correctSendProcess;
            _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, correctSendProcess));
        }

        /// <summary>
        /// Re-queues this same instance, so its fields persist into the next run. The adjust queue
        /// is used when it exists.
        /// </summary>
        private void Enqueue()
        {
            if (_processor.QueueManager.AdjustQueue != null)
                _processor.QueueManager.AdjustQueue.Enqueue(this);
            else
                _processor.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// When this cycle queued no consult, the pending DAO calls, with the Cold (and Forms) process rows
        /// queued here, are stored now and the list emptied, as CreateConsultProcess stores them when it
        /// queues one; Process hands those processes to their queues afterwards.
        /// </summary>
        private void HandleColdProcessForProcessWithoutConsult()
        {
            // This condition is the exact negation of the one that queues the consult in
            // ProcessReturn. On a run that queues no consult, the batch therefore runs here and is
            // emptied before FinalizeProcess.
            if (_updatedStatus || !NeedToIntegrateFinalStatus())
            {
                _processor.ProcessService.InvokeDAOMethods(_sameTransactionMethods);
                _sameTransactionMethods.Clear();
            }
        }

        /// <summary>
        /// The process is marked Processed and the log document Finalized before the pending DAO
        /// batch runs.
        /// </summary>
        private void FinalizeProcess()
        {
            _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
            _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
            _processor.ProcessService.InvokeDAOMethods(_sameTransactionMethods);
        }

        /// <summary>
        /// Before finalizing, the IntegrationSendRule24 integration is built from the processor,
        /// since there is no base process.
        /// </summary>
        private void FinalizeWithNoSendDocumentAdjust()
        {
            CreateIntegration(ProcessorEnum.IntegrationSendRule24, null);
            _processor.ProcessService.InvokeDAOMethods(_sameTransactionMethods);
            FinalizeProcess();
        }

        /// <summary>
        /// Used when there is no usable lookup reply. 999 is recorded as
        /// SpecificCStatForIntegration on the given send process, which also becomes the
        /// integration's base.
        /// </summary>
        private void FinalizeWithNoReturnSefazAdjust(NewProcessVO sendProcess)
        {
            _log.DebugFormat("Não foi possível obter retorno do WS de consulta para o documento {0}", _processor.DocumentKey);
            MessagesManager.AddLogStatus(sendProcess.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, 999, _sameTransactionMethods);
            CreateIntegration(ProcessorEnum.IntegrationSendSpecificCStat, sendProcess);
            FinalizeProcess();
        }

        /// <summary>
        /// With a base process, the integration is built from the job and that process; with null,
        /// it is built from this processor.
        /// </summary>
        private void CreateIntegration(ProcessorEnum integrationProcessType, NewProcessVO baseProcess)
        {
            if (baseProcess != null)
                ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, baseProcess, integrationProcessType, _sameTransactionMethods);
            else
                ERPManager.CreateIntegrationProcess(this._processor, integrationProcessType, _sameTransactionMethods);
        }

        /// <summary>
        /// True only when the processor's eXml holds an integrarStatusFinal element whose value is
        /// "1"; "0", any other text or a missing element give false. eXml is parsed again on every
        /// call and must be well-formed XML.
        /// </summary>
        private bool NeedToIntegrateFinalStatus()
        {
            var eXmlDecrypt = XDocument.Parse(_processor.eXml);
            var document = eXmlDecrypt.FindElement("integrarStatusFinal").ValueOrDefault();
            return !string.IsNullOrEmpty(document) && document == "1";
        }

        /// <summary>
        /// Only an NFeException marks the process as Error, and any other exception is ignored
        /// here. A failure while setting the status is logged rather than thrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is NFeException)
            {
                try
                {
                    _processorVO.ProcessService.SetProcessStatus(_processorVO.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception ex1)
                {
                    string errorMessage = String.Format("Erro no processo de recuperação do processo: {0} - arquivo: {1}", _processorVO.ProcessID, _processorVO.InputFileName);
                    _log.Error(errorMessage, ex1);
                }
            }
        }

        public string Name
        {
            get
            {
                return "NFeAdjust";
            }
        }

        #endregion
    }
}
