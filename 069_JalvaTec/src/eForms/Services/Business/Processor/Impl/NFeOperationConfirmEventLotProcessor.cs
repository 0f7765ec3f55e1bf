/*
 * Handles the return for a lot of NFe operation-confirmation events. Each returned event is
 * matched by its Id attribute to the lot's event processor. Events with cStat 135 or 136 get B2B,
 * cold, ERP-integration, status and optional analytics work; all others are marked rejected, and
 * lot events absent from the return fail with code 999. All database changes are collected into
 * one DAOMethodInvocationItem list and run by a single InvokeDAOMethods call, after which queued
 * files are written and the processors' XML is freed. Name, code, schema path and sending message
 * are supplied as overrides of AbstractNFeEventLotProcessor.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeOperationConfirmEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public NFeOperationConfirmEventLotProcessor(ProcessorVO processorVO) : base(processorVO) { }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Runs over every processor in DicProcessors before the return is read; the loop below
            // reads the matched processor's eXml and AddDataXml.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            List<MethodInvocationItem> filesToWriteAsyncList = new List<MethodInvocationItem>();
            // Collects the Id of each matched event so the IdentifyList pass after the loop can
            // find events the return left out.
            List<string> returnedEventIds = new List<string>();
            _log.DebugFormat("Varrendo os {0} eventos de confirmação da operação NF-e do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            XmlManipulation xmlManipulation = new XmlManipulation();
            xmlManipulation.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            // Each pass takes one returned event from XMLResult.
            while (xmlManipulation.Read())
            {
                string retEvent = xmlManipulation.XMLResult;
                string key = Events.EventsHelper.GetEventIdAttribute(retEvent);
                IProcessor processor;
                EventProcessorVO _processorEvent;
                // An Id with no processor in the lot is only logged and skipped, so it queues no
                // database change.
                if (_processor.DicProcessors.ContainsKey(key))
                {
                    processor = _processor.DicProcessors[key];
                    _processorEvent = (EventProcessorVO)processor.ProcessorData;
                    returnedEventIds.Add(key);
                }
                else
                {
                    _log.DebugFormat("Evento de confirmação da operação NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", key, _processor.LotID, retEvent);
                    continue;
                }
                // int.Parse throws if cStat is missing or non-numeric, which ends the whole pass
                // before any queued change is run.
                int eventCStat = int.Parse(xmlManipulation.TagSeek(retEvent, "cStat"));
                string eventMotivo = xmlManipulation.TagSeek(retEvent, "xMotivo");
                _log.DebugFormat("Evento de confirmação da operação NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", key, _processor.LotID, eventCStat, eventMotivo);

                #region Verifica se o evento foi processado com sucesso
                // The code treats cStat 135 and 136 as an accepted event; any other value goes to
                // the rejection branch.
                if ((eventCStat == 135) || (eventCStat == 136))
                {
                    _log.DebugFormat("Evento de confirmação da operação NFe: {0} - lote: {1} - RECEBIDO", key, _processor.LotID);

                    _processorEvent.eAutXml = retEvent;

                    // The B2B event XML built from the sent event and the return is reused for the
                    // saved file, the cold process and the analytics record.
                    string xmlEventB2B = B2BService.B2BHelper.GetXmlEventB2BNFe(_processorEvent.eXml, retEvent, _connection.CabEvents);
                    
                    // File writes are only queued here; they run after the database batch at the
                    // end.
                    SaveProcEvent(filesToWriteAsyncList, _processorEvent, xmlEventB2B);

                    NewProcessVO newProcessVO = UpdateProcess(sameTransactionMethods, _processorEvent);

                    B2BService.B2BHelper.CreateB2BProcess(_processorEvent.eXml, _processorEvent.AddDataXml, newProcessVO, true, sameTransactionMethods, _log);

                    // The cold process is skipped when the log document carries the
                    // TransferDocumentDontInsertInCold status.
                    bool hasTransferDocumentDontInsertInColdStatus = _processorEvent.LogDocumentService.HasStatus(_processorEvent.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold);
                    if (!hasTransferDocumentDontInsertInColdStatus)
                        CreateColdEventProcess(xmlEventB2B, _processorEvent, sameTransactionMethods);

                    #region Pede confirmação para o ERP para o documento sobre os eventos e altera o status dos processos

                    // ERP integration processes for this log document that are waiting for
                    // confirmation are moved to NotProcessed in the same batch. Ids below 0 are
                    // skipped, and each status is read again so only processes still in
                    // WaitingConfirm are changed.
                    System.Collections.Generic.List<long> idList = _processor.ProcessService.GetProcessIdList(_processorEvent.LogDocID, NewProcessStatus.WaitingConfirm,
                        new ProcessorEnum[] { ProcessorEnum.EntryERPIntegrationProc, ProcessorEnum.EntryIntegrationEventAsProcCanc, ProcessorEnum.EntryIntegrationEvent});

                    foreach (long id in idList)
                    {
                        if (id > -1)
                        {
                            NewProcessStatus status = _processor.ProcessService.GetProcessStatus(id);
                            if (status == NewProcessStatus.WaitingConfirm)                            
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, id, NewProcessStatus.NotProcessed));
                        }
                    }

                    ERPManager.CreateIntegrationProcess(_processorEvent, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    #endregion

                    // Queues the OperationConfirm and EventAuthorized statuses, then the event
                    // update with its cStat, registration date and nProt protocol.
                    MessagesManager.AddLogStatus(_processorEvent.ProcessID, _processorEvent.LogDocID, LogDocumentStatusEnum.OperationConfirm, sameTransactionMethods);
                    MessagesManager.AddLogStatus(_processorEvent.ProcessID, _processorEvent.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    string protocol = xmlManipulation.TagSeek(retEvent, "nProt");
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, _processorEvent.EventID, eventCStat, Events.EventsHelper.GetDHRegEvento(retEvent), protocol));

                    // Unlike the items above, this log message call does not take the
                    // sameTransactionMethods list.
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.Send, StatusMessages.Sucesso, MessageType.Sefaz, eventCStat);

                    #region Remove o bloqueio do envio

                    System.Collections.Generic.List<long> idListWatingRecover = _processor.ProcessService.GetProcessIdList(_processorEvent.LogDocID, NewProcessStatus.Waiting,
                        new ProcessorEnum[] { ProcessorEnum.NFeOperationUnknownEvent, ProcessorEnum.NFeOperationNotConfirmedEvent });                  

                    TorrelioEntryNFeJobVO nfeJob = _processor.TorrelioJob as TorrelioEntryNFeJobVO;

                    // Analytics data is written only when the job's TORRELIOSpaceDataAnalysis option is
                    // on.
                    if (nfeJob.XMLConfig.TORRELIOSpaceDataAnalysis)
                    {
                        // chNFe and tpEvento are read from the returned event and become the
                        // record's document key and event type. XDocument.ToString re-serializes
                        // the B2B XML with indentation and throws on malformed XML.
                        var key2 = xmlManipulation.TagSeek(retEvent, "chNFe");
                        var eventType = xmlManipulation.TagSeek(retEvent, "tpEvento");
                        string procNFe = GetProcNFe(_processorEvent);
                        var procEventoNFe = System.Xml.Linq.XDocument.Parse(xmlEventB2B).ToString();

                        NFeReceptionContext context = new NFeReceptionContext
                        {
                            Job = nfeJob,
                            DocumentKey = key2,
                            ProcNFe = procNFe,
                            ProcEventoNFe = procEventoNFe,
                            EntryDate = DateTime.Now,
                            EventType = eventType,
                            DocumentType = DocumentTypeEnum.Documento,
                            Origin = OriginEnum.Others,
                        };
                        PowerBIManager.InsertNFeReception(context);
                    }

                    #endregion
                    
                }
                #endregion

                #region Evento não foi processado
                else
                {
                    // A rejected event gets a message built from its cStat and xMotivo, the
                    // RejectedEvent status, a cStat-specific ERP integration process and an event
                    // update without a protocol.
                    _log.DebugFormat("Evento de confirmação da operação NFe: {0} - lote: {1} - REJEITADO", key, _processor.LotID);
                    var message = HelperXml.GetDynamicMessage(new NFeSendFactory(), eventCStat, eventMotivo, null, false);

                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedEvent, MessageFactoryType.Send, StatusMessages.Erro, eventCStat, sameTransactionMethods, message);
                    ERPManager.CreateIntegrationProcess(_processorEvent, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, _processorEvent.EventID, eventCStat, Events.EventsHelper.GetDHRegEvento(retEvent), null));
                }
                #endregion

                // Reached for every matched event, accepted or rejected: the log document is
                // queued as Finalized.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, _processorEvent.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                // The auto-reprocess check runs immediately for each event with its cStat, outside
                // the queued batch.
                HelperXml.VerifyProcessForAutoReprocess(_processorEvent.ProcessID, eventCStat, _processorEvent.LogDocID, false, _log,  _processor.TorrelioJob.kind);
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de confirmação da operação NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Each lot event whose Id was not matched in the return fails with code 999: it gets
            // the RejectedEvent status, an integration process, an event update dated from the
            // whole lot return, a finalized document and a log message. Its Id must be a key of
            // DicProcessors or the indexer throws.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de confirmação da operação NFe {0} não estava presente no retorno do lote", key);

                    IProcessor processor = _processor.DicProcessors[key];

                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedEvent, Messages.EventLotOrEventNotReceivedErrorInfo, StatusMessages.Erro, 999, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(processor.ProcessorData as ProcessorVO, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.ProcessorData.EventID, 999, Events.EventsHelper.GetDHRegEvento(xmlReturned), null));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.Send, StatusMessages.Erro, MessageType.Sefaz, 999);
                }
            });


            // The lot is queued as Sent with the current time, after all per-event items.
            SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Every change queued by the loop and by the missing-event pass runs in this single
            // call.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Files are written only after the database call returns; if that call throws, none of
            // the queued files is written.
            Repository.WriteFiles(filesToWriteAsyncList);

            _log.DebugFormat("Lote de eventos de confirmação da operação NFe: {0} atualizado no banco de dados", _processor.LotID);

            // Releases the processors' XML last; nothing after this point reads it.
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        #region Overrides of AbstractNFeEventLotProcessor

        public override string Name { get { return "NFeOperationConfirmEventLot"; } }
        public override string Code { get { return "210200"; } }
        /// <summary>
        /// Example: with CabEvents "1.00" the path is ConnectorFolder followed by
        /// \schemas\NFeEventoManifestacao\1.00\confRecebto_v1.00.xsd.
        /// </summary>
        protected override string GetSchemaFilePath() { return RegConfig.Instance.ConnectorFolder + @"\schemas\NFeEventoManifestacao\"+_connection.CabEvents+@"\confRecebto_v" + _connection.CabEvents + ".xsd"; }
        protected override Messages GetSendingEventMessage() { return Messages.SendingNFeEventOperationConfirmMessage; }       

        #endregion
    }
}
