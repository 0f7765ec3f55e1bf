/*
 * Prepares a single MDF-e transport-service confirmation event before it is grouped into a lot.
 * Process runs the work at most once per 30 seconds of LastExecution; otherwise it sleeps briefly
 * and requeues itself, and database errors put it on top of the queue.
 * ProcessOperationConfirmEvent loads the document XML if it is missing and reads the event
 * sequence number. It then either rejects a resent event in one DAO batch, or inserts the event
 * and hands the processor to EntryEventsLotsManager.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processador de notificação de MDFe
    /// </summary>
    internal class MDFeOperationConfirmEventProcessor : AbstractProcessor, IProcessor
    {
        #region Constructor

        public MDFeOperationConfirmEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {}

        #endregion Constructor

        /// <summary>
        /// Assigned from _processorVO at the start of each Process run. The private methods read it
        /// and assume Process has set it.
        /// </summary>
        private EventProcessorVO _processor;

        public string Name
        {
            get { return "MDFeConfirmacaoDoServicoDeTransporte"; }
        }


        /// <summary>
        /// Writes to the send-event log named by LogFactory.SendEventLog.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        #region IProcessor Members

        /// <summary>
        /// Método que realiza todo o processamento na classe de processamento
        /// </summary>
        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // For example, if LastExecution was 40 seconds ago, 40 > 30 and the event is
                // processed. If it was 10 seconds ago, the event is requeued.
                TimeSpan tsM1M2Tempo = DateTime.Now.Subtract(_processor.LastExecution);

                if (tsM1M2Tempo.TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;

                    ProcessOperationConfirmEvent();
                }
                else
                {
                    // The short sleep keeps an event that is not yet due from spinning through the
                    // queue with no pause.
                    Thread.Sleep(10);
                    _processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException fse)
            {
                ProcessorData.DBException = fse;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Método que realiza o recovery do processador de acordo com a exception
        /// </summary>
        /// <param name="ex">exception na qual o recovery será baseado</param>
        public void Recovery(Exception ex)
        {
        }


        #endregion IProcessor Members

        #region private methods

        /// <summary>
        /// Trata o evento de cciência do destinatário.
        /// </summary>
        private void ProcessOperationConfirmEvent()
        {
           List<DAOMethodInvocationItem> sameTransactionMethods;

            // The document XML is loaded from the stored process only when missing. ExtraDoc is
            // replaced only when the stored value is non-empty.
            if (String.IsNullOrEmpty(_processor.eXml))
            {
                JalvaTec.Services.Business.Process.NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);
                _processor.eXml = process.Document;
                if (!String.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // Obtem o número sequencial do evento do XML
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

            sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // A resent event is closed in one batch: a duplicity message, the document finalized,
            // and the process set to Error.
            if (ValidateReSentDocument())
            {
                _log.DebugFormat("Evento de Confirmação do Serviço de Transporte MDFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

                // In the central environment, the log uses the Failed status with cStat -1 and the
                // duplicity message code; otherwise it adds a plain rejected message.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Cstat, StatusMessages.Rejected, -1, (int)Messages.MDFeEventProcessorTreatDuplicity, sameTransactionMethods, null, MessageType.ApplicationMap);
                else MessagesManager.AddLogMessage(_processor, Messages.MDFeEventProcessorTreatDuplicity, StatusMessages.Rejected, sameTransactionMethods);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processorVO.ProcessID, NewProcessStatus.Error));
                // Se configurado, marca o processo de integração bloqueado pelo evento (IdErroEventoComp) como não processado para ser reintegrado.
                if (((TorrelioMDFeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    // Only a found integration process (id > 0) is reset to NotProcessed, so it
                    // gets integrated again.
                    long processEventId = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
                    if (processEventId > 0)
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processEventId, NewProcessStatus.NotProcessed));
                }
                else
                {
                    // Without the job flag, a new Rule15 integration process is queued instead.
                    ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods);
                }

                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            else
            {
                // The event is inserted only while it has no EventID. A requeued processor that
                // already has one is not inserted twice, and the log then reports the assigned
                // EventID.
                if (_processor.EventID < 1)
                {
                    _processor.EventService.InsertEvent(_processor);
                    _log.DebugFormat("Evento de Confirmação do Serviço de Transporte MDFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
                }

                // Hands this processor to the lot manager, which groups it into an event lot for
                // sending.
                EntryEventsLotsManager.Instance.AddEventProcessor(this);
            }
        }


        /// <summary>
        /// Verifica se o documento já está em processo ou em erro.
        /// Nesse caso ele será descartado.
        /// </summary>
        /// <returns></returns>
        private bool ValidateReSentDocument()
        {
            // Only events without an EventID are checked. Once an event has been inserted, it is
            // never treated as resent, so its own requeued runs pass this check.
            return (_processor.EventID < 1 &&
                    _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber));
        }

        #endregion
    }
}
