/*
 * Runs one queued presumed-credit appropriation event, choosing between two flows by whether its
 * job is a TorrelioEntryJobVO (the manifest flow) or not. Process applies the same 30-second
 * throttle as the delivery-failure processor and re-queues at the front on DataBaseException. Any
 * other exception is wrapped in an EntryException naming the processor and ProcessID. ProcessEvent
 * first fills in the XML and sequence. The manifest flow then stops early when any entry-job log
 * document with the same key already holds the event, while the other flow stops on a resend or a
 * blocked document status. Events that pass are inserted if new and handed to the lots manager
 * matching the flow.
 */
using log4net;

using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util.Log;

using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.Services.Business.Events;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFePresumedCreditAppropriationEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Assigned from _processorVO at the start of each Process call; ProcessEvent, EventReset
        /// and EventNotPermitted all read it.
        /// </summary>
        EventProcessorVO _processor;

        public string Name
        {
            get { return "Solicitação de Apropriação de Crédito Presumido"; }
        }

        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFePresumedCreditAppropriationEventProcessor(ProcessorVO processorVO)
            : base(processorVO) { }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)this._processorVO;

                // With LastExecution 20 seconds ago, 20 is not above 30, so the item sleeps 10 ms
                // and goes back on the queue; after more than 30 seconds it stamps now and runs.
                TimeSpan old = DateTime.Now.Subtract(_processor.LastExecution);
                if (old.TotalSeconds > 30)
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
            catch (JalvaTec.eForms.Core.DataBaseException e)
            {
                // Storing the exception and using EnqueueOnTop puts this item at the front so it
                // is retried first.
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception e)
            {
                // Other failures are rethrown wrapped, with the processor name and ProcessID in
                // the message.
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(msg, e);
            }
        }

        private void ProcessEvent()
        {
            List<DAOMethodInvocationItem> items = new List<DAOMethodInvocationItem>();
            // Decided once from the job type; it steers both the early checks and which lots
            // manager receives the processor at the end.
            bool isManifest = _processor.TorrelioJob is TorrelioEntryJobVO;

            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO newProcessVO = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = newProcessVO.Document;
                if (!string.IsNullOrEmpty(newProcessVO.ExtraDoc))
                    _processor.ExtraDoc = newProcessVO.ExtraDoc;
            }

            // Below 1 means unset; the sequence is then read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            if (isManifest)
            {
                if (string.IsNullOrEmpty(_processor.eXml))
                {
                    NewProcessVO newProcessVO = _processor.ProcessService.GetProcess(_processor.ProcessID);
                    _processor.eXml = newProcessVO.Document;
                    if (!string.IsNullOrEmpty(newProcessVO.ExtraDoc))
                        _processor.ExtraDoc = newProcessVO.ExtraDoc;
                }

                if (_processor.EventSequentialNumber < 1)
                    _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

                //Antes de tudo, verifica se existe um evento desse tipo já finalizado;   
                var docKey = _processor.DocumentKey.RemoveDocumentKeyPrefix();
                List<long> logDocIdNfeList = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(docKey);
                foreach (long _logDocIdNfe in logDocIdNfeList)
                {
                    // The event type here comes from ProcessType rather than EventType, and the
                    // check is skipped once this processor has its own EventID.
                    if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_logDocIdNfe, _processor.ProcessType.GetEventTypeByProcessType(), _processor.EventSequentialNumber))
                    {
                        _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.", Name, _processor.EventSequentialNumber, _processor.DocumentKey);
                        // These three updates run immediately through the services, not through
                        // the batch: the document is finalized, the process is marked Processed
                        // (not Error as in the other flow) and every AutoReprocess status is
                        // removed.
                        _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                        _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
                        _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);
                        if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed,
                                eFormsMessages.MessageFactoryType.Business, eFormsMessages.StatusMessages.Erro, -1, eFormsMessages.Messages.BusinessMessage19.GetHashCode(), items);
                        }

                        else
                        {
                            JalvaTec.Services.Util.MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.BusinessMessage19, eFormsMessages.StatusMessages.Erro, items);
                            // Outside central environments an ERP integration process under rule
                            // 15 is also added to the batch; central environments get only the
                            // Failed status and message.
                            JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, items, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                        }

                        _processor.ProcessService.InvokeDAOMethods(items);
                        // Returning before insertion keeps a duplicate from reaching a lots
                        // manager.
                        return;
                    }
                }
            }
            else
            {
                // EventReset is tested before EventNotPermitted, so a resent event on a cancelled
                // document is reported with message 19, not 20.
                if (EventReset())
                {
                    _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                    if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        JalvaTec.Services.Util.MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.BusinessMessage19, eFormsMessages.StatusMessages.Erro, items);
                    else
                        JalvaTec.Services.Util.MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.BusinessMessage19, eFormsMessages.StatusMessages.Erro, items, eFormsMessages.MessageType.Business);

                    // Both outcomes of the flag below share these finalize and Error updates,
                    // which are batched with the new process and written by one InvokeDAOMethods
                    // call.
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));

                    // Non-manifest jobs are cast to TorrelioNfeJobVO; a different job type throws
                    // InvalidCastException, which Process wraps in EntryException.
                    if (((JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                    {
                        JalvaTec.Services.Util.ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", items);
                        _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                    }
                    else
                        JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, items, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(items);

                    return;
                }
                else if (EventNotPermitted())
                {
                    // A blocked document gets message 20 and an ERP integration under rule 30
                    // instead of rule 15.
                    _log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);
                    JalvaTec.Services.Util.MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, eFormsMessages.MessageFactoryType.Business, eFormsMessages.StatusMessages.Erro,
                        (int)eFormsMessages.Messages.BusinessMessage20, items);
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, items, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                    _processor.ProcessService.InvokeDAOMethods(items);

                    return;
                }
            }

            // An EventID of 1 or more means an earlier pass already inserted the event.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // Manifest events go to EntryEventsLotsManager, all others to
            // ConnectorEventsLotsManager.
            if (isManifest)
                EntryEventsLotsManager.Instance.AddEventProcessor(this);
            else
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
        }

        public void Recovery(Exception ex)
        {
        }

        private bool EventReset()
        {
            // True only for a new event (EventID below 1) whose log document already has a pending
            // or received event of the same type and sequence.
            return (_processor.EventID < 1
                    && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber));
        }

        private bool EventNotPermitted()
        {
            var statuses = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
            // True when any stored status of the log document is Cancelled, Forbidden or Nullify;
            // an empty status list gives false.
            return (statuses.Contains(LogDocumentStatusEnum.Cancelled)
                    || statuses.Contains(LogDocumentStatusEnum.Forbidden))
                    || statuses.Contains(LogDocumentStatusEnum.Nullify);
        }
    }
}
