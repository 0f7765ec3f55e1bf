/*
 * Handles a single cancellation-of-delivery-receipt event for an NF-e before it is grouped into a
 * lot for sending. Process runs the work at most once every 30 seconds per processor VO and
 * requeues the processor when called sooner. On a DataBaseException it puts the processor back at
 * the head of the queue. ProcessEvent loads the event XML and sequential number if they are
 * missing, then uses ValidateReSentDocument to pick one of three outcomes: finalize without
 * sending when an event is already registered, reject a resent event and create a follow-up
 * process, or insert the event and hand the processor to ConnectorEventsLotsManager.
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
    /// Processador unitário de cancelamento do comprovante de entrega pela NF-e
    /// </summary>
    class NFeCancelOfDeliveryReceiptEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Nome do objeto
        /// </summary>
        public string Name { get { return "Cancelamento do Comprovante de Entrega Eletronico da NF-e"; } }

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
        public NFeCancelOfDeliveryReceiptEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// Processa o evento.
        /// </summary>
        public void Process()
        {
            try
            {
                // The cast requires the constructor's VO to be an EventProcessorVO; an
                // InvalidCastException is not caught here, because only DataBaseException is
                // handled.
                _processor = (EventProcessorVO)_processorVO;

                // LastExecution lives on the VO, so the throttle holds across requeues of this
                // instance; for example, a last run 12 s ago gives 12 ≤ 30, and the processor goes
                // back to the queue.
                TimeSpan elapseFromLastExec = DateTime.Now.Subtract(_processor.LastExecution);

                if (elapseFromLastExec.TotalSeconds > 30)
                {
                    // The timestamp is set before ProcessEvent, so a retry after a
                    // DataBaseException also waits out the 30 seconds.
                    _processor.LastExecution = DateTime.Now;
                    ProcessEvent();
                }
                else
                {
                    // A 10 ms pause before requeueing keeps repeated early calls from cycling
                    // through the queue with no delay.
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException e)
            {
                // The exception is kept on the processor data for the retry; Recovery is empty, so
                // this is the only handling.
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
            // Here eXml is empty when the processor was queued without its document, so it is read
            // from the stored process; ExtraDoc is overwritten only when the process has a
            // non-empty one.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = process.Document;
                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A value below 1 means the sequence is unknown, so it is read from the event XML;
            // this is why eXml must be loaded first.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            #endregion
            bool mustProcess = true;
            // Each branch collects its status updates in this list and commits them with one
            // InvokeDAOMethods call.
            List<DAOMethodInvocationItem> daoMethodListUpdate = new List<DAOMethodInvocationItem>();
            // A false result means a matching event is already pending or received, or the
            // document is Cancelled, Forbidden or Nullify; only then does the special handling
            // below run.
            if (!ValidateReSentDocument())
            {

                #region Validação do Evento pré inserido na base de retorno
                // The as-cast yields null for any other job type, which sends the flow to the
                // resent-event branch, as does an EventID that is already set.
                TorrelioNfeJobVO nfeJob = _processor.TorrelioJob as TorrelioNfeJobVO;
                if (nfeJob != null && _processor.EventID < 1)  // Só para por precaução para permanecer funcionando o que já funcionava com esse EventID inicializado antes
                {
                    EventsVO eventVO = _processor.EventService.FindEventsByLog(_processor.LogDocID, _processor.EventType).FirstOrDefault();

                    // When no event is found, mustProcess stays true, so execution falls through
                    // to insert and lot the event.
                    if (eventVO != null)
                    {
                        // An event already exists for this log document, so the process is marked
                        // Processed, the document Finalized, and nothing is sent.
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
                    _log.DebugFormat("Evento de Cancelamento do comprovante de entrega NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                    // In the central environment the rejection is stored as a message plus a
                    // Failed status; elsewhere only an error message is added. Both go into
                    // daoMethodListUpdate.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Event, StatusMessages.Erro, -1, Messages.eFormsEventServico004_2.GetHashCode(), daoMethodListUpdate, null, MessageType.Provider);
                    else 
                        MessagesManager.AddLogMessage(_processor, Messages.eFormsEventServico004_2, StatusMessages.Erro, daoMethodListUpdate);

                    // This flag chooses between a consult process and an ERP integration process.
                    // The direct cast throws if TorrelioJob is not a TorrelioNfeJobVO.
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
                        // in one call.
                        _processor.ProcessService.InvokeDAOMethods(daoMethodListUpdate);
                    }

                    // The resent event is never inserted and never added to a lot.
                    return ;
                }
                #endregion
            }

            // Only an event without an ID is inserted; the log line that follows reads EventID
            // after the insert.
            if (_processor.EventID < 1 & mustProcess)
            {
                _processor.EventService.InsertEvent(_processor);

                _log.DebugFormat("Evento de Cancelamento do comprovante de entrega NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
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
            // Loads every status recorded for the log document, for the check below.
            List<LogDocumentStatusEnum> listLogDocumentStatusEnum = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // The duplicate lookup by log document, event type and sequence runs only when this
            // processor has no EventID. A document with any Cancelled, Forbidden or Nullify status
            // fails regardless; for example, EventID 0 plus a Cancelled status returns false even
            // when no event exists.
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
