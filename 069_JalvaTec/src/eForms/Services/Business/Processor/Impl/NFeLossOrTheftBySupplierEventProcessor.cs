/*
 * Prepares one NFe event for sending. Process allows at most one run every 30 seconds.
 * ProcessEvent loads the event XML and its sequence number, then takes one of three paths. A
 * resent event finalizes the document. An event for a document with a Cancelled, Forbidden or
 * Nullify status is refused and also finalizes the document. Otherwise the event is stored and
 * this processor is handed to ConnectorEventsLotsManager. Status and message writes are gathered
 * in one DAOMethodInvocationItem list and handed on together. _processor is set at the start of
 * each Process call, and the other members read it.
 */
using log4net;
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
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeLossOrTheftBySupplierEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of the base class's _processorVO. It is assigned on each Process call and
        /// stays null until the first one.
        /// </summary>
        private EventProcessorVO _processor;
        public string Name { get { return "Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor"; } }
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeLossOrTheftBySupplierEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // Throttle example: if LastExecution was 12 seconds ago, the processor goes back
                // into the queue. At 31 seconds it stamps the time and runs.
                if (DateTime.Now.Subtract(_processor.LastExecution).TotalSeconds > 30)
                {
                    // Stamped before ProcessEvent, so a run that throws still waits the full 30
                    // seconds before its next attempt.
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    // The short sleep keeps a queue that holds only throttled processors from
                    // cycling at full speed.
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // The database error is kept on the processor data, and the processor goes to the
                // front of the queue for another try instead of failing.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Any other error is wrapped with the processor name and ProcessID and rethrown.
                var mensagem = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(mensagem, ex);
            }
        }

        private void ProcessEvent()
        {
            // Collects status and message writes so they are handed on together instead of being
            // written one by one.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // If the event XML is not loaded yet, it is read from the stored process. ExtraDoc is
            // replaced only when the stored one is non-empty.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO newProcess = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = newProcess.Document;
                if (!string.IsNullOrEmpty(newProcess.ExtraDoc))
                    _processor.ExtraDoc = newProcess.ExtraDoc;
            }

            // A sequence number below 1 means none was set, so it is read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // The resend check runs before the status check, so a resent event on a cancelled
            // document is reported as a duplicate rather than as not permitted.
            if (EventReset())
            {
                _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.NFe, StatusMessages.Warning, -1, ((int)Messages.ProcessingDuplicatedEvent), sameTransactionMethods, null, MessageType.Error);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.ProcessingDuplicatedEvent, StatusMessages.Warning, sameTransactionMethods);

                // With this job setting, the document is finalized, the process is marked Error
                // and an NFeConsult process is created with the same list of writes. Otherwise an
                // IntegrationEventRule15 integration process is created and the writes are run
                // here.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));

                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
            }
            else if (EventNotPermitted())
            {
                // The document already carries a blocking status, so the event is not sent. The
                // process ends in Error, the document is finalized and an IntegrationEventRule30
                // integration process is queued.
                _log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, MessageFactoryType.NFe, StatusMessages.Warning, ((int)Messages.EventNotPermittedBySefaz), sameTransactionMethods, null, MessageType.Error);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, sameTransactionMethods);
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                // Only an event without an ID is inserted, so a run for an event that already has
                // an ID does not insert it again.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);

                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}",
                        Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Sending happens outside this class: the processor itself is handed to
                // ConnectorEventsLotsManager.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        public void Recovery(Exception ex)
        {
        }

        private bool EventReset()
        {
            // True only for an event with no ID yet when the service already holds a pending or
            // received event with the same document, event type and sequence number.
            return _processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }
        private bool EventNotPermitted()
        {
            // Reads every status logged for the document. Any one of Cancelled, Forbidden or
            // Nullify blocks the event.
            var status = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
            return (status.Contains(LogDocumentStatusEnum.Cancelled) || status.Contains(LogDocumentStatusEnum.Forbidden) || status.Contains(LogDocumentStatusEnum.Nullify));
        }
    }
}
