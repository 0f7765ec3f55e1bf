/*
 * Prepares one NFe event for sending unless one of two checks settles it locally. Process applies
 * a 30-second throttle per ProcessorVO and requeues at the head of the queue after a
 * DataBaseException. ProcessEvent loads missing XML and the sequential number, then checks in
 * order whether the ERP resent an event that is already pending or received, and whether the
 * document already has status Cancelled, Forbidden or Nullify. Either case records a message,
 * marks the process Error, finalizes the document and creates a consult or integration process
 * instead of sending. Otherwise the event row is created if needed and the processor joins
 * ConnectorEventsLotsManager.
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
    internal class NFeImportALCZFMEventProcessor : AbstractProcessor, IProcessor
    {
        private JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO _processor;
        public string Name
        {
            get { return "Importação em ALC/ZFM Não Convertida em Isenção"; }
        }
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeImportALCZFMEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                // _processor is only assigned here, so ProcessEvent, EventReset and
                // EventNotPermitted all rely on Process having run first.
                _processor = (EventProcessorVO)_processorVO;
                var ts = DateTime.Now.Subtract(_processor.LastExecution);
                // Fewer than 30 s since the last run, for example 5 s, means a 10 ms pause and a
                // requeue at the back; LastExecution moves only when the event actually runs.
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
                // The exception travels with the processor, and the processor is retried ahead of
                // the rest of the queue.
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
            // Collects the database changes for the reset and not-permitted paths; the send path
            // at the end never uses it.
            var customDAOMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            // The stored process is fetched only when eXml is empty, and ExtraDoc is overwritten
            // only by a non-empty value.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;

                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A value below 1 is treated as unset and read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Checked before EventNotPermitted, so a resent event on a cancelled document takes
            // the reset path. The document statuses are queried only when this check is false.
            if (EventReset())
            {
                _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                // Central installs record the reset message with a Failed status and code -1;
                // other installs add only the message.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient == true)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Failed, JalvaTec.eFormsMessages.MessageFactoryType.ConnectorErrorMessages, JalvaTec.eFormsMessages.StatusMessages.ReturnDefault, -1, eFormsMessages.Messages.Event_Reset_Status.GetHashCode(), customDAOMethods);
                else
                    MessagesManager.AddLogMessage(_processor, eFormsMessages.Messages.Event_Reset_Status, eFormsMessages.StatusMessages.ReturnDefault, customDAOMethods);

                // The cast requires a TorrelioNfeJobVO. Any other job type ends in an
                // EntryException through the general catch.
                if (((JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    // With the flag set, the document is finalized and the process marked Error
                    // before the consult process is created.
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

                    // Receives customDAOMethods, including the two status items queued just above.
                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", customDAOMethods);
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    // Without the flag, the process is marked Error, the document Finalized and an
                    // IntegrationEventRule15 integration process queued; all of these then run in
                    // one InvokeDAOMethods call.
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
                // Records the not-permitted message; unlike the reset path in central installs, no
                // status accompanies it.
                MessagesManager.AddLogMessage(_processor.ProcessID, _processor.LogDocID, JalvaTec.eFormsMessages.MessageFactoryType.ConnectorErrorMessages, JalvaTec.eFormsMessages.StatusMessages.ReturnDefault, eFormsMessages.Messages.Event_Not_Permitted.GetHashCode(), customDAOMethods);
                
                // These are the same closing steps as the reset path without the flag, except that
                // the integration process kind is IntegrationEventRule30.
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
                // Creates the event row only if none exists yet; after a requeue an existing
                // EventID is reused.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}",
                                        Name,
                                        _processor.EventSequentialNumber,
                                        _processor.DocumentKey,
                                        _processor.EventID);
                }
                // This processor always uses the connector lot manager, whatever the job type.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        public void Recovery(Exception ex)
        {

        }

        private bool EventReset()
        {
            // Short-circuits: an event that already has an EventID is never a reset, and the
            // service is not called. Example: EventID 0 with a pending event for the same
            // LogDocID, EventType and sequential number gives true.
            return _processor.EventID < 1 &&
                       _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
        }

        private bool EventNotPermitted()
        {
            //Obtém todos os status do documento
            var allStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // True if any one of the three statuses appears among the document's statuses; an
            // empty status list gives false.
            return (allStatus.Contains(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Cancelled) ||
                    allStatus.Contains(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Forbidden)) ||
                        allStatus.Contains(JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Nullify);
        }
    }
}
