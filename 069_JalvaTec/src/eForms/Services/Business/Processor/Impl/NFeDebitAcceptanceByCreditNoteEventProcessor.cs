/*
 * Throttles a single debit-acceptance-by-credit-note event and then either registers it for lot
 * sending or closes it as a duplicate. Process runs ProcessEvent only when more than 30 seconds
 * have passed since the shared EventProcessorVO's LastExecution. Otherwise it sleeps briefly and
 * re-enqueues itself, and a database exception puts it back at the top of the queue. ProcessEvent
 * loads the event XML if needed and derives the sequence number. It then checks every log document
 * with the same root key for an already pending or received event of this type. If one exists it
 * finalizes the process; if not, it inserts the event when needed and hands the processor to
 * EntryEventsLotsManager.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.Events;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	/// <summary>
	/// NFeDebitAcceptanceByCreditNoteEventProcessor - Processador de eventos de Aceite do Débito do Emitente por Emissão de Nota de Crédito
	/// </summary>
	class NFeDebitAcceptanceByCreditNoteEventProcessor : AbstractProcessor, IProcessor
	{
		public string Name { get { return "Aceite de Débito na Apuração por Emissão de Nota de Crédito"; } }

		/// <summary>
		/// Set from the base class's _processorVO at the start of Process, so ProcessEvent must
		/// only run after that cast.
		/// </summary>
		private EventProcessorVO _processor;
		private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

		public NFeDebitAcceptanceByCreditNoteEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

		public void Process()
		{
			try
			{
				_processor = (EventProcessorVO)_processorVO;
				TimeSpan intervalTime = DateTime.Now.Subtract(_processor.LastExecution);

				// Example: LastExecution 10 seconds ago gives 10, which is not above 30, so the
				// event is re-queued; at 31 seconds LastExecution is stamped and the event is
				// processed.
				if (intervalTime.TotalSeconds > 30)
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
			catch (eForms.Core.DataBaseException DBEx)
			{
				ProcessorData.DBException = DBEx;
				// The exception is stored on ProcessorData and the processor is put at the front
				// of the queue, so it is retried first.
				ProcessorData.QueueManager.EnqueueOnTop(this);
			}
			catch (Exception ex)
			{
				string message = string.Format("Erro executando processo de evento de {0}, ProcessID {1}", Name, _processor.ProcessID);
				throw new EntryException(message, ex);
			}
		}

		private void ProcessEvent()
		{
			List<DAOMethodInvocationItem> invokeMethodList = new List<DAOMethodInvocationItem>();

			// The stored process is read only when no event XML is in memory, and ExtraDoc is
			// replaced only when the stored value is non-empty.
			if (string.IsNullOrEmpty(_processor.eXml))
			{
				NewProcessVO actualProcess = _processor.ProcessService.GetProcess(_processor.ProcessID);
				_processor.eXml = actualProcess.Document;
				if (!string.IsNullOrEmpty(actualProcess.ExtraDoc))
					_processor.ExtraDoc = actualProcess.ExtraDoc;
			}

			if (_processor.EventSequentialNumber < 1)
				_processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);
			string rootDocumentKey = _processor.DocumentKey.RemoveDocumentKeyPrefix();
			List<long> logDocIDs = _processor.LogDocumentService.FindAllLogDocIdByDocumentKeyInEntryJobs(rootDocumentKey);
			foreach (long logDocID in logDocIDs)
			{
				// The duplicate check applies only while EventID is below 1, so an event that was
				// already inserted skips this branch.
				if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(logDocID, EventsHelper.GetEventTypeByProcessType(_processor.ProcessType), _processor.EventSequentialNumber))
				{
					_log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} já está finalizado na base de processamento e não será processado novamente.",
						Name, _processor.EventSequentialNumber, _processor.DocumentKey);

					_processor.LogDocumentService.SetDocumentStatus(_processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);

					_processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
					_processor.LogDocumentService.RemoveAllLogStatusByLogDocId(_processor.LogDocID, LogDocumentStatusEnum.AutoReprocess);

					// In a central environment a failure status and message are logged; otherwise
					// a log message is added and an ERP integration process for rule 15 is queued.
					if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
						MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Failure, StatusMessages.SefazNonAuthorized, -1, Messages.EventoReenviadoPeloERP.GetHashCode(), invokeMethodList, null, MessageType.Log);
					else
					{
						MessagesManager.AddLogMessage(_processor, Messages.EventoReenviadoPeloERP, StatusMessages.SefazNonAuthorized, invokeMethodList, null);
						ERPManager.CreateIntegrationProcess(_processor, ProcessorEnum.IntegrationEventRule15, invokeMethodList);
					}
					// All queued DAO calls run together, and returning here means the duplicate is
					// never inserted or batched.
					_processor.ProcessService.InvokeDAOMethods(invokeMethodList);
					return;
				}
			}

			if (_processor.EventID < 1)
			{
				// Inserting assigns the EventID, which the debug line reads back.
				_processor.EventService.InsertEvent(_processor);
				_log.DebugFormat("Evento '{0}' com sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
			}

			EntryEventsLotsManager.Instance.AddEventProcessor(this);
		}

		public void Recovery(Exception ex) { }
	}
}
