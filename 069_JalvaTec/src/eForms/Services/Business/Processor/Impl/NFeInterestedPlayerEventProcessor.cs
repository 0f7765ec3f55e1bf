/*
 * Prepares one NFe interested-player event before it joins a send lot. Process lets the event run
 * only when more than 30 seconds have passed since LastExecution; otherwise it sleeps 10 ms and
 * requeues itself. When it runs, the document XML and event sequence number are loaded if missing,
 * and the event is checked for a resend. A resent or blocked document gets a rejection message,
 * error and finalized statuses, and then either a consult process or an ERP integration process. A
 * valid event gets an event row if it has none and is handed to ConnectorEventsLotsManager to be
 * batched. A DataBaseException stores the exception and puts the processor back on top of the
 * queue.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeInterestedPlayerEventProcessor : AbstractProcessor, IProcessor
    {
        private EventProcessorVO _processor;
        public string Name => "InterestedPlayer";
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.SendEventLog);

        public NFeInterestedPlayerEventProcessor(ProcessorVO processorVO) :
            base(processorVO)
        { }

        public void Process()
        {
            try
            {
                this._processor = (EventProcessorVO)this._processorVO;

                TimeSpan ts = DateTime.Now.Subtract(this._processor.LastExecution);
                // For example, a LastExecution 12 s ago leads to a requeue, while 31 s ago leads
                // to processing.
                if (ts.TotalSeconds > 30)
                {
                    // LastExecution is reset before the work starts, so a DataBaseException retry
                    // also waits another 30 seconds.
                    this._processor.LastExecution = DateTime.Now;
                    ProcessInterestedPlayerEvent();
                }
                else
                {
                    // Aguarda 10 milissegundos
                    Thread.Sleep(10);
                    // Devolve o processamento para a fila
                    this._processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbException)
            {
                this.ProcessorData.DBException = dbException;
                this.ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ProcessInterestedPlayerEvent()
        {
            // The document XML is fetched from the process record only when it is not already
            // loaded. ExtraDoc is replaced only when the process has a non-empty one.
            if (string.IsNullOrEmpty(this._processor.eXml))
            {
                var proc = this._processor.ProcessService.GetProcess(this._processor.ProcessID);
                this._processor.eXml = proc.Document;
                if (!string.IsNullOrEmpty(proc.ExtraDoc))
                    this._processor.ExtraDoc = proc.ExtraDoc;
            }

            // A sequence number below 1 is treated as unset and read from the document XML.
            if (this._processor.EventSequentialNumber < 1)
                this._processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(this._processor.eXml);

            bool goToSend = true;

            List<DAOMethodInvocationItem> sameTransaction = new List<DAOMethodInvocationItem>();
            // A false result means the document counts as resent or blocked, so the event is not
            // sent.
            if (!ValidateReSentDocument())
            {
                this._log.DebugFormat("Evento de Ator Interessado NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", this._processor.DocumentKey, this._processor.EventSequentialNumber);

                // In the central environment a Failed status with cStat -1 is logged together with
                // the message; elsewhere only the message is added.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(this._processor.ProcessID, this._processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Event, StatusMessages.Rejected, -1, Messages.RESENT_DOCUMENT.GetHashCode(), sameTransaction);
                else
                    MessagesManager.AddLogMessage(this._processor, Messages.RESENT_DOCUMENT, StatusMessages.Rejected, sameTransaction);

                // The job is cast to TorrelioNfeJobVO, so a job of another type throws
                // InvalidCastException here.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    sameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransaction);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    sameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this._processor.ProcessID, NewProcessStatus.Error));
                    sameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, this._processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    ERPManager.CreateIntegrationProcess(this._processorVO, ProcessorEnum.IntegrationEventRule15, sameTransaction);
                    // Executes the statuses and integration process queued in this branch.
                    _processor.ProcessService.InvokeDAOMethods(sameTransaction);
                }
                goToSend = false;
            }
            else
            {
                //Não é reenviado antes do retorno
                if (this._processor.EventID < 1 && goToSend)
                {
                    // The event row is inserted only when EventID is below 1, so a processor that
                    // already has a row does not insert another.
                    this._processor.EventService.InsertEvent(this._processor);
                    this._log.DebugFormat("Evento de Ator Interessado NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", this._processor.EventSequentialNumber, this._processor.DocumentKey, this._processor.EventID);
                }

                if (goToSend)
                    ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        private bool ValidateReSentDocument()
        {
            List<LogDocumentStatusEnum> alist = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // Because && binds tighter than ||, this returns false when (EventID < 1 and a pending
            // or received event exists for the same LogDocID, EventType and sequence) or when any
            // status is Cancelled, Forbidden or Nullify. For example, EventID 5 with a Cancelled
            // status still returns false.
            if (_processor.EventID < 1 && 
                    _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber) ||
                alist.Any(s => s.IsEqualsAny(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Nullify)))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Recovery does nothing; database errors are handled inside Process.
        /// </summary>
        public void Recovery(Exception ex) { }
    }
}
