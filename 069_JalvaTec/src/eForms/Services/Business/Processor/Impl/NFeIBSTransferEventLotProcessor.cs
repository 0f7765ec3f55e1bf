/*
 * Handles the reply to a sent batch of IBS credit transfer manifestation events, code 212110.
 * ProcessReturn reads each infEvento in the reply and finds the matching event processor by its
 * Id. A cStat of 135 or 136 goes to the received handler and any other value to the rejected
 * handler. All database work for the batch is collected in one list and run once at the end,
 * followed by queuing cold processes and writing repository files. Events that were sent but are
 * absent from the reply are marked rejected with code 999.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeIBSTransferEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name
        {
            get { return "Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão"; }
        }

        public override string Code
        {
            // This event type code also appears in the schema file name built below.
            get { return "212110"; }
        }
        public NFeIBSTransferEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        protected override string GetSchemaFilePath()
        {
            // If ConnectorFolder were C:\c and CabEvents were 1.00, the path would be
            // C:\c\schemas\NFe\1.00\e212110_v1.00.xsd.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\NFe\" + _connection.CabEvents + @"\e212110_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.Sending20Event212110;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // The event XML is loaded before the loop because the received handler reads
            // evtProcessor.eXml. It is released again at the end of the method.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            List<MethodInvocationItem> writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name,
                _processor.LotID);

            XmlManipulation reader = new XmlManipulation();
            // The reader moves through each infEvento inside retEvento. Read advances it, and
            // XMLResult holds the current fragment.
            reader.ExecuteXMLReader(xmlReturned,"retEvento", "infEvento", true);
            
            while (reader.Read())
            {
                string infEventoXml = reader.XMLResult;
                        
                string eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

                // The Id is recorded before the lookup, so unmatched Ids also count as returned
                // when missing keys are checked later.
                returnedEventIds.Add(eventIdAttr);

                // An Id not in the lot's dictionary is only logged and skipped, with no database
                // work.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr,
                        _processor.LotID, infEventoXml);
                    continue;
                }

                IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
                EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                
                // int.Parse throws on a missing or non-numeric cStat. Because the collected calls
                // run only after the loop, an exception here leaves nothing written.
                int cStat = int.Parse(reader.TagSeek(infEventoXml, "cStat"));
                string xMotivo = reader.TagSeek(infEventoXml, "xMotivo");

                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr,
                    _processor.LotID, cStat, xMotivo);

                switch (cStat)
                {
                    // 135 and 136 are both handled as a received event. Every other code is
                    // handled as a rejection.
                    case 135:
                    case 136:
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods,
                            writeRepositoryFilesMethods, reader, infEventoXml, eventIdAttr, eventProcessor,  evtProcessor, cStat);
                        break;
                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
                        break;
                }

                // Every matched event, received or rejected, has its log document finalized in the
                // same batch.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // Runs after the loop, once returnedEventIds is complete.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // The lot is marked Sent in the same list, so it is updated together with the
            // per-event changes.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Database calls run first, then cold processes are queued and repository files are
            // written.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            EnqueueColdProcess(coldProcessDictionary);
            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }
        private void HandleReceivedReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary, List<DAOMethodInvocationItem> sameTransactionMethods, List<MethodInvocationItem> writeRepositoryFilesMethods, XmlManipulation xMan, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", Name, eventIdAttr, _processor.LotID);

            // The returned infEvento becomes the authorization XML. It is combined with the
            // original event XML into the B2B document that is saved and used for the cold
            // process.
            evtProcessor.eAutXml = infEventoXml;
            string xmlEventB2B = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
                                
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlEventB2B);
            NewProcessVO retProcess = UpdateProcess(sameTransactionMethods, evtProcessor);
            CreateColdEventProcess(xmlEventB2B, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            // Two statuses are added: the transfer itself and the generic event-authorized status.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeIBSTransfer, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

            string nProt = xMan.TagSeek(infEventoXml, "nProt");
            // The event row gets the cStat, the registration timestamp from the reply and the
            // protocol number.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt));

            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Sucesso,
                MessageType.Informative, cStat, null);
        }

        private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);

            // The message code is built from cStat and xMotivo, so the logged error shows the
            // authority's own reason.
            string messageCode = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);

            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.Geral, StatusMessages.Erro, cStat, sameTransactionMethods, messageCode);
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
            // No protocol is stored, because a rejected event has none.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));

        }

        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            // If IdentifyList holds A, B and C and the reply returned A and C, only B is handled
            // here.
            IEnumerable<string> keysWithoutReturn = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key));

            foreach (string eventIdAttr in keysWithoutReturn)
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, eventIdAttr);

                IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
                                
                // Missing events are logged as rejected with the fixed code 999 and still get an
                // integration process, so the ERP is told.
                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.SendingReceiptEvent212, StatusMessages.Erro, 999, sameTransactionMethods, null);
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                // The registration date is read from the whole reply, because there is no
                // infEvento for this event.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Erro, MessageType.Informative, 999, null);
            }
        }

    }
}
