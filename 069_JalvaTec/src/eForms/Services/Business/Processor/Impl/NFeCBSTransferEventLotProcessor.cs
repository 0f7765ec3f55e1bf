/*
 * Handles the reply to a sent lot of CBS credit-transfer manifestation events. Each infEvento in
 * the reply is matched by its event Id to one of the lot's event processors and sorted by cStat:
 * 135 and 136 go to accepted handling and every other value to rejected handling. All database
 * changes are queued into one list of DAO invocations. Lot members with no entry in the reply are
 * then marked with status 999, the lot is set to Sent, and the list is run in one InvokeDAOMethods
 * call. Cold processes are enqueued and repository files written only after that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Supplies the name, code, schema path and sending message the base lot processor asks for,
    /// and handles the lot reply for event type 212120.
    /// </summary>
    internal class NFeCBSTransferEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name => "Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão";
        public override string Code => "212120";

        public NFeCBSTransferEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        protected override string GetSchemaFilePath()
        {
            // CabEvents picks both the schema folder and the file suffix. With a value V this
            // gives ConnectorFolder + \schemas\NFe\V\e212120_vV.xsd.
            return RegConfig.Instance.ConnectorFolder + $"\\schemas\\NFe\\{_connection.CabEvents}\\e212120_v{_connection.CabEvents}.xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.ManCBSTransferLotSent;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Fills the XML documents of every event processor in the lot before the reply is
            // matched; FreeMemory at the end of the method releases them again.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            // The loop and the handlers fill these four collections, and each is used only after
            // every reply entry is read: coldProcessDictionary by EnqueueColdProcess,
            // sameTransactionMethods by InvokeDAOMethods, writeRepositoryFilesMethods by
            // Repository.WriteFiles, and returnedEventIds by CheckKeysWithoutReturn.
            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            var returnedEventIds = new List<string>();
            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            var xMan = new XmlManipulation();
            // Walks each infEvento element inside retEvento; on each Read, XMLResult holds the
            // current element's XML.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);
            while (xMan.Read())
            {
                var infEventoXml = xMan.XMLResult;

                var eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

                // A reply entry whose Id is not a key of DicProcessors is only logged, so it gets
                // no status, no DB update and is not counted as returned.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr, _processor.LotID, infEventoXml);
                    continue;
                }

                var eventProcessor = _processor.DicProcessors[eventIdAttr];
                var evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                // Matched Ids are kept so that CheckKeysWithoutReturn can tell which lot members
                // the reply left out.
                returnedEventIds.Add(eventIdAttr);

                // int.Parse throws if the cStat text is not an integer, and nothing in this method
                // catches it.
                var cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
                var xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");
                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                switch (cStat)
                {
                    //Sucesso
                    case 135:
                    // 135 and 136 both take the accepted path; any other cStat is treated as a
                    // rejection.
                    case 136:
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat);
                        break;
                    //Rejeição
                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
                        break;
                }

                // Every matched event is set to Finalized, whether it was accepted or rejected.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // Runs after the loop, so returnedEventIds is complete when it looks for missing
            // events.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // The lot status change is appended to the same batch, so it goes to the database
            // together with the per-event changes.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Nothing above writes directly; every queued DAO item for the lot is run here in one
            // call.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Enqueued only after InvokeDAOMethods, so the cold processes are queued after their
            // DB rows are written.
            EnqueueColdProcess(coldProcessDictionary);

            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Stores the reply as the event's eAutXml, then combines the original event XML with the
        /// reply to build the document that is saved to the repository and passed to the cold
        /// process. It also queues the process update, two log statuses, an ERP integration process
        /// and the event update, all into the shared batch.
        /// </summary>
        private void HandleReceivedReturn(
            Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary,
            List<DAOMethodInvocationItem> sameTransactionMethods,
            List<MethodInvocationItem> writeRepositoryFilesMethods,
            XmlManipulation xMan,
            string infEventoXml,
            string eventIdAttr,
            IProcessor eventProcessor,
            EventProcessorVO evtProcessor,
            int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", Name, eventIdAttr, _processor.LotID);
            evtProcessor.eAutXml = infEventoXml;

            var eventoB2B = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventoB2B);

            UpdateProcess(sameTransactionMethods, evtProcessor);

            CreateColdEventProcess(eventoB2B, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeCBSTransfer, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

            // The value held in dhRegEvento is read from the nProt tag; it fills the last
            // UpdateEvent slot, while the registration time comes from GetDHRegEvento.
            var dhRegEvento = xMan.TagSeek(infEventoXml, "nProt");
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), dhRegEvento));
            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Native, StatusMessages.Sucesso, MessageType.Xml, cStat);
        }

        /// <summary>
        /// Logs the rejection text built from cStat and xMotivo and queues an integration process
        /// for the specific cStat. The event update passes null in the slot the accepted path fills
        /// with nProt.
        /// </summary>
        private void HandleRejectedReturn(
            List<DAOMethodInvocationItem> sameTransactionMethods,
            string infEventoXml,
            string eventIdAttr,
            IProcessor eventProcessor,
            EventProcessorVO evtProcessor,
            int cStat,
            string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);
            
            var rejectionMessageToLog = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo);
            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, kind: MessageFactoryType.Native, messageStatus: StatusMessages.Erro, cStat: cStat, sameTransactionMethods: sameTransactionMethods, msgDescription: rejectionMessageToLog, messageType: MessageType.Xml);
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));
        }

        /// <summary>
        /// Each IdentifyList key absent from returnedEventIds is treated as rejected with the fixed
        /// status 999. It gets a LotEventNotFound message, an integration process and an event
        /// update.
        /// </summary>
        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            var keysWithouReturn = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key));
            foreach (var key in keysWithouReturn)
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, key);
                // The indexer is used without a ContainsKey check, so every IdentifyList key must
                // also be a key of DicProcessors.
                var eventProcessor = _processor.DicProcessors[key];

                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.LotEventNotFound, StatusMessages.Erro, 999, sameTransactionMethods);
                ProcessorEnum processorEnum = ProcessorEnum.IntegrationEventSpecificCStat;
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, processorEnum, sameTransactionMethods);

                // The event has no entry of its own in the reply, so the registration time is read
                // from the whole reply.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Native, StatusMessages.Erro, MessageType.Xml, 999);
            }
        }
    }
}
