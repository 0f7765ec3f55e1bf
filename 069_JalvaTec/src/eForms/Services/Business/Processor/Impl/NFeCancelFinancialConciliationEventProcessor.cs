/*
 * Prepares one NF-e financial-conciliation cancel event before it is added to a lot. Process
 * throttles itself: it does work only when more than 30 seconds have passed since LastExecution,
 * and otherwise re-enqueues itself. ProcessEvent loads the document XML and the event sequence
 * number when they are missing, then reads the document's statuses. A resent or already-closed
 * document is finalized with an error status plus a consult or integration process. Any other
 * event is inserted if it has no id yet and is handed to ConnectorEventsLotsManager.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	public class NFeCancelFinancialConciliationEventProcessor : AbstractProcessor, IProcessor
	{
		private EventProcessorVO _processor;
		private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

		public NFeCancelFinancialConciliationEventProcessor(ProcessorVO processorVO) : base(processorVO) { }

		public string Name => "CancelFinancialConciliation";

		/// <summary>
		/// Throttle example: if LastExecution was 12 seconds ago the processor sleeps 10 ms and is
		/// queued again; at 31 seconds it stamps LastExecution and runs.
		/// </summary>
		public void Process()
		{
			try
			{
				_processor = (EventProcessorVO)_processorVO;
				var elapsedTime = DateTime.Now.Subtract(_processor.LastExecution);

				if (elapsedTime.TotalSeconds > 30)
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
			catch (DataBaseException dbe)
			{
				// A database failure is kept on ProcessorData, and the processor goes back at the
				// top of the queue to be retried first.
				ProcessorData.DBException = dbe;
				ProcessorData.QueueManager.EnqueueOnTop(this);
			}
		}

		private void ProcessEvent()
		{
			CheckDocumentXml();
			CheckSequentialNumber();

			var sameTransactionMethods = new List<DAOMethodInvocationItem>();
			var documentStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(_processor.LogDocID);

			CheckEventResentByErp(sameTransactionMethods, documentStatus);
		}

		/// <summary>
		/// When the document is judged resent, the message depends on whether the environment is
		/// central. The document is then finalized and the process set to Error. Depending on the
		/// job setting, either a consult process is created or an integration process is created
		/// and the calls are invoked.
		/// </summary>
		private void CheckEventResentByErp(List<DAOMethodInvocationItem> sameTransactionMethods, List<LogDocumentStatusEnum> documentStatus)
		{
			var attachToEvent = true;

			if (!ValidateReSentDocument(documentStatus))
			{
				_log.DebugFormat("Evento de {0} reenviado pelo ERP. Documento: {1}, Sequencial: {2}", Name, _processor.DocumentKey, _processor.EventSequentialNumber);

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, LogDocumentStatusEnum.Failed, MessageFactoryType.Event, StatusMessages.Rule, -1, Messages.AlreadyReceivedUsingOtherUF.GetHashCode(), sameTransactionMethods);
                else
                    MessagesManager.AddLogMessage(_processor, Messages.AlreadyReceivedUsingOtherUF, StatusMessages.Rule, sameTransactionMethods);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { _processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { _processor.ProcessID, NewProcessStatus.Error }));

				if (((TorrelioNfeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
				{
					ProcessManager.CreateConsultProcess(_processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);
					_log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _processor.DocumentKey);
				}
				else
				{
					ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);
					_processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
				}

				return;
			}

			// Inserts the event only when it has no stored id yet; an event that already has an id
			// is attached again without a new insert.
			if (_processor.EventID < 1L && attachToEvent)
			{
				_processor.EventService.InsertEvent(_processor);
				_log.DebugFormat("Evento de {0} sequencial {1} para o documento {2} inserido na base. EVENTID: {3}", Name, _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
			}

			if (attachToEvent)
				ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
		}

		/// <summary>
		/// The sequence number is taken from the event XML only when none was set, that is when it
		/// is below 1.
		/// </summary>
		private void CheckSequentialNumber()
		{
			if (_processor.EventSequentialNumber < 1)
			{
				_processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);
			}
		}

		/// <summary>
		/// Reloads the XML from the stored process when eXml is null or empty. ExtraDoc is
		/// overwritten only when the stored value is non-empty.
		/// </summary>
		private void CheckDocumentXml()
		{
			if (string.IsNullOrEmpty(_processor.eXml))
			{
				var process = _processor.ProcessService.GetProcess(_processor.ProcessID);
				_processor.eXml = process.Document;

				if (!string.IsNullOrEmpty(process.ExtraDoc))
					_processor.ExtraDoc = process.ExtraDoc;
			}
		}

		/// <summary>
		/// Returns false when the event is not stored yet and the service reports a pending or
		/// received event for the same document, type and sequence. It also returns false when the
		/// document has a Cancelled, Forbidden or Nullify status. Because &amp;&amp; binds tighter
		/// than ||, the status check applies even when EventID is already set.
		/// </summary>
		private bool ValidateReSentDocument(List<LogDocumentStatusEnum> documentStatus)
		{
			if (_processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber) ||
				documentStatus.Any(s => s.IsEqualsAny(LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Nullify)))
			{
				return false;
			}

			return true;
		}

		public void Recovery(Exception ex)
		{
		}
	}
}
