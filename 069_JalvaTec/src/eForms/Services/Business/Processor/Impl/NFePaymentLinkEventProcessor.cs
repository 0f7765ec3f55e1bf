/*
 * Prepares one payment link NFe event for sending. Process limits runs to one every 30 seconds and
 * re-queues the processor on database errors. ProcessEvent loads the event XML and sequence
 * number, then picks one of three outcomes. A resent event finalizes the document. A document with
 * a Cancelled, Forbidden or Nullify status also finalizes it, with the event refused. Otherwise
 * the event is stored and the processor is passed to ConnectorEventsLotsManager. Writes are
 * gathered in one DAOMethodInvocationItem list and handed on together. _processor is set on each
 * Process call and read by every other member.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using eFormsService = JalvaTec.Services;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processador de Eventos de NFe.
    /// </summary>
    internal class NFePaymentLinkEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Processo de evento.
        /// </summary>
        private EventProcessorVO _processor;

        /// <summary>
        /// Display name used in log lines and error messages.
        /// </summary>
        public string Name { get { return "Vinculação Pagamento"; } }

        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFePaymentLinkEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        public void Process()
        {
            try
            {
                this._processor = (EventProcessorVO)this._processorVO;

                // Example: if the last run was 20 seconds ago, the event is re-queued. After 30
                // seconds it runs again.
                TimeSpan span = DateTime.Now.Subtract(this._processor.LastExecution);

                if (span.TotalSeconds > 30)
                {
                    // Set before ProcessEvent, so a failed run still counts toward the 30-second
                    // wait.
                    this._processor.LastExecution = DateTime.Now;

                    this.ProcessEvent();
                }
                else
                {
                    // Brief pause before re-queueing, so throttled processors do not cycle without
                    // rest.
                    Thread.Sleep(10);
                    this._processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // Keeps the database error on the processor data and puts this processor at the
                // head of the queue for a retry.
                this.ProcessorData.DBException = ex;
                this.ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Other errors are rethrown wrapped, with the name and ProcessID added.
                string mensagem = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", this.Name, this._processor.ProcessID);
                throw new EntryException(mensagem, ex);
            }
        }

        private void ProcessEvent()
        {
            // Status and message writes for this event, handed on as one batch.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Loads the event XML from the stored process when it is not in memory. ExtraDoc is
            // kept unless the stored one has a value.
            if (string.IsNullOrEmpty(this._processor.eXml))
            {
                eFormsService.Business.Process.NewProcessVO newProcess = this._processor.ProcessService.GetProcess(this._processor.ProcessID);
                this._processor.eXml = newProcess.Document;

                if (!string.IsNullOrEmpty(newProcess.ExtraDoc))
                {
                    this._processor.ExtraDoc = newProcess.ExtraDoc;
                }
            }

            // Below 1 means no sequence number yet, so it is read from the XML.
            if (this._processor.EventSequentialNumber < 1)
            {
                this._processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(this._processor.eXml);
            }


            // Checked first, so a resent event is reported as a duplicate even when the document
            // status would also block it.
            if (this.EventReset())
            {
                this._log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", this.Name, this._processor.DocumentKey, this._processor.EventSequentialNumber);

                // In a central environment the duplicate is recorded together with a Failed
                // status. Otherwise only the warning message is added.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    MessagesManager.AddLogMessageAndStatus(this._processor.ProcessID,
                        this._processor.LogDocID, eFormsService.Business.LogDocument.LogDocumentStatusEnum.Failed,
                        eFormsMessages.MessageFactoryType.NFe, eFormsMessages.StatusMessages.Warning,
                        -1, (int)eFormsMessages.Messages.ProcessingDuplicatedEvent,
                        sameTransactionMethods, null, eFormsMessages.MessageType.Error);
                }
                else
                {
                    MessagesManager.AddLogMessage(this._processor, eFormsMessages.Messages.ProcessingDuplicatedEvent, eFormsMessages.StatusMessages.Warning, sameTransactionMethods);
                }

                // SERÃO INSERIDOS NA BASE HISTÓRICO, WORKFLOW E ERP EM EVENTOS SENDO RESETADOS E ENVIAR ESSES EVENTOS RESETADOS COMO "FINALIZADOS"
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    // The writes in this branch go to CreateConsultProcess along with a new
                    // NFeConsult process, not to InvokeDAOMethods.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, this._processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this._processor.ProcessID, NewProcessStatus.Error));

                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);

                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", this._processor.DocumentKey);
                }
                else
                {
                    // The process ends in Error and the document is finalized. An
                    // IntegrationEventRule15 integration process is added before the writes run.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this._processor.ProcessID, NewProcessStatus.Error));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, this._processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    ERPManager.CreateIntegrationProcess(this._processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);

                    this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }

            }
            else if (this.EventNotPermitted())
            {
                // A blocking document status stops the event. The process ends in Error, the
                // document is finalized and an IntegrationEventRule30 integration process is
                // created.
                this._log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", this.Name, this._processor.DocumentKey, this._processor.EventSequentialNumber);

                // GRUPO DE MENSAGENS NFe = 3
                MessagesManager.AddLogMessage(this._processor.ProcessID, this._processor.LogDocID, MessageFactoryType.NFe, StatusMessages.Warning, (int)Messages.EventNotPermittedBySefaz, sameTransactionMethods, null, MessageType.Error);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this._processor.ProcessID, NewProcessStatus.Error));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, this._processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, sameTransactionMethods);
                this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                // The event is inserted only while it has no ID, so a later run for an event that
                // already has an ID does not insert it again.
                if (this._processor.EventID < 1)
                {
                    this._processor.EventService.InsertEvent(this._processor);
                    this._log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}",
                        this.Name, this._processor.EventSequentialNumber, this._processor.DocumentKey, this._processor.EventID);
                }

                // From here sending is up to ConnectorEventsLotsManager, which receives this
                // processor.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        public void Recovery(Exception ex)
        {
        }

        private bool EventReset()
        {
            // A duplicate needs both: no ID on this event, and a pending or received event in the
            // service for the same document, event type and sequence number.
            return this._processor.EventID < 1 && this._processor.EventService.HasPendingOrReceivedEvent(this._processor.LogDocID, this._processor.EventType, this._processor.EventSequentialNumber);
        }

        private bool EventNotPermitted()
        {
            // All statuses ever logged for the document are read. Any of Cancelled, Forbidden or
            // Nullify makes the event not permitted.
            List<LogDocumentStatusEnum> status = this._processor.LogDocumentService.FindAllLogDocumentStatusEnum(this._processor.LogDocID);
            return (status.Contains(LogDocumentStatusEnum.Cancelled) || status.Contains(LogDocumentStatusEnum.Forbidden) || status.Contains(LogDocumentStatusEnum.Nullify));
        }
    }
}
