/*
 * Handles one NFe EPEC event per run. A throttled Process call loads the document XML and the
 * event sequence number, then checks whether the event may be sent. If it may, the event is
 * recorded and this processor is handed to ConnectorEventsLotsManager for batching; if not, a
 * permission warning is logged and the document is closed through a consult or ERP integration
 * process. Process must run first because it sets _processor, which ProcessEPECEvent and
 * ValidateReSentDocument read. A DataBaseException puts the processor back at the top of its queue
 * instead of leaving Process.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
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
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeEPECEventProcessor : AbstractProcessor, IProcessor
    {
        public string Name { get { return "EPEC"; } }
        /// <summary>
        /// Typed view of _processorVO, assigned at the start of each Process call; the private
        /// methods rely on it being set.
        /// </summary>
        private EventProcessorVO _processor;
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeEPECEventProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // Runs at most once per 30 seconds per processor. For example, if LastExecution
                // was 12 s ago, TotalSeconds is 12 and the processor is requeued; at 31 s it
                // stamps a new LastExecution and processes.
                var diffTime = DateTime.Now.Subtract(_processor.LastExecution);

                if (diffTime.TotalSeconds > 30) // 30 segundos
                {
                    _processor.LastExecution = DateTime.Now;
                    //Processa o Evento de EPEC
                    ProcessEPECEvent();
                }
                else
                {
                    // Pauses 10 ms, then puts the processor back in its queue so it is tried again
                    // later.
                    Thread.Sleep(10);

                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException DBException)
            {
                // Only DataBaseException is caught: it is stored on the processor data and the
                // processor goes to the front of the queue. Any other exception leaves Process.
                ProcessorData.DBException = DBException;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ProcessEPECEvent()
        {
            // The document XML is loaded from the process record only when it is not already held.
            // ExtraDoc is replaced only by a non-empty value, so any earlier one is kept.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                var newProcessVO = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = newProcessVO.Document;
                if (!string.IsNullOrEmpty(newProcessVO.ExtraDoc))
                    _processor.ExtraDoc = newProcessVO.ExtraDoc;
            }

            // A sequence number below 1 counts as unset and is read from the document XML, which
            // the previous step loads when missing.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = Events.EventsHelper.GetEventSequentialNumber(_processor.eXml);

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // For a valid send, the event row is inserted only when there is no EventID yet, so a
            // processor requeued after insertion is not inserted twice. It then joins the event
            // lot manager.
            if (ValidateReSentDocument())
            {
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);

                    _log.DebugFormat("Evento de EPEC NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
            else
            {
                _log.DebugFormat("Evento de EPEC NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                // In a central environment, the warning and the Failed status are written by
                // process and log-document ids, using the message enum's hash code. Otherwise the
                // processor-based overload is used. Both calls receive the shared item list.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, JalvaTec.eFormsMessages.MessageFactoryType.Send, StatusMessages.Warning, -1, Messages.PermmisionDeniedToSendDocument.GetHashCode(), sameTransactionMethods);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.PermmisionDeniedToSendDocument, StatusMessages.Warning, sameTransactionMethods);

                // The cast requires the job to be a TorrelioNfeJobVO. When the option is on, the
                // Finalized and Error status items go with a new NFeConsult process through
                // CreateConsultProcess. Otherwise they go with an ERP integration process and are
                // run here by InvokeDAOMethods.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);
                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
            }
        }

        /// <summary>
        /// Returns false, blocking the send, in two cases: the event is new (EventID below 1) and a
        /// pending or received event already exists for the same log document, type and sequence;
        /// or the log document has any Cancelled, Forbidden or Nullify status. Otherwise it returns
        /// true. The status list is fetched in every case.
        /// </summary>
        private bool ValidateReSentDocument()
        {
            List<LogDocumentStatusEnum> listLogDocumentStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);
            if ((_processor.EventID < 1) && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber))
            {
                return false;
            }
            else if (listLogDocumentStatus.Any(s => s.IsEqualsAny(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Nullify)))
            {
                return false;
            }
            return true;
        }

        public void Recovery(Exception ex)
        {
        }
    }
}
