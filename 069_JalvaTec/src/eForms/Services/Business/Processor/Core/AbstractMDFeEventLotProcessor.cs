/*
 * Sends a lot of MDF-e events to the SEFAZ event reception web service and records the outcome for
 * each event in the lot. A derived class supplies the name, the event code, the sending message
 * and ProcessReturn. Process throttles and requeues the lot. SendEventLot calls the service and
 * sends the returned cStat to a retry, to ProcessReturn or to RejectEvents. Per-event work reaches
 * each event through _processor.IdentifyList and DicProcessors. Many writes are gathered as
 * DAOMethodInvocationItem lists and run together by ProcessService.InvokeDAOMethods. The duplicate
 * lookup, file naming, process update and cold process helpers are not called by the methods here.
 */
using System;
using JalvaTec.Util.Log;
using Oblato.Parser;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoEvento;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.VO;
using log4net;
using System.Xml;
using JalvaTec.Util;
using System.Collections.Generic;
using JalvaTec.Security;
using System.Linq;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Core
{
    public abstract class AbstractMDFeEventLotProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Null until the first Process call fills it through SetMDFeConnection; after that it and
        /// _uf are reused on every retry of the lot.
        /// </summary>
        protected MdfeConnectionVO _connection;
        protected EletronicSendVO _processor;
        protected int _uf;
        /// <summary>
        /// Counts tolerated cStat retries, and this class only increments it. At 0 or 1 the wait
        /// between sends is 30 seconds, and at 2 it is 60. When a tolerated cStat comes back with
        /// the count already at 2, it no longer retries and falls through to the other branches of
        /// SendEventLot.
        /// </summary>
        protected byte _countReSend;

        /// <summary>
        /// Event-send logger. Inside SendEventLot's try block, a local of the same name hides it
        /// with the WSParams logger.
        /// </summary>
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public abstract string Name { get; }
        public abstract string Code { get; }

        /// <summary>
        /// The processor must be an EletronicSendVO or the cast throws. It carries the lot XML, the
        /// lot ID, IdentifyList and the event processors keyed by it.
        /// </summary>
        public AbstractMDFeEventLotProcessor(ProcessorVO processor): base(processor)
        {
            _processor = (EletronicSendVO)processor;
        }

        /// <summary>
        /// Called at the start of SendEventLot to log, for each event in the lot, that it is being
        /// sent.
        /// </summary>
        protected abstract JalvaTec.eFormsMessages.Messages GetSendingEventMessage();

        /// <summary>
        /// Receives the raw returned XML only when SendEventLot judges the cStat accepted.
        /// </summary>
        protected abstract void ProcessReturn(String xmlReturned);

        protected abstract String GetSchemaFilePath();

        public virtual void Process()
        {
            try
            {
                if (_connection == null) SetMDFeConnection();

                // Too early to send: the lot pauses 10 ms and goes back into the queue, and the
                // wait is checked again when it is dequeued.
                if (!AllowProcess())
                {
                    System.Threading.Thread.Sleep(10);
                    Enqueue();
                    return;
                }
                // The stamp is set only when a send is allowed, so the next AllowProcess wait
                // counts from the start of this send.
                _processor.LastExecution = DateTime.Now;

                SendEventLot();

            }
            catch (DataBaseException dbEx)
            {
                // Only database failures are caught here. The error is stored on ProcessorData and
                // the lot goes to the front of the queue; any other exception leaves Process.
                ProcessorData.DBException = dbEx;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex)
        {
        }

        /// <summary>
        /// For entry jobs the connection comes from the first event processor of the lot, so
        /// IdentifyList must not be empty. Other jobs use the job's link component connection. In
        /// both cases it must be an MdfeConnectionVO or the cast throws.
        /// </summary>
        protected void SetMDFeConnection()
        {
            if (_processor.TorrelioJob is TorrelioEntryJobVO)
            {
                _connection = (MdfeConnectionVO)_processor.DicProcessors[_processor.IdentifyList[0]].ProcessorData.OutputConnection;
                _uf = _connection.Uf;
            }
            else
            {
                _connection = (MdfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                _uf = ((MdfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).Uf;
            }
        }

        /// <summary>
        /// Example: with _countReSend at 2 the threshold is 2 × 30 = 60 seconds, so a lot last sent
        /// 45 seconds ago gets false. With a count of 0 or 1 the threshold stays 30 seconds.
        /// </summary>
        protected Boolean AllowProcess()
        {
            TimeSpan executionTime = DateTime.Now - _processor.LastExecution;
            int secondsToConsult = 30;

            if (_countReSend > 1)
                secondsToConsult = _countReSend * secondsToConsult;

            if (executionTime.TotalSeconds < secondsToConsult)
                return false;

            return true;
        }

        protected void Enqueue()
        {
            _processor.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// Sends the whole lot in one web service call and decides its fate from a single cStat. A
        /// failed call becomes cStat 999. Two cases finalize the events themselves and return
        /// early: a missing certificate in a central ambient, and a signing timeout.
        /// </summary>
        protected void SendEventLot()
        {
            int cStat;
            _log.DebugFormat("Enviando lote de eventos de {1} MDFe ID {0}", _processor.LotID, Name);

            _processor.IdentifyList.ForEach(key =>
            {
                IProcessor eventProcessor = _processor.DicProcessors[key];                
                MessagesManager.InsertLogMessage(eventProcessor, GetSendingEventMessage(), StatusMessages.Sucesso, MessageType.System);
            });

            XmlManipulation xml = new XmlManipulation();
            String xmlReturned = String.Empty;

            try
            {
                //inativa o cStat da lista de verificação
                _processor.IdentifyList.ForEach(key =>
                {
                    IProcessor eventProcessor = _processor.DicProcessors[key];
                    _processorVO.LogDocumentService.RemoveLogMessageStatus(eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.MDFeEventWaitingInFilter);
                });

                // This local hides the _log field until the end of the try block, so the WS
                // parameters and the returned XML are logged to the WSParams log. The catch blocks
                // below use the field again.
                var _log = LogFactory.Instance.GetLogger(LogFactory.WSParams);
                XmlNode retWS;
                using (MDFeRecepcaoEvento ws = WSMDFeManager.GetRecepcaoEvento(_connection, _processor.TorrelioJob.CertName))
                {
                    string eventoMDFeXAML = xml.TagSeekWithTagName(_processor.eLotXml, "eventoMDFe");
                    _log.DebugFormat("Parâmetros passado ao WS: {0}", eventoMDFeXAML);

                    // The event may be rewritten and re-signed here before it is sent.
                    string eventoMDFeXAMLUpdated = CheckUpdateForNProtAndEventDate(eventoMDFeXAML);

                    retWS = ws.mdfeRecepcaoEvento(eventoMDFeXAMLUpdated.GetXmlNode("eventoMDFe"));
                }

                // A null response is handled like a failed call and gets cStat 999.
                if (retWS != null)
                {
                    xmlReturned = retWS.OuterXml;
                    _log.DebugFormat("Retorno SEFAZ para o lote de eventos de {2} MDFe ID {0} - RETORNO: {1}", _processor.LotID, xmlReturned, Name);

                    // A missing or non-numeric cStat makes Int32.Parse throw. The general catch
                    // below turns that into 999.
                    cStat = Int32.Parse(xml.TagSeek(xmlReturned, "cStat"));
                }
                else cStat = 999;
            }
            catch (MissingCertificateException certEx)
            {
                // In a central ambient, every event of the lot gets an Error process status, a
                // finalized document and a RejectedEvent status, and the method returns without a
                // cStat decision. Elsewhere the failure is logged like any other and gets cStat
                // 999, which can still be retried below.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    String message;
                    _processor.IdentifyList.ForEach(key =>
                    {
                        IProcessor eventProcessor = _processor.DicProcessors[key];
                        EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                        message = string.Format("O processo {0} será finalizado com erro devido ao certificado expirado da filial {1}.", evtProcessor.ProcessID, _processor.TorrelioJob.Name);
                        _log.Error(message);
                        _processor.ProcessService.SetProcessStatus(evtProcessor.ProcessID, NewProcessStatus.Error);
                        _processor.LogDocumentService.SetDocumentStatus(evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                        MessagesManager.InsertLogMessage(evtProcessor.ProcessID, evtProcessor.LogDocID, Messages.MissingCertificate, StatusMessages.Erro, MessageType.System);
                        MessagesManager.InsertLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, (int)Messages.MissingCertificate, LogDocumentStatusEnum.RejectedEvent);
                    });
                    return;
                }

                _processor.IdentifyList.ForEach(key =>
                {
                    IProcessor eventProcessor = _processor.DicProcessors[key];
                    MessagesManager.InsertLogMessage(eventProcessor, Messages.MDFeWebServiceReportError, StatusMessages.Erro, MessageType.System);
                });
                _log.ErrorFormat("Erro enviando lote de eventos de {3} MDFe ID {0} na URL {1}. Detalhes: {2}",
                                    _processor.LotID, _connection.MdfeEvent, certEx.FormatExceptionMsg(), Name);
                cStat = 999;
            }
            catch (OperationCanceledException ocEx)
            {
                // Each event is failed on its own. The finalized document and the Error process
                // status are written directly. The SignDocumentTimeOut message, the Rejected
                // status and the lot entry for just this process ID are gathered and run per
                // event. Then an integration process is created from the re-read process.
                _processor.IdentifyList.ForEach(key =>
                {   
                    IProcessor eventProcessor = _processor.DicProcessors[key];
                    List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

                    _log.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}",
                        eventProcessor.ProcessorData.ProcessID);

                    _processor.LogDocumentService.SetDocumentStatus(eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    _processor.ProcessService.SetProcessStatus(eventProcessor.ProcessorData.ProcessID, NewProcessStatus.Error);

                    MessagesManager.AddLogMessageAndStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID,
                                                       LogDocumentStatusEnum.Rejected, Messages.SignDocumentTimeOut, StatusMessages.Warning,
                                                       sameTransactionMethods);

                    List<long> processIdList = new List<long>();
                    processIdList.Add(eventProcessor.ProcessorData.ProcessID);

                    SetEventLot(LotStatus.Error, DateTime.MinValue, processIdList, sameTransactionMethods);

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    NewProcessVO process = eventProcessor.ProcessorData.ProcessService.GetProcess(eventProcessor.ProcessorData.ProcessID);
                    ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData.TorrelioJob, process, ProcessorEnum.IntegrationEventRule34, NewProcessStatus.NotProcessed);
                });

                return;
            }
            catch (Exception ex)
            {
                _processor.IdentifyList.ForEach(key =>
                {
                    IProcessor eventProcessor = _processor.DicProcessors[key];
                    MessagesManager.InsertLogMessage(eventProcessor, Messages.MDFeWebServiceReportError, StatusMessages.Erro, MessageType.System);
                });
                _log.ErrorFormat("Erro enviando lote de eventos de {3} MDFe ID {0} na URL {1}. Detalhes: {2}",
                                 _processor.LotID, _connection.MdfeEvent, ex.FormatExceptionMsg(), Name);
                cStat = 999;
            }

            _log.DebugFormat("CSTAT {0} retornado pelo WS de recepção de eventos para o lote de eventos de {2} MDFe ID {1}", cStat, _processor.LotID, Name);
            // A tolerated cStat logs an error message with that cStat on every event and requeues
            // the lot. The count goes 0, then 1, then 2, so the lot is sent at most three times
            // before a tolerated cStat reaches the branches below.
            if (SendManager.cStatsMDFe.Contains(cStat) && (_countReSend < 2))
            {
                _log.DebugFormat("CSTAT tolerado para lote de eventos de {0} MDFe", Name);
                _processor.IdentifyList.ForEach(key =>
                {
                    IProcessor eventProcessor = _processor.DicProcessors[key];
                    MessagesManager.InsertLogMessage(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, msgCode: cStat, messageType: MessageType.System);
                });
                _countReSend += 1;

                Enqueue();
            }
            else if (cStat == 135 || cStat == 631 || cStat == 218 || cStat == 609 || (cStat == 136 && (this is MDFeCancelEventLotProcessor || this is MDFeClosureEventLotProcessor)))
            {
                // Accepted codes are 135, 631, 218 and 609 for any event type, plus 136 only for
                // cancel or closure lot processors. Every other cStat, 999 included unless it was
                // retried above, goes to RejectEvents.
                ProcessReturn(xmlReturned);
            }
            else
            {
                RejectEvents(cStat, xmlReturned);
            }
        }

        /// <summary>
        /// Only events whose tpEvento is 110111 or 110112 and whose nProt is the fifteen-zero
        /// placeholder are changed; all others are returned as given. For those events, the
        /// authorization XML is fetched through DocSearch when it is enabled, or otherwise from the
        /// web service by chMDFe.
        /// </summary>
        private string CheckUpdateForNProtAndEventDate(string xmlEvent)
        {
            XmlManipulation xmlManipulation = new XmlManipulation();

            string nProt = xmlManipulation.TagSeek(xmlEvent, "nProt");
            string evtType = xmlManipulation.TagSeek(xmlEvent, "tpEvento");
            string chMDFe = xmlManipulation.TagSeek(xmlEvent, "chMDFe");

            string xmlSigned;
            string xmlResult = string.Empty;

            if (evtType.IsIn("110111", "110112") 
                && nProt.IsIn("000000000000000"))
            {
                try
                {
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        // When DocSearch is enabled but the processor has no DocSearchProtocol,
                        // nothing is fetched and the event goes out unchanged.
                        if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                        {
                            xmlResult = WSMDFeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                        }
                    }
                    else
                        xmlResult = WSMDFeManager.GetAutXml(chMDFe, this, _connection, false, false);
                }
                catch (SEFAZConsultException ex)
                {
                    // A failed lookup is only logged, and the event is sent with the placeholder
                    // nProt still in it.
                    _log.DebugFormat("Ocorreu um erro ao contactar o Webservice. Detalhes: {0}", ex.Message);
                    xmlResult = string.Empty;
                }
            }
            else
            {
                return xmlEvent;
            }

            if (!string.IsNullOrWhiteSpace(xmlResult))
            {
                _log.DebugFormat("Atualizando as informações nProt e dhEvento para o documento MDFe: {0}", chMDFe);

                string newNProt = xmlManipulation.TagSeek(xmlResult, "nProt");
                string dhEventTag = xmlManipulation.TagSeekWithTagName(xmlEvent, "dhEvento");
                // The new dhEvento uses the local clock, formatted without a time zone offset.
                string newDhEventTag = $"<dhEvento>{DateTime.Now:yyyy-MM-ddTHH:mm:ss}</dhEvento>";

                // Only the exact placeholder element is replaced. Both edits change signed
                // content, so the event is signed again with the job certificate.
                xmlSigned = xmlEvent
                    .Replace("<nProt>000000000000000</nProt>",$"<nProt>{newNProt}</nProt>")
                    .Replace(dhEventTag, newDhEventTag);

                return xmlSigned.SignXML(_processor.TorrelioJob.CertName, false, HelperXml.SignXmlEventMDFe );
            }

            // Without authorization XML, the placeholder and the original signature are kept.
            return xmlEvent;
        }

        /// <summary>
        /// Gathers every write for every event into one list and runs it in a single
        /// InvokeDAOMethods call after marking the lot Sent. Per event it stores the rejection
        /// messages and statuses with the cStat, and updates the event with the cStat and the
        /// returned dhRegEvento. It also queues an integration process for the specific cStat and
        /// finalizes the document.
        /// </summary>
        protected void RejectEvents(int cStat, String xmlReturned)
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            _processor.IdentifyList.ForEach(key =>
            {
                IProcessor eventProcessor = _processor.DicProcessors[key];
                var eventProc = (EventProcessorVO)eventProcessor.ProcessorData;

                string message = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cStat, "", xmlReturned,false);

                MessagesManager.AddLogMessage(eventProcessor, Messages.MDFeWebServiceReportRegisteredRejectionEvent, StatusMessages.Warning, sameTransactionMethods);
                MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, 
                                             LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods, 
                                             MessageFactoryType.MDFe);

                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.MDFe,
                                                       StatusMessages.Erro, cStat, sameTransactionMethods, message);
                MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID,
                                             LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.MDFe);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, 
                    new object[]{
                                    eventProc.EventID, 
                                    cStat, 
                                    EventsHelper.GetDHRegEvento(xmlReturned), 
                                    null
                                }));

                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, 
                    ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

                // Only MDF-e jobs get the control-table handling below.
                if (eventProcessor.ProcessorData.TorrelioJob is TorrelioMDFeJobVO)
                {
                    var reprocess = false;
                    // Auto reprocess is checked only when Code is 110111. Other codes go straight
                    // to the control-table rule.
                    if (Code == "110111")
                    {
                        reprocess = 
                            HelperXml.VerifyProcessForAutoReprocess(eventProcessor.ProcessorData.ProcessID, cStat, eventProcessor.ProcessorData.LogDocID, true, _log, _processor.TorrelioJob.kind);
                    }

                    if (!reprocess)
                    {
                        var torrelioJobConfig = (TorrelioMDFeJobVO)eventProcessor.ProcessorData.TorrelioJob;
                        var sendCancAndClose = torrelioJobConfig.WaitPendingCancOrCloseEvents;
                        var waitCancOrCloseEvent = torrelioJobConfig.WaitCancOrCloseEvents;

                        // && binds tighter than ||. The row is removed when
                        // WaitPendingCancOrCloseEvents is set and WaitCancOrCloseEvents is not, or
                        // when WaitCancOrCloseEvents is set and cStat is 135. Example: with both
                        // flags true and any cStat other than 135, this rule keeps the row.
                        if (sendCancAndClose && !waitCancOrCloseEvent
                            || (cStat == 135 && waitCancOrCloseEvent))
                            {
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveFromTBMdfeControl,
                                                                     eventProcessor.ProcessorData.LogDocID));
                            }
                    }

                    // For cStat 217 the row is removed whenever WaitPendingCancOrCloseEvents is
                    // set, whether or not the event went to reprocess.
                    if (cStat == 217)
                    {
                        bool sendCancAndClose = ((TorrelioMDFeJobVO)eventProcessor.ProcessorData.TorrelioJob).WaitPendingCancOrCloseEvents;
                        if (sendCancAndClose)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveFromTBMdfeControl, eventProc.LogDocID));
                    }
                }

                // Every event's document is finalized, including one sent to reprocess.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProc.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            });

            // Passes no process ID list, unlike the timeout path in SendEventLot, which names the
            // single process it fails.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            _log.DebugFormat("Rejeitados os {0} evento(s) do lote de {1} MDFe {2}. Xml retornado: {3}", _processor.DicProcessors.Count, Name, _processor.LotID, xmlReturned);
        }

        /// <summary>
        /// Shorthand for the overload below with no process ID list.
        /// </summary>
        protected void SetEventLot(LotStatus lotStatus, DateTime returnDate, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            SetEventLot(lotStatus, returnDate, null, sameTransactionMethods);
        }

        protected void SetEventLot(LotStatus lotStatus, DateTime returnDate, List<long> processIdList, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            EventLotVO eventLot = new EventLotVO();

            eventLot.Lotid = Convert.ToInt64(_processor.LotID);
            eventLot.ReturnDate = returnDate;
            eventLot.Status = lotStatus;
            eventLot.EventProcessIdList = processIdList;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetEventsLot, new object[] { eventLot }));
        }

        /// <summary>
        /// Looks up the events registered for the document. If one matches this event, it rewrites
        /// the ref arguments: cStat becomes 135 and infEventoXml becomes the matching retEvento
        /// XML. A warning with the incoming cStat is queued first. After a lookup error, the ref
        /// values stay as passed.
        /// </summary>
        protected void ConsultDuplicateEvent(IProcessor eventProcessor, ref string eventIdAttr, ref int cStat, ref string infEventoXml, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            MessagesManager.AddLogMessage(eventProcessor, MessageFactoryType.MDFe, StatusMessages.Warning, cStat, sameTransactionMethods);

            string xml = string.Empty;
            try
            {
                if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    #region Usa DocSearch no fluxo de consultar eventos

                    // Polls every 500 ms until the lookup returns a non-empty result or ten web service
                    // timeouts pass. A result with cStat 000 throws and is caught below.
                    DateTime pollDeadline = DateTime.Now.AddMilliseconds(10 * GeneralSettings.Instance.WSTimeOut);
                    while (string.IsNullOrEmpty(xml) && DateTime.Now < pollDeadline)
                    {
                        xml = WSMDFeManager.GetAutXmlFromDocSearch(eventProcessor.ProcessorData, false, false, true);
                        if (xml != null && xml.Contains("<cStat>000</cStat>"))
                            throw new SEFAZConsultException(new XmlManipulation().TagSeek(xml, "xMotivo"));
                        if (string.IsNullOrEmpty(xml))
                            System.Threading.Thread.Sleep(500);

                    }

                    #endregion
                }
                else
                    xml = WSMDFeManager.GetAutXml(eventProcessor.ProcessorData.DocumentKey, eventProcessor, _connection, false, false);
            }
            catch (Exception ex)
            {
                // Any lookup error, including the cStat 000 case thrown above, ends here with xml
                // as it was when the error happened.
                _log.DebugFormat("Ocorreu um erro durante processo de consulta de eventos duplicados de MDF-e. Detalhes: {0}", ex.Message);

                //Nao enviar throw porque o processamento atual deve continuar
            }

            // Unless the returned XML holds a 135 result, nothing is changed.
            if (!string.IsNullOrEmpty(xml) && xml.IndexOf("<cStat>135</cStat>") > 0)
            {
                var allRetEvents = HelperXml.GetRetEventXmls(xml);
                foreach (var oneRetEvento in allRetEvents)
                {
                    //Validar se o evento retornado eh o mesmo que esta no processo atual por cStat e chMDFe
                    if (oneRetEvento.Contains("<cStat>135</cStat>"))
                    {
                        // Positions 2 and then 3 are tried for the event ID attribute, and the
                        // inner break stops at the first one that matches.
                        int[] caracterPosition = { 2, 3 };
                        foreach (int position in caracterPosition)
                        {
                            var currentEventIdAttr = EventsHelper.GetEventIdAttribute(oneRetEvento, "chMDFe", position);
                            // The cancel tpEvento code is replaced by the closing code before
                            // comparing. So a registered cancel and a registered closing with the
                            // same ID otherwise both match an eventIdAttr that carries the closing
                            // code.
                            if (currentEventIdAttr.Replace(EventsHelper.GetTpEventoCode(EventEnum.MDFeCancel), EventsHelper.GetTpEventoCode(EventEnum.MDFeClosing)) == eventIdAttr)
                            {
                                cStat = 135;
                                infEventoXml = oneRetEvento;

                                // When the registered match is a cancel, eventIdAttr, the
                                // processor's eXml and its EventType all switch to the cancel
                                // event taken from the returned XML.
                                if (currentEventIdAttr.StartsWith("ID" + EventsHelper.GetTpEventoCode(EventEnum.MDFeCancel)))
                                {
                                    eventIdAttr = currentEventIdAttr;
                                    eventProcessor.ProcessorData.eXml = HelperXml.GetMDfeEventFromRetXml(xml, EventEnum.MDFeCancel).FirstOrDefault();
                                    ((EventProcessorVO)eventProcessor.ProcessorData).EventType = EventEnum.MDFeCancel;
                                }
                                break;
                            }
                        }
                        // Leaves the outer loop once cStat is 135.
                        if (cStat == 135)
                            break; // Sai do For
                    }
                }
            }
        }

        /// <summary>
        /// Only queues the write; nothing is written until the caller runs
        /// writeRepositoryFilesMethods. Example: document key K, Code 110111 and sequence 1 give
        /// the name K-110111-1-evt.xml.
        /// </summary>
        protected void SaveProcEvent(List<MethodInvocationItem> writeRepositoryFilesMethods, EventProcessorVO evtProcessor, string procEventNFe)
        {
            string eventName = string.Format("{0}-{1}-{2}-evt.xml", evtProcessor.DocumentKey, Code, evtProcessor.EventSequentialNumber);

            Repository.AddWriteFileMethod(procEventNFe, eventName, evtProcessor.TorrelioJob.id, evtProcessor.DocumentKey, evtProcessor.LogDocID, writeRepositoryFilesMethods);
        }

        /// <summary>
        /// Reads the stored process, puts the authorization XML on it and queues SetProcess. The
        /// document and extra doc are queued with SetProcessData only when eXml differs from the
        /// stored document, as it can after ConsultDuplicateEvent swaps in a cancel event. The
        /// returned object already carries these changes before they are written.
        /// </summary>
        protected NewProcessVO UpdateProcess(List<DAOMethodInvocationItem> sameTransactionMethods, EventProcessorVO evtProcessor)
        {
            NewProcessVO registryProcess = evtProcessor.ProcessService.GetProcess(evtProcessor.ProcessID);
            registryProcess.AutXml = evtProcessor.eAutXml;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, registryProcess));

            if (registryProcess.Document != evtProcessor.eXml)
            {
                registryProcess.Document = evtProcessor.eXml;
                registryProcess.ExtraDoc = evtProcessor.ExtraDoc;
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessData, registryProcess));
            }
            return registryProcess;
        }

        /// <summary>
        /// Returns null when no cold connection applies. For a link group it returns a list, which
        /// is empty when none of the group's components is Cold.
        /// </summary>
        protected List<ColdConnectionVO> GetColdConnections()
        {
            if (_processor.TorrelioJob is TorrelioEntryJobVO)
            {
                // Every entry job here must be an TorrelioEntryMDFeJobVO, or the cast throws. An ID of
                // 0 or less means no cold connection is set.
                if (((TorrelioEntryMDFeJobVO)_processor.TorrelioJob).XMLConfig.MDFeColdConnectionID > 0)
                    return new List<ColdConnectionVO>{
                        (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(((TorrelioEntryMDFeJobVO)_processor.TorrelioJob).XMLConfig.MDFeColdConnectionID)
                    };
            }
            else
            {
                // A link component that is not a group, or a group with no components, leads to
                // null.
                var linkGroupsVO = _processor.TorrelioJob.TORRELIOLinkComponent as TORRELIOLinkGroupVO;
                if (linkGroupsVO != null && linkGroupsVO.TORRELIOLinkComponent.Count > 0)
                {
                    return linkGroupsVO.TORRELIOLinkComponent
                        .Where(component => component.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                        .Select(component => (ColdConnectionVO)component.OutputConnection)
                        .ToList();
                }
            }
            return null;
        }

        /// <summary>
        /// Adds one AddProcess per cold connection to the transaction list. Each new process is
        /// recorded in coldProcessDic under a copy of the event processor holding procEvent and
        /// that cold connection. The process itself is built from the original evtProcessor, and
        /// the copy serves only as the dictionary key. A null or empty connection list adds
        /// nothing.
        /// </summary>
        protected void CreateColdEventProcess(string procEvent, EventProcessorVO evtProcessor,
            List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic)
        {
            List<ColdConnectionVO> coldConnections = GetColdConnections();
            if (coldConnections == null)
                return;

            coldConnections.ForEach(delegate(ColdConnectionVO coldConnection)
            {
                EventProcessorVO coldEventProc = new EventProcessorVO
                {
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
                NewProcessVO coldProcess = ReceiveManager.GetNewProcessVO(
                    coldConnection, (evtProcessor.TorrelioJob is TorrelioEntryJobVO) ?
                    ProcessorEnum.EntryColdSendEvent : ProcessorEnum.ColdSendEvent,
                    evtProcessor);
                // Indexer assignment, so a key that is already present is overwritten instead of
                // throwing.
                coldProcessDic[coldEventProc] = coldProcess;

                _log.DebugFormat("Criando processo de inserção do evento {0} no Cold com status '{1}' para o documento {2}",
                          evtProcessor.EventType.GetDescription(),
                          coldProcess.Status.GetDescription(),
                          evtProcessor.DocumentKey);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
            });
        }
    }
}
