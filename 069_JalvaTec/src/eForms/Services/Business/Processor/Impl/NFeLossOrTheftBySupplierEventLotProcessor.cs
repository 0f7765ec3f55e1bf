/*
 * Processes the authority's batch return for loss or theft events in transport contracted by the
 * supplier (event code 112130). ProcessReturn reads each infEvento in the returned XML and looks
 * up its Id in the lot's DicProcessors. Codes 135 and 136 go to HandleReceivedReturn, and every
 * other code goes to HandleRejectedReturn. Both handlers queue deferred DAO calls into
 * sameTransactionMethods. The received path also queues file writes and fills
 * coldProcessDictionary through CreateColdEventProcess. After CheckKeysWithoutReturn rejects lot
 * keys that got no answer with code 999 and the lot is set to Sent, the DAO calls run in one
 * batch. Only then are the cold processes enqueued and the repository files written.
 */
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// NFeLossOrTheftEventLotProcessor - Processador de lotes de eventos de NFe
    ///     de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor
    /// </summary>
    class NFeLossOrTheftBySupplierEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name { get { return "Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor"; } }
        public override string Code { get => "112130"; }
        public NFeLossOrTheftBySupplierEventLotProcessor(ProcessorVO processorVO) : base(processorVO) { }
        /// <summary>
        /// Example: with CabEvents "1.00" the path is
        /// ConnectorFolder\schemas\NFe\1.00\e112130_v1.00.xsd.
        /// </summary>
        protected override string GetSchemaFilePath() => $"{RegConfig.Instance.ConnectorFolder}\\schemas\\NFe\\{_connection.CabEvents}\\e112130_v{_connection.CabEvents}.xsd";

		protected override Messages GetSendingEventMessage() => Messages.EnviandoEventoPerdaRouboFornecedor;

		protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML documents for all processors in the lot; FreeMemory releases them once
            // the return has been handled.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
			// Filled by CreateColdEventProcess for received events and enqueued only after the
			// database batch has run.
			Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
			List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            List<MethodInvocationItem> writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            // Holds every Id seen in the return, matched or not, so that unanswered lot keys can
            // be found afterwards.
            List<string> returnedEventIds = new List<string>();

			_log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

			//Gets an xml and check the return code
			XmlManipulation xMan = new XmlManipulation();
			// Walks the infEvento elements under each retEvento; XMLResult holds the current
			// element's XML after each Read.
			xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

			while (xMan.Read())
			{
				string infEventoXml = xMan.XMLResult;
				string eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);
				returnedEventIds.Add(eventIdAttr);

                // Returned Ids with no processor in the lot are logged and skipped without any
                // status change.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}",
                        Name, eventIdAttr, _processor.LotID, infEventoXml);
                    continue;
                }

				IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
				EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // int.Parse throws on a missing or non-numeric cStat, and since the DAO calls are
                // deferred, none of the lot's queued updates are executed then.
                int cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
				string xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");
				_log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                // Only 135 and 136 take the received path; any other code is treated as a
                // rejection.
                switch (cStat)
                {
                    // Registrado durante o recebimento
                    case 135:
					case 136:
						HandleReceivedReturn( coldProcessDictionary,
											  sameTransactionMethods,
											  writeRepositoryFilesMethods,
											  xMan,
											  infEventoXml,
											  eventIdAttr,
											  eventProcessor,
											  evtProcessor,
											  cStat );
						break;

                    // Evento rejeitado
                    default:
                        HandleRejectedReturn( sameTransactionMethods,
							 				  infEventoXml,
											  eventIdAttr,
											  eventProcessor,
											  evtProcessor,
											  cStat,
											  xMotivo );

						break;
				}

				// Each matched event's log document is finalized regardless of the branch taken,
				// and this call is queued after the handler's calls.
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
			}

			_log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            CheckKeysWithoutReturn( xmlReturned,
                                    sameTransactionMethods,
                                    returnedEventIds );

            // The lot status goes into the same list, so it is committed in the same batch as the
            // event updates.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            // Cold processes are enqueued only after the DAO batch has completed.
            EnqueueColdProcess(coldProcessDictionary);
            Repository.WriteFiles(writeRepositoryFilesMethods);
			_log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

		private void HandleReceivedReturn( Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary,
									       List<DAOMethodInvocationItem> sameTransactionMethods,
									       List<MethodInvocationItem> writeRepositoryFilesMethods,
									       XmlManipulation xMan,
									       string infEventoXml,
									       string eventIdAttr,
									       IProcessor eventProcessor,
									       EventProcessorVO evtProcessor,
									       int cStat )
		{
			_log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", Name, eventIdAttr, _processor.LotID);
			evtProcessor.eAutXml = infEventoXml;

			// Merges the sent event XML with the returned infEvento for the CabEvents version; the
			// result is both saved as a file and used for the cold event process.
			var eventXml = B2BHelper.GetXmlEventB2BNFe( evtProcessor.eXml, infEventoXml, _connection.CabEvents );

			SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventXml);

			NewProcessVO newProcess = UpdateProcess(sameTransactionMethods, evtProcessor);
			// Passing coldProcessDictionary collects the new cold process so that
			// EnqueueColdProcess can queue it after the database batch.
			CreateColdEventProcess(eventXml, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            // The supplier-specific status is recorded before EventAuthorized.
            MessagesManager.AddLogStatus(   evtProcessor.ProcessID,
											evtProcessor.LogDocID,
											 LogDocumentStatusEnum.NFeLossOrTheftEventBySupplier,
											 sameTransactionMethods
										);

			MessagesManager.AddLogStatus(	evtProcessor.ProcessID,
											evtProcessor.LogDocID,
											LogDocumentStatusEnum.EventAuthorized,
											sameTransactionMethods
										);

			ERPManager.CreateIntegrationProcess(   evtProcessor,
													ProcessorEnum.IntegrationEventFromEventProcessRetXml,
													sameTransactionMethods
												);

			string nProt = xMan.TagSeek(infEventoXml, "nProt");
			// Stores the cStat, the registration timestamp and the protocol number taken from this
			// infEvento.
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt));

			MessagesManager.InsertLogMessage(   eventProcessor,
												MessageFactoryType.NFe,
												StatusMessages.Warning,
												MessageType.Log,
												cStat
											);
		}

		private void HandleRejectedReturn( List<DAOMethodInvocationItem> sameTransactionMethods,
										   string infEventoXml,
										   string eventIdAttr,
										   IProcessor eventProcessor,
										   EventProcessorVO evtProcessor,
										   int cStat,
										   string xMotivo )
		{
			_log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);
			// The rejection text is derived from cStat and xMotivo through NFeSendFactory.
			string message = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null);

			MessagesManager.AddLogMessageAndStatus( eventProcessor,
													LogDocumentStatusEnum.RejectedEvent,
													MessageFactoryType.NFe,
													StatusMessages.SefazNonAuthorized,
													cStat,
													sameTransactionMethods,
													message,
													MessageType.Log
												);

			ERPManager.CreateIntegrationProcess(   evtProcessor,
													ProcessorEnum.IntegrationEventSpecificCStat,
													sameTransactionMethods
												);

			// Rejected events keep a null protocol number.
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));
		}

		private void CheckKeysWithoutReturn( string xmlReturned,
											 List<DAOMethodInvocationItem> sameTransactionMethods,
											 List<string> returnedEventIds )
		{
			// The key list is copied with ToList, and every key must be present in DicProcessors,
			// or the indexer throws.
			foreach (string key in _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key)).ToList())
			{
				_log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, key);
				IProcessor currentProcessor = _processor.DicProcessors[key];

				MessagesManager.AddLogMessageAndStatus( currentProcessor,
														LogDocumentStatusEnum.RejectedEvent,
														Messages.ErroEventoNaoEstavaPresenteNoRetornoDoLote,
														StatusMessages.SefazNonAuthorized,
														999,
														sameTransactionMethods,
														null
													  );

				ERPManager.CreateIntegrationProcess(currentProcessor.ProcessorData,
														ProcessorEnum.IntegrationEventSpecificCStat,
														sameTransactionMethods
													);

				// With no infEvento for this key, the timestamp is read from the whole return, and
				// 999 is the code used throughout for keys with no answer.
				sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, currentProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
				MessagesManager.InsertLogMessage(   currentProcessor,
													MessageFactoryType.NFe,
													StatusMessages.SefazNonAuthorized,
													MessageType.Log,
													999
												);
			}
		}
	}
}
