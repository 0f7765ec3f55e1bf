/*
 * Handles one fuel credit appropriation event before it is sent in a lot. Process runs the work at
 * most once every 30 seconds per processor, and otherwise puts the processor back on the queue.
 * ProcessEvent loads the event XML if it is missing and works out the sequence number. It then
 * checks whether any log document with the same document key already has a pending or received
 * event of this type and sequence. If one is found, the process is finalized and the processor is
 * not queued. Otherwise the event row is inserted if it is new, and the processor is handed to
 * EntryEventsLotsManager.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	internal class NFeFuelCreditAppropriationEventProcessor : AbstractProcessor, IProcessor
	{
		// Properties
		public string Name { get { return "Solicitação de Apropriação de Crédito de Combustível"; } }

		// Private fields
		private EventProcessorVO _processor;
		/// <summary>
		/// Writes to the SendEventLog logger.
		/// </summary>
		private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

		// Constructor
		public NFeFuelCreditAppropriationEventProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO) { }

		public void Process()
		{
			try
			{
				// The cast is redone on every call, so _processor always reflects the current
				// _processorVO.
				_processor = (EventProcessorVO)_processorVO;

				// Example: with LastExecution 12 seconds ago, 12 is not above 30, so the processor
				// is re-enqueued. At 31 seconds it runs, and LastExecution is reset before the
				// work starts.
				TimeSpan interval = DateTime.Now.Subtract(_processor.LastExecution);
				if (interval.TotalSeconds > 30)
				{
					_processor.LastExecution = DateTime.Now;
					this.ProcessEvent();
				}
				else
				{
					// A short pause before going back to the end of the queue.
					Thread.Sleep(10);
					_processor.QueueManager.Enqueue(this);
				}
			}
			catch (DataBaseException exc)
			{
				//A exceção para banco de dados aqui é feita para que
				//estes processos sejam reinseridos no topo da fila.
				//Assim, eles serão reprocessados rapidamente, assim que o banco
				//voltar a funcionar
				ProcessorData.DBException = exc;
				// Enqueue is used for throttling, while EnqueueOnTop is used here, so a processor
				// that hit a database error is picked up first.
				ProcessorData.QueueManager.EnqueueOnTop(this);
			}
			catch (Exception exc)
			{
				string message = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", this.Name, _processor.ProcessID);
				// Any other failure is wrapped with the process ID and rethrown to the caller.
				throw new JalvaTec.eForms.Services.Business.Processor.Core.EntryException(message, exc);
			}
		}

		private void ProcessEvent()
		{
			List<DAOMethodInvocationItem> daoMethods = new List<DAOMethodInvocationItem>();

			#region First we need to evaluate if we need to process the Event or not

			// If the event XML is empty, it is taken from the stored process. ExtraDoc is replaced
			// only when the stored value is not empty.
			if (string.IsNullOrEmpty(_processor.eXml))
			{
				var consultedProcess = _processor.ProcessService.GetProcess(_processor.ProcessID);

				_processor.eXml = consultedProcess.Document;
				if (!string.IsNullOrEmpty(consultedProcess.ExtraDoc)) _processor.ExtraDoc = consultedProcess.ExtraDoc;
			}

			// A sequence number below 1 counts as unset and is read from the event XML.
			if (_processor.EventSequentialNumber < 1) _processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

			// The prefix is removed so the key matches the form used by the entry jobs lookup.
			string eforms4Key = _processor.DocumentKey.RemoveDocumentKeyPrefix();
			var lstLogDocId = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(eforms4Key);
			foreach (var logDocId in lstLogDocId)
			{
				// The duplicate check applies only when EventID is below 1, which means the event
				// row is not yet inserted. It matches on log document, event type derived from
				// ProcessType, and sequence number.
				if ((_processor.EventID < 1) && (_processor.EventService.HasPendingOrReceivedEvent(logDocId, EventsHelper.GetEventTypeByProcessType(_processor.ProcessType), _processor.EventSequentialNumber)))
				{
					//Se o evento for encontrado dentro da base de eventos no eForms 5.0 exibe no log que o documento já foi processado e finaliza o processo na base do processamento. 
					//Não será pendurado na fila do EntryEventsLotsManager para ser processato normalmente
					_log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.", Name, _processor.EventSequentialNumber, _processor.DocumentKey);
					// These three calls run at once through the services and are not added to
					// daoMethods. Only the message and integration items below are batched.
					_processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
					_processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
					_processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);

					// In a central environment, a Failed status with message JALVATEC_695 and code
					// -1 is recorded. Otherwise the message is logged and an
					// IntegrationEventRule15 process is created.
					if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
					{
						MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Internal, StatusMessages.Erro, -1, (int)JalvaTec.eFormsMessages.Messages.JALVATEC_695, daoMethods, null, MessageType.System);
					}
					else
					{
						MessagesManager.AddLogMessage(_processor, JalvaTec.eFormsMessages.Messages.JALVATEC_695, StatusMessages.Erro, daoMethods, null);
						ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, daoMethods, NewProcessStatus.NotProcessed);
					}

					//Atualizando o DB
					_processor.ProcessService.InvokeDAOMethods(daoMethods);
					// Stops at the first matching log document. The processor is not handed to the
					// lot manager.
					return;
				}
			}
			#endregion

			//Inserindo os dados na base
			if (_processor.EventID < 1)
			{
				// The log line that follows prints EventID as read after this insert.
				_processor.EventService.InsertEvent(_processor);
				_log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
			}

			//Enfilerando processo no queque manager de lotes de eventos
			EntryEventsLotsManager.Instance.AddEventProcessor(this);
		}

		public void Recovery(Exception ex)
		{
		}
	}
}
