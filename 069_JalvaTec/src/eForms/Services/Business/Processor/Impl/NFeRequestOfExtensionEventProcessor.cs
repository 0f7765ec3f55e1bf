/*
 * Prepares a single extension event for batching, rate-limited by the processor's LastExecution
 * time. Process runs ProcessEvent at most once per 30 seconds and otherwise sleeps briefly and
 * re-enqueues itself; a DataBaseException puts it back at the front of the queue. ProcessEvent
 * loads the document XML and sequence number when they are missing, then takes one of three paths.
 * A resent event or a document whose history holds a blocking status is rejected, finalized and
 * marked Error in one DAO batch. Any other event is inserted if it has no ID yet and handed to
 * ConnectorEventsLotsManager.
 */
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeRequestOfExtensionEventProcessor : AbstractProcessor, IProcessor
    {
        #region Properties

        /// <summary>
        /// Assigned from _processorVO at the start of every Process call; Name and ProcessEvent
        /// read it, so Name fails with a null reference before the first Process call.
        /// </summary>
        private EventProcessorVO _processor;

        public string Name { get { return this._processor.EventType.GetDescription(); } }
        #endregion

        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);


        public NFeRequestOfExtensionEventProcessor(ProcessorVO processorVO) : base(processorVO)
        {

        }

        public void Process()
        {
            try
            {
                this._processor = this._processorVO as EventProcessorVO;
                //Aguarda o tempo definido para poder pesquisar por novos lotes para envio.
                if (DateTime.Now.Subtract(this._processor.LastExecution).TotalSeconds > 30)
                {
                    // LastExecution is updated before ProcessEvent runs, so the 30-second window
                    // starts even if the work fails; a run at second 0 makes a call at second 20
                    // re-queue, while a call at second 31 runs.
                    this._processor.LastExecution = DateTime.Now;
                    this.ProcessEvent();
                }
                else
                {
                    //Envia o processo novamente para ser processado no grupo de threads de processamento.
                    System.Threading.Thread.Sleep(10);
                    // The short sleep keeps a single waiting processor from cycling through the
                    // queue without pause until its 30 seconds pass.
                    this._processor.QueueManager.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.Core.DataBaseException domainEx)
            {
                // Only DataBaseException is caught here; any other exception propagates out of
                // Process.
                ProcessorData.DBException = domainEx;
                //Coloca este Processor no início da Queue para ser reprocessado o mais cedo possível.
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }
        private void ProcessEvent()
        {
            // The document and ExtraDoc are loaded only when eXml is empty, so a re-run after a
            // requeue does not fetch the process again.
            if (string.IsNullOrEmpty(this._processor.eXml))
            {
                var Process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                this._processor.eXml = Process.Document;

                if (!string.IsNullOrEmpty(Process.ExtraDoc))
                    _processor.ExtraDoc = Process.ExtraDoc;
            }

            // The sequence number is read from eXml only when it is not yet positive.
            if (this._processor.EventSequentialNumber < 1)
            { this._processor.EventSequentialNumber = this._processor.eXml.GetEventSequentialNumber(); }

            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // An event with no ID yet, whose document already has a pending or received event of
            // the same type and sequence, is treated as resent. It is rejected without inserting a
            // new event, the document is finalized, and the process is set to Error.
            if (this._processor.EventID < 1 && this._processor.EventService.HasPendingOrReceivedEvent(this._processor.LogDocID, this._processor.EventType, this._processor.EventSequentialNumber))
            {
                this._log.DebugFormat("Evento de {0} reenviado pelo ERP. Documento: {1}, Sequencial: {2}", this.Name, this._processor.DocumentKey, this._processor.EventSequentialNumber);

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(this._processor.ProcessID, this._processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Failed, eFormsMessages.MessageFactoryType.Send, eFormsMessages.StatusMessages.Rejected, -1, eFormsMessages.Messages.EventsInQueue.GetHashCode(), sameTransactionMethods, null, eFormsMessages.MessageType.Geral);
                else
                    MessagesManager.AddLogMessage(this._processor, eFormsMessages.Messages.EventsInQueue, eFormsMessages.StatusMessages.Rejected, sameTransactionMethods, null);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, this._processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this._processor.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Error));

                // With HandleResentDocumentAsStatusFinalIntegration set, the latest existing
                // integration process for this event is reset to NotProcessed instead of creating
                // an IntegrationEventRule15 process; if no such process exists (id 0 or less),
                // nothing is added.
                if (((TorrelioNfeJobVO)this._processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    long lastEventIntegrationProcess = this._processor.ProcessService.GetLastReceptEventIntegationProcess(this._processor.LogDocID, this._processor.EventType, this._processor.EventSequentialNumber);
                    if (lastEventIntegrationProcess > 0)
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, lastEventIntegrationProcess, NewProcessStatus.NotProcessed));
                }
                else
                {
                    ERPManager.CreateIntegrationProcess(this._processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                }

                this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                List<JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum> logDocumentStatusEnums = this._processor.LogDocumentService.FindAllLogDocumentStatusEnum(this._processor.LogDocID);
                // Any Cancelled, Forbidden or Nullify status in the document's history blocks the
                // event.
                if (logDocumentStatusEnums.Any(x => x.IsEqualsAny(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Cancelled, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Forbidden, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Nullify)))
                {
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // The event is inserted before the UpdateEvent item is built, because that
                        // item reads this._processor.EventID to record cStat 30.
                        this._processor.EventService.InsertEvent(this._processor);
                        MessagesManager.AddLogStatus(this._processor.ProcessID, this._processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.RejectedEvent, 30, sameTransactionMethods, eFormsMessages.MessageFactoryType.NFe);
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, this._processor.EventID, 30, DateTime.Now, null));
                    }

                    this._log.DebugFormat("Evento de {0} não permitido. Documento: {1}, Sequencial: {2}", this.Name, this._processor.DocumentKey, this._processor.EventSequentialNumber);

                    MessagesManager.AddLogMessage(this._processor.ProcessID, this._processor.LogDocID, eFormsMessages.MessageFactoryType.Send, eFormsMessages.StatusMessages.Rejected, eFormsMessages.Messages.CannotSendEvent.GetHashCode(), sameTransactionMethods, null, eFormsMessages.MessageType.Geral);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, this._processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this._processor.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Error));

                    ERPManager.CreateIntegrationProcess(this._processorVO, ProcessorEnum.IntegrationEventRule30, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                    this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
                else
                {
                    //Caso o evento ainda não tenha sido registrado
                    if (this._processor.EventID < 1)
                    {
                        this._processor.EventService.InsertEvent(this._processor);
                        this._log.DebugFormat("Evento de {0} sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", this.Name, this._processor.EventSequentialNumber, this._processor.DocumentKey, this._processor.EventID);
                    }

                    // On this path the DAO list stays empty and is never invoked; all further work
                    // for the event happens after the lot manager takes it.
                    ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
                }
            }
        }

        public void Recovery(Exception ex)
        {

        }
    }
}
