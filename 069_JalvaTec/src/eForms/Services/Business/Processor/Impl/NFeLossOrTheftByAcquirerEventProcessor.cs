/*
 * Prepares a single loss-or-theft event for lot sending. Process limits each processor to one run
 * per 30 seconds. ProcessEvent loads the document XML if needed and works out the event sequence
 * number. It drops the event if one is already pending or received for any log document with the
 * same key; otherwise it inserts the event row and registers this processor with
 * EntryEventsLotsManager. Database exceptions put the processor back at the top of its queue, and
 * any other exception is wrapped in an EntryException.
 */
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeLossOrTheftByAcquirerEventProcessor : AbstractProcessor, IProcessor
    {
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.SendEventLog);
        private EventProcessorVO _processor;
        public string Name
        {
            get { return "Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente"; }
        }

        public NFeLossOrTheftByAcquirerEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;
                // Throttle: if LastExecution was 12 seconds ago, the processor sleeps 10 ms and
                // goes to the back of the queue. At 31 seconds, LastExecution is reset before
                // ProcessEvent runs, so a later failure still starts a new 30-second wait.
                TimeSpan timeSpan = DateTime.Now.Subtract(_processor.LastExecution);

                if (timeSpan.TotalSeconds > 30)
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
            catch (JalvaTec.eForms.Core.DataBaseException ex)
            {
                // The exception is kept on the processor data and the processor is retried from
                // the top of the queue.
                this.ProcessorData.DBException = ex;
                this.ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name,
                    _processor.ProcessID);
                throw new eForms.Services.Business.Processor.Core.EntryException(msg, ex);
            }
        }

        private void ProcessEvent()
        {
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // The document XML is fetched from the process record only when it is not already
            // loaded; ExtraDoc is replaced only by a non-empty value.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequence number below 1 means it is unset, so it is read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventSequentialNumber(_processor.eXml);


            // The key without its prefix is used to find every log document for the same document
            // in entry jobs.
            var unformattedDocKey = _processor.DocumentKey.RemoveDocumentKeyPrefix();
            var logDocIds = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(unformattedDocKey);
            foreach (var logDocId in logDocIds)
            {
                // Only events without an id are checked. If any of those log documents already has
                // a pending or received event of this type and sequence, this one is finalized
                // instead of being sent.
                if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(logDocId,
                        JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventTypeByProcessType(_processor.ProcessType),
                        _processor.EventSequentialNumber))
                {
                    _log.DebugFormat(
                        "Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.", Name,
                        _processor.EventSequentialNumber, _processor.DocumentKey);

                    // These three updates run immediately, apart from the list executed below.
                    _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
                    _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);

                    // Central environments get a Failed status with a rejected local-error
                    // message; others get a message plus an ERP integration process.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed,
                            eFormsMessages.MessageFactoryType.LocalError, eFormsMessages.StatusMessages.Rejected, -1,
                            eFormsMessages.Messages.out_EventReceivedSuccess.GetHashCode(), sameTransactionMethods);
                    else
                    {
                        MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.out_EventReceivedSuccess, eFormsMessages.StatusMessages.Rejected, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    return;
                }
            }

            // An event that already has an id is not inserted again.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name,
                    _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // Registers this processor with EntryEventsLotsManager, only after the event row
            // exists.
            Business.Events.EntryEventsLotsManager.Instance.AddEventProcessor(this);
        }

        public void Recovery(Exception ex)
        {
            // Do nothing
        }
    }
}
