/*
 * Processes the reply XML for a submitted lot of events whose codes 111500 to 111503 map to
 * extension-request and cancel messages, turning each returned event into status, message,
 * integration and event-row changes. The constructor takes the event type from the lot's first
 * processor, and Name, Code, the schema path, the submitted message and the success status all
 * derive from that single type. ProcessReturn first walks every returned infEvento and matches its
 * Id to the lot's processors, then handles lot IDs that never came back. All database changes go
 * into one list that is invoked together after the lot is marked Sent, and proc-event files are
 * written only after that call.
 */
namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Events;
    using Business.FSDA;
    using Core;
    using Oblato.Parser;
    using Services.Business.B2BService;
    using eFormsMessages;
    using JalvaTec.Services.Business.Processor.Core;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using JalvaTec.Services.Business.Log;
    using JalvaTec.Services.Business.LogDocument;
    using JalvaTec.Services.Business.Process;

    public class NFeRequestOfExtensionEventLotProcessor : AbstractNFeEventLotProcessor
    {

        /// <summary>
        /// Set once in the constructor from the lot's first processor, so every property that reads
        /// EventType describes the whole lot by that first event.
        /// </summary>
        private EventProcessorVO _eventProcessor;

        public override string Name { get { return this._eventProcessor.EventType.GetDescription(); } }

        public override string Code { get { return EventsHelper.GetEventCodeByEventType(this._eventProcessor.EventType); } }

        public NFeRequestOfExtensionEventLotProcessor(ProcessorVO processor) : base(processor)
        {
            // Requires an EletronicSendVO with at least one processor entry; First() throws on an
            // empty dictionary.
            this._eventProcessor = (processor as EletronicSendVO).DicProcessors.First().Value.ProcessorData as EventProcessorVO;
        }
        protected override string GetSchemaFilePath()
        {
            // Codes 111500 and 111501 select the envPProrrogNFe_v1.0 schema and any other code
            // selects envCancelPProrrogNFe_v1.0; for example, code 111502 resolves to
            // ConnectorFolder\schemas\NFeEventoProrrogacao\<CabEvents>\envCancelPProrrogNFe_v1.0.xsd.
            return string.Format("{0}\\schemas\\NFeEventoProrrogacao\\{1}\\{2}.xsd",
                RegConfig.Instance.ConnectorFolder,
                _connection.CabEvents,
                this.Code.IsEqualsAny("111500", "111501") ? "envPProrrogNFe_v1.0" : "envCancelPProrrogNFe_v1.0");
        }

        protected override Messages GetSendingEventMessage()
        {
            // Each of the four known codes has its own submitted message; any other code falls
            // back to the generic EventSubmitted.
            switch (this.Code)
            {
                case "111500":
                    return Messages.ExtensionFirstTimeRequestSubmitted;
                case "111501":
                    return Messages.ExtensionSecondTimeRequestSubmitted;
                case "111502":
                    return Messages.CancelOfRequestOfExtensionFirstTimeRequestSubmitted;
                case "111503":
                    return Messages.CancelOfRequestOfExtensionSecondTimeRequestSubmitted;
            }

            return Messages.EventSubmitted;
        }

        /// <summary>
        /// Used only for accepted events in ProcessReturn, where it is logged before
        /// EventAuthorized; a code outside 111500 to 111503 yields All.
        /// </summary>
        protected JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum GetSuccessLogDocumentStatus()
        {
            switch (this.Code)
            {
                case "111500":
                    return LogDocumentStatusEnum.ExtensionFirstTimeRequested;
                case "111501":
                    return LogDocumentStatusEnum.ExtensionSecondTimeRequested;
                case "111502":
                    return LogDocumentStatusEnum.CancelOfRequestOfExtensionFirstTimeRequested;
                case "111503":
                    return LogDocumentStatusEnum.CancelOfRequestOfExtensionSecondTimeRequested;
            }

            return LogDocumentStatusEnum.All;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            HelperXml.FillXmlDocuments(this._processor, this._processor.DicProcessors.Values.ToList());

            // sameTransactionMethods gathers every database change for the lot so they run in a
            // single InvokeDAOMethods call at the end, filesToWrite holds proc-event files written
            // after that call, and returnedEventIds tracks which lot IDs appeared in the reply.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var filesToWrite = new List<MethodInvocationItem>();
            var returnedEventIds = new List<string>();

            this._log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", this._processor.IdentifyList.Count, this.Name, this._processor.LotID);

            var reader = new XmlManipulation();
            // Each Read advances to the next infEvento inside retEvento, and XMLResult then holds
            // that element's XML.
            reader.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            while (reader.Read())
            {
                string eventXml = reader.XMLResult;
                string eventId = EventsHelper.GetEventIdAttribute(eventXml);

                // A returned Id that is not in the lot is only logged; it is not added to
                // returnedEventIds, so it never affects the missing-event pass below.
                if (!this._processor.DicProcessors.ContainsKey(eventId))
                {
                    this._log.DebugFormat("Evento de {0}: {1} - Lote: {2} - não consta na lista de processos. Retorno: {3}", this.Name, eventId, this._processor.LotID, eventXml);
                    continue;
                }

                IProcessor eventProcessor = this._processor.DicProcessors[eventId];
                var eventProcessorData = (EventProcessorVO)eventProcessor.ProcessorData;
                returnedEventIds.Add(eventId);

                // int.Parse throws if cStat is absent or not numeric, which ends ProcessReturn
                // before any queued DAO method or file write runs.
                int cStat = int.Parse(reader.TagSeek(eventXml, "cStat"));
                string reason = reader.TagSeek(eventXml, "xMotivo");

                this._log.DebugFormat("Evento de {0}: {1} - Lote: {2} - CSTAT: {3} - Motivo: {4}", this.Name, eventId, this._processor.LotID, cStat, reason);

                // Only cStat 135 or 136 takes the accepted path; every other value is handled as a
                // rejection.
                if (cStat.IsEqualsAny(135, 136))
                {
                    NewProcessVO process = eventProcessorData.ProcessService.GetProcess(eventProcessorData.ProcessID);
                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(process.JobID, process);

                    this._log.DebugFormat("Evento de {0}: {1} - Lote: {2} - RECEBIDO", this.Name, eventId, this._processor.LotID);

                    // eAutXml is set before UpdateProcess queues the process update, so that
                    // update sees the returned event XML.
                    eventProcessorData.eAutXml = eventXml;
                    UpdateProcess(sameTransactionMethods, eventProcessorData);

                    // Combines the stored document XML eXml with this returned event into the
                    // proc-event XML that SaveProcEvent adds to filesToWrite.
                    string procEventXml = B2BHelper.GetXmlEventB2BNFe(eventProcessorData.eXml, eventXml, this._connection.CabEvents);
                    SaveProcEvent(filesToWrite, eventProcessorData, procEventXml);

                    ERPManager.CreateIntegrationProcess(eventProcessorData, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, GetSuccessLogDocumentStatus(), cStat, sameTransactionMethods);
                    MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    string protocolNumber = reader.TagSeek(eventXml, "nProt");
                    // Accepted events record the protocol from nProt; the rejection branch records
                    // the same update with a null protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessorData.EventID, cStat, EventsHelper.GetDHRegEvento(eventXml), protocolNumber));
                    MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Sucesso, MessageType.Geral, cStat, null);
                }
                else
                {
                    this._log.DebugFormat("Evento de {0}: {1} - Lote: {2} - REJEITADO", this.Name, eventId, this._processor.LotID);

                    string dynamicMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, reason, null, false);

                    // In the central environment a rejection only logs RejectedEvent; otherwise it
                    // also adds the dynamic message, the Rejected status and an
                    // IntegrationEventSpecificCStat integration process.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.NFe);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.NFe, StatusMessages.Rejected, cStat, sameTransactionMethods, dynamicMessage, MessageType.Custom);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.NFe);
                        ERPManager.CreateIntegrationProcess(eventProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessorData.EventID, cStat, EventsHelper.GetDHRegEvento(eventXml), null));
                }

                // Runs for both accepted and rejected events: the document is finalized and the
                // auto-reprocess check receives this event's cStat.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                HelperXml.VerifyProcessForAutoReprocess(eventProcessor.ProcessorData.ProcessID, cStat, eventProcessor.ProcessorData.LogDocID, false, this._log, this._processor.TorrelioJob.kind);
            }

            this._log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", this._processor.IdentifyList.Count, this.Name, this._processor.LotID);

            // Lot IDs that are absent from the reply get cStat 999 and a finalized document; for
            // example, with a lot of A, B and C and a reply holding only A and C, only B is
            // handled here.
            this._processor.IdentifyList.Where(key => !returnedEventIds.Contains(key)).ToList().ForEach(key =>
            {
                this._log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", this.Name, key);

                IProcessor missingProcessor = this._processor.DicProcessors[key];

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    MessagesManager.AddLogMessage(missingProcessor, Messages.EventNotReturnedInLot, StatusMessages.Rejected, sameTransactionMethods, MessageType.Geral, null);
                    MessagesManager.AddLogMessage(missingProcessor, MessageFactoryType.NFe, StatusMessages.Rejected, 999, sameTransactionMethods, MessageType.Geral, null);
                    MessagesManager.AddLogStatus(missingProcessor.ProcessorData.ProcessID, missingProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                }
                else
                {
                    MessagesManager.AddLogMessageAndStatus(missingProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.EventNotReturnedInLot, StatusMessages.Rejected, 999, sameTransactionMethods, null);
                    ERPManager.CreateIntegrationProcess(missingProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    MessagesManager.InsertLogMessage(missingProcessor, MessageFactoryType.NFe, StatusMessages.Rejected, MessageType.Geral, 999, null);
                }

                // There is no event XML for a missing ID, so the registration date is read from
                // the whole reply instead.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, missingProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, missingProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            });

            // The Sent status for the lot joins the same batch; files are written only after
            // InvokeDAOMethods returns, so if it throws, no proc-event file is written.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            Repository.WriteFiles(filesToWrite);

            this._log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", this.Name, this._processor.LotID);

            HelperXml.FreeMemory(new List<IProcessor>(this._processor.DicProcessors.Values));
        }
    }
}
