/*
 * Handles the reply to a sent lot of NF-e events named by Name and Code. ProcessReturn walks each
 * infEvento with XmlManipulation and matches its Id attribute to a processor in
 * _processor.DicProcessors. A cStat of 135 or 136 goes to HandleReceivedReturn, and any other
 * cStat goes to HandleRejectedReturn. CheckKeysWithoutReturn then gives cStat 999 to events that
 * received no reply. The helpers only append to lists shared through their parameters. Those lists
 * are executed after the loop in a fixed order: database calls, then the cold-process queueing,
 * then the repository file writes.
 */
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Util;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Overrides the schema path, the sending message and the reply handling of
    /// AbstractNFeEventLotProcessor and adds no fields; the private helpers exist only to split
    /// ProcessReturn.
    /// </summary>
    internal class NFeNoSupplyWithAdvancePaymentEventLotProcessor : AbstractNFeEventLotProcessor
    {
        #region Properties

        public override string Name => "Fornecimento Não Realizado com Pagamento Antecipado";

        public override string Code => "112140";

        #endregion

        #region Constructor

        public NFeNoSupplyWithAdvancePaymentEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {

        }

        #endregion

        #region Methods
        protected override string GetSchemaFilePath()
        {
            // With CabEvents "1.00" the path ends in schemas\NFe\1.00\e112140_v1.00.xsd.
            return $@"{RegConfig.Instance.ConnectorFolder}\schemas\NFe\{_connection.CabEvents}\e112140_v{_connection.CabEvents}.xsd";
        }

        protected override eFormsMessages.Messages GetSendingEventMessage()
        {
            return eFormsMessages.Messages.Nfe_NoSupplyWithAdvancePaymentEventEnvelopeSuccessfullyCreated; // 518
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Runs before the loop, which reads eXml from these event processors when building the
            // B2B XML.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Filled by CreateColdEventProcess; read only after InvokeDAOMethods.
            Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();

            // Every database change of the lot is collected here and run together by
            // InvokeDAOMethods after the loop.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            List<MethodInvocationItem> writeRepositoryFilesMethods = new List<MethodInvocationItem>();

            // Filled as reply entries are matched; CheckKeysWithoutReturn uses it to find events
            // that got no reply.
            List<string> keysWithReturn = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            XmlManipulation man = new XmlManipulation();
            man.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            // Each Read moves to the next result, and XMLResult then holds the infEvento of one
            // retEvento as a string.
            while (man.Read())
            {
                string infEventoXml = man.XMLResult;

                string eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

                // An unknown Id is only logged: nothing is updated and the key is not counted as
                // returned.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", Name, eventIdAttr, _processor.LotID, infEventoXml);
                    continue;
                }

                IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
                EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                keysWithReturn.Add(eventIdAttr);

                // int.Parse throws on a non-numeric cStat, which stops ProcessReturn before any
                // queued database call runs.
                int cStat = int.Parse(man.TagSeek(infEventoXml, "cStat"));
                string xMotivo = man.TagSeek(infEventoXml, "xMotivo");

                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", Name, eventIdAttr, _processor.LotID, cStat, xMotivo);

                // Only 135 and 136 count as received; every other value, including unexpected
                // ones, is handled as a rejection.
                switch (cStat)
                {
                    case 135:
                    case 136:
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, man, infEventoXml, 
                            eventIdAttr, eventProcessor, evtProcessor, cStat);
                        break;

                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEventoXml, 
                            eventIdAttr, eventProcessor, evtProcessor,cStat, xMotivo);
                        break;
                }

                // Atualiza situação Log Documento
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // Must follow the loop, since keysWithReturn is complete only then.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, keysWithReturn);

            // Atualizando o status do lote como enviado, e colocando a data/hora atual
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Runs all database calls of the lot together, including the lot status set just
            // above.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Comes after InvokeDAOMethods, as the cold processes are queued from the records
            // collected during the loop.
            EnqueueColdProcess(coldProcessDictionary);

            // Escreve os arquivos do repositório
            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", Name, _processor.LotID);

            // Zerando o processor da memória
            HelperXml.FreeMemory(new List<IProcessor>(_processor.DicProcessors.Values));
        }

        /// <summary>
        /// Records an accepted event. It stores the reply, queues the B2B file write and the
        /// process update, creates the cold process, adds two statuses and an ERP integration, then
        /// stores cStat, the date/time and nProt on the event row.
        /// </summary>
        private void HandleReceivedReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary, List<DAOMethodInvocationItem> sameTransactionMethods, 
            List<MethodInvocationItem> writeRepositoryFilesMethods, XmlManipulation xMan, string infEventoXml, 
            string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", Name, eventIdAttr, _processor.LotID);

            // The returned infEvento becomes the event's authorization XML.
            evtProcessor.eAutXml = infEventoXml;

            // Xml que será integrado ao B2B
            string eventB2b = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);

            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventB2b);

            // Atualizar o processo do evento
            NewProcessVO newProcessVOEvent = UpdateProcess(sameTransactionMethods, evtProcessor);

            // Criando o processo fervendo do Evento
            CreateColdEventProcess(eventB2b, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            // These two status entries, unlike those for rejections, are added without a cStat.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeNoSupplyWithAdvancePayment, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

            // The protocol number is read only on this path; rejected events store none.
            string nProt = xMan.TagSeek(infEventoXml, "nProt");

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt));

            MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Sucesso, eFormsMessages.MessageType.Processing, cStat);
        }

        /// <summary>
        /// Builds the rejection text from cStat and xMotivo, records it with a RejectedEvent
        /// status, queues an ERP integration and stores cStat and the date/time with no protocol.
        /// </summary>
        private void HandleRejectedReturn(List<DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml,
            string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", Name, eventIdAttr, _processor.LotID);

            #region Trata e loga a mensagem do retorno para adicionar no banco de dados

            string dynamicMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);

            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Rejected, cStat, sameTransactionMethods, dynamicMessage);
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));

            #endregion
        }

        /// <summary>
        /// Each IdentifyList key missing from keysWithReturn gets a rejection with cStat 999, an
        /// ERP integration and an event update, all queued into sameTransactionMethods. No
        /// SetDocumentStatus call is queued for these events.
        /// </summary>
        private void CheckKeysWithoutReturn(string xmlReturned, List<DAOMethodInvocationItem> sameTransactionMethods, List<string> keysWithReturn)
        {
            foreach (string key in _processor.IdentifyList.Where(key => !keysWithReturn.Contains(key)))
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", Name, key);

                #region Trata quando o evento manda na coleção do IdentifyList e não esta presente no retorno da sefaz

                // Expects every IdentifyList key to be in DicProcessors; the indexer throws
                // KeyNotFoundException otherwise.
                IProcessor eventProcessor = _processor.DicProcessors[key];

                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, Messages.XmlNotExist, StatusMessages.Rejected, 999, sameTransactionMethods);
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                // No infEvento exists for this event, so the registration date/time is read from
                // the whole reply.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Rejected, eFormsMessages.MessageType.Processing, 999);
                #endregion
            }
        }
        #endregion
    }
}
