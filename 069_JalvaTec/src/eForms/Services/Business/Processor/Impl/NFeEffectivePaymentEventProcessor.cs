/*
 * Prepares one effective-payment event so it can be sent as part of a lot. Process limits itself:
 * if 30 seconds or less have passed since LastExecution, it sleeps briefly and re-queues itself;
 * otherwise it stamps LastExecution and runs ProcessEvent. ProcessEvent loads the document XML
 * when it is missing and derives the event sequence number. It then takes one of three paths: it
 * rejects a resend, rejects a document that is cancelled, forbidden or nullified, or stores the
 * event and hands this processor to ConnectorEventsLotsManager. A DataBaseException puts the
 * processor back at the top of the queue; any other error is wrapped in EntryException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using MessageType = JalvaTec.eFormsMessages.MessageType;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeEffectivePaymentEventProcessor : AbstractProcessor, IProcessor
    {
        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public string Name => "Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente";

        public NFeEffectivePaymentEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // For example, a last run 12 seconds ago leads to a re-queue, and a last run 31
                // seconds ago lets the event run.
                var ts = DateTime.Now.Subtract(_processor.LastExecution);

                if (ts.TotalSeconds > 30d)
                {
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    // The short sleep keeps a processor that was just re-queued from cycling
                    // through the queue in a tight loop.
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // The exception is kept on the processor data, and the processor goes to the top
                // of the queue so it is retried first.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string message = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(message, ex);
            }
        }

        private void ProcessEvent()
        {
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // The document XML is loaded lazily from the originating process. ExtraDoc is replaced
            // only when the stored value is non-empty.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                var firstProcess = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = firstProcess.Document;
                if (!string.IsNullOrEmpty(firstProcess.ExtraDoc))
                    _processor.ExtraDoc = firstProcess.ExtraDoc;
            }

            
            // A sequence number below 1 counts as unset and is read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // The resend check comes before the permission check. A resent event on a cancelled
            // document is therefore reported under BusinessRule03, not BusinessRule04.
            if (EventReset())
            {
                _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                // In a central environment, a Failed status with code -1 is recorded along with
                // the message. Elsewhere only the message is logged.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed,
                        MessageFactoryType.Business, StatusMessages.Erro, -1, Messages.BusinessRule03.GetHashCode(), sameTransactionMethods);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.BusinessRule03, StatusMessages.Erro, sameTransactionMethods);

                // When this job setting is on, the resend creates an NFe consult process instead
                // of an ERP integration process for rule 15.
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
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
            }
            else if (EventNotPermitted())
            {
                _log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                // BusinessRule04 is logged, the process is set to Error, the document is set to
                // Finalized, and the ERP is notified under rule 30, all in one DAO call.
                MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, MessageFactoryType.Business, StatusMessages.Erro, Messages.BusinessRule04.GetHashCode(), sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, sameTransactionMethods, NewProcessStatus.NotProcessed);
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                // An EventID below 1 means the event has not been stored yet. This check keeps a
                // re-queued processor from inserting the event a second time.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // This processor sends nothing itself. The lot manager collects it, and the lot
                // response is processed by a lot processor.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        public void Recovery(Exception ex)
        {
        }

        private Boolean EventReset()
        {
            // Only an event that is not yet stored can count as a resend. It does when the
            // document already has a pending or received event with the same type and sequence
            // number.
            return _processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }

        private Boolean EventNotPermitted()
        {
            // If any of these three statuses appears in the document's status history, the event
            // is blocked.
            IList<LogDocumentStatusEnum> logDocumentStatuses = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
            return logDocumentStatuses.Contains(LogDocumentStatusEnum.Cancelled) 
                || logDocumentStatuses.Contains(LogDocumentStatusEnum.Forbidden) 
                || logDocumentStatuses.Contains(LogDocumentStatusEnum.Nullify);
        }
    }
}
