/*
 * Handles an MDF-e conductor inclusion event taken from a processing queue. Process runs the work
 * at most once every 30 seconds per processor VO; otherwise it puts itself back on the queue, and
 * on a database error it goes back on top of the queue. ProcessConductorInclusionEvent loads the
 * document XML and sequential number, then takes one of two paths. If the event is a resend, it
 * records an error and finalizes the document. Otherwise, in the central ambient, it first
 * validates the event against the authorized MDF-e, then persists the event if needed and
 * registers itself with ConnectorEventsLotsManager. Most status writes are collected in a
 * DAOMethodInvocationItem list and run together through InvokeDAOMethods.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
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
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class MDFeConductorInclusionEventProcessor : AbstractProcessor, IProcessor
    {
        #region Atributos

        /// <summary>
        /// Set from the base _processorVO at the start of every Process call, so the other methods
        /// depend on Process running first.
        /// </summary>
        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        #endregion

        #region Construtor

        public MDFeConductorInclusionEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        #endregion

        #region IProcessor Membros

        public string Name
        {
            get { return "MDFeInclusaoDeCondutor"; }
        }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // Throttle: if LastExecution was 20 seconds ago, the else branch requeues this
                // processor; the work runs only once more than 30 seconds have passed.
                if (DateTime.Now.Subtract(_processor.LastExecution).TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;

                    ProcessConductorInclusionEvent();
                }
                else
                {
                    // The short sleep comes before requeuing this same instance to the back of the
                    // queue.
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.Core.DataBaseException ex)
            {
                // The exception is kept on ProcessorData and the processor goes to the top of the
                // queue, so it is retried before other queued work.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex) { }

        #endregion

        private void ProcessConductorInclusionEvent()
        {
            // The document is read from the process record only when the VO has no XML yet;
            // ExtraDoc is replaced only when the process has a non-empty one.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;

                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A value below 1 means no sequential number has been set yet, so it is read from the
            // event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Collects the DAO calls for this run so they can be executed together by
            // InvokeDAOMethods.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // In the resend case the event is not inserted or sent; it only ends with an error
            // status.
            if (ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de Inclusão de Condutor MDFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                // The central ambient records the message together with a Failed log status; the
                // other ambient adds only the log message.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.MDFe, StatusMessages.Erro, -1, Messages.MDFeEventResent.GetHashCode(), sameTransactionMethods, null, MessageType.Error);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.MDFeEventResent, StatusMessages.Erro, sameTransactionMethods, null);

                // The document is finalized and the process is set to Error, both in the same
                // batch as the message.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processorVO.ProcessID, NewProcessStatus.Error }));

                // The integration step must be added before InvokeDAOMethods, or it would not run
                // with the rest of the batch.
                AddIntegrationProcess(sameTransactionMethods);

                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // Validation runs only in the central ambient; elsewhere the event goes
                    // straight to insertion.
                    if (!ValidateMDFeEvent(_processor, ProcessorEnum.MDFeConductorInclusionEvent, sameTransactionMethods))
                    {
                        _log.DebugFormat("Evento de Inclusão de Condutor MDFe inválido: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                        // ValidateMDFeEvent has already added its rejection status to the same
                        // list, so this batch carries both.
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                        AddIntegrationProcess(sameTransactionMethods);

                        _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        return;
                    }
                }

                // An EventID below 1 means the event has no stored record yet; the log line that
                // follows reports the EventID after the insert.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de Inclusão de Condutor MDFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        /// <summary>
        /// Depends on the job flag. If it is set, the last receipt integration process for this
        /// document, event type and sequence is reset to NotProcessed, but only when one exists (id
        /// &gt; 0). If it is not set, a new IntegrationEventRule15 process is queued. TorrelioJob
        /// must be a TorrelioMDFeJobVO for the cast to succeed.
        /// </summary>
        private void AddIntegrationProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            if (((TorrelioMDFeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
            {
                long integrationProcessId = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);

                if (integrationProcessId > 0)
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { integrationProcessId, NewProcessStatus.NotProcessed }));
            }
            else
            {
                ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);
            }
        }

        /// <summary>
        /// A resend is detected only for events not yet stored (EventID &lt; 1). Because of the
        /// short-circuit, HasPendingOrReceivedEvent is not called when EventID is already set.
        /// </summary>
        private bool ValidateReSentDocument()
        {
            return _processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }

        /// <summary>
        /// Returns false in three cases: there is no authorized MDFeSend process for the document,
        /// the document is cancelled or closed, or the modal in the authorization XML is not "1".
        /// Each rejection adds a RejectedEvent status to the list and inserts the event record.
        /// Service calls go through _processor, while the document id comes from the process
        /// argument.
        /// </summary>
        protected bool ValidateMDFeEvent(EventProcessorVO process, ProcessorEnum eventProcessType, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            NewProcessVO authorizationProcess = _processor.ProcessService.GetProcess(process.LogDocID, ProcessorEnum.MDFeSend, LogDocumentStatusEnum.Authorized);
            XDocument authorizationXml = null;

            if (authorizationProcess != null)
            {
                // Namespaces are stripped before parsing so the lookups below can use the plain
                // name "ide".
                authorizationXml = XDocument.Parse(uUtil.RemoveNamespaceFromXml(authorizationProcess.Document));
            }
            else
            {
                _log.DebugFormat("MDF-e de autorização não consta na base de processamento.");
                // This status change is written at once, not through the list; the UpdateEvent
                // call is added to the list instead.
                _processor.LogDocumentService.SetDocumentStatus(process.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, 24, sameTransactionMethods, MessageFactoryType.Geral);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { _processor.EventID, 24, DateTime.Now, null }));
                _processor.EventService.InsertEvent(_processor);
                return false;
            }

            bool isCancelledOrClosed = _processor.LogDocumentService.HasStatus(process.LogDocID, new LogDocumentStatusEnum[] { LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Closed });
            // Counts as not road modal only when an ide element exists and its modal child is
            // something other than "1". For example, modal "2" blocks the event, while a missing
            // ide does not.
            bool isNotRoadModal = DataServiceExtensions.FindElement(authorizationXml, "ide") != null
                && DataServiceExtensions.ValueOrDefault(DataServiceExtensions.FindChild(DataServiceExtensions.FindElement(authorizationXml, "ide"), "modal")) != "1";

            if (isCancelledOrClosed || isNotRoadModal)
            {
                // The modal wording is appended only for the conductor inclusion type, which is
                // the type this class passes in.
                string modalMessage = eventProcessType == ProcessorEnum.MDFeConductorInclusionEvent ? " ou o modal diverge de Rodoviário" : string.Empty;
                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado devido o documento já estar cancelado, ou encerrado{2}.", eventProcessType, _processor.InputFileName, modalMessage);
                // The blocked message is inserted directly, while the status change is added to
                // the list.
                MessagesManager.InsertLogMessage(_processor.ProcessID, _processor.LogDocID, Messages.MDFeEventBlocked, StatusMessages.Erro, MessageType.Error, null);
                MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, 30, sameTransactionMethods, MessageFactoryType.Geral);
                _processor.EventService.InsertEvent(_processor);
                return false;
            }

            return true;
        }
    }
}
