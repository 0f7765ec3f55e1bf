/*
 * Prepares one CTe service-delivery-in-disagreement entry event and hands this processor to
 * EntryEventsLotsManager. Process casts the inherited processor data, allows one run per 30
 * seconds of LastExecution, and calls ProcessEvent. ProcessEvent fills in a missing XML and
 * sequential number. It then stops and finalizes the event if any log document with the same key
 * in entry jobs already has a pending or received event of this type and sequence. Otherwise it
 * inserts the event record when EventID is unset and adds the processor to the lot manager.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    // TYPE: Entry - Event - Evento de Prestacao do Servico em Desacordo - CTe
    public class CTeServiceDeliveryInDisagreementEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Re-assigned from _processorVO on every Process call; ProcessEvent and the catch blocks
        /// read it through this field.
        /// </summary>
        private JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public CTeServiceDeliveryInDisagreementEventProcessor(ProcessorVO processor) : base(processor) { }

        #region OVERRINGS
        public string Name => "Prestação do Serviço em Desacordo - CTe";
        public void Process()
        {
            try
            {
                _processor = (JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO)_processorVO;

                TimeSpan ts = DateTime.Now.Subtract(_processor.LastExecution);

                // Runs only when more than 30 seconds have passed since LastExecution. Otherwise
                // it sleeps 10 ms and goes to the back of the queue.
                if (ts.TotalSeconds > 30)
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
            catch (DataBaseException exdb)
            {
                // A DataBaseException goes back to the front of the queue. Every other exception
                // is wrapped below in an EntryException carrying the process ID.
                ProcessorData.DBException = exdb;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(msg, ex);
            }
        } 
        #endregion

        #region EVENT PROCESS
        private void ProcessEvent()
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // When no XML is loaded, the stored process's Document is used. ExtraDoc is copied
            // only when it is non-empty.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!string.IsNullOrEmpty(process.ExtraDoc)) _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequential number below 1 counts as unset and is read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber =
                    Services.Business.Events.EventsHelper.GetEventSequentialNumber(_processor.eXml);

            var documentKeyWithoutPrefix = _processor.DocumentKey.RemoveDocumentKeyPrefix();
            var logDocIds = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(documentKeyWithoutPrefix);

            foreach (var logDocId in logDocIds)
            {
                // The check runs only for events not yet inserted (EventID below 1). One matching
                // log document is enough to finalize the event and return.
                if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(logDocId, Services.Business.Events.EventsHelper.GetEventTypeByProcessType(_processor.ProcessType), _processor.EventSequentialNumber))
                {
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.", Name, _processor.EventSequentialNumber, _processor.DocumentKey);
                    _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);

                    _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(
                        _processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);

                    // A central environment records a Failed status with code -1. Other
                    // environments log EventAlreadyProcessed and create an IntegrationEventRule15
                    // integration process.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID,
                            LogDocumentStatusEnum.Failed, MessageFactoryType.Entry,
                            StatusMessages.Erro, -1, Messages.EventAlreadyProcessed.GetHashCode(),
                            sameTransactionMethods, null, MessageType.Informative);
                    else
                    {
                        MessagesManager.AddLogMessage(_processor, Messages.EventAlreadyProcessed,
                            StatusMessages.Erro, sameTransactionMethods, null);
                        ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15,
                            sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    return;
                }
            }

            // An EventID of 1 or more skips both the already-processed check and this insert.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // No sending happens in this class; the event goes to the lot manager after the insert
            // step.
            EntryEventsLotsManager.Instance.AddEventProcessor(this);
        }
        #endregion

        public void Recovery(Exception ex) { }
    }
}
