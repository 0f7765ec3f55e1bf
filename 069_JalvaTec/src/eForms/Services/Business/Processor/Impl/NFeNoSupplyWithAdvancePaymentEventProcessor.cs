/*
 * Validates one NFe event and either closes it locally or passes it on for sending in a lot.
 * Process allows a run only when more than 30 seconds have passed since the last one for this
 * ProcessorVO, and requeues at the front after a DataBaseException. ProcessEvent fills in missing
 * XML and the sequential number, then checks for an ERP resend of an event already pending or
 * received, and after that for a document already Cancelled, Forbidden or Nullify. Each of these
 * cases logs a message, sets the process to Error, finalizes the document and creates a follow-up
 * process; otherwise the event row is ensured and ConnectorEventsLotsManager takes the processor.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Core;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeNoSupplyWithAdvancePaymentEventProcessor : AbstractProcessor, IProcessor
    {
        private JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO _processor;
        public string Name
        {
            get { return "Fornecimento Não Realizado com Pagamento Antecipado"; }
        }
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeNoSupplyWithAdvancePaymentEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                // This is the only assignment of _processor, so every other method in the class
                // needs Process to have run first.
                _processor = (EventProcessorVO)_processorVO;
                var ts = DateTime.Now.Subtract(_processor.LastExecution);
                // For example, a last run 20 s ago gives 20, which leads to a 10 ms pause and a
                // requeue; a run 45 s ago stamps LastExecution and processes the event.
                if (ts.TotalSeconds > 30)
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
            catch (DataBaseException e)
            {
                // The processor keeps the exception and is placed at the head of the queue for an
                // early retry.
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                var errorMsg = String.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
                throw new EntryException(errorMsg, ex);
            }
        }

        private void ProcessEvent()
        {
            // Shared by the reset and not-permitted paths; the send path at the end leaves it
            // empty.
            var customDAOMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            // The process record is read only when no XML is loaded yet; a null or empty ExtraDoc
            // leaves the current value.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;

                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A value below 1 means unset; the number is then derived from eXml.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Evaluated first, so a resend on an already cancelled document takes this path;
            // EventNotPermitted runs its status query only when this is false.
            if (EventReset())
            {
                _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                // In a central install the message comes with a Failed status and code -1;
                // elsewhere only the reset message is added.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient == true)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Failed, JalvaTec.eFormsMessages.MessageFactoryType.ConnectorErrorMessages, JalvaTec.eFormsMessages.StatusMessages.ReturnDefault, -1, eFormsMessages.Messages.Event_Reset_Status.GetHashCode(), customDAOMethods);
                else
                    MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.Event_Reset_Status, eFormsMessages.StatusMessages.ReturnDefault, customDAOMethods);

                // This cast requires the job to be a TorrelioNfeJobVO. Any other job type throws,
                // and the general catch turns that into an EntryException.
                if (((JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    // When the job asks for it, the document is finalized and the process set to
                    // Error ahead of the consult process creation.
                    customDAOMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                            JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus,
                                new object[] {  _processor.LogDocID,
                                                JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized }));

                    customDAOMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                            JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus,
                                new object[] {  _processor.ProcessID,
                                                JalvaTec.Services.Business.Process.NewProcessStatus.Error }));

                    // The DAO list, holding the status items queued above, is passed into
                    // CreateConsultProcess.
                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", customDAOMethods);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    // Otherwise the process goes to Error and the document to Finalized, an
                    // IntegrationEventRule15 integration process is queued, and one
                    // InvokeDAOMethods call runs them all.
                    customDAOMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                            JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus,
                                new object[] {  _processor.ProcessID,
                                                JalvaTec.Services.Business.Process.NewProcessStatus.Error }));

                    customDAOMethods.Add(
                        new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                            JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus,
                                new object[] {  _processor.LogDocID,
                                                JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized }));

                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, customDAOMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                    _processor.ProcessService.InvokeDAOMethods(customDAOMethods);
                }
            }
            else if (EventNotPermitted())
            {
                _log.DebugFormat("Evento {0} não permitido: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);
                // Adds the not-permitted message without any status; compare the reset path in
                // central installs.
                MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, JalvaTec.eFormsMessages.MessageFactoryType.ConnectorErrorMessages, JalvaTec.eFormsMessages.StatusMessages.ReturnDefault, eFormsMessages.Messages.Event_Not_Permitted.GetHashCode(), customDAOMethods);
                
                // These are the same closing steps as the reset path without the flag, but the
                // integration process is IntegrationEventRule30.
                customDAOMethods.Add(
                       new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                           JalvaTec.Services.Business.Process.DAOMethod.SetProcessStatus,
                               new object[] {  _processor.ProcessID,
                                                JalvaTec.Services.Business.Process.NewProcessStatus.Error }));

                customDAOMethods.Add(
                    new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(
                        JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus,
                            new object[] {  _processor.LogDocID,
                                             JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized }));

                ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule30, customDAOMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                _processor.ProcessService.InvokeDAOMethods(customDAOMethods);
            }
            else
            {
                // The event row is inserted only once; a processor that was requeued keeps its
                // EventID.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}",
                                        Name,
                                        _processor.EventSequentialNumber,
                                        _processor.DocumentKey,
                                        _processor.EventID);
                }
                // Only the connector lot manager is used here, regardless of the job type.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        public void Recovery(Exception ex)
        {

        }

        private bool EventReset()
        {
            // False at once for an event with an EventID, without a service call. Example: EventID
            // 0 plus a received event for the same LogDocID, EventType and sequential number gives
            // true.
            return _processor.EventID < 1 &&
                       _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }

        private bool EventNotPermitted()
        {
            //Obtém todos os status do documento
            var allStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // True when the document's statuses include Cancelled, Forbidden or Nullify; no
            // statuses at all gives false.
            return (allStatus.Contains(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Cancelled) ||
                    allStatus.Contains(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Forbidden)) ||
                        allStatus.Contains(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Nullify);
        }
    }
}
