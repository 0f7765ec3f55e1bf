/*
 * Handles the response to a lot of operation-not-confirmed NF-e events and records each outcome in
 * one batch. Each infEvento in the response is matched by Id to a per-event processor in
 * _processor.DicProcessors. A cStat of 135 or 136 takes the accepted path, which queues the event
 * file, process, B2B, cold, ERP, status and protocol updates. Any other cStat is rejected. Ids in
 * _processor.IdentifyList absent from the response are then rejected with 999. All database work
 * runs in one InvokeDAOMethods call, then files are written and memory released.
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
    public class NFeOperationNotConfirmedEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public NFeOperationNotConfirmedEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        { }

        /// <summary>
        /// Takes the raw response for the whole lot; its effect is the queued DAO calls and file
        /// writes that run at its end.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Collects every database call of the lot so they run together in InvokeDAOMethods;
            // nothing added here touches the database before that.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var xmlsToWrite = new List<MethodInvocationItem>();
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de operação não realizada NF-e do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);
            
            var xml = new XmlManipulation();
            // Sets the reader to walk infEvento elements under retEvento; each Read in the loop
            // moves to the next one and exposes it through XMLResult.
            xml.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            while (xml.Read())
            {
                var eventReturned = xml.XMLResult;

                var eventID = EventsHelper.GetEventIdAttribute(eventReturned);

                // Only ids known to this lot count as returned; an unknown id is logged and
                // skipped.
                if (_processor.DicProcessors.ContainsKey(eventID))
                {
                    returnedEventIds.Add(eventID);
                }
                else
                {
                    _log.DebugFormat("Evento de operação não realizada NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventID, _processor.LotID, eventReturned);
                    continue;
                }
                
                var nInstProcessor = _processor.DicProcessors[eventID];
                var eventProcessorVO = (EventProcessorVO)nInstProcessor.ProcessorData;

                // int.Parse throws on a missing or non-numeric cStat, which leaves the method
                // before any queued database call or file write runs.
                var cStat = int.Parse(xml.TagSeek(eventReturned, "cStat"));
                var xMotivo = xml.TagSeek(eventReturned, "xMotivo");

                _log.DebugFormat("Evento de operação não realizada NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventID, _processor.LotID, cStat, xMotivo);

                // Only cStat 135 or 136 is accepted; any other value, for example 573, falls to
                // the rejection branch below.
                if (cStat == 135 || cStat == 136)
                {
                    _log.DebugFormat("Evento de operação não realizada NFe: {0} - lote: {1} - RECEBIDO", eventID, _processor.LotID);

                    // eventReturn combines the sent event XML eXml with this response for the
                    // CabEvents version, and that one string feeds the event file, the cold
                    // process and PowerBI.
                    eventProcessorVO.eAutXml = eventReturned;

                    var eventReturn = B2BHelper.GetXmlEventB2BNFe(eventProcessorVO.eXml, eventReturned, _connection.CabEvents);

                    SaveProcEvent(xmlsToWrite, eventProcessorVO, eventReturn);   

                    // UpdateProcess queues its change and returns the process VO that
                    // CreateB2BProcess needs, so it must come first.
                    var procVO = UpdateProcess(sameTransactionMethods, eventProcessorVO);

                    B2BHelper.CreateB2BProcess(eventProcessorVO.eXml, eventProcessorVO.AddDataXml, procVO, true, sameTransactionMethods, _log);

                    // HasStatus is queried at once, not batched, so it only sees statuses already
                    // stored.
                    var hasNoInsertCold = eventProcessorVO.LogDocumentService.HasStatus(eventProcessorVO.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold);

                    if (!hasNoInsertCold) CreateColdEventProcess(eventReturn, eventProcessorVO, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(eventProcessorVO, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    // Queues OperationNotConfirmed and then EventAuthorized, in that order, in the
                    // lot's transaction.
                    MessagesManager.AddLogStatus(eventProcessorVO.ProcessID, eventProcessorVO.LogDocID, LogDocumentStatusEnum.OperationNotConfirmed, sameTransactionMethods);

                    MessagesManager.AddLogStatus(eventProcessorVO.ProcessID, eventProcessorVO.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    var protNumber = xml.TagSeek(eventReturned, "nProt");

                    // The accepted update carries the nProt protocol and the event's registration
                    // time; the rejection branch stores null for the protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent
                        , new object[] { eventProcessorVO.EventID, cStat, EventsHelper.GetDHRegEvento(eventReturned), protNumber }));

                    MessagesManager.InsertLogMessage(nInstProcessor, MessageFactoryType.NFe, StatusMessages.Sucesso, MessageType.Final, cStat, null);

                    // Only in a central environment is a final ERP success message added for this
                    // event.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.InsertLogMessage(eventProcessorVO.ProcessID, eventProcessorVO.LogDocID, MessageFactoryType.ERP, StatusMessages.Sucesso,
                            Messages.RetornoNFeEventOperacaoNaoRealizada.GetHashCode(), null, MessageType.Final);

                    // PowerBI data is only sent when the job's XMLConfig enables
                    // TORRELIOSpaceDataAnalysis, and it goes out directly, outside the database
                    // batch.
                    var torrelioJob = _processor.TorrelioJob as TorrelioEntryNFeJobVO;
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
                    _log.DebugFormat("Evento de operação não realizada NFe: {0} - lote: {1} - REJEITADO", eventID, _processor.LotID);

                    // The stored error text is built from the returned cStat and xMotivo and saved
                    // with the RejectedEvent status.
                    string sMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null);

                    MessagesManager.AddLogMessageAndStatus(nInstProcessor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.NFe, StatusMessages.Erro, cStat, sameTransactionMethods, sMessage);
                    
                    ERPManager.CreateIntegrationProcess(eventProcessorVO, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent
                        , new object[] { eventProcessorVO.EventID, cStat, EventsHelper.GetDHRegEvento(eventReturned), null }));
                }

                // Reached by both branches, so every matched event ends with its document set to
                // Finalized.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus
                    , new object[] { eventProcessorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                // Called per event with its cStat and outside the batch, so it runs before the
                // lot's queued database calls are invoked.
                HelperXml.VerifyProcessForAutoReprocess(eventProcessorVO.ProcessID, cStat, eventProcessorVO.LogDocID, false, _log, _processor.TorrelioJob.kind);
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de operação não realizada NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Ids of the lot missing from the response are closed as rejected with the fixed code
            // 999, so none stays pending.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de operação não realizada NFe {0} não estava presente no retorno do lote", key);
                    
                    var item = _processor.DicProcessors[key];
                    MessagesManager.AddLogMessageAndStatus(item, LogDocumentStatusEnum.RejectedEvent, Messages.EventoJaCadastrado, StatusMessages.Erro, 999, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(item.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                    // A missing event has no infEvento, so the registration time is read from the
                    // whole response xmlReturned.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent
                        , new object[] { item.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null }));

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus
                        , new object[] { item.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                    MessagesManager.InsertLogMessage(item, MessageFactoryType.NFe, StatusMessages.Erro, MessageType.Final, 999, null);
                }
            });

            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Runs every queued call at once; if it throws, the files in xmlsToWrite are never
            // written.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            Repository.WriteFiles(xmlsToWrite);

            _log.DebugFormat("Lote de eventos de operação não realizada NFe: {0} atualizado no banco de dados", _processor.LotID);

            // Comes last because the loop and the missing-event pass still read the processors.
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        public override String Name
        {
            get { return "NFeOperationNotConfirmedEventLot"; }
        }

        public override string Code
        {
            get { return "210240"; }
        }

        protected override string GetSchemaFilePath()
        {
            // Builds ConnectorFolder\schemas\NFeEventoManifestacao\v\confRecebto_v v.xsd from the
            // CabEvents version v; for v = 1.00 this gives ...\1.00\confRecebto_v1.00.xsd.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\NFeEventoManifestacao\" + _connection.CabEvents + @"\confRecebto_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoOperacaoNaoRealizada;
        }
    }
}
