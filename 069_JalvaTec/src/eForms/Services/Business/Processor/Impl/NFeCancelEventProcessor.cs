/*
 * Processes an NFe cancellation event taken from a processor queue. Process runs the work at most
 * once per 30 seconds of the shared EventProcessorVO and otherwise puts itself back in the queue.
 * ProcessCancelEvent loads the XML and sequence number if they are missing, then takes one of
 * three paths. A resent or already closed document, or a cancellation outside the allowed time, is
 * logged, set to Error/Finalized and followed by a consult or ERP integration process. Otherwise
 * the XML may be schema-checked, the event is stored if it is new, and the processor is handed to
 * the lot manager for sending. Status changes gather in one DAOMethodInvocationItem list shared by
 * the managers and InvokeDAOMethods.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeCancelEventProcessor : AbstractProcessor, IProcessor
    {
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.SendEventLog);

        public NFeCancelEventProcessor(ProcessorVO processorVO) : base(processorVO)
        {

        }

        /// <summary>
        /// Typed view of _processorVO. Process assigns it, so ProcessCancelEvent and both
        /// validators must only run after Process has set it.
        /// </summary>
        private EventProcessorVO _processor;

        public String Name { get { return "NFeCancelamento"; } }

        public void Process()
        {
            try
            {
                // The cast is not inside a handler for InvalidCastException, so a VO of another
                // type propagates out of Process.
                _processor = (EventProcessorVO)_processorVO;
                TimeSpan ts = DateTime.Now.Subtract(_processor.LastExecution);

                // For example, a LastExecution 12 seconds ago sleeps 10 ms and requeues at the
                // back. One 31 seconds ago stamps the current time before doing the work, so other
                // runs sharing this VO wait another 30 seconds.
                if (ts.TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;

                    this.ProcessCancelEvent();
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.Core.DataBaseException dbException)
            {
                // Only DataBaseException is caught. The exception is kept on ProcessorData and the
                // processor goes to the front of the queue for a retry, while any other exception
                // propagates.
                ProcessorData.DBException = dbException;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex)
        {

        }

        private void ProcessCancelEvent()
        {
            // The XML is fetched only when empty. ExtraDoc is overwritten only by a non-empty
            // value, so an existing ExtraDoc survives an empty one from the process.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = process.Document;
                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A value below 1 counts as unset and is read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            var daoMethodInvocations = new List<DAOMethodInvocationItem>() { };

            // A false result means the event is already pending or received, or the document is
            // already cancelled, forbidden or nullified.
            if (!ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de Cancelamento NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                // A central ambient records status Failed with a Cstat-type message whose code is
                // the hash code of PED_CANC_RESENT. Other setups only add a log message.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed,
                        MessageFactoryType.Cstat, StatusMessages.Erro, -1, Messages.PED_CANC_RESENT.GetHashCode(), daoMethodInvocations);
                }
                else
                {
                    MessagesManager.AddLogMessage(_processor, Messages.PED_CANC_RESENT, StatusMessages.Erro, daoMethodInvocations);
                }

                var el = _processor.TorrelioJob as TorrelioNfeJobVO;
                // With this flag set, an NFeConsult process with argument "1" is created instead
                // of an ERP integration. The list goes to CreateConsultProcess, and this branch
                // does not call InvokeDAOMethods itself.
                if (el.HandleResentDocumentAsStatusFinalIntegration)
                {
                    daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));

                    ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", daoMethodInvocations); // Processo de verificação do status do documento.
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
                }
                else
                {
                    daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                    daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    // IntegrateCancEventsAsCanc selects which integration processor reports the
                    // resend to the ERP.
                    var res = ((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelFromCancelProcessRetXml : ProcessorEnum.NFeCancelEvent;
                    ERPManager.CreateIntegrationProcess(_processorVO, res, daoMethodInvocations, NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(daoMethodInvocations);
                }
            }
            else if (!ValidateCancellingTime())
            {
                _log.DebugFormat("Evento de Cancelamento NFe não permitido: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                // A denied cancellation marks the log document CancelAborted rather than Failed.
                MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.CancelAborted,
                    Messages.PED_CANCEL_DENIED, StatusMessages.Erro, daoMethodInvocations);

                daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Error));
                daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                // When the job integrates cancel events as cancellations, the rejection is sent as
                // IntegrationCancelRejected. Otherwise it goes out as a rejected-event return.
                var res = ((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRejected : ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml;
                ERPManager.CreateIntegrationProcess(_processorVO, res, daoMethodInvocations, NewProcessStatus.NotProcessed);

                _processor.ProcessService.InvokeDAOMethods(daoMethodInvocations);
            }
            else
            {
                // The job flag wins only when true. For example, job false with the global setting
                // true still validates, so in effect this is job OR global.
                var validateSchemaDocs = ((TorrelioNfeJobVO)_processor.TorrelioJob).ValidateSchemasDocumentsBeforeSend
                                        ? ((TorrelioNfeJobVO)_processor.TorrelioJob).ValidateSchemasDocumentsBeforeSend
                                        : GeneralSettings.Instance.GeneralSettingsConfig.UseValidateSchemasDocumentsBeforeSend;
                if (validateSchemaDocs)
                {
                    if (!EventsHelper.ValidateSchemaXML(_processor.eXml, _processor, daoMethodInvocations, _log))
                    {
                        // A schema failure marks the process Processed rather than Error,
                        // finalizes the document and stops before any event is inserted or sent.
                        daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processor.ProcessID, NewProcessStatus.Processed));
                        daoMethodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                        _processor.ProcessService.InvokeDAOMethods(daoMethodInvocations);

                        return;
                    }
                }

                // EventID below 1 means the event is not stored yet, so a reprocessed event with
                // an ID is not inserted twice.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de Cancelamento NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}",
                        _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Sending happens in the lot manager, which receives this processor with its
                // _processor state already filled.
                ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }

        /// <summary>
        /// Returns false when either of two things holds. One is that no event ID exists yet but a
        /// pending or received event of the same type and sequence is recorded for the log
        /// document. The other is that any status of the document is Cancelled, Forbidden or
        /// Nullify.
        /// </summary>
        private bool ValidateReSentDocument()
        {
            var logStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

            // Evento no LOG sem retorno da SEFAZ e sendo reenviado pelo ERP
            if ((_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber)) ||
                logStatus.Any(s => s == LogDocumentStatusEnum.Cancelled || s == LogDocumentStatusEnum.Forbidden || s == LogDocumentStatusEnum.Nullify))
            {
                return false;
            }

            return true;
        }

        private bool ValidateCancellingTime()
        {
            // The SVC connection is used only when TpEmis is "6" or "7" and the job enables SVC.
            // For example, "6" with UseSVC false falls back to the job's own output connection.
            NfeConnectionVO conn = JalvaTec.Util.Extension.IsIn(_processor.TpEmis, "6", "7") && ((TorrelioNfeJobVO)_processor.TorrelioJob).UseSVC
                                    ? OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(_processor.TpEmis), ((TorrelioNfeJobVO)_processor.TorrelioJob).SVCConnection)
                                    : (NfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            // A false result sends ProcessCancelEvent into the cancellation-denied branch.
            return HelperXml.ValidateCancellingTime(conn, _processor, null, _log);
        }
    }
}
