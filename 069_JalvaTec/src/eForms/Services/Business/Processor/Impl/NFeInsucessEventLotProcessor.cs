/*
 * Handles the XML returned for a lot of delivery-failure (Insucesso na Entrega) NF-e events.
 * ProcessReturn parses every retEvento and matches its infEvento Id against the lot's
 * DicProcessors. Each match is recorded as either accepted or rejected. Events in IdentifyList
 * that got no reply are then recorded with code 999. Database work is only queued in
 * sameTransactionMethods and run in one InvokeDAOMethods call near the end. After that call, cold
 * processes are enqueued, repository files are written and the XML loaded at the start is
 * released.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.FSDA;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeInsucessEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name
        {
            get { return "Insucesso na Entrega da NF-e"; }
        }

        public override string Code
        {
            get { return "110192"; }
        }

        public NFeInsucessEventLotProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        /// <summary>
        /// Builds the validation schema path from the connection's CabEvents value, which is used
        /// both as a folder name and as the file suffix; with CabEvents "X" it gives
        /// ConnectorFolder\schemas\NFeEventoInsucesso\X\envEventoInsucessoNFe_vX.xsd.
        /// </summary>
        protected override string GetSchemaFilePath()
        {
            return RegConfig.Instance.ConnectorFolder + @"\schemas\NFeEventoInsucesso\" + _connection.CabEvents + @"\envEventoInsucessoNFe_v" +
                    _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.out_EventInsucessNFe;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML of every event processor in the lot; it is paired with the FreeMemory
            // call at the end of this method.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            // Cold event processes created during the loop, keyed by processor data; they only
            // become queued processors after the database calls have run.
            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();

            // Ids of the events answered in the reply, used after the loop to find sent events
            // that got no answer.
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Insucesso na Entrega da NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);
            var doc = XDocument.Parse(xmlReturned);
            var retEvents = doc.FindElements("retEvento");

            foreach (var retEvent in retEvents)
            {
                //Obtenção das informações do lote
                var infEventoElement = retEvent.FindChild("infEvento");
                // Compact serialization of infEvento; this same string is used to read the Id, is
                // stored as eAutXml and is merged into the B2B event XML.
                string infEvento = infEventoElement.ToString(SaveOptions.DisableFormatting);
                var eventIdAttr = EventsHelper.GetEventIdAttribute(infEvento);
                IProcessor eventProcessor;
                EventProcessorVO evtProcessor;
                // A reply whose Id is not one of this lot's processors is only logged and skipped,
                // so it gets no status, no Finalized mark and does not count as returned.
                if (_processor.DicProcessors.ContainsKey(eventIdAttr))
                {
                    eventProcessor = _processor.DicProcessors[eventIdAttr];
                    evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                    returnedEventIds.Add(eventIdAttr);
                }
                else
                {
                    _log.DebugFormat("Evento de Insucesso na Entrega da NFe: {0} - Lote: {1} - não consta na lista de processos. Retorno: {2}", eventIdAttr,
                    _processor.LotID, infEvento);
                    continue;
                }

                //Extração da mensagem de retorno e do status cStat do retorno 
                var cStat = int.Parse(infEventoElement.FindChild("cStat").ValueOrDefault());
                var xMotivo = infEventoElement.FindChild("xMotivo").ValueOrDefault();
                _log.DebugFormat("Evento de Insucesso na Entrega da NFe: {0} - Lote: {1} - CSTAT: {2} - Motivo: {3}", eventIdAttr,
                    _processor.LotID, cStat, xMotivo);

                // Only cStat 135 and 136 take the accepted path; every other value, including
                // unknown ones, is handled as a rejection.
                if (cStat.IsIn(135, 136)) //Evento registrado e vinculado à NF-e
                {
                    _log.DebugFormat("Evento de Insucesso na Entrega da NFe: {0} - Lote: {1} - RECEBIDO", eventIdAttr,
                    _processor.LotID);

                    // The reply is kept as eAutXml and combined with the sent event XML (eXml)
                    // into the event document that is saved and used for the cold process.
                    evtProcessor.eAutXml = infEvento;
                    string xmlEvent = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEvento, _connection.CabEvents);
                    SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlEvent);

                    // UpdateProcess queues the process update and returns the process record used
                    // by the print-blocker and B2B calls that follow.
                    NewProcessVO postProcessVO = UpdateProcess(sameTransactionMethods, evtProcessor);
                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(postProcessVO.JobID, postProcessVO);
                    B2BHelper.CreateB2BProcess(evtProcessor.eXml, evtProcessor.AddDataXml, postProcessVO, true, sameTransactionMethods, _log);

                    CreateColdEventProcess(xmlEvent, evtProcessor, sameTransactionMethods, coldProcessDictionary);

                    // Two statuses are queued in this order: EventAuthorized, then Insuccess
                    // carrying the cStat.
                    MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
                    MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Insuccess, cStat, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    // Stores cStat, the registration time read from infEvento and the protocol
                    // number nProt on the event row.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat,
                        EventsHelper.GetDHRegEvento(infEvento), infEventoElement.FindChild("nProt").ValueOrDefault()));
                    MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Sucesso, MessageType.Done, cStat, null);
                    SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, xmlEvent);
                }
                else //rejeição
                {
                    _log.DebugFormat("Evento de Insucesso na Entrega da NFe: {0} - Lote: {1} - REJEITADO", eventIdAttr,
                    _processor.LotID);

                    // In a central environment a rejection only gets the RejectedEvent status;
                    // otherwise it gets Rejected plus SpecificCStatForIntegration, and an ERP
                    // integration process is queued.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID,
                            LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.Geral);
                    else
                    {
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID,
                            LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.Geral);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID,
                            LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);

                        ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    // The rejection text is built from cStat and xMotivo through the NFe send
                    // message factory.
                    string messageDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);
                    MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Rejected, MessageType.Done,
                    cStat, messageDescription);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat,
                        EventsHelper.GetDHRegEvento(infEvento), null));
                }
                // Runs for both outcomes, so every matched event's log document ends as Finalized;
                // skipped replies never reach this line.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de Insucesso na Entrega da NFe do lote: {1}", _processor.IdentifyList.Count,
                _processor.LotID);
            // Sent events absent from the reply are recorded as rejected with code 999, using the
            // same central/non-central split as rejections. Their registration time is read from
            // the whole returned XML because they have no infEvento.
            _processor.IdentifyList.ForEach(key => {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Insucesso na Entrega da NFe {0} não estava presente no retorno do lote", key);
                    // The indexer throws if a listed key has no processor in DicProcessors.
                    var eventProcessor = _processor.DicProcessors[key];
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(eventProcessor, Messages.in_LotResultNotPresent, StatusMessages.Rejected, sameTransactionMethods, MessageType.Done);
                        MessagesManager.AddLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Rejected, 999, sameTransactionMethods, MessageType.Done);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.in_LotResultNotPresent,
                        StatusMessages.Rejected, 999, sameTransactionMethods);

                        ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                        MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Rejected, MessageType.Done, 999, null);
                    }
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999,
                        EventsHelper.GetDHRegEvento(xmlReturned), null));
                }
            });

            //Grava o tempo de envio do lote no banco de dados
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Runs all queued database operations in one call; if it throws, the cold queue, the
            // repository writes and the memory release below are not reached.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            // Process ids are copied from the NewProcessVO entries only after the queued calls
            // have run. Each processor is then built from its stored ProcessorType and put on the
            // cold queue.
            foreach (var processorVO in coldProcessDictionary.Keys)
            {
                processorVO.ProcessID = coldProcessDictionary[processorVO].ProcessID;
                processorVO.ProcessDataID = coldProcessDictionary[processorVO].ProcessDataID;
                var processor = ProcessorFactory.Instance.CreateProcessor(coldProcessDictionary[processorVO].ProcessorType, processorVO);
                _processor.QueueManager.ColdQueue.Enqueue(processor);
            }
            // Repository files for the accepted events are written last, after the database
            // update.
            Repository.WriteFiles(writeRepositoryFilesMethods);
            _log.DebugFormat("Lote de eventos de Insucesso na Entrega da NFe: {0} atualizado no banco de dados", _processor.LotID);
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Given a cStat that applies to the lot as a whole, logs one Rejected message with that
        /// cStat for every event in IdentifyList; no statuses or event rows are changed here.
        /// </summary>
        protected override void InsertToleratedCStatMessage(int cStat)
        {
            _processor.IdentifyList.ForEach(key => {
                var eventProcessor = _processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Geral, StatusMessages.Rejected, cStat);
            });
        }

    }
}
