/*
 * Handles one queued MDFe cancellation event. Process runs the work at most once every 30 seconds
 * per processor value object and otherwise requeues itself; a DataBaseException puts it back at
 * the head of the queue. ProcessCancelEvent loads the document XML and sequence number if missing,
 * then sends the event down one of three rejection paths (resent, invalid schema, cancel window
 * expired) or accepts it. Each path collects its database updates in one shared list of DAO calls.
 * An accepted event is stored if new and handed to ConnectorEventsLotsManager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static JalvaTec.Services.Business.Processor.Core.AbstractProcessor;
using static JalvaTec.Services.Util.MessagesManager;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processador da carga evento de cancelamento de MDFe
    /// </summary>
    public class MDFeCancelEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Processor de eventos
        /// </summary>
        private EventProcessorVO _processor;

        /// <summary>
        /// Gets the name of the processor
        /// </summary>
        public string Name { get { return "MDFeCancelamento"; } }

        /// <summary>
        /// Logger
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        /// <summary>
        /// Constructor
        /// </summary>
        public MDFeCancelEventProcessor(ProcessorVO processorVO)
            :base(processorVO)
        {

        }

        /// <summary>
        /// Process the cancel event
        /// </summary>
        public void Process()
        {
            try
            {
                // Both fields now reference the same object, so later uses of _processor and
                // _processorVO read and write the same state; a value object that is not an
                // EventProcessorVO throws InvalidCastException, which the catch below does not
                // handle.
                _processor = (EventProcessorVO)_processorVO;

                TimeSpan dif = DateTime.Now.Subtract(_processor.LastExecution);

                // LastExecution is stamped before the work runs, so a failed run still starts a
                // new window; for example, a run 12 seconds after the last one is requeued, while
                // one at 31 seconds proceeds.
                if (dif.TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;
                    ProcessCancelEvent();
                }
                else
                {
                    // The 10 ms pause slows the requeue loop while the 30-second window is still
                    // open.
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbEx)
            {
                // The exception is kept on ProcessorData and the processor goes to the top of the
                // queue, so it is retried ahead of other work.
                ProcessorData.DBException = dbEx;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Generic recovery process
        /// </summary>
        /// <param name="ex">Exception</param>
        public void Recovery(Exception ex)
        {
        }

        /// <summary>
        /// Call the provider to cancel an event
        /// </summary>
        private void ProcessCancelEvent()
        {
            // Document and extra XML come from the process record only when not yet loaded; an
            // empty ExtraDoc on the record leaves the current value untouched.
            if (string.IsNullOrEmpty(this._processor.eXml))
            {
                NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                this._processor.eXml = process.Document;
                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    this._processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequence number below 1 counts as unset and is read from the event XML.
            if (this._processor.EventSequentialNumber < 1)
                this._processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Each branch below appends status changes here and then either invokes them or passes
            // the list on.
            List<DAOMethodInvocationItem> lstMethodToCommit = new List<DAOMethodInvocationItem>();

            // A false result means the event was already pending or received, or the document is
            // already cancelled.
            if (!ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de Cancelamento MDFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                // In the central environment the log entry also sets the document status to
                // Failed, with the message's hash code passed as its code.
                if( GeneralSettings.Instance.CentralConfig.IsCentralAmbient )
                    AddLogMessageAndStatus(
                        _processor.ProcessID,
                        _processor.LogDocID,
                        LogDocumentStatusEnum.Failed,
                        JalvaTec.eFormsMessages.MessageFactoryType.MDFe,
                        JalvaTec.eFormsMessages.StatusMessages.Erro,
                        -1,
                        Messages.MDFeCanceledEventAlreadyReceived.GetHashCode(),
                        lstMethodToCommit );
                else
                    AddLogMessage(
                        _processor,
                        Messages.MDFeCanceledEventAlreadyReceived,
                        StatusMessages.Erro,
                        lstMethodToCommit );

                // When the job treats resends as a final integration status, the list goes to the
                // consult process creation rather than being invoked here; otherwise an
                // IntegrationEventRule15 integration process is queued and the list is invoked
                // directly.
                if ( ( (TORRELIOEletronicJobVO)_processor.TorrelioJob ).HandleResentDocumentAsStatusFinalIntegration)
                {
                    lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetDocumentStatus, new object[] { _processorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized } ) );
                    lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetProcessStatus, new object[] { _processorVO.ProcessID, NewProcessStatus.Error } ) );

                    ProcessManager.CreateConsultProcess( _processor, ProcessorEnum.MDFeConsult, "1", lstMethodToCommit );

                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error } ) );
                    lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized } ) );

                    ERPManager.CreateIntegrationProcess( _processorVO, ProcessorEnum.IntegrationEventRule15, lstMethodToCommit, NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(lstMethodToCommit);
                }

                
                return;
            }

            // The job flag wins only when true; when it is false the global setting decides, so
            // job false and global true still validates.
            Boolean validateSchemas = ( (TORRELIOEletronicJobVO)_processor.TorrelioJob ).ValidateSchemasDocumentsBeforeSend ? ( (TORRELIOEletronicJobVO)_processor.TorrelioJob ).ValidateSchemasDocumentsBeforeSend : GeneralSettings.Instance.GeneralSettingsConfig.UseValidateSchemasDocumentsBeforeSend;

            // Short-circuit evaluation runs schema validation only when enabled; the validator
            // receives the list and may add its own entries before the process is marked
            // Processed.
            if ( validateSchemas && EventsHelper.ValidateSchemaXML( _processor.eXml, _processor, lstMethodToCommit, _log ) == false )
            {
                lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Processed } ) );
                lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized } ) );

                _processor.ProcessService.InvokeDAOMethods( lstMethodToCommit );

                return;
            }

            // Past the cancellation window, the document is marked CancelAborted, the process
            // Error, and an IntegrationEventRule1 integration process is queued in the same batch.
            if (!ValidateCancellingTime())
            {
                _log.DebugFormat("Evento de Cancelamento MDFe não permitido: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                AddLogMessageAndStatus(
                    _processor.ProcessID,
                    _processor.LogDocID,
                    LogDocumentStatusEnum.CancelAborted,
                    JalvaTec.eFormsMessages.Messages.CanceledDocumentExpiredTime,
                    JalvaTec.eFormsMessages.StatusMessages.Erro,
                    lstMethodToCommit);

                lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error } ) );
                lstMethodToCommit.Add( new DAOMethodInvocationItem( DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized } ) );

                ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule1, lstMethodToCommit, NewProcessStatus.NotProcessed);

                _processor.ProcessService.InvokeDAOMethods(lstMethodToCommit);

                return;
            }

            // An EventID below 1 means the event is not stored yet, so reprocessing an already
            // inserted event does not insert it again.
            if (_processor.EventID < 1)
            {
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento de Cancelamento MDFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", this._processor.EventSequentialNumber, this._processor.DocumentKey, this._processor.EventID);
            }

            // No status is written on this path; the event is left to the lot manager.
            ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
        }

        /// <summary>
        /// Valida se o documento já teve evento de cancelamento recebido pelo centralizador.
        /// </summary>
        private Boolean ValidateReSentDocument()
        {
            List<LogDocumentStatusEnum> statusEnumList = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // Because && binds tighter than ||, the pending-or-received check runs only for events
            // not yet stored, while a Cancelled status anywhere in the document's history rejects
            // the event in every case.
            if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber) ||
                statusEnumList.Any(s => s == LogDocumentStatusEnum.Cancelled))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Valida se o documento ainda está dentro do período de cancelamento.
        /// </summary>
        private Boolean ValidateCancellingTime()
        {
            // The job's output connection must be an MdfeConnectionVO or the cast throws; the
            // helper receives null for its third argument.
            MdfeConnectionVO outputConnection = (MdfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            return HelperXml.ValidateCancellingTime(outputConnection, _processor, null, _log);
        }
    }
}
