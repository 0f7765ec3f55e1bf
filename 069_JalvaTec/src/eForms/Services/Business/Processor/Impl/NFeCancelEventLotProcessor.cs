/*
 * Processes a lot of NFe cancellation events. Process makes sure a connection exists, re-queues
 * itself when it may not run, and calls CheckAbortedDocuments; that method consults SEFAZ for
 * documents whose return was aborted or that lack an Authorized status, and cuts unconfirmed
 * aborted events out of the lot XML before SendEventLot is called. ProcessReturn walks each
 * returned infEvento that belongs to the lot and sends it down the accepted path for cStat 135,
 * 151 or 155, or down the rejection path otherwise, collecting most database changes in one list
 * that is invoked once. The _authProcess list carries SEFAZ-confirmed authorizations from
 * CheckAbortedDocuments to ProcessReturn and CreateColdUpdateRelatedProcess. Cold, print and
 * related processes are gathered in a dictionary and become queued processors only after that
 * batch is written.
 */
using Oblato.Parser;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using System;
using System.Collections.Generic;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using System.Linq;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eForms.Services.Util;
using System.Threading;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class NFeCancelEventLotProcessor : AbstractNFeEventLotProcessor
    {
        /// <summary>
        /// Holds ExpandoObject entries with Process (an NFeSend NewProcessVO whose document
        /// DigestValue matched the digVal SEFAZ returned) and Xml (that SEFAZ answer).
        /// CheckAbortedDocuments adds them, and ProcessReturn and CreateColdUpdateRelatedProcess
        /// match them by LogDocId through dynamic access, so a renamed member fails only at run
        /// time.
        /// </summary>
        List<object> _authProcess;
        public override string Name { get { return "Cancelamento"; } }

        /// <summary>
        /// ProcessReturn passes the same literal as EventType to the data-analysis context, so both
        /// values must change together.
        /// </summary>
        public override string Code { get { return "110111"; } }

        public NFeCancelEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
            _authProcess = new List<object>();
        }

        /// <summary>
        /// A DataBaseException is stored on ProcessorData and this processor is put back at the top
        /// of its queue so it runs again next. A SEFAZConsultException marks the whole lot as Error
        /// instead. Exceptions of any other type leave this method unhandled.
        /// </summary>
        public override void Process()
        {
            try
            {
                // The connection is loaded on first run. GetSchemaFilePath and the SEFAZ consult
                // in CheckAbortedDocuments read _connection, so it must be set before either runs.
                if (_connection == null)
                {
                    SetNFeConnection();
                }
                // When the processor may not run yet it is enqueued again, and nothing else
                // happens, not even the LastExecution stamp.
                if (!AllowProcess())
                {
                    Enqueue();
                    return;
                }

                // LastExecution is stamped before the aborted-document check, so it is set even
                // when that check ends the lot without sending it.
                _processor.LastExecution = DateTime.Now;
                // The lot is sent only when CheckAbortedDocuments returns true, meaning events are
                // still left after aborted, unconfirmed ones were removed. A false result has
                // already written the lot status itself.
                if (CheckAbortedDocuments())
                    SendEventLot();
            }
            catch (SEFAZConsultException sce)
            {
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", sce.Message);
                var sameTransactionMethods = new List<DAOMethodInvocationItem>();
                var processIds = new List<Int64>();
                // Process IDs come from every processor still in DicProcessors, so the Error
                // status reaches each event of the lot, and DateTime.MinValue is passed as the lot
                // date.
                foreach (var proc in _processor.DicProcessors.Values)
                {
                    processIds.Add(proc.ProcessorData.ProcessID);
                }
                SetEventLot(LotStatus.Error, DateTime.MinValue, processIds, sameTransactionMethods);
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            catch (DataBaseException ex)
            {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Builds the schema path from the connector folder and the connection's CabEvents value,
        /// used both as a folder and in the file name. For example, CabEvents "1.00" gives
        /// ...\schemas\NFeEventoCancelamento\1.00\eventoCancNFe_v1.00.xsd.
        /// </summary>
        protected override string GetSchemaFilePath()
        {
            return $"{RegConfig.Instance.ConnectorFolder}\\schemas\\NFeEventoCancelamento\\{_connection.CabEvents}\\eventoCancNFe_v{_connection.CabEvents}.xsd";
        }

        protected override eFormsMessages.Messages GetSendingEventMessage()
        {
            return eFormsMessages.Messages.SendingNFeCancelEvent;
        }

        /// <summary>
        /// Nothing in sameTransactionMethods reaches the database until InvokeDAOMethods near the
        /// end. An exception inside the loop, such as a cStat that Int32.Parse cannot read, leaves
        /// every batched change of the lot unwritten. Calls that do not take the list, such as
        /// InsertLogStatus and InsertLogMessage, are outside that batch.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            //adicionado a funçao que sobscreve as informaçoes NULL no Objeto VO
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Maps each processor VO to the NewProcessVO queued for it with AddProcess. The keys
            // become processors only after the batch runs, and FormsProcessorVO keys go to the
            // forms lot manager instead of the cold queue.
            var coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            // File writes are collected apart from the DAO items and run only after the database
            // batch has been invoked.
            var writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            // Lets the pass after the loop find events of the lot that got no answer in the
            // returned XML.
            var returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Cancelamento NFe do lote: {1}", _processor.IdentifyList.Count,
                _processor.LotID);

            XmlManipulation manipulador = new XmlManipulation();
            // The loop below treats each Read as one returned event and takes that event's XML
            // from XMLResult.
            manipulador.ExecuteXMLReader(xmlReturned, "retEvento", "infEvento", true);

            // These locals keep the values of a cStat 578 event for the resend that runs after the
            // batch. Each later 578 overwrites them, so when several events get 578 only the last
            // one is resent.
            var has578 = false;
            var s578Nsec = string.Empty;
            var s578DhRegEvento = string.Empty;
            var infEventoXml = string.Empty;
            IProcessor s578Processor = null;
            var s578InfEventoXml = string.Empty;

            // Both variables are declared outside the loop, so after it ends they hold the last
            // returned event's processor and cStat. ReprocessCtat578 receives the 578 event's
            // own values instead.
            IProcessor eventProcessor = null;
            var cStat = 0;
            while (manipulador.Read())
            {
                infEventoXml = manipulador.XMLResult;
                // The event ID taken from the infEvento is the key of DicProcessors. An ID that is
                // not in the lot is logged and skipped, and it is not added to returnedEventIds.
                string eventId = EventsHelper.GetEventIdAttribute(infEventoXml, _processor.DicProcessors.Values.ToList());
                var evtProcessor = default(EventProcessorVO);
                if (_processor.DicProcessors.ContainsKey(eventId))
                {
                    eventProcessor = _processor.DicProcessors[eventId];
                    evtProcessor = (EventProcessorVO)eventProcessor.ProcessorData;
                    returnedEventIds.Add(eventId);
                }
                else
                {
                    _log.DebugFormat("Evento de Cancelamento NFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventId, _processor.LotID, infEventoXml);
                    continue;
                }
                cStat = Int32.Parse(manipulador.TagSeek(infEventoXml, "cStat"));
                var xMotivo = manipulador.TagSeek(infEventoXml, "xMotivo");
                _log.DebugFormat("Evento de Cancelamento NFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventId, _processor.LotID, cStat, xMotivo);

                // The 578 values are captured before the branch below, whose rejection path
                // handles this event like any other. The resend itself happens only after the lot
                // is written, and only in a central ambient.
                if (cStat == 578)
                {
                    s578Nsec = manipulador.TagSeek(infEventoXml, "nSeqEvento");
                    s578DhRegEvento = manipulador.TagSeek(infEventoXml, "dhRegEvento");
                    s578Processor = eventProcessor;
                    s578InfEventoXml = infEventoXml;
                    has578 = true;
                }

                // ConsultDuplicateEvent receives cStat and infEventoXml by reference and may
                // replace both. An event answered with 573 or 580 can therefore end up on the
                // accepted path, using the XML that call returns.
                if (cStat == 573 || cStat == 580)
                {
                    ConsultDuplicateEvent(eventProcessor, eventId, ref cStat, ref infEventoXml, sameTransactionMethods);
                }

                // Any cStat other than these three, after the possible replacement above, takes
                // the rejection path. The log text below shows the received wording only for 135,
                // and the out-of-deadline wording for 151 and 155.
                if (cStat == 135
                    || cStat == 151
                    || cStat == 155)
                {
                    // A match means CheckAbortedDocuments confirmed the original NFe in SEFAZ by
                    // its digest. Its authorization is recorded first, so the send-process items
                    // come before the cancellation items in the batch.
                    dynamic authProcess = _authProcess.FirstOrDefault(item => ((dynamic)item).Process.LogDocId == evtProcessor.LogDocID);
                    if (authProcess != null)
                    {
                        ProcessAuthorization(authProcess.Process, authProcess.Xml, coldProcessDic, evtProcessor, sameTransactionMethods, writeRepositoryFilesMethods);
                    }
                    _log.DebugFormat("Evento de Cancelamento NFe: {0} - lote: {1} - {2}", eventId, _processor.LotID,
                        cStat.Equals(135) ? "RECEBIDO" : "Cancelamento homologado fora de prazo");

                    // eAutXml is set before the cancel statistics item further down, which reads
                    // it.
                    evtProcessor.eAutXml = infEventoXml;
                    // The B2B XML is built from the event document, its answer and the
                    // connection's event header version. It is then saved as the proc event and
                    // reused by CreateColdEventProcess below.
                    var b2bXml = B2BHelper.GetXmlEventB2BNFe(evtProcessor.eXml, infEventoXml, _connection.CabEvents);

                    SaveProcEvent(writeRepositoryFilesMethods, evtProcessor, b2bXml);

                    // UpdateProcess returns the process whose JobID is reported to
                    // FSDAPrintBlockerManager and from which the B2B process is created.
                    var curProcess = UpdateProcess(sameTransactionMethods, evtProcessor);

                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(curProcess.JobID, curProcess);

                    // CreateB2BProcess returns false when the document has a ReturnAborted status.
                    // Only then is a ColdUpdateRelated process created, from the matching
                    // _authProcess entries.
                    var isB2BProccess = CreateB2BProcess(sameTransactionMethods, evtProcessor, curProcess);
                    if (!isB2BProccess)
                        CreateColdUpdateRelatedProcess(sameTransactionMethods, coldProcessDic, evtProcessor);

                    // Automatic printing is switched on by the event's own job flag, while the
                    // Forms connection is searched among the links of the lot processor's job.
                    if (evtProcessor.TorrelioJob is TorrelioNfeJobVO torrelioNfeJobVO && torrelioNfeJobVO.AutomaticPrintForCancel)
                    {
                        FormConnectionVO formConnection = null;
                        // Links are ordered by connection type and the first Form connection found
                        // is used. With none, formConnection stays null and the last error branch
                        // below is logged.
                        foreach (var torrelioLink in ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.OrderBy(
                            x => x.OutputConnection.ConnectionType))
                        {
                            if (torrelioLink.OutputConnection.ConnectionType == OutputConnectionType.Form)
                            {
                                formConnection = (FormConnectionVO)torrelioLink.OutputConnection;
                                break;
                            }
                        }

                        if (formConnection != null && formConnection.Print)
                        {
                            var dadosSat = string.Empty;
                            // The print is built from the authorized NFeSend process of the
                            // document, which supplies the document, authorization XML, extra
                            // document and printer. Without that process no print is created.
                            var process = ProcessorData.ProcessService.GetProcess(evtProcessor.LogDocID, ProcessorEnum.NFeSend,
                                LogDocumentStatusEnum.Authorized);

                            if (process != null)
                            {
                                // The new VO combines data from the authorized send process with
                                // the event's job, queue manager and document number.
                                var processorVo = new ProcessorVO
                                {
                                    eAutXml = process.AutXml,
                                    eXml = process.Document,
                                    TorrelioJob = evtProcessor.TorrelioJob,
                                    ExtraDoc = process.ExtraDoc,
                                    InputFileName = process.InputFileName,
                                    QueueManager = eventProcessor.ProcessorData.QueueManager,
                                    RegistryProcessID = process.RegistryProcessID,
                                    LogDocID = process.LogDocId,
                                    DocumentKey = process.DocumentKey,
                                    DocumentNumber = evtProcessor.DocumentNumber,
                                    PrinterId = process.PrinterID
                                };

                                // The fifth argument is true unless the lot's TpEmis is 1, 4, 6 or
                                // 7. When the returned VO has a positive PrinterId, it overrides
                                // the printer on the new print process.
                                var formsProccessor = ReceiveManager.GetFormsProcessorVO(processorVo, formConnection, ref dadosSat,
                                    true, !_processor.TpEmis.IsIn("1", "4", "6", "7"), false, true);
                                if (formsProccessor != null)
                                {
                                    // The print process is built from the Forms connection and the
                                    // new VO, not from the event VO.
                                    var printProcess = ReceiveManager.GetNewProcessVO(formConnection, ProcessorEnum.FormsSend, processorVo);
                                    if (formsProccessor.PrinterId > 0)
                                        printProcess.PrinterID = formsProccessor.PrinterId;
                                    sameTransactionMethods.Add(
                                        new DAOMethodInvocationItem(DAOMethod.AddProcess, printProcess));
                                    // The print process is keyed by the forms VO, so after the
                                    // batch it is routed to FormsLotManager rather than the cold
                                    // queue.
                                    coldProcessDic[formsProccessor] = printProcess;
                                }
                                else
                                {
                                    _log.Error("Não será gerada a impressão automática do cancelamento da chave " + eventProcessor.ProcessorData.DocumentKey + ". Não foi possível criar o processo de impressão da chave do evento.");
                                }
                            }
                            else
                            {
                                _log.Error("Não será gerada a impressão automática do cancelamento da chave " + eventProcessor.ProcessorData.DocumentKey +
                                             ". Não foi possível encontrar o processo de autorização da chave do evento.");
                            }
                        }
                        else
                        {
                            _log.Error("Não será gerada a impressão automática do cancelamento da chave " + eventProcessor.ProcessorData.DocumentKey + ". O Job " + _processor.TorrelioJob.Name +
                                         " não possui uma conexão de saída Forms ou a mesma está indisponível para impressão.");
                        }
                    }

                    CreateColdEventProcess(b2bXml, evtProcessor, sameTransactionMethods, coldProcessDic);

                    // IntegrateCancEventsAsCanc chooses which ERP integration step follows an
                    // accepted event. The same flag picks between the two rejection steps in the
                    // other branches.
                    var erpStep = ((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc
                        ? ProcessorEnum.IntegrationCancelFromCancelProcessRetXml
                        : ProcessorEnum.IntegrationCancelFromEventProcessRetXml;
                    MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.Messages.CancelNFe,
                        eFormsMessages.StatusMessages.WellFormed, eFormsMessages.MessageType.Evento);

                    // Cancelled is recorded for every accepted event. CancelledOutOfDate is added
                    // on top of it only for cStat 155.
                    MessagesManager.InsertLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Cancelled);
                    if (cStat == 155)
                        MessagesManager.InsertLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.CancelledOutOfDate);

                    // In a central ambient EventAuthorized is queued in the batch together with
                    // cStat. Elsewhere it goes through InsertLogStatus, which does not take the
                    // batch list.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        var logDocumentStatus = new LogDocumentStatusVO();
                        logDocumentStatus.Kind = LogDocumentStatusEnum.EventAuthorized;
                        logDocumentStatus.ProcessId = evtProcessor.ProcessID;
                        logDocumentStatus.StatusDate = DateTime.Now;
                        logDocumentStatus.DocumentId = evtProcessor.LogDocID;
                        logDocumentStatus.CStat = cStat;

                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertLogMessageStatus, logDocumentStatus));
                    }
                    else
                    {
                        MessagesManager.InsertLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized);
                    }

                    ERPManager.CreateIntegrationProcess(evtProcessor, erpStep, sameTransactionMethods);

                    // The cancel statistics item carries the event answer stored in eAutXml above,
                    // the document key and the connection's ambient type.
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus,
                        evtProcessor.eAutXml, evtProcessor.DocumentKey, true,
                        StatisticsDocumentType.Saida, evtProcessor.TorrelioJob, evtProcessor.LogDocID, _connection.ambientType));

                    var protNfe = manipulador.TagSeek(infEventoXml, "nProt");
                    // The event row is updated with cStat, the registration date read from the
                    // event XML and nProt. The rejection path passes null in place of a protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), protNfe));

                    MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, eFormsMessages.StatusMessages.WellFormed, eFormsMessages.MessageType.Evento, cStat);

                    #region Atualiza dados PowerBI
                        // The job is read with an as cast. The data-analysis record uses the
                        // document key without its prefix, and the event XML as the return.
                        var job = _processor.TorrelioJob as TorrelioNfeJobVO;
                        if (job.TORRELIOSpaceDataAnalysis)
                        {
                            var powerBIContext = new NFeEmissionContext
                            {
                                Job = job,
                                DocumentKey =
                                    eventProcessor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix(),
                                DocumentLegacy = eventProcessor.ProcessorData.eXml,
                                RetXml = infEventoXml,
                                EventType = "110111",
                                DocumentType = DocumentTypeEnum.Documento
                            };

                            _log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}",
                                powerBIContext.DocumentKey);
                            PowerBIManager.InsertNFeEmission(powerBIContext);
                        }
                    #endregion
                }
                else
                {
                    _log.DebugFormat("Evento de Cancelamento NFe: {0} - lote: {1} - REJEITADO", eventId,
                        _processor.LotID);

                    // xMotivo here is the value parsed before ConsultDuplicateEvent, while cStat
                    // may have been replaced by that call.
                    var dynamicMessage = HelperXml.GetDynamicMessage(new eFormsMessages.NFeSendFactory(), cStat, xMotivo);

                    MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, eFormsMessages.StatusMessages.Erro, eFormsMessages.MessageType.Evento, cStat, dynamicMessage);

                    // A central ambient records only RejectedEvent. Other ambients batch both
                    // SpecificCStatForIntegration and Rejected with the same cStat.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.NFe);
                    else
                    {
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.NFe);
                    }

                    var erpStep = ((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRejected : ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml;
                    ERPManager.CreateIntegrationProcess(evtProcessor, erpStep, sameTransactionMethods);

                    // Rejected statistics are built from the event document itself, not from an
                    // answer XML.
                    var stat = new StatisticsItemVO(evtProcessor.eXml, evtProcessor.DocumentKey, StatisticsStatus.Rejected, true, StatisticsDocumentType.Saida,
                        evtProcessor.TorrelioJob, _connection.ambientType);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, stat));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(infEventoXml), null));
                }

                // Both paths finalize the document's pending status, then ask for a possible
                // automatic reprocess based on the final cStat.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                HelperXml.VerifyProcessForAutoReprocess(eventProcessor.ProcessorData.ProcessID, cStat, eventProcessor.ProcessorData.LogDocID, true, _log, evtProcessor.TorrelioJob.kind);
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de Cancelamento NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Events of the lot that got no infEvento in the answer are treated as failed with
            // cStat 999. eventProcessor is reused here for each of them.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Cancelamento NFe {0} não estava presente no retorno do lote", key);

                    eventProcessor = _processor.DicProcessors[key];
                    // Outside a central ambient the failure goes to ERP integration with a
                    // rejection step. The central branch instead updates the event row with 999
                    // and finalizes the document, which the other branch does not do.
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration,
                            eFormsMessages.Messages.EventNotReturned, eFormsMessages.StatusMessages.Erro, 999, sameTransactionMethods);

                        var erpStep = ((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRejected : ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml;
                        ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, erpStep, sameTransactionMethods);
                        MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.NFe, eFormsMessages.StatusMessages.Erro, eFormsMessages.MessageType.Evento, 999);
                    }
                    else
                    {
                        MessagesManager.AddLogMessage(eventProcessor, eFormsMessages.Messages.EventNotReturned, eFormsMessages.StatusMessages.Erro, sameTransactionMethods, eFormsMessages.MessageType.Evento);
                        MessagesManager.AddLogMessage(eventProcessor, MessageFactoryType.NFe, eFormsMessages.StatusMessages.Erro, 999, sameTransactionMethods, eFormsMessages.MessageType.Evento);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);

                        //Atualiza o evento no repositório para o último status sem o DHEvento
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null));
                        //Solta o documento para ser processado sem aguardar por evento
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    }
                }
            });

            // The lot is marked Sent with the current time and null process IDs, in the same batch
            // as every change queued above.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // One call writes the whole batch. The file writes and processor queueing below run
            // only after it returns.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Writes the repository files collected above, such as the -aut.xml from
            // ProcessAuthorization and the items SaveProcEvent added, after the database batch.
            Repository.WriteFiles(writeRepositoryFilesMethods);

            // Each key VO gets ProcessID and ProcessDataID from the NewProcessVO queued with
            // AddProcess, read after InvokeDAOMethods has run. It is then turned into a processor
            // of that process's ProcessorType.
            foreach (var procVo in coldProcessDic.Keys)
            {
                procVo.ProcessID = coldProcessDic[procVo].ProcessID;
                procVo.ProcessDataID = coldProcessDic[procVo].ProcessDataID;
                var coldProc = ProcessorFactory.Instance.CreateProcessor(
                    coldProcessDic[procVo].ProcessorType,
                    procVo);

                // Forms VOs, built for automatic printing, go to the forms lot manager. All other
                // keys go to the cold queue of the lot's queue manager.
                if (procVo is FormsProcessorVO)
                    FormsLotManager.Instance.EnqueueProcessor(coldProc);
                else
                    _processor.QueueManager.ColdQueue.Enqueue(coldProc);
            }

            _log.DebugFormat("Lote de eventos de Cancelamento NFe: {0} atualizado no banco de dados", _processor.LotID);

            // The 578 resend uses its own list and is skipped outside a central ambient. By then
            // the lot's own changes are already written, so a failure in the resend does not undo
            // them.
            if (has578 && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                ReprocessCtat578(new List<DAOMethodInvocationItem>(), s578Nsec, s578DhRegEvento, s578InfEventoXml, s578Processor, 578);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Returns true when the document already has an EventRequeuedForSending status for a
        /// cancellation event with the same sequence number. This limits the 578 resend to one
        /// automatic attempt per nSeqEvento.
        /// </summary>
        private bool IsEventAlreadyReprocessed(IProcessor eventProcessor, string sequenceNumber)
        {
            return eventProcessor.ProcessorData.LogDocumentService.HasStatusWithSameNSec(
                eventProcessor.ProcessorData.LogDocID,
                LogDocumentStatusEnum.EventRequeuedForSending,
                sequenceNumber,
                EventEnum.NFeCanc);
        }

        /// <summary>
        /// cStat is passed on to the requeue status. The method holds the calling thread 5000 ms
        /// before the event is queued again, with SEFAZ's registration date as dhEvento.
        /// </summary>
        private void ReprocessCtat578(List<DAOMethodInvocationItem> sameTransactionMethods, string nSeq,
            string returnDate, string infEventoXml, IProcessor eventProcessor, int cStat)
        {
            // The check runs before the wait, so an event that was already resent returns at once.
            if (IsEventAlreadyReprocessed(eventProcessor, nSeq))
            {
                _log.DebugFormat(
                    "Documento com cStat 578 ja foi reprocessado, portanto não será realizada nova tentativa automatica de reenvio");
                return;
            }

            Thread.Sleep(5000);

            _log.DebugFormat(
                    "Documento rejeitado com cStat 578 será reprocessado utilizando a data do retorno da Sefaz como data do evento");

            // If building the resend input throws, the requeue status below is not added and
            // nothing in the list is invoked.
            ResendEventWithUpdatedDHevento(sameTransactionMethods, returnDate, infEventoXml, eventProcessor);

            AddLogMessageAndStatus(sameTransactionMethods, eventProcessor, cStat);

            _log.DebugFormat("Documento reenfileirado para envio");

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// The message number passed is the hash code of the EventReschedulled enum member, and
        /// msgDesc defaults to null.
        /// </summary>
        private static void AddLogMessageAndStatus(List<DAOMethodInvocationItem> sameTransactionMethods, IProcessor eventProcessor, int cstat, string msgDesc = null)
        {
            MessagesManager.AddLogMessageAndStatus(eventProcessor.ProcessorData.ProcessID,
                eventProcessor.ProcessorData.LogDocID,
                LogDocumentStatusEnum.EventRequeuedForSending,
                MessageFactoryType.Geral,
                eFormsMessages.StatusMessages.Erro,
                cstat,
                eFormsMessages.Messages.EventReschedulled.GetHashCode(),
                sameTransactionMethods, msgDesc, eFormsMessages.MessageType.Evento);
        }

        /// <summary>
        /// Builds the XmlData for printing a cancelled NFe. Each step takes the previous Xml, in
        /// this order: nProt, the EPEC registration when UseEPEC is set, the original description,
        /// the reprint message, then the watermark. job must be a TorrelioNfeJobVO, otherwise the
        /// cast yields null and the UseEPEC check throws.
        /// </summary>
        public static string CreateXmlData(LogDocumentVO logDocument, TorrelioJobVO job, NewProcessVO process)
        {
            var nfeDataParameters = new NFeXmlDataParameters();
            XMLDataUtil.FillConvertNFeXmlDataVO(nfeDataParameters, job as TorrelioNfeJobVO);
            nfeDataParameters.VerifyNotPrintFormulary = true;
            nfeDataParameters.FilePath = process.InputFileName;
            nfeDataParameters.Xml = HelperXml.GetXmlWithNprot(process.Document, process.AutXml);
            if ((job as TorrelioNfeJobVO).UseEPEC)
                nfeDataParameters.Xml =
                    HelperXml.GetXmlWithNRegEPEC(logDocument.DocumentId, nfeDataParameters.Xml);
            nfeDataParameters.Xml =
                HelperXml.GetXmlWithDescDocOriginal(logDocument.DocumentId, nfeDataParameters.Xml);
            nfeDataParameters.Xml =
                HelperXml.GetXmlWithRePrintMessage(logDocument.DocumentId, nfeDataParameters.Xml,
                    GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
            nfeDataParameters.ExtraDoc = process.ExtraDoc;
            nfeDataParameters.WaterMark = "cancelled_watermark.png";
            nfeDataParameters.DocumentKey = logDocument.DocumentKey;
            var fullXmlData = XmlDataService.GetXmlDataNFe(nfeDataParameters);
            return fullXmlData;
        }

        void ResendEventWithUpdatedDHevento(List<DAOMethodInvocationItem> sameTransactionMethods, string returnDate, string infEventoXml, IProcessor eventProcessor)
        {
            try
            {
                // The event's stored legacy document is loaded by ProcessDataID, given the new
                // dhEvento, and queued as a new database input.
                var documentLegacy = ProcessorData.ProcessService.GetDocumentLegacyFromProcessData(eventProcessor.ProcessorData.ProcessDataID);
                var documentLegacyEventUpdated = UpdateEventDateInXml(returnDate, documentLegacy);
                var torrelioJob = (TorrelioNfeJobVO)eventProcessor.ProcessorData.TorrelioJob;
                // The new input is queued under the events job key and the id of the event's own
                // job.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertDatabaseInput, documentLegacyEventUpdated, torrelioJob.EventsJobKey, torrelioJob.id));
            }
            catch (Exception ex)
            {
                _log.DebugFormat(string.Format("Erro durante o processo de reenfileiramento do documento. Exceção: {0}", ex));
                // The exception is logged and thrown again, so ReprocessCtat578 stops before
                // writing its batch.
                throw ex;
            }
        }

        /// <summary>
        /// Changing dhEvento alters signed content, so the old signature would no longer match. The
        /// Signature element is removed after the tag update.
        /// </summary>
        static string UpdateEventDateInXml(string returnDate, string documentLegacy)
        {
            var docLegWithUpdatedDHevento = HelperXml.UpdateTagValue(documentLegacy, "dhEvento", returnDate);
            return HelperXml.RemoveSignatureTag(docLegWithUpdatedDHevento);
        }

        /// <summary>
        /// Returns true when the lot should be sent, possibly trimmed. Returns false when the lot
        /// was ended here: either document search answered cStat 000, which marks the whole lot
        /// Error, or every event was removed, which marks it Sent. Events with an Authorized status
        /// and no ReturnAborted status are skipped without consulting SEFAZ.
        /// </summary>
        private bool CheckAbortedDocuments()
        {
            _log.DebugFormat("Iniciando processo de verificação de existência de documentos abortados para o lote: {0}", _processor.LotID);
            var nonProcEvents = new List<string>();
            // A local copy that loses each removed event. It is stored back on the processor only
            // when some events remain.
            var eLotXml = _processor.eLotXml;
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            foreach (var eventIdWithPrefix in _processor.IdentifyList)
            {
                // The start positions of the <evento elements are recomputed on each pass, because
                // earlier removals shift them in eLotXml.
                var eventIdIndex = new List<Int32>();
                int eventIndex;
                try
                {
                    eventIndex = eLotXml.IndexOf("<evento ");
                }
                catch (Exception)
                {
                    // A failing IndexOf, for example on a null lot XML, is logged and this event
                    // is skipped without any SEFAZ check.
                    _log.DebugFormat("Erro ao processar lote: {0}. \n Xml processado: {1}", _processor.LotID, eLotXml);
                    continue;
                }

                // For a lot whose <evento elements start at 40, 300 and 560, the list becomes [40,
                // 300, 560]. It is used below to find the element that encloses an event ID.
                while (eventIndex > -1)
                {
                    eventIdIndex.Add(eventIndex);
                    eventIndex = eLotXml.IndexOf("<evento ", eventIndex + 1);
                }

                var curEventProcessor = _processor.DicProcessors[eventIdWithPrefix];
                var docStatusService = curEventProcessor.ProcessorData.LogDocumentService;
                var isDocReturnAborted = docStatusService.HasStatus(curEventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.ReturnAborted);
                // A ReturnAborted document is checked even when it also has Authorized. A document
                // without Authorized is checked too.
                if (isDocReturnAborted == false && docStatusService.HasStatus(curEventProcessor.ProcessorData.LogDocID,
                    LogDocumentStatusEnum.Authorized)) continue;

                //Verifica na Sefaz se a NFe foi realmente autorizada
                var autXmlFromSEFAZ = string.Empty;
                // With document search enabled, the call repeats every 500 ms until it returns
                // non-empty text. No attempt limit is applied.
                if (GeneralSettings.Instance.GeneralSettingsConfig != null &&
                    GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    while (string.IsNullOrEmpty(autXmlFromSEFAZ))
                    {
                        autXmlFromSEFAZ = WSNFeManager.GetAutXmlFromDocSearch(curEventProcessor.ProcessorData, false, true, true);
                        // A document search answer with cStat 000 ends the check. The current
                        // event is finished with the not catalogued error, the whole lot goes to
                        // Error and nothing is sent. Events finished earlier in this loop keep the
                        // status already written for them.
                        if (autXmlFromSEFAZ?.Contains("<cStat>000</cStat>") == true)
                        {
                            _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}",
                                new XmlManipulation().TagSeek(autXmlFromSEFAZ, "xMotivo"));
                            _log.Debug("Gerando processo de integração de Erro não catalogado");

                            FinishProcessWithNotCataloguedError((EventProcessorVO)curEventProcessor.ProcessorData);
                            sameTransactionMethods = new List<DAOMethodInvocationItem>();
                            var processIds = new List<Int64>();
                            foreach (var proc in _processor.DicProcessors.Values)
                            {
                                processIds.Add(proc.ProcessorData.ProcessID);
                            }
                            SetEventLot(LotStatus.Error, DateTime.MinValue, processIds, sameTransactionMethods);
                            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                            return false;
                        }

                        if (string.IsNullOrEmpty(autXmlFromSEFAZ))
                            Thread.Sleep(500);

                    }
                }
                else
                {
                    try
                    {
                        // A failed SEFAZ consult here is only logged. autXmlFromSEFAZ stays empty,
                        // so the event counts as not confirmed below.
                        autXmlFromSEFAZ =
                            WSNFeManager.GetAutXml(curEventProcessor.ProcessorData.DocumentKey, curEventProcessor,
                                _connection);
                    }
                    catch (SEFAZConsultException)
                    {
                        _log.DebugFormat("Web Service de consulta indisponível, o processo de cancelamento continuará normalmente.");
                    }
                }
                var autForErrors = new XmlManipulation();
                var statusCode = autForErrors.TagSeek(autXmlFromSEFAZ, "cStat");
                var authorizedInSefaz = false;
                // Only a non-empty answer with cStat "100" is compared. Its digVal must equal the
                // DigestValue in the document of one of the document's NFeSend processes, and the
                // first match is stored in _authProcess for ProcessReturn.
                if (!string.IsNullOrEmpty(autXmlFromSEFAZ) && statusCode == "100")
                {
                    var digVal = autForErrors.TagSeek(autXmlFromSEFAZ, "digVal");
                    var procList = _processor.ProcessService.GetProcessList(
                        curEventProcessor.ProcessorData.LogDocID,
                        ProcessorEnum.NFeSend);

                    foreach (var curProc in procList)
                    {
                        // DigestValue is read from each stored send document and compared as plain
                        // text with the digVal SEFAZ returned.
                        var digValProc = autForErrors.TagSeek(curProc.Document, "DigestValue");
                        if (digValProc != digVal) continue;
                        authorizedInSefaz = true;
                        dynamic syncItem = new System.Dynamic.ExpandoObject();
                        syncItem.Process = curProc;
                        syncItem.Xml = autXmlFromSEFAZ;
                        _authProcess.Add(syncItem);
                        break;
                    }
                }

                // Only a ReturnAborted document that could not be matched this way is finished
                // with an error and removed. A non-aborted document without Authorized stays in
                // the lot whatever SEFAZ answered.
                if (isDocReturnAborted && !authorizedInSefaz)
                {
                    _log.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ (cStat = '{1}'). Finalizando processo {2} com erro", curEventProcessor.ProcessorData.DocumentKey, statusCode, curEventProcessor.ProcessorData.ProcessID);

                    FinishProcessWithCstat999((EventProcessorVO)curEventProcessor.ProcessorData);
                    var manipulador = new XmlManipulation();
                    // With the ID at 330 and element starts [40, 300, 560], lastOccurencePosition
                    // ends at 300, the last start before the ID. The removed text runs from that
                    // opening tag through its infEvento, Signature and closing tag.
                    var idOccurencePosition = eLotXml.IndexOf(eventIdWithPrefix);
                    var lastOccurencePosition = 0;
                    foreach (var occurence in eventIdIndex)
                    {
                        if (occurence < idOccurencePosition)
                            lastOccurencePosition = occurence;
                        else
                            break;
                    }

                    // Covers the opening <evento tag up to and including its first >.
                    var evtTagLength = eLotXml.IndexOf(">", lastOccurencePosition) - lastOccurencePosition + 1;
                    var evtReturn = eLotXml.Substring(lastOccurencePosition, evtTagLength);
                    evtReturn += manipulador.SelectTag(eLotXml, "infEvento", "Id", eventIdWithPrefix);
                    // The Signature is searched from the event ID onward, so it is the first
                    // signature after this event's infEvento.
                    var signatureBegin = eLotXml.IndexOf("<Signature", idOccurencePosition);
                    var signatureEnd = eLotXml.IndexOf("</Signature>", idOccurencePosition);
                    // 12 is the length of </Signature>, so the substring ends with that closing
                    // tag.
                    var signatureTag = eLotXml.Substring(signatureBegin, signatureEnd + 12 - signatureBegin);
                    evtReturn = evtReturn + signatureTag + "</evento>";
                    nonProcEvents.Add(eventIdWithPrefix);
                    // Replace removes the rebuilt text only if it matches the lot XML character
                    // for character. If the pieces differ from the original markup, the event
                    // stays in the XML while it is still dropped from the processor lists below.
                    eLotXml = eLotXml.Replace(evtReturn, "");
                }
            }

            if (nonProcEvents.Count == 0)
            {
                return true;
            }

            sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // When some but not all events were removed, they leave DicProcessors and
            // IdentifyList. The lot goes back to Created with the remaining process IDs, and the
            // trimmed XML is kept for sending.
            if (nonProcEvents.Count > 0 && nonProcEvents.Count < _processor.DicProcessors.Count)
            {
                foreach (var eventId in nonProcEvents)
                {
                    _processor.DicProcessors.Remove(eventId);
                    _processor.IdentifyList.Remove(eventId);
                }

                var processIds = new List<Int64>();
                foreach (var proc in _processor.DicProcessors.Values)
                {
                    processIds.Add(proc.ProcessorData.ProcessID);
                }
                SetEventLot(LotStatus.Created, DateTime.MinValue, processIds, sameTransactionMethods);
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                _processor.eLotXml = eLotXml;
                return true;
            }

            // Reached only when every event of the lot was removed. The lot is closed as Sent and
            // nothing is sent.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            _log.DebugFormat("Todos os eventos do lote de eventos de {0} ID {1} estavam com status de retorno abortado e não autorizados.", Name, _processor.LotID);
            return false;
        }

        /// <summary>
        /// Método para finalizar o processo de evento com uma mensagem de erro generico
        /// </summary>
        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {
            // Queues the process Error status, document finalization, the event row update with
            // the NAO_CATALOGADO code and the current time, the rejection status and the ERP
            // rejection step, then writes them in one call. A central ambient records
            // RejectedEvent, other ambients Rejected. InsertLogMessage is outside the batch.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            int cstat = (int)eFormsMessages.Statuscstat.NAO_CATALOGADO;

            //atualiza o status do processo para erro
            sameTransactionMethods.Add(
                new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                            processor.ProcessID,
                                            NewProcessStatus.Error));

            //finaliza o documento
            sameTransactionMethods.Add(
                new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                            processor.LogDocID,
                                            LogDocumentPendingStatusEnum.Finalized));

            sameTransactionMethods.Add(
              new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                                          processor.EventID,
                                          ((int)eFormsMessages.Statuscstat.NAO_CATALOGADO),
                                          System.DateTime.Now,
                                          null));

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID,
                                                        processor.LogDocID,
                                                        LogDocumentStatusEnum.RejectedEvent,
                                                        MessageFactoryType.NFe,
                                                        eFormsMessages.StatusMessages.Erro,
                                                        cstat,
                                                        cstat,
                                                        sameTransactionMethods, null);
            else
                MessagesManager.AddLogMessageAndStatus(processor.ProcessID,
                                                        processor.LogDocID,
                                                        LogDocumentStatusEnum.Rejected,
                                                        MessageFactoryType.NFe,
                                                        eFormsMessages.StatusMessages.Erro,
                                                        cstat,
                                                        cstat,
                                                        sameTransactionMethods, null);

            MessagesManager.InsertLogMessage(processor.ProcessID,
                                            processor.LogDocID,
                                            MessageFactoryType.NFe,
                                            eFormsMessages.StatusMessages.Erro,
                                            (int)eFormsMessages.Statuscstat.NAO_CATALOGADO, null,
                                            eFormsMessages.MessageType.Evento);

            var erpStep = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRejected
                                                                                     : ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml;
            ERPManager.CreateIntegrationProcess(processor, erpStep, sameTransactionMethods);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }


        /// <summary>
        /// Método para finalizar o processo de evento com cStat 999 para lote de evento
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {
            // Follows the same sequence as FinishProcessWithNotCataloguedError, with the same
            // NAO_CATALOGADO code. The status is always SpecificCStatForIntegration with the
            // ConsultDocumentNFeEvent message, in any ambient.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            int cStat = (int)eFormsMessages.Statuscstat.NAO_CATALOGADO;

            //mudar para status de erro
            sameTransactionMethods.Add(
                new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                            processor.ProcessID,
                                            NewProcessStatus.Error));

            //finaliza o documento
            sameTransactionMethods.Add(
                new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                            processor.LogDocID,
                                            LogDocumentPendingStatusEnum.Finalized));

            sameTransactionMethods.Add(
              new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                                          processor.EventID,
                                          ((int)eFormsMessages.Statuscstat.NAO_CATALOGADO),
                                          System.DateTime.Now,
                                          null));

            MessagesManager.AddLogMessageAndStatus(processor.ProcessID,
                                                    processor.LogDocID,
                                                    LogDocumentStatusEnum.SpecificCStatForIntegration,
                                                    eFormsMessages.Messages.ConsultDocumentNFeEvent,
                                                    eFormsMessages.StatusMessages.Erro,
                                                    cStat,
                                                    sameTransactionMethods, null);

            MessagesManager.InsertLogMessage(processor.ProcessID,
                                            processor.LogDocID,
                                            MessageFactoryType.NFe,
                                            eFormsMessages.StatusMessages.Erro,
                                            cStat, null,
                                            eFormsMessages.MessageType.Evento);

            var erpStep = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRejected
                                                                                     : ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml;
            ERPManager.CreateIntegrationProcess(processor, erpStep, sameTransactionMethods);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Records the SEFAZ-confirmed authorization of the original NFe. The send process gets
        /// AutXml only when it has none, an Authorized status with cStat 100 is batched, and a
        /// ColdSend process is made unless the document is already Colded. The authorization XML is
        /// queued to be written as the document key followed by -aut.xml.
        /// </summary>
        void ProcessAuthorization(NewProcessVO sendProcess, string authXml, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO eventProcessor, List<DAOMethodInvocationItem> sameTransactionMethods, List<MethodInvocationItem> writeRepositoryFilesMethods)
        {
            if (string.IsNullOrEmpty(sendProcess.AutXml))
            {
                sendProcess.AutXml = authXml;
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, sendProcess));
            }

            MessagesManager.AddLogMessageAndStatus(sendProcess.ProcessID, sendProcess.LogDocId, LogDocumentStatusEnum.Authorized,
                                                   MessageFactoryType.NFe, eFormsMessages.StatusMessages.WellFormed, 100,
                                                   sameTransactionMethods);


            if (!_processor.LogDocumentService.HasStatus(sendProcess.LogDocId, LogDocumentStatusEnum.Colded))
            {
                CreateColdAuthProcess(sameTransactionMethods, coldProcessDic, eventProcessor, sendProcess);
            }

            var autFileName = eventProcessor.DocumentKey + "-aut.xml";
            Repository.AddWriteFileMethod(authXml, autFileName, _processor.TorrelioJob.id, eventProcessor.DocumentKey, eventProcessor.LogDocID, writeRepositoryFilesMethods);
        }

        /// <summary>
        /// For each cold connection, a clone of the event VO is filled with the send process's
        /// document, authorization XML, extra document, input file and IDs, and a ColdSend process
        /// is queued for it. A null connection list creates nothing, and an empty ExtraDoc becomes
        /// null.
        /// </summary>
        private void CreateColdAuthProcess(List<DAOMethodInvocationItem> sameTransactionMethods,
                                           IDictionary<ProcessorVO, NewProcessVO> coldProcessDic,
                                           ProcessorVO processor, NewProcessVO sendProcess)
        {
            
            var coldConections = GetColdConnections();
            if (coldConections == null) return;
            coldConections.ForEach(coldConnection =>
            {
                // Cloning leaves the event VO unchanged and gives each connection its own copy to
                // use as the dictionary key.
                var curProcessorVO = (ProcessorVO)processor.Clone();
                curProcessorVO.eAutXml = sendProcess.AutXml;
                curProcessorVO.eXml = sendProcess.Document;
                curProcessorVO.ExtraDoc = !string.IsNullOrEmpty(sendProcess.ExtraDoc) ? sendProcess.ExtraDoc : null;
                curProcessorVO.InputFileName = sendProcess.InputFileName;
                curProcessorVO.RegistryProcessID = sendProcess.RegistryProcessID;
                curProcessorVO.ProcessDataID = sendProcess.ProcessDataID;
                string dados = null;
                var coldProcessVO = ReceiveManager.GetColdProcessorVO(curProcessorVO, coldConnection,
                    ref dados, false, false);
                var curColdProcessVo = ReceiveManager.GetNewProcessVO(coldConnection,
                    ProcessorEnum.ColdSend, coldProcessVO);
                coldProcessDic[coldProcessVO] = curColdProcessVo;

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, curColdProcessVo));
            });
        }

        /// <summary>
        /// Returns whether a B2B process was created. A ReturnAborted document gets none.
        /// </summary>
        private bool CreateB2BProcess(List<DAOMethodInvocationItem> sameTransactionMethods,
                                      EventProcessorVO evtProcessor,
                                      NewProcessVO curProcess)
        {
            var isReturnAborted = _processor.LogDocumentService.HasStatus(evtProcessor.LogDocID, LogDocumentStatusEnum.ReturnAborted);
            if (!isReturnAborted)
                B2BHelper.CreateB2BProcess(evtProcessor.eXml, evtProcessor.AddDataXml, curProcess, true, sameTransactionMethods, _log);
            return !isReturnAborted;
        }

        /// <summary>
        /// Processa contingência automatica que tambem atualiza
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        /// <param name="coldProcessDic"></param>
        /// <param name="processor"></param>
        private void CreateColdUpdateRelatedProcess(List<DAOMethodInvocationItem> sameTransactionMethods,
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO processor)
        {
            

            // For every cold connection and every _authProcess entry with this LogDocID, a
            // ColdUpdateRelated process is queued when the job's
            // AutomateContingencyDocumentsGenerationReturn flag is set. Each pair gets its own
            // clone carrying the cold connection as OutputConnection.
            var coldConections = GetColdConnections();
            if (coldConections == null) return;
            coldConections.ForEach(coldConnection =>
            {
                foreach (dynamic process in _authProcess)
                {
                    if (!(process.Process.LogDocId == processor.LogDocID)) continue;
                    if (!((TORRELIOEletronicJobVO)_processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn) continue;
                    // Cria o processo do job de contingencia
                    var newProcessor = (ProcessorVO) processor.Clone();
                    newProcessor.OutputConnection = coldConnection;

                    var coldRelatedProcessVo = ReceiveManager.GetNewProcessVO(coldConnection,
                        ProcessorEnum.ColdUpdateRelated, newProcessor);

                    coldProcessDic[newProcessor] = coldRelatedProcessVo;

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldRelatedProcessVo));
                }
            });
        }
    }
}
