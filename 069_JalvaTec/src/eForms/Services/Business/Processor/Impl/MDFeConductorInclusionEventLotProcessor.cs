/*
 * Runs one lot of MDFe conductor-inclusion events from pre-send checks through to the handling of
 * the web service return. Process first calls CheckAbortedDocuments, which confirms authorization
 * for documents that lack an authorized status or carry a return-aborted status. It cuts
 * unconfirmed return-aborted events out of the lot XML, or stops the lot entirely, before
 * SendEventLot runs. ProcessReturn then matches each returned infEvento to a processor in
 * _processor.DicProcessors and records success or rejection. It gathers nearly all database work
 * into one DAOMethodInvocationItem batch and queues cold-output processes after that batch runs.
 * The _authProcess list carries confirmed authorizations from the pre-send check into that return
 * handling.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Remoting;
using JalvaTec.Services.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Concrete event-lot processor; SetMDFeConnection, SendEventLot, SetEventLot,
    /// ConsultDuplicateEvent, SaveProcEvent, UpdateProcess, CreateColdEventProcess and
    /// GetColdConnections are used here but come from the base class.
    /// </summary>
    public class MDFeConductorInclusionEventLotProcessor: AbstractMDFeEventLotProcessor
    {
        #region Properties

        /// <summary>
        /// Holds dynamic objects with Process (the matching MDFeSend NewProcessVO) and Xml (the
        /// authorization XML), added in CheckAbortedDocuments and read by LogDocId in
        /// CreateColdUpdateRelatedProcess; the Xml member is not read in this class.
        /// </summary>
        private List<Object> _authProcess;

        public override String Name
        {
            get
            {
                return "Inclusão de Condutor";
            }
        }

        public override String Code
        {
            get
            {
                return "110114";
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The list starts empty, so cold update-related processes can only be created for
        /// documents confirmed by CheckAbortedDocuments on this same instance.
        /// </summary>
        public MDFeConductorInclusionEventLotProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            _authProcess = new List<Object>();
        }
        #endregion

        #region Inherited members

        public override void Process()
        {
            try
            {
                // The connection is created lazily and then reused on later runs of the same
                // instance.
                if (_connection == null)
                    SetMDFeConnection();

                // When processing is not allowed, the processor is re-queued and returns before
                // LastExecution is touched.
                if (!AllowProcess())
                {
                    Enqueue();
                    return;
                }

                // LastExecution is stamped before the abort check, so it changes even when
                // CheckAbortedDocuments stops the lot and nothing is sent.
                _processor.LastExecution = DateTime.Now;			
                // A false result means the lot was already closed as Error or Sent inside
                // CheckAbortedDocuments, so sending is skipped.
                if (CheckAbortedDocuments())
                    SendEventLot();
            }
            catch (SEFAZConsultException ex)
            {
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);

                // SetEventLot receives this empty list and the IDs of every process in the lot;
                // the batch is then run on its own, marking the whole lot as Error.
                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                List<long> processIDList = new List<long>();

                foreach (IProcessor processor in _processor.DicProcessors.Values)
                {
                    processIDList.Add(processor.ProcessorData.ProcessID);
                }

                SetEventLot(LotStatus.Error, DateTime.MinValue, processIDList, sameTransactionMethods);

                _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            catch (DataBaseException ex)
            {
                // The exception is kept on ProcessorData and the processor goes to the front of
                // the queue, so the same lot is retried before others.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }
                

        protected override JalvaTec.eFormsMessages.Messages GetSendingEventMessage()
        {
            return JalvaTec.eFormsMessages.Messages.DOCUMENT_LOTE_ENVIADO;
        }

        protected override string GetSchemaFilePath()
        {
            // For a CabEvents value X the path is
            // ConnectorFolder\schemas\MDFeEventoInclusaoDeCondutor\X\evIncCondutorMDFe_vX.xsd, so
            // the version folder and the file suffix always match.
            return RegConfig.Instance.ConnectorFolder + "\\schemas\\MDFeEventoInclusaoDeCondutor\\" + _connection.CabEvents + "\\evIncCondutorMDFe_v" + _connection.CabEvents
                + ".xsd";
        }

        /// <summary>
        /// Processa os eventos do retorno do WS do lote de eventos
        /// </summary>
        /// <param name="xmlReturned"></param>
        protected override void ProcessReturn(String xmlReturned)
        {
            // Loads the XML documents into every processor of the lot; FreeMemory at the end of
            // this method releases them.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());
            // Collects every DAO call for the whole return, run together once the loop and the
            // missing-event pass are done.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Cold processes created during the loop, keyed by a cloned ProcessorVO; they are only
            // enqueued after the batch has run.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            List<MethodInvocationItem> listXmlMonitor = new List<MethodInvocationItem>();
            // Keys of processors matched to a returned event; anything in IdentifyList not found
            // here is handled afterwards as not returned.
            List<String> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Inclusão de Condutor MDFe do lote: {1}", _processor.IdentifyList.Count,
                _processor.LotID);

            XmlManipulation xmlMan = new XmlManipulation();
            // Iterates each infEvento element under retEventoMDFe; xmlMan.XMLResult holds the
            // current element's XML text.
            xmlMan.ExecuteXMLReader(xmlReturned, "retEventoMDFe", "infEvento", true);
            while (xmlMan.Read())
            {
                String eventRes = xmlMan.XMLResult;

                // The event id is taken from the sent lot XML (_processor.eLotXml), not from the
                // returned element.
                String eID = EventsHelper.GetEventIdAttribute(_processor.eLotXml, "chMDFe", 3);

                if (!eventRes.Contains("chMDFe"))
                {
                    //Para alguns ufs, retorna apenas o cStat, xMotivo e idEvento. é necessário pegar a chave do envio
                    String chMDFe = xmlMan.TagSeek(_processor.eLotXml, "chMDFe");
                    // Example: a return ending in <xMotivo>m</xMotivo> becomes
                    // <xMotivo>m</xMotivo><chMDFe>K</chMDFe>, with K read from the sent lot XML.
                    eventRes = eventRes.Replace("</xMotivo>", String.Format("</xMotivo><chMDFe>{0}</chMDFe>", chMDFe));
                }

                if (!eventRes.Contains("tpEvento"))
                {
                    //Para alguns ufs, retorna apenas o cStat, xMotivo e idEvento. é necessário pegar a chave do envio
                    String tpEvento = xmlMan.TagSeek(_processor.eLotXml, "tpEvento");
                    // This anchors on </chMDFe>, so it must run after the chMDFe insertion above,
                    // which guarantees that closing tag exists.
                    eventRes = eventRes.Replace("</chMDFe>", String.Format("</chMDFe><tpEvento>{0}</tpEvento>", tpEvento));
                }
                
                List<String> possibleKeys = EventsHelper.GetPossibleKeys(eID);

                // FirstOrDefault returns null when none of the candidate keys is in DicProcessors,
                // which sends the event to the skip branch below.
                String processorKey = possibleKeys.FirstOrDefault(k => _processor.DicProcessors.ContainsKey(k));
                IProcessor processor;
                EventProcessorVO evtProcessor;

                if (processorKey != null)
                {
                    processor = _processor.DicProcessors[processorKey];
                    evtProcessor = (EventProcessorVO)processor.ProcessorData;
                    returnedEventIds.Add(processorKey);
                }
                else
                {
                    _log.DebugFormat("Evento de Inclusão de Condutor MDFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eID, _processor.LotID, eventRes);
                    // Unmatched events are not added to returnedEventIds and get no DAO calls at
                    // all.
                    continue;
                }

                // Int32.Parse throws if the cStat text is missing or not numeric; nothing in this
                // method catches that.
                int cStat = Int32.Parse(xmlMan.TagSeek(eventRes, "cStat"));
                String motivo = xmlMan.TagSeek(eventRes, "xMotivo");

                _log.DebugFormat("Evento de Inclusão de Condutor MDFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eID, _processor.LotID, cStat, motivo);

                if (cStat == 631 || cStat == 609)
                {
                    // These two codes are routed to ConsultDuplicateEvent, which can rewrite eID,
                    // cStat and eventRes by ref, so the success check below sees the consulted
                    // values.
                    ConsultDuplicateEvent(processor, ref eID, ref cStat, ref eventRes, sameTransactionMethods);
                }

                // Only cStat 135 is handled as success; every other code, including anything
                // ConsultDuplicateEvent leaves, takes the rejection branch.
                if (cStat == 135)
                {
                    _log.DebugFormat("Evento de Inclusão de Condutor MDFe: {0} - lote: {1} - RECEBIDO", eID, _processor.LotID);
                    evtProcessor.eAutXml = eventRes;
                    // The originally sent event XML is signed with the job's certificate and
                    // combined with the returned result into the B2B XML, using the connection's
                    // event version.
                    String xmlAssinado = HelperXml.SignXmlEventMDFe(evtProcessor.eXml, _processor.TorrelioJob.CertName, false);
                    String xmlB2B = B2BHelper.GetXmlEventB2BMDFe(xmlAssinado, eventRes, _connection.CabEvents);

                    // SaveProcEvent only appends to listXmlMonitor; the files are written after
                    // the database batch has run.
                    SaveProcEvent(listXmlMonitor, evtProcessor, xmlB2B);

                    UpdateProcess(sameTransactionMethods, evtProcessor);

                    // Cold update-related processes are created only for documents still carrying
                    // the return-aborted status; that method also needs a matching entry in
                    // _authProcess.
                    if (HasReturnAborted(evtProcessor))
                    {
                        CreateColdUpdateRelatedProcess(sameTransactionMethods, coldProcessDic, evtProcessor);
                    }

                    CreateColdEventProcess(xmlB2B, evtProcessor, sameTransactionMethods, coldProcessDic);

                    ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    //Atualiza os dados do evento
                    String nProt = xmlMan.TagSeek(eventRes, "nProt");
                    // The protocol number is stored only on success; the rejection branch records
                    // the event with a null protocol.
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                            new object[] {evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(eventRes), nProt }));
                    // InsertLogMessage is not given sameTransactionMethods, so this message is not
                    // part of the batch.
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Informativo, MessageType.Processing, cStat);

                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                    
                }
                else
                {
                    _log.DebugFormat("Evento de Inclusão de Condutor MDFe: {0} - lote: {1} - REJEITADO", eID, _processor.LotID);

                    String message = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cStat, motivo);
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.ERROR_SEFAZ, MessageType.Processing, cStat, message);
                    // A central environment records only a RejectedEvent status; otherwise a
                    // specific-cStat status and message, a Rejected status and an integration
                    // process are queued.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) //Caso seja central é gerado um status diferenciado
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                    else
                    { //Gera um status comum de rejeitado e um processo de integração de CStat não previsto
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration,
                            MessageFactoryType.MDFe, StatusMessages.ERROR_SEFAZ, cStat, sameTransactionMethods, message);
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                        ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods); 
                    }

                    // Rejected events still get their cStat and registration date stored, with
                    // null in place of nProt.
                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                            new object[] {evtProcessor.EventID, cStat, EventsHelper.GetDHRegEvento(eventRes), null }));
                }

                // Every matched event, authorized or rejected, ends with its log document marked
                // Finalized.
                sameTransactionMethods.Add(
                    new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                        new object[] { evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos de Inclusão de Condutor MDFe do lote: {1}", _processor.IdentifyList.Count,
                _processor.LotID);

            // Handles sent events for which no returned infEvento matched; DicProcessors[key]
            // relies on IdentifyList and DicProcessors holding the same keys, which
            // CheckAbortedDocuments keeps by removing from both.
            _processor.IdentifyList.ForEach(key =>
            {
                if (!returnedEventIds.Contains(key))
                {
                    _log.DebugFormat("Evento de Inclusão de Condutor MDFe {0} não estava presente no retorno do lote", key);
                    IProcessor processor = _processor.DicProcessors[key];
                    // Outside a central environment, two log messages and a RejectedEvent status
                    // are queued, all with the EventoNaoRetornado code.
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(processor, Messages.EVENTO_NAO_RETORNADO, StatusMessages.ERROR_SEFAZ, sameTransactionMethods);
                        MessagesManager.AddLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.ERROR_SEFAZ, (int)CStatTORRELIO.EventoNaoRetornado, sameTransactionMethods);
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID,
                            LogDocumentStatusEnum.RejectedEvent, (int)CStatTORRELIO.EventoNaoRetornado, sameTransactionMethods);
                    }
                    else
                    {//Gera o log distinto
                        //Gera um status comum de rejeitado e um processo de integração de CStat não previsto
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration,
                            Messages.EVENTO_NAO_RETORNADO, StatusMessages.ERROR_SEFAZ, (int)CStatTORRELIO.EventoNaoRetornado, sameTransactionMethods);
                        // In a central environment an integration process is queued and a log
                        // message is written outside the batch.
                        ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                        MessagesManager.InsertLogMessage(
                            processor, MessageFactoryType.MDFe, StatusMessages.ERROR_SEFAZ, MessageType.Processing, (int)CStatTORRELIO.EventoNaoRetornado);
                    }

                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.UpdateEvent,
                            new object[] { processor.ProcessorData.EventID, (int)CStatTORRELIO.EventoNaoRetornado, EventsHelper.GetDHRegEvento(xmlReturned), null }));

                    sameTransactionMethods.Add(
                        new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                            new object[] { processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                }
            });

            //Seta o fim do processamento e a atualização do lote
            SetEventLot(LotStatus.Sent, DateTime.Now, sameTransactionMethods: sameTransactionMethods);
            // A single call runs every DAO operation queued since the start of this method,
            // including the lot update just added.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            // Files are written only after the batch call returns, so a failing batch leaves no
            // monitor files behind.
            Repository.WriteFiles(listXmlMonitor);

            // The ProcessID and ProcessDataID are read from each NewProcessVO after the batch that
            // added it has run, so this loop must stay after InvokeDAOMethods.
            foreach (ProcessorVO processorVO in coldProcessDic.Keys)
            {
                processorVO.ProcessID = coldProcessDic[processorVO].ProcessID;
                processorVO.ProcessDataID = coldProcessDic[processorVO].ProcessDataID;
                IProcessor proc = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[processorVO].ProcessorType, processorVO);
                _processor.QueueManager.ColdQueue.Enqueue(proc);
            }


            _log.DebugFormat("Lote de eventos de Inclusão de Condutor MDFe: {0} atualizado no banco de dados",
                _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Checa se possui alum documento com retorno abortado e caso positivo não faz o consumo de serviço
        /// </summary>
        private bool CheckAbortedDocuments()
        {
            // Keys of events whose documents are return-aborted and unconfirmed; they are cut from
            // the lot XML and from the lot's collections.
            List<String> documentsToRemove = new List<string>();
            // A working copy of the lot XML; it shrinks as events are cut out and replaces eLotXml
            // only when some events remain.
            String xmlPcPendLote = _processor.eLotXml;
            List<DAOMethodInvocationItem> methodsList = new List<DAOMethodInvocationItem>();
            foreach (String key in _processor.IdentifyList)
            {
                //Recupera a posição de todos os eventos do xml
                List<int> eventsPos = new List<int>();
                // Positions of every <eventoMDFe opening tag are recomputed for each key, because
                // an earlier removal shifts all later offsets.
                int posTemp = xmlPcPendLote.IndexOf("<eventoMDFe ");
                while (posTemp > -1)
                {
                    eventsPos.Add(posTemp);
                    posTemp = xmlPcPendLote.IndexOf("<eventoMDFe ", posTemp + 1);
                }

                IProcessor processor = _processor.DicProcessors[key];
                ILogDocumentService logDocService = processor.ProcessorData.LogDocumentService;
                bool hasReturnAborted = logDocService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.ReturnAborted);
                // A document is checked when it has the return-aborted status or has never reached
                // the Authorized status.
                if (hasReturnAborted || !logDocService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    String xmlAut = String.Empty;
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        // Polls the document search until it gives a non-empty result, sleeping
                        // 500 ms between empty answers; only an exception or a 000 code leaves the
                        // loop otherwise.
                        while (String.IsNullOrEmpty(xmlAut))
                        {
                            xmlAut = WSMDFeManager.GetAutXmlFromDocSearch(processor.ProcessorData, false, true, true);
                            // A 000 cStat in the search result is treated as a failure contacting
                            // SEFAZ: this process is finished with code 999, every process in the
                            // lot is marked Error, and false stops the send.
                            if (xmlAut != null && xmlAut.Contains("<cStat>000</cStat>"))
                            {
                                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", new XmlManipulation().TagSeek(xmlAut, "xMotivo"));
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                FinishProcessWithNotCataloguedError((EventProcessorVO)processor.ProcessorData);
                                methodsList = new List<DAOMethodInvocationItem>();
                                List<long> processIDList = new List<long>();

                                foreach (IProcessor proc in _processor.DicProcessors.Values)
                                {
                                    processIDList.Add(proc.ProcessorData.ProcessID);
                                }

                                SetEventLot(LotStatus.Error, DateTime.MinValue, processIDList, methodsList);
                                _processor.ProcessService.InvokeDAOMethods(methodsList);
                                return false;
                            }
                            if (String.IsNullOrEmpty(xmlAut))
                                System.Threading.Thread.Sleep(500); //Se não retornou o XML tenta de novo depois de 500 milisegundos
                        }
                    }
                    else
                    {
                        try
                        {
                            // On a SEFAZConsultException xmlAut stays empty, so the document
                            // counts as unconfirmed below.
                            xmlAut = WSMDFeManager.GetAutXml(processor.ProcessorData.DocumentKey, processor, _connection);
                        }
                        catch (SEFAZConsultException)
                        {
                            _log.DebugFormat("Web Service de consulta indisponível, o processo de inclusão de condutor continuará normalmente.");
                        }
                    }

                    XmlManipulation xmlAutMan = new XmlManipulation();

                    String cstat = xmlAutMan.TagSeek(xmlAut, "cStat");

                    bool isDocAutorized = false;
                    // Authorization counts as confirmed only with cStat 100 and a digVal equal to
                    // the DigestValue of one of the document's MDFeSend process documents; the
                    // first match is stored in _authProcess.
                    if (!String.IsNullOrEmpty(xmlAut) && cstat == "100")
                    {
                        String digVal = xmlAutMan.TagSeek(xmlAut, "digVal");
                        List<NewProcessVO> processList = _processor.ProcessService.GetProcessList(processor.ProcessorData.LogDocID, ProcessorEnum.MDFeSend);
                        foreach (NewProcessVO process in processList)
                        {
                            String digestVal = xmlAutMan.TagSeek(process.Document, "DigestValue");
                            if (digestVal == digVal)
                            {
                                isDocAutorized = true;
                                dynamic ack = new ExpandoObject();
                                ack.Process = process;
                                ack.Xml = xmlAut;
                                _authProcess.Add(ack);
                                break;
                            }
                        }
                    }
                    // Only return-aborted documents without confirmation are removed; a document
                    // that merely lacks the Authorized status stays in the lot whether or not it
                    // was confirmed.
                    if (hasReturnAborted && !isDocAutorized)
                    {
                        _log.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ (cStat = '{1}'). Finalizando processo {2} com erro",
                            processor.ProcessorData.DocumentKey, cstat, processor.ProcessorData.ProcessID);

                        FinishProcessWithCstat999((EventProcessorVO)processor.ProcessorData);


                        // startEvent is the first occurrence of the event key in the working XML,
                        // used to find which <eventoMDFe element contains it.
                        int startEvent = xmlPcPendLote.IndexOf(key);

                        XmlManipulation xmlMan = new XmlManipulation();
                        int tempStartPos = 0;
                        // Picks the last opening tag before the key; with positions [10, 900] and
                        // the key at 950, tempStartPos becomes 900, and it stays 0 when no tag
                        // precedes the key.
                        foreach (int pos in eventsPos)
                        {
                            if (pos < startEvent)
                            {
                                tempStartPos = pos;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Length of the opening tag, from tempStartPos through its first closing
                        // '>' inclusive.
                        int finalPosition = (xmlPcPendLote.IndexOf(">", tempStartPos) - tempStartPos) + 1;
                        String xmlReturn = xmlPcPendLote.Substring(tempStartPos, finalPosition);
                        xmlReturn = xmlReturn + xmlMan.SelectTag(xmlPcPendLote, "infEvento", "Id", key);

                        int positionIni = xmlPcPendLote.IndexOf("<Signature", startEvent);
                        int positionFin = xmlPcPendLote.IndexOf("</Signature>", startEvent);
                        // The signature block runs from the first <Signature after the key to the
                        // end of </Signature>, whose 12 characters are added to the end index.
                        String signature = xmlPcPendLote.Substring(positionIni, (positionFin + 12) - positionIni);
                        xmlReturn = xmlReturn + signature + "</eventoMDFe>";

                        documentsToRemove.Add(key);
                        // The rebuilt text (opening tag, infEvento, Signature, closing tag) is
                        // removed only where it matches the lot XML exactly.
                        xmlPcPendLote = xmlPcPendLote.Replace(xmlReturn, "");

                    }
                }
            }

            // Example for a lot of three: no removals returns true unchanged; one removal resets
            // the lot to Created with the two remaining process IDs and returns true; three
            // removals close the lot as Sent and return false.
            if (documentsToRemove.Count == 0)
            {
                return true;
            }
            else
            {
                methodsList = new List<DAOMethodInvocationItem>();
                if (documentsToRemove.Count > 0 && documentsToRemove.Count < _processor.DicProcessors.Count)
                {
                    foreach (String key in documentsToRemove)
                    {
                        //Caso remova o doc do lote ele será tratado como um lote sem esse doc
                        _processor.DicProcessors.Remove(key);
                        // Both collections lose the key so that ProcessReturn's lookups by
                        // IdentifyList key still find every processor.
                        _processor.IdentifyList.Remove(key);
                    }

                    List<long> processIDList = new List<long>();

                    foreach (IProcessor proc in _processor.DicProcessors.Values)
                    {
                        processIDList.Add(proc.ProcessorData.ProcessID);
                    }

                    // The lot goes back to Created with only the remaining process IDs; eLotXml is
                    // replaced afterwards, so SendEventLot sends the trimmed XML.
                    SetEventLot(LotStatus.Created, DateTime.MinValue, processIDList, methodsList);
                    _processor.ProcessService.InvokeDAOMethods(methodsList);
                    _processor.eLotXml = xmlPcPendLote;
                    return true;
                }
                else
                {
                    // Every event was removed, so the lot is closed as Sent with the current time
                    // and nothing is sent.
                    SetEventLot(LotStatus.Sent, DateTime.Now, sameTransactionMethods: methodsList);
                    _processor.ProcessService.InvokeDAOMethods(methodsList);
                    _log.DebugFormat("Todos os eventos do lote de eventos de {0} ID {1} estavam com status de retorno abortado e não autorizados.",
                        Name, _processor.LotID);
                    return false;
                }
            }
        }


        /// <summary>
        /// Closes one event as an error with code 999 used for the event, the Rejected status and
        /// the log messages, plus an integration process; this batch runs at once, apart from the
        /// lot's own DAO batch.
        /// </summary>
        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> methods = new List<DAOMethodInvocationItem>();
            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            methods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processor.EventID, 999, DateTime.Now, null }));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected,
                MessageFactoryType.MDFe, StatusMessages.ERROR_SEFAZ, 999, 999, methods);

            MessagesManager.InsertLogMessage(
                processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.ERROR_SEFAZ, 999, null, MessageType.Processing);
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, methods);
            _processor.ProcessService.InvokeDAOMethods(methods);
        }

        /// <summary>
        /// Despite the name, this records CStatTORRELIO.EventoNaoRetornado with the
        /// return-aborted-not-authorized message. It runs its own DAO batch at once.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> methods = new List<DAOMethodInvocationItem>();
            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
            methods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            // The event is stored with the same EventoNaoRetornado code that ProcessReturn uses
            // for events missing from a lot return.
            methods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processor.EventID, (int)CStatTORRELIO.EventoNaoRetornado, DateTime.Now, null }));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration,
                Messages.EVENTO_RETORNO_ABORTADO_NAO_AUTORIZADO, StatusMessages.ERROR_SEFAZ, (int)CStatTORRELIO.EventoNaoRetornado, methods);

            MessagesManager.InsertLogMessage(
                 processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.ERROR_SEFAZ, (int)CStatTORRELIO.EventoNaoRetornado, null, MessageType.Processing);
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, methods);
            _processor.ProcessService.InvokeDAOMethods(methods);
        }


        private bool HasReturnAborted(EventProcessorVO evtProcessor)
        {
            // Reads the status through the lot's LogDocumentService, whereas CheckAbortedDocuments
            // uses each event processor's own LogDocumentService.
            return _processor.LogDocumentService.HasStatus(evtProcessor.LogDocID, LogDocumentStatusEnum.ReturnAborted);
        }

        /// <summary>
        /// Creates one ColdUpdateRelated process for each cold connection and each _authProcess
        /// entry of this document, but only when the job enables automatic contingency document
        /// generation on return; two connections with one matching entry yield two processes.
        /// </summary>
        private void CreateColdUpdateRelatedProcess(List<DAOMethodInvocationItem> sameTransactionMethods,
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO processor)
        {
            List<ColdConnectionVO> coldConnections = GetColdConnections();

            // A null list means no cold output is configured, and nothing is queued.
            if (coldConnections == null)
                return;

            coldConnections.ForEach(coldConnection =>
            {
                foreach(dynamic ack in _authProcess)
                {
                    if (ack.Process.LogDocId == processor.LogDocID)
                    {
                        if (((TORRELIOEletronicJobVO)_processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                        {
                            // The processor is cloned so that each cold connection gets its own
                            // ProcessorVO key in coldProcessDic and the original's
                            // OutputConnection stays unchanged.
                            ProcessorVO processorVO = (ProcessorVO)processor.Clone();
                            processorVO.OutputConnection = coldConnection;

                            NewProcessVO coldUpdateRelatedProcess = ReceiveManager.GetNewProcessVO(coldConnection, ProcessorEnum.ColdUpdateRelated, processorVO);
                            //Salva os dados que virão do auxiliar preenchidos
                            coldProcessDic[processorVO] = coldUpdateRelatedProcess;
                            // The AddProcess call joins the lot's single batch; the ProcessorVO is
                            // only built and enqueued after that batch runs in ProcessReturn.
                            sameTransactionMethods.Add(
                                new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { coldUpdateRelatedProcess }));
                        }
                    }
                }                
            });
        }

        #endregion

    }
}
