/*
 * Handles the SEFAZ reply for a lot of MDF-e transport-service confirmation events, the event type
 * whose Code is 110117. Process creates the connection if needed and requeues the lot when
 * AllowProcess refuses; otherwise it stamps LastExecution and calls SendEventLot. SEFAZ errors
 * mark the lot as Error for every process in it, and database errors put the lot back at the top
 * of the queue. ProcessReturn reads each infEvento of the reply, matches it to a processor in
 * DicProcessors, and queues its success or rejection as DAO calls in one shared list that is run
 * together. The private helpers close a process with cStat 999, or queue a ColdUpdateRelated
 * process for each cold connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Core;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Overrides the hooks of AbstractMDFeEventLotProcessor for this event type: the failure
    /// message, the XSD path and the handling of the returned XML.
    /// </summary>
    internal class MDFeOperationConfirmEventLotProcessor : AbstractMDFeEventLotProcessor
    {
        public override string Name
        {
            get { return "Confirmação do Serviço de Transporte"; }
        }

        public override string Code
        {
            get { return "110117"; }
        }

        //Campo utilizado para verificar se dete ser executado o processo de gerar documento de contingencia 
        private List<object> _authProcess;

        public MDFeOperationConfirmEventLotProcessor(ProcessorVO processorVO) :
            base(processorVO) 
        {
            _authProcess = new List<object>();
        }

        public override void Process()
        {
            try
            {
                // The connection is created lazily on the first run. GetSchemaFilePath and
                // ProcessReturn read _connection.CabEvents, so it must exist before either runs.
                if (_connection == null)
                    SetMDFeConnection();

                // A refused lot goes back to the queue without touching LastExecution, so the next
                // AllowProcess check still sees the old time.
                if (!AllowProcess())
                {
                    Enqueue();
                    return;
                }

                _processor.LastExecution = DateTime.Now;

                SendEventLot();
            }
            catch (SEFAZConsultException e)
            {
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", e.Message);

                // Collects the ProcessID of every processor in the lot, so every event in the lot
                // gets the Error status, not only the one that failed.
                var sameTransactionMethods = new List<DAOMethodInvocationItem>();
                var procIDs = new List<long>();
                foreach (var processor in _processor.DicProcessors.Values)
                    procIDs.Add(processor.ProcessorData.ProcessID);

                // SetEventLot only appends calls to the list, using DateTime.MinValue as the date.
                // Nothing is written until InvokeDAOMethods runs the whole list.
                SetEventLot(LotStatus.Error, DateTime.MinValue, procIDs, sameTransactionMethods);

                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            catch (DataBaseException e)
            {
                // The exception is kept on ProcessorData and the lot goes on top of the queue, so
                // it is retried before work queued later.
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }
        protected override Messages GetSendingEventMessage()
        {
            return Messages.MDFeEventProcessGenericFailureRuleSend;
        }
        protected override string GetSchemaFilePath()
        {
            // The path is built from CabEvents. For example, with CabEvents "3.00" the folder is
            // ConnectorFolder\schemas\mdfe\3.00.
            var rootPath = RegConfig.Instance.ConnectorFolder + "\\schemas\\mdfe\\" + _connection.CabEvents;
            // Subfolders are ordered by descending string order and the first one is taken, so the
            // last name in ordinal order wins.
            var selvaPath = Directory.GetDirectories(rootPath).OrderByDescending(x => x).FirstOrDefault();
            return selvaPath + "\\evConfirmaServMDFe_v" + _connection.CabEvents + ".xsd";

        }

        protected override void ProcessReturn(string xmlReturned)
        {
            // Loads the XML documents of every processor in the lot before parsing. FreeMemory
            // releases them at the end of the loop.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Início do procedimento dos eventos
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();

            // File writes are only collected here. Repository.WriteFiles runs them after the
            // database calls have been invoked.
            var repFiles = new List<MethodInvocationItem>();
            var processorsProcessed = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Confirmação do Serviço de Transporte MDFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);
            var m = new Oblato.Parser.XmlManipulation();
            // The reader yields one infEvento element of retEventoMDFe at a time; XMLResult holds
            // the current element.
            m.ExecuteXMLReader(xmlReturned, "retEventoMDFe", "infEvento", true);
            while (m.Read())
            {
                string eventXmlReturn = m.XMLResult;
                // The event id is read from the lot XML that was sent, not from the reply element.
                string eventID = EventsHelper.GetEventIdAttribute(_processor.eLotXml, "chMDFe", 3);
                // When the reply lacks chMDFe, the key from the sent lot XML is inserted right
                // after </xMotivo>. The tpEvento insert below anchors on </chMDFe>, so it depends
                // on this step having run first, or on the reply already containing the key.
                if (!eventXmlReturn.Contains("chMDFe"))
                {
                    string access = m.TagSeek(_processor.eLotXml, "chMDFe");
                    eventXmlReturn = eventXmlReturn.Replace("</xMotivo>", string.Format("</xMotivo><chMDFe>{0}</chMDFe>", access));
                }
                if (!eventXmlReturn.Contains("tpEvento"))
                {
                    string tpEvento = m.TagSeek(_processor.eLotXml, "tpEvento");
                    eventXmlReturn = eventXmlReturn.Replace("</chMDFe>", string.Format("</chMDFe><tpEvento>{0}</tpEvento>", tpEvento));
                }

                // Tries each key variant of the event id in order; the first one present in
                // DicProcessors selects the processor.
                List<string> possibleKeys = EventsHelper.GetPossibleKeys(eventID);

                string processKey = possibleKeys.FirstOrDefault(k => _processor.DicProcessors.ContainsKey(k));
                IProcessor processor;
                EventProcessorVO processEventProc;
                if (processKey != null)
                {
                    processor = _processor.DicProcessors[processKey];
                    processEventProc = (EventProcessorVO)processor.ProcessorData;
                    processorsProcessed.Add(processKey);
                }
                else
                {
                    // A reply with no matching processor is only logged. The loop moves to the
                    // next element and records nothing for it.
                    _log.DebugFormat("Evento de Confirmação do Serviço de Transporte MDFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventID, _processor.LotID, eventXmlReturn);
                    continue;
                }

                // int.Parse throws FormatException when the cStat tag is empty or not numeric.
                int cstat = (int.Parse(m.TagSeek(eventXmlReturn, "cStat")));
                string xMotivo = m.TagSeek(eventXmlReturn, "xMotivo");

                _log.DebugFormat("Evento de Confirmação do Serviço de Transporte MDFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventID, _processor.LotID, cstat, xMotivo);


                if (cstat == 631 ||
                    cstat == 609)
                {
                    // ConsultDuplicateEvent gets eventID, cstat and the reply XML by ref. The 135
                    // check below therefore sees the values after the consult, not the first
                    // reply.
                    ConsultDuplicateEvent(processor, ref eventID, ref cstat, ref eventXmlReturn, sameTransactionMethods);
                }

                // The success path stores the reply, builds the B2B XML from the sent and returned
                // XML, and queues the file save. It then queues the process update, the cold
                // processes, integration, the event update with the protocol number, and the log
                // statuses, all in the shared list.
                if (cstat == 135)
                {
                    _log.DebugFormat("Evento de Confirmação do Serviço de Transporte MDFe: {0} - lote: {1} - RECEBIDO", eventID, _processor.LotID);

                    // Evento Ok

                    //Guarda o XML de retorno
                    processEventProc.eAutXml = eventXmlReturn;
                    
                    //Guarda o XML B2B
                    var xmlB2B = B2BHelper.GetXmlEventB2BMDFe(processEventProc.eXml, eventXmlReturn, _connection.CabEvents);

                    SaveProcEvent(repFiles, processEventProc, xmlB2B);

                    UpdateProcess(sameTransactionMethods, processEventProc);

                    CreateColdEventProcess(xmlB2B, processEventProc, sameTransactionMethods, coldProcessDic);

                    ERPManager.CreateIntegrationProcess(processEventProc, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);
                    // The nProt protocol number is saved on the event row only on success. The
                    // rejection branch passes null instead.
                    string prot = m.TagSeek(eventXmlReturn, "nProt");
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processEventProc.EventID, cstat, EventsHelper.GetDHRegEvento(eventXmlReturn), prot));
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Sucesso, MessageType.ApplicationMap, cstat, null);
                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, cstat, sameTransactionMethods, MessageFactoryType.MDFe);
                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.MDFeTransportConfirmOperation, sameTransactionMethods);

                }
                else
                {
                    _log.DebugFormat("Evento de Confirmação do Serviço de Transporte MDFe: {0} - lote: {1} - REJEITADO", eventID, _processor.LotID);

                    // The rejection text is built from the SEFAZ cStat and xMotivo through the
                    // MDF-e message factory, then logged and mapped to the
                    // SpecificCStatForIntegration and Rejected statuses.
                    string xMessage = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cstat, xMotivo);

                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Rejected, MessageType.ApplicationMap, cstat, xMessage);
                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.MDFe, StatusMessages.Rejected, cstat, sameTransactionMethods, null, MessageType.ApplicationError);
                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cstat, sameTransactionMethods, MessageFactoryType.MDFe);
                    ERPManager.CreateIntegrationProcess(processEventProc, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processEventProc.EventID, cstat, EventsHelper.GetDHRegEvento(eventXmlReturn), null));
                }

                // Both branches finalize the log document, so it is no longer pending whether the
                // event was accepted or rejected.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processEventProc.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                _log.DebugFormat("Terminou de varrer os {0} eventos de Confirmação do Serviço de Transporte MDFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

                // Marks the lot Sent with the current time. Passing null instead of a process ID
                // list is what separates this call from the Error case in Process.
                SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

                // All queued calls run together here. Files are written only afterwards, so they
                // come after the database update.
                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                Repository.WriteFiles(repFiles);

                _log.DebugFormat("Lote de evento de confirmação do serviço de transporte MDFe: {0} atualizado no banco de dados", _processor.LotID);

                // Releases the XML documents loaded by FillXmlDocuments.
                HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
            }
        }

        /// <summary>
        /// Closes a process as rejected with cStat 999. It marks the process Error, finalizes the
        /// document, and updates the event with 999 and the current time. It logs Rejected using
        /// 999 as both cStat and message code, queues integration, and runs the batch itself.
        /// </summary>
        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {
            var sameTransactionMethodsCommon = new List<DAOMethodInvocationItem>();
            sameTransactionMethodsCommon.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            sameTransactionMethodsCommon.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            sameTransactionMethodsCommon.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected,
                                                   MessageFactoryType.MDFe, StatusMessages.Rejected,
                                                   999, 999,
                                                   sameTransactionMethodsCommon, null, MessageType.ApplicationError);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Rejected,
                                            999, null,
                                            MessageType.ApplicationMap);

            // Integração
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethodsCommon);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethodsCommon);
        }

        /// <summary>
        /// Same closure as FinishProcessWithNotCataloguedError, but logs the
        /// SpecificCStatForIntegration status with the MDFeGeneralEventIntegrationMessagesLog
        /// message instead of Rejected.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {
            var sameTransactionMethodsCommon = new List<DAOMethodInvocationItem>();
            sameTransactionMethodsCommon.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            sameTransactionMethodsCommon.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            sameTransactionMethodsCommon.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration,
                                                   Messages.MDFeGeneralEventIntegrationMessagesLog, StatusMessages.Rejected,
                                                   999,
                                                   sameTransactionMethodsCommon, null);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Rejected,
                                            999, null,
                                            MessageType.ApplicationMap);

            // Integração
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethodsCommon);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethodsCommon);
        }

        private bool HasReturnAborted(EventProcessorVO evtProcessor)
        {
            // True when the log document already has the ReturnAborted status.
            return _processor.LogDocumentService.HasStatus(evtProcessor.LogDocID, LogDocumentStatusEnum.ReturnAborted);
        }

        /// <summary>
        /// For each cold connection, each _authProcess entry whose LogDocId matches the processor
        /// queues one ColdUpdateRelated process, but only when the job flag is set. A null
        /// connection list returns without queuing anything.
        /// </summary>
        private void CreateColdUpdateRelatedProcess(List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO processor)
        {
            var allColdConnections = GetColdConnections();
            if (allColdConnections == null)
                    return;

                   
            allColdConnections.ForEach(delegate(ColdConnectionVO coldConnection)
            {
                // Entries are dynamic, so Process.LogDocId is resolved at runtime. An entry
                // without it throws RuntimeBinderException.
                foreach(dynamic authProcess in _authProcess)
                {
                    if (authProcess.Process.LogDocId == processor.LogDocID)
                    {
                        // The cast throws InvalidCastException if TorrelioJob is not a
                        // TORRELIOEletronicJobVO.
                        if (((TORRELIOEletronicJobVO) _processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                        {
                            // Works on a clone so that setting OutputConnection does not change
                            // the processor shared with the lot. The clone is also the key in
                            // coldProcessDic.
                            var ccInvoiceProcessor = (ProcessorVO) processor.Clone();
                            ccInvoiceProcessor.OutputConnection = coldConnection;
                            var ccInvoiceProcess = ReceiveManager.GetNewProcessVO(
                                coldConnection, ProcessorEnum.ColdUpdateRelated, ccInvoiceProcessor);
                            coldProcessDic[ccInvoiceProcessor] = ccInvoiceProcess;
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess,
                                                                                   ccInvoiceProcess));
                        }
                    }
                }
            });
        }

    }


}
