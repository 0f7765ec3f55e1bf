/*
 * Takes one NF-e CCe event from the processing queue, checks whether it may be sent, and either
 * closes it or passes it on for lot sending. Process lets at most one run through every 30 seconds
 * per processor and puts the rest back on the queue. ProcessCCe first loads the XML and the
 * sequential number. It then picks one of three paths: the ERP resent an event already pending or
 * received, the document is cancelled, forbidden or nullified, or the event is valid and is saved
 * and handed to ConnectorEventsLotsManager. The first two paths collect every database change in
 * one list and run it with a single InvokeDAOMethods call. A DataBaseException stores the
 * exception on the processor data and puts the processor back at the top of the queue.
 */
using System;
using System.Collections.Generic;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Queue processor for a single CCe event; all of its state lives in the ProcessorVO given to
    /// the base constructor.
    /// </summary>
    public class NFeCCeProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of _processorVO, set again at the start of each Process call; ProcessCCe
        /// reads and changes it, so Process must run first.
        /// </summary>
        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public NFeCCeProcessor(ProcessorVO processorVO) : base(processorVO)
        { }

        #region IProcessor Members

        /// <summary>
        /// Runs ProcessCCe only if more than 30 seconds have passed since LastExecution; otherwise
        /// sleeps 10 ms and goes back to the end of the queue. Example: last run 12 s ago gives 12,
        /// which is not &gt; 30, so the event is requeued.
        /// </summary>
        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                TimeSpan interval = DateTime.Now.Subtract(_processor.LastExecution);

                if (interval.TotalSeconds > 30)
                {
                    // LastExecution is updated before ProcessCCe, so a run that throws still
                    // starts a new 30-second window.
                    _processor.LastExecution = DateTime.Now;
                    ProcessCCe();
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException dataBaseException)
            {
                // Only DataBaseException is caught; the exception is kept on ProcessorData and the
                // processor goes to the top of the queue so it is retried first. Any other
                // exception, including a failed cast, leaves Process.
                this.ProcessorData.DBException = dataBaseException;
                this.ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        #endregion

        private void ProcessCCe()
        {
            // The XML is loaded from the stored process only when it is still empty, so a requeued
            // processor does not read it again. ExtraDoc is overwritten only when the stored value
            // is non-empty.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                var process = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = process.Document;

                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A sequential number below 1 counts as unknown and is read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            // Collects the DAO calls for the chosen path; they run together in one
            // InvokeDAOMethods call.
            List<DAOMethodInvocationItem> columns = new List<DAOMethodInvocationItem>();

            // EventID below 1 means this event has not been inserted yet. A pending or received
            // event with the same LogDocID, type and sequential number then means the ERP resent
            // it, so nothing goes to SEFAZ.
            if (_processor.EventID < 1 &&
                _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber))
            {
                _log.DebugFormat("Evento CCe NFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                //Adiciona a mensagem de erro para o log do arquivo
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(
                        _processor.ProcessID,
                        _processor.LogDocID,
                        LogDocumentStatusEnum.Failed,
                        MessageFactoryType.NotCatalog,
                        StatusMessages.Erro,
                        -1,
                        Messages.NCE203.GetHashCode(),
                        columns);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.NCE203, StatusMessages.Erro, columns);

                //Não envia para a SEFAZ pois já existe um processo que obteve/tentou obter sucesso
                columns.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));
                columns.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                // With HandleResentDocumentAsStatusFinalIntegration set, the most recent
                // integration process for this event is reset to NotProcessed instead of creating
                // a new one. If none is found (ID 0 or less), no integration call is added.
                if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    long lastIntegrationProcessID = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);

                    if (lastIntegrationProcessID > 0)
                        columns.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { lastIntegrationProcessID, NewProcessStatus.NotProcessed }));
                }
                else
                {
                    //Reenviar o processo CCe para o ERP
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((ProcessorVO)_processor, ProcessorEnum.IntegrationEventRule15, columns, NewProcessStatus.NotProcessed);
                }

                // Runs the messages, the process status and the document finalization in one call.
                _processor.ProcessService.InvokeDAOMethods(columns);
            }
            else
            {
                // Any one of Cancelled, Forbidden or Nullify among the document's statuses blocks
                // the event.
                var logStatusList = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

                if (logStatusList.Contains(LogDocumentStatusEnum.Cancelled) ||
                    logStatusList.Contains(LogDocumentStatusEnum.Forbidden) ||
                    logStatusList.Contains(LogDocumentStatusEnum.Nullify))
                {
                    // In the central environment the event is inserted first so that EventID
                    // exists for the UpdateEvent call below, which records status 30 and the
                    // current time.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        _processor.EventService.InsertEvent(_processor);
                        //Insere o status do documento
                        MessagesManager.AddLogStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.RejectedEvent, 30, columns);
                        //Atualiza a protocolo de retorno na tabela EVENT
                        columns.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { _processor.EventID, 30, DateTime.Now, null }));
                    }
                    _log.DebugFormat("Evento CCe NFe não permitido: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                    //Adiciona a mensagem de erro para o log do arquivo
                    MessagesManager.AddLogMessage(
                        _processor.ProcessID,
                        _processor.LogDocID,
                        MessageFactoryType.NotCatalog,
                        StatusMessages.Erro,
                        Messages.NCE204.GetHashCode(),
                        columns);

                    //Finaliza o processo e envia para o ERP alerta que o evento foi rejeitado
                    columns.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));
                    columns.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                    // The rejection is reported to the ERP through an IntegrationEventRule30
                    // process that starts as NotProcessed.
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((ProcessorVO)_processor, ProcessorEnum.IntegrationEventRule30, columns, NewProcessStatus.NotProcessed);

                    _processor.ProcessService.InvokeDAOMethods(columns);
                }
                else
                {
                    // Validation runs if either the job flag or the global setting asks for it.
                    var validateSchemaDocument = ((TorrelioNfeJobVO)_processor.TorrelioJob).ValidateSchemasDocumentsBeforeSend || GeneralSettings.Instance.GeneralSettingsConfig.UseValidateSchemasDocumentsBeforeSend;

                    if (validateSchemaDocument) 
                    {
                        // When the schema check fails, the process is marked Processed and the
                        // document Finalized, and the event is never queued for sending.
                        if (!EventsHelper.ValidateSchemaXML(_processor.eXml, _processor, columns, _log)) 
                        {
                            columns.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Processed }));
                            columns.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                            _processor.ProcessService.InvokeDAOMethods(columns);
                            return;
                        }
                    }

                    //Salva o evento na base de dados
                    if (_processor.EventID < 1)
                    {
                        // The insert happens only when EventID is below 1, so a processor that
                        // comes back here does not insert twice. After that the processor is added
                        // to a lot grouped by sending CNPJ and UF, and this path runs no DAO calls
                        // itself.
                        _processor.EventService.InsertEvent(_processor);
                        _log.DebugFormat("Evento CCe NFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}",
                                         _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                    }

                    //Adiciona o evento na lista de processamento dos lotes de evento de acordo com o CNPJ de envio e UF do evento
                    ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
                }
            }
        }

        #region IProcessor Members

        /// <summary>
        /// Does nothing; failures are handled inside Process.
        /// </summary>
        public void Recovery(Exception ex)
        { }

        public string Name
        {
            get { return "NFeCCe"; }
        }

        #endregion
    }
}
