/*
 * Handles one queued credit transfer manifestation event before it is sent. Process runs the work
 * only when more than 30 seconds have passed since the LastExecution stored on the processor data;
 * otherwise it puts itself back on the queue. ProcessEvent loads the event XML and sequential
 * number when they are missing, then screens out duplicates and documents in a disallowed state.
 * Every outcome is collected as DAO invocations and run in one InvokeDAOMethods call. Events that
 * pass the checks are inserted if they have no id yet and handed to the entry or connector lot
 * manager, which sends them in batches.
 */
using System;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System.Threading;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeCBSTransferEventProcessor : AbstractProcessor, IProcessor
    {
            /// <summary>
            /// The shared _processorVO viewed as EventProcessorVO; it is set again at the start of
            /// every Process call, before any other member reads it.
            /// </summary>
            private EventProcessorVO _processor;

            public string Name
            {
                get { return "Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão"; }
            }
            /// <summary>
            /// Writes to the event-sending log, so this processor's debug traces stay separate from
            /// general logging.
            /// </summary>
            private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

            public NFeCBSTransferEventProcessor(ProcessorVO processorVO) : base(processorVO)
            {
            }

        public void Process()
        {
            try
            {
                // The base-class ProcessorVO must really be an EventProcessorVO, since every later
                // step reads event fields through this cast.
                _processor = (EventProcessorVO)(object)_processorVO;

                // If LastExecution was 45 s ago, TotalSeconds is 45 and the event is processed. If
                // it was 10 s ago, the processor waits 10 ms and goes back to the end of the
                // queue.
                TimeSpan ts = DateTime.Now.Subtract(_processor.LastExecution);
                if (ts.TotalSeconds > 30)
                {
                    // The timestamp is set before processing, so a run that then fails still
                    // counts toward the 30-second window.
                    _processor.LastExecution = DateTime.Now;

                    ProcessEvent();
                }
                else
                {
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // A database failure is stored on the processor data, and the item goes back to
                // the top of the queue to be retried instead of being thrown.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with the process id and rethrown to the caller.
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(msg, ex);
            }
        }

        private void ProcessEvent()
        {
            // Messages, status changes and integration processes are collected here, so that each
            // branch sends them together in one InvokeDAOMethods call.
            List<DAOMethodInvocationItem> eventMethodList = new List<DAOMethodInvocationItem>();

            bool isEntryJob = _processor.TorrelioJob is TorrelioEntryJobVO;
            
            // The XML is loaded from the process record only when it is empty. ExtraDoc is
            // replaced only when the record has a non-empty value.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO newProcess = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = newProcess.Document;

                if (!string.IsNullOrEmpty(newProcess.ExtraDoc))
                    _processor.ExtraDoc = newProcess.ExtraDoc;
            }

            // A sequential number below 1 counts as unset and is parsed from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            if (isEntryJob)
            {
                // The prefix is removed so the key matches the form the entry-job lookup searches
                // for.
                string documentKey = _processor.DocumentKey.RemoveDocumentKeyPrefix();

                List<long> entryJobLogDocIds = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(documentKey);

                foreach (long logDocID in entryJobLogDocIds)
                {
                    // Only events not yet inserted (EventID below 1) are checked. A pending or
                    // received event with the same type and sequential number on any log document
                    // with this key marks this one as a duplicate.
                    if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(logDocID, EventsHelper.GetEventTypeByProcessType(_processor.ProcessType), _processor.EventSequentialNumber))
                    {
                        _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.", Name, _processor.EventSequentialNumber, _processor.DocumentKey);

                        // These three updates run at once, not through eventMethodList, so they
                        // take effect even before the collected calls are invoked.
                        _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                        _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
                        _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);

                        // In the central environment the duplicate is recorded as a Failed status
                        // with a message. Otherwise a message is logged and an integration process
                        // for rule 15 is created.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Entry, StatusMessages.Erro, -1, ((int)Messages.OpportunitySendEventDuplicatedEDocs), eventMethodList, null);
                        else
                        {
                            MessagesManager.AddLogMessage(_processor, Messages.OpportunitySendEventDuplicatedEDocs, StatusMessages.Erro, eventMethodList);
                            ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, eventMethodList, NewProcessStatus.NotProcessed);
                        }
                            

                        _processor.ProcessService.InvokeDAOMethods(eventMethodList);
                        // The method stops at the first duplicate found, so the event is neither
                        // inserted nor added to a lot.
                        return;
                    }
                }
            }
            else
            {
                // Non-entry jobs check for duplicates only against this log document, using the
                // processor's own EventType.
                if (EventReset())
                {
                    _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Entry, StatusMessages.Erro, -1, ((int)Messages.OpportunitySendEventDuplicatedEDocs), eventMethodList, null);
                    else
                        MessagesManager.AddLogMessage(_processor, Messages.OpportunitySendEventDuplicatedEDocs, StatusMessages.Erro, eventMethodList);

                    // For a resent event the document is finalized and the process is marked
                    // Error.
                    eventMethodList.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    eventMethodList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));

                    // A non-entry job must carry a TorrelioNfeJobVO here, otherwise the cast
                    // throws.
                    if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                    {
                        // The job setting chooses between a consult process, created with "1", and
                        // an integration process for rule 15.
                        ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", eventMethodList);
                        _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                    }
                    else
                    {
                        ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, eventMethodList, NewProcessStatus.NotProcessed);
                    }

                    _processor.ProcessService.InvokeDAOMethods(eventMethodList);
                    return;
                }
                else if (EventNotPermitted())
                {
                    // A document with a Cancelled, Forbidden or Nullify status cannot receive this
                    // event, so it is reported as an error to the ERP through rule 30.
                    _log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", Name,
                        _processor.DocumentKey, _processor.EventSequentialNumber);

                    MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, MessageFactoryType.Entry, StatusMessages.Erro, Messages.Event_Not_Permitted.GetHashCode(), eventMethodList, null);

                    eventMethodList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    eventMethodList.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, eventMethodList, NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(eventMethodList);
                    return;
                }
            }

            // Only an event without an id is inserted, so a requeued item whose row already exists
            // is not inserted again.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // The event goes to the lot manager that matches the job kind. That manager later
            // sends it as part of a batch.
            if (isEntryJob)
                EntryEventsLotsManager.Instance.AddEventProcessor(this);
            else
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
        }

        public void Recovery(Exception ex)
        {

        }

        /// <summary>
        /// True when the event has no id yet but the service already holds a pending or received
        /// event for this log document, type and sequential number.
        /// </summary>
        private bool EventReset()
        {
            return _processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }
        /// <summary>
        /// True if the document's status history contains any of Cancelled, Forbidden or Nullify.
        /// </summary>
        private bool EventNotPermitted()
        {
            List<LogDocumentStatusEnum> lstAllLogStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
            return (lstAllLogStatus.Contains(LogDocumentStatusEnum.Cancelled) || lstAllLogStatus.Contains(LogDocumentStatusEnum.Forbidden)) ||
                   lstAllLogStatus.Contains(LogDocumentStatusEnum.Nullify);
        }

    }
}
