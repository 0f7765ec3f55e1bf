/*
 * Handles one NF-e checkout cancellation event taken from a queue. Process allows at most one run
 * per 30 seconds and puts the item back at the head of the queue on a database error.
 * ProcessCancCheckout loads the event XML and sequential number. It then either closes out an
 * event already pending or received, or inserts the event and hands it to
 * ConnectorEventsLotsManager. ValidateReSentDocument returns false for a resend, so the close-out
 * branch runs when that check fails. Database steps for a resend are collected in one list and
 * applied with a single InvokeDAOMethods call.
 */
using log4net.Config;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// NFeCancCheckoutProcessor
    /// </summary>
    public class NFeCancCheckoutProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// eventProcessorVO
        /// </summary>
        private EventProcessorVO _processor;

        /// <summary>
        /// Writes to the send-event log.
        /// </summary>
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.SendEventLog);

        public NFeCancCheckoutProcessor(ProcessorVO processorVO) :
            base(processorVO)
        {
        }
        public void Process()
        {
            try
            {
                // Refreshed on every Process call; ProcessCancCheckout and ValidateReSentDocument
                // read only this field.
                _processor = (EventProcessorVO)_processorVO;
                // Example: a last run 20 seconds ago gives 20 and the item is requeued; 45 seconds
                // gives 45 and the event is processed.
                var interval = DateTime.Now.Subtract(_processor.LastExecution);

                if (interval.TotalSeconds > 30)
                {
                    // Stamped before the work starts, so a run that fails also waits the full
                    // interval.
                    _processor.LastExecution = DateTime.Now;
                    ProcessCancCheckout();
                }
                else
                {
                    // A short pause before requeueing, so a lone item is not re-polled in a tight
                    // loop.
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbException)
            {
                // Keeps the error on the processor data and retries the item before newer work.
                ProcessorData.DBException = dbException;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ProcessCancCheckout()
        {
            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> DAOInvocationListGlobal;

            // The process document, and ExtraDoc when present, are fetched only if eXml is null or
            // empty.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                var processDataEX = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = processDataEX.Document;
                if (!String.IsNullOrEmpty(processDataEX.ExtraDoc))
                    _processor.ExtraDoc = processDataEX.ExtraDoc;
            }

            // A sequential number below 1 means none was supplied, so it is read from the event
            // XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Collects the resend steps so they are applied together.
            DAOInvocationListGlobal = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

            // False means the event has no id yet and a matching pending or received event already
            // exists.
            if (!ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de Cancelamento de Registro NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);
                // Erro no processo atual caso o documento já esteja na base de processamento

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID,
                                               _processor.LogDocID,
                                               LogDocumentStatusEnum.Failed,
                                                                        JalvaTec.eFormsMessages.MessageFactoryType.Central,
                                                                        JalvaTec.eFormsMessages.StatusMessages.Erro,
                                                                        -1,
                                                                        JalvaTec.eFormsMessages.Messages.DocumentReceivedAgainInTheSystem.GetHashCode(),
                                                                        DAOInvocationListGlobal,
                                                                         null,
                                                                        JalvaTec.eFormsMessages.MessageType.Error);
                else
                    MessagesManager.AddLogMessage(_processor, JalvaTec.eFormsMessages.Messages.DocumentReceivedAgainInTheSystem,
                                                                        JalvaTec.eFormsMessages.StatusMessages.Erro,
                                                                        DAOInvocationListGlobal,
                                                                        null);

                // The job must be a TorrelioNfeJobVO for this cast. With the flag set, a consult
                // process is created instead of an integration process.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    
                    // The document is finalized, the process is set to error and an NFeConsult
                    // process is queued with "1", all applied in one call.
                    DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", DAOInvocationListGlobal);
                    _processor.ProcessService.InvokeDAOMethods(DAOInvocationListGlobal);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else {
                    // Same error and finalization steps as above, but an IntegrationEventRule15
                    // integration process is created instead of a consult.
                    DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    DAOInvocationListGlobal.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    var processorEnum = ProcessorEnum.IntegrationEventRule15;
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processorVO, processorEnum, DAOInvocationListGlobal, NewProcessStatus.NotProcessed);
                    _processor.ProcessService.InvokeDAOMethods(DAOInvocationListGlobal);
                }

            }
            else
            {
                // Insere o evento na base caso não tenha sido inserido
                if (_processor.EventID < 1)
                {
                    // Reached only when EventID is below 1, so an event that already has an id is
                    // not inserted again.
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de Cancelamento de Registro NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Sending continues through the lot manager; this processor does nothing more for
                // the event here.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }
        private bool ValidateReSentDocument()
        {
            var lDStatusDone = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // Short-circuit evaluation: an event that already has an id always returns true
            // without querying the service.
            if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Recuperação em caso de exceção
        /// </summary>
        /// <param name="ex"></param>
        public void Recovery(Exception ex)
        {

        }

        /// <summary>
        /// Get Processor Name
        /// </summary>
        public new string Name
        {
            get
            {
                // Declared with new, so this value is returned only when the object is accessed
                // through this class's type; access through a base type uses the base member.
                return "NFeCancCheckout";
            }
        }
    }
}
