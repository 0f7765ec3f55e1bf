/*
 * Handles a single cancellation-of-delivery-failure event for an NF-e before it is grouped into a
 * lot for sending. Process runs the work at most once every 30 seconds per processor VO and
 * otherwise requeues the processor. On a DataBaseException it puts the processor back at the head
 * of the queue. ProcessEvent fills in a missing event XML and sequential number, then uses
 * ValidateReSentDocument to choose among finalizing an already registered event, rejecting a
 * resent event with a follow-up process, or inserting the event and passing the processor to
 * ConnectorEventsLotsManager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processador unitário de cancelamento ao insucesso na entrega NF-e
    /// </summary>
    class NFeCancelOfInsucessEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Nome do objeto
        /// </summary>
        public string Name { get { return "Cancelamento de Insucesso na Entrega da NF-e"; } }

        /// <summary>
        /// Instância para log de eventos.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        /// <summary>
        /// Processador do evento.
        /// </summary>
        private EventProcessorVO _processor;

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="processorVO">VO do processador</param>
        public NFeCancelOfInsucessEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// Processa o evento.
        /// </summary>
        public void Process()
        {
            try
            {
                // The VO given to the constructor must be an EventProcessorVO; a failed cast is
                // not caught, because the catch handles only DataBaseException.
                _processor = (EventProcessorVO)_processorVO;

                // The elapsed time is measured from LastExecution on the VO; for example, a last
                // run 40 s ago gives 40 > 30, and the event is processed now.
                TimeSpan elapseFromLastExec = DateTime.Now.Subtract(_processor.LastExecution);

                if (elapseFromLastExec.TotalSeconds > 30)
                {
                    // The timestamp is updated before ProcessEvent, so a retry queued after a
                    // DataBaseException waits another 30 seconds.
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    // A 10 ms pause before requeueing keeps early calls from looping through the
                    // queue with no delay.
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException e)
            {
                // The exception stays on the processor data and the processor is retried first;
                // Recovery does nothing, so this is the only handling.
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Processa o evento.
        /// </summary>
        private void ProcessEvent()
        {
            #region Precisamos manter essas condições aqui até remover esse caso do EnqueueXXX dos processadores.
            // When the processor was queued without its document, eXml is read from the stored
            // process; ExtraDoc is replaced only when the process has a non-empty one.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = process.Document;
                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequence below 1 is treated as unknown and read from eXml, which must therefore be
            // loaded first.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            #endregion
            bool mustProcess = true;
            // Each branch commits its status updates in one InvokeDAOMethods call.
            List<DAOMethodInvocationItem> daoMethodListUpdate = new List<DAOMethodInvocationItem>();
            // The method returns false for a duplicate pending or received event, or for a
            // document that is Cancelled, Forbidden or Nullify.
            if (!ValidateReSentDocument())
            {

                #region Validação do Evento pré inserido na base de retorno

                // Any job that is not a TorrelioNfeJobVO gives null, which routes the flow to the
                // resent-event branch, as does an EventID above zero.
                TorrelioNfeJobVO nfeJob = _processor.TorrelioJob as TorrelioNfeJobVO;
                if (nfeJob != null && _processor.EventID < 1)  // Só para por precaução para permanecer funcionando o que já funcionava com esse EventID inicializado antes
                {
                    EventsVO eventVO = _processor.EventService.FindEventsByLog(_processor.LogDocID, _processor.EventType).FirstOrDefault();

                    // When no event is found, mustProcess stays true and the event is still
                    // inserted and lotted below.
                    if (eventVO != null)
                    {
                        // An event already exists for this document, so the process is set to
                        // Processed, the document to Finalized, and nothing is sent.
                        mustProcess = false;
                        daoMethodListUpdate.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Processed));
                        daoMethodListUpdate.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                        _processor.ProcessService.InvokeDAOMethods(daoMethodListUpdate);
                    }
                }
                #endregion

                #region Validação de Eventos Recebidos pelo ERP duplicados no banco de dados.
                else
                {
                    _log.DebugFormat("Evento de Cancelamento do insucesso na entrega NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                    // The central environment stores the rejection as a message with a Failed
                    // status; elsewhere an error message alone is added to the list.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Event, StatusMessages.Erro, -1, Messages.eFormsEventServico004_2.GetHashCode(), daoMethodListUpdate, null, MessageType.Provider);
                    else 
                        MessagesManager.AddLogMessage(_processor, Messages.eFormsEventServico004_2, StatusMessages.Erro, daoMethodListUpdate);

                    // This job flag chooses between a consult process and an ERP integration
                    // process; the direct cast throws for any other job type.
                    if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                    {
                        daoMethodListUpdate.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                        daoMethodListUpdate.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));

                        ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", daoMethodListUpdate);

                        _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                    }
                    else
                    {
                        daoMethodListUpdate.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                        daoMethodListUpdate.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                        // Criando processo de integração                    
                        ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, daoMethodListUpdate, NewProcessStatus.NotProcessed);

                        // Commits the error status, the finalization and the integration process
                        // together.
                        _processor.ProcessService.InvokeDAOMethods(daoMethodListUpdate);
                    }

                    // A resent event is neither inserted nor added to a lot.
                    return;
                }
                #endregion
            }

            // Only an event without an ID is inserted; the log line that follows prints EventID
            // after the insert.
            if (_processor.EventID < 1 & mustProcess)
            {
                _processor.EventService.InsertEvent(_processor);

                _log.DebugFormat("Evento de Cancelamento do Insucesso na entrega NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // mustProcess is false only when a previously registered event was found.
            if (mustProcess)
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
        }

        /// <summary>
        /// Valida se documento foi reenviado para a base
        /// </summary>
        private bool ValidateReSentDocument()
        {
            // Reads all statuses ever recorded for the log document.
            List<LogDocumentStatusEnum> listLogDocumentStatusEnum = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // The duplicate lookup runs only when EventID is below 1; any Cancelled, Forbidden or
            // Nullify status fails the check regardless of events. For example, EventID 5 plus a
            // Forbidden status returns false.
            if ((_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber))
                || listLogDocumentStatusEnum.Any(s => s.IsEqualsAny(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Nullify)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recuperação do processo em caso de falha no banco de dados.
        /// </summary>
        public void Recovery(Exception ex) { }
    }
}
