/*
 * Handles the authorization-service reply to a lot of NF-e correction-letter (CCe) events and
 * turns it into database changes, output jobs and log entries. ProcessReturn reads each infEvento
 * entry, matches it to the event processor held in the lot's DicProcessors, and sorts it into an
 * accepted or a rejected branch. Almost every change is queued as a DAOMethodInvocationItem in one
 * list, which runs as a single batch near the end of the method. Form and cold processors made
 * along the way are enqueued only after that batch has run. In the central environment, a 578
 * return starts a separate resend that runs at once in its own batch.
 */
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MethodInvocationItem = JalvaTec.Services.Business.Process.MethodInvocationItem;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Events;
using log4net;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Lote de eventos para NFe CCe
    /// </summary>
    public class NFeCCeLotProcessor : AbstractNFeEventLotProcessor
    {

        /// <summary>
        /// Display name of the event type handled by this lot processor.
        /// </summary>
        public override string Name
        {
            get { return "CCe"; }
        }

        /// <summary>
        /// Event type code of this processor; ProcessReturn also passes it as the EventType of the
        /// analytics context.
        /// </summary>
        public override string Code
        {
            get { return "110110"; }
        }

        public NFeCCeLotProcessor(ProcessorVO processorVO) : base(processorVO) { }

        protected override string GetSchemaFilePath()
        {
            // Builds the path from the connection's CabEvents value, used both as the folder and
            // in the file name: with CabEvents X the result is
            // ConnectorFolder\schemas\cce\X\CCe_vX.xsd.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\cce\" + _connection.CabEvents + @"\CCe_v" + _connection.CabEvents + ".xsd";
        }

        protected override eFormsMessages.Messages GetSendingEventMessage()
        {
            return eFormsMessages.Messages.EventNFeQueue;
        }

        /// <summary>
        /// Processes the whole lot reply. Any exception is caught and only logged, so a failure
        /// partway through leaves the queued batch, the file writes and the enqueueing undone.
        /// </summary>
        protected override void ProcessReturn(String xmlReturned)
        {
            try
            {
                String ccExternalData = String.Empty;
                // Loads the XML documents of every event processor in the lot; FreeMemory at the
                // end of the try block releases them again.
                HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

                // Collects every DAO call for the lot so they all run together in one
                // InvokeDAOMethods call.
                var sameTransactionMethods = new List<DAOMethodInvocationItem>();
                // Maps each new forms or cold processor to the process record queued for it, so
                // IDs can be copied across once the batch has run.
                var processorProcessVODic = new Dictionary<ProcessorVO, NewProcessVO>();
                var files = new List<MethodInvocationItem>();
                // IDs of events found in the reply; after the loop, every IdentifyList entry not
                // in this list is handled as missing.
                var returnedEventIds = new List<string>();
                _log.DebugFormat("Varrendo os {0} eventos de CCe NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

                XmlManipulation xml = new XmlManipulation();
                // Iterates the infEvento elements under retEvento; each Read() loads the next
                // element into XMLResult.
                xml.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);
                // These values are set when a 578 return is seen and are consumed at the end of
                // the same iteration, where the flag is reset.
                bool ctat578Detected = false;
                string nSeq = string.Empty;
                string returnDate = string.Empty;
                string infEventoXml = string.Empty;
                int cStat = 0;
                long logDocID = 0;
                while (xml.Read())
                {
                    infEventoXml = xml.XMLResult;
                    // The event key is taken from the returned entry, using the chNFe attribute
                    // and the lot XML, and must match a key in DicProcessors.
                    String idKey = EventsHelper.GetEventIdAttribute(infEventoXml, "chNFe", _processor.eLotXml);
                    IProcessor eventProcessor;
                    EventProcessorVO eventData;
                    if (_processor.DicProcessors.ContainsKey(idKey))
                    {
                        eventProcessor = _processor.DicProcessors[idKey];
                        eventData = (EventProcessorVO)eventProcessor.ProcessorData;
                        returnedEventIds.Add(idKey);
                        logDocID = eventProcessor.ProcessorData.LogDocID;
                    }
                    else
                    {
                        // Returned entries with no matching processor are only logged and skipped,
                        // so they never reach returnedEventIds.
                        _log.DebugFormat("Evento de CCe NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", idKey, _processor.LotID, infEventoXml);
                        continue;
                    }

                    // Int32.Parse throws if cStat is missing or not numeric; the outer catch then
                    // ends processing of the whole lot.
                    cStat = Int32.Parse(xml.TagSeek(infEventoXml, "cStat"));
                    string reason = xml.TagSeek(infEventoXml, "xMotivo");
                    _log.DebugFormat("Evento de CCe NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", idKey, _processor.LotID, cStat, reason);
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {

                        // Only the central environment records the sequence number and
                        // registration time for the later automatic resend; elsewhere a 578 is
                        // handled as an ordinary rejection.
                        if (cStat == 578)
                        {
                            nSeq = xml.TagSeek(infEventoXml, "nSeqEvento");
                            returnDate = xml.TagSeek(infEventoXml, "dhRegEvento");
                            ctat578Detected = true;
                        }
                    }
                    if (cStat == 573)//573 - cStat Sefaz homologa e produção
                    {
                        // cStat and the entry XML are passed by ref, so the duplicate lookup can
                        // replace both before the accepted/rejected test below.
                        ConsultDuplicateEvent(eventProcessor, idKey, ref cStat, ref infEventoXml, sameTransactionMethods);
                    }

                    // 135 is the only value taken as accepted; every other cStat, including 578,
                    // falls into the rejected branch.
                    if (cStat == 135)
                    {
                        _log.DebugFormat("Evento de CCe NFe: {0} - lote: {1} - RECEBIDO", idKey, _processor.LotID);
                        // The returned entry becomes the event's authorization XML before the B2B
                        // event document is built from the event XML and this entry.
                        eventData.eAutXml = infEventoXml;

                        string eventB2B = B2BHelper.GetXmlEventB2BNFe(eventData.eXml, infEventoXml, _connection.CabEvents);
                        SaveProcEvent(files, eventData, eventB2B);
                        // UpdateProcess returns the event's process record; its JobID and LogDocId
                        // drive the print blocker and the ERP print-block check below.
                        NewProcessVO procEvent = UpdateProcess(sameTransactionMethods, eventData);

                        FSDAPrintBlockerManager.Instance.InformComunicationsOnline(procEvent.JobID, procEvent );

                        B2BHelper.CreateB2BProcess(eventData.eXml, eventData.AddDataXml, procEvent, true, sameTransactionMethods, _log);
                        CreateColdEventProcess(eventB2B, eventData, sameTransactionMethods, processorProcessVODic);

                        //socializar o evento com o formulário padrão 
                        if (((TorrelioNfeJobVO)_processor.TorrelioJob).PrintCCe && HasCCeFormulary())
                        {
                            // The event's identity fields are copied onto this lot processor's own
                            // ProcessorData, which UpdateExtraDoc reads and which is passed as
                            // this to ReceiveManager below.
                            ProcessorData.ExtraDoc = "<documentos>" + HelperXml.CreateXmlExtraDocFromProcEventNFe(eventB2B) + "</documentos>";
                            ProcessorData.LogDocID = eventProcessor.ProcessorData.LogDocID;
                            ProcessorData.ProcessDataID = eventProcessor.ProcessorData.ProcessDataID;
                            ProcessorData.DocumentKey = eventProcessor.ProcessorData.DocumentKey;
                            ProcessorData.DocumentNumber = eventProcessor.ProcessorData.DocumentNumber;

                            long nfeDocLogID = 0;
                            // Only a 44-character key is searched; with any other length
                            // nfeDocLogID stays 0 and the process lookup below runs with 0.
                            if (eventData.DocKeyWithoutPrefix.Length == 44)
                            {
                                // The first log document for the key that has the Authorized
                                // status is used; later ones are not checked.
                                List<long> nfeDocIDs = eventData.LogDocumentService.FindAllLogDocIdByDocumentKey(eventData.DocKeyWithoutPrefix);

                                foreach (long logdocID in nfeDocIDs)
                                {
                                    if (eventData.LogDocumentService.HasStatus(logdocID, LogDocumentStatusEnum.Authorized))
                                    {
                                        nfeDocLogID = logdocID;
                                        break;
                                    }
                                }
                            }
                            // If an authorized NF-e send process exists, the CCe extradoc is
                            // merged into it and its document and authorization XML are reused;
                            // otherwise the extradoc is merged into the event's own process and
                            // the form data is built from the event alone.
                            NewProcessVO nfeProcessVO = ProcessorData.ProcessService.GetProcess(nfeDocLogID, ProcessorEnum.NFeSend, LogDocumentStatusEnum.Authorized);
                            // Starts empty when the NF-e process is found; it is passed by ref to
                            // ReceiveManager, which may fill or replace it.
                            string cce_res_evento = string.Empty;

                            if (nfeProcessVO != null)
                            {
                                ProcessorData.eXml = nfeProcessVO.Document;
                                ProcessorData.eAutXml = nfeProcessVO.AutXml;
                                UpdateExtraDoc(sameTransactionMethods, nfeProcessVO);
                            }
                            else
                            {
                                UpdateExtraDoc(sameTransactionMethods, procEvent);
                                cce_res_evento = HelperXml.CreateXmlDataFromProcEventNFe(eventB2B, (TorrelioNfeJobVO)_processor.TorrelioJob,null);
                            }
                            // Output jobs are created only when the job's link component is a
                            // group with at least one member.
                            if (_processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                            {
                                // The FSDA blocker and the ERP print block each clear this flag
                                // independently; it suppresses only Form outputs, and cold outputs
                                // are still created.
                                bool canPrintEvent = true;

                                if (!FSDAPrintBlockerManager.Instance.CanPrint(_processor.TorrelioJob.id))
                                {
                                    MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.FSDAPrintBlocked, eFormsMessages.Messages.KeepPrint, eFormsMessages.StatusMessages.Sucesso, sameTransactionMethods);
                                    canPrintEvent = false;
                                }
                                if (_processor.LogDocumentService.HasStatus(procEvent.LogDocId, LogDocumentStatusEnum.PrintBlockedByERP))
                                {
                                    MessagesManager.AddLogMessage(procEvent.ProcessID, procEvent.LogDocId, eFormsMessages.Messages.KeepPrint, eFormsMessages.StatusMessages.Sucesso, sameTransactionMethods);
                                    _log.DebugFormat("O evento de CC-e do documento {0} não será impresso pois possui o status de Impressão Bloqueada pelo ERP", idKey);
                                    canPrintEvent = false;
                                }

                                // Sorted by connection type, so the enum order decides which
                                // output runs first; this matters because cce_res_evento is shared
                                // by ref and rewritten in each iteration.
                                foreach (TORRELIOLinkComponentVO torrelioLink in ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.OrderBy(x => x.OutputConnection.ConnectionType))
                                {
                                    switch (torrelioLink.OutputConnection.ConnectionType)
                                    {
                                        case OutputConnectionType.Form:
                                            if (!canPrintEvent) break;
                                            FormConnectionVO fcvo = (FormConnectionVO)torrelioLink.OutputConnection;
                                            if (fcvo.Print)
                                            {
                                                // May rewrite cce_res_evento; the DANFE formulary
                                                // and DANFE data are stripped only when an
                                                // authorized NF-e process was found, because only
                                                // then can the data contain them.
                                                FormsProcessorVO newFormsProcessor = ReceiveManager.GetFormsProcessorVO(this, fcvo, ref cce_res_evento);
                                                //só retira caso contenha DANFE
                                                if (nfeProcessVO != null)
                                                {
                                                    cce_res_evento = HelperXml.RemoveDanfeFormulary(cce_res_evento);
                                                    cce_res_evento = HelperXml.RemoveDanfeInfoFromCceXmlData(cce_res_evento);
                                                }
                                                // Kept in ccExternalData; each later Form output
                                                // overwrites it with its own data.
                                                ccExternalData = cce_res_evento;
                                                newFormsProcessor.XmlData = cce_res_evento;
                                                if (newFormsProcessor != null)
                                                {
                                                    NewProcessVO newFormsSendingProcessVO = ReceiveManager.GetNewProcessVO(fcvo, ProcessorEnum.FormsSend, this);
                                                    // The printer chosen by the forms processor replaces
                                                    // the one on the new process only when its ID is
                                                    // positive.
                                                    if (newFormsProcessor.PrinterId > 0) newFormsSendingProcessVO.PrinterID = newFormsProcessor.PrinterId;
                                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newFormsSendingProcessVO));
                                                    // The process ID is not known yet; it is copied into
                                                    // the forms processor after the batch runs.
                                                    processorProcessVODic[newFormsProcessor] = newFormsSendingProcessVO;
                                                }
                                            }
                                            break;
                                        case OutputConnectionType.Cold:
                                            // Cold outputs ignore canPrintEvent; the true argument
                                            // is passed as ReceiveManager's fourth parameter.
                                            ColdProcessorVO newColdProcessor = ReceiveManager.GetColdProcessorVO(this, torrelioLink.OutputConnection, ref cce_res_evento, true);
                                            //só retira caso contenha DANFE
                                            if (nfeProcessVO != null)
                                            {
                                                cce_res_evento = HelperXml.RemoveDanfeFormulary(cce_res_evento);
                                                cce_res_evento = HelperXml.RemoveDanfeInfoFromCceXmlData(cce_res_evento);
                                            }
                                            newColdProcessor.XmlData = cce_res_evento;
                                            // Queued as a ColdSend process; the cold processor is
                                            // enqueued after the batch, in the same way as the
                                            // forms processor.
                                            NewProcessVO newColdSendingProcessVO = ReceiveManager.GetNewProcessVO(torrelioLink.OutputConnection, ProcessorEnum.ColdSend, this);
                                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newColdSendingProcessVO));
                                            processorProcessVODic[newColdProcessor] = newColdSendingProcessVO;
                                            break;
                                    }
                                }//fim ForEach
                            }
                        }

                        // Accepted path: records EventAuthorized, creates the ERP integration
                        // process and updates the event row with cStat, the registration time and
                        // the protocol number.
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(eventData, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                        string nProt = xml.TagSeek(infEventoXml, "nProt");
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventData.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), nProt));
                        MessagesManager.AddLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Internal, eFormsMessages.StatusMessages.Sucesso, cStat, sameTransactionMethods, eFormsMessages.MessageType.TORRELIO);

                        TorrelioNfeJobVO torrelioNFeJob = _processor.TorrelioJob as TorrelioNfeJobVO;
                        // Analytics run only when the job enables TORRELIOSpaceDataAnalysis. They are
                        // called directly rather than added to the batch.
                        if (torrelioNFeJob.TORRELIOSpaceDataAnalysis)
                        {
                            // DocumentKey has its prefix removed, and the context carries both the
                            // original document XML and the returned entry.
                            NFeEmissionContext nFeEmissionContext = new NFeEmissionContext()
                            {
                                Job = torrelioNFeJob,
                                DocumentKey = eventProcessor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix(),
                                DocumentLegacy = eventProcessor.ProcessorData.eXml,
                                RetXml = infEventoXml,
                                EventType = Code,
                                DocumentType = DocumentTypeEnum.Documento
                            };

                            _log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}", nFeEmissionContext.DocumentKey);
                            PowerBIManager.InsertNFeEmission(nFeEmissionContext);
                        }
                    }
                    else
                    {
                        // In the central environment a rejection is logged as RejectedEvent,
                        // elsewhere as Rejected; both also add SpecificCStatForIntegration and an
                        // ERP integration process.
                        _log.DebugFormat("Evento de CCe NFe: {0} - lote: {1} - REJEITADO", idKey, _processor.LotID);
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods);
                        else
                            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods);

                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(eventData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        // Builds the message text from cStat and the returned xMotivo through the
                        // NFeSend message factory.
                        string msgDescription = HelperXml.GetDynamicMessage(new eFormsMessages.NFeSendFactory(), cStat, reason, null);
                        // This call takes no batch list, unlike the other log calls here.
                        MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.MessageFactoryType.Internal, eFormsMessages.StatusMessages.Erro, eFormsMessages.MessageType.TORRELIO, cStat, msgDescription);
                        // The event row gets cStat and the registration time but no protocol
                        // number.
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventData.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));
                    }
                    // Every matched entry, accepted or rejected, gets its pending status set to
                    // Finalized.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        if (ctat578Detected)
                        {
                            // A new, separate list is passed, so the resend runs its own batch at
                            // once, before the lot's batch; an exception from it leaves the loop
                            // and reaches the outer catch.
                            ReprocessCtat578(new List<DAOMethodInvocationItem>(), nSeq, returnDate, infEventoXml, eventProcessor, cStat);
                            ctat578Detected = false;
                        }
                    }
                }
                _log.DebugFormat("Terminou de varrer os {0} eventos de CCe NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

                // Events sent in the lot but absent from the reply are closed with code 999, with
                // central and non-central environments using different statuses.
                _processor.IdentifyList.ForEach(key =>
                {
                    if (!returnedEventIds.Contains(key))
                    {
                        _log.DebugFormat("Evento de CCe NFe {0} não estava presente no retorno do lote", key);
                        var evento = _processor.DicProcessors[key];
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            MessagesManager.AddLogMessage(evento, eFormsMessages.Messages.EventNFeLotReject, eFormsMessages.StatusMessages.Erro, sameTransactionMethods, eFormsMessages.MessageType.TORRELIO);
                            MessagesManager.AddLogMessage(evento, eFormsMessages.MessageFactoryType.Internal, eFormsMessages.StatusMessages.Erro, 999, sameTransactionMethods, eFormsMessages.MessageType.TORRELIO);
                            MessagesManager.AddLogStatus(evento.ProcessorData.ProcessID, evento.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                        }
                        else
                        {
                            MessagesManager.AddLogMessageAndStatus(evento, LogDocumentStatusEnum.SpecificCStatForIntegration, eFormsMessages.Messages.EventNFeLotReject, eFormsMessages.StatusMessages.Erro, 999, sameTransactionMethods);
                            MessagesManager.InsertLogMessage(evento, eFormsMessages.MessageFactoryType.Internal, eFormsMessages.StatusMessages.Erro, eFormsMessages.MessageType.TORRELIO, 999);
                            ERPManager.CreateIntegrationProcess(evento.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        }
                        // With no entry of its own, the registration time is read from the whole
                        // reply.
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evento.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evento.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    }
                });
                // Marks the lot as Sent with the current local time, as part of the same batch.
                SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
                // Event files are written before the database batch runs.
                Repository.WriteFiles(files);

                // Every DAO item gathered above runs here as one batch. Nothing queued earlier in
                // the method is persisted before this point; ReprocessCtat578 runs only its own
                // batch.
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                // Process IDs are read only here, after the batch that ran the queued AddProcess
                // items; forms processors go to the forms lot manager, all others to the cold
                // queue.
                foreach (ProcessorVO vo in processorProcessVODic.Keys)
                {
                    vo.ProcessID = processorProcessVODic[vo].ProcessID;
                    vo.ProcessDataID = processorProcessVODic[vo].ProcessDataID;
                    var proc = ProcessorFactory.Instance.CreateProcessor(processorProcessVODic[vo].ProcessorType, vo);
                    if (vo is FormsProcessorVO) FormsLotManager.Instance.EnqueueProcessor(proc);
                    else _processor.QueueManager.ColdQueue.Enqueue(proc);
                }
                _log.DebugFormat("Lote de eventos de CCe NFe: {0} atualizado no banco de dados", _processor.LotID);

                // Releases the XML loaded by FillXmlDocuments at the start of the method.
                HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
            }
            catch (Exception ex)
            {
                _log.Error("Erro durante a execução do processamento de retorno de CCe NFe", ex);
            }
        }

        /// <summary>
        /// Resends an event that returned 578, at most once per sequence number, with dhEvento
        /// replaced by the registration time from the reply.
        /// </summary>
        private void ReprocessCtat578(List<DAOMethodInvocationItem> sameTransactionMethods, string nSeq, string returnDate, String infEventoXml, IProcessor eventProcessor, int cStat)
        {
                // A requeue status already logged with this nSeq ends the retry, which stops a 578
                // from looping through repeated resends.
                if (IsEventAlreadyReprocessed(eventProcessor, nSeq))
                {
                    _log.DebugFormat("Documento com cStat 578 ja foi reprocessado, portanto não será realizada nova tentativa automatica de reenvio");
                    return;
                }
                // Blocks the thread for 5 seconds (5000 ms) before queuing the resend; this stalls
                // the rest of the lot loop.
                System.Threading.Thread.Sleep(5000);
                _log.DebugFormat("Documento rejeitado com cStat 578 será reprocessado utilizando a data do retorno da Sefaz como data do evento");
                ResendEventWithUpdatedDHevento(sameTransactionMethods, returnDate, infEventoXml, eventProcessor);
                // Logs EventRequeuedForSending with the returned cStat on the original log
                // document.
                AddLogMessageAndStatus(sameTransactionMethods, eventProcessor, cStat);
                _log.DebugFormat("Documento reenfileirado para envio");
                // Runs only the resend's own items; the lot's list is invoked once by the caller.
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        private static void AddLogMessageAndStatus(List<DAOMethodInvocationItem> sameTransactionMethods, IProcessor eventProcessor, int cstat, string msgDescription = null)
        {
            // Uses WaitingDigitalSignature's underlying enum value as the message ID, with an Erro
            // status and the NFe message factory.
            MessagesManager.AddLogMessageAndStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventRequeuedForSending, eFormsMessages.MessageFactoryType.NFe, eFormsMessages.StatusMessages.Erro, cstat, eFormsMessages.Messages.WaitingDigitalSignature.GetHashCode(), sameTransactionMethods, msgDescription, eFormsMessages.MessageType.TORRELIO);
        }

        private static bool IsEventAlreadyReprocessed(IProcessor eventProcessor, string nSeq)
        {

            // Looks for an EventRequeuedForSending status tied to this nSeq for the NFeCCe event
            // type on the event's log document.
            return eventProcessor.ProcessorData.LogDocumentService.HasStatusWithSameNSec(eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventRequeuedForSending, nSeq, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCCe);
        }

        /// <summary>
        /// Reads the stored event document, updates its date and queues it as new database input
        /// for the job's events key and job ID.
        /// </summary>
        private void ResendEventWithUpdatedDHevento(List<DAOMethodInvocationItem> sameTransactionMethods, string returnDate, string infEventoXml, IProcessor eventProcessor)
        {
            try
            {
                //Recuperando xml do evento e reinserindo-o como nova entrada com a data atualizada
                var processData = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(eventProcessor.ProcessorData.ProcessDataID);
                var xmlUpdated = UpdateEventDateInXml(returnDate, processData);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertDatabaseInput, xmlUpdated, ((TorrelioNfeJobVO)eventProcessor.ProcessorData.TorrelioJob).EventsJobKey, eventProcessor.ProcessorData.TorrelioJob.id));
            }
            catch (Exception ex)
            {
                _log.DebugFormat($"Erro durante o processo de reenfileiramento do documento. Exceção: {ex}");
                // The exception is logged, then thrown again to ReprocessCtat578 and on to
                // ProcessReturn's catch.
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the dhEvento value with the given date, then strips the signature tag from the
        /// result.
        /// </summary>
        private static string UpdateEventDateInXml(string returnDate, string documentLegacy)
        {
            //Atualiza a data do evento no xml
            var infosdefinitiva = HelperXml.UpdateTagValue(documentLegacy, "dhEvento", returnDate);
            infosdefinitiva = HelperXml.RemoveSignatureTag(infosdefinitiva);
            return infosdefinitiva;
        }

        /// <summary>
        /// Compresses a process's document and extradoc with the encoding set for its job; a null
        /// or empty value becomes null instead of being compressed.
        /// </summary>
        private void CompressXmls(NewProcessVO process)
        {
            var encodingType = EncodingManager.GetEncodingToCompress(process.JobID);
            process.Document = string.IsNullOrEmpty(process.Document) ? null : Compression.Compress(process.Document, encodingType);
            process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : Compression.Compress(process.ExtraDoc, encodingType);
        }

        /// <summary>
        /// Parses the XML, removes every child node of the element found for FDFs while keeping the
        /// element itself, and returns the result as a string.
        /// </summary>
        public string RemoveDacteForFdf(string xmlData)
        {
            XDocument xml = XDocument.Parse(xmlData);
            xml.FindElement("FDFs").RemoveNodes();

            return xml.ToString();
        }

        /// <summary>
        /// Merges this processor's ExtraDoc, which has the form
        /// &lt;documentos&gt;…&lt;/documentos&gt;, into the target process's extradoc and queues a
        /// SetProcessData call for it.
        /// </summary>
        private void UpdateExtraDoc(List<DAOMethodInvocationItem> sameTransactionMethods, NewProcessVO process)
        {
            //processar extradoc (concatenar esse extradoc com o do NF-e)
            if (string.IsNullOrEmpty(process.ExtraDoc)) process.ExtraDoc = "<extradoc>" + ProcessorData.ExtraDoc + "</extradoc>";
            else if (!process.ExtraDoc.Contains("<documentos>")) process.ExtraDoc = process.ExtraDoc.Replace("</extradoc>", ProcessorData.ExtraDoc + "</extradoc>");
            else
            {
                XDocument extraDocXml = XDocument.Parse(process.ExtraDoc);
                IEnumerable<XElement> documentXml = extraDocXml.FindElement("documentos").FindChildren("documento");

                List<XNode> elementsToRemove = new List<XNode>();
                // Sequence number of the new event, read from the EVENTO_NSEQEVENTO tag;
                // Convert.ToInt32 throws if the value is not numeric.
                int nSeq = Convert.ToInt32(HelperXml.GetTagValue(ProcessorData.ExtraDoc, "EVENTO_NSEQEVENTO"));

                foreach (XElement elem in documentXml)
                {
                    string formName = HelperXml.GetTagValue(elem.ToString(), "formulario");

                    if (formName == "EVTCCE")
                    {
                        int actualNSec = Convert.ToInt32(HelperXml.GetTagValue(elem.ToString(), "EVENTO_NSEQEVENTO"));
                        // Older CCe entries are dropped: with a new nSeq of 3, EVTCCE entries 1
                        // and 2 are removed, while 3 and higher are kept.
                        if (nSeq > actualNSec) elementsToRemove.Add(elem);
                    }
                }

                if (elementsToRemove.Count > 0)
                {
                    // Removal happens after the loop so the sequence being enumerated is not
                    // changed during iteration; the string is rebuilt only when something was
                    // removed.
                    elementsToRemove.ForEach(n => n.Remove());
                    process.ExtraDoc = extraDocXml.ToString();
                }

                if (process.ExtraDoc.Contains("<documentos />"))
                {
                    // An emptied list prints as <documentos />, which is turned into </documentos>
                    // and then replaced by the whole new block, opening tag included.
                    process.ExtraDoc = process.ExtraDoc.Replace("<documentos />", "</documentos>").Replace("</documentos>", ProcessorData.ExtraDoc);
                }
                else process.ExtraDoc = process.ExtraDoc.Replace("</documentos>", ProcessorData.ExtraDoc.Replace("<documentos>", ""));
            }

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessData, process));
        }

        /// <summary>
        /// Returns true as soon as the job has a formulary with initial tag EVTCCE that is not
        /// marked NotPrint, and false for a job with no formularies.
        /// </summary>
        private bool HasCCeFormulary()
        {
            bool hasCceForm = false;

            foreach (FormularyVO formulary in _processor.TorrelioJob.Formulary)
            {
                if (formulary.InitialTag == "EVTCCE" && !formulary.NotPrint)
                {
                    hasCceForm = true;
                    break;
                }
            }

            return hasCceForm;
        }

    }
}
