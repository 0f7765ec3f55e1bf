/*
 * Reads the authority's reply for a sent batch of NF-e checkout cancellation events and settles
 * each event in it. Each infCanc in the retCancRegSaida reply is matched to its processor by an id
 * rebuilt from the NF-e key. Its cStat then decides between acceptance and rejection. Acceptance
 * covers the protocol, B2B, cold-storage, waiting-process and integration steps; rejection covers
 * the status and integration steps. Events in IdentifyList that are missing from the reply are
 * rejected with code 999. All database changes go into one list that is applied once, after which
 * XML files are written and newly created processes are queued.
 */
using static JalvaTec.eForms.New.Core.Util.Extension;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using Oblato.Parser;
using JalvaTec.eForms.Services.Util;
using log4net;
using JalvaTec.Services.Business.Process;
using System.Linq;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.B2BService;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// NFeCancCheckoutLotProcessor
    /// </summary>
    public class NFeCancCheckoutLotProcessor : AbstractNFeEventLotProcessor
    {

        public NFeCancCheckoutLotProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) :
            base(processorVO)
        {
        }

        /// <summary>
        /// Relies on DicProcessors and IdentifyList being keyed by the same ids that
        /// GetEventIdAttribute builds; otherwise replies cannot be matched and every event gets the
        /// 999 fallback.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Runs over all processors of the lot before the loop reads any of their XML.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Database steps for the whole lot; none is applied until InvokeDAOMethods runs after
            // both loops.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Maps each new cold-storage processor data to its created process record, used after
            // the batch to set ids and queue processors.
            var processesList = new Dictionary<ProcessorVO, NewProcessVO>();
            // File writes are collected here and performed only after the database steps.
            var listXmlFiles = new List<MethodInvocationItem>();
            // Ids found in the reply, so the second pass can pick out the sent events the reply
            // left out.
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} Evento de Cancelamento de Registro de Saída NF-e do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            XmlManipulation xmlM = new XmlManipulation();
            // Walks the infCanc children of retCancRegSaida; each Read exposes the current one as
            // XMLResult.
            xmlM.ExecuteXMLReader(xmlReturned, "retCancRegSaida", "infCanc", true);

            while (xmlM.Read())
            {
                var infEventoXml = xmlM.XMLResult;
                var eventId = GetEventIdAttribute(infEventoXml);

                IProcessor processor;
                EventProcessorVO process;

                // Replies whose id is not in this lot are logged and skipped. The empty id
                // returned when parsing fails also reaches this check.
                if (_processor.DicProcessors.ContainsKey(eventId))
                {
                    processor = _processor.DicProcessors[eventId];
                    process = (EventProcessorVO)processor.ProcessorData;

                    returnedEventIds.Add(eventId);
                }
                else
                {
                    _log.DebugFormat("Evento de Cancelamento de Registro de Saída NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventId, _processor.LotID, infEventoXml);
                    continue;
                }

                var infEventoXmlTagSeek = xmlM.TagSeek(infEventoXml, "cStat");
                // int.Parse throws if cStat is missing or not numeric; that ends the method before
                // any queued database step is applied.
                int cStat = int.Parse(infEventoXmlTagSeek);

                var message = HelperXml.GetDynamicMessage(new JalvaTec.eFormsMessages.NFeSendFactory(), cStat, "", infEventoXml);

                _log.DebugFormat("Evento de Cancelamento de Registro de Saída NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventId, _processor.LotID, cStat, message);

                // Autorizado o uso
                if (cStat == 113 || cStat == 135)
                {
                    // Only codes 113 and 135 take this branch; every other cStat goes to the
                    // rejection branch.
                    _log.DebugFormat("Evento de Cancelamento de Registro de Saída NFe: {0} - lote: {1} - RECEBIDO", eventId, _processor.LotID);

                    // The reply element is stored as the authorization XML of this event.
                    process.eAutXml = infEventoXml;

                    // Combines the sent event XML and the reply into the processed XML, using the
                    // events layout version from the connection.
                    var b2bProcessXML = B2BService.B2BHelper.GetXmlCancCheckoutB2BNFe(process.eXml, infEventoXml, _connection.CabEvents);

                    SaveProcEvent(listXmlFiles, process, b2bProcessXML);

                    var b2bProcess = UpdateProcess(sameTransactionMethods, process);

                    JalvaTec.eForms.Services.Business.B2BService.B2BHelper.CreateB2BProcess(process.eXml, process.AddDataXml, b2bProcess, true, sameTransactionMethods, _log);

                    // Documents with TransferDocumentDontInsertInCold get no cold-storage process,
                    // so nothing for them is added to processesList.
                    var ignoreColdInsertProcess = process.LogDocumentService.HasStatus(process.LogDocID, LogDocumentStatusEnum.TransferDocumentDontInsertInCold);

                    if (!ignoreColdInsertProcess)
                        CreateColdEventProcess(b2bProcessXML, process, sameTransactionMethods, processesList);

                    // Confirmando os processos que estão aguardando confirmação
                    List<long> idProcessList = _processor.ProcessService.GetProcessIdList(process.LogDocID, NewProcessStatus.WaitingConfirm,
                                ProcessorEnum.EntryERPIntegrationProc,
                                ProcessorEnum.EntryIntegrationEventAsProcCanc,
                                ProcessorEnum.EntryIntegrationEvent);

                    foreach (long processId in idProcessList)
                    {
                        // Ids below 0 are skipped. Each status is read again, so only processes
                        // still in WaitingConfirm are moved to NotProcessed.
                        if (processId > -1)
                        {
                            NewProcessStatus newProcessStatus = _processor.ProcessService.GetProcessStatus(processId);
                            if (newProcessStatus == NewProcessStatus.WaitingConfirm)
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processId, NewProcessStatus.NotProcessed));
                        }
                    }

                    // An IntegrationCancCheckout integration process is created on acceptance, on
                    // rejection and for missing replies alike.
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(process, ProcessorEnum.IntegrationCancCheckout, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

                    MessagesManager.AddLogStatus(process.ProcessID, process.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    // The nProt value is stored as the protocol of the accepted event.
                    var infprotCStat = xmlM.TagSeek(infEventoXml, "nProt");

                    // Records cStat, the registration date from the reply and the protocol on the
                    // event row.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, process.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), infprotCStat));

                    MessagesManager.InsertLogMessage(processor, JalvaTec.eFormsMessages.MessageFactoryType.JalvaTec, JalvaTec.eFormsMessages.StatusMessages.Sucesso, JalvaTec.eFormsMessages.MessageType.Error, cStat, message);
                }
                else
                {

                    _log.DebugFormat("Evento de Cancelamento de Registro de Saída NFe: {0} - lote: {1} - REJEITADO", eventId, _processor.LotID);


                    // Builds the rejection text from cStat and the message read above.
                    string rejectionMsg = HelperXml.GetDynamicMessage(new JalvaTec.eFormsMessages.NFeSendFactory(), cStat, message);

                    // CSTAT não autorizado
                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedEvent, JalvaTec.eFormsMessages.MessageFactoryType.JalvaTec, JalvaTec.eFormsMessages.StatusMessages.Erro, cStat, sameTransactionMethods, rejectionMsg, JalvaTec.eFormsMessages.MessageType.Error);

                    
                    // Gerando o processo de integração
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(process, ProcessorEnum.IntegrationCancCheckout, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                    
                    
                    
                    
                    // Rejected events are updated with cStat and date but no protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, process.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));
                }
                // Both branches finalize the document and then check whether this cStat qualifies
                // for automatic reprocessing.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, process.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                HelperXml.VerifyProcessForAutoReprocess(process.ProcessID, cStat, process.LogDocID, false, _log, _processor.TorrelioJob.kind);

            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de Cancelamento de Registro de Saída NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Second pass over every sent id. Any id not seen in the reply is rejected with code
            // 999, gets an integration process and has its document finalized.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Cancelamento de Registro de Saída NFe {0} não estava presente no retorno do lote", key);

                    var processor = _processor.DicProcessors[key];

                    MessagesManager.AddLogMessageAndStatus(
                        processor,
                        LogDocumentStatusEnum.RejectedEvent,
                        JalvaTec.eFormsMessages.Messages.GetStatusSefazDesc,
                        JalvaTec.eFormsMessages.StatusMessages.Erro,
                        999,
                        sameTransactionMethods
                    );
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationCancCheckout, sameTransactionMethods, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
                    // The registration date is read from the whole reply, since no per-event
                    // element exists for this event.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(
                        DAOMethod.UpdateEvent,
                        processor.ProcessorData.EventID,
                        999,
                        EventsHelper.GetDHRegEvento(xmlReturned),
                        null
                    ));

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    
                    MessagesManager.InsertLogMessage(processor, JalvaTec.eFormsMessages.MessageFactoryType.JalvaTec, JalvaTec.eFormsMessages.StatusMessages.Erro, JalvaTec.eFormsMessages.MessageType.Error, 999);
                    
                }
            });

            // The lot is marked Sent in the same batch as the event steps.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // The single point where every queued step of the lot is applied.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Files are written only after the database steps have been applied.
            Repository.WriteFiles(listXmlFiles);

            // Enfileiramento dos processos gerados
            processesList.Keys.ToList().ForEach(processorVO =>
            {
                processorVO.ProcessID = processesList[processorVO].ProcessID;
                processorVO.ProcessDataID = processesList[processorVO].ProcessDataID;
                IProcessor processor = ProcessorFactory.Instance.CreateProcessor(processesList[processorVO].ProcessorType, processorVO);
                if (processorVO is FormsProcessorVO)
                    FormsLotManager.Instance.EnqueueProcessor(processor);
                else
                    _processor.QueueManager.ColdQueue.Enqueue(processor);
            });

            _log.DebugFormat("Lote de eventos de Registro NFe: {0} atualizado no banco de dados", _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());

            _log.DebugFormat("Lote de eventos de Cancelamento de Registro de Saída NFe: {0} atualizado no banco de dados", _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Monta o Id do evento a partir da chave da NF-e presente no retorno.
        /// </summary>
        /// <param name="infEventoXml"></param>
        /// <returns></returns>
        private string GetEventIdAttribute(string infEventoXml)
        {
            try
            {
                // Any failure here, such as malformed XML, is caught and yields an empty string.
                var doc = System.Xml.Linq.XDocument.Parse(infEventoXml);
                var cEventoForCheck = "700710";
                var chNFe = doc.FindElement("chNFe").ValueOrDefault().RemoveDocumentKeyPrefix();
                var nSeqEvento = "0";

                // The id is "ID" + 700710 + key + a two-digit sequence, and the sequence is always
                // 0. Example: key 123 gives ID70071012300.
                return "ID" + cEventoForCheck + chNFe + nSeqEvento.PadLeft(2, '0');
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get Processor Name
        /// </summary>
        public override string Name
        {
            get
            {
                return "NFeCancCheckout";
            }
        }

        #region AbstractMethodsImplementation

        public override string Code
        {
            get
            {
                // The same event code that GetEventIdAttribute puts into rebuilt ids.
                return "700710";
            }
        }

        protected override string GetSchemaFilePath()
        {
            // Example: CabEvents X and CabCancelCheckout Y give ConnectorFolder +
            // \schemas\Checkout\X\cancRegSaida_vY.xsd.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\Checkout\" + _connection.CabEvents + @"\cancRegSaida_v" + _connection.CabCancelCheckout + ".xsd";
        }

        protected override JalvaTec.eFormsMessages.Messages GetSendingEventMessage()
        {
            return JalvaTec.eFormsMessages.Messages.NFeCancCheckout;
        }

        #endregion

    }
}
