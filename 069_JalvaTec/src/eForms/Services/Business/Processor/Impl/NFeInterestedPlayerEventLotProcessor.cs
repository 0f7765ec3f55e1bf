/*
 * Turns the authority's response to a lot of NFe interested-player events into per-event outcomes.
 * Each returned retEvento is matched by event id to the event's processor in the lot. cStat 135 or
 * 136 takes the accepted path: the returned XML is stored, a B2B cold-event process is built,
 * statuses are logged and ERP integration is queued. Any other cStat is recorded as a rejection.
 * Events in the lot's IdentifyList that are absent from the response are rejected with the fixed
 * status 999. All database work is gathered into one DAO invocation list, and only after that list
 * runs are the new cold processors enqueued and the proc-event files written.
 */
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    class NFeInterestedPlayerEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name => "InterestedPlayer";

        public override string Code => "110150";

        public NFeInterestedPlayerEventLotProcessor(ProcessorVO processorVO) :
            base(processorVO)
        { }

        protected override string GetSchemaFilePath()
        {
            // Builds the path as ConnectorFolder +
            // schemas\NFeEventoAtorInteressado\{CabEvents}\eventoAtorInteressado_v{CabEvents}.xsd.
            // For example, CabEvents "1.00" gives
            // ...\NFeEventoAtorInteressado\1.00\eventoAtorInteressado_v1.00.xsd. The version is
            // used both as the folder name and as the file suffix, so a new CabEvents value needs
            // a matching folder and file.
            return RegConfig.Instance.ConnectorFolder + "\\schemas\\NFeEventoAtorInteressado\\" + _connection.CabEvents + "\\eventoAtorInteressado_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.INTERESTED_PLAYER_SENDING_NFE_EVENT;
        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML documents for the lot and for every event processor before scanning;
            // FreeMemory at the end of the method releases them.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // lstNewProcess is filled by CreateColdEventProcess and read only after the DAO batch
            // runs. sameTransactionMethods collects every database change made in this method.
            // returnedEventIds records which lot events the response answered.
            IDictionary<ProcessorVO, NewProcessVO> lstNewProcess = new Dictionary<ProcessorVO, NewProcessVO>();
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            List<MethodInvocationItem> procEvents = new List<MethodInvocationItem>();
            List<String> returnedEventIds = new List<String>();

            this._log.DebugFormat("Varrendo os {0} eventos de Ator Interessado NFe do lote: {1}", this._processor.IdentifyList.Count, this._processor.LotID);

            // Each retEvento element in the response carries the outcome of one event.
            IEnumerable<XElement> events = XDocument.Parse(xmlReturned).FindElements("retEvento");
            foreach (XElement ev in events)
            {
                XElement infEvento = ev.FindChild("infEvento");
                string eventRetXml = infEvento.ToString(SaveOptions.DisableFormatting);
                // The event id attribute of infEvento is the key into DicProcessors.
                string chEvento = EventsHelper.GetEventIdAttribute(eventRetXml);

                IProcessor processor;
                EventProcessorVO eventProcessor;
                // An id that is not part of this lot is only logged and skipped, so it produces no
                // status or DAO entry.
                if (_processor.DicProcessors.ContainsKey(chEvento))
                {
                    processor = _processor.DicProcessors[chEvento];
                    eventProcessor = (EventProcessorVO)processor.ProcessorData;

                    // Recording the id stops the second pass below from treating this event as
                    // missing.
                    returnedEventIds.Add(chEvento);
                }
                else
                {
                    _log.DebugFormat(
                        "Evento de Ator Interessado NFe: {0} - Lote: {1} - não consta na lista de processos. Retorno: {2}",
                        chEvento, _processor.LotID, eventRetXml
                    );

                    continue;
                }

                // An empty or non-numeric cStat makes int.Parse throw. That aborts the method
                // before InvokeDAOMethods runs, so none of the collected changes are applied.
                int cStat = int.Parse(infEvento.FindChild("cStat").ValueOrDefault());
                string motivo = infEvento.FindChild("xMotivo").ValueOrDefault();

                this._log.DebugFormat("Evento de Ator Interessado NFe: {0} - Lote: {1} - CSTAT: {2} - Motivo: {3}", chEvento, this._processor.LotID, cStat, motivo);

                NewProcessVO proc = eventProcessor.ProcessService.GetProcess(eventProcessor.ProcessID);

                // Only 135 and 136 are handled as received; every other value goes to the
                // rejection branch.
                if (cStat.IsIn(135, 136))
                {
                    var nfeProcess = eventProcessor.ProcessService.GetProcess(eventProcessor.ProcessID);
                    // Tells the print blocker that communications are online for this process's
                    // job.
                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(nfeProcess.JobID, nfeProcess);

                    this._log.DebugFormat("Evento de Ator Interessado NFe: {0} - Lote: {1} - RECEBIDO", chEvento, this._processor.LotID);

                    // The returned infEvento XML goes onto the process record through a direct
                    // SetProcessDataRetXml call, not through the sameTransactionMethods list.
                    proc.AutXml = eventRetXml;
                    eventProcessor.ProcessService.SetProcessDataRetXml(proc);

                    // Combines the original event XML with the returned infEvento into the B2B
                    // XML. That XML feeds both the cold event process and the proc-event file
                    // saved below.
                    string eXmlB2B = B2BHelper.GetXmlEventB2BNFe(eventProcessor.eXml, eventRetXml, _connection.CabEvents);
                    CreateColdEventProcess(eXmlB2B, eventProcessor, sameTransactionMethods, lstNewProcess);
                    // The job is cast to TorrelioNfeJobVO, so a job of another type throws
                    // InvalidCastException here.
                    if (((TorrelioNfeJobVO)eventProcessor.TorrelioJob).ProcessB2BInContingency)
                        B2BHelper.CreateB2BPDFDirectory(nfeProcess.ExtraDoc, nfeProcess, sameTransactionMethods, _log, eventProcessor.TorrelioJob);

                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.InterestedPlayer, cStat, sameTransactionMethods);
                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    // When contingency rules say the document is awaiting authorization, its
                    // awaiting-integration entry is reset to NotProcessed so it gets integrated.
                    if (ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(eventProcessor.TorrelioJob, processor.ProcessorData.LogDocID))
                    {
                        AwaitingIntegrationManager.UpdateAwaitingIntegration(processor.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, sameTransactionMethods);
                    }

                    ERPManager.CreateIntegrationProcess(eventProcessor.TorrelioJob, proc, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    // Stores cStat, the registration timestamp read from the returned XML, and the
                    // nProt protocol number on the event row.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.EventID, cStat, eventRetXml.GetDHRegEvento(), infEvento.FindChild("nProt").ValueOrDefault()));

                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.Send, StatusMessages.Informativo, MessageType.Error, cStat);
                    SaveProcEvent(procEvents, eventProcessor, eXmlB2B);
                }
                else
                {
                    this._log.DebugFormat("Evento de Ator Interessado NFe: {0} - Lote: {1} - REJEITADO", chEvento, this._processor.LotID);

                    //cStat inválido
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods);
                    else
                    {
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods);
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(eventProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                    }

                    // The user-facing message is built from cStat and the returned xMotivo text.
                    string msg = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, motivo, null, false);
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.Send, StatusMessages.Rejected, MessageType.Error, cStat, msg);
                    // A rejected event is updated with its cStat and timestamp but a null
                    // protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.EventID, cStat, eventRetXml.GetDHRegEvento(), null));
                }

                // Every matched event, accepted or rejected, has its log document finalized.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            this._log.DebugFormat("Terminou de varrer os {0} eventos de Ator Interessado NFe do lote: {1}", this._processor.IdentifyList.Count, this._processor.LotID);

            // Second pass over IdentifyList: any id not answered in the response is rejected with
            // the fixed status 999, timestamped from the whole response. A key missing from
            // DicProcessors makes the indexer throw KeyNotFoundException.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    this._log.DebugFormat("Evento de Ator Interessado NFe {0} não estava presente no retorno do lote", key);

                    IProcessor processor = _processor.DicProcessors[key];

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(processor, Messages.NFE_SEFAZ_NOT_RETURNED_EVENT, StatusMessages.Rejected, sameTransactionMethods);
                        MessagesManager.AddLogMessage(processor, MessageFactoryType.Send, StatusMessages.Rejected, 999, sameTransactionMethods);
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.NFE_SEFAZ_NOT_RETURNED_EVENT, StatusMessages.Rejected, 999, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        MessagesManager.InsertLogMessage(processor, MessageFactoryType.Send, StatusMessages.Rejected, MessageType.Error, 999);
                    }

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                }
            });

            // The lot is marked Sent whatever the individual outcomes were.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // All collected status, message, event and integration changes are executed in a
            // single call here.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Copies each NewProcessVO's ProcessID and ProcessDataID onto its ProcessorVO key,
            // then builds a processor from it and puts it on the cold queue. This happens only
            // after the DAO batch has run.
            foreach (var key in lstNewProcess.Keys)
            {
                key.ProcessID = lstNewProcess[key].ProcessID;
                key.ProcessDataID = lstNewProcess[key].ProcessDataID;
                IProcessor processor = ProcessorFactory.Instance.CreateProcessor(lstNewProcess[key].ProcessorType, key);
                _processor.QueueManager.ColdQueue.Enqueue(processor);
            }

            // Proc-event files are written only after the database update has been invoked.
            Repository.WriteFiles(procEvents);

            this._log.DebugFormat("Lote de eventos de Ator Interessado NFe: {0} atualizado no banco de dados", this._processor.LotID);

            // Releases the XML documents loaded at the start of the method.
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Handles a response that rejects the whole lot with one cStat. Every event in
        /// IdentifyList gets the same error message, Rejected and SpecificCStatForIntegration
        /// statuses, an event update and an integration process, all run in one DAO batch.
        /// </summary>
        protected override void RejectEvents(int cStat, string xmlReturned)
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            this._processor.IdentifyList.ForEach(key =>
            {
                IProcessor processor = this._processor.DicProcessors[key];
                EventProcessorVO eventProcessor = (EventProcessorVO)processor.ProcessorData;

                MessagesManager.AddLogMessage(processor, Messages.EVENT_LOT_RETURN_ERROR, StatusMessages.Informativo, sameTransactionMethods);
                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.Send, StatusMessages.Rejected, cStat, sameTransactionMethods);
                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods);
                // The current time is used because a lot-level rejection has no per-event
                // registration timestamp.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.EventID, cStat, DateTime.Now, null));
                MessagesManager.InsertLogMessage(processor, MessageFactoryType.Send, StatusMessages.Rejected, MessageType.Error, cStat);

                // Documents under contingency that await authorization get an
                // IntegrationSendRejectedAwaiting process; all others get
                // IntegrationEventSpecificCStat.
                if (ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.ProcessorData.TorrelioJob, processor.ProcessorData.LogDocID))
                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods);
                else
                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                MessagesManager.AddLogStatus(eventProcessor.ProcessID, eventProcessor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
            });

            // Even a rejected lot is marked Sent, the same as in ProcessReturn.
            LotStatus lotStatus = LotStatus.Sent;

            SetEventLot(lotStatus, DateTime.Now, null, sameTransactionMethods);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            this._log.Debug($"Rejeitados os {this._processor.DicProcessors.Count} evento(s) do lote de {Name} NFe {this._processor.LotID}. Xml retornado: {xmlReturned}");
        }

        /// <summary>
        /// Only inserts a rejected log message with the tolerated cStat for each event. It builds
        /// no DAO list and leaves event rows and lot status unchanged.
        /// </summary>
        protected override void InsertToleratedCStatMessage(int cStat)
        {
            this._processor.IdentifyList.ForEach(key =>
            {
                IProcessor processor = this._processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(processor, MessageFactoryType.Send, StatusMessages.Rejected, cStat);
            });
        }
    }
}
