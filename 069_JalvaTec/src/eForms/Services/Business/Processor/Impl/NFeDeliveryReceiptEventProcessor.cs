/*
 * Prepares a single NF-e delivery-receipt event and hands it to the lot manager that dispatches
 * events in lots. Process throttles runs per event to one every 30 seconds, re-queuing itself
 * otherwise, and puts itself back on top of the queue after a database exception. ProcessEvent
 * loads the document XML and sequence number when they are missing, then rejects resent or closed
 * documents. Otherwise it inserts the event row once and registers with
 * ConnectorEventsLotsManager. A rejected resend either finalizes the document and creates a
 * consult process or flags an ERP rule-15 integration, depending on a job setting.
 */
using System;
using System.Collections.Generic;
using log4net;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using System.Linq;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Log;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Uses the shared _processorVO from AbstractProcessor as an EventProcessorVO, so the fields it
    /// changes, such as eXml and EventID, persist across re-queues.
    /// </summary>
    internal class NFeDeliveryReceiptEventProcessor : AbstractProcessor, IProcessor
    {
        public string Name
        {
            get { return "Comprovante de Entrega Eletronico da NF-e"; }
        }

        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeDeliveryReceiptEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        /// <summary>
        /// For example, a last run 12 seconds ago leads to a 10 ms sleep and a re-queue, while 31
        /// seconds stamps LastExecution and processes the event; exceptions other than
        /// DataBaseException propagate.
        /// </summary>
        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;
                TimeSpan diffTime = DateTime.Now.Subtract(_processor.LastExecution);

                if (diffTime.TotalSeconds > 30)
                {   
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (eForms.Core.DataBaseException ex)
            {
                ProcessorData.DBException = ex;
                // Keeps the exception on the processor data and re-queues at the front, so the
                // same event is retried before newer work.
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ProcessEvent()
        {
            bool insertEvent = true;
            List<DAOMethodInvocationItem> sameTransactionMethods;

            // The event XML is fetched from the stored process only when absent; ExtraDoc is
            // overwritten only by a non-empty value.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO curProcess = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = curProcess.Document;

                if (!string.IsNullOrEmpty(curProcess.ExtraDoc))
                    _processor.ExtraDoc = curProcess.ExtraDoc;
            }

            // A sequence number below 1 means it was not supplied, so it is read from the event
            // XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // A false result means this send is a duplicate or the document is cancelled,
            // forbidden or nullified, so no event is inserted or dispatched.
            if (!ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de comprovante de entrega NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID,
                        LogDocumentStatusEnum.Failed,
                        eFormsMessages.MessageFactoryType.Integration,
                        eFormsMessages.StatusMessages.TreatedError, -1, (int)eFormsMessages.Messages.EventNotProcessed, sameTransactionMethods);
                else
                    MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.EventNotProcessed, eFormsMessages.StatusMessages.TreatedError, sameTransactionMethods);

                // This job setting chooses between closing the document with a follow-up NFe
                // consult process and flagging it for ERP integration under rule 15.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    sameTransactionMethods.Add(
                       new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));

                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);

                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));

                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
            }
            else
            {
                // An EventID below 1 means the event row doesn't exist yet; InsertEvent is
                // expected to fill EventID, which the log line then prints.
                if (_processor.EventID < 1 && insertEvent)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de comprovante de entrega NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                if (insertEvent) ConnectorEventsLotsManager.Instance.AddEventProcessor(this);   
            }
        }

        /// <summary>
        /// Returns false when a not-yet-inserted event (EventID below 1) collides with a pending or
        /// received event of the same type and sequence on this log document, or when the document
        /// has a Cancelled, Forbidden or Nullify status; an event that already has an ID skips the
        /// duplicate check.
        /// </summary>
        private bool ValidateReSentDocument()
        {
            var docStatusCollection = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            if ((!(_processor.EventID >= 1) && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber)) ||
                docStatusCollection.Any(s => s.IsEqualsAny(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Nullify)))
                return false;

            return true;
        }

        public void Recovery(Exception ex)
        {
            return;
        }
    }
}
