/*
 * Handles a queued MDFe payment alteration event, running at most once every 30 seconds per
 * processor and otherwise putting itself back on the queue. When it runs, it loads the document
 * XML and sequential number if they are missing. If the event was already sent, it logs a warning
 * and closes out the log document and process. It then resets or creates an integration process,
 * all in one batch of DAO calls. Otherwise it stores the event if needed and hands the processor
 * to the event lots manager. Database failures put the processor back on top of the queue.
 */
using log4net;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	internal class MDFePaymentAlterationEventProcessor : AbstractProcessor, IProcessor
	{
		public string Name { get { return "MDFeAlteracaoDoPagamentoServicoDeTransporte"; } }
		private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendEventLog);

		public MDFePaymentAlterationEventProcessor(ProcessorVO processorVO)
			: base(processorVO)
		{
		}

		public void Process()
		{
			try
			{
				_processor = (EventProcessorVO)_processorVO;

				// Elapsed time since the last run: a run 45 s ago gives 45 > 30 and proceeds,
				// while a run 10 s ago sends the processor back to the queue.
				TimeSpan time = DateTime.Now.Subtract(_processor.LastExecution);

				if (time.TotalSeconds > 30)
				{
					// The timestamp is set before processing, so a run that throws still counts
					// toward the 30-second throttle.
					_processor.LastExecution = DateTime.Now;

					ProcessPaymentAlterationEvent();
				}
				else
				{
					// Short pause, then the processor goes back to the queue to be retried later.
					Thread.Sleep(10);
					_processor.QueueManager.Enqueue(this);
				}
			}
			catch (JalvaTec.eForms.Core.DataBaseException ex)
			{

				// The exception is kept and the processor is put at the front of the queue, so it
				// is retried before other work.
				ProcessorData.DBException = ex;
				ProcessorData.QueueManager.EnqueueOnTop(this);

			}
		}

		public void Recovery(Exception ex)
		{
		}

		private EventProcessorVO _processor;

		private void ProcessPaymentAlterationEvent()
		{
			List<DAOMethodInvocationItem> daoMethodsInvocation;

			// The XML comes from the stored process only when it is not already on the processor;
			// ExtraDoc is only replaced by a non-empty value.
			if (string.IsNullOrEmpty(_processor.eXml))
			{
				NewProcessVO processVO = _processor.ProcessService.GetProcess(_processor.ProcessID);

				_processor.eXml = processVO.Document;

				if (!string.IsNullOrEmpty(processVO.ExtraDoc))
					_processor.ExtraDoc = processVO.ExtraDoc;
			}

			// Values below 1 count as unset, so the number is then read from the event XML.
			if (_processor.EventSequentialNumber < 1)
				_processor.EventSequentialNumber = EventsHelper.GetEventSequentialNumber(_processor.eXml);

			// Collects the status and message updates so they run together in a single
			// InvokeDAOMethods call.
			daoMethodsInvocation = new List<DAOMethodInvocationItem>();

			if (ValidateReSentDocument())
			{
				_log.DebugFormat("Evento de Alteração do Pagamento do Serviço de Transporte MDFe reenviado pelo ERP: Documento: {0} - Sequencial: {1}", _processor.DocumentKey, _processor.EventSequentialNumber);

				if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
					MessagesManager.AddLogMessageAndStatus(_processor.ProcessID, _processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Failed, MessageFactoryType.TORRELIO, StatusMessages.Warning, -1, (int)JalvaTec.eFormsMessages.Messages.DocumentAlreadySent, daoMethodsInvocation);
				else
					MessagesManager.AddLogMessage(_processor, Messages.DocumentAlreadySent, StatusMessages.Warning, daoMethodsInvocation);

				daoMethodsInvocation.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
				daoMethodsInvocation.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processorVO.ProcessID, NewProcessStatus.Error));
				// With the flag set, the last integration process for this event is reset to
				// NotProcessed, but only when one exists (id > 0); otherwise a new integration
				// process is created.
				if (((TorrelioMDFeJobVO)_processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
				{
					long integrationProcessID = _processor.ProcessService.GetLastReceptEventIntegationProcess(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
					if (integrationProcessID > 0)
					{
						daoMethodsInvocation.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, integrationProcessID, NewProcessStatus.NotProcessed));
					}
				}
				else
				{
					ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.IntegrationEventRule15, daoMethodsInvocation, NewProcessStatus.NotProcessed);
				}
				_processor.ProcessService.InvokeDAOMethods(daoMethodsInvocation);
			}
			else
			{
				if (_processor.EventID < 1)
				{
					_processor.EventService.InsertEvent(_processor);

					_log.DebugFormat("Evento de Alteração do Pagamento do Serviço de Transporte MDFe sequencial {0} para o documento {1} inserido na base. EVENTID: {2}", _processor.EventSequentialNumber, _processor.DocumentKey, _processor.EventID);
				}

				ConnectorEventsLotsManager.Instance.AddEventProcessor(this);
			}
		}

		/// <summary>
		/// A resend means the event has no local ID yet, but a pending or received event already
		/// exists for the same document, event type and sequential number.
		/// </summary>
		private bool ValidateReSentDocument()
		{
			return _processor.EventID < 1 && _processor.EventService.HasPendingOrReceivedEvent(_processor.LogDocID, _processor.EventType, _processor.EventSequentialNumber);
		}
	}
}
