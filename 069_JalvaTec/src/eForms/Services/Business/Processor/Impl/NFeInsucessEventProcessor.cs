/*
 * Runs one queued delivery-failure event for a fiscal document, starting from Process. Process
 * calls ProcessEvent only when more than 30 seconds have passed since the processor's
 * LastExecution; otherwise it sleeps briefly and puts itself back on the queue. ProcessEvent fills
 * in the document XML and event sequence when they are missing. ValidateReSentDocument then picks
 * one of two outcomes: a rejection, or inserting the event and handing this processor to
 * ConnectorEventsLotsManager. A rejection writes an error message, a finalized document, an
 * errored process and a follow-up consult or ERP integration process in one DAO batch. A
 * DataBaseException is stored on ProcessorData and this processor is re-queued at the front.
 */
using log4net;

using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Events;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeInsucessEventProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of the inherited _processorVO, assigned on each Process call before
        /// ProcessEvent and ValidateReSentDocument read it.
        /// </summary>
        EventProcessorVO _processor;

        public string Name
        {
            get { return "Insucesso na Entrega da NF-e"; }
        }

        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.SendEventLog);

        public NFeInsucessEventProcessor(ProcessorVO processorVO)
            : base(processorVO) { }

        public void Process()
        {
            try
            {
                // If the processor data is not an EventProcessorVO this throws
                // InvalidCastException, which is not caught here because only DataBaseException is
                // handled below.
                _processor = (EventProcessorVO)this._processorVO;

                // With LastExecution 10 seconds ago, 10 is not above 30, so the item is re-queued;
                // at 45 seconds it is stamped with now and runs. The stamp is set before
                // ProcessEvent, so a failed run still waits another 30 seconds.
                TimeSpan old = DateTime.Now.Subtract(_processor.LastExecution);
                if (old.TotalSeconds > 30)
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
            catch (JalvaTec.eForms.Core.DataBaseException e)
            {
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ProcessEvent()
        {
            // The XML and extra document are read from the stored process only when not already on
            // the processor, so a re-queued item does not fetch them again.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO newProcessVO = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = newProcessVO.Document;
                if (!string.IsNullOrEmpty(newProcessVO.ExtraDoc))
                    _processor.ExtraDoc = newProcessVO.ExtraDoc;
            }

            // A sequence below 1 means unset; it is then read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            bool inserted = true;
            // Collects DAO calls, including those the message and process helpers add, so the
            // status changes and the new process are written by the single InvokeDAOMethods call.
            var items = new List<DAOMethodInvocationItem>();
            
            if (!ValidateReSentDocument())
            {
                //Not Authorized / bloqueado:
                _log.DebugFormat("Evento de Insucesso na Entrega da NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);
                // Central environments record message 19 together with a Failed log status; other
                // environments add the message only.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed,
                        eFormsMessages.MessageFactoryType.Business, eFormsMessages.StatusMessages.Erro, -1, eFormsMessages.Messages.BusinessMessage19.GetHashCode(), items);
                else
                    JalvaTec.Services.Util.MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.BusinessMessage19, eFormsMessages.StatusMessages.Erro, items);

                // Assumes the job is a TorrelioNfeJobVO, since another type throws
                // InvalidCastException; the flag picks a consult process instead of an ERP
                // integration under rule 15.
                if (((JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));
                    JalvaTec.Services.Util.ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", items);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                    _processor.ProcessService.InvokeDAOMethods(items);
                }
                else
                {
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));
                    items.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, items, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                    _processor.ProcessService.InvokeDAOMethods(items);
                }
            }
            else
            {
                // An EventID of 1 or more means an earlier pass already inserted the event, so it
                // is not inserted twice.
                if (_processor.EventID < 1 && inserted)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de Insucesso na Entrega da NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                if (inserted)
                    ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        private bool ValidateReSentDocument()
        {
            List<LogDocumentStatusEnum> statuses = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // Rejects when a new event (EventID below 1) matches a pending or received event of
            // the same type and sequence on this log document, or when any of the document's
            // statuses is Cancelled, Forbidden or Nullify.
            if ((_processor.EventID < 1 &&
                _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber))
                || statuses.Any(s => s.IsEqualsAny(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Nullify)))
                return false;

            return true;
        }

        public void Recovery(Exception ex)
        {
        }
    }
}
