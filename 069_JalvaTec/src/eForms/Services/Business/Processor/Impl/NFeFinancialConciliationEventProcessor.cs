/*
 * Prepares one NF-e financial conciliation event before it joins a lot. Process runs the work at
 * most once every 30 seconds per event VO and otherwise puts itself back on the queue; after a
 * DataBaseException it goes to the front of the queue. The work fills in the document XML and
 * event sequence number when they are missing. A resent event has its document finalized, its
 * process set to Error and a consult or integration process created. Otherwise the event is
 * inserted if it has no id, and this processor is handed to ConnectorEventsLotsManager.
 */
using log4net;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.Util.Log;
using Messages = JalvaTec.eFormsMessages.Messages;
using StatusMessages = JalvaTec.eFormsMessages.StatusMessages;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeFinancialConciliationEventProcessor : AbstractProcessor, JalvaTec.Services.Business.Processor.Core.IProcessor
    {
        /// <summary>
        /// Set from _processorVO at the start of each Process call. Every other method depends on
        /// that cast having run first.
        /// </summary>
        private EventProcessorVO _processor;
        private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeFinancialConciliationEventProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO)
        {

        }
        /// <summary>
        /// Used as the event label in this class's log messages.
        /// </summary>
        public string Name => "FinancialConciliation";
		
        public void Process()
        {
            try
            {
                this._processor = (EventProcessorVO)_processorVO;
                // Example: if LastExecution was 12 seconds ago, diff is 12, so the processor
                // sleeps 10 ms and goes back on the queue. At 31 seconds it records the current
                // time and runs. Because LastExecution is updated before ProcessEvent, an
                // exception from ProcessEvent still starts a new 30-second window.
                TimeSpan diff = DateTime.Now.Subtract(_processor.LastExecution);
                if (diff.TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException exception)
            {
                ProcessorData.DBException = exception;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ProcessEvent()
        {
            // Order matters: CheckSequentialNumber reads eXml, which CheckDocumentXml may have
            // just loaded from the stored process.
            CheckDocumentXml();
            CheckSequentialNumber();

            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            List<LogDocumentStatusEnum> documentStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            CheckEventResentByErp(sameTransactionMethods, documentStatus);
        }

        private void CheckEventResentByErp(List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, List<LogDocumentStatusEnum> documentStatus)
        {
            var shouldContinue = true;

            if (!ValidateReSentDocument(documentStatus))
            {
                _log.DebugFormat("Evento de {0} reenviado pelo ERP. Documento: {1}, Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                // In a central ambient, the resend is stored as a Failed status using the
                // message's GetHashCode value. Otherwise a plain log message is added.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.EFORMS, StatusMessages.Erro, -1,
                        Messages.SEFAZ_EVENT_RESENT_BY_ERP.GetHashCode(), sameTransactionMethods);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.SEFAZ_EVENT_RESENT_BY_ERP, StatusMessages.Erro, sameTransactionMethods);

                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus,
                    new object[] {_processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized}));
                
                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus,
                    new object[] { _processor.ProcessID, NewProcessStatus.Error }));

                // The job setting picks the follow-up: a consult process with argument "1", or an
                // IntegrationEventRule15 integration process after which the DAO list is run.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15,
                        sameTransactionMethods, NewProcessStatus.NotProcessed);
                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
            }
            else
            {
                // An EventID below 1 means the event has no row yet. After InsertEvent, the log
                // line prints the EventID held on the VO.
                if (_processor.EventID < 1 && shouldContinue)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de {0} sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                if (shouldContinue)
                    ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        /// <summary>
        /// Values below 1 count as unset. In that case the number is read from the event XML held
        /// in eXml.
        /// </summary>
        private void CheckSequentialNumber()
        {
            if (_processor.EventSequentialNumber < 1)
            {
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);
            }
        }

        /// <summary>
        /// Runs only when eXml is null or empty. It loads the stored process and takes its
        /// Document, and replaces ExtraDoc only with a non-empty value.
        /// </summary>
        private void CheckDocumentXml()
        {
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                var processVO = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = processVO.Document;

                if (!String.IsNullOrEmpty(processVO.ExtraDoc))
                    _processor.ExtraDoc = processVO.ExtraDoc;
            }
        }

        /// <summary>
        /// Returns false, meaning the event was resent, in two cases. First, the event has no id
        /// and a pending or received event already exists for the same LogDocID, EventType and
        /// sequence number. Second, the document has any Cancelled, Forbidden or Nullify status.
        /// Because &amp;&amp; binds tighter than ||, the status check applies even to events that
        /// already have an id.
        /// </summary>
        private bool ValidateReSentDocument(List<LogDocumentStatusEnum> documentStatus)
        {
            if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber)
                || documentStatus.Any(s => s.IsEqualsAny(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Nullify)))
            {
                return false;
            }

            return true;
        }

        public void Recovery(Exception ex)
        {
         
        }
    }
}
