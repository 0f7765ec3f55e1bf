/*
 * Handles the XML returned for a sent lot of events with code 110300. ProcessReturn reads each
 * infEvento inside retEvento and matches it by its Id attribute to a processor in DicProcessors.
 * Codes 135 and 136 go to HandleReceivedReturn and every other code goes to HandleRejectedReturn.
 * Sent events missing from the reply are then given code 999 by CheckKeysWithoutReturn. Database
 * writes are queued in one list and run once near the end. Cold processes are enqueued and
 * repository files written after that. The overrides give the base lot processor its schema path
 * and sending message.
 */
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    [DisplayName("Vinculação Pagamento"), Description("Vinculação Pagamento")]
    internal class NFePaymentLinkEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name { get { return "Vinculação Pagamento"; } }

        public override string Code { get { return "110300"; } }
        public NFePaymentLinkEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        protected override string GetSchemaFilePath()
        {
            // Example: with ConnectorFolder C:\Conn and CabEvents 1.00, the path is
            // C:\Conn\schemas\NFe\1.00\e110300_v1.00.xsd. Both the folder and the file name follow
            // CabEvents.
            return RegConfig.Instance.ConnectorFolder + $"\\schemas\\NFe\\{_connection.CabEvents}\\e110300_v{_connection.CabEvents}.xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoVinculacaoPagamento;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML of every event processor in the lot before it is read. It is paired
            // with the FreeMemory call at the end of the method.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            // Cold processes are collected here and enqueued only after the database writes have
            // run.
            Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            List<MethodInvocationItem> writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            // Ids seen in the reply. They are used after the loop to find sent events that got no
            // answer.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} o do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);
            XmlManipulation xMan = new XmlManipulation();

            // Each Read then yields one infEvento element as an XML string in XMLResult.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            while (xMan.Read())
            {
                string infEventoXml = xMan.XMLResult;
                string eventIdAttr = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventIdAttribute(infEventoXml);

                returnedEventIds.Add(eventIdAttr);

                // An Id that is not part of this lot is logged and skipped, and it gets no status
                // update.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr, _processor.LotID, infEventoXml);
                    continue;
                }

                var eventProcessor = _processor.DicProcessors[eventIdAttr];
                var evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // A missing or non-numeric cStat makes int.Parse throw. That stops the method
                // before any queued write is run.
                int cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
                string xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");
                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                // 135 and 136 count as received. Every other code is handled as a rejection.
                switch (cStat)
                {
                    case 135:
                    case 136:
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat);
                        break;
                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
                        break;
                }

                // Every matched event, received or rejected, has its document marked Finalized.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // Must follow the loop, because it relies on returnedEventIds being complete.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // The lot is marked Sent in the same list of writes, so it is updated together with
            // its events.
            SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Order: database writes first, then cold processes are enqueued, then the queued
            // repository files are written.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            EnqueueColdProcess(coldProcessDictionary);
            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }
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

            //Grava o XML de autorização na memória para ser inserido na base e para geração do arquivo
            evtProcessor.eAutXml = infEventoXml;
            // Combines the sent event XML with the returned infEvento for the CabEvents version.
            // The result is both saved as a file and used for the cold process.
            string xmlEventB2B = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
            // Only queues the file write. Repository.WriteFiles in ProcessReturn performs it after
            // the database writes.
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlEventB2B);

            NewProcessVO newProcess = UpdateProcess(sameTransactionMethods, evtProcessor);

            CreateColdEventProcess(xmlEventB2B, evtProcessor, sameTransactionMethods, coldProcessDictionary);
            // Two statuses are added in this order: NFePaymentLink, then EventAuthorized.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFePaymentLink, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

            string nProt = xMan.TagSeek(infEventoXml, "nProt");

            // Stores cStat, the registration date-time from the reply and the protocol number
            // nProt on the event row.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt));
            // Unlike the calls above, this log message call is not given the list of writes.
            MessagesManager.InsertLogMessage(eventProcessor, default(MessageFactoryType), StatusMessages.Sucesso, MessageType.Error, cStat);
        }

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

            // Builds the message text from cStat and the reason xMotivo, then records it with a
            // RejectedEvent status.
            string dynamicMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);
            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, default(MessageFactoryType), StatusMessages.Warning, cStat, sameTransactionMethods, dynamicMessage, MessageType.Error);
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
            // Rejected events are updated with no protocol number.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));
        }

        private void CheckKeysWithoutReturn(string xmlReturned,
            List<DAOMethodInvocationItem> sameTransactionMethods,
            List<string> returnedEventIds)
        {
            // Keys in IdentifyList that no returned Id matched. For a lot of 3 sent events whose
            // reply held 2 Ids, one key remains.
            IEnumerable<string> keysWithoutReturn = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key));

            foreach (var key in keysWithoutReturn)
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, key);

                var eventProcessor = _processor.DicProcessors[key];
                // Code 999 is used for an event missing from the reply, in its message, its event
                // row and its log entry.
                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.EventNotFoundOnLote, StatusMessages.Warning, 999, sameTransactionMethods);
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                // The date-time comes from the whole reply, since this key has no infEvento of its
                // own.
                sameTransactionMethods.Add(new DAOMethodInvocationItem
                    (DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                MessagesManager.InsertLogMessage(eventProcessor, default(MessageFactoryType), StatusMessages.Warning, MessageType.Error, 999);
            }
        }
    }
}
