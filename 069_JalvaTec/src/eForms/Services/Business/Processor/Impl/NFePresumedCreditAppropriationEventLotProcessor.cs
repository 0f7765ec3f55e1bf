/*
 * Handles the XML returned for a lot of presumed credit appropriation events. ProcessReturn reads
 * each infEvento with an XmlManipulation reader and matches its Id to the lot's DicProcessors.
 * cStat 135 and 136 go to HandleReceivedReturn and every other value to HandleRejectedReturn;
 * CheckKeysWithoutReturn then records sent events that got no reply. All database changes are
 * queued in one list and run by a single InvokeDAOMethods call, after which cold processes are
 * enqueued, files are written and the loaded XML is released. Unlike the delivery-failure
 * processor, no path here branches on a central environment.
 */
using JalvaTec.eForms.DataServices.Extensions;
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
    internal class NFePresumedCreditAppropriationEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name => "Solicitação de Apropriação de Crédito Presumido";

        public override string Code => "211110";

        public NFePresumedCreditAppropriationEventLotProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// With CabEvents "X" the schema is ConnectorFolder\schemas\NFe\X\e211110_vX.xsd; the same
        /// value names both the folder and the file suffix.
        /// </summary>
        protected override string GetSchemaFilePath()
        {
            return RegConfig.Instance.ConnectorFolder + @"\schemas\NFe\" + _connection.CabEvents + @"\e211110_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.out_PresumedCreditAppropriationEvent;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            // Collects the Ids answered in the reply so that CheckKeysWithoutReturn can find the
            // unanswered ones.
            var returnedEventIds = new List<string>();
            _log.DebugFormat("Varrendo os {0} eventos de {1} o do lote: {2}", _processor.IdentifyList.Count, Name,
                _processor.LotID);

            var xMan = new XmlManipulation();
            // Each Read advances to the next infEvento inside a retEvento and exposes its XML in
            // XMLResult.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);
            while (xMan.Read())
            {
                //Obtenção das informações do lote
                string infEvento = xMan.XMLResult;
                var eventIdAttr = EventsHelper.GetEventIdAttribute(infEvento);
                // Unknown Ids are only logged; they get no status and no Finalized mark, and they
                // are not counted as returned.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}",
                        Name, eventIdAttr, _processor.LotID, infEvento);
                    continue;
                }
                var eventProcessor = _processor.DicProcessors[eventIdAttr];
                var evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                returnedEventIds.Add(eventIdAttr);

                //Extração da mensagem de retorno e do status cStat do retorno 
                var cStat = int.Parse(xMan.TagSeek(infEvento, "cStat"));
                var xMotivo = xMan.TagSeek(infEvento, "xMotivo");
                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr,
                    _processor.LotID, cStat, xMotivo);

                // Any cStat other than 135 or 136 is treated as a rejection.
                switch (cStat)
                {
                    case 135: //Evento registrado e vinculado à NF-e
                    case 136: //Evento registrado, mas não vinculado à NF-e
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods,
                            writeRepositoryFilesMethods, xMan, infEvento, eventIdAttr, eventProcessor, evtProcessor,
                            cStat);
                        break;
                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEvento, eventIdAttr, eventProcessor, evtProcessor,
                            cStat, xMotivo);
                        break;
                }
                // Every matched event's log document is marked Finalized, whichever handler ran.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }


            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name,
                _processor.LotID);
            // Runs after the loop, so returnedEventIds is complete.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // The single database call comes before enqueuing cold processes and writing files, so
            // neither of those happens if it throws.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            EnqueueColdProcess(coldProcessDictionary);
            Repository.WriteFiles(writeRepositoryFilesMethods);
            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Accepted path: stores the reply as eAutXml and merges it with the sent event XML into
        /// the saved document. It queues the process update and a cold event process, adds the
        /// NFePresumedCreditAppropriation and EventAuthorized statuses, and queues an ERP
        /// integration. Last, it updates the event row with cStat, the registration time and nProt.
        /// </summary>
        private void HandleReceivedReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary,
        List<DAOMethodInvocationItem> sameTransactionMethods, List<MethodInvocationItem> writeRepositoryFilesMethods,
        XmlManipulation xMan, string infEventoXml, string eventIdAttr,
        IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", Name, eventIdAttr, _processor.LotID);
            evtProcessor.eAutXml = infEventoXml;
            string xmlEvent = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlEvent);

            NewProcessVO postProcessVO = UpdateProcess(sameTransactionMethods, evtProcessor);
            CreateColdEventProcess(xmlEvent, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFePresumedCreditAppropriation, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

            string nProt = xMan.TagSeek(infEventoXml, "nProt");
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat,
                EventsHelper.GetDHRegEvento(infEventoXml), nProt));
            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Sucesso, MessageType.Done, cStat, null);
        }

        /// <summary>
        /// Rejected path: builds the message text from cStat and xMotivo and records it with the
        /// RejectedEvent status. It queues a specific-cStat ERP integration and updates the event
        /// row without a protocol number.
        /// </summary>
        private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr,
        IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);

            string messageDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);
            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.Geral, StatusMessages.Rejected,
                cStat, sameTransactionMethods, messageDescription, MessageType.Done);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods,
                NewProcessStatus.NotProcessed);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat,
                EventsHelper.GetDHRegEvento(infEventoXml), null));
        }

        /// <summary>
        /// Every IdentifyList key absent from the reply is rejected with code 999. The Where is
        /// evaluated lazily during the loop, after returnedEventIds is final. The registration time
        /// comes from the whole returned XML, since these keys have no infEvento. A key without an
        /// entry in DicProcessors makes the indexer throw.
        /// </summary>
        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            var nonProcessedKeys = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key));
            foreach (var key in nonProcessedKeys)
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, key);
                var eventProcessor = _processor.DicProcessors[key];

                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.in_LotResultNotPresent, StatusMessages.Rejected, 999, sameTransactionMethods);

                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods,
                    NewProcessStatus.NotProcessed);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999,
                    EventsHelper.GetDHRegEvento(xmlReturned), null));
                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Rejected, MessageType.Done, 999, null);
            }
        }
    }
}
