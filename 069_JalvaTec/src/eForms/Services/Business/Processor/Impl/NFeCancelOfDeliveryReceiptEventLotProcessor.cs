/*
 * Handles the reply to a sent lot of delivery-receipt cancellation events for NF-e. ProcessReturn
 * reads every retEvento and uses the Id attribute of its infEvento to find the matching processor
 * in _processor.DicProcessors. For cStat 135 or 136 it records the authorization, the B2B process,
 * the cold process and the ERP integration; any other cStat is recorded as a rejection. Events
 * listed in IdentifyList but not matched in the reply get cStat 999. All database changes,
 * including the lot status, are collected in one list and run by a single InvokeDAOMethods call.
 * Only after that call are the cold processors enqueued and the repository files written.
 */
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.Util;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Process;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Adds no state of its own: it overrides the schema path, the sending message, the reply
    /// handling and the tolerated-cStat message of AbstractNFeEventLotProcessor, and works on the
    /// inherited _processor, _connection and _log.
    /// </summary>
    internal class NFeCancelOfDeliveryReceiptEventLotProcessor : AbstractNFeEventLotProcessor
    {
        #region Properties

        public override string Name => "Cancelamento do Comprovante de Entrega da NF-e";

        public override string Code => "110131";

        #endregion

        #region Constructor

        public NFeCancelOfDeliveryReceiptEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// The CabEvents version appears twice, as a folder and in the file name. With CabEvents
        /// "1.00" the path ends in schemas\NFeEventoEntrega\1.00\envEventoCancEntregaNFe_v1.00.xsd.
        /// </summary>
        protected override string GetSchemaFilePath()
        {
            return $@"{RegConfig.Instance.ConnectorFolder}\schemas\NFeEventoEntrega\{_connection.CabEvents}\envEventoCancEntregaNFe_v{_connection.CabEvents}.xsd";
        }

        protected override eFormsMessages.Messages GetSendingEventMessage()
        {
            return eFormsMessages.Messages.EnvelopeEventoSuccessfullyCreated; // 361
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Runs before the loop, which reads eXml and AddDataXml from these event processors.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Maps each cold-process ProcessorVO to the process record created for it; the entries
            // become queued processors only after the database calls have run.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();

            // Every database change for the lot goes into this list and is executed together near
            // the end, so nothing is written while the reply is still being walked.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // File writes queued by SaveProcEvent, flushed by Repository.WriteFiles after the
            // database calls.
            List<MethodInvocationItem> writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            // Ids matched to a processor in the loop; any IdentifyList key absent from this list
            // is treated as missing from the reply.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Cancelamento do Comprovante de Entrega NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // A reply with no retEvento gives no iterations, so every event of the lot falls to
            // the missing-event handling after the loop.
            IEnumerable<XElement> xElements = XDocument.Parse(xmlReturned).FindElements("retEvento");

            foreach (XElement retEvento in xElements)
            {
                XElement infEventoXml = retEvento.FindChild("infEvento");

                string infEventoXmlSt = infEventoXml.ToString(SaveOptions.DisableFormatting);

                // The Id attribute of infEvento is the key into DicProcessors.
                string eventIdAttr = EventsHelper.GetEventIdAttribute(infEventoXmlSt);

                IProcessor eventProcessor;
                EventProcessorVO evtProcessor;
                // A reply entry with an unknown Id is only logged and skipped: it changes nothing
                // and is not counted as returned.
                if (_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    eventProcessor = _processor.DicProcessors[eventIdAttr];
                    evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                    returnedEventIds.Add(eventIdAttr);
                }
                else
                {
                    _log.DebugFormat("Evento de Cancelamento do Comprovante de Entrega NFe: {0} - Lote: {1} - não consta na lista de processos. Retorno: {2}", eventIdAttr, _processor.LotID, infEventoXmlSt);
                    continue;
                }

                // int.Parse throws if the cStat text is not a number, which ends ProcessReturn
                // before InvokeDAOMethods, so none of the queued database calls for the lot runs.
                int cStat = int.Parse(infEventoXml.FindChild("cStat").ValueOrDefault());
                string xMotivo = infEventoXml.FindChild("xMotivo").ValueOrDefault();

                _log.DebugFormat("Evento de Cancelamento do Comprovante de Entrega NFe: {0} - Lote: {1} - CSTAT: {2} - Motivo: {3}", eventIdAttr, _processor.LotID, cStat, xMotivo);
                NewProcessVO processEvt = evtProcessor.ProcessService.GetProcess(evtProcessor.ProcessID);

                // Tratamento
                if (cStat.IsIn(135, 136))
                {
                    #region 135 - Evento registrado e evento vinculado a NF-e | 136 - Evento registrado, mas não vinculado a NF-e
                    _log.DebugFormat("Evento de Cancelamento do Comprovante de Entrega NFe: {0} - Lote: {1} - RECEBIDO", eventIdAttr, _processor.LotID);

                    // The returned infEvento becomes the event's authorization XML.
                    evtProcessor.eAutXml = infEventoXmlSt;

                    // Xml que será integrado ao B2B
                    string eventB2b = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXmlSt, _connection.CabEvents);

                    // Queues a repository write of the B2B event XML built from the sent event and
                    // its reply.
                    SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventB2b);

                    // Aualiza o processo do evento
                    NewProcessVO newProcessVOEvent = UpdateProcess(sameTransactionMethods, evtProcessor);

                    // Uses the JobID of the process record returned by UpdateProcess just above.
                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(newProcessVOEvent.JobID, newProcessVOEvent);

                    // Criando o processo de exportação para o B2B (Para mandar o envEvento e o retEvento)
                    B2BHelper.CreateB2BProcess(evtProcessor.eXml, evtProcessor.AddDataXml, newProcessVOEvent, true, sameTransactionMethods, _log);

                    // Criando o processo fervendo do Evento
                    CreateColdEventProcess(eventB2b, evtProcessor, sameTransactionMethods, coldProcessDictionary);

                    // Two status entries are added for the same log document, the generic event
                    // authorization and the cancellation status, both carrying cStat.
                    MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, cStat, sameTransactionMethods);
                    MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.CancelOfDeliveryReceipt, cStat, sameTransactionMethods);
                    ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    // Stores cStat, the registration date/time read from infEvento and the nProt
                    // protocol on the event row.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXmlSt), infEventoXml.FindChild("nProt").ValueOrDefault()));

                    MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Sucesso, eFormsMessages.MessageType.Processing, cStat);
                    SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventB2b);
                    #endregion
                }
                else
                {
                    #region 331 - Rejeição: Número do lote de eventos maior que o maior lote já recebido | 539 - Rejeição: CNPJ-Base+Tipo do Certificado Digital difere das demais NF-e do mesmo evento | 573 - Rejeição: Duplicidade de evento | 217 - Rejeição: NF-e não consta na base de dados da SEFAZ
                    _log.DebugFormat("Evento de Cancelamento do Comprovante de Entrega NFe: {0} - Lote: {1} - REJEITADO", eventIdAttr, _processor.LotID);

                    // In a central environment only the RejectedEvent status is recorded.
                    // Otherwise the rejection is recorded with a SpecificCStatForIntegration
                    // status and an ERP integration process.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.Cstat);
                    else
                    {
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.Cstat);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                    }

                    // Builds the rejection text from cStat and the returned xMotivo for the log
                    // message below.
                    string dynamicMessage = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);
                    MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Rejected, eFormsMessages.MessageType.Processing, cStat, dynamicMessage);

                    // A rejected event keeps its cStat and registration date/time but gets no
                    // protocol number.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXmlSt), null));
                    #endregion
                }

                // Atualiza situação Log Documento
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de Cancelamento do Comprovante de Entrega NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Each IdentifyList key not matched in the loop is given cStat 999. Unlike matched
            // events, no SetDocumentStatus Finalized call is queued for these events.
            _processor.IdentifyList.ForEach(key => 
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Cancelamento do Comprovante de Entrega NFe {0} não estava presente no retorno do lote", key);
                    // Expects each IdentifyList key to be in DicProcessors; the indexer throws
                    // KeyNotFoundException otherwise.
                    IProcessor eventProcessor = _processor.DicProcessors[key];

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                   {
                        MessagesManager.AddLogMessage(eventProcessor, Messages.XmlNotExist, StatusMessages.Rejected, sameTransactionMethods);
                        MessagesManager.AddLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Rejected, 999, sameTransactionMethods);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                   }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.XmlNotExist, StatusMessages.Rejected, 999, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Rejected, eFormsMessages.MessageType.Processing, 999);
                    }

                    // There is no infEvento for this event, so the registration date/time is read
                    // from the whole reply.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                }
            });

            // Atualizando o status do lote como enviado, e colocando a data/hora atual
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Runs every queued database call together, including the lot status set just above.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Runs only after InvokeDAOMethods. Each ProcessorVO takes the process and
            // process-data IDs from its record, and a processor of that record's ProcessorType is
            // then created and put on the cold queue.
            foreach (ProcessorVO coldProcessor in coldProcessDictionary.Keys)
            {
                coldProcessor.ProcessID = coldProcessDictionary[coldProcessor].ProcessID;
                coldProcessor.ProcessDataID = coldProcessDictionary[coldProcessor].ProcessDataID;
                IProcessor coldQueueProcessor = ProcessorFactory.Instance.CreateProcessor(coldProcessDictionary[coldProcessor].ProcessorType, coldProcessor);
                _processor.QueueManager.ColdQueue.Enqueue(coldQueueProcessor);
            }

            // Escreve os arquivos do repositório
            Repository.WriteFiles(writeRepositoryFilesMethods);

            _log.DebugFormat("Lote de eventos de Cancelamento do Comprovante de Entrega NFe: {0} atualizado no banco de dados", _processor.LotID);

            // Zerando o processor da memória
            HelperXml.FreeMemory(new List<IProcessor>(_processor.DicProcessors.Values));
        }

        /// <summary>
        /// Logs a rejection message with the given cStat for every event of the lot.
        /// </summary>
        protected override void InsertToleratedCStatMessage(int cStat)
        {
            _processor.IdentifyList.ForEach(key =>
            {
                var confirmOperationProcessor = _processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(confirmOperationProcessor, eFormsMessages.MessageFactoryType.Cstat, StatusMessages.Rejected, cStat);
            });
        }
        #endregion
    }
}
