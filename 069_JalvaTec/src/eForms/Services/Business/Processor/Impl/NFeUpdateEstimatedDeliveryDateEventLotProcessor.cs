/*
 * Handles the reply to a submitted lot of estimated-delivery-date update events. ProcessReturn
 * reads each infEvento block from the returned XML and matches it by event id to a per-event
 * processor in the lot's DicProcessors. Statuses 135 and 136 go to HandleReceivedReturn, and every
 * other status goes to HandleRejectedReturn. After the scan, CheckKeysWithoutReturn covers events
 * the reply left out. Every database change from these paths, plus the lot status update, goes
 * into one list of DAO calls that runs once at the end. Cold processes are enqueued and repository
 * files written only after that list has run.
 */
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using Oblato.Parser;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Process;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.eForms.Services.Business.B2BService;
using System;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Specialises AbstractNFeEventLotProcessor with this event type's name, event code, schema
    /// path, sending message and reply handling.
    /// </summary>
    public class NFeUpdateEstimatedDeliveryDateEventLotProcessor : AbstractNFeEventLotProcessor
    {
        #region Constants
        public override string Name => "Atualização da Data de Previsão de Entrega";
        /// <summary>
        /// The same code is written into the schema file name in GetSchemaFilePath, so the two must
        /// change together.
        /// </summary>
        public override string Code => "112150";
        #endregion

        #region Constructor
        public NFeUpdateEstimatedDeliveryDateEventLotProcessor(ProcessorVO processorVO) : base(processorVO){}
        #endregion

        #region Methods
        protected override string GetSchemaFilePath()
        {
            // The CabEvents version picks both the folder and the file suffix; with
            // ConnectorFolder "C:\conn" and CabEvents "1.00" the result is
            // C:\conn\schemas\NFe\1.00\e112150_v1.00.xsd.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\NFe\" + _connection.CabEvents + "\\e112150_v" + _connection.CabEvents + ".xsd";
        }
        protected override Messages GetSendingEventMessage()
        {
            return Messages.NFE_UPDATE_ESTIMATED_DELIVERY_DATE_SENDING_EVENT;
        }
        protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML documents for the lot and all its event processors; FreeMemory at the
            // end of the method releases them again.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Cold processes created for received events; they are enqueued only after the DAO
            // batch below has run.
            Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            // Collects every database change for the whole lot so that one InvokeDAOMethods call
            // can run them together, in the order they were added.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // File writes for the repository, handed to Repository.WriteFiles after the database
            // batch.
            List<MethodInvocationItem> commonMethods = new List<MethodInvocationItem>();
            // Ids seen in the reply; CheckKeysWithoutReturn uses them to find events that the
            // reply omitted.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            XmlManipulation xMan = new XmlManipulation();
            // Each Read that follows exposes one infEvento element under retEvento through
            // XMLResult.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);
            while (xMan.Read())
            {
                var infEventoXml = xMan.XMLResult;
                var eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

                // The id is recorded before the lookup, so an id that is not in the lot still
                // counts as returned.
                returnedEventIds.Add(eventIdAttr);

                // A reply for an id outside this lot is only logged and skipped, and it adds no
                // DAO call.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr, _processor.LotID, infEventoXml);
                    continue;
                }

                var eventProcessor = _processor.DicProcessors[eventIdAttr];
                EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // int.Parse throws if cStat is absent or not numeric, which leaves the method
                // before any queued DAO call runs.
                int cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
                string xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");
                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                switch (cStat)
                {
                    // Only 135 and 136 count as accepted; any other value, including one the code
                    // does not know, takes the rejection path.
                    case 135: case 136:
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, commonMethods,
                                             xMan, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat);
                        break;
                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor,
                                             cStat, xMotivo);
                        break;
                }

                // Runs after both branches, so every matched event's log document ends up
                // Finalized.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // Marking the lot Sent is queued into the same list, so it is carried out together
            // with the per-event changes.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            EnqueueColdProcess(coldProcessDictionary);

            // Files are written only after the database batch; if InvokeDAOMethods throws, neither
            // the cold processes nor the files are reached.
            Repository.WriteFiles(commonMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        private void HandleReceivedReturn(Dictionary<ProcessorVO,NewProcessVO> coldProcessDictionary, List<DAOMethodInvocationItem> sameTransactionMethods,
                                             List<MethodInvocationItem> writeRepositoryFilesMethods, XmlManipulation xMan, string infEventoXml, string eventIdAttr,
                                             IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", Name, eventIdAttr, _processor.LotID);
            // Keeps the returned infEvento XML on the event processor as its authorization XML.
            evtProcessor.eAutXml = infEventoXml;

            string cabEvents = _connection.CabEvents;
            // Combines the original event XML with the reply, for the selected event version, into
            // the document that is saved and also passed to the cold event process.
            var EventB2BNfeXml = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, cabEvents);
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, EventB2BNfeXml);

            NewProcessVO coldEventProcess = UpdateProcess(sameTransactionMethods, evtProcessor);

            CreateColdEventProcess(EventB2BNfeXml, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            // Two statuses are queued in this order: first the event-specific status, then
            // EventAuthorized.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeUpdateEstimatedDeliveryDate, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

            string protocoloEvento = xMan.TagSeek(infEventoXml, "nProt");
            // UpdateEvent takes the event id, status, registration time read from the reply, and
            // protocol number; the rejected path passes null for the protocol.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), protocoloEvento }));

            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Cstat, StatusMessages.Sucesso, MessageType.Sefaz, cStat);
        }
        /// <summary>
        /// A rejected event gets a status message, an integration process and an event update, but
        /// no saved file and no cold process.
        /// </summary>
        private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr,
                                             IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);
            // Builds the message text from cStat and xMotivo with NFeSendFactory.
            string messageText = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo);
            MessagesManager.AddLogMessageAndStatus(eventProcessor,
                                                   LogDocumentStatusEnum.RejectedEvent,
                                                   MessageFactoryType.Cstat, StatusMessages.Erro,
                                                   cStat, sameTransactionMethods, messageText);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                                                                   new object[]
                                                                   {
                                                                       evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml),
                                                                       null
                                                                   }));
        }
        /// <summary>
        /// Every event that was sent in the lot but has no infEvento in the reply is recorded as
        /// rejected with status 999.
        /// </summary>
        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            // Example: with IdentifyList {A, B, C} and returned ids {A, C}, only B is processed;
            // List.Contains scans linearly for each key.
            var missingIdentifyList = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key));
            foreach (var keyWithoutReturn in missingIdentifyList)
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, keyWithoutReturn);
                var eventProcessor = _processor.DicProcessors[keyWithoutReturn];
                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent,
                                                    Messages.EVENT_KEY_IS_MISSING_IN_BATCH_RETURN, StatusMessages.Erro, 999,
                                                    sameTransactionMethods);

                // Passes ProcessorData directly, because this path has no cast EventProcessorVO.
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                                                                       new object[]
                                                                       {
                                                                           eventProcessor.ProcessorData.EventID, 999,
                                                                           EventsHelper.GetDHRegEvento(xmlReturned), null
                                                                       }));

                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Cstat,
                    StatusMessages.Erro, MessageType.Sefaz, 999);
            }
        } 
        #endregion
    }
}
