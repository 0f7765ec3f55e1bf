/*
 * Prepares one credit-appropriation event and hands it to the entry events lot manager. Process
 * runs the work at most once per 30 seconds per processor, requeueing itself otherwise, and
 * requeues on top after a DataBaseException. ProcessEvent loads the document XML when absent and
 * derives the sequential number. It stops early when a log document with the same access key
 * already has a pending or received event of this type and sequence. Otherwise it inserts the
 * event row if needed and registers the processor with EntryEventsLotsManager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;
using static JalvaTec.eForms.Services.Business.Events.EventsHelper;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeDependentActivityCreditAppropriationEventProcessor : AbstractProcessor, IProcessor
    {
        public NFeDependentActivityCreditAppropriationEventProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        /// <summary>
        /// Set from _processorVO at the start of every Process call, and ProcessEvent reads it
        /// throughout.
        /// </summary>
        private EventProcessorVO _processor;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

        public string Name
        {
            get { return "Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente"; }
        }

        /// <summary>
        /// Método principal de processamento
        /// </summary>
        public void Process()
        {
            try
            {
                _processor = (EventProcessorVO)_processorVO;

                // LastExecution is stamped only when work runs; if it was stamped 12 seconds ago,
                // the processor sleeps 10 ms and returns to the queue, and it runs once more than
                // 30 seconds have passed.
                TimeSpan ts = DateTime.Now.Subtract(_processor.LastExecution);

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
            catch (DataBaseException ex)
            {
                // The exception is stored on the processor data and the processor goes to the
                // front of the queue, so it is retried first.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception e)
            {
                // Any other failure is wrapped with the event name and ProcessID and rethrown to
                // the caller.
                string msg = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", this.Name, _processor.ProcessID);
                throw new EntryException(msg, e);
            }

        }

        /// <summary>
        /// Realiza o processamento dos eventos.
        /// </summary>
        private void ProcessEvent()
        {
            List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

            // The XML is fetched from the stored process only when not already loaded, and
            // ExtraDoc is replaced only when the stored value is non-empty.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                NewProcessVO process = _processor.ProcessService.GetProcess(_processor.ProcessID);

                _processor.eXml = process.Document;

                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    _processor.ExtraDoc = process.ExtraDoc;
            }

            // A value below 1 means no sequence was set, so it is read from the event XML.
            if (_processor.EventSequentialNumber < 1)
                _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);


            // Busca os logDocIds da NFE com a mesma chave de acesso
            String keyAccess = _processor.DocumentKey.RemoveDocumentKeyPrefix();
            // The prefix is stripped so the search matches the bare access key across all
            // entry-job log documents, not just this one.
            List<Int64> logDocumentIds = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(keyAccess);

            // The check applies only while EventID is below 1; a processor that already has an
            // event row skips it and also skips the insert below.
            foreach (var logDocumentID in logDocumentIds)
            {
                // Verifica se evento está finalizado na base de processamento.
                if (_processor.EventID < 1
                    && _processor.EventService.HasPendingOrReceivedEvent(logDocumentID, EventsHelper.GetEventTypeByProcessType(_processor.ProcessType), _processor.EventSequentialNumber))
                {
                    _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente."
                        , this.Name
                        , _processor.EventSequentialNumber
                        , _processor.DocumentKey);


                    // These three updates run directly through the services, before and apart from
                    // the batched message calls below.
                    _processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);

                    _processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);

                    // The central environment records a Failed status with code -1 and the
                    // message's hash code; otherwise a message is logged and a Rule15 integration
                    // process is created.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Event, StatusMessages.Erro, -1, JalvaTec.eFormsMessages.Messages.EventAlreadyCompleted.GetHashCode(), sameTransactionMethods);
                    else
                    {
                        MessagesManager.AddLogMessage(_processor, JalvaTec.eFormsMessages.Messages.EventAlreadyCompleted, StatusMessages.Erro, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    return;
                }

            }


            // So tem sentido o evento existir na base, se ainda nao foi enviado.
            if (_processor.EventID < 1)
            {
                // Only processors whose EventID is below 1 insert a row; one already carrying an
                // ID goes straight on to registration.
                _processor.EventService.InsertEvent(_processor);
                _log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", this.Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
            }

            // Reached by new and existing events alike once the duplicate check has passed.
            EntryEventsLotsManager.Instance.AddEventProcessor(this);
        }


        /// <summary>
        /// Recovery does nothing for this processor.
        /// </summary>
        public void Recovery(Exception ex)
        {
        }
    }
}
