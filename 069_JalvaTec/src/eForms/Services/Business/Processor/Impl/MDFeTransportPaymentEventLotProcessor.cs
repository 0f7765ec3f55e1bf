/*
 * Handles lots of MDFe transport-payment events (code 110116). First it checks which events can go
 * out, then it sends the lot, then it records the outcome of each event from the lot response.
 * Process checks the connection and scheduling gate and calls CheckAbortedDocuments before
 * SendEventLot. CheckAbortedDocuments may cut events out of the lot XML and the processor
 * collections, and it stores consulted authorizations in _authProcess. ProcessReturn later reads
 * _authProcess through CreateColdUpdateRelatedProcess. ProcessReturn gathers every database change
 * into one batch and commits it, then writes files and queues new cold processes.
 */
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Core;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Dynamic;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using System.Threading;
using System.IO;
using System.Linq;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Supplies the event name, code, message and XSD schema to the shared MDFe event-lot base, and
    /// adds its own pre-send pruning and return handling.
    /// </summary>
    public class MDFeTransportPaymentEventLotProcessor : AbstractMDFeEventLotProcessor
    {
        /// <summary>
        /// Each entry is an ExpandoObject with Process (an MDFeSend process whose DigestValue
        /// matched the consulted digVal) and Xml (the consultation response). Entries are only
        /// added, in CheckAbortedDocuments, and they are matched by LogDocId in
        /// CreateColdUpdateRelatedProcess.
        /// </summary>
        private List<object> _authProcess;
        /// <summary>
        /// Used in the log message when every event in a lot has been pruned.
        /// </summary>
        public override string Name { get { return "Pagamento da Operação de Transporte"; } }
        public override string Code { get { return "110116"; } }

        /// <summary>
        /// Starts _authProcess empty so CreateColdUpdateRelatedProcess can iterate it even if no
        /// consultation matched.
        /// </summary>
        public MDFeTransportPaymentEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        {
            this._authProcess = new List<object>();
        }

        /// <summary>
        /// Entry point for one run of the lot. It either requeues itself, or prunes and sends, or
        /// records a failure, depending on the gate and the exception caught.
        /// </summary>
        public override void Process()
        {
            try
            {
                // The connection is resolved only on first use and then kept for later runs of
                // this instance.
                if (_connection == null)
                    SetMDFeConnection();

                // When the gate refuses, the processor is put back in the queue and LastExecution
                // stays unchanged.
                if (!AllowProcess())
                {
                    Enqueue();
                    return;
                }

                // Stamped before pruning and sending, so a run counts as executed even if
                // CheckAbortedDocuments returns false.
                _processor.LastExecution = DateTime.Now;

                // A false result means CheckAbortedDocuments has already closed the lot (Error or
                // Sent), so nothing is sent.
                if (CheckAbortedDocuments())
                    SendEventLot();
            }
            catch (JalvaTec.eForms.VO.SEFAZConsultException ex)
            {
                // A SEFAZ failure marks the whole lot as Error with DateTime.MinValue. It passes
                // the ProcessID of every processor still in DicProcessors and commits in a single
                // DAO call.
                this._log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);
                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                List<long> process = new List<long>();
                foreach (var item in _processor.DicProcessors.Values)
                {
                    process.Add(item.ProcessorData.ProcessID);
                }
                this.SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Error, DateTime.MinValue, process, sameTransactionMethods);
                this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            catch (JalvaTec.eForms.Core.DataBaseException ex)
            {
                // The exception is kept on the processor data, and the processor goes to the front
                // of the queue so it is retried first.
                this.ProcessorData.DBException = ex;
                this.ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.MDFeTransportPayment;
        }

        protected override string GetSchemaFilePath()
        {
            // Example: with ConnectorFolder C:\conn and CabEvents 3.00, the search folder is
            // C:\conn\schemas\mdfe\3.00. Directory.GetDirectories throws if that folder does not
            // exist.
            string schemaFolder = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + _connection.CabEvents;
            // Takes the subfolder that sorts last in descending string order. If there are no
            // subfolders, path is null, and the concatenation below then begins with the file-name
            // part alone.
            string path = Directory.GetDirectories(schemaFolder).OrderByDescending(x => x).FirstOrDefault();
            return path + @"\evPagtoOperMDFe_v" + _connection.CabEvents + ".xsd";
        }

        /// <summary>
        /// Walks each infEvento of the lot response and records each matched event as received or
        /// rejected. Events from IdentifyList that were absent from the response get cStat 999.
        /// Everything goes into one DAO batch, and only after that batch is committed are files
        /// written and cold processors queued.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Runs on the same processor list that FreeMemory receives at the end of this method.
            HelperXml.FillXmlDocuments(this._processor, this._processor.DicProcessors.Values.ToList());
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Cold processes are only collected here. They are created and queued after the batch
            // commits, because the new ProcessID and ProcessDataID are copied from these
            // NewProcessVO values.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            // Filled by SaveProcEvent and handed to Repository.WriteFiles only after the database
            // batch has run.
            List<MethodInvocationItem> processOldList = new List<MethodInvocationItem>();
            // Keys matched in the response; any IdentifyList key not in here is treated as missing
            // from the return.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Pagamento da Operação de Transporte MDFe do lote: {1}",
                            _processor.IdentifyList.Count, _processor.LotID);

            XmlManipulation xml = new XmlManipulation();

            // Each Read() below moves to the next infEvento inside retEventoMDFe and exposes that
            // fragment in XMLResult.
            xml.ExecuteXMLReader(xmlReturned, "retEventoMDFe", "infEvento", true);

            while (xml.Read())
            {
                string xmlRetEvento = xml.XMLResult;
                // The event id comes from the sent lot XML (eLotXml), not from the response
                // fragment.
                string eventId = EventsHelper.GetEventIdAttribute(_processor.eLotXml, "chMDFe", 3);

                // The response fragment is patched so later helpers find chMDFe and tpEvento. The
                // chMDFe element is inserted right after </xMotivo>, using the value from the lot
                // XML.
                if (!xmlRetEvento.Contains("chMDFe"))
                {
                    string chMDFe = xml.TagSeek(_processor.eLotXml, "chMDFe");
                    xmlRetEvento = xmlRetEvento.Replace("</xMotivo>", string.Format("</xMotivo><chMDFe>{0}</chMDFe>", chMDFe));
                }
                // This runs after the chMDFe patch because it anchors on </chMDFe>. A fragment
                // that had neither tag ends up as
                // ...</xMotivo><chMDFe>k</chMDFe><tpEvento>t</tpEvento>...
                if (!xmlRetEvento.Contains("tpEvento"))
                {
                    string tpEvento = xml.TagSeek(_processor.eLotXml, "tpEvento");
                    xmlRetEvento = xmlRetEvento.Replace("</chMDFe>", string.Format("</chMDFe><tpEvento>{0}</tpEvento>", tpEvento));
                }

                List<string> possibleKeys = EventsHelper.GetPossibleKeys(eventId);
                // The first candidate key present in DicProcessors wins. With no match the
                // fragment is only logged and skipped, and if its key is in IdentifyList it is
                // finalized as missing in the loop further down.
                string key = possibleKeys.FirstOrDefault(k => this._processor.DicProcessors.ContainsKey(k));

                IProcessor evtProcessor;
                EventProcessorVO evtProcessorVO;

                if (key != null)
                {
                    evtProcessor = this._processor.DicProcessors[key];
                    evtProcessorVO = (EventProcessorVO)evtProcessor.ProcessorData;
                    returnedEventIds.Add(key);
                }
                else
                {
                    _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}",
                                    eventId, _processor.LotID, xmlRetEvento);
                    continue;
                }

                // cStat must be numeric text; int.Parse throws otherwise.
                int cStat = int.Parse(xml.TagSeek(xmlRetEvento, "cStat"));
                string motivo = xml.TagSeek(xmlRetEvento, "xMotivo");

                _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventId, _processor.LotID, cStat, motivo);

                // ConsultDuplicateEvent receives eventId, cStat and xmlRetEvento by ref, so the
                // EventReceived check below sees whatever values it leaves behind.
                if (cStat == (int)cStats.DocumentAlreadyReceived || cStat == (int)cStats.EventDuplicity)
                {
                    ConsultDuplicateEvent(evtProcessor, ref eventId, ref cStat, ref xmlRetEvento, sameTransactionMethods);
                }

                // Received path: it stores the return, builds the signed B2B XML, saves the file
                // entry, updates the process, creates cold and ERP integration processes, then
                // logs. All database work is queued in sameTransactionMethods.
                if (cStat == (int)cStats.EventReceived)
                {
                    _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe: {0} - lote: {1} - RECEBIDO", eventId, _processor.LotID);

                    evtProcessorVO.eAutXml = xmlRetEvento;

                    /*****Identificando e gravando na base o e-event assinado e seu protocolo*****/

                    string eventSigned = HelperXml.SignXmlEventMDFe(evtProcessorVO.eXml, this._processor.TorrelioJob.CertName, false);

                    // Merges the signed event with its return XML. The same xmlB2B is both saved
                    // to file and passed to the cold event process.
                    string xmlB2B = B2BHelper.GetXmlEventB2BMDFe(eventSigned, xmlRetEvento, _connection.CabEvents);

                    SaveProcEvent(processOldList, evtProcessorVO, xmlB2B);

                    UpdateProcess(sameTransactionMethods, evtProcessorVO);

                    // Related-document updates are generated only for documents that carry the
                    // ReturnAborted status. They also need a matching _authProcess entry from
                    // CheckAbortedDocuments.
                    if (HasReturnAborted(evtProcessorVO))
                    {
                        CreateColdUpdateRelatedProcess(sameTransactionMethods, coldProcessDic, evtProcessorVO);
                    }

                    CreateColdEventProcess(xmlB2B, evtProcessorVO, sameTransactionMethods, coldProcessDic);

                    ERPManager.CreateIntegrationProcess(evtProcessorVO, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    string numProt = xml.TagSeek(xmlRetEvento, "nProt");
                    // An accepted event records its nProt protocol; the rejected branch records
                    // null in the same slot.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessorVO.EventID, cStat, EventsHelper.GetDHRegEvento(xmlRetEvento), numProt));

                    MessagesManager.InsertLogMessage(evtProcessor, MessageFactoryType.MDFe, StatusMessages.Sucesso, MessageType.CStat, cStat, null);
                    MessagesManager.AddLogStatus(evtProcessor.ProcessorData.ProcessID, evtProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                    MessagesManager.AddLogStatus(evtProcessor.ProcessorData.ProcessID, evtProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.MDFeTransportPayment, sameTransactionMethods);
                }
                else
                {
                    // In a central environment, a rejection only gets a RejectedEvent status.
                    // Elsewhere it also gets the integration-specific status, a Rejected status
                    // and an ERP integration process.
                    _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe: {0} - lote: {1} - REJEITADO", eventId, _processor.LotID);

                    string dynamicMsg = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cStat, motivo);
                    MessagesManager.InsertLogMessage(evtProcessor, MessageFactoryType.MDFe, StatusMessages.Erro, MessageType.CStat, cStat, dynamicMsg);
                    
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(evtProcessor.ProcessorData.ProcessID, evtProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(evtProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.MDFe, StatusMessages.Erro, cStat, sameTransactionMethods, dynamicMsg);
                        MessagesManager.AddLogStatus(evtProcessor.ProcessorData.ProcessID, evtProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.MDFe);

                        ERPManager.CreateIntegrationProcess(evtProcessorVO, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                    }

                    // The event row is updated with the rejection cStat and the registration time
                    // read from the fragment.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, evtProcessorVO.EventID, cStat, EventsHelper.GetDHRegEvento(xmlRetEvento), null));
                }

                // Every matched event, received or rejected, has its pending status set to
                // Finalized in the same batch.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de Pagamento da Operação de Transporte MDFe do lote: {1}", _processor.IdentifyList.Count,
                            _processor.LotID);

            // Each IdentifyList key that never appeared in the response is closed with cStat 999.
            // It gets the same central or non-central split as a rejection and is finalized.
            this._processor.IdentifyList.ForEach(key =>
            {

                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Pagamento da Operação de Transporte MDFe {0} não estava presente no retorno do lote", key);

                    // IdentifyList and DicProcessors must hold the same keys;
                    // CheckAbortedDocuments removes pruned keys from both to keep this lookup
                    // valid.
                    IProcessor eventProcessor = this._processor.DicProcessors[key];
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(eventProcessor, Messages.Event_JobReturnError, StatusMessages.Erro,
                                                      sameTransactionMethods, MessageType.CStat);
                        MessagesManager.AddLogMessage(eventProcessor, MessageFactoryType.MDFe, StatusMessages.Erro, 999, sameTransactionMethods, MessageType.CStat);
                        MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID,
                                                     eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.Event_JobReturnError, StatusMessages.Erro, 999, sameTransactionMethods);

                        ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.MDFe, StatusMessages.Erro, MessageType.CStat, 999, null);
                    }

                    // The registration time is read from the whole lot response, because no
                    // fragment exists for this event.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, eventProcessor.ProcessorData.EventID, 999,
                                               EventsHelper.GetDHRegEvento(xmlReturned), null));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                }

            });

            // The lot is marked Sent with the current time, and the entire batch built above is
            // committed in one InvokeDAOMethods call.
            this.SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            Repository.WriteFiles(processOldList);

            foreach (ProcessorVO processor in coldProcessDic.Keys)
            {
                // Copies the ids assigned to the new process onto the cloned processor before the
                // factory builds the cold processor from it.
                processor.ProcessID = coldProcessDic[processor].ProcessID;
                processor.ProcessDataID = coldProcessDic[processor].ProcessDataID;
                IProcessor p = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[processor].ProcessorType, processor);
                _processor.QueueManager.ColdQueue.Enqueue(p);
            }

            _log.DebugFormat("Lote de eventos de Pagamento da Operação de Transporte MDFe: {0} atualizado no banco de dados", _processor.LotID);

            HelperXml.FreeMemory(this._processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Returns true when the lot should be sent and false when it has already been closed. For
        /// each event whose document has ReturnAborted, or lacks Authorized, it consults the
        /// document's authorization. A consultation with cStat 100 whose digVal equals the
        /// DigestValue of one of the document's MDFeSend processes is kept in _authProcess. An
        /// aborted document with no such match is finished with cStat 999, and its eventoMDFe block
        /// is cut from the lot XML.
        /// </summary>
        private bool CheckAbortedDocuments()
        {
            List<string> keysToRemove = new List<string>();
            string xmlLote = _processor.eLotXml;
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            foreach (string key in this._processor.IdentifyList)
            {
                List<int> readIndexes = new List<int>();

                // Collects the start offset of every eventoMDFe opening tag in the current
                // xmlLote. The text shrinks as blocks are removed, so the offsets are recomputed
                // for each key.
                int i = xmlLote.IndexOf("<eventoMDFe ");
                while (i > -1)
                {
                    readIndexes.Add(i);
                    i = xmlLote.IndexOf("<eventoMDFe ", i + 1);
                }

                IProcessor eventProcessor = this._processor.DicProcessors[key];

                ILogDocumentService logDocService = eventProcessor.ProcessorData.LogDocumentService;
                bool hasReturnAborted = logDocService.HasStatus(eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.ReturnAborted);
                // A document is consulted when it has ReturnAborted, or when it has never reached
                // Authorized.
                if (hasReturnAborted || !logDocService.HasStatus(eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    string xmlRetConsulta = string.Empty;
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        // Polls document search until it returns a non-empty answer, sleeping 500
                        // ms after each empty result.
                        while (string.IsNullOrEmpty(xmlRetConsulta))
                        {
                            xmlRetConsulta = WSMDFeManager.GetAutXmlFromDocSearch(eventProcessor.ProcessorData, false, true, true);
                            // A response with cStat 000 ends pruning at once. That event is
                            // finished as an error, the whole lot is set to Error with all current
                            // process ids, and the method returns false.
                            if (xmlRetConsulta != null && xmlRetConsulta.Contains("<cStat>000</cStat>"))
                            {
                                this._log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", new XmlManipulation().TagSeek(xmlRetConsulta, "xMotivo"));
                                this._log.Debug("Gerando processo de integração de Erro não catalogado");
                                this.FinishProcessWithNotCataloguedError((EventProcessorVO)eventProcessor.ProcessorData);
                                sameTransactionMethods = new List<DAOMethodInvocationItem>();
                                List<long> process = new List<long>();
                                foreach (var item in _processor.DicProcessors.Values)
                                {
                                    process.Add(item.ProcessorData.ProcessID);
                                }
                                this.SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Error, DateTime.MinValue, process, sameTransactionMethods);
                                this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                                return false;
                            }

                            if (string.IsNullOrEmpty(xmlRetConsulta))
                                Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        try
                        {
                            // The direct web-service consultation is used when document search is
                            // off or its settings are null. A SEFAZConsultException is logged and
                            // swallowed, which leaves xmlRetConsulta empty, so no digVal match can
                            // be found for this event.
                            xmlRetConsulta = WSMDFeManager.GetAutXml(eventProcessor.ProcessorData.DocumentKey, eventProcessor, this._connection);
                        }
                        catch (JalvaTec.eForms.VO.SEFAZConsultException)
                        {
                            this._log.DebugFormat("Web Service de consulta indisponível, o processo de inclusão de condutor continuará normalmente.");
                        }
                    }

                    XmlManipulation xmlManiAutMDFe = new XmlManipulation();
                    var cStat = xmlManiAutMDFe.TagSeek(xmlRetConsulta, "cStat");
                    bool foundDigVal = false;
                    // Only cStat 100 answers are compared. The first MDFeSend process whose
                    // DigestValue equals digVal is recorded, and the search stops there.
                    if (!string.IsNullOrEmpty(xmlRetConsulta) && cStat == "100")
                    {
                        string xmlAuth = xmlManiAutMDFe.TagSeek(xmlRetConsulta, "digVal");
                        var processList = this._processor.ProcessService.GetProcessList(eventProcessor.ProcessorData.LogDocID, new[] { ProcessorEnum.MDFeSend });
                        foreach (var item in processList)
                        {
                            string processDigVal = xmlManiAutMDFe.TagSeek(item.Document, "DigestValue");
                            if (processDigVal == xmlAuth)
                            {
                                foundDigVal = true;
                                dynamic authJob = new ExpandoObject();
                                authJob.Process = item;
                                authJob.Xml = xmlRetConsulta;
                                _authProcess.Add(authJob);
                                break;
                            }
                        }
                    }
                    // The document had an aborted return that the consultation could not confirm,
                    // so the event is finished with 999 and its block is removed. Documents that
                    // simply lack Authorized status are left in the lot.
                    if (hasReturnAborted && !foundDigVal)
                    {
                        _log.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ (cStat = '{1}'). Finalizando processo {2} com erro",
                            eventProcessor.ProcessorData.DocumentKey, cStat, eventProcessor.ProcessorData.ProcessID);
                        FinishProcessWithCstat999((EventProcessorVO)eventProcessor.ProcessorData);
                        XmlManipulation xml = new XmlManipulation();
                        int indexIdEvent = xmlLote.IndexOf(key);
                        int openingTagIndex = 0;
                        // Picks the last eventoMDFe opening tag before the key's first occurrence.
                        // Example: tags at offsets 10 and 900 with the key at 950 give 900. With
                        // no earlier tag the value stays 0.
                        foreach (int readIndex in readIndexes)
                        {
                            if (readIndex < indexIdEvent)
                                openingTagIndex = readIndex;
                            else
                                break;
                        }
                        int openingTagLength = xmlLote.IndexOf(">", openingTagIndex) - openingTagIndex + 1; // +1 para mover bolinha 1 caractere
                        string strItem = xmlLote.Substring(openingTagIndex, openingTagLength);
                        // The block is rebuilt from its parts: the opening tag, then the infEvento
                        // whose Id equals key, then the first Signature element after the key,
                        // then the closing tag. Replace removes it only if the lot text contains
                        // exactly that concatenation.
                        strItem += xml.SelectTag(xmlLote, "infEvento", "Id", key);
                        int startIndex = xmlLote.IndexOf("<Signature", indexIdEvent);
                        int endIndex = xmlLote.IndexOf("</Signature>", indexIdEvent);
                        // 12 is the length of "</Signature>", so the closing tag is included in
                        // sig.
                        string sig = xmlLote.Substring(startIndex, endIndex + 12 - startIndex);
                        strItem += sig + "</eventoMDFe>";
                        keysToRemove.Add(key);
                        xmlLote = xmlLote.Replace(strItem, "");
                    }
                }
            }

            // No event was pruned, so the lot is sent unchanged.
            if (keysToRemove.Count == 0)
                return true;

            sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Partial pruning: the pruned keys are dropped from both collections, and the lot is
            // reset to Created with the remaining process ids. The trimmed XML is stored and the
            // lot is still sent.
            if (keysToRemove.Count > 0 && keysToRemove.Count < _processor.DicProcessors.Count)
            {
                foreach (string key in keysToRemove)
                {
                    _processor.DicProcessors.Remove(key);
                    _processor.IdentifyList.Remove(key);
                }

                List<long> process = new List<long>();
                foreach (var item in _processor.DicProcessors.Values)
                {
                    process.Add(item.ProcessorData.ProcessID);
                }

                SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Created, DateTime.MinValue, process, sameTransactionMethods);
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                _processor.eLotXml = xmlLote;

                return true;
            }
            else
            {
                // Every event was pruned: the lot is closed as Sent with the current time and no
                // process list, and nothing is sent.
                SetEventLot(JalvaTec.Services.Business.Log.LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                _log.DebugFormat("Todos os eventos do lote de eventos de {0} ID {1} estavam com status de retorno abortado e não autorizados.",
                                 Name, _processor.LotID);

                return false;
            }
        }

        /// <summary>
        /// Commits at once in its own DAO batch, separate from any batch of the caller. It sets the
        /// process to Error, the document to Finalized and the event to 999 at the current time. It
        /// also adds a Rejected status with the MDFe message for 999, a log message and an ERP
        /// integration process.
        /// </summary>
        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> daoMethodsItem;
            daoMethodsItem = new List<DAOMethodInvocationItem>();
            daoMethodsItem.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            daoMethodsItem.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            daoMethodsItem.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected,
                                                   MessageFactoryType.MDFe, StatusMessages.Erro, 999, 999, daoMethodsItem);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, 999, null, MessageType.CStat);
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, daoMethodsItem);
            _processor.ProcessService.InvokeDAOMethods(daoMethodsItem);
        }

        /// <summary>
        /// Same steps and immediate commit as FinishProcessWithNotCataloguedError. The difference
        /// is the status and message: SpecificCStatForIntegration with the
        /// Event_ReturnAbortedNotAuthorized message.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> daoMethodsItem;
            daoMethodsItem = new List<DAOMethodInvocationItem>();
            daoMethodsItem.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            daoMethodsItem.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            daoMethodsItem.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration,
                                                    Messages.Event_ReturnAbortedNotAuthorized, StatusMessages.Erro, 999, daoMethodsItem);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, 999, null, MessageType.CStat);
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, daoMethodsItem);
            _processor.ProcessService.InvokeDAOMethods(daoMethodsItem);
        }

        /// <summary>
        /// Reads through the lot processor's LogDocumentService, whereas CheckAbortedDocuments
        /// reads through each event's own service.
        /// </summary>
        private bool HasReturnAborted(EventProcessorVO evtProcessor)
        {
            return _processor.LogDocumentService.HasStatus(evtProcessor.LogDocID,
                                                           LogDocumentStatusEnum.ReturnAborted);
        }

        /// <summary>
        /// Gera processo de atualização de documentos relacionados à correções ou cancelamentos (docs que originaram o evento)
        /// </summary>
        private void CreateColdUpdateRelatedProcess(
            List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO processor)
        {
            // For each cold connection, and for each _authProcess entry whose LogDocId equals the
            // event's LogDocID, a clone of the processor is built with that connection and queued
            // for an AddProcess. This only happens when the job has
            // AutomateContingencyDocumentsGenerationReturn set.
            List<ColdConnectionVO> coldConnections = this.GetColdConnections();

            // Se não houverem conexões de saída a frio, não gera nada
            if (coldConnections == null)
                return;

            coldConnections.ForEach(coldConnection =>
            {
                foreach (dynamic eventJob in _authProcess)
                {                    
                    // Several matching entries for one document would add one clone per entry per
                    // connection, each as its own key in coldProcessDic.
                    if (eventJob.Process.LogDocId == processor.LogDocID)
                    {
                        if (((TORRELIOEletronicJobVO)_processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                        {
                            // The clone keeps the original processor untouched while each copy
                            // gets its own output connection and, after the commit, its own
                            // process ids.
                            ProcessorVO coldProcessor = (ProcessorVO)processor.Clone();
                            coldProcessor.OutputConnection = coldConnection;
                            NewProcessVO newProcessVO = ReceiveManager.GetNewProcessVO(coldConnection, ProcessorEnum.ColdUpdateRelated, coldProcessor);
                            coldProcessDic[coldProcessor] = newProcessVO;
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcessVO));
                        }
                    }
                }
            });
        }
    }
}
