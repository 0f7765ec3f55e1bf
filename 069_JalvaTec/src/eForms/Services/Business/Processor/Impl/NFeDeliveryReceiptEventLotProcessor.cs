/*
 * Handles the response to a lot of NF-e delivery-receipt events (code 110130) and turns it into
 * one database batch. ProcessReturn parses the returned XML and matches each retEvento to a child
 * processor by the Id of its infEvento. Accepted events create B2B, cold-event and ERP integration
 * work, and rejected ones get error statuses and messages. Events sent in the lot but absent from
 * the return are recorded with cStat 999. All queued DAO calls run together, and only after that
 * are the new processes enqueued and the files written.
 */
using System;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Processor.Core;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eFormsMessages;
using JalvaTec.Util;
using JalvaTec.Services.Business.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    internal class NFeDeliveryReceiptEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name { get => "Comprovante de Entrega Eletronico da NF-e"; }
        public override string Code { get => "110130"; }

        public NFeDeliveryReceiptEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        /// <summary>
        /// Builds the schema path by plain concatenation, for example ConnectorFolder "C:\conn" and
        /// CabEvents "1.00" give
        /// "C:\conn\schemas\NFeEventoEntrega\1.00\envEventoEntregaNFe_v1.00.xsd"; the version
        /// string appears both as a folder and in the file name.
        /// </summary>
        protected override string GetSchemaFilePath()
        {
            return RegConfig.Instance.ConnectorFolder + "\\schemas\\NFeEventoEntrega\\" + _connection.CabEvents + "\\envEventoEntregaNFe_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.DispatchingEvent;
        }


        /// <summary>
        /// Only queues work in the lists declared below and runs the whole batch once after every
        /// event is handled, so an exception partway through leaves the database untouched for the
        /// whole lot.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Paired with FreeMemory at the end of the method, which releases what this fills for
            // the same child processors.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            // Cold processes to start once the batch has run, keyed by the processor data that
            // will drive each one.
            IDictionary<ProcessorVO, NewProcessVO> newProcesses = new Dictionary<ProcessorVO, NewProcessVO>();

            // DAO calls run in one InvokeDAOMethods call; the list below holds items that
            // Repository.WriteFiles consumes after the batch.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            List<MethodInvocationItem> sameTransactionMethodsWithReturn = new List<MethodInvocationItem>();
            // Ids of events that came back in the response, checked afterwards against
            // IdentifyList to find events with no answer.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Comprovante de Entrega NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            var xmlResultado = XDocument.Parse(xmlReturned);

            // One retEvento per event in the response; each one is matched by the Id attribute of
            // its own infEvento element.
            var retEvents = xmlResultado.FindElements("retEvento");
            foreach (var retEvent in retEvents)
            {
                XElement infEventChild = retEvent.FindChild("infEvento");
                string infEvent = infEventChild.ToString(SaveOptions.DisableFormatting);
                string key = EventsHelper.GetEventIdAttribute(infEvent);

                IProcessor child;
                EventProcessorVO childData;

                // A returned Id with no matching child processor is only logged and skipped, so it
                // produces no status, message or DAO call.
                if (_processor.DicProcessors.ContainsKey(key))
                {
                    child = _processor.DicProcessors[key];
                    childData = (EventProcessorVO)child.ProcessorData;
                    returnedEventIds.Add(key);
                }
                else
                {
                    _log.DebugFormat("Evento de Comprovante de Entrega NFe: {0} - Lote: {1} - não consta na lista de processos. Retorno: {2}", key, _processor.LotID, infEvent);
                    continue;
                }

                // int.Parse throws on a missing or non-numeric cStat, which aborts the method
                // before any queued DAO call has run.
                int cStat = int.Parse(infEventChild.FindChild("cStat").ValueOrDefault());
                string xMotivo = infEventChild.FindChild("xMotivo").ValueOrDefault();

                _log.DebugFormat("Evento de Comprovante de Entrega NFe: {0} - Lote: {1} - CSTAT: {2} - Motivo: {3}", key, _processor.LotID, cStat, xMotivo);

                // A cStat of 135 or 136 takes the received branch; any other value, for example
                // 200, takes the rejected branch.
                if (cStat.IsIn(135,136))
                {
                    _log.DebugFormat("Evento de Comprovante de Entrega NFe: {0} - Lote: {1} - RECEBIDO", key, _processor.LotID);

                    // The authorized infEvento is stored on the child before the B2B XML is built
                    // from the original event XML plus this return.
                    childData.eAutXml = infEvent;
                    string b2bXml = B2BHelper.GetXmlEventB2BNFe(childData.eXml, infEvent, _connection.CabEvents);

                    SaveProcEvent(sameTransactionMethodsWithReturn, childData, b2bXml);

                    // UpdateProcess queues its changes in the shared batch and returns the process
                    // that the B2B creation and the print blocker notification then use.
                    NewProcessVO b2bProcess = UpdateProcess(sameTransactionMethods, childData);
                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(b2bProcess.JobID, b2bProcess);
                    B2BHelper.CreateB2BProcess(childData.eXml, childData.AddDataXml, b2bProcess, true, sameTransactionMethods, _log);

                    // May add entries to newProcesses, which get their IDs and a processor only
                    // after the batch has run.
                    CreateColdEventProcess(b2bXml, childData, sameTransactionMethods, newProcesses);

                    MessagesManager.AddLogStatus(child.ProcessorData.ProcessID, child.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
                    MessagesManager.AddLogStatus(child.ProcessorData.ProcessID, child.ProcessorData.LogDocID, LogDocumentStatusEnum.DeliveryReceipt, cStat, sameTransactionMethods);

                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(childData, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    // The accepted event row receives the cStat, the registration timestamp read
                    // from infEvento and the protocol number nProt.
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.UpdateEvent, childData.EventID, cStat, infEvent.GetDHRegEvento(), retEvent.FindChild("nProt").ValueOrDefault()));

                    MessagesManager.InsertLogMessage(child, MessageFactoryType.Event, StatusMessages.Sucesso, MessageType.AutoMessage, cStat, null);

                    SaveProcEvent(sameTransactionMethodsWithReturn, childData, b2bXml);
                }
                else
                {
                    _log.DebugFormat("Evento de Comprovante de Entrega NFe: {0} - Lote: {1} - REJEITADO", key, _processor.LotID);

                    // In a central environment a rejection gets only the RejectedEvent status;
                    // otherwise it gets Rejected plus the integration status, and an ERP
                    // integration process is created.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(child.ProcessorData.ProcessID, child.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.Event);
                    else
                    {
                        MessagesManager.AddLogStatus(child.ProcessorData.ProcessID, child.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.Event);
                        MessagesManager.AddLogStatus(child.ProcessorData.ProcessID, child.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);

                        JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(childData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                    }

                    // Builds the error text from the cStat and xMotivo returned by SEFAZ, so the
                    // log message holds the actual rejection reason.
                    string dynamicErrorMsg = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo, null, false);
                    MessagesManager.InsertLogMessage(child, MessageFactoryType.Event, StatusMessages.TreatedError, MessageType.AutoMessage, cStat, dynamicErrorMsg);

                    // A rejected event is updated with no protocol number.
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.UpdateEvent, childData.EventID, cStat, infEvent.GetDHRegEvento(), null));
                }

                // Accepted and rejected events alike leave their log document Finalized; events
                // skipped above never reach this line.
                sameTransactionMethods.Add(
                    new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, child.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de Comprovante de Entrega NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Every event that was sent in the lot but not returned is given cStat 999 with the
            // same environment split as rejections.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Comprovante de Entrega NFe {0} não estava presente no retorno do lote", key);
                    // Assumes every key in IdentifyList is also a key in DicProcessors; a missing
                    // key throws here.
                    IProcessor child = _processor.DicProcessors[key];

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(child, Messages.EventRetWasNotFoundInSefaz, StatusMessages.TreatedError, sameTransactionMethods);
                        MessagesManager.AddLogMessage(child, MessageFactoryType.Event, StatusMessages.TreatedError, 999, sameTransactionMethods);
                        MessagesManager.AddLogStatus(child.ProcessorData.ProcessID, child.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(child, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.EventRetWasNotFoundInSefaz, StatusMessages.TreatedError, 999, sameTransactionMethods);
                        JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(child.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        MessagesManager.InsertLogMessage(child, MessageFactoryType.Event, StatusMessages.TreatedError, MessageType.AutoMessage, 999, null);
                    }
                    // The timestamp is read from the whole response document, because this event
                    // has no infEvento of its own.
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.UpdateEvent, child.ProcessorData.EventID, 999, xmlReturned.GetDHRegEvento(), null));
                }
            });

            // The lot is marked Sent in the same batch, so its status changes only if the
            // per-event updates are written too.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // Single execution point for every DAO item queued above.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Runs after the batch, so each ProcessorVO copies the IDs its NewProcessVO holds at
            // that point before its processor is created and put on the cold queue.
            foreach (ProcessorVO appendProc in newProcesses.Keys)
            {
                appendProc.ProcessID = newProcesses[appendProc].ProcessID;
                appendProc.ProcessDataID = newProcesses[appendProc].ProcessDataID;

                IProcessor evProcessor = ProcessorFactory.Instance.CreateProcessor(newProcesses[appendProc].ProcessorType, appendProc);
                _processor.QueueManager.ColdQueue.Enqueue(evProcessor);
            }

            // Files are written only after the database batch has succeeded.
            Repository.WriteFiles(sameTransactionMethodsWithReturn);

            _log.DebugFormat("Lote de eventos de Comprovante de Entrega NFe: {0} atualizado no banco de dados", _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Adds a TreatedError log message with the given cStat to every event in the lot, taking
        /// no status or DAO action.
        /// </summary>
        protected override void InsertToleratedCStatMessage(int cStat)
        {
            _processor.IdentifyList.ForEach(key =>
            {
                IProcessor childProcessor = _processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(childProcessor, MessageFactoryType.Event, StatusMessages.TreatedError, cStat, null);
            });
        }
    }
}
