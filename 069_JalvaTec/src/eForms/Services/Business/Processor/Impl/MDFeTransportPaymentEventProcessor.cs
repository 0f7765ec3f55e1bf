/*
 * Handles one MDF-e transport payment event taken from a queue. Process lets the work run at most
 * once per 30 seconds for each processor data object. ProcessTransportPaymentEvent then loads the
 * event XML and sequential number and checks whether the event repeats one already pending or
 * received. A repeated event is closed out; any other event is passed on. Status changes are
 * gathered as DAOMethodInvocationItem entries in one list and applied together by
 * InvokeDAOMethods, so most steps only append to that list. In a central environment,
 * ValidateMDFeEvent also requires an authorized MDF-e send process and a document that is neither
 * cancelled nor closed. An event that passes is inserted if it has no id yet and handed to
 * ConnectorEventsLotsManager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// MDFeTransportPaymentEventProcessor
    /// </summary>
    public class MDFeTransportPaymentEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Set from _processorVO at the start of each Process call and read by the other methods,
        /// so ProcessTransportPaymentEvent and ValidateMDFeEvent rely on Process having run first.
        /// </summary>
        private EventProcessorVO _processor;

        /// <summary>
        /// Name
        /// </summary>
        public string Name => "MDFePagamentoDaOperacaoDeTransporte";


        /// <summary>
        /// Variável de logging.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="processorVO">Objeto contendo as configurações e os dados do processo a serem processados.</param>
        public MDFeTransportPaymentEventProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) :
            base(processorVO) {
        }
        /// <summary>
        /// Processa o evento de Pagamento da Operação de Transporte MDF-e
        /// </summary>
        public void Process()
        {
            try
            {
                // The cast throws if the processor data is not an EventProcessorVO; only
                // DataBaseException is caught below, so that exception leaves Process.
                _processor = (EventProcessorVO)_processorVO;

                // Elapsed time since the last run of this processor data, which is shared across
                // requeues of the same item.
                var interval = DateTime.Now.Subtract(_processor.LastExecution);

                // Example: a last run 12 seconds ago gives 12 and the item is requeued; 31 seconds
                // gives 31 and the event is processed. Exactly 30 seconds still counts as too
                // soon.
                if (interval.TotalSeconds > 30)
                {
                    // Stamped before the work starts, so a run that fails also waits another 30
                    // seconds before the next attempt.
                    _processor.LastExecution = DateTime.Now;
                    ProcessTransportPaymentEvent();
                }
                else
                {
                    // A short pause before requeueing, so a queue holding only this item is not
                    // re-polled in a tight loop.
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbException)
            {
                // The database error is kept on the processor data, and the item goes to the head
                // of the queue so it is retried before newer work.
                ProcessorData.DBException = dbException;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }
        /// <summary>
        /// Recuperação em caso de exceção
        /// </summary>
        /// <param name="ex"></param>
        public void Recovery(Exception ex)
        {
        }

        /// <summary>
        /// Processa Evento de Pagamento da Operação de Transporte MDF-e
        /// </summary>
        private void ProcessTransportPaymentEvent()
        {
            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> DAOInvocationListGlobal;

            // eXml may already be filled; only when it is null or empty is the stored process
            // document fetched, together with ExtraDoc when that is present.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                var processDataEX = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = processDataEX.Document;
                if (!String.IsNullOrEmpty(processDataEX.ExtraDoc))
                    _processor.ExtraDoc = processDataEX.ExtraDoc;
            }

            // A sequential number below 1 means none was supplied, so it is read from the event
            // XML instead.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Every status change below is appended here and committed by one InvokeDAOMethods
            // call, so nothing in the list is applied if a step throws before that call.
            DAOInvocationListGlobal = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

            // A repeat is an event with no id yet whose document, event type and sequential number
            // already have a pending or received event.
            if (ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);
                // Erro no processo atual caso o documento já esteja na base de processamento

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID,
                                               _processor.LogDocID,
                                               LogDocumentStatusEnum.Failed,
                                                                        JalvaTec.eFormsMessages.MessageFactoryType.Central,
                                                                        JalvaTec.eFormsMessages.StatusMessages.Erro,
                                                                        -1,
                                                                        JalvaTec.eFormsMessages.Messages.DocumentReceivedAgainInTheSystem.GetHashCode(),
                                                                        DAOInvocationListGlobal,
                                                                         null,
                                                                        JalvaTec.eFormsMessages.MessageType.Error);
                else
                    MessagesManager.AddLogMessage(_processor, JalvaTec.eFormsMessages.Messages.DocumentReceivedAgainInTheSystem,
                                                                        JalvaTec.eFormsMessages.StatusMessages.Erro,
                                                                        DAOInvocationListGlobal,
                                                                        null);

                // The repeated event's document is finalized and its own process is marked as
                // error; the earlier event is not changed.
                DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, _processorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, _processorVO.ProcessID, NewProcessStatus.Error));

                // The cast requires the job to be a TorrelioMDFeJobVO. With the flag set, the
                // integration process of the earlier receipt is reopened; otherwise a new
                // IntegrationEventRule15 integration process is created.
                if (((TorrelioMDFeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    var idProcessIntegration = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);

                    // A result of 0 or less means no earlier integration process was found, and
                    // nothing is reopened.
                    if (idProcessIntegration > 0)
                        DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, idProcessIntegration, NewProcessStatus.NotProcessed));
                }
                else
                {
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, DAOInvocationListGlobal, NewProcessStatus.NotProcessed);
                }

                // Applies the error message, the two statuses and the integration step together.
                _processor.ProcessService.InvokeDAOMethods(DAOInvocationListGlobal);
            }
            else
            { 

                // Outside a central environment no validation is done here, and the event goes
                // straight to insertion.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // On failure, ValidateMDFeEvent has already queued a rejection status and
                    // inserted the event. This branch then adds finalization and the integration
                    // step, applies the list and stops.
                    if (!ValidateMDFeEvent(_processor, ProcessorEnum.MDFeTransportPaymentEvent, DAOInvocationListGlobal))
                    {
                        _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe inválido: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);
                        // Only the document is finalized in this branch; unlike the repeat branch,
                        // the process status is not set to error.
                        DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                        if (((TorrelioMDFeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                        {
                            var idProcessIntegration = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);

                            // As in the repeat branch, an id of 0 or less leaves nothing to
                            // reopen.
                            if (idProcessIntegration > 0)
                                DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, idProcessIntegration, NewProcessStatus.NotProcessed));
                        }
                        else
                        {
                            JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, DAOInvocationListGlobal, NewProcessStatus.NotProcessed);
                        }

                        // Applies everything ValidateMDFeEvent and this branch queued in a single
                        // call.
                        _processor.ProcessService.InvokeDAOMethods(DAOInvocationListGlobal);

                        // Skips insertion and batching for an event that failed validation.
                        return;
                    }
                }

                // Insere o evento na base caso não tenha sido inserido
                if (_processor.EventID < 1)
                {
                    // Reached only when EventID is below 1, so an event that already has an id is
                    // not inserted again.
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Sending continues through ConnectorEventsLotsManager; this processor does
                // nothing more for the event here.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }
        /// <summary>
        /// Valida se o documento recebido em EventOut já está na base de processamento
        /// </summary>
        /// <returns></returns>
        private bool ValidateReSentDocument()
        {
            // Short-circuit evaluation: an event that already has an id is never treated as a
            // repeat, and the service is queried only for events without one.
            return _processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }

        /// <summary>
        /// Realiza a validação do evento de MDFe.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="eventProcessType"></param>
        /// <param name="sameTransactionMethods"></param>
        protected bool ValidateMDFeEvent(EventProcessorVO process, ProcessorEnum eventProcessType, List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Looks up this document's MDF-e send process in Authorized status; the checks below
            // need its XML.
            JalvaTec.Services.Business.Process.NewProcessVO mdfeSendProcess = _processor.ProcessService.GetProcess(process.LogDocID, ProcessorEnum.MDFeSend, LogDocumentStatusEnum.Authorized);
            XDocument documentProc = null;

            if (mdfeSendProcess != null)
            {
                // Namespaces are removed first, so the elements below are searched by plain names
                // such as ide and modal.
                documentProc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(mdfeSendProcess.Document));
            }
            else
            {
                // No authorized send process exists, so the event is rejected.
                _log.DebugFormat("MDF-e de autorização não consta na base de processamento.");
                // This status is written immediately through LogDocumentService rather than queued
                // in sameTransactionMethods.
                _processor.LogDocumentService.SetDocumentStatus(process.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                // Rejects the event with code 24 and queues an UpdateEvent carrying the same code;
                // the event is then inserted directly before false is returned.
                MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, 24, sameTransactionMethods);

                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(DAOMethod.UpdateEvent, _processor.EventID, 24, System.DateTime.Now, null));
                _processor.EventService.InsertEvent(_processor);
                return false;
            }

            // Refused if the document is cancelled or closed, or if ide exists and its modal is
            // not 1. A missing ide skips the modal test. Example: modal 2 is refused, modal 1
            // passes.
            if (_processor.LogDocumentService.HasStatus(process.LogDocID, LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Closed)
                || (documentProc.FindElement("ide") != null
                    && documentProc.FindElement("ide").FindChild("modal").ValueOrDefault() != "1"))
            {
                // The extra wording is added only for the conductor inclusion type; for the
                // MDFeTransportPaymentEvent call made in this class it stays empty.
                string addComplement = eventProcessType == ProcessorEnum.MDFeConductorInclusionEvent ? " ou o modal diverge de Rodoviário" : string.Empty;

                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado devido o documento já estar cancelado, ou encerrado{2}.", eventProcessType, _processor.InputFileName, addComplement);
                // The message row is inserted directly; only the status change below goes into the
                // caller's list.
                MessagesManager.InsertLogMessage(_processor.ProcessID, _processor.LogDocID, JalvaTec.eFormsMessages.Messages.DocumentFlowNotAllowEvent, JalvaTec.eFormsMessages.StatusMessages.Erro, JalvaTec.eFormsMessages.MessageType.Error);
                // This rejection uses code 30, unlike the code 24 used when the send process is
                // missing.
                MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, 30, sameTransactionMethods);

                // The event is inserted on this path as well, before false is returned.
                _processor.EventService.InsertEvent(_processor);
                return false;
            }

            // Both checks passed; the caller goes on to insert and batch the event.
            return true;
        }
    }
}
