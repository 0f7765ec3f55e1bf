/*
 * Prepares a single estimated-delivery-date update event for sending in a lot. Process limits
 * re-runs: if 30 seconds or less have passed since LastExecution, it sleeps briefly and puts
 * itself back in the queue; otherwise ProcessEvent runs. ProcessEvent first fills in the document
 * XML and the sequence number if they are missing. It then either handles the event as a resend,
 * refuses it because of the document's status, or stores it and hands it to
 * ConnectorEventsLotsManager. Database errors push the processor back to the top of the queue, and
 * any other error is wrapped in an EntryException.
 */
using System;
using System.Collections.Generic; 

using log4net;
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.Processor.Core ;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Events;
using System.Threading;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeUpdateEstimatedDeliveryDateEventProcessor : AbstractProcessor, IProcessor
    {
        #region Propriedades

        #region Name

        public string Name => "Atualização da Data de Previsão de Entrega";

        #endregion

        #region Processor

        /// <summary>
        /// Set from _processorVO at the start of each Process call and used by all the other
        /// methods.
        /// </summary>
        private EventProcessorVO _processor;

        #endregion

        #region Log

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        #endregion

        #endregion

        #region Metodos

        #region Construtores

        public NFeUpdateEstimatedDeliveryDateEventProcessor(ProcessorVO processorVO)
                                                            : base(processorVO)
        {

        }

        #endregion

        #region Metodos Publicos

        #region Process

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;
                var diffExecution = DateTime.Now.Subtract(_processor.LastExecution);
                // Strictly greater than 30: with LastExecution 10:00:00, a run at 10:00:20 is
                // requeued, while a run at 10:00:31 proceeds and resets LastExecution.
                if (diffExecution.TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    // Waits 10 ms before going back in the queue.
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }

            }
            catch (DataBaseException ex)
            {
                // Keeps the exception on ProcessorData and puts this processor at the front of the
                // queue so that it is retried.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                // Wraps every other error with the process id and throws it again.
                throw new EntryException(msg, ex);
            }
        }

        #endregion

        #region ProcessEvent

        private void ProcessEvent()
        {
            List<DAOMethodInvocationItem> daoMethodInvocationList = new List<DAOMethodInvocationItem>();
            // When eXml is empty, the document comes from the stored process; ExtraDoc is copied
            // only when the stored one is non-empty, so an existing value is not cleared.
            if (_processor.eXml == null || _processor.eXml == string.Empty)
            {
                NewProcessVO processVO = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = processVO.Document;
                if (!string.IsNullOrEmpty(processVO.ExtraDoc))
                    _processor.ExtraDoc = processVO.ExtraDoc;
            }

            // The sequence number is read from the XML only when it has not been set yet.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // The resend check runs before the status check, so a resent event is reported as a
            // resend even on a blocked document.
            if (EventReset())
            {
                _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);
                // In the central environment the message is written with status Failed through a
                // different overload.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Internal, StatusMessages.Erro, -1, Messages.RESENT_EVENT_SEND.GetHashCode(), daoMethodInvocationList);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.RESENT_EVENT_SEND, StatusMessages.Erro, daoMethodInvocationList);

                TorrelioNfeJobVO torrelioNfeJob = (TorrelioNfeJobVO)_processor.TorrelioJob;
                // This job flag decides how the resent event is closed: with a consult process or
                // with an integration process.
                if (torrelioNfeJob.HandleResentDocumentAsStatusFinalIntegration)
                {
                    daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                    daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));

                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", daoMethodInvocationList);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    // The process is set to Error, the document to Finalized, and an integration
                    // process is queued; then the batch runs.
                    daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));
                    daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, daoMethodInvocationList, NewProcessStatus.NotProcessed);
                    _processor.ProcessService.InvokeDAOMethods(daoMethodInvocationList);
                }
            }
            else if (EventNotPermitted())
            {
                _log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);
                // Records the refusal, marks the process as Error and the document as Finalized,
                // queues an integration process and runs the batch.
                MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, MessageFactoryType.Internal, StatusMessages.Erro, Messages.EVENT_REJECTED_DOCUMENT_ON_BAD_STATUS.GetHashCode(), daoMethodInvocationList);
                daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));
                daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, daoMethodInvocationList, NewProcessStatus.NotProcessed);
                _processor.ProcessService.InvokeDAOMethods(daoMethodInvocationList);
            }
            else
            {
                // EventID below 1 means the event has not been stored yet; the log line reads
                // EventID after the insert.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Envia a mensagem de evento para o Pool do Connector 5
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }
        #endregion

        public void Recovery(Exception ex)
        {

        }

        #endregion

        #region Metodos privados

        #region EventReset

        /// <summary>
        /// True only for an event not yet stored when the service reports a pending or received
        /// event with the same log document, event type and sequence number.
        /// </summary>
        private bool EventReset()
        {
            // Sinaliza se é um evento de reenvio depois de outro ter dado erro de 'Rejeição: Duplicidade de evento'
            return _processor.EventID < 1
                   && _processor.EventService.HasPendingOrReceivedEvent(
                       _processor.LogDocID,
                       _processor.EventType,
                       _processor.EventSequentialNumber
                       );
        }

        #endregion

        #region EventNotPermitted

        private bool EventNotPermitted()
        {
            // Verifica se o evento não é permitido por o documento estar cancelado, denegado ou inutilizado
            List<LogDocumentStatusEnum> logStatusList = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // Any one of these three statuses in the document's status list blocks the event.
            return logStatusList.Contains(LogDocumentStatusEnum.Cancelled)
                || logStatusList.Contains(LogDocumentStatusEnum.Forbidden)
                || logStatusList.Contains(LogDocumentStatusEnum.Nullify);
        }

        #endregion

        #endregion

        #endregion
    }
}
