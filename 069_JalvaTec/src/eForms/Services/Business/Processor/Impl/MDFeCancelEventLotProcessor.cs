/*
 * Sends and settles a lot of MDFe cancellation events. Process first runs CheckAbortedDocuments,
 * which queries the authorized XML for each event whose document is aborted or not yet authorized.
 * It records any confirmed authorization in _authProcess, and it cuts out of the lot XML the
 * aborted events it cannot confirm. Only after that check does it call SendEventLot. ProcessReturn
 * then walks each infEvento of the SEFAZ reply and matches it to a lot processor. It queues
 * database operations for accepted, rejected and unanswered events into one list, runs that list
 * in a single InvokeDAOMethods call, writes the event files and enqueues the cold processes.
 * _authProcess is filled by the check and read later by ProcessReturn and
 * CreateColdUpdateRelatedProcess, so the check must come first.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using JalvaTec.Util;
using static JalvaTec.eForms.Services.Business.Statistics.StatisticsItemVO;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processador do lote de eventos
    /// </summary>
    public class MDFeCancelEventLotProcessor : AbstractMDFeEventLotProcessor
    {
        /// <summary>
        /// Holds ExpandoObject entries with Process, the MDFeSend process whose DigestValue
        /// matched, and Xml, the authorized XML returned by the query. CheckAbortedDocuments adds
        /// them; ProcessReturn and CreateColdUpdateRelatedProcess pick entries by comparing
        /// Process.LogDocId with a log document id.
        /// </summary>
        private List<dynamic> _authProcess;
        /// <summary>
        /// Nome do processo
        /// </summary>
        public override string Name
        {
            // Also used as the lot type label in the log message written when every event of the
            // lot was removed.
            get { return "Cancelamento"; }
        }

        /// <summary>
        /// Código do processador
        /// </summary>
        public override string Code
        {
            get { return "110111"; }
        }

        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="processor"></param>
        public MDFeCancelEventLotProcessor(ProcessorVO processor) : base(processor)
        {
            // Starts empty for each instance, so the authorization loops in ProcessReturn and
            // CreateColdUpdateRelatedProcess do nothing unless CheckAbortedDocuments confirmed an
            // authorization.
            _authProcess = new List<dynamic>();
        }

        /// <summary>
        /// Efetua o processamento
        /// </summary>
        public override void Process()
        {
            try
            {
                // The connection is loaded on the first run and reused on later calls while
                // _connection stays set.
                if (_connection == null)
                    SetMDFeConnection();

                // When processing is not allowed, the processor goes back to the queue and returns
                // before LastExecution is touched.
                if (!AllowProcess())
                {
                    Enqueue();
                    return;
                }
                _processor.LastExecution = DateTime.Now;

                // CheckAbortedDocuments returns false after a document search reported an error
                // (the lot is already set to Error) or after every event was removed (the lot is
                // already set to Sent); in both cases nothing is sent.
                if (CheckAbortedDocuments())
                    SendEventLot();
            }
            catch (SEFAZConsultException exception)
            {
                // A SEFAZ contact failure marks the whole lot as Error, passing the ProcessID of
                // every processor still in the lot.
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", exception.Message);

                var sameTransactionMethods = new List<DAOMethodInvocationItem>();
                var processesIds = new List<long>();
                foreach (var processor in _processor.DicProcessors.Values)
                {
                    processesIds.Add(processor.ProcessorData.ProcessID);
                }
                // SetEventLot only adds operations to the list; nothing reaches the database until
                // InvokeDAOMethods runs on the next line.
                SetEventLot(LotStatus.Error, DateTime.MinValue, processesIds, sameTransactionMethods);

                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            catch (DataBaseException exc)
            {
                // On a database failure the exception is kept on ProcessorData and the processor
                // is put at the front of the queue so it runs again before the others.
                ProcessorData.DBException = exc;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Path que guarda o schema do xml do evento
        /// </summary>
        protected override string GetSchemaFilePath()
        {
            // Builds ConnectorFolder\schemas\mdfe\<CabEvents>; Directory.GetDirectories throws if
            // that folder does not exist.
            var directory = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + _connection.CabEvents;
            // Takes the subfolder whose full path sorts last in descending string order; with
            // subfolders ending in "a" and "b", the "b" one is chosen. With no subfolders the
            // value is null and the returned path starts at the file name part.
            var secondDir = Directory.GetDirectories(directory).OrderByDescending(x => x).FirstOrDefault();
            return secondDir + @"\evCancMDFe_v" + _connection.CabEvents + ".xsd";
        }

        /// <summary>
        /// Messagem que informa que está enviando o lote de eventos
        /// </summary>
        protected override Messages GetSendingEventMessage()
        {
            return Messages.MDFeSendingCancelEventLote;
        }

        /// <summary>
        /// Realiza o tratamento do retorno da SEFAZ
        /// </summary>
        /// <param name="xmlReturned">Retorno da SEFAZ</param>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML documents of all lot processors; HelperXml.FreeMemory at the end of
            // this method releases them again.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Every database change for this reply is collected here and applied by one
            // InvokeDAOMethods call after all events are handled.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Pairs the processor data of each cold process with its process record; filled during
            // the loop and by CreateColdUpdateRelatedProcess, and read only after the database
            // call so the stored ids can be copied back.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();

            // Files are written by Repository.WriteFiles only after the database operations have
            // run.
            var filesToSave = new List<MethodInvocationItem>();
            // Keeps the keys matched in the reply, so lot entries SEFAZ did not answer can be
            // found after the loop.
            var returnedEventIds = new List<string>();
            _log.DebugFormat("Varrendo os {0} eventos de Cancelamento MDFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);
            XmlManipulation xml = new XmlManipulation();
            // Each Read moves to the next infEvento inside retEventoMDFe and exposes that
            // element's XML through XMLResult.
            xml.ExecuteXMLReader(xmlReturned, "retEventoMDFe", "infEvento", true);
            while (xml.Read())
            {
                string currentEventReturn = xml.XMLResult;
                // The id and the document key are read from the lot XML (_processor.eLotXml), not
                // from the current reply element.
                string id = EventsHelper.GetEventIdAttribute(_processor.eLotXml, "chMDFe", 3);

                var keyDocument = xml.TagSeek(_processor.eLotXml, "chMDFe");

                //VERIFICA SE RETORNOU A CHAVE NO RETORNO DO EVENTO
                if (!currentEventReturn.Contains("chMDFe"))
                {
                    currentEventReturn = currentEventReturn.Replace("</xMotivo>", string.Format("</xMotivo><chMDFe>{0}</chMDFe>", keyDocument));
                }

                //VERIFICA SE RETORNOU O TIPO DO EVENTO NO RETORNO DO EVENTO
                if (!currentEventReturn.Contains("tpEvento"))
                {
                    var tpEvento = xml.TagSeek(_processor.eLotXml, "tpEvento");
                    currentEventReturn = currentEventReturn.Replace("</chMDFe>", string.Format("</chMDFe><tpEvento>{0}</tpEvento>", tpEvento));
                }

                // The first candidate key found in DicProcessors wins; replies with no match are
                // logged and skipped, so they never enter returnedEventIds.
                var possibleKeys = EventsHelper.GetPossibleKeys(id);

                var identify = possibleKeys.FirstOrDefault(k => _processor.DicProcessors.ContainsKey(k));

                IProcessor lotProcessor;
                EventProcessorVO processor;
                if (identify != null)
                {
                    lotProcessor = _processor.DicProcessors[identify];
                    processor = (EventProcessorVO)lotProcessor.ProcessorData;
                    returnedEventIds.Add(identify);
                }
                else
                {
                    _log.DebugFormat("Evento de Cancelamento MDFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", id, _processor.LotID, currentEventReturn);
                    continue;
                }

                // Int32.Parse throws if the cStat text is not an integer, and the exception leaves
                // ProcessReturn before anything in the list has been executed.
                int cstat = Int32.Parse(xml.TagSeek(currentEventReturn, "cStat"));
                string xMotive = xml.TagSeek(currentEventReturn, "xMotivo");

                _log.DebugFormat("Evento de Cancelamento MDFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", id, _processor.LotID, cstat, xMotive);

                // For cStat 631 or 218, ConsultDuplicateEvent may rewrite id, cstat and the reply
                // XML by reference, so the acceptance test below sees the outcome of that lookup.
                if (cstat == 631 || cstat == 218)
                {
                    ConsultDuplicateEvent(lotProcessor, ref id, ref cstat, ref currentEventReturn, sameTransactionMethods);
                }

                // cStat 135 or 136 is the accepted path; every other value, including one
                // rewritten above, goes to the rejection branch.
                if (cstat == 135 || cstat == 136)
                {
                    _log.DebugFormat("Evento de Cancelamento MDFe: {0} - lote: {1} - RECEBIDO", id, _processor.LotID);

                    // The log document is found by job id and document key; the authorization
                    // steps inside run only when that document does not yet have the Authorized
                    // status.
                    long idLogDocument = _processor.LogDocumentService.FindLogDocumentIDByKey(_processor.TorrelioJob.id, keyDocument);

                    if (!_processor.LogDocumentService.HasStatus(idLogDocument, LogDocumentStatusEnum.Authorized))
                    {
                        foreach (var dynamicObj in _authProcess)
                        {
                            // For the _authProcess entry of this log document, the MDFe is logged
                            // as Authorized with code 100 and its process is saved again with
                            // AutXml set to the authorized XML.
                            if (dynamicObj.Process.LogDocId == idLogDocument)
                            {
                                // Criando log para indicar que o documento em questão foi autorizado,
                                // não por nosso sistema, apenas via SEFAZ
                                MessagesManager.AddLogMessageAndStatus(
                                                dynamicObj.Process.ProcessID,
                                                dynamicObj.Process.LogDocId,
                                                LogDocumentStatusEnum.Authorized,
                                                MessageFactoryType.MDFe,
                                                StatusMessages.Rule,
                                                100,
                                                sameTransactionMethods);

                                ((NewProcessVO)dynamicObj.Process).AutXml = dynamicObj.Xml;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(
                                                                DAOMethod.AddProcess,
                                                                new object[] { (NewProcessVO)dynamicObj.Process }));

                                // Only for a link group that has members: each member with a Cold
                                // output connection gets its own cold process built from the
                                // authorized MDFe data.
                                if (_processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO &&
                                    ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                                {
                                    foreach (TORRELIOLinkComponentVO component in ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                                    {
                                        if (component.OutputConnection.ConnectionType != OutputConnectionType.Cold)
                                            continue;

                                        // A clone is used so the event processor itself keeps its
                                        // event data; the clone carries the authorized XML,
                                        // document and ids of the MDFe process, with an empty
                                        // ExtraDoc stored as null.
                                        ProcessorVO cloneProcessor = (ProcessorVO)processor.Clone();
                                        cloneProcessor.eAutXml = dynamicObj.Xml;
                                        cloneProcessor.eXml = dynamicObj.Process.Document;
                                        cloneProcessor.ExtraDoc = string.IsNullOrEmpty(dynamicObj.Process.ExtraDoc) == false ? dynamicObj.Process.ExtraDoc : null;
                                        cloneProcessor.InputFileName = dynamicObj.Process.InputFileName;
                                        cloneProcessor.RegistryProcessID = dynamicObj.Process.RegistryProcessID;
                                        cloneProcessor.ProcessDataID = dynamicObj.Process.ProcessDataID;
                                        cloneProcessor.LogDocID = dynamicObj.Process.LogDocId;
                                        cloneProcessor.ProcessID = dynamicObj.Process.ProcessID;
                                        cloneProcessor.DocumentKey = processor.DocumentKey;

                                        // GetColdProcessorVO can report a problem through
                                        // errorMessage, but the value is not read here.
                                        string errorMessage = null;
                                        ColdProcessorVO coldProcessor = ReceiveManager.GetColdProcessorVO(cloneProcessor,
                                                                            (ColdConnectionVO)component.OutputConnection,
                                                                            ref errorMessage, false, false);
                                        NewProcessVO coldProcess = ReceiveManager.GetNewProcessVO((ColdConnectionVO)component.OutputConnection,
                                                                            ProcessorEnum.ColdSend, coldProcessor);

                                        // The pair is kept so that, after the database call, the
                                        // cold processor can be given the process ids and
                                        // enqueued.
                                        coldProcessDic[coldProcessor] = coldProcess;
                                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess,
                                                                                               new object[] { coldProcess }));
                                    }
                                }
                            }
                        }
                    }
                    // The reply, possibly patched with chMDFe and tpEvento, becomes the event's
                    // authorized XML before the B2B XML is built from it.
                    processor.eAutXml = currentEventReturn;
                    // The event XML is signed with the job certificate and joined with the reply
                    // into the B2B XML, which is both saved as the event file and passed to the
                    // cold event process.
                    string xmlAssin = HelperXml.SignXmlEventMDFe(processor.eXml, _processor.TorrelioJob.CertName);
                    string xmlB2B = B2BHelper.GetXmlEventB2BMDFe(xmlAssin, currentEventReturn, _connection.CabEvents);
                    
                    SaveProcEvent(filesToSave, processor, xmlB2B);

                    var newProcess =
                        UpdateProcess(sameTransactionMethods, processor);

                    // Aborted documents get ColdUpdateRelated processes through
                    // CreateColdUpdateRelatedProcess instead of a B2B process.
                    bool wasAborted = _processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ReturnAborted);
                    if (!wasAborted)
                        B2BHelper.CreateB2BProcess(processor.eXml, processor.AddDataXml, newProcess, true, sameTransactionMethods, _log);
                    else
                        CreateColdUpdateRelatedProcess(sameTransactionMethods, coldProcessDic, processor);

                    CreateColdEventProcess(xmlB2B, processor, sameTransactionMethods, coldProcessDic);

                    // The following calls queue the integration process, the cancel statistics,
                    // the log messages, the Cancelled and EventAuthorized statuses and the event
                    // update, all in the same list.
                    ERPManager.CreateIntegrationProcess(processor,
                                                        ProcessorEnum.IntegrationEventFromEventProcessRetXml,
                                                        sameTransactionMethods, NewProcessStatus.NotProcessed);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus,
                                    new object[] { processor.eAutXml, processor.DocumentKey, false, StatisticsDocumentType.Saida, processor.TorrelioJob, processor.LogDocID, _connection.AmbientType }));

                    MessagesManager.AddLogMessage(lotProcessor,
                            Messages.ProcessMDFeEvents,
                            StatusMessages.Rule,
                            sameTransactionMethods);

                    MessagesManager.AddLogMessageAndStatus(
                        lotProcessor,
                        LogDocumentStatusEnum.Cancelled,
                        MessageFactoryType.MDFe,
                        StatusMessages.Rule,
                        cstat,
                        sameTransactionMethods);

                    MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    // The protocol number from the reply is stored with the event; the rejection
                    // branch and unanswered entries store null instead.
                    string nProt = xml.TagSeek(currentEventReturn, "nProt");

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processor.EventID, cstat, EventsHelper.GetDHRegEvento(currentEventReturn), nProt }));
                }
                else
                {
                    _log.DebugFormat("Evento de Cancelamento MDFe: {0} - lote: {1} - REJEITADO", id, _processor.LotID);

                    // Builds the rejection text from cStat and xMotivo, and it is used both in the
                    // immediate log message and in the integration message.
                    string statusDescription = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cstat, xMotive);

                    MessagesManager.InsertLogMessage(lotProcessor,
                                                     MessageFactoryType.MDFe,
                                                     StatusMessages.Erro,
                                                     MessageType.Error,
                                                     cstat,
                                                     statusDescription);

                    // In a central ambient only the RejectedEvent status is queued; otherwise an
                    // integration message, the Rejected status, an integration process and a
                    // Rejected statistics item are queued.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(lotProcessor.ProcessorData.ProcessID, lotProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cstat, sameTransactionMethods);
                    else
                    {
                        // Adiciona log de mensagem da integração
                        MessagesManager.AddLogMessageAndStatus(
                            lotProcessor,
                            LogDocumentStatusEnum.SpecificCStatForIntegration,
                            MessageFactoryType.MDFe,
                            StatusMessages.Erro,
                            cstat, sameTransactionMethods,
                            statusDescription);

                        // Altera status do processo
                        MessagesManager.AddLogStatus(lotProcessor.ProcessorData.ProcessID,
                                                     lotProcessor.ProcessorData.LogDocID,
                                                     LogDocumentStatusEnum.Rejected,
                                                     cstat, sameTransactionMethods);

                        ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat,
                                                            sameTransactionMethods, NewProcessStatus.NotProcessed);

                        StatisticsItemVO statisticsItem = new StatisticsItemVO(processor.eXml,
                                                                        processor.DocumentKey,
                                                                        StatisticsStatus.Rejected, false,
                                                                        StatisticsDocumentType.Saida,
                                                                        processor.TorrelioJob, _connection.AmbientType);

                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem,
                            new object[] { statisticsItem }));
                    }
                    // atualiza o evento
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processor.EventID, cstat, EventsHelper.GetDHRegEvento(currentEventReturn), null }));
                }

                // Runs for accepted and rejected events alike. When no auto reprocess is set up,
                // removal from the MDFe control table depends on the job flags: with
                // WaitCancOrCloseEvents set, only 135 or 136 removes; with only
                // WaitPendingCancOrCloseEvents set, any outcome removes, so a rejected event is
                // removed too; with neither set, nothing is removed.
                bool toAdd = HelperXml.VerifyProcessForAutoReprocess(lotProcessor.ProcessorData.ProcessID, cstat,
                                                                    lotProcessor.ProcessorData.LogDocID, true, _log, processor.TorrelioJob.kind);
                if (!toAdd)
                {
                    bool addPendingCancOrClose = ((TorrelioMDFeJobVO)processor.TorrelioJob).WaitPendingCancOrCloseEvents;
                    bool addCancOrClose = ((TorrelioMDFeJobVO)processor.TorrelioJob).WaitCancOrCloseEvents;

                    if (addCancOrClose && (cstat == 135 || cstat == 136))
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(
                                                    DAOMethod.RemoveFromTBMdfeControl,
                                                    new object[] { processor.LogDocID }));
                    }
                    else if (addPendingCancOrClose && !addCancOrClose)
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(
                                                    DAOMethod.RemoveFromTBMdfeControl,
                                                    new object[] { processor.LogDocID }));
                    }
                }

                // Informa a finalização do processamento do documento
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                    new object[] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de Cancelamento MDFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            // Lot keys with no matched reply entry are settled with code 999. The indexer on
            // DicProcessors relies on IdentifyList and DicProcessors holding the same keys, which
            // CheckAbortedDocuments keeps by removing from both.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Cancelamento MDFe {0} não estava presente no retorno do lote", key);
                    IProcessor lotProcessor = _processor.DicProcessors[key];

                    // A central ambient queues two error messages and the RejectedEvent status;
                    // otherwise a single integration message with SpecificCStatForIntegration is
                    // queued.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(lotProcessor, Messages.AttachmentMDFAuthorization, StatusMessages.Erro,
                                                      sameTransactionMethods);

                        MessagesManager.AddLogMessage(lotProcessor,
                                        MessageFactoryType.MDFe,
                                        StatusMessages.Erro,
                                        999,
                                        sameTransactionMethods);

                        MessagesManager.AddLogStatus(lotProcessor.ProcessorData.ProcessID, lotProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent,
                                                       999, sameTransactionMethods);
                    }
                    else
                    {
                        // Adiciona log de mensagem da integração
                        MessagesManager.AddLogMessageAndStatus(
                            lotProcessor,
                            LogDocumentStatusEnum.SpecificCStatForIntegration,
                            Messages.AttachmentMDFAuthorization,
                            StatusMessages.Erro,
                            999, sameTransactionMethods);
                    }

                    var ie = JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat;
                    ERPManager.CreateIntegrationProcess(lotProcessor.ProcessorData, ie, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    // The registration time is read from the whole reply, since no event element
                    // for this key exists in it.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[]
                    {
                        lotProcessor.ProcessorData.EventID, 999,
                        EventsHelper.GetDHRegEvento(xmlReturned),
                        null
                    }));

                    // Informa a finalização do processamento do documento
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                        new object[] { lotProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

                    // Receives no method list, so this message is outside the batch that
                    // InvokeDAOMethods runs.
                    MessagesManager.InsertLogMessage(lotProcessor, MessageFactoryType.MDFe,
                                                     StatusMessages.Erro, MessageType.Error,
                                                     999, null);
                }
            });

            // The lot is marked Sent with the current time as the last queued operation, and the
            // whole list is then executed at once.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            Repository.WriteFiles(filesToSave);

            //CRIAÇÃO DOS PROCESSOS COLD
            foreach (var processorVO in coldProcessDic.Keys)
            {
                processorVO.ProcessID = coldProcessDic[processorVO].ProcessID;
                processorVO.ProcessDataID = coldProcessDic[processorVO].ProcessDataID;
                IProcessor lotProcessor = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[processorVO].ProcessorType,
                                                                                    processorVO);
                _processor.QueueManager.ColdQueue.Enqueue(lotProcessor);
            }

            _log.DebugFormat("Lote de eventos de Cancelamento MDFe: {0} atualizado no banco de dados", _processor.LotID);

            // Releases the XML documents loaded at the start of the method.
            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Checks each lot event whose document is aborted or not authorized and decides whether
        /// the lot may be sent. It returns true when no event was removed or when only part of them
        /// were, and false when a document search reports an error or when every event was removed.
        /// </summary>
        private bool CheckAbortedDocuments()
        {
            var toRemove = new List<string>();
            var lotXml = _processor.eLotXml;
            var methods = new List<DAOMethodInvocationItem>();
            foreach (var identify in _processor.IdentifyList)
            {
                // Collects the start of every "<eventoMDFe " tag in the current lot text; this is
                // redone per key because removals shorten lotXml.
                var startTagsPosition = new List<int>();
                var startPosition = lotXml.IndexOf("<eventoMDFe ");
                while (startPosition > -1)
                {
                    startTagsPosition.Add(startPosition);
                    startPosition = lotXml.IndexOf("<eventoMDFe ", startPosition + 1);
                }
                var proc = _processor.DicProcessors[identify];
                var logDocService = proc.ProcessorData.LogDocumentService;

                bool wasAborted = logDocService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.ReturnAborted);

                // Only events whose document has ReturnAborted, or lacks Authorized, are queried;
                // the rest keep their place in the lot unchanged.
                if (wasAborted || !logDocService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    string autXml = string.Empty;

                    // With the document search enabled, the query repeats every 500 ms until it
                    // returns text. A reply with cStat 000 finishes this event with an
                    // uncatalogued error, marks the lot as Error and stops the whole check with
                    // false.
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        while(string.IsNullOrEmpty(autXml))
                        {
                            autXml = WSMDFeManager.GetAutXmlFromDocSearch(proc.ProcessorData, false, true, true);

                            if(autXml != null && autXml.Contains("<cStat>000</cStat>"))
                            {
                                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", new XmlManipulation().TagSeek(autXml, "xMotivo"));
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                FinishProcessWithNotCataloguedError((EventProcessorVO)proc.ProcessorData);

                                methods = new List<DAOMethodInvocationItem>();
                                var processesIds = new List<long>();
                                foreach (var processor in _processor.DicProcessors.Values)
                                {
                                    processesIds.Add(processor.ProcessorData.ProcessID);
                                }
                                SetEventLot(LotStatus.Error, DateTime.MinValue, processesIds, methods);

                                _processor.ProcessService.InvokeDAOMethods(methods);

                                return false;
                            }

                            if(String.IsNullOrEmpty(autXml))
                                System.Threading.Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        // When the direct query fails with SEFAZConsultException, autXml stays
                        // empty, so the event counts as not authorized and cancellation goes on.
                        try
                        {
                            autXml = WSMDFeManager.GetAutXml(proc.ProcessorData.DocumentKey, proc, _connection);
                        }
                        catch (SEFAZConsultException)
                        {
                            _log.DebugFormat("Web Service de consulta indisponível, o processo de cancelamento continuará normalmente.");
                        }
                    }

                    var xmlMan = new XmlManipulation();
                    var cStat = xmlMan.TagSeek(autXml, "cStat");
                    var wasAuthorized = false;

                    // Authorization is confirmed only when cStat is 100 and the digVal of the
                    // reply equals the DigestValue of one of this log document's MDFeSend
                    // processes. For example, digVal "X" matches the process whose document has
                    // DigestValue "X", and the search stops at that first match.
                    if (!string.IsNullOrEmpty(autXml) && cStat == "100")
                    {
                        string hash = xmlMan.TagSeek(autXml, "digVal");
                        var mdfes = _processor.ProcessService.GetProcessList(proc.ProcessorData.LogDocID,
                                                                                 ProcessorEnum.MDFeSend);

                        foreach (var mdfe in mdfes)
                        {
                            string processHash = xmlMan.TagSeek(mdfe.Document, "DigestValue");
                            if (processHash == hash)
                            {
                                string newprot = xmlMan.TagSeek(autXml, "nProt");

                                wasAuthorized = true;
                                dynamic expandoObject = new ExpandoObject();
                                expandoObject.Process = mdfe;
                                expandoObject.Xml = autXml;
                                // Puts the protocol number into empty nProt elements in both the
                                // stored lot XML and the local copy; Replace fills every empty
                                // nProt element in the text.
                                _processor.eLotXml = _processor.eLotXml.Replace("<nProt></nProt>", "<nProt>" + newprot + "</nProt>");
                                lotXml = lotXml.Replace("<nProt></nProt>", "<nProt>" + newprot + "</nProt>");
                                _authProcess.Add(expandoObject);
                                break;
                            }
                        }
                    }

                    // Only aborted events that could not be confirmed are cut from the lot;
                    // unauthorized events that are not aborted stay in it even without
                    // confirmation.
                    if (wasAborted && !wasAuthorized)
                    {
                        _log.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ (cStat = '{1}'). Finalizando processo {2} com erro",
                            proc.ProcessorData.DocumentKey, cStat, proc.ProcessorData.ProcessID);

                        bool toAdd = HelperXml.VerifyProcessForAutoReprocess(proc.ProcessorData.ProcessID,
                                                                     Convert.ToInt32(cStat),
                                                                     proc.ProcessorData.LogDocID, true,
                                                                     _log, _processor.TorrelioJob.kind);

                        if(!toAdd)
                        {
                            bool addPendingCancOrClose = ((TorrelioMDFeJobVO)_processor.TorrelioJob).WaitPendingCancOrCloseEvents;
                            bool addCancOrClose = ((TorrelioMDFeJobVO)_processor.TorrelioJob).WaitCancOrCloseEvents;

                            // Unlike the return handling, cStat 217 here also triggers removal
                            // when WaitPendingCancOrCloseEvents is set.
                            if(addCancOrClose && cStat.IsEqualsAny(new string[] { "135", "136" }))
                            {
                                methods.Add(new DAOMethodInvocationItem(
                                                DAOMethod.RemoveFromTBMdfeControl,
                                                new object[] { proc.ProcessorData.LogDocID }));
                            }
                            else if ((addPendingCancOrClose && !addCancOrClose) || (addPendingCancOrClose && cStat == "217"))
                            {
                                methods.Add(new DAOMethodInvocationItem(
                                                DAOMethod.RemoveFromTBMdfeControl,
                                                new object[] { proc.ProcessorData.LogDocID }));
                            }

                            // These removals are executed right away, outside the lot update
                            // executed later.
                            _processor.ProcessService.InvokeDAOMethods(methods);
                        }

                        // The event is finished on its own with code 999 before its XML is cut out
                        // of the lot.
                        FinishProcessWithCstat999((EventProcessorVO) proc.ProcessorData);
                        var xmlMan2 = new XmlManipulation();
                        // Finds the event by its key inside lotXml and takes the last eventoMDFe
                        // start before it. With starts at 0, 500 and 1000 and the key at 620,
                        // finalPosition is 500.
                        var startTagPosition = lotXml.IndexOf(identify);

                        var finalPosition = 0;

                        foreach (var position in startTagsPosition)
                        {
                            if (position < startTagPosition)
                                finalPosition = position;
                            else
                                break;
                        }

                        // Takes the opening eventoMDFe tag, from its start up to and including its
                        // first ">".
                        var xmlToRemove = lotXml.Substring(finalPosition,
                                                                        lotXml.IndexOf(">", finalPosition) -
                                                                        finalPosition + 1);

                        // Adds the infEvento element with this Id, then the Signature element
                        // found after the key (12 is the length of "</Signature>") and the closing
                        // eventoMDFe tag. The Replace removes the event only if this joined text
                        // appears exactly in lotXml; otherwise lotXml is left as it was.
                        xmlToRemove += xmlMan2.SelectTag(lotXml, "infEvento", "Id", identify);

                        var signatureStartPosition = lotXml.IndexOf("<Signature", startTagPosition);
                        var signatureEndPosition = lotXml.IndexOf("</Signature>", startTagPosition);
                        var signatureXml = String.Empty;
                        if (signatureStartPosition != -1 && signatureEndPosition != -1)
                            signatureXml = lotXml.Substring(signatureStartPosition,
                                                                         (signatureEndPosition + 12) -
                                                                         signatureStartPosition);

                        xmlToRemove += signatureXml + "</eventoMDFe>";

                        toRemove.Add(identify);
                        lotXml = lotXml.Replace(xmlToRemove, "");
                    }
                }
            }

            // Nothing removed: the lot and its XML are left untouched and sending goes ahead.
            if(toRemove.Count == 0)
                return true;

            methods = new List<DAOMethodInvocationItem>();
            // Some events removed: they are dropped from both DicProcessors and IdentifyList, the
            // lot returns to Created with the remaining process ids, and the trimmed XML becomes
            // the lot XML to send.
            if(toRemove.Count > 0 && toRemove.Count < _processor.DicProcessors.Count)
            {
                foreach(var registry in toRemove)
                {
                    _processor.DicProcessors.Remove(registry);
                    _processor.IdentifyList.Remove(registry);
                }

                var processesIds = new List<long>();
                foreach (var processor in _processor.DicProcessors.Values)
                {
                    processesIds.Add(processor.ProcessorData.ProcessID);
                }
                SetEventLot(LotStatus.Created, DateTime.MinValue, processesIds, methods);
                _processor.ProcessService.InvokeDAOMethods(methods);
                _processor.eLotXml = lotXml;
                return true;

            }
            // Every event removed: the lot is marked Sent with the current time and false is
            // returned, so nothing is sent.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, methods);
            _processor.ProcessService.InvokeDAOMethods(methods);
            _log.DebugFormat("Todos os eventos do lote de eventos de {0} ID {1} estavam com status de retorno abortado e não autorizados.", Name, _processor.LotID);

            return false;
        }

        /// <summary>
        /// Finishes one event after a document search error. It sets the process to Error and the
        /// document to Finalized, stores the event with 999 and the current time, logs it as
        /// Rejected and queues an integration process, all in its own InvokeDAOMethods call.
        /// </summary>
        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {
            var methods = new List<DAOMethodInvocationItem>();
            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                         new object[] { processor.ProcessID, NewProcessStatus.Error }));

            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                                 new object[] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

            methods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[]
            {
                processor.EventID,
                 999,
                DateTime.Now,
                null
            }));

            MessagesManager.AddLogMessageAndStatus(
                processor.ProcessID,
                processor.LogDocID,
                LogDocumentStatusEnum.Rejected,
                MessageFactoryType.MDFe,
                StatusMessages.Erro,
                999,
                999,
                methods);

            MessagesManager.InsertLogMessage(
                processor.ProcessID,
                processor.LogDocID,
                MessageFactoryType.MDFe,
                StatusMessages.Erro,
                999,
                null);

            JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(processor,
            JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat,
            methods, NewProcessStatus.NotProcessed);

            _processor.ProcessService.InvokeDAOMethods(methods);
        }

        /// <summary>
        /// Finishes one event that was aborted and not confirmed. It follows the same steps as the
        /// uncatalogued error path, but it logs SpecificCStatForIntegration with the
        /// DocumentAuthorizedButNotReceived message instead of Rejected.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {
            var methods = new List<DAOMethodInvocationItem>();
            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                         new object[] { processor.ProcessID, NewProcessStatus.Error }));

            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                                 new object[] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));

            methods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[]
            {
                processor.EventID,
                 999,
                DateTime.Now,
                null
            }));

            MessagesManager.AddLogMessageAndStatus(
                processor.ProcessID,
                processor.LogDocID,
                LogDocumentStatusEnum.SpecificCStatForIntegration,
                Messages.DocumentAuthorizedButNotReceived,
                StatusMessages.Erro,
                999,
                methods);

            MessagesManager.InsertLogMessage(
                processor.ProcessID,
                processor.LogDocID,
                MessageFactoryType.MDFe,
                StatusMessages.Erro,
                999,
                null);

            JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess(processor,
            JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat,
            methods, NewProcessStatus.NotProcessed);

            _processor.ProcessService.InvokeDAOMethods(methods);
        }

        /// <summary>
        /// Queues a ColdUpdateRelated process for each cold connection and each _authProcess entry
        /// of this log document, but only when the job enables
        /// AutomateContingencyDocumentsGenerationReturn. Each process goes into coldProcessDic so
        /// ProcessReturn can enqueue it after the database call. A null connection list makes the
        /// method return without adding anything.
        /// </summary>
        private void CreateColdUpdateRelatedProcess(List<DAOMethodInvocationItem> sameTransactionMethods,
                                                    IDictionary<ProcessorVO, NewProcessVO> coldProcessDic,
                                                    ProcessorVO processor)
        {
            var coldConnections = GetColdConnections();

            if (coldConnections == null)
                return;

            coldConnections.ForEach(coldConnection =>
            {
                //ATUALIZAR DOCUMENTO (INTEGRAÇÃO)
                foreach (var dynamicObj in _authProcess)
                {
                    if (dynamicObj.Process.LogDocId == processor.LogDocID)
                    {
                        // The job is cast to TORRELIOEletronicJobVO, so a job of another type
                        // makes this cast throw.
                        if (((JalvaTec.Services.Business.TorrelioJob.TORRELIOEletronicJobVO) _processor.TorrelioJob)
                            .AutomateContingencyDocumentsGenerationReturn)
                        {
                            // Each connection gets its own clone so the processor passed in keeps
                            // its original output connection.
                            ProcessorVO cloneProcessor = (ProcessorVO) processor.Clone();
                            cloneProcessor.OutputConnection = coldConnection;

                            var newProcessVO = JalvaTec.Services.Util.ReceiveManager.GetNewProcessVO(
                                                                coldConnection, ProcessorEnum.ColdUpdateRelated, cloneProcessor);

                            coldProcessDic[cloneProcessor] = newProcessVO;
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess,
                                                                                   new object[] { newProcessVO }));
                        }
                    }
                }
            });
        }
    }
}
