/*
 * Handles an MDF-e DF-e inclusion event that is waiting to be sent. Process runs the work at most
 * once every 30 seconds per processor record; before that it puts itself back on the queue.
 * ProcessDFeInclusionEvent loads the event XML if needed and works out the sequential number. It
 * then either rejects a resent event, rejects an event that fails validation in the central
 * environment, or stores the event and hands this processor to ConnectorEventsLotsManager. Most
 * rejection writes are gathered in one DAOMethodInvocationItem list and run together through
 * InvokeDAOMethods.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using MessageType = JalvaTec.eFormsMessages.MessageType;
using MessagesManager = JalvaTec.Services.Util.MessagesManager;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class MDFeDFeInclusionEventProcessor : AbstractProcessor, IProcessor
    {                
        /// <summary>
        /// Set at the start of Process from the base class's _processorVO; every other method reads
        /// it, so Process must run first.
        /// </summary>
        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        #region Methods

        public MDFeDFeInclusionEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        public string Name
        {
            get { return "MDFeInclusaoDeDFe"; }
        }

        public void Process()
        {
            try
            {
                // The cast throws if the record is not an EventProcessorVO, and only
                // DataBaseException is caught below.
                _processor = (EventProcessorVO)_processorVO;

                // Example: if LastExecution was 10 seconds ago, 10 > 30 is false, so the processor
                // sleeps 10 ms and goes back on the queue. LastExecution is updated before the
                // work runs, so a failed run still waits out the interval.
                if ((DateTime.Now.Subtract(_processor.LastExecution)).TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;

                    ProcessDFeInclusionEvent();
                }
                else
                {
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbex)
            {
                // Keeps the database exception and puts this processor at the front of the queue
                // so it is retried next.
                ProcessorData.DBException = dbex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }
        private void ProcessDFeInclusionEvent()
        {
            // Every item added here runs in a single InvokeDAOMethods call at the end of the
            // chosen branch.
            var daoMethodsToExecuteSameTransaction = new List<DAOMethodInvocationItem>();
            // The document is read from the process record only when it is missing; ExtraDoc is
            // replaced only when the process has a non-empty one.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // Any value below 1 counts as unset, and the number is then read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // A resend is an event with no EventID yet whose document, type and sequence already
            // have a pending or received event.
            if (ValidateReSentDocument())
            {
                _log.DebugFormat("Evento MDF-e de Inclusão de DF-e reenviado pelo ERP: Documento: {0} - Sequencial: {1}",
                    _processor.DocumentKey, _processor.EventSequentialNumber);

                // The central environment logs both a Failed status and the message, while other
                // setups only add the message.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Integration, StatusMessages.Erro,
                    -1, Messages.EventAlreadySent.GetHashCode(), daoMethodsToExecuteSameTransaction, null, MessageType.Both);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.EventAlreadySent, StatusMessages.Erro, daoMethodsToExecuteSameTransaction, null);

                daoMethodsToExecuteSameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                daoMethodsToExecuteSameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processorVO.ProcessID, NewProcessStatus.Error));

                // With the job flag set, the last reception-event integration process is reset to
                // NotProcessed, but only if one exists (an ID above 0). Without the flag, a new
                // IntegrationEventRule15 process is created instead.
                if (((TorrelioMDFeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    var IntegrationProcessIDofReceptEvent = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
                    if (IntegrationProcessIDofReceptEvent > 0)
                        daoMethodsToExecuteSameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, IntegrationProcessIDofReceptEvent, NewProcessStatus.NotProcessed));                    
                }
                else
                {                    
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, daoMethodsToExecuteSameTransaction, NewProcessStatus.NotProcessed);
                }

                _processor.ProcessService.InvokeDAOMethods(daoMethodsToExecuteSameTransaction);
            }
            else
            {
                // Validation runs only in the central environment; elsewhere every event that is
                // not a resend goes straight to insertion.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    if (!ValidateMDFeEvent(_processor, ProcessorEnum.MDFeDFeInclusionEvent, daoMethodsToExecuteSameTransaction))
                    {
                        _log.DebugFormat("Evento de MDF-e de Inclusão de DF-e inválido: Documento: {0} - Sequencial: {1}",
                             _processor.DocumentKey, _processor.EventSequentialNumber);

                        daoMethodsToExecuteSameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                        // Same integration handling as the resend branch, so the ERP gets a final
                        // status for the rejected event.
                        if (((TorrelioMDFeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                        {
                            var IntegrationProcessIDofReceptEvent = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);

                            if (IntegrationProcessIDofReceptEvent > 0)
                                daoMethodsToExecuteSameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, IntegrationProcessIDofReceptEvent, NewProcessStatus.NotProcessed));
                        }
                        else
                        {
                            ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, daoMethodsToExecuteSameTransaction, NewProcessStatus.NotProcessed);
                        }

                        _processor.ProcessService.InvokeDAOMethods(daoMethodsToExecuteSameTransaction);
                        // Returning here skips event insertion and the handoff to the lots
                        // manager.
                        return;
                    }
                }

                // The event is inserted only once; an EventID of 1 or more means it is already
                // stored, and the ID is then logged.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento MDF-e de Inclusão de DF-e sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Sending continues through the connector's event lots, so this method writes no
                // final status for the valid path.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        /// <summary>
        /// The EventID check keeps an event that this processor already inserted from being treated
        /// as its own resend.
        /// </summary>
        private bool ValidateReSentDocument()
        {
            return _processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }

        /// <summary>
        /// Returns false and records a rejection in three cases: there is no authorized MDFeSend
        /// process, the document is cancelled or closed, or its ide modal is not "1".
        /// </summary>
        protected bool ValidateMDFeEvent(EventProcessorVO process, ProcessorEnum eventProcessType, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            var procAuthorize = _processor.ProcessService.GetProcess(process.LogDocID, ProcessorEnum.MDFeSend, LogDocumentStatusEnum.Authorized);
            XDocument fiscalDocument = null;

            if (procAuthorize != null)
            {
                // Namespaces are removed first so that FindElement can match "ide" by its bare
                // name.
                fiscalDocument = XDocument.Parse(uUtil.RemoveNamespaceFromXml(procAuthorize.Document));
            }
            else
            {
                _log.DebugFormat("MDF-e de autorização não consta na base de processamento.");

                // This call and the InsertEvent below run at once and are not part of the batch
                // list; only the status and the UpdateEvent item wait for InvokeDAOMethods.
                _processor.LogDocumentService.SetDocumentStatus(process.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, 24, sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, _processor.EventID, 24, DateTime.Now, null));
                _processor.EventService.InsertEvent(_processor);

                return false;
            }

            // If the document has no ide element, the modal check is skipped and only the
            // cancelled or closed status is tested.
            if (_processor.LogDocumentService.HasStatus(process.LogDocID, LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Closed)
                || (fiscalDocument.FindElement("ide") != null
                && fiscalDocument.FindElement("ide").FindChild("modal").ValueOrDefault() != "1"))
            {
                // Because ProcessDFeInclusionEvent passes MDFeDFeInclusionEvent, this suffix is
                // empty on that path.
                string adicionalModal = eventProcessType == ProcessorEnum.MDFeConductorInclusionEvent ? " ou o modal diverge de Rodoviário" : string.Empty;
                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado devido o documento já estar cancelado, ou encerrado{2}.",
                    eventProcessType, _processor.InputFileName, adicionalModal);

                // The message is written with no batch list, while the RejectedEvent status after
                // it joins the caller's transaction list.
                MessagesManager.InsertLogMessage(_processor.ProcessID, _processor.LogDocID, Messages.DocumentAlreadyCanceled, StatusMessages.Erro, MessageType.Both, null);
                MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, 30, sameTransactionMethods);
                _processor.EventService.InsertEvent(_processor);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes no action on the exception it receives.
        /// </summary>
        public void Recovery(Exception ex)
        {
        }      

        #endregion


    }
}
