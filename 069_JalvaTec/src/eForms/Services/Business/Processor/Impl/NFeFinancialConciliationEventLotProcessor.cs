/*
 * Processes the response to a lot of NF-e financial conciliation events. ProcessReturn reads each
 * infEvento block under retEvento, matches it by event id to a per-event processor in
 * _processor.DicProcessors, and sends it to a received path for cStat 135 or 136 or a rejected
 * path for any other value. Handlers do not write as they go: they add DAO calls to a shared
 * sameTransactionMethods list, file writes to writeRepositoryFilesMethods and follow-up processors
 * to coldProcessDictionary. After the scan, events with no block in the response get status 999,
 * and the DAO calls, cold-queue processors and file writes are then run in that order.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processes the response for a whole lot. The per-event processors it reports on come from
    /// inherited state: _processor, with its DicProcessors, IdentifyList and LotID.
    /// </summary>
    public class NFeFinancialConciliationEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name => "NFeFinancialConciliationEventLotProcessor";

        /// <summary>
        /// Event type code of this lot processor, returned as a fixed string.
        /// </summary>
        public override string Code => "110750";

        public NFeFinancialConciliationEventLotProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO)
        {

        }

        /// <summary>
        /// Nothing reaches the database until every infEvento block has been scanned. If an
        /// exception is thrown partway through, it leaves this method before InvokeDAOMethods runs,
        /// and none of the collected changes are applied.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Runs HelperXml.FillXmlDocuments over all per-event processors before any block is
            // handled, because the handlers below read their eXml and AddDataXml.
            InitializeProcessor();
            // Accumulators shared by every handler for this lot: follow-up processors keyed by
            // their ProcessorVO, DAO calls run in one InvokeDAOMethods call, repository file
            // writes, and the event ids found in the response.
            var coldProcessDictionary = new Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, JalvaTec.Services.Business.Process.NewProcessVO>();
            var sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            var writeRepositoryFilesMethods = new List<JalvaTec.Services.Business.Process.MethodInvocationItem>();
            var returnedEventIds = new List<string>();

            _log.DebugFormat(string.Format("Varrendo os {0} eventos de conciliação financeira NF-e do lote: {1}", _processor.IdentifyList.Count, _processor.LotID));

            Oblato.Parser.XmlManipulation xMan = new Oblato.Parser.XmlManipulation();
            // Sets the reader to move through infEvento elements inside retEvento. Each successful
            // Read exposes one block's XML through XMLResult.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            while (xMan.Read())
            {
                Process(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, returnedEventIds, xMan);
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de conciliação financeira NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Must run after the loop, once returnedEventIds is complete. Example: with
            // IdentifyList {A, B, C} and response blocks for A and C only, B is the one marked
            // with status 999.
            CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);
            // The lot's Sent status goes into the same DAO list, so it is applied together with
            // the per-event changes.
            SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            // Cold processors are queued only after InvokeDAOMethods returns. If that call throws,
            // none are queued and no repository files are written.
            EnqueueColdProcess(coldProcessDictionary);
            JalvaTec.Services.Util.Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de conciliação financeira NFe: {0} atualizado no banco de dados", _processor.LotID);
        }

        /// <summary>
        /// For each key, copies ProcessID and ProcessDataID from its NewProcessVO onto the
        /// ProcessorVO. It then builds a processor of the NewProcessVO's ProcessorType through
        /// ProcessorFactory and places it on the cold queue.
        /// </summary>
        private void EnqueueColdProcess(Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, JalvaTec.Services.Business.Process.NewProcessVO> coldProcessDictionary)
        {
            foreach (JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO in coldProcessDictionary.Keys)
            {
                processorVO.ProcessID = coldProcessDictionary[processorVO].ProcessID;
                processorVO.ProcessDataID = coldProcessDictionary[processorVO].ProcessDataID;

                JalvaTec.Services.Business.Processor.Core.IProcessor processor = ProcessorFactory.Instance.CreateProcessor(
                    coldProcessDictionary[processorVO].ProcessorType, processorVO);
                _processor.QueueManager.ColdQueue.Enqueue(processor);
            }
        }
        protected override string GetSchemaFilePath()
        {
            return "";
        }

        /// <summary>
        /// Handles one infEvento block. The id is added to returnedEventIds before the lookup, so
        /// an id that appears in the response but not in DicProcessors is logged and skipped, yet
        /// still counts as returned for CheckKeysWithoutReturn.
        /// </summary>
        private void Process(Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, JalvaTec.Services.Business.Process.NewProcessVO> coldProcessDictionary, List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods,
            List<JalvaTec.Services.Business.Process.MethodInvocationItem> writeRepositoryFilesMethods, List<string> returnedEventIds, Oblato.Parser.XmlManipulation xMan)
        {
            string infEventoXml = xMan.XMLResult;
            string eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

            returnedEventIds.Add(eventIdAttr);

            if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
            {
                _log.DebugFormat("Evento de conciliação financeira NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventIdAttr, _processor.LotID, infEventoXml);
                return;
            }

            JalvaTec.Services.Business.Processor.Core.IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
            EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

            // int.Parse throws if the cStat tag is missing or not an integer. The exception
            // propagates out of ProcessReturn before any DAO call runs.
            int cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
            string xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");

            _log.DebugFormat("Evento de conciliação financeira NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventIdAttr, _processor.LotID, cStat, xMotivo);

            // FinalizeDocument runs after either branch, so the document of every matched event is
            // set to Finalized, whether it was accepted or rejected.
            HandleReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, ref infEventoXml, eventIdAttr, eventProcessor, evtProcessor, ref cStat, xMotivo);

            FinalizeDocument(sameTransactionMethods, evtProcessor, cStat);
        }

        private void HandleReturn(Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, JalvaTec.Services.Business.Process.NewProcessVO> coldProcessDictionary, List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, 
            List<JalvaTec.Services.Business.Process.MethodInvocationItem> writeRepositoryFilesMethods, Oblato.Parser.XmlManipulation xMan, ref string infEventoXml, string eventIdAttr, JalvaTec.Services.Business.Processor.Core.IProcessor eventProcessor, EventProcessorVO evtProcessor, ref int cStat, string xMotivo)
        {
            // Only 135 and 136 take the received path. Every other cStat, including values not
            // listed anywhere, goes to the rejected path.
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
        }

        /// <summary>
        /// Handles each IdentifyList key that is absent from returnedEventIds. It records a
        /// RejectedEvent status with a not-returned message, queues an integration process, and
        /// updates the event with cStat 999. The registration time is read from the whole lot
        /// response, because there is no infEvento block for that event. The DicProcessors indexer
        /// throws for a key that is not in the dictionary.
        /// </summary>
        private void CheckKeysWithoutReturn(string xmlReturned, List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            foreach (string key in _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key)))
            {
                _log.DebugFormat("Evento de conciliação financeira NFe {0} não estava presente no retorno do lote", key);

                var eventProcessor = _processor.DicProcessors[key];

                MessagesManager.AddLogMessageAndStatus(eventProcessor, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.RejectedEvent, eFormsMessages.Messages.SEFAZ_LOT_NOT_RETURNED, eFormsMessages.StatusMessages.Erro, 999, sameTransactionMethods);
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat,
                    sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                // No protocol exists for an event that was not returned, so the last UpdateEvent
                // argument is null.
                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent,
                    new object[] { eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null }));
                MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, eFormsMessages.StatusMessages.Erro, eFormsMessages.MessageType.Error, 999);
            }
        }

        /// <summary>
        /// Queues a change of the event's log document pending status to Finalized.
        /// </summary>
        private void FinalizeDocument(List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, EventProcessorVO evtProcessor, int cStat)
        {
            sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus,
                new object[] { evtProcessor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentPendingStatusEnum.Finalized }));
        }

        /// <summary>
        /// Records the rejection on the log document as two statuses: Rejected with a cStat
        /// message, and SpecificCStatForIntegration. It also queues an ERP integration process in
        /// NotProcessed state, logs a message built from cStat and xMotivo, and updates the event
        /// with its cStat and registration time but no protocol.
        /// </summary>
        private void HandleRejectedReturn(List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr, JalvaTec.Services.Business.Processor.Core.IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de conciliação financeira NFe: {0} - lote: {1} - REJEITADO", eventIdAttr, _processor.LotID);

            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Rejected,
                cStat, sameTransactionMethods, eFormsMessages.MessageFactoryType.Cstat);
            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.SpecificCStatForIntegration,
                cStat, sameTransactionMethods);
            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat,
                sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

            // The logged text is built by NFeSendFactory from the numeric cStat and the xMotivo
            // text returned for this event.
            string message = HelperXml.GetDynamicMessage(new eFormsMessages.NFeSendFactory(), cStat, xMotivo);
            MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, eFormsMessages.StatusMessages.Erro,
                eFormsMessages.MessageType.Error, cStat, message);

            sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent,
                new object[] { evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null }));
        }

        /// <summary>
        /// Stores the returned infEvento as eAutXml and combines it with the sent event XML into
        /// eventB2BXml, which is queued for the repository. It then updates the process, reports it
        /// to the FSDA print blocker, creates B2B and cold follow-up processes, records
        /// FinancialConciliation and EventAuthorized statuses plus an integration process, and
        /// updates the event with its protocol.
        /// </summary>
        private void HandleReceivedReturn(Dictionary<JalvaTec.Services.Business.Processor.Core.ProcessorVO, JalvaTec.Services.Business.Process.NewProcessVO> coldProcessDictionary, List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, 
            List<JalvaTec.Services.Business.Process.MethodInvocationItem> writeRepositoryFilesMethods, Oblato.Parser.XmlManipulation xMan, string infEventoXml, string eventIdAttr, JalvaTec.Services.Business.Processor.Core.IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat)
        {
            _log.DebugFormat("Evento de conciliação financeira NFe: {0} - lote: {1} - RECEBIDO", eventIdAttr, _processor.LotID);

            evtProcessor.eAutXml = infEventoXml;

            string eventB2BXml = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventB2BXml);

            // The process VO returned by UpdateProcess is passed to both the print blocker call
            // and CreateB2BProcess.
            var processVO = UpdateProcess(sameTransactionMethods, evtProcessor);
            FSDAPrintBlockerManager.Instance.InformComunicationsOnline(processVO.JobID, processVO);
            B2BHelper.CreateB2BProcess(evtProcessor.eXml, evtProcessor.AddDataXml, processVO, true, sameTransactionMethods, _log);
            // Receives coldProcessDictionary. Entries placed there are turned into queued
            // processors by EnqueueColdProcess after the DAO calls run.
            CreateColdEventProcess(eventB2BXml, evtProcessor, sameTransactionMethods, coldProcessDictionary);

            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.FinancialConciliation, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml,
                sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

            // nProt is read only on this path. The rejected and not-returned paths pass null in
            // the same UpdateEvent position.
            string protocoloEvento = xMan.TagSeek(infEventoXml, "nProt");
            sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent,
                new object[] { evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), protocoloEvento }));

            MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, eFormsMessages.StatusMessages.LOG_STATE_EVENT,
                eFormsMessages.MessageType.Error, cStat);
            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventB2BXml);
        }

        private void InitializeProcessor()
        {
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
        }
        /// <summary>
        /// Overrides the base class's sending message with the financial conciliation one.
        /// </summary>
        protected override eFormsMessages.Messages GetSendingEventMessage()
        {
            return eFormsMessages.Messages.SEFAZ_SENDING_NFE_EVENT_FINANCIAL_CONCILIATION;
        }
    }
}
