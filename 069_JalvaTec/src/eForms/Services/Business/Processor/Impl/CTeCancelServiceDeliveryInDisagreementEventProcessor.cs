/*
 * Prepares one CTe event for cancelling a service delivery in disagreement before it is sent in a
 * lot. Process runs the work only when more than 30 seconds have passed since LastExecution;
 * otherwise it queues itself again. ProcessEvent fills in the event XML and the sequential number
 * when they are missing, then checks every entry-job log document with the same key for a pending
 * or received event of the same type and sequence. On a match for an event not yet inserted, it
 * finalizes the process as a duplicate. Otherwise it inserts the event when needed and registers
 * itself with EntryEventsLotsManager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class CTeCancelServiceDeliveryInDisagreementEventProcessor : AbstractProcessor, IProcessor
    {
        #region Atributes

        private EventProcessorVO _processor;
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        #endregion

        #region Constructor

        public CTeCancelServiceDeliveryInDisagreementEventProcessor(ProcessorVO processor)
            : base(processor)
        {
        }

        #endregion

        #region Public Methods

        public string Name { get { return "Cancelamento Prestação do Serviço em Desacordo - CTe"; } }

        public void Process()
        {
            try
            {
                // The event data is cast again on each call, inside the try.
                _processor = (EventProcessorVO)_processorVO;
                TimeSpan elapsedTimeSpan = DateTime.Now.Subtract(_processor.LastExecution);

                // Strictly greater than 30 seconds, the same window the lot processor uses.
                if (elapsedTimeSpan.TotalSeconds > 30)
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
            catch (DataBaseException dbEx)
            {
                ProcessorData.DBException = dbEx;
                // The processor goes back to the head of the queue after the database exception is
                // stored.
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                // Any other failure is wrapped in an EntryException that names the event and its
                // ProcessID.
                throw new EntryException(msg, ex);
            }
        }

        #endregion

        #region Private Methods

        private void ProcessEvent()
        {
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // A missing event XML is loaded from the stored process document. ExtraDoc is
            // overwritten only when the stored value is non-empty.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequential number below 1 is taken as unknown and read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            var docKey = _processor.DocumentKey.RemoveDocumentKeyPrefix();
            var allLogDocIdByDocumentKey = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(docKey);

            foreach (var logDocId in allLogDocIdByDocumentKey)
            {
                // The duplicate check runs only while EventID is below 1, that is, before this
                // event has been inserted. The event type comes from the process type.
                if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(logDocId, _processor.ProcessType.GetEventTypeByProcessType(), _processor.EventSequentialNumber))
                {
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.",
                        Name, _processor.EventSequentialNumber, _processor.DocumentKey);

                    // These three changes are applied right away through the services, not queued
                    // in sameTransactionMethods.
                    _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
                    _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);
                    // In a central environment the duplicate is logged with the Failed status and
                    // a translated message. Otherwise a message is logged and an
                    // IntegrationEventRule15 process is created.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Translation, StatusMessages.Erro, -1, Messages.EventAlreadyReceived.GetHashCode(), sameTransactionMethods);
                    else
                    {
                        MessagesManager.AddLogMessage(_processor, Messages.EventAlreadyReceived, StatusMessages.Erro, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);
                    }

                    // The first matching log document ends the method, so the event is neither
                    // inserted nor added to a lot.
                    return;
                }
            }

            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // Reached both for newly inserted events and for events that already had an EventID.
            EntryEventsLotsManager.Instance.AddEventProcessor(this);
        }

        #endregion

        public void Recovery(Exception ex)
        {
        }
    }
}
