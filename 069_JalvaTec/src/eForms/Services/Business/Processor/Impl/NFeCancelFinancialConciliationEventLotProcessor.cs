/*
 * Handles the returned XML of a lot of NF-e financial-conciliation cancel events (event code
 * 110751). ProcessReturn reads each infEvento of the reply and routes it by cStat to a received or
 * a rejected handler. Every handler appends database calls to one shared list, repository file
 * writes to another, and follow-up processes to a dictionary. Events that were sent in the lot but
 * are absent from the reply are then marked with code 999. Nothing is written while the reply is
 * read: the DAO calls run in one InvokeDAOMethods call, then cold processes are queued, then files
 * are written.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Events;
using System.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.FSDA;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	public class NFeCancelFinancialConciliationEventLotProcessor : AbstractNFeEventLotProcessor
	{
		public override string Name
		{
			get { return "NFeCancelFinancialConciliationEventLotProcessor"; }
		}

		public override string Code
		{
			get { return "110751"; }
		}

		public NFeCancelFinancialConciliationEventLotProcessor(ProcessorVO processorVO) : base(processorVO) { }

		/// <summary>
		/// Gathers all work for the lot before running any of it, so the per-event handlers only
		/// append to the lists created here. InitializeProcessor fills XML documents for every
		/// processor in DicProcessors before any return is handled.
		/// </summary>
		protected override void ProcessReturn(string xmlReturned)
		{
			InitializeProcessor();
			var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
			var sameTransactionMethods = new List<DAOMethodInvocationItem>();
			var writeRepositoryFilesMethods = new List<MethodInvocationItem>();
			var returnedEventIds = new List<string>();
			_log.DebugFormat(
				   $"Varrendo os {_processor.IdentifyList.Count} eventos de cancelamento de conciliação financeira NF-e do lote: {_processor.LotID}");

			XmlManipulation xMan = new XmlManipulation();
			// Each successful Read below exposes one infEvento element from inside retEvento
			// through XMLResult.
			xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

			while (xMan.Read())
			{
				Process(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, returnedEventIds, xMan);
			}

			_log.DebugFormat(
				  $"Terminou de varrer os {_processor.IdentifyList.Count} eventos de cancelamento de conciliação financeira NFe do lote: {_processor.LotID}");

			// Runs only after the loop, because it relies on returnedEventIds holding every id
			// found in the reply.
			CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

			// The lot's Sent status joins the same list, so it is applied in the same
			// InvokeDAOMethods call as the per-event updates.
			SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
			_processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

			// Cold processes are enqueued only after the DAO calls have been invoked.
			EnqueueColdProcess(coldProcessDictionary);

			Repository.WriteFiles(writeRepositoryFilesMethods);
			_log.DebugFormat($"Lote de eventos de cancelamento de conciliação financeira NFe: {_processor.LotID} atualizado no banco de dados");
		}

		/// <summary>
		/// For each pending ProcessorVO, copies ProcessID and ProcessDataID from its NewProcessVO,
		/// builds a processor of the recorded type, and puts it on the cold queue.
		/// </summary>
		private void EnqueueColdProcess(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary)
		{
			foreach (var p in coldProcessDictionary.Keys)
			{
				p.ProcessID = coldProcessDictionary[p].ProcessID;
				p.ProcessDataID = coldProcessDictionary[p].ProcessDataID;

				var processor = ProcessorFactory.Instance.CreateProcessor(coldProcessDictionary[p].ProcessorType, p);
				_processor.QueueManager.ColdQueue.Enqueue(processor);
			}
		}

		protected override string GetSchemaFilePath()
		{
			return "";
		}

		/// <summary>
		/// The id is recorded before the lookup, so an id that is unknown still counts as returned
		/// and is never reported as missing later. int.Parse throws if cStat is absent or not
		/// numeric.
		/// </summary>
		private void Process(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary, List<DAOMethodInvocationItem> sameTransactionMethods, List<MethodInvocationItem> writeRepositoryFilesMethods, List<string> returnedEventIds, XmlManipulation xMan)
		{
			var infEventoXml = xMan.XMLResult;
			var eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);
			returnedEventIds.Add(eventIdAttr);
			if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
			{
				_log.DebugFormat(
					"Evento de cancelamento da conciliação financeira NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventIdAttr, _processor.LotID, infEventoXml);
				return;
			}

			var eventProcessor = _processor.DicProcessors[eventIdAttr];
			var evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

			var cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
			var xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");

			_log.DebugFormat(
				"Evento de cancelamento da conciliação financeira NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventIdAttr, _processor.LotID, cStat, xMotivo);

			// FinalizeDocument runs for every known event whatever the cStat, so both accepted and
			// rejected documents end up Finalized.
			HandleReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, ref infEventoXml, eventIdAttr, eventProcessor, evtProcessor, ref cStat, xMotivo);

			FinalizeDocument(sameTransactionMethods, evtProcessor, cStat);
		}

		private void HandleReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary, List<DAOMethodInvocationItem> sameTransactionMethods, List<MethodInvocationItem> writeRepositoryFilesMethods, XmlManipulation xMan, ref string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, ref int cStat, string xMotivo)
		{
			// Codes 135 and 136 are both treated as accepted. Any other code, for example 573,
			// takes the rejected path.
			switch (cStat)
			{
				case 135: /*Evento registrado e vinculado a NF-e*/
				case 136: /*Evento registrado, mas não vinculado a NF-e*/
					HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat);
					break;
				default: /*REJECTED*/
					HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
					break;
			}
		}

		/// <summary>
		/// Finds keys that were sent but got no answer. For example, with IdentifyList {A, B, C}
		/// and returned ids {A, C}, only B is handled. Each missing event gets a rejected-event
		/// status, an integration process, and an event update with code 999. The update has no
		/// protocol, and its registration time is read from the whole lot reply rather than from an
		/// infEvento.
		/// </summary>
		private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
		{
			// The Where is lazy, so it is evaluated when the foreach walks it, after every
			// returned id has been collected.
			var missingEventsKeys = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key));

			foreach (var missingKey in missingEventsKeys)
			{
				_log.DebugFormat(
					$"Evento de cancelamento da conciliação financeira NFe {missingKey} não estava presente no retorno do lote");

				var eventProcessor = _processor.DicProcessors[missingKey];
				MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.NoProcResponseCannotProcess, StatusMessages.Rule, 999, sameTransactionMethods);
				ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null }));
				MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Rule, MessageType.LogDocument, 999);
			}
		}

		/// <summary>
		/// Queues the LogDoc's pending status as Finalized.
		/// </summary>
		private void FinalizeDocument(List<DAOMethodInvocationItem> sameTransactionMethods, EventProcessorVO evtProcessor, int cStat)
		{
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
		}

		/// <summary>
		/// A rejection records two log statuses (Rejected and SpecificCStatForIntegration) and
		/// creates a specific-cStat integration process. It also logs a message built from cStat
		/// and xMotivo, then updates the event with cStat, the registration time and a null
		/// protocol.
		/// </summary>
		private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
		{
			_log.DebugFormat(
					$"Evento de cancelamento da conciliação financeira NFe: {eventIdAttr} - lote: {_processor.LotID} - REJEITADO");

			MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.NFe);
			MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);

			ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

			var messageReturn = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo);

			MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Rule, MessageType.LogDocument, cStat, messageReturn);
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null }));
		}

		/// <summary>
		/// An accepted event keeps its infEvento as eAutXml. It is merged with the sent event XML
		/// and CabEvents into a B2B proc-event document, which is saved to the repository. The
		/// handler then updates the process, creates B2B and cold event processes, adds two
		/// statuses, and creates an integration process from the return XML.
		/// </summary>
		private void HandleReceivedReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary, List<DAOMethodInvocationItem> sameTransactionMethods, List<MethodInvocationItem> writeRepositoryFilesMethods, XmlManipulation xMan, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat)
		{
			_log.DebugFormat(
				   $"Evento de cancelamento da conciliação financeira NFe: {eventIdAttr} - lote: {_processor.LotID} - RECEBIDO");

			evtProcessor.eAutXml = infEventoXml;

			var procEventXmlB2B = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
			SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, procEventXmlB2B);

			var process = UpdateProcess(sameTransactionMethods, evtProcessor);
			// Uses the process returned by UpdateProcess, which supplies the JobID.
			FSDAPrintBlockerManager.Instance.InformComunicationsOnline(process.JobID, process);

			B2BHelper.CreateB2BProcess(evtProcessor.eXml, evtProcessor.AddDataXml, process, true, sameTransactionMethods, _log);
			CreateColdEventProcess(procEventXmlB2B, evtProcessor, sameTransactionMethods, coldProcessDictionary);

			MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.CancelFinancialConciliation, sameTransactionMethods);
			MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

			ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

			// The protocol number is read only on this accepted path; rejected and missing events
			// store null instead.
			var nProt = xMan.TagSeek(infEventoXml, "nProt");

			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt }));
			MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.CStat, MessageType.LogDocument, cStat);

			SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, procEventXmlB2B);
		}

		/// <summary>
		/// Fills the XML documents of every event processor in the lot from the lot processor.
		/// </summary>
		private void InitializeProcessor()
		{
			HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
		}

		protected override Messages GetSendingEventMessage() { return Messages.CancelFinancialConciliationEventSend; }
	}
}
