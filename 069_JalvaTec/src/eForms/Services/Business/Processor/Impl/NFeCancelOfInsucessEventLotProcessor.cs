/*
 * Processes the reply to a lot of NF-e cancellation-of-delivery-failure events, supplying the base
 * lot processor with the event code, schema path and sending message through the overrides here.
 * ProcessReturn parses each retEvento in the reply and matches it by event ID to a processor in
 * DicProcessors. An event with cStat 135 or 136 takes the accepted path, and any other value takes
 * the rejected path. Entries of IdentifyList that got no reply are recorded with status 999. All
 * status changes, event updates and the lot status go into one DAO list committed in a single
 * call, followed by cold-queue enqueueing and proc-file writing.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeCancelOfInsucessEventLotProcessor : AbstractNFeEventLotProcessor
    {
        /// <summary>
        /// Nome do objeto
        /// </summary>
        public override string Name { get { return "Cancelamento do Insucesso na Entrega da NF-e"; } }

        /// <summary>
        /// Codigo do evento na SEFAZ
        /// </summary>
        public override string Code
        {
            // A constant event code returned to the base lot processor.
            get { return "110193"; }
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="processorVO">VO do processador</param>
        public NFeCancelOfInsucessEventLotProcessor(ProcessorVO processorVO)
            : base(processorVO) { }

        protected override string GetSchemaFilePath()
        {
            // The CabEvents version appears twice, as a subfolder and in the file name; for
            // example, CabEvents "1.00" gives
            // ...\schemas\NFeEventoInsucesso\1.00\envEventoCancInsucessoNFe_v1.00.xsd under the
            // connector folder.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\NFeEventoInsucesso\" + _connection.CabEvents + @"\envEventoCancInsucessoNFe_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            // The message the base lot flow uses when sending this event type.
            return Messages.eFormsEventoCancInscuesso;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Fills the XML documents of every processor in the lot before the loop reads their
            // eXml and AddDataXml.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Holds the processes created by CreateColdEventProcess, keyed by VO; they are turned
            // into processors only after the commit.
            IDictionary<ProcessorVO, NewProcessVO> processorsToEnqueue = new Dictionary<ProcessorVO, NewProcessVO>();
            // The single transaction for the whole lot: event updates, statuses, integration
            // processes and the lot status are all committed together below.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Proc-file writes are collected here and run only after the database commit.
            List<MethodInvocationItem> filesProcInvocationItem = new List<MethodInvocationItem>();
            // Records which lot events got a reply, so the missing ones can be found after the
            // loop.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Cancelamento do Insucesso na Entrega NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);
            IEnumerable<XElement> retEventosXml = XDocument.Parse(xmlReturned).FindElements("retEvento");

            // Varrendo os retornos dos eventos de cancelamento do Insucesso na Entrega para tratar os status e datas
            foreach (var retEvento in retEventosXml)
            {
                XElement infEventoXml = retEvento.FindChild("infEvento");

                // The infEvento is serialized without formatting; this string supplies the event
                // ID, becomes eAutXml and feeds the B2B XML.
                string xmlRetEvento = infEventoXml.ToString(SaveOptions.DisableFormatting);
                string eventID = EventsHelper.GetEventIdAttribute(xmlRetEvento);

                JalvaTec.Services.Business.Processor.Core.IProcessor processorInIdentifyList;
                EventProcessorVO eventProcessor;

                if (_processor.DicProcessors.ContainsKey(eventID))  // Nao precisa comparar por periodo, pois o evento sempre possui detinfEvento = 1 e so tem um registrado por documento.
                {
                    processorInIdentifyList = _processor.DicProcessors[eventID];
                    eventProcessor = (EventProcessorVO)processorInIdentifyList.ProcessorData;

                    // Only matched IDs are recorded, so a reply for an unknown event cannot hide a
                    // missing one.
                    returnedEventIds.Add(eventID);
                }
                else
                {
                    _log.DebugFormat("Evento de Cancelamento do Insucesso na Entrega NFe: {0} - Lote: {1} - não consta na lista de processos. Retorno: {2}", eventID, _processor.LotID, xmlRetEvento);
                    // A reply for an event outside the lot is only logged; no database change is
                    // made for it.
                    continue;
                }

                // Int32.Parse throws if the cStat text is absent or not an integer, which aborts
                // the whole lot before anything is committed.
                int cStat = Int32.Parse(infEventoXml.FindChild("cStat").ValueOrDefault());
                string xMotivo = infEventoXml.FindChild("xMotivo").ValueOrDefault();

                _log.DebugFormat("Evento de Cancelamento do Insucesso na Entrega NFe: {0} - Lote: {1} - CSTAT: {2} - Motivo: {3}", eventID, _processor.LotID, cStat, xMotivo);

                NewProcessVO process = eventProcessor.ProcessService.GetProcess(eventProcessor.ProcessID);                

                // Both 135 and 136 take the accepted path; any other cStat is treated as rejected.
                // Either way, the document is then finalized after the branch.
                if (cStat.IsIn(135, 136))
                {
                    _log.DebugFormat("Evento de Cancelamento do Insucesso na Entrega NFe: {0} - Lote: {1} - RECEBIDO", eventID, _processor.LotID);

                    // Stores the reply infEvento on the event processor as its authorization XML.
                    eventProcessor.eAutXml = xmlRetEvento;

                    // Builds the B2B XML by combining the sent event XML with the reply, for the
                    // lot's CabEvents version.
                    string xmlB2B = B2BHelper.GetXmlEventB2BNFe(eventProcessor.eXml, xmlRetEvento, _connection.CabEvents);

                    SaveProcEvent(filesProcInvocationItem, eventProcessor, xmlB2B);

                    // UpdateProcess adds its changes to the shared list and returns the original
                    // process, whose JobID and data feed the FSDA, B2B and cold-process calls that
                    // follow.
                    NewProcessVO originalProcess = UpdateProcess(sameTransactionMethods, eventProcessor);

                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(originalProcess.JobID, originalProcess);  // eForms-504

                    // Criando o processo de integração com B2B
                    B2BHelper.CreateB2BProcess(eventProcessor.eXml, eventProcessor.AddDataXml, originalProcess, true, sameTransactionMethods, _log);

                    // Adds a cold event process to processorsToEnqueue, so it is queued only after
                    // the commit.
                    CreateColdEventProcess(xmlB2B, eventProcessor, sameTransactionMethods, processorsToEnqueue);

                    // An accepted event gets two statuses on the document: EventAuthorized, then
                    // CancelInsuccess with the cStat.
                    MessagesManager.AddLogStatus(processorInIdentifyList.ProcessorData.ProcessID, processorInIdentifyList.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
                    MessagesManager.AddLogStatus(processorInIdentifyList.ProcessorData.ProcessID, processorInIdentifyList.ProcessorData.LogDocID, LogDocumentStatusEnum.CancelInsuccess, cStat, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(eventProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    // Saves the cStat, the registration time from the reply and the protocol
                    // number; the rejected path saves the same fields with a null protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(xmlRetEvento), infEventoXml.FindChild("nProt").ValueOrDefault()));
                    MessagesManager.InsertLogMessage(processorInIdentifyList, MessageFactoryType.Cstat, StatusMessages.Sucesso, MessageType.Provider, cStat);

                    SaveProcEvent(filesProcInvocationItem, eventProcessor, xmlB2B);
                }                
                else
                {
                    _log.DebugFormat("Evento de Cancelamento do Insucesso na Entrega NFe: {0} - Lote: {1} - REJEITADO", eventID, _processor.LotID);

                    #region eManager
                    // The central environment records only a RejectedEvent status. Elsewhere the
                    // code records Rejected and SpecificCStatForIntegration and creates an ERP
                    // integration process.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(processorInIdentifyList.ProcessorData.ProcessID, processorInIdentifyList.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.Cstat);
                    else
                    {
                        MessagesManager.AddLogStatus(processorInIdentifyList.ProcessorData.ProcessID, processorInIdentifyList.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.Cstat);
                        MessagesManager.AddLogStatus(processorInIdentifyList.ProcessorData.ProcessID, processorInIdentifyList.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);

                        ERPManager.CreateIntegrationProcess(processorInIdentifyList.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }
                    #endregion

                    // Builds the error text from the cStat and xMotivo of the reply for the log
                    // message.
                    string message = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null);
                    MessagesManager.InsertLogMessage(processorInIdentifyList, MessageFactoryType.Cstat, StatusMessages.Erro, MessageType.Provider, cStat, message);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(xmlRetEvento), null));
                }

                // Finalizando processamento                
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processorInIdentifyList.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de Cancelamento do Insucesso na Entrega NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            #region Tratativa para eventos com status 999 do retorno do Lote
            // Each lot event with no retEvento in the reply is treated as rejected with status
            // 999.
            _processor.IdentifyList.ForEach(delegate(string key)
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Cancelamento do Insucesso na Entrega NFe {0} não estava presente no retorno do lote", key);
                    JalvaTec.Services.Business.Processor.Core.IProcessor processorInIdentifyList = _processor.DicProcessors[key];

                    #region eManager - Status 999 estava sendo adicionado na SPECIFIC_STATUS.. ao inves de ser 'Rejected'
                    // As in the rejected path, the central environment records a RejectedEvent
                    // status; elsewhere a specific-cStat status and an ERP integration process are
                    // created.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(processorInIdentifyList, Messages.eFormsRetornoLoteCancInsucessoVazio, StatusMessages.Erro, sameTransactionMethods, MessageType.Provider);
                        MessagesManager.AddLogMessage(processorInIdentifyList, MessageFactoryType.Cstat, StatusMessages.Erro, 999, sameTransactionMethods, MessageType.Provider);
                        MessagesManager.AddLogStatus(processorInIdentifyList.ProcessorData.ProcessID, processorInIdentifyList.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(processorInIdentifyList, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.eFormsRetornoLoteCancInsucessoVazio, StatusMessages.Erro, 999, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(processorInIdentifyList.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                        MessagesManager.InsertLogMessage(processorInIdentifyList, MessageFactoryType.Cstat, StatusMessages.Erro, MessageType.Provider, 999);
                    }
                    #endregion

                    // With no infEvento available, the registration time is read from the whole
                    // lot reply.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                                                                               processorInIdentifyList.ProcessorData.EventID,
                                                                               999,
                                                                               EventsHelper.GetDHRegEvento(xmlReturned),
                                                                               null));
                }
            });
            #endregion

            // Marking the lot Sent goes into the same list, so the lot and its events are
            // committed together.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Runs the single commit for everything gathered in the loops above.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // After the commit, each VO takes the ProcessID and ProcessDataID of its created
            // process, and a processor of that process's type is built and put on the cold queue.
            foreach (ProcessorVO prc in processorsToEnqueue.Keys)
            {
                prc.ProcessID = processorsToEnqueue[prc].ProcessID;
                prc.ProcessDataID = processorsToEnqueue[prc].ProcessDataID;
                JalvaTec.Services.Business.Processor.Core.IProcessor pro = ProcessorFactory.Instance.CreateProcessor(processorsToEnqueue[prc].ProcessorType, prc);
                _processor.QueueManager.ColdQueue.Enqueue(pro);
            }

            // Files are written last, so a failed commit leaves no proc files written.
            Repository.WriteFiles(filesProcInvocationItem);

            _log.DebugFormat("Lote de eventos de Cancelamento do Insucesso na Entrega NFe: {0} atualizado no banco de dados", _processor.LotID);

            #region OTIMIZAÇÃO DE MEMÓRIA
            // Releases the XML held by the lot processors once the reply has been handled.
            JalvaTec.Services.Util.HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
            #endregion
        }

        /// <summary>
        /// Adiciona a mensagem de CStat toleradas para cada processo do lote
        /// </summary>
        /// <param name="cStat"></param>
        protected override void InsertToleratedCStatMessage(int cStat)
        {
            // Adds the tolerated cStat as an error message to every event in IdentifyList; no
            // status or DAO list is touched.
            _processor.IdentifyList.ForEach(delegate(string key)
            {
                JalvaTec.Services.Business.Processor.Core.IProcessor processorInIdentifyList = _processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(processorInIdentifyList, MessageFactoryType.Cstat, StatusMessages.Erro, cStat);
            });
        }
    }
}
