/*
 * Runs a single checkout event before it joins a lot. Process lets a run through only if more than
 * 30 seconds have passed since LastExecution; otherwise it re-enqueues itself. A run loads the
 * document XML and sequence number when they are missing. If the event is not yet in the database
 * and a pending or received event with the same document, type and sequence exists, it is treated
 * as a resend: error messages, status changes and an integration step are written in one batch.
 * Otherwise the event is inserted if needed and handed to the events lot manager.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using log4net;
using JalvaTec.Util.Log;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeCheckoutProcessor : AbstractProcessor, IProcessor
    {
        private EventProcessorVO _processor;
        /// <summary>
        /// Writes to the send-event log.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeCheckoutProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        public void Process()
        {
            try
            {
                // The processor data must be an EventProcessorVO; any other type makes this cast
                // throw, and that exception is not caught here.
                _processor = (EventProcessorVO)_processorVO;
                var timeSpan = DateTime.Now.Subtract(_processor.LastExecution);

                // Runs at most once per 30 seconds per processor data. A run stamps LastExecution
                // before ProcessCheckout, so a failing run still waits a full interval before the
                // next one.
                if ((timeSpan).TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;
                    ProcessCheckout();
                }
                else
                {
                    // A short pause before going back to the queue, so an item that is not yet due
                    // is not picked up again at once.
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException dbExc)
            {
                // The database error is kept on the processor data and the item is put at the
                // front of the queue so it is retried first. Other exceptions are not caught here.
                ProcessorData.DBException = dbExc;
                ProcessorData.QueueManager.EnqueueOnTop(this);//prioriza caso for problema com sqlserver
            }
        }

        private void ProcessCheckout()
        {
            // When the XML is not in memory, the document and any extra document are loaded from
            // the stored process.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }
            // A sequence number below 1 means none is set yet, so it is read from the document
            // XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Only an event without an EventID is checked against the database. A match on
            // document, event type and sequence means the same checkout was sent again.
            if (_processor.EventID < 1 && 
                _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber))
            {
                _log.DebugFormat("Evento Registro NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);
                
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, kind: MessageFactoryType.Cstat, messageStatus: StatusMessages.Erro, cStat: -1, msgCode: (int)Messages.DocumentAlreadySent, sameTransactionMethods: sameTransactionMethods);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.DocumentAlreadySent, StatusMessages.Erro, sameTransactionMethods);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                // Depending on the job setting, the last integration process of the earlier event
                // is set back to NotProcessed (only when one is found, ID above 0), or a new
                // IntegrationEventRule15 integration process is queued.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    var reprocessIntegrationProcessDataID = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
                    if (reprocessIntegrationProcessDataID > 0)
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, reprocessIntegrationProcessDataID, NewProcessStatus.NotProcessed));
                }
                else
                {
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);
                }

                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                // The event row is inserted only once; after insertion EventID is set and the log
                // line reports it.
                if (_processor.EventID < 1)
                {
                    _processor.EventType = EventEnum.NFeCheckout;
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento Registro NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // The processor joins the lot manager only on this path; a resent event is closed
                // above and never added.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        public void Recovery(Exception ex)
        {

        }

        public string Name => "NFeCheckout";
    }
}
