/*
 * Sends a lot of MDFe closure events and applies the returned result to each event. Process first
 * runs CheckAbortedDocuments. It queries the authorization of documents whose return was aborted
 * or that lack Authorized status, and it cuts events that cannot be confirmed out of the lot XML.
 * Only then does it call SendEventLot. ProcessReturn receives the returned XML and reads each
 * infEvento. It gathers every database operation into one list that is invoked in one call. After
 * that it writes the archived files and puts cold processes on the cold queue. The _authProcess
 * list is filled by CheckAbortedDocuments and read later by CreateColdUpdateRelatedProcess, so
 * that check has to run before the return is processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using System.IO;
using System.Threading;
using System.Dynamic;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.Log;
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class MDFeClosureEventLotProcessor : AbstractMDFeEventLotProcessor
    {
        /// <summary>
        /// Holds dynamic entries with a Process and an Xml member. An entry is added only when a
        /// document's authorization digest matches the DigestValue of one of its MDFeSend
        /// processes. No code in this class removes entries, so they remain for the life of this
        /// processor.
        /// </summary>
        private List<object> _authProcess;

        public override string Name
        {
            get
            {
                // Display name of this event kind; it also appears in the log message written when
                // every event of the lot is dropped.
                return "Encerramento";
            }
        }

        public override string Code
        {
            get
            {
                // Event type code this processor reports through the Code override.
                return "110112";
            }
        }

        public MDFeClosureEventLotProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            // Starts empty and is filled only while CheckAbortedDocuments runs.
            _authProcess = new List<object>();
        }

        /// <summary>
        /// Verify if the documents are already processed and if the server can execute an MDFe transaction.
        /// </summary>
        public override void Process()
        {
            try
            {
                // The connection is resolved lazily on the first run and reused on later runs.
                if (_connection == null)
                    SetMDFeConnection();

                // When processing is not allowed, the processor re-enqueues itself and returns
                // before LastExecution is touched.
                if (!AllowProcess())
                {
                    Enqueue();
                    return;
                }

                // The execution time is recorded before the aborted-document check, so it is
                // updated even when nothing ends up being sent.
                _processor.LastExecution = DateTime.Now;

                // A false result means CheckAbortedDocuments has already stored a final or error
                // state for the lot, so nothing is sent.
                if (CheckAbortedDocuments())
                    SendEventLot();
            }
            catch (SEFAZConsultException ex)
            {
                // A web service failure marks the whole lot as Error, using the ID of every
                // process still in the lot.
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);

                List<DAOMethodInvocationItem> listDao = new List<DAOMethodInvocationItem>();
                List<long> lstProcessIds = new List<long>();

                foreach (IProcessor processor in this._processor.DicProcessors.Values)
                {
                    lstProcessIds.Add(processor.ProcessorData.ProcessID);
                }

                // DateTime.MinValue is the date passed for an errored lot, the same value the
                // other error path in CheckAbortedDocuments passes.
                SetEventLot(LotStatus.Error, DateTime.MinValue, lstProcessIds, listDao);

                _processor.ProcessService.InvokeDAOMethods(listDao);
            }
            catch (DataBaseException ex)
            {
                // The exception is stored on ProcessorData and the processor goes back on top of
                // the queue, so it runs again ahead of the other queued items.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.EnviandoEventoEncerramento;
        }

        protected override string GetSchemaFilePath()
        {
            // Builds ConnectorFolder\schemas\mdfe\<CabEvents>; CabEvents also forms part of the
            // schema file name below.
            string schemaFolder = RegConfig.Instance.ConnectorFolder + "\\schemas\\mdfe\\" + this._connection.CabEvents;

            // Sorts the subfolder names descending and takes the first. For subfolders "v1" and
            // "v2" it picks "v2". With no subfolders, FirstOrDefault gives null, and the
            // concatenation below then starts directly with the file name.
            string newestFolder = Directory.GetDirectories(schemaFolder).OrderByDescending(x => x).FirstOrDefault();

            return newestFolder + "\\evEncMDFe_v" + this._connection.CabEvents + ".xsd";
        }

        /// <summary>
        /// Walks every infEvento in the return, adding database operations to one shared list and
        /// archive writes to another. Events from IdentifyList that never appeared in the return
        /// get code 999. The lot is then marked Sent, everything is invoked together, files are
        /// written, and cold processes are enqueued.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList<IProcessor>());
            // Every DAO operation for every event is collected here, and the whole list is invoked
            // once near the end of the method.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Maps each cloned processor VO to its new cold process. Its entries are turned into
            // queued processors only after the DAO methods have run.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();

            // Archive writes are held here and executed only after the database call.
            List<MethodInvocationItem> filesToWrite = new List<MethodInvocationItem>();

            // Keys matched in the return; any IdentifyList key missing from this list is handled
            // as absent from the return.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Encerramento MDFe do lote: {1}", this._processor.IdentifyList.Count, this._processor.LotID);

            XmlManipulation xmlManipulation = new XmlManipulation();
            // Reads the returned XML element by element, yielding each infEvento found under
            // retEventoMDFe.
            xmlManipulation.ExecuteXMLReader(xmlReturned, "retEventoMDFe", "infEvento", true);

            while (xmlManipulation.Read())
            {
                string eventXml = xmlManipulation.XMLResult;

                // The event ID is read from the sent lot XML through its chMDFe value, not from
                // the returned element.
                var eventID = EventsHelper.GetEventIdAttribute(this._processor.eLotXml, "chMDFe", 3);

                // When the returned element lacks chMDFe, the key from the sent lot is inserted
                // right after </xMotivo>. This has to happen before the tpEvento step, because
                // that step inserts after </chMDFe>.
                if (!eventXml.Contains("chMDFe"))
                {
                    string chave = xmlManipulation.TagSeek(_processor.eLotXml, "chMDFe");
                    eventXml = eventXml.Replace("</xMotivo>", string.Format("</xMotivo><chMDFe>{0}</chMDFe>", chave));
                }

                // Adds tpEvento from the sent lot right after the chMDFe tag, which the previous
                // step guarantees is present when it was missing.
                if (!eventXml.Contains("tpEvento"))
                {
                    string tipo = xmlManipulation.TagSeek(_processor.eLotXml, "tpEvento");
                    eventXml = eventXml.Replace("</chMDFe>", string.Format("</chMDFe><tpEvento>{0}</tpEvento>", tipo));
                }

                var possibleKeys = EventsHelper.GetPossibleKeys(eventID);

                // Picks the first candidate key that exists in the lot's processor dictionary, or
                // null when none of them does.
                string key = possibleKeys.FirstOrDefault(k => _processor.DicProcessors.ContainsKey(k));

                IProcessor processor;
                EventProcessorVO processorVO;

                if (key != null)
                {
                    processor = this._processor.DicProcessors[key];
                    processorVO = (EventProcessorVO)processor.ProcessorData;

                    returnedEventIds.Add(key);
                }
                else
                {
                    // An unmatched event is only logged. Because it is not added to
                    // returnedEventIds, its lot entry falls into the later not-in-return handling.
                    _log.DebugFormat("Evento de Encerramento MDFe: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventID, this._processor.LotID, eventXml);
                    continue;
                }

                // int.Parse throws when cStat is missing or not numeric.
                int cStatEvent = int.Parse(xmlManipulation.TagSeek(eventXml, "cStat"));
                string xMotivoEvent = xmlManipulation.TagSeek(eventXml, "xMotivo");

                _log.DebugFormat("Evento de Encerramento MDFe: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventID, this._processor.LotID, cStatEvent, xMotivoEvent);

                // For these two codes, ConsultDuplicateEvent may replace eventID, cStatEvent and
                // eventXml through ref before the outcome is decided below.
                if (cStatEvent == 631 || cStatEvent == 609)
                {
                    ConsultDuplicateEvent(processor, ref eventID, ref cStatEvent, ref eventXml, sameTransactionMethods);
                }

                // Either of these two codes takes the authorized path; every other code goes to
                // the rejected branch.
                if (cStatEvent.IsIn(135, 136))
                {
                    _log.DebugFormat("Evento de Encerramento MDFe: {0} - lote: {1} - RECEBIDO", eventID, this._processor.LotID);

                    // The returned element is kept as the event's authorization XML and is also
                    // the statistics input further down.
                    processorVO.eAutXml = eventXml;

                    // The event XML is signed with the job's certificate and then merged with the
                    // returned element into the XML that gets archived.
                    string eXmlSigned = HelperXml.SignXmlEventMDFe(processorVO.eXml, this._processor.TorrelioJob.CertName, false);

                    string eXmlAutorizedB2b = B2BHelper.GetXmlEventB2BMDFe(eXmlSigned, eventXml, this._connection.CabEvents);

                    // Arquiva xml autorizado no banco
                    SaveProcEvent(filesToWrite, processorVO, eXmlAutorizedB2b);

                    // Atualiza o processo da espécie do documento
                    NewProcessVO newProcess = UpdateProcess(sameTransactionMethods, processorVO);

                    // A document whose return was aborted gets a cold update-related process
                    // instead of the B2B process.
                    bool returnAborted = this._processor.LogDocumentService.HasStatus(processorVO.LogDocID, LogDocumentStatusEnum.ReturnAborted);

                    if (!returnAborted)
                        B2BHelper.CreateB2BProcess(processorVO.eXml, processorVO.AddDataXml, newProcess, true, sameTransactionMethods, this._log);
                    else
                        CreateColdUpdateRelatedProcess(sameTransactionMethods, coldProcessDic, processorVO);

                    // The cold event process is created in both cases, using the merged, archived
                    // XML.
                    CreateColdEventProcess(eXmlAutorizedB2b, processorVO, sameTransactionMethods, coldProcessDic);

                    ERPManager.CreateIntegrationProcess(processorVO, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    // Closures of type MDFeClosing get DocumentoEncerrado; every other event type
                    // gets DocumentoEncerradoPeloFisco.
                    Messages messageToAdd = processor.ProcessorData.EventType == EventEnum.MDFeClosing ? Messages.DocumentoEncerrado : Messages.DocumentoEncerradoPeloFisco;

                    MessagesManager.AddLogMessage(processor, messageToAdd, StatusMessages.Informativo, sameTransactionMethods, MessageType.System);

                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Closed, MessageFactoryType.MDFe, StatusMessages.Informativo, cStatEvent, sameTransactionMethods, null, MessageType.System);

                    // Statistics are stored from the authorization XML and recorded as an outgoing
                    // document for the connection's ambient type.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCloseStatus, new object[] { processorVO.eAutXml, processorVO.DocumentKey, false, StatisticsDocumentType.Saida, processorVO.TorrelioJob, processorVO.LogDocID, this._connection.AmbientType }));

                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, cStatEvent,
                       sameTransactionMethods, MessageFactoryType.MDFe);

                    // The protocol number is written with the event update; the rejected branch
                    // writes null in its place.
                    string nProt = xmlManipulation.TagSeek(eventXml, "nProt");

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processorVO.EventID, cStatEvent, EventsHelper.GetDHRegEvento(eventXml), nProt }));
                }
                else
                {
                    // The rejection reason text comes from the MDFe message factory, using the
                    // code and the returned motive.
                    _log.DebugFormat("Evento de Encerramento MDFe: {0} - lote: {1} - REJEITADO", eventID, this._processor.LotID);

                    string reasonText = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cStatEvent, xMotivoEvent);

                    // This log message is not added to sameTransactionMethods, unlike the status
                    // updates that follow it.
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Erro, MessageType.System, cStatEvent, reasonText);

                    // In a central ambient only the RejectedEvent status is recorded. Otherwise
                    // the code adds an integration status, a Rejected status and an integration
                    // process.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStatEvent,
                            sameTransactionMethods, MessageFactoryType.MDFe);
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.MDFe, StatusMessages.Erro, cStatEvent, sameTransactionMethods, reasonText, default(MessageType));
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStatEvent, sameTransactionMethods, MessageFactoryType.MDFe);
                        ERPManager.CreateIntegrationProcess(processorVO, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processorVO.EventID, cStatEvent, EventsHelper.GetDHRegEvento(eventXml), null }));
                }

                // Remove o MDFe do registro de controle
                bool waitPendingCancOrCloseEvents = ((TorrelioMDFeJobVO)processorVO.TorrelioJob).WaitPendingCancOrCloseEvents;
                // && binds tighter than ||. Pending true with wait false removes the control entry
                // whatever the code. With wait true, only code 135 removes it, so 136 does not.
                // With both false, nothing is removed.
                bool waitCancOrCloseEvents = ((TorrelioMDFeJobVO)processorVO.TorrelioJob).WaitCancOrCloseEvents;

                if ((waitPendingCancOrCloseEvents && !waitCancOrCloseEvents) || cStatEvent == 135 && waitCancOrCloseEvents)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveFromTBMdfeControl, new object[] { processorVO.LogDocID }));
                }

                // Remove a pendência para que seja permitido o acesso ao documento por transações N2000
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { processorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            }

            // Keys that were sent but never came back in the return are finished below with code
            // 999.
            _log.DebugFormat("Terminou de varrer os {0} eventos de Encerramento MDFe do lote: {1}", this._processor.IdentifyList.Count, this._processor.LotID);

            /**Itera sobre os processos de eventos que não estão no retorno, adicionando 
             *  as mensagens e o status de evento rejeitado com erro 999**/
            _processor.IdentifyList.ForEach(
                delegate (string key)
                {
                    // Only keys that were not matched during the element loop are handled here.
                    if (!returnedEventIds.Contains(key))
                    {
                        _log.DebugFormat("Evento de Encerramento MDFe {0} não estava presente no retorno do lote", key);
                        var eventProcessor = this._processor.DicProcessors[key];

                        // The central ambient records a RejectedEvent status. Otherwise the code
                        // adds an integration status and message and creates an integration
                        // process, as the rejected branch does.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            MessagesManager.AddLogMessage(eventProcessor, Messages.ErroEventoNaoEstavaPresenteNoRetornoDoLote, StatusMessages.Erro, sameTransactionMethods, MessageType.System);
                            MessagesManager.AddLogMessage(eventProcessor, MessageFactoryType.MDFe, StatusMessages.Erro, 999, sameTransactionMethods, MessageType.System);
                            MessagesManager.AddLogStatus(eventProcessor.ProcessorData.ProcessID, eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                        }
                        else
                        {
                            MessagesManager.AddLogMessageAndStatus(eventProcessor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.ErroEventoNaoEstavaPresenteNoRetornoDoLote, StatusMessages.Erro, 999, sameTransactionMethods);
                            ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);
                            MessagesManager.InsertLogMessage(eventProcessor, MessageFactoryType.MDFe, StatusMessages.Erro, MessageType.System, 999);
                        }

                        // Here the registration time is read from the whole returned XML, because
                        // this key has no element of its own.
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { eventProcessor.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null }));
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { eventProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
                    }
                }
            );

            // The lot is marked Sent with the current time and a null process ID list, and this
            // goes into the same batch as the event updates.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // All status, message, event and control operations gathered above are invoked
            // together in one call.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Files are written only after the database call has returned.
            Repository.WriteFiles(filesToWrite);

            // Each clone takes the ProcessID and ProcessDataID of its NewProcessVO, is built into
            // a processor of the stored type, and is put on the cold queue.
            foreach (ProcessorVO coldProc in coldProcessDic.Keys)
            {
                coldProc.ProcessID = coldProcessDic[coldProc].ProcessID;
                coldProc.ProcessDataID = coldProcessDic[coldProc].ProcessDataID;

                IProcessor processor = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[coldProc].ProcessorType, coldProc);

                this._processor.QueueManager.ColdQueue.Enqueue(processor);
            }

            _log.DebugFormat("Lote de eventos de Encerramento MDFe: {0} atualizado no banco de dados", this._processor.LotID);

            // Releases the XML held by every processor still in the lot.
            HelperXml.FreeMemory(new List<IProcessor>(this._processor.DicProcessors.Values));
        }

        /// <summary>
        /// Returns true when the lot, possibly reduced, should be sent. Returns false when the lot
        /// was already recorded as errored or as fully dropped. Removed events are cut only from a
        /// working copy of the lot XML, which replaces eLotXml only when part of the lot remains.
        /// </summary>
        private bool CheckAbortedDocuments()
        {
            List<string> lstRemove = new List<string>();
            // Working copy of the sent lot XML; removed events are deleted from this copy, not
            // from eLotXml.
            string retEventoMdfe = _processor.eLotXml;
            var lstDao = new List<DAOMethodInvocationItem>();

            foreach (string chvEvento in _processor.IdentifyList)
            {
                // Collects the start offset of every eventoMDFe tag in the lot. eLotXml is not
                // changed inside this loop, so each pass finds the same offsets.
                List<int> lstIndexOfEvents = new List<int>();

                int index = _processor.eLotXml.IndexOf("<eventoMDFe ");

                while (index > -1)
                {
                    lstIndexOfEvents.Add(index);
                    index = _processor.eLotXml.IndexOf("<eventoMDFe ", index + 1);
                }

                IProcessor eventProcessor = _processor.DicProcessors[chvEvento];
                ILogDocumentService logDocService = eventProcessor.ProcessorData.LogDocumentService;

                bool returnAborted = logDocService.HasStatus(eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.ReturnAborted);

                // Only documents whose return was aborted, or that lack Authorized status, have
                // their authorization queried.
                if (returnAborted || !logDocService.HasStatus(eventProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    string autXml = string.Empty;

                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        // In doc-search mode the query repeats every 500 ms until it returns a
                        // non-empty result; this loop has no attempt limit.
                        while (string.IsNullOrEmpty(autXml))
                        {
                            autXml = WSMDFeManager.GetAutXmlFromDocSearch(eventProcessor.ProcessorData, false, true, true);

                            // This cStat is handled as a failure of the service. The current event
                            // is finished with an uncatalogued error, the whole lot is set to
                            // Error, and the method returns at once without checking the remaining
                            // keys.
                            if (autXml != null && autXml.Contains("<cStat>000</cStat>"))
                            {
                                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", new XmlManipulation().TagSeek(autXml, "xMotivo"));

                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                this.FinishProcessWithNotCataloguedError(((EventProcessorVO)eventProcessor.ProcessorData));

                                lstDao = new List<DAOMethodInvocationItem>();

                                List<long> lstProcessIds = new List<long>();

                                foreach (IProcessor processor in this._processor.DicProcessors.Values)
                                {
                                    lstProcessIds.Add(processor.ProcessorData.ProcessID);
                                }

                                SetEventLot(LotStatus.Error, DateTime.MinValue, lstProcessIds, lstDao);

                                _processor.ProcessService.InvokeDAOMethods(lstDao);

                                return false;
                            }

                            if (string.IsNullOrEmpty(autXml))
                                Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        try
                        {
                            // A SEFAZConsultException is only logged, which leaves autXml empty
                            // and the document unconfirmed.
                            autXml = WSMDFeManager.GetAutXml(eventProcessor.ProcessorData.DocumentKey, eventProcessor, this._connection);
                        }
                        catch (SEFAZConsultException)
                        {
                            _log.DebugFormat("Web Service de consulta indisponível, o processo de encerramento continuará normalmente.");
                        }
                    }

                    XmlManipulation xmlMan = new XmlManipulation();

                    string statusCode = xmlMan.TagSeek(autXml, "cStat");
                    bool mdfeAuthorized = false;

                    // Confirmation needs cStat "100" and a digVal equal to the DigestValue of one
                    // of the document's MDFeSend processes. The first match is stored in
                    // _authProcess.
                    if (!string.IsNullOrEmpty(autXml) && statusCode == "100")
                    {
                        string digVal = xmlMan.TagSeek(autXml, "digVal");

                        List<NewProcessVO> processes = _processor.ProcessService.GetProcessList(eventProcessor.ProcessorData.LogDocID, new ProcessorEnum[] { ProcessorEnum.MDFeSend });

                        foreach (var process in processes)
                        {
                            string processDigVal = xmlMan.TagSeek(process.Document, "DigestValue");

                            if (processDigVal == digVal)
                            {
                                mdfeAuthorized = true;

                                dynamic ap = new ExpandoObject();
                                ap.Process = process;
                                ap.Xml = autXml;
                                this._authProcess.Add(ap);
                                break;
                            }
                        }
                    }

                    // Only a document with an aborted return that could not be confirmed is
                    // removed. A document that merely lacks Authorized status stays in the lot.
                    if (returnAborted && !mdfeAuthorized)
                    {
                        _log.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ (cStat = '{1}'). Finalizando processo {2} com erro",
                            eventProcessor.ProcessorData.DocumentKey, statusCode, eventProcessor.ProcessorData.ProcessID);

                        // The event is finished with code 999 in its own DAO call before its text
                        // is cut from the lot.
                        this.FinishProcessWithCstat999(((EventProcessorVO)eventProcessor.ProcessorData));

                        //quando o chave de evento não se encaixar para o processport então tornar retorno de evento abortado e atualizar o xml do loteevento de envio
                        //retirar do retorno de evento os eventos que deram abortado

                        XmlManipulation xmlManipulationAbortEvents = new XmlManipulation();
                        // Locates this key in the lot so that the eventoMDFe tag enclosing it can
                        // be found.
                        int indexOfeventoMDFe = _processor.eLotXml.IndexOf(chvEvento);

                        int closestStartIndex = 0;

                        // Keeps the last event start that lies before the key. For starts at 10
                        // and 500 and a key at 620, closestStartIndex becomes 500.
                        foreach (int eventStartIndex in lstIndexOfEvents)
                        {
                            if (eventStartIndex < indexOfeventoMDFe)
                                closestStartIndex = eventStartIndex;
                            else
                                break;
                        }

                        // Takes the opening eventoMDFe tag up to its first '>'.
                        int firstLength = _processor.eLotXml.IndexOf(">", closestStartIndex) - closestStartIndex + 1;
                        string eventoabortado = _processor.eLotXml.Substring(closestStartIndex, firstLength);

                        // Appends the infEvento whose Id is this key, which rebuilds the event
                        // text piece by piece.
                        eventoabortado += xmlManipulationAbortEvents.SelectTag(_processor.eLotXml, "infEvento", "Id", chvEvento);

                        int inicio = _processor.eLotXml.IndexOf("<Signature", indexOfeventoMDFe);
                        int fim = _processor.eLotXml.IndexOf("</Signature>", indexOfeventoMDFe);

                        // Adding 12, the length of "</Signature>", makes the substring include the
                        // closing tag.
                        string Signature = _processor.eLotXml.Substring(inicio, (fim + 12) - inicio);

                        eventoabortado += Signature + "</eventoMDFe>";

                        lstRemove.Add(chvEvento);
                        // Replace removes the event only when the rebuilt text matches the lot
                        // text exactly; otherwise the working copy is left unchanged.
                        retEventoMdfe = retEventoMdfe.Replace(eventoabortado, "");
                    }
                }
            }

            // When no event was removed, the lot is sent unchanged.
            if (lstRemove.Count == 0)
                return true;

            lstDao = new List<DAOMethodInvocationItem>();

            /*** 
             * Se não remover todos do IdentifyList, permite criar um novo lote 
             * Se mdfe reenviado não for autorizado, isso indica que um cancelamento (ou encerramento) excluiu-o de forma extraoficial
             * Se for, sinal de que um cancelamento (ou encerramento) de fato incompleto aconteceu
             ***/
            if (lstRemove.Count > 0 && lstRemove.Count < _processor.DicProcessors.Count)
            {
                foreach (string remove in lstRemove)
                {
                    this._processor.DicProcessors.Remove(remove);
                    this._processor.IdentifyList.Remove(remove);
                }

                List<long> lstProcessIds = new List<long>();

                foreach (IProcessor processor in this._processor.DicProcessors.Values)
                {
                    lstProcessIds.Add(processor.ProcessorData.ProcessID);
                }

                SetEventLot(LotStatus.Created, DateTime.MinValue, lstProcessIds, lstDao);

                _processor.ProcessService.InvokeDAOMethods(lstDao);

                this._processor.eLotXml = retEventoMdfe;

                return true;
            }
            else
            {
                // Every event was removed, so the lot is recorded as Sent now and false stops the
                // send.
                SetEventLot(LotStatus.Sent, DateTime.Now, null, lstDao);

                _processor.ProcessService.InvokeDAOMethods(lstDao);

                _log.DebugFormat("Todos os eventos do lote de eventos de {0} ID {1} estavam com status de retorno abortado e não autorizados.", this.Name, this._processor.LotID);

                return false;
            }
        }

        /// <summary>
        /// Finishes one event with code 999 in its own DAO call. The process is set to Error, the
        /// document finalized, the event updated with the current time, a Rejected status and
        /// message added, and an integration process created.
        /// </summary>
        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> methodList = new List<DAOMethodInvocationItem>();

            methodList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
            methodList.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            methodList.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processor.EventID, 999, DateTime.Now, null }));

            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, MessageFactoryType.MDFe, StatusMessages.Erro, 999, 999, methodList, null, default(MessageType));

            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, 999, null, MessageType.System);

            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, methodList, NewProcessStatus.NotProcessed);

            this._processor.ProcessService.InvokeDAOMethods(methodList);
        }

        /// <summary>
        /// Same steps as the uncatalogued-error finish, except the status is
        /// SpecificCStatForIntegration with the message saying no MDFe document matching the
        /// authorization was found.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {
            List<DAOMethodInvocationItem> methodList = new List<DAOMethodInvocationItem>();

            methodList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
            methodList.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, new object[] { processor.LogDocID, LogDocumentPendingStatusEnum.Finalized }));
            methodList.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { processor.EventID, 999, DateTime.Now, null }));

            MessagesManager.AddLogMessageAndStatus(
                processor.ProcessID,
                processor.LogDocID,
                LogDocumentStatusEnum.SpecificCStatForIntegration,
                Messages.ErroNaoEncontradoDocumentoMDFeReferenteAutorizacao,
                StatusMessages.Erro,
                999, methodList
            );

            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, 999, null, MessageType.System);

            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, methodList, NewProcessStatus.NotProcessed);

            this._processor.ProcessService.InvokeDAOMethods(methodList);
        }

        /// <summary>
        /// Adds one ColdUpdateRelated process for each cold connection and each _authProcess entry
        /// whose LogDocId matches this document. Each addition also requires the job's
        /// AutomateContingencyDocumentsGenerationReturn flag.
        /// </summary>
        private void CreateColdUpdateRelatedProcess(List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO processor)
        {
            List<ColdConnectionVO> coldConnections = GetColdConnections();

            // A null connection list adds nothing, and the event then gets only the cold event
            // process.
            if (coldConnections == null)
                return;

            coldConnections.ForEach(
                delegate (ColdConnectionVO coldConnection)
                {
                    foreach (dynamic ap in this._authProcess)
                    {
                        if (ap.Process.LogDocId == processor.LogDocID)
                        {
                            if (((TORRELIOEletronicJobVO)this._processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                            {
                                // Each match gets its own clone, so every clone is a new
                                // dictionary key and no earlier entry is overwritten.
                                ProcessorVO coldUpdateProcessorVO = (ProcessorVO)processor.Clone();

                                coldUpdateProcessorVO.OutputConnection = coldConnection;

                                NewProcessVO coldNewProcess = ReceiveManager.GetNewProcessVO(coldConnection, ProcessorEnum.ColdUpdateRelated, coldUpdateProcessorVO);

                                coldProcessDic[coldUpdateProcessorVO] = coldNewProcess;

                                // The AddProcess call joins the shared batch; the dictionary entry
                                // is used later to queue the processor.
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { coldNewProcess }));
                            }
                        }
                    }
                }
            );
        }
    }
}
