/*
 * Handles the response to a lot of debit-acceptance-by-credit-note events, code 211128. It loads
 * the XML of every event processor in the lot, then walks each infEvento node in the returned
 * retEvento and looks up its processor by the event Id. cStat then picks the accepted handler or
 * the rejected handler. Lot members that got no answer in the response are marked as rejected
 * afterwards. Database changes from every step go into one list that is passed to a single
 * InvokeDAOMethods call at the end. Repository file writes go into a separate list and are written
 * after that call.
 */
using System.Collections.Generic;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Process;
using Oblato.Parser;
using JalvaTec.Services.Util;
using System.Linq;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using System;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeDebitAcceptanceByCreditNoteEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name => "Aceite de Débito na Apuração por Emissão de Nota de Crédito";
        public override string Code => "211128";

        public NFeDebitAcceptanceByCreditNoteEventLotProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// The schema path uses _connection.CabEvents twice, as the folder name and as the file
        /// suffix. For example, "1.00" gives ConnectorFolder\schemas\NFe\1.00\e211128_v1.00.xsd.
        /// </summary>
        protected override string GetSchemaFilePath() => RegConfig.Instance.ConnectorFolder + @"\schemas\NFe\" + _connection.CabEvents + @"\e211128_v" + _connection.CabEvents + ".xsd";

        protected override Messages GetSendingEventMessage() => Messages.SEFAZLoteSendingEventNFeDebitAcceptanceByCreditNote;

        protected override void ProcessReturn(string xmlReturned)
        {
            // The XML of every processor in the lot is loaded before the response is read.
            // FreeMemory at the end of the method releases it.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            // Every Id found in the response is recorded, including Ids not in this lot.
            // CheckKeysWithoutReturn uses this list to find lot members that got no answer.
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            var xMan = new XmlManipulation();
            // Each Read() call below moves to the next infEvento inside retEvento and exposes it
            // as XMLResult.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            while (xMan.Read())
            {
                var infEventoXml = xMan.XMLResult;

                var eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

                returnedEventIds.Add(eventIdAttr);

                // An Id that is not in this lot is only logged. No status change or lot-document
                // finalization is queued for it.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr, _processor.LotID, infEventoXml);
                    continue;
                }

                var eventProcessor = _processor.DicProcessors[eventIdAttr];
                var evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // int.Parse throws if cStat is missing or not numeric. That ends the method before
                // any queued DAO call or file write runs.
                var cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
                var xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");

                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                switch (cStat)
                {
                    // Only 135 and 136 count as accepted. Every other cStat, for example 573, goes
                    // to the rejection path.
                    case 135: case 136: 
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat);
                        break;

                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
                        break;

                }

                // This is queued after either branch, so every matched event in the response has
                // its log document set to Finalized.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }


            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // This must run after the loop, because it needs returnedEventIds to be complete.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // The lot's Sent status joins the same list as the per-event changes. The lot and all
            // its events are therefore passed to InvokeDAOMethods together.
            SetEventLot(LotStatus.Sent, System.DateTime.Now, null, sameTransactionMethods);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Files are written only after the DAO call returns. If InvokeDAOMethods throws, no
            // repository file from this response is written.
            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        private void HandleReceivedReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary,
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

            // The raw infEvento returned for this event is kept as its authorization XML.
            evtProcessor.eAutXml = infEventoXml;

            // The B2B XML is built from the sent event XML and the returned infEvento. It is both
            // saved to the repository and used to create the cold event process.
            var b2bEventXml = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, b2bEventXml);

            var processAux = UpdateProcess(sameTransactionMethods, evtProcessor);

            CreateColdEventProcess(b2bEventXml, evtProcessor, sameTransactionMethods);

            // Two log statuses are queued in this order: the event-specific status first, then
            // EventAuthorized.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeDebitAcceptanceByCreditNote, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);
            var nProt = xMan.TagSeek(infEventoXml, "nProt");
            // The protocol number nProt is stored only for accepted events. The rejection path and
            // the missing-return path pass null here.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt));

            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Sucesso, MessageType.Technical, cStat);
        }

        private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);

            // The user message is built from the returned cStat and xMotivo, so the logged
            // rejection carries the authority's own reason.
            var dynamicMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), (int)cStat, xMotivo, null, false);
            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.NFe, StatusMessages.Erro, cStat, sameTransactionMethods, dynamicMessage);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));
        }

        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            // The loop covers each Id in IdentifyList that never appeared in the response. Each of
            // these Ids must also be a key in DicProcessors, or the indexer below throws
            // KeyNotFoundException.
            foreach (var key in _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key)))
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, key);

                var eventProcessor = _processor.DicProcessors[key];

                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.Return212, StatusMessages.Erro, 999, sameTransactionMethods);
                
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                // The value 999 marks an event with no return. Since there is no infEvento for it,
                // the registration date is read from the whole lot response.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));

                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Erro, MessageType.Technical, 999);
            }
        }
    }
}
