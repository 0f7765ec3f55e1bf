/*
 * Prepares a single NF-e item-immobilization event and registers it with EntryEventsLotsManager
 * for dispatch in a lot. Process allows a run only if the last one was more than 30 seconds ago,
 * re-queues at the top after a database exception and wraps any other error in an EntryException.
 * ProcessEvent loads missing XML and sequence data. It then checks every log document in entry
 * jobs that shares the document key for an existing pending or received event. A match closes the
 * process without inserting anything.
 */
using System;
using System.Collections.Generic;
using log4net;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeItemImmobilizationEventProcessor : AbstractProcessor, IProcessor
    {
        public string Name
        {
            get { return "Imobilização de Item"; }
        }

        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeItemImmobilizationEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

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
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string msgFail = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(msgFail, ex);
            }
        }

        private void ProcessEvent()
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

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

            // The key prefix is stripped so the lookup matches documents by key number across all
            // entry jobs, which may yield several log document IDs or none.
            string onlyKeyNumber = _processor.DocumentKey.RemoveDocumentKeyPrefix();

            List<long> docIds = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(onlyKeyNumber);

            foreach (long logDocID in docIds)
            {
                // The check is made only for an event not yet inserted; the event type comes from
                // the process type, and a match on any of the found documents stops processing.
                if(_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(logDocID, EventsHelper.GetEventTypeByProcessType(_processor.ProcessType), _processor.EventSequentialNumber))
                {
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.", Name, _processor.EventSequentialNumber, _processor.DocumentKey);
                    // These three status changes run immediately through the services, while the
                    // messages and the integration process below are queued and run by
                    // InvokeDAOMethods.
                    _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
                    _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID,
                            LogDocumentStatusEnum.Failed,
                            eFormsMessages.MessageFactoryType.Integration,
                            eFormsMessages.StatusMessages.TreatedError, -1, (int)eFormsMessages.Messages.EventNotProcessed, sameTransactionMethods);
                    else
                    {
                        MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.EventNotProcessed, eFormsMessages.StatusMessages.TreatedError, sameTransactionMethods);
                        JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);
                    }

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    // Returns after the first matching document, so the remaining IDs are not
                    // checked and the event is neither inserted nor dispatched.
                    return;
                }
            }

            // Reached only when no matching document has such an event; an EventID below 1 means
            // the row must still be inserted.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            EntryEventsLotsManager.Instance.AddEventProcessor(this);   
        }

        public void Recovery(Exception ex)
        {
            return;
        }
    }
}
