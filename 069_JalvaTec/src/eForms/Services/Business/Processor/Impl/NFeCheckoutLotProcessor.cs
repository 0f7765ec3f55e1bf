/*
 * Handles the reply to a sent lot of checkout (event 700700) records. Each retRegSaida entry is
 * turned into an event Id by GetEventIdAttribute and matched to the lot's event processors; a 573
 * status first goes through ConsultDuplicateEvent. Only cStat 135 is handled as accepted, and the
 * rejection steps depend on whether the central environment is on. Lot members missing from the
 * reply get status 999. All DB changes are run in one batch, then repository files are written and
 * cold processes are built and queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System.Xml.Linq;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Supplies the name, code, schema path and sending message the base lot processor asks for,
    /// and handles the reply for checkout event 700700.
    /// </summary>
    public class NFeCheckoutLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name => "Checkout";
        public override string Code => "700700";

        public NFeCheckoutLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        protected override string GetSchemaFilePath()
        {
            // The folder part uses CabEvents and the file suffix uses CabCheckout. With values A
            // and B this gives ConnectorFolder + \schemas\Checkout\A\enviRegSaida_vB.xsd.
            return RegConfig.Instance.ConnectorFolder + $"\\schemas\\Checkout\\{_connection.CabEvents}\\enviRegSaida_v{_connection.CabCheckout}.xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.CheckoutNFeLotSent;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var coldProcessDictionary = new Dictionary<ProcessorVO, NewProcessVO>();
            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            var returnedEventIds = new List<string>();
            _log.DebugFormat("Varrendo os {0} eventos de Registro NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);
            var xMan = new XmlManipulation();
            // Walks each retRegSaida element inside retEnvRegSaida; XMLResult gives the current
            // element's XML.
            xMan.ExecuteXMLReader(xmlReturned, "retEnvRegSaida", "retRegSaida", true);
            long logDocId = 0;
            while (xMan.Read())
            {
                var retCheckoutXml = xMan.XMLResult;

                // The key is built from this reply entry, in the same format as the
                // DicProcessors keys.
                var eventIdAttr = GetEventIdAttribute("chNFe", retCheckoutXml, _processor.eLotXml);

                IProcessor eventProcessor;
                EventProcessorVO evtProcessor;

                // A reply entry whose Id is not a key of DicProcessors is only logged and skipped,
                // so it gets no status and no DB update.
                if (_processor.DicProcessors.ContainsKey(eventIdAttr))
                {

                    eventProcessor = _processor.DicProcessors[eventIdAttr];
                    evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;

                    returnedEventIds.Add(eventIdAttr);
                    logDocId = eventProcessor.ProcessorData.LogDocID;
                }
                else
                {
                    _log.DebugFormat("Evento de Registro NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventIdAttr, _processor.LotID, retCheckoutXml);
                    continue;
                }

                // int.Parse throws if the cStat text is not an integer, and nothing in this method
                // catches it.
                var cStat = int.Parse(xMan.TagSeek(retCheckoutXml, "cStat"));

                // The text is built from the cStat and this reply entry with an empty motive. It
                // is used for the log line and, in the default case, as the message given to the
                // second GetDynamicMessage call.
                var message = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, "", retCheckoutXml, false);
                _log.DebugFormat("Evento de Registro NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventIdAttr, _processor.LotID, cStat, message);

                // For 573, ConsultDuplicateEvent may replace cStat and retCheckoutXml through ref,
                // so the switch below acts on the values it leaves.
                if (cStat == 573)
                {
                    ConsultDuplicateEvent(eventProcessor, eventIdAttr, ref cStat, ref retCheckoutXml, sameTransactionMethods);
                }
                switch (cStat)
                {
                    // Only 135 is handled as accepted; every other cStat, including any left by
                    // ConsultDuplicateEvent, goes to the default branch.
                    case 135:
                        _log.DebugFormat("Evento de Registro NFe: {0} - lote: {1} - RECEBIDO", eventIdAttr, _processor.LotID);

                        // eAutXml is set before the B2B document is built from the original event
                        // XML and this reply entry.
                        evtProcessor.eAutXml = retCheckoutXml;

                        var eventoB2B = B2BHelper.GetXmlCheckoutB2BNFe(evtProcessor.eXml, retCheckoutXml, _connection.CabCheckout);
                        SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, eventoB2B);

                        UpdateProcess(sameTransactionMethods, evtProcessor);

                        CreateColdEventProcess(eventoB2B, evtProcessor, sameTransactionMethods, coldProcessDictionary);

                        // InsertLogStatus takes no batch list, unlike the AddLogStatus calls, so
                        // this status is not part of sameTransactionMethods.
                        MessagesManager.InsertLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized);

                        ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventCheckout, sameTransactionMethods);

                        var dhRegEvento = xMan.TagSeek(retCheckoutXml, "nProt");
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(retCheckoutXml), dhRegEvento));
                        MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Native, StatusMessages.Sucesso, MessageType.Xml, cStat);

                        break;

                    default:
                        _log.DebugFormat("Evento de Registro NFe: {0} - lote: {1} - REJEITADO", eventIdAttr, _processor.LotID);

                        // In the central environment only a RejectedEvent status is queued.
                        // Otherwise two statuses are queued, SpecificCStatForIntegration and
                        // Rejected, together with an ERP integration process.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.Native);
                        else
                        {
                            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.Native);
                            ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        }

                        // The message built above is passed in as the motive of a second
                        // GetDynamicMessage call.
                        var rejectionMessageToLog = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, message);
                        MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Native, StatusMessages.Erro, MessageType.Xml, cStat, rejectionMessageToLog);
                        // A rejected event is updated with null in the slot the accepted path
                        // fills with nProt.
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(retCheckoutXml), null));
                        break;
                }

                // Every matched event is set to Finalized, whether it was accepted or rejected.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de Registro NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Runs after the loop, so returnedEventIds holds every matched Id. Each lot member not
            // found is treated as rejected with the fixed status 999.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Registro NFe {0} não estava presente no retorno do lote", key);
                    // The indexer is used without a ContainsKey check, so every IdentifyList key
                    // must also be a key of DicProcessors.
                    var eventProcessor = _processor.DicProcessors[key];

                    // The central environment logs two messages and a RejectedEvent status.
                    // Otherwise a combined message and status is queued with an integration
                    // process and a direct log message.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(eventProcessor, Messages.LotEventNotFound, StatusMessages.Erro, sameTransactionMethods, MessageType.Xml);
                        MessagesManager.AddLogMessage(eventProcessor, MessageFactoryType.Native, StatusMessages.Erro, 999, sameTransactionMethods, MessageType.Xml);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.LotEventNotFound, StatusMessages.Erro, 999, sameTransactionMethods);
                        var processorEnum = ProcessorEnum.IntegrationEventSpecificCStat;
                        ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, processorEnum, sameTransactionMethods);
                        MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.Native, StatusMessages.Erro, MessageType.Xml, 999);
                    }

                    // The missing event has no entry of its own, so the registration time is read
                    // from the whole reply; the event is then finalized like the matched ones.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                }
            });

            // The lot status change joins the same batch as the per-event changes.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Nothing above writes directly; every queued DAO item is run here in one call.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Repository files are written after the DB batch and before the cold processes are
            // queued.
            Repository.WriteFiles(writeRepositoryFilesMethods);

            // Each ProcessorVO takes ProcessID and ProcessDataID from the NewProcessVO paired with
            // it by CreateColdEventProcess, and the factory builds a processor of the recorded
            // type.
            foreach (var processorVO in coldProcessDictionary.Keys)
            {
                processorVO.ProcessID = coldProcessDictionary[processorVO].ProcessID;
                processorVO.ProcessDataID = coldProcessDictionary[processorVO].ProcessDataID;
                var coldProcessor = ProcessorFactory.Instance.CreateProcessor(coldProcessDictionary[processorVO].ProcessorType, processorVO);

                // Forms processor data goes to the FormsLotManager queue; any other processor data
                // goes to the cold queue.
                if (processorVO is FormsProcessorVO)
                    FormsLotManager.Instance.EnqueueProcessor(coldProcessor);
                else
                    _processor.QueueManager.ColdQueue.Enqueue(coldProcessor);
            }

            _log.DebugFormat("Lote de eventos de Registro NFe: {0} atualizado no banco de dados", _processor.LotID);

            // Releases the XML that FillXmlDocuments loaded at the start.
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        #region Auxiliary Methods
        /// <summary>
        /// Retorna o Id do evento
        /// </summary>
        /// <param name="xmlRetorno">Xml do retorno do evento</param>
        /// <param name="xmlLote">Xml do Lote que contém o evento</param>
        /// <param name="documentKeyTag">Nome da tag da chave do documento no lote</param>
        /// <returns>Id do evento</returns>
        public string GetEventIdAttribute(string documentKeyTag, string xmlRetorno, string xmlLote)
        {
            // Any exception while parsing or searching makes the method return an empty string,
            // which then goes through the usual DicProcessors lookup.
            try
            {
                XDocument xDoc = XDocument.Parse(xmlRetorno);
                // The event type is fixed to 700700, the same value as Code.
                string _tpEvento = "700700";
                string _nSeqEvento = xDoc.FindElement("nSeqRegSaida").ValueOrDefault(); 
                // The document key has its prefix removed so it compares equal to the keys in the
                // lot.
                string _chNfe = xDoc.FindElement(documentKeyTag).ValueOrDefault().RemoveDocumentKeyPrefix(); 
                // A reply without nSeqRegSaida takes it from the lot's regSaida of the same key.
                if (string.IsNullOrEmpty(_nSeqEvento))
                    _nSeqEvento = XDocument.Parse(xmlLote).FindElements("regSaida").FirstOrDefault(x => x.FindChild(documentKeyTag).ValueOrDefault().RemoveDocumentKeyPrefix() == _chNfe)?.FindChild("nSeqRegSaida").ValueOrDefault() ?? string.Empty;

                // nSeqRegSaida is left-padded to two digits. For key K and sequence 1 the Id is
                // "ID700700" + K + "01"; a sequence of 12 gives "...12".
                string _retval = "ID" + _tpEvento + _chNfe + _nSeqEvento.PadLeft(2, '0');

                return _retval;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
