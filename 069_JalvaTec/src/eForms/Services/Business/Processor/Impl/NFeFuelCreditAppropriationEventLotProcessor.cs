/*
 * Reads the authority's reply for a sent lot of fuel credit appropriation events and records each
 * event's outcome. The reply is scanned one infEvento element at a time, and each element is
 * matched by its Id attribute to an event processor in the lot. A cStat of 135 or 136 takes the
 * received path, and any other value takes the rejected path. Lot keys that never appear in the
 * reply are rejected with code 999. Every database change is queued in one list and run by a
 * single InvokeDAOMethods call. Repository file writes run only after that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Oblato.Parser;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.B2BService;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	internal class NFeFuelCreditAppropriationEventLotProcessor : AbstractNFeEventLotProcessor
	{
		// Properties
		public override string Name { get { return "Solicitação de Apropriação de Crédito de Combustível"; } }
        /// <summary>
        /// The same code appears in the schema file name built by GetSchemaFilePath.
        /// </summary>
        public override string Code { get { return "211140"; } }

        // Constructor
        public NFeFuelCreditAppropriationEventLotProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO) { }

		// Methods
		protected override string GetSchemaFilePath()
		{
			// The layout version in CabEvents is used twice. For example, "1.00" gives
			// ConnectorFolder\schemas\NFe\1.00\e211140_v1.00.xsd.
			return RegConfig.Instance.ConnectorFolder + "\\schemas\\NFe\\" + _connection.CabEvents + "\\e211140_v" + _connection.CabEvents + ".xsd";
		}

		/// <summary>
		/// Only this override and the schema path differ from the item immobilization lot
		/// processor, apart from the status enum written on receipt.
		/// </summary>
		protected override JalvaTec.eFormsMessages.Messages GetSendingEventMessage()
		{
			return JalvaTec.eFormsMessages.Messages.SENDING_NFE_FUEL_CREDIT_APPROPRIATION_EVENT;
		}

		protected override void ProcessReturn(string xmlReturned)
		{
			// Paired with the FreeMemory call at the end of this method. It runs before the loop
			// because the received path reads evtProcessor.eXml.
			HelperXml.FillXmlDocuments(this._processor, this._processor.DicProcessors.Values.ToList());

			// Passed to HandleReceivedReturn but not read there.
			Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, NewProcessVO>();
			// Collects every database operation for the lot. They run in the order added, in one
			// InvokeDAOMethods call after all events are handled.
			List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
			// Repository file writes are collected apart from the database list so that they run
			// only after that list has been invoked.
			List<MethodInvocationItem> writeRepositoryFilesMethods = new List<MethodInvocationItem>();
			// Holds every Id found in the reply, including ones that are not in the lot.
			// CheckKeysWithoutReturn compares the lot's keys against it.
			List<string> returnedEventIds = new List<string>();

			_log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, this.Name, _processor.LotID);

			XmlManipulation xMan = new XmlManipulation();
			// Sets up a reader that steps through each infEvento inside the retEvento elements. On
			// each step, XMLResult holds the XML of the current infEvento.
			xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

			while (xMan.Read())
			{
				string infEventoXml = xMan.XMLResult;
				string eventIdAttr = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventIdAttribute(infEventoXml);

				// The Id is recorded before the lookup. An Id that belongs to no processor still
				// counts as returned.
				returnedEventIds.Add(eventIdAttr);

				// An Id that is not in the lot is only logged. Nothing is written for it.
				if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
				{
					_log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", this.Name, eventIdAttr, _processor.LotID, infEventoXml);
					continue;
				}

				JalvaTec.Services.Business.Processor.Core.IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
				JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO evtProcessor = (JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO)eventProcessor.ProcessorData;

				// If cStat is missing or not numeric, int.Parse throws. The method then stops
				// before InvokeDAOMethods, so nothing queued for the lot is executed.
				int cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
				string xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");

				_log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", this.Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

				switch (cStat)
				{
					// Only these two codes count as received. Any other value, such as 573, goes
					// to the rejected path.
					case 135:
					case 136:
						//Evento recebido
						this.HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat);
						break;
					default:
						//Evento rejeitado
						this.HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
						break;
				}

				// Each matched event has its log document marked Finalized, whichever path it
				// took. This item is queued after that path's items.
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
			}

			_log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, this.Name, _processor.LotID);

			// Runs after the loop so that returnedEventIds is complete.
			CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);
			// The lot's Sent status goes into the same list, so it is applied in the same call as
			// the per-event updates.
			this.SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

			//Atualizando o DB
			_processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
			// If InvokeDAOMethods throws, this line is never reached and no repository files are
			// written.
			Repository.WriteFiles(writeRepositoryFilesMethods);
			_log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", this.Name, _processor.LotID);

			// Cleanup
			HelperXml.FreeMemory(this._processor.DicProcessors.Values.ToList());
		}

		// Process retorno methods
		private void HandleReceivedReturn(Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, NewProcessVO> coldProcessDictionary, List<DAOMethodInvocationItem> sameTransactionMethods, List<MethodInvocationItem> writeRepositoryFilesMethods, XmlManipulation xMan, string infEventoXml, string eventIdAttr, JalvaTec.Services.Business.Processor.Core.IProcessor eventProcessor, JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO evtProcessor, int cStat)
		{
			// Handles a received event. It stores the returned infEvento as eAutXml, merges the
			// sent event XML with the reply into a B2B XML, and queues that XML for the
			// repository. It then queues the process update, a cold event process, two document
			// statuses, an integration process, the event row update and a success message.
			_log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", this.Name, eventIdAttr, _processor.LotID);

			// Set before the B2B XML is built, so the processor holds the authorization reply from
			// this point on.
			evtProcessor.eAutXml = infEventoXml;
			string xmlB2B = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
			SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlB2B);

			//Atualizando o processo
			NewProcessVO procFinalized = UpdateProcess(sameTransactionMethods, evtProcessor);

			//Criando um processo de evento frio
			CreateColdEventProcess(xmlB2B, evtProcessor, sameTransactionMethods);

			//Grava os status do documento
			MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeFuelCreditAppropriation, sameTransactionMethods);
			// The specific event status is added first, then the generic EventAuthorized status.
			MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

			//Cria o processo de integração
			ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

			//Inserindo os dados do retorno
			string nProt = xMan.TagSeek(infEventoXml, "nProt");
			// The event row gets the status code, the registration date and time read from this
			// infEvento, and the protocol number nProt.
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt }));

			//Insere a mensagem de Evento registrado e vinculado a NFe
			MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Sucesso, MessageType.System, cStat, null);
		}

		private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr, JalvaTec.Services.Business.Processor.Core.IProcessor eventProcessor, JalvaTec.eForms.Services.Business.Processor.Core.EventProcessorVO evtProcessor, int cStat, string xMotivo)
		{
			// Handles a rejected event. Unlike the received path, it writes no repository file and
			// creates no cold event process, and it records a null protocol.
			_log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", this.Name, eventIdAttr, _processor.LotID);

			// Builds the user-facing text from cStat and the reply's xMotivo.
			string message = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);

			//Insere a mensagem
			MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.NFe, StatusMessages.Erro, cStat, sameTransactionMethods, message, MessageType.System);

			//Cria o processo de integração
			ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

			//Inserindo os dados do retorno
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null }));
		}

		private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
		{
			// Example: if the lot holds keys A, B and C and the reply has A and C, only B is
			// handled here. The lookup that follows uses the DicProcessors indexer, which throws
			// for a key that is not in the dictionary.
			foreach (string key in _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key)))
			{
				_log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", this.Name, key);

				JalvaTec.Services.Business.Processor.Core.IProcessor processor = _processor.DicProcessors[key];

				MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedEvent, JalvaTec.eFormsMessages.Messages.Sending_NFe_Result_Event_eventIdAttribute_NULL, StatusMessages.Erro, 999, sameTransactionMethods, null);

				//Cria o processo de integração
				ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

				//Inserindo os dados do retorno
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null }));
				// Code 999 is used for the status, the event row and the log message alike. The
				// registration date is read from the whole reply, not from a single infEvento.
				MessagesManager.InsertLogMessage(processor, MessageFactoryType.NFe, StatusMessages.Erro, MessageType.System, 999, null);
			}
		}
	}
}
