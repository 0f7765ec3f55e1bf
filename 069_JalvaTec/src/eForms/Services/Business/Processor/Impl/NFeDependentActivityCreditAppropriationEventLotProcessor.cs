/*
 * Turns the batch return for a lot of credit-appropriation events into database updates, message
 * log entries, integration processes and repository files. ProcessReturn reads each infEvento
 * under retEvento and looks up its event processor in DicProcessors by the Id attribute. It sends
 * cStat 135 or 136 to HandleReceivedReturn and any other value to HandleRejectedReturn. Both
 * handlers only append work to the shared lists. CheckKeysWithoutReturn then adds rejections for
 * expected events absent from the return, and all queued DAO operations, the lot update included,
 * go to InvokeDAOMethods in one call before any repository file is written.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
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
using static JalvaTec.eForms.Services.Business.Events.EventsHelper;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeDependentActivityCreditAppropriationEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name => "Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente";

        public override string Code => "211150";

        public NFeDependentActivityCreditAppropriationEventLotProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        protected override string GetSchemaFilePath()
        {
            // The events version in _connection.CabEvents is used twice, as the folder name and as
            // the file suffix; for a version of 1.00 the path ends in
            // \schemas\NFe\1.00\e211150_v1.00.xsd.
            return RegConfig.Instance.ConnectorFolder + "\\schemas\\NFe\\" + _connection.CabEvents + "\\e211150_v" + _connection.CabEvents + ".xsd";
        }

        protected override JalvaTec.eFormsMessages.Messages GetSendingEventMessage()
        {
            return JalvaTec.eFormsMessages.Messages.EventMessageSent_X_sequential_number_Y_for_access_key_Z;
        }
       

        protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML documents of every event processor in the lot before the return is
            // walked, and is paired with the FreeMemory call over the same list at the end.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // These lists are shared with the handlers: DAO operations are only queued here and
            // executed together later, and file writes are queued separately so they run after the
            // database step.
            Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            var sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
            var writeRepositoryFilesMethods = new List<JalvaTec.Services.Business.Process.MethodInvocationItem>();

            // Every Id read from the return is added here, including Ids with no matching
            // processor, so CheckKeysWithoutReturn does not treat those as missing.
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);
            XmlManipulation xMan = new XmlManipulation();
            // The reader yields one infEvento fragment per retEvento element, and XMLResult holds
            // the current fragment's XML.
            xMan.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            while (xMan.Read())
            {
                string infEventoXml = xMan.XMLResult;
                string eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXml);

                returnedEventIds.Add(eventIdAttr);

                // Ids not in the lot's dictionary are logged and skipped, so no status or event
                // update is queued for them.
                if (!_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    _log.DebugFormat("Evento de {0}: {1} - lote: {2} - não consta na lista de processos. Retorno: {3}", this.Name, eventIdAttr, _processor.LotID, infEventoXml);
                    continue;
                }

                IProcessor eventProcessor = _processor.DicProcessors[eventIdAttr];
                EventProcessorVO evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                // int.Parse throws on a missing or non-numeric cStat, which aborts ProcessReturn
                // before anything queued is executed or written.
                int cStat = int.Parse(xMan.TagSeek(infEventoXml, "cStat"));
                string xMotivo = xMan.TagSeek(infEventoXml, "xMotivo");

                _log.DebugFormat("Evento de {0}: {1} - lote: {2} - CSTAT: {3} - Motivo: {4}", this.Name, eventIdAttr, _processor.LotID, cStat, xMotivo);
                // Processa o retorno dependendo do StatusCode
                switch (cStat)
                {
                    case 135: // Received and Authorized
                    case 136:
                        HandleReceivedReturn(coldProcessDictionary, sameTransactionMethods, writeRepositoryFilesMethods, xMan, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat);
                        break;

                    // Any status other than 135 or 136 is handled as a rejection, including values
                    // not otherwise expected.
                    default:
                        HandleRejectedReturn(sameTransactionMethods, infEventoXml, eventIdAttr, eventProcessor, evtProcessor, cStat, xMotivo);
                        break;
                }

                // Runs after either branch, so every event found in the lot is marked Finalized
                // whatever its cStat.
                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de {1} do lote: {2}", _processor.IdentifyList.Count, Name, _processor.LotID);

            // Must run after the loop, when returnedEventIds is complete, and before
            // InvokeDAOMethods so its rejections join the same batch.
            this.CheckKeysWithoutReturn(xmlReturned, sameTransactionMethods, returnedEventIds);

            // Atualiza o lote de eventos conforme o retorno da SEFAZ
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            // Executes everything queued above in one invocation, including the lot status set to
            // Sent just before.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Placed after the DAO call, so if InvokeDAOMethods throws, no file is written.
            Repository.WriteFiles(writeRepositoryFilesMethods);
            _log.DebugFormat("Lote de eventos de {0}: {1} atualizado no banco de dados", this.Name, _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Queues the work for an accepted event: it saves the B2B document as a file, creates a
        /// cold event process from it, adds log statuses and an ERP integration process, and
        /// updates the event row with cStat, registration time and protocol number, all taken from
        /// this event's fragment rather than the whole batch.
        /// </summary>
        private void HandleReceivedReturn(Dictionary<ProcessorVO, NewProcessVO> coldProcessDictionary, List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, List<JalvaTec.Services.Business.Process.MethodInvocationItem> writeRepositoryFilesMethods, XmlManipulation xMan, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - RECEBIDO", this.Name, eventIdAttr, _processor.LotID);

            // The returned fragment is stored on the processor before the B2B XML is built from
            // the sent eXml plus this same fragment.
            evtProcessor.eAutXml = infEventoXml;
            string B2BXml = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);

            SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, B2BXml);

            NewProcessVO newProcess = UpdateProcess(sameTransactionMethods, evtProcessor);

            CreateColdEventProcess(B2BXml, evtProcessor, sameTransactionMethods);

            // Two status entries are queued in this order: the event-specific status first, then
            // the generic authorized status.
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.NFeDependentActivityCreditAppropriation, sameTransactionMethods);
            MessagesManager.AddLogStatus(evtProcessor.ProcessID, evtProcessor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed); 

            // The protocol number comes from the fragment; the rejection path queues the same
            // UpdateEvent with a null protocol instead.
            string nProt = xMan.TagSeek(infEventoXml, "nProt");
            sameTransactionMethods.Add(
                new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, GetDHRegEvento(infEventoXml), nProt));

            // Unlike the calls above, this one is not given the batch list.
            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Informativo, MessageType.Evento, cStat);
        }


        /// <summary>
        /// Queues the work for a rejected event: a message text built from cStat and xMotivo, the
        /// RejectedEvent status, an integration process of the specific-cStat kind, and an event
        /// update without protocol number.
        /// </summary>
        private void HandleRejectedReturn(List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, string infEventoXml, string eventIdAttr, IProcessor eventProcessor, EventProcessorVO evtProcessor, int cStat, string xMotivo)
        {
            _log.DebugFormat("Evento de {0}: {1} - lote: {2} - REJEITADO", this.Name, eventIdAttr, _processor.LotID);

            string msg = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo);

            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.NFe, StatusMessages.Erro, cStat, sameTransactionMethods, msg);

            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

            sameTransactionMethods.Add(
                new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, GetDHRegEvento(infEventoXml), null));
        }

        /// <summary>
        /// Rejects every Id in IdentifyList that no infEvento carried, using code 999 where a
        /// returned cStat would go. Each such Id must exist in DicProcessors, since the indexer
        /// throws KeyNotFoundException otherwise. The registration time is read from the whole
        /// batch return because these events have no fragment of their own.
        /// </summary>
        private void CheckKeysWithoutReturn(string xmlReturned, List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods, List<string> returnedEventIds)
        {
            // For IdentifyList [A, B, C] and returned Ids [A, C], only B is processed below.
            var processKeysMissingFromResult = _processor.IdentifyList.Where(key => !returnedEventIds.Contains(key)).ToList();
            foreach (var key in processKeysMissingFromResult)
            {
                _log.DebugFormat("Evento de {0} {1} não estava presente no retorno do lote", this.Name, key);

                IProcessor eventProcessor = _processor.DicProcessors[key];

                MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.RejectedEvent, JalvaTec.eFormsMessages.Messages.IgnoredEventNotReturnedByBatch, StatusMessages.Erro, 999, sameTransactionMethods, null);
                ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed); 
                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, GetDHRegEvento(xmlReturned), null)); 
                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, StatusMessages.Erro, MessageType.Evento, 999);

            }
        }

    }

}
