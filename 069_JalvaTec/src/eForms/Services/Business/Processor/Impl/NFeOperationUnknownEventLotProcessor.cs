/*
 * Handles the response to a lot of operation-unknown NF-e events and records each outcome in one
 * batch. The response is read one infEvento at a time, each matched by Id to a per-event processor
 * in _processor.DicProcessors. cStat 135 or 136 queues the accepted work: event file, process,
 * B2B, cold, ERP integration, statuses and protocol. Other values are rejected, and ids of
 * _processor.IdentifyList not found in the response are rejected with 999. Database calls run
 * together in one InvokeDAOMethods call, followed by the file writes and memory release.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Oblato.Parser;
using JalvaTec.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Log;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.B2BService;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeOperationUnknownEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public NFeOperationUnknownEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        { }

        /// <summary>
        /// Receives the raw response for the whole lot and works only through the batched DAO calls
        /// and file writes made at its end.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Every database call of the lot is gathered here and executed together by
            // InvokeDAOMethods, never one by one.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var xmlsToWrite = new List<MethodInvocationItem>();
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de desconhecimento da operação NF-e do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);
            
            var xml = new XmlManipulation();
            // Each Read in the loop below moves to the next infEvento under retEvento, whose XML
            // is then available in XMLResult.
            xml.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            while (xml.Read())
            {
                var eventReturned = xml.XMLResult;

                var eventID = EventsHelper.GetEventIdAttribute(eventReturned);

                // An id not in this lot is logged and skipped, and is not added to
                // returnedEventIds.
                if (_processor.DicProcessors.ContainsKey(eventID))
                {
                    returnedEventIds.Add(eventID);
                }
                else
                {
                    _log.DebugFormat("Evento de desconhecimento da operação NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventID, _processor.LotID, eventReturned);
                    continue;
                }
                
                var nInstProcessor = _processor.DicProcessors[eventID];
                var eventProcessorVO = (EventProcessorVO)nInstProcessor.ProcessorData;

                // A missing or non-numeric cStat makes int.Parse throw, ending the method before
                // the batch or file writes run.
                var cStat = int.Parse(xml.TagSeek(eventReturned, "cStat"));
                var xMotivo = xml.TagSeek(eventReturned, "xMotivo");

                _log.DebugFormat("Evento de desconhecimento da operação NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventID, _processor.LotID, cStat, xMotivo);

                // cStat 135 or 136 is the accepted case; any other value, such as 573, is handled
                // as a rejection.
                if (cStat == 135 || cStat == 136)
                {
                    _log.DebugFormat("Evento de desconhecimento da operação NFe: {0} - lote: {1} - RECEBIDO", eventID, _processor.LotID);

                    eventProcessorVO.eAutXml = eventReturned;

                    // eventReturn merges the sent event eXml with this response for the CabEvents
                    // version; the same string goes to the event file, the cold process and
                    // PowerBI.
                    var eventReturn = B2BHelper.GetXmlEventB2BNFe(eventProcessorVO.eXml, eventReturned, _connection.CabEvents);

                    SaveProcEvent(xmlsToWrite, eventProcessorVO, eventReturn);   

                    // UpdateProcess must run before CreateB2BProcess, which needs the process VO
                    // it returns.
                    var procVO = UpdateProcess(sameTransactionMethods, eventProcessorVO);

                    B2BHelper.CreateB2BProcess(eventProcessorVO.eXml, eventProcessorVO.AddDataXml, procVO, true, sameTransactionMethods, _log);

                    // This status check reads stored data right away, so statuses only queued in
                    // this batch are not seen.
                    var hasNoInsertCold = eventProcessorVO.LogDocumentService.HasStatus(eventProcessorVO.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold);

                    if (!hasNoInsertCold) CreateColdEventProcess(eventReturn, eventProcessorVO, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(eventProcessorVO, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    // OperationUnknown is queued before EventAuthorized, both inside the lot's
                    // single transaction.
                    MessagesManager.AddLogStatus(eventProcessorVO.ProcessID, eventProcessorVO.LogDocID, LogDocumentStatusEnum.OperationUnknown, sameTransactionMethods);

                    MessagesManager.AddLogStatus(eventProcessorVO.ProcessID, eventProcessorVO.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    var protNumber = xml.TagSeek(eventReturned, "nProt");

                    // Accepted events store the nProt protocol and the event's registration time;
                    // rejected ones store null as protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent
                        , new object[] { eventProcessorVO.EventID, cStat, EventsHelper.GetDHRegEvento(eventReturned), protNumber }));

                    MessagesManager.InsertLogMessage(nInstProcessor, MessageFactoryType.NFe, StatusMessages.Sucesso, MessageType.Final, cStat, null);

                    var torrelioJob = _processor.TorrelioJob as TorrelioEntryNFeJobVO;
                    // The PowerBI reception is only inserted when TORRELIOSpaceDataAnalysis is
                    // enabled in the job's XMLConfig, and it is sent outside the database batch.
                    if (torrelioJob.XMLConfig.TORRELIOSpaceDataAnalysis)
                    {
                        var NFeKey = xml.TagSeek(eventReturned, "chNFe");
                        var typeEvent = xml.TagSeek(eventReturned, "tpEvento");
                        var procNFeXml = GetProcNFe(eventProcessorVO);
                        var eventXml = XDocument.Parse(eventReturn).ToString();

                        var context = new NFeReceptionContext()
                        {
                            Job = torrelioJob,
                            DocumentKey = NFeKey,                            
                            ProcNFe = procNFeXml,                            
                            ProcEventoNFe = eventXml,
                            EntryDate = DateTime.Now,
                            EventType = typeEvent,
                            DocumentType = DocumentTypeEnum.Documento,
                            Origin = OriginEnum.Others
                        };
                        PowerBIManager.InsertNFeReception(context);                    
                    }
                }
                else
                {
                    _log.DebugFormat("Evento de desconhecimento da operação NFe: {0} - lote: {1} - REJEITADO", eventID, _processor.LotID);

                    // The error text comes from the returned cStat and xMotivo and is stored with
                    // the RejectedEvent status.
                    string sMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null);

                    MessagesManager.AddLogMessageAndStatus(nInstProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.NFe, StatusMessages.Erro, cStat, sameTransactionMethods, sMessage);

                    ERPManager.CreateIntegrationProcess(eventProcessorVO, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent
                        , new object[] { eventProcessorVO.EventID, cStat, EventsHelper.GetDHRegEvento(eventReturned), null }));
                }

                // Both branches reach this, so each matched event's document ends as Finalized.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus
                    , new object[] { eventProcessorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                // Runs per event outside the batch, before the queued database calls are executed.
                HelperXml.VerifyProcessForAutoReprocess(eventProcessorVO.ProcessID, cStat, eventProcessorVO.LogDocID, false, _log, _processor.TorrelioJob.kind);
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de desconhecimento da operação NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Any lot id the response did not mention is rejected with the fixed code 999 so that
            // no event is left pending.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de desconhecimento da operação NFe {0} não estava presente no retorno do lote", key);
                    
                    var item = _processor.DicProcessors[key];
                    MessagesManager.AddLogMessageAndStatus(item, LogDocumentStatusEnum.RejectedEvent, Messages.EventoJaCadastrado, StatusMessages.Erro, 999, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(item.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                    // With no infEvento for this id, the registration time is taken from the whole
                    // response xmlReturned.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent
                        , new object[] { item.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null }));

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus
                                            , new object[] { item.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                    MessagesManager.InsertLogMessage(item, MessageFactoryType.NFe, StatusMessages.Erro, MessageType.Final, 999, null);
                }
            });

            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // All queued calls run here together; if this throws, the event files are not written.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            Repository.WriteFiles(xmlsToWrite);

            _log.DebugFormat("Lote de eventos de desconhecimento da operação NFe: {0} atualizado no banco de dados", _processor.LotID);

            // Runs after the loop and the missing-id pass, which both still read the processors.
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        public override String Name
        {
            get { return "NFeOperationUnknownEventLotProcessor"; }
        }

        public override string Code
        {
            get { return "210220"; }
        }

        protected override string GetSchemaFilePath()
        {
            // For CabEvents version v the path is
            // ConnectorFolder\schemas\NFeEventoManifestacao\v\confRecebto_v v.xsd, for v = 1.00
            // ending in \1.00\confRecebto_v1.00.xsd.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\NFeEventoManifestacao\" + _connection.CabEvents + @"\confRecebto_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.EnvioLoteEventNFeOperacaoDesconhecida;
        }
    }
}
