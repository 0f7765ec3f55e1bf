/*
 * Handles an MDFe closure event taken from a processing queue. Each processor runs at most once
 * every 30 seconds; sooner calls put it back on the queue. A run loads the document XML and event
 * sequence number if they are missing, then either rejects the event as a resend or stores it and
 * passes it to the events lot manager. A rejection logs an error and builds a list of DAO
 * invocations marking the process Error and the document Finalized. A job flag then decides
 * whether that list goes to a new MDFe consult process or to an integration process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class MDFeClosureEventProcessor : JalvaTec.Services.Business.Processor.Core.AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Set from _processorVO at the start of Process; ProcessClosureEvent and
        /// ValidateReSentDocument read it, so they depend on Process having run first.
        /// </summary>
        private JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO _processor;

        public string Name => "MDFeEncerramento";

        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public MDFeClosureEventProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO)
        {
        }

        public void Process()
        {
            try
            {
                _processor = (JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO)_processorVO;

                // If the last run was, say, 12 seconds ago, the else branch sleeps 10 ms and puts
                // the processor at the back of the queue; at 31 seconds it runs.
                var timeSpan = DateTime.Now.Subtract(_processor.LastExecution);

                if (timeSpan.TotalSeconds > 30)
                {
                    // Stamped before the work, so a run that throws still makes the next attempt
                    // wait another 30 seconds.
                    _processor.LastExecution = DateTime.Now;

                    ProcessClosureEvent();
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.Core.DataBaseException ex)
            {
                // The exception is kept on ProcessorData and the processor is put on top of the
                // queue, so it is retried ahead of other items.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex)
        {
        }

        private void ProcessClosureEvent()
        {
            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> daoMethodItens;

            // The XML is fetched from the process record only when it is missing; ExtraDoc is
            // overwritten only when the record has one.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                JalvaTec.Services.Business.Process.NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequence number below 1 is treated as unset and read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Collects DAO invocations so the status changes can be passed on together.
            daoMethodItens = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

            if (!ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de Encerramento MDFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                // In the central environment the message also sets a Failed log status; otherwise
                // only a log message is added. Both add to daoMethodItens.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID,
                        LogDocumentStatusEnum.Failed, MessageFactoryType.TORRELIO, StatusMessages.Erro,
                         -1, (int)JalvaTec.eFormsMessages.Messages.MDFE_CLOSURE_EVENT_REJECTED_DUPLICATED, daoMethodItens);
                else
                    MessagesManager.AddLogMessage((ProcessorVO)_processor, JalvaTec.eFormsMessages.Messages.MDFE_CLOSURE_EVENT_REJECTED_DUPLICATED, 
                        StatusMessages.Erro, daoMethodItens);


                // TorrelioJob must be a TORRELIOEletronicJobVO, because the as cast gives null for
                // any other type.
                if ((_processor.TorrelioJob as TORRELIOEletronicJobVO).HandleResentDocumentAsStatusFinalIntegration)
                {
                    daoMethodItens.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                            JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus,
                            _processorVO.LogDocID,
                            LogDocumentPendingStatusEnum.Finalized
                        ));

                    daoMethodItens.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                            JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus,
                            _processorVO.ProcessID,
                            JalvaTec.Services.Business.Process.NewProcessStatus.Error
                        )
                    );

                    // Here the list is handed to CreateConsultProcess; this branch never calls
                    // InvokeDAOMethods itself.
                    ProcessManager
                        .CreateConsultProcess(_processor, ProcessorEnum.MDFeConsult, "1", daoMethodItens);

                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    daoMethodItens.Add(
                            new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                                JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus,
                                _processor.ProcessID,
                                JalvaTec.Services.Business.Process.NewProcessStatus.Error
                            )
                        );

                    daoMethodItens.Add(
                                new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                                    JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus,
                                    _processor.LogDocID,
                                    LogDocumentPendingStatusEnum.Finalized
                            ));

                    // The integration process is created as NotProcessed, and the collected items
                    // are then invoked directly on the next line.
                    ERPManager.CreateIntegrationProcess(_processorVO, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule15, daoMethodItens, NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(daoMethodItens);
                }
            }
            else
            {
                // An EventID below 1 means the event has not been stored yet; the log line reads
                // EventID after the insert.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de Encerramento MDFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Reached for both new and already stored events, so a retried processor is added
                // to the lot again.
                Events.ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        /// <summary>
        /// Returns false when the event must be rejected as a resend.
        /// </summary>
        private bool ValidateReSentDocument() 
        {
            List<LogDocumentStatusEnum> docStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // && binds tighter than ||, so this is (EventID < 1 and a pending or received event
            // exists) or any status is Closed. An event with EventID 5 skips the pending check but
            // is still rejected if the document has a Closed status.
            if (_processor.EventID < 1 &&
                _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber) ||
                docStatus.Any(s => s == LogDocumentStatusEnum.Closed))
                return false;

            return true;
        }
    }
}
