/*
 * Prepares one IBS credit-transfer manifestation event and hands it to a lot manager chosen by the
 * kind of job that produced it. Process uses the same 30-second throttle and DataBaseException
 * requeue as the other event processors. For a TorrelioEntryJobVO, ProcessEvent checks every log
 * document sharing the access key for an existing pending or received event, finalizing this one
 * if it finds one, and otherwise uses EntryEventsLotsManager. For any other job it checks for an
 * ERP resend of an existing event, then for a cancelled, forbidden or nullified document, and only
 * then uses ConnectorEventsLotsManager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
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
using static JalvaTec.eForms.Services.Business.Events.EventsHelper;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeIBSTransferEventProcessor : AbstractProcessor, IProcessor
    {
        public NFeIBSTransferEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        /// <summary>
        /// Assigned at the start of each Process call; ProcessEvent, EventReset and
        /// EventNotPermitted all read it.
        /// </summary>
        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public string Name
        {
            get { return "Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão"; }
        }

        /// <summary>
        /// Método principal de processamento
        /// </summary>
        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // Work runs at most once per 30 seconds; a processor last stamped 5 seconds ago
                // sleeps 10 ms and is enqueued at the back again without doing anything else.
                TimeSpan ts = DateTime.Now.Subtract(_processor.LastExecution);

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
            catch (DataBaseException ex)
            {
                // Kept on the processor data, with the processor put at the head of the queue for
                // a prompt retry.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception e)
            {
                // Other exceptions are wrapped with the event name and ProcessID and rethrown.
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", this.Name, _processor.ProcessID);
                throw new EntryException(msg, e);
            }

        }

        /// <summary>
        /// Realiza o processamento dos eventos.
        /// </summary>
        private void ProcessEvent()
        {
            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            // Decides both which duplicate checks run and which lot manager receives the processor
            // at the end.
            bool isEntryJobProcessing = _processor.TorrelioJob is TorrelioEntryJobVO;

            // Document and ExtraDoc are loaded from the stored process only when eXml is empty,
            // and a stored empty ExtraDoc leaves the current value in place.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = process.Document;

                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequential number below 1 is treated as unset and read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Entry jobs search by access key over all entry-job log documents, while the
            // connector branch checks only this LogDocID.
            if (isEntryJobProcessing)
            {
                // Busca os logDocIds da NFE com a mesma chave de acesso
                String keyAccess = _processor.DocumentKey.RemoveDocumentKeyPrefix();
                List<Int64> logDocumentIds = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(keyAccess);

                foreach (var logDocumentID in logDocumentIds)
                {
                    // Verifica se evento está finalizado na base de processamento.
                    if (_processor.EventID < 1
                        && _processor.EventService.HasPendingOrReceivedEvent(logDocumentID, EventsHelper.GetEventTypeByProcessType(_processor.ProcessType), _processor.EventSequentialNumber))
                    {
                        _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente."
                            , this.Name
                            , _processor.EventSequentialNumber
                            , _processor.DocumentKey);
                                

                        // On this path the status changes are applied directly through the
                        // services, whereas the connector branch queues them in the batch.
                        _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                        _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);

                        _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);
                        
                        // The central environment gets a Failed status with code -1 and the
                        // message hash code; elsewhere a log message is written and a Rule15
                        // integration process is created.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Event, StatusMessages.Erro, -1, JalvaTec.eFormsMessages.Messages.EventAlreadyCompleted.GetHashCode(), sameTransactionMethods);
                        else
                        {
                            MessagesManager.AddLogMessage(_processor, JalvaTec.eFormsMessages.Messages.EventAlreadyCompleted, StatusMessages.Erro, sameTransactionMethods);
                            ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);
                        }

                        _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                        return;
                    }
                }
            }
            else
            {
                // Checked before EventNotPermitted, so a resent event is reported as already
                // completed even if the document has since been cancelled.
                if (EventReset())
                {
                    _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", this.Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Event, StatusMessages.Erro, -1, JalvaTec.eFormsMessages.Messages.EventAlreadyCompleted.GetHashCode(), sameTransactionMethods);
                    else
                        MessagesManager.AddLogMessage(_processor, JalvaTec.eFormsMessages.Messages.EventAlreadyCompleted, StatusMessages.Erro, sameTransactionMethods);

                    // The document is finalized but the process is marked Error, both queued in
                    // the same batch.
                    sameTransactionMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    sameTransactionMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));

                    // On this path the job must be a TorrelioNfeJobVO. Any other type fails the
                    // cast, and Process wraps that in an EntryException.
                    if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                    {
                        // When HandleResentDocumentAsStatusFinalIntegration is set, a consult
                        // process with argument "1" is created instead of the Rule15 integration
                        // process.
                        ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);

                        _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                    }
                    else
                        ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    return;
                }

                // Reached only when no resend was detected.
                if (EventNotPermitted())
                {
                    _log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", this.Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                    // The message is logged without a status change here; the process is marked
                    // Error and the document Finalized below, and a Rule30 integration process
                    // follows.
                    MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, MessageFactoryType.Event, StatusMessages.Erro, JalvaTec.eFormsMessages.Messages.EventNotPermittedForDocument.GetHashCode(), sameTransactionMethods);

                    sameTransactionMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));


                    sameTransactionMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    return;
                }
            }

            
            // Both job kinds reach this point only after passing their checks, and a processor
            // that already has an EventID skips the insert.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", this.Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // The same job-type test made at the start selects the lot manager.
            if (isEntryJobProcessing)
                EntryEventsLotsManager.Instance.AddEventProcessor(this);
            else
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);

        }


        /// <summary>
        /// Recovery does nothing here; failures are handled by the requeue or the rethrow in
        /// Process.
        /// </summary>
        public void Recovery(Exception ex)
        {
        }

        /// <summary>
        /// Recupera informação se foi solicitado o reenvio do evento
        /// </summary>
        /// <returns></returns>
        private bool EventReset()
        {
            // Se a manifestação ainda não foi salva (não tem evento id) e o evento já existe (devolvido pelo ERP) -> o ERP quer reprocessar
            return (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber));
        }

        /// <summary>
        /// Recupera informação se o evento não é permitido para o documento
        /// </summary>
        /// <returns></returns>
        private bool EventNotPermitted()
        {
            // Any one of the three statuses below is enough to block the event; for example, a
            // document with statuses [RejectedEvent, Cancelled] returns true.
            List<LogDocumentStatusEnum> logDocumentStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // Retorna true se documento está cancelado, denegado ou inutilizado
            return (logDocumentStatus.Contains(LogDocumentStatusEnum.Cancelled) || logDocumentStatus.Contains(LogDocumentStatusEnum.Forbidden) || logDocumentStatus.Contains(LogDocumentStatusEnum.Nullify));
        }

    }
}
