/*
 * Processes one lot of MDF-e DF-e inclusion events (event code 110115) against SEFAZ. Process runs
 * CheckAbortedDocuments before SendEventLot, because that check can shorten the lot text and prune
 * IdentifyList and DicProcessors held on the shared _processor. If the check returns false,
 * nothing is sent. ProcessReturn handles the SEFAZ reply to the sent lot: it maps each returned
 * infEvento to its processor, records authorization or rejection, and gives every sent event
 * missing from the reply code 999. Both paths queue their database changes as
 * DAOMethodInvocationItem lists and commit each list with a single InvokeDAOMethods call; cold
 * processes are enqueued only after that commit.
 */
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using System.Threading;
using System.Xml.XPath;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Faz o processamento de um lote de evento de Inclusão de DF-e
    /// </summary>
    public class MDFeDFeInclusionEventLotProcessor : AbstractMDFeEventLotProcessor
    {
        //dynamic da authprocess para inclusão de df-e
        private List<dynamic> _authProcess = new List<dynamic>();

        /// <summary>
        /// Nome do processador
        /// </summary>
        public override string Name
        {
            get { return "Inclusão de DF-e"; }
        }

        /// <summary>
        /// Código do processador
        /// </summary>
        public override string Code
        {
            get { return "110115"; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="processor">Ciclo de processamentos</param>
        public MDFeDFeInclusionEventLotProcessor(ProcessorVO processor)
            : base(processor)
        {
        }

        /// <summary>
        /// Processa um lote de inclusão de DF-e
        /// </summary>
        public override void Process()
        {
            try
            {
                // The connection is set lazily. GetSchemaFilePath and the success branch of
                // ProcessReturn read _connection.CabEvents, so it has to exist before any later
                // step runs.
                if (_connection == null) SetMDFeConnection();

                // When processing is not yet allowed, the lot is put back on the queue and nothing
                // else is touched, not even LastExecution.
                if (!AllowProcess())
                {
                    Enqueue();
                    return;
                }

                this._processor.LastExecution = DateTime.Now;
                // A false result means the lot was already closed, either because every event was
                // aborted or because document search answered cStat 000, so it must not be sent.
                if (this.CheckAbortedDocuments())
                    this.SendEventLot();
            }
            catch (SEFAZConsultException ex)
            {
                // A SEFAZ contact failure marks the whole lot as Error, using the ids of every
                // process still in DicProcessors at the moment of failure.
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);

                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                List<long> processIds = new List<long>();
                foreach (var item in this._processor.DicProcessors.Values)
                {
                    processIds.Add(item.ProcessorData.ProcessID);
                }

                // DateTime.MinValue is passed as the date with the Error status, and the queued
                // items are committed together on the next line.
                SetEventLot(LotStatus.Error, DateTime.MinValue, processIds, sameTransactionMethods);
                this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            catch (DataBaseException ex)
            {
                // A database error keeps the exception on ProcessorData and puts this processor at
                // the top of the queue, so this same lot is tried again before the others.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Método que realiza o tratamento para eventos com retorno aborted
        /// </summary>
        /// <returns></returns>
        private bool CheckAbortedDocuments()
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Collects the keys of events cut from the lot. eLotXml is a local copy, and it
            // replaces _processor.eLotXml only when some, but not all, events are cut.
            List<string> excludeProcs = new List<string>();
            string eLotXml = _processor.eLotXml;

            foreach (var key in _processor.IdentifyList)
            {
                List<int> positions = new List<int>();

                // Records the start offsets of every eventoMDFe opening tag, always read from the
                // unmodified _processor.eLotXml, so the index math below stays valid even after
                // the local copy shrinks.
                int position = _processor.eLotXml.IndexOf("<eventoMDFe ");
                while (position > -1)
                {
                    positions.Add(position);
                    position = _processor.eLotXml.IndexOf("<eventoMDFe ", position + 1);
                }

                var processor = _processor.DicProcessors[key];
                var logDocumentService = processor.ProcessorData.LogDocumentService;
                var hasReturnAborted = logDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.ReturnAborted);
                // Only documents that have ReturnAborted, or that lack Authorized, are checked
                // against SEFAZ; any other document passes through unchanged.
                if (hasReturnAborted || !logDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    var xml = string.Empty;
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        // With document search enabled, the call repeats every 500 ms until it
                        // returns non-empty text, and a reply containing cStat 000 ends the whole
                        // lot instead.
                        while (string.IsNullOrEmpty(xml))
                        {
                            xml = WSMDFeManager.GetAutXmlFromDocSearch(processor.ProcessorData, false, true, true);
                            // xDocument2 is used only to log xMotivo when the reply holds cStat
                            // 000.
                            XDocument xDocument2 = string.IsNullOrEmpty(xml) ? null : XDocument.Parse(xml);
                            if (xml != null && xml.Contains("<cStat>000</cStat>"))
                            {
                                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", xDocument2.FindElement("xMotivo").ValueOrDefault());

                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                // The current document is closed with the uncatalogued error, then
                                // the whole lot, including its other events, is set to Error, and
                                // false is returned so that nothing is sent.
                                FinishProcessWithNotCataloguedError((EventProcessorVO)processor.ProcessorData);

                                List<DAOMethodInvocationItem> sameTransactionMethods1 = new List<DAOMethodInvocationItem>();
                                List<long> processIds = new List<long>();
                                foreach (var item in this._processor.DicProcessors.Values)
                                {
                                    processIds.Add(item.ProcessorData.ProcessID);
                                }

                                SetEventLot(LotStatus.Error, DateTime.MinValue, processIds, sameTransactionMethods1);
                                this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods1);
                                return false;
                            }
                            if (string.IsNullOrEmpty(xml)) Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Without document search, a SEFAZ consult failure is only logged; xml
                            // stays empty, so the document counts as not authorized below.
                            xml = WSMDFeManager.GetAutXml(processor.ProcessorData.DocumentKey, processor, _connection);
                        }
                        catch (SEFAZConsultException)
                        {
                            _log.DebugFormat("Web Service de consulta indisponível, o processo de inclusão de condutor continuará normalmente.");
                        }
                    }
                    // An empty reply leaves _xDocument and _cStat null, which fails the cStat 100
                    // test.
                    XDocument _xDocument = string.IsNullOrEmpty(xml) ? null : XDocument.Parse(xml);
                    var _cStat = _xDocument?.FindElement("cStat").ValueOrDefault();
                    bool autorized = false;
                    // cStat 100 alone is not enough. The digVal of the SEFAZ record must equal the
                    // DigestValue in the signed XML of one of this document's MDFeSend processes,
                    // which ties the authorization to a version that was actually sent.
                    if (!string.IsNullOrEmpty(xml) && _cStat == "100")
                    {
                        string documentDigest = _xDocument.FindElement("digVal").ValueOrDefault();

                        List<NewProcessVO> processes = _processor.ProcessService.GetProcessList(processor.ProcessorData.LogDocID, ProcessorEnum.MDFeSend);
                        foreach (NewProcessVO process in processes)
                        {
                            string xmlDigestValue = XDocument.Parse(process.Document).FindElement("DigestValue").ValueOrDefault();
                            if (xmlDigestValue == documentDigest)
                            {
                                autorized = true;
                                // The matching send process and the SEFAZ XML are kept in
                                // _authProcess. That list lives on this instance across calls, and
                                // CreateColdUpdateRelatedProcess looks its entries up by LogDocId.
                                dynamic authProcess = new ExpandoObject();
                                authProcess.Process = process;
                                authProcess.Xml = xml;
                                this._authProcess.Add(authProcess);
                                break;
                            }
                        }
                    }

                    // Only aborted documents with no confirmed authorization are cut. A document
                    // that merely lacks Authorized is queried but stays in the lot.
                    if (hasReturnAborted && !autorized)
                    {
                        _log.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ (cStat = '{1}'). Finalizando processo {2} com erro", processor.ProcessorData.DocumentKey, _cStat, processor.ProcessorData.ProcessID);
                        //salvar um log de que o processo foi finalizado e ele devera ser reenviado
                        FinishProcessWithCstat999((EventProcessorVO)processor.ProcessorData);

                        // The event is cut out by rebuilding its text from three pieces: the
                        // enclosing opening tag, the raw lot text up to the Signature, and the
                        // first Signature after the Id. The Replace below
                        // removes it only if this rebuilt string matches the lot text character
                        // for character.
                        var startIndex = _processor.eLotXml.IndexOf(key);
                        // Example: with eventoMDFe tags at offsets 40 and 900 and the key found at
                        // 950, the loop keeps 40, then 900, and then runs out of offsets.
                        // firstPosition ends at 900, the tag of the event that contains the key.
                        var firstPosition = 0;

                        foreach (var pos in positions)
                        {
                            if (pos < startIndex)
                                firstPosition = pos;
                            else
                                break;
                        }
                        // length spans the opening tag up to and including its first '>'.
                        var length = _processor.eLotXml.IndexOf(">", firstPosition) - firstPosition + 1;
                        var result = _processor.eLotXml.Substring(firstPosition, length);

                        // The middle piece runs from the end of the opening tag to the first
                        // <Signature found after the key.
                        result += _processor.eLotXml.Substring(firstPosition + length, _processor.eLotXml.IndexOf("<Signature", startIndex) - (firstPosition + length));

                        var signatureStart = _processor.eLotXml.IndexOf("<Signature", startIndex);
                        var signatureEnd = _processor.eLotXml.IndexOf("</Signature>", startIndex);

                        // 12 is the length of "</Signature>", so the substring ends right after
                        // the closing tag.
                        var signature = _processor.eLotXml.Substring(signatureStart, (signatureEnd + 12) - signatureStart);

                        result += signature + "</eventoMDFe>";

                        excludeProcs.Add(key);
                        // Replace removes every occurrence of the rebuilt text from the local
                        // copy; _processor.eLotXml itself is left untouched here.
                        eLotXml = eLotXml.Replace(result, "");
                    }
                }
            }

            // No event was cut, so the lot goes out as it is.
            if (excludeProcs.Count == 0)
                return true;

            sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Some but not all events were cut: the cut keys leave DicProcessors and IdentifyList,
            // and the lot is reset to Created with the remaining process ids. Example: 3 events
            // with 1 cut leave 2 ids, and the method returns true.
            if (excludeProcs.Count > 0 && excludeProcs.Count < _processor.DicProcessors.Count)
            {
                foreach (var key in excludeProcs)
                {
                    _processor.DicProcessors.Remove(key);
                    _processor.IdentifyList.Remove(key);
                }

                List<long> processIds = new List<long>();
                foreach (var item in this._processor.DicProcessors.Values)
                {
                    processIds.Add(item.ProcessorData.ProcessID);
                }

                SetEventLot(
                    LotStatus.Created,
                    DateTime.MinValue,
                    processIds,
                    sameTransactionMethods);

                this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                // The shortened text is assigned after the lot rows are committed, and
                // SendEventLot then sends it.
                _processor.eLotXml = eLotXml; //atualiza a variavel que contém o lote sem os eventos com retorno aborted
                return true;
            }

            // Every event was cut. The lot is closed as Sent with the current time and no process
            // ids, and returning false stops SendEventLot.
            SetEventLot(
                LotStatus.Sent,
                DateTime.Now,
                sameTransactionMethods: sameTransactionMethods);

            this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            _log.DebugFormat("Todos os eventos do lote de eventos de {0} ID {1} estavam com status de retorno abortado e não autorizados.", this.Name, this._processor.LotID);
            return false;
        }

        /// <summary>
        /// Closes one event as an uncatalogued error in a batch of its own. It sets the process to
        /// Error, the document to Finalized, and the event to code 999 with no protocol, adds a
        /// Rejected status with message 999, and creates an ERP integration process.
        /// </summary>
        private void FinishProcessWithNotCataloguedError(EventProcessorVO processor)
        {

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));

            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, MessageFactoryType.MDFe, StatusMessages.Erro, 999, 999, sameTransactionMethods);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, 999, null, MessageType.Informative);
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

            this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Builds the same batch as FinishProcessWithNotCataloguedError, except that the status is
        /// SpecificCStatForIntegration with the aborted-return message. It is used for aborted
        /// documents cut from the lot.
        /// </summary>
        private void FinishProcessWithCstat999(EventProcessorVO processor)
        {

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, processor.EventID, 999, DateTime.Now, null));

            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.MDFeAbortedReturnafterEventAttempt, StatusMessages.Erro, 999, sameTransactionMethods);
            MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.MDFe, StatusMessages.Erro, 999, null, MessageType.Informative);
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

            this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Retorna o tipo da mensagem que deverá ser lançada quando o evento de inclusão de DF-e for realizado
        /// </summary>
        /// <returns></returns>
        protected override Messages GetSendingEventMessage()
        {
            return Messages.MDFINCLUSÃO_DFE;
        }

        /// <summary>
        /// Processa o xml retornado pela SEFAZ de inclusão de DF-e
        /// </summary>
        /// <param name="xmlReturned">Xml de retorno da SEFAZ</param>
        protected override void ProcessReturn(string xmlReturned)
        {
            // The processors' XML documents are filled before the loop, which reads
            // evtProcessor.eXml, and are released by FreeMemory at the end.
            HelperXml.FillXmlDocuments(this._processor,
                this._processor.DicProcessors.Values.ToList());

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Cold processes are collected here and enqueued only after the batch is committed.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            List<MethodInvocationItem> methodInvocationList = new List<MethodInvocationItem>();
            // Holds the keys matched in the reply; any key in IdentifyList missing from this list
            // is later closed with code 999.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de Inclusão de DF-e MDF-e do lote: {1}", this._processor.IdentifyList.Count, this._processor.LotID);
            XDocument document = XDocument.Parse(xmlReturned);
            XDocument docSend = XDocument.Parse(this._processor.eLotXml);
            List<XElement> elementList = document.FindElements("infEvento").ToList();
            foreach (XElement element in elementList)
            {
                string xml = element.ToString();
                // eventId is taken from the sent lot text, not from the returned element, so it is
                // the same on every pass of this loop.
                string eventId = EventsHelper.GetEventIdAttribute(_processor.eLotXml, "chMDFe", 3);
                //Ajusta o retorno da SEFAZ para o eform utilizar a mesma lógica de processamento
                if (!xml.Contains("chMDFe"))
                {
                    // When the reply element lacks chMDFe, the first chMDFe of the sent lot is
                    // inserted after xMotivo. tpEvento is then inserted after chMDFe in the same
                    // way, so the returned text carries both fields.
                    string chMDFe = docSend.FindElement("chMDFe").ValueOrDefault();
                    xml = xml.Replace("</xMotivo>", string.Format("</xMotivo><chMDFe>{0}</chMDFe>", chMDFe));
                }
                if (!xml.Contains("tpEvento"))
                {
                    string tpEvento = docSend.FindElement("tpEvento").ValueOrDefault();
                    xml = xml.Replace("</chMDFe>", string.Format("</chMDFe><tpEvento>{0}</tpEvento>", tpEvento));
                }

                List<string> possibleKeys = EventsHelper.GetPossibleKeys(eventId);
                // The first candidate key present in DicProcessors wins. An element with no match
                // is logged and skipped, and its event is later treated as missing.
                string key = possibleKeys.FirstOrDefault(k => _processor.DicProcessors.ContainsKey(k));

                EventProcessorVO evtProcessor;
                IProcessor processor;
                if (key != null)
                {
                    processor = _processor.DicProcessors[key];
                    evtProcessor = (EventProcessorVO)processor.ProcessorData;
                    returnedEventIds.Add(key);
                }
                else
                {
                    _log.DebugFormat("Evento MDF-e de Inclusão de DF-e: {0} - lote: {1} - não consta na lista de processos. Retorno: {2}", eventId, this._processor.LotID, xml);
                    continue;
                }

                // int.Parse throws if cStat is missing or not numeric, and that exception leaves
                // ProcessReturn before the batch is committed.
                int cStat = int.Parse(element.FindChild("cStat").ValueOrDefault());
                string xMotivo = element.FindChild("xMotivo").ValueOrDefault();
                _log.DebugFormat("Evento MDF-e de Inclusão de DF-e: {0} - lote: {1} - CSTAT: {2} - Motivo: {3}", eventId, _processor.LotID, cStat, xMotivo);

                // Codes 631 and 609 trigger a consult of the duplicate event. It may replace
                // eventId, cStat and xml by reference before the branch below is chosen.
                if (cStat == 631 || cStat == 609)
                {
                    ConsultDuplicateEvent(processor, ref eventId, ref cStat, ref xml, sameTransactionMethods);
                }

                // 135 is the only code handled as success here. Any other code, including one left
                // by the duplicate consult, goes to the rejection branch.
                if (cStat == 135)
                {
                    _log.DebugFormat("Evento MDF-e de Inclusão de DF-e: {0} - lote: {1} - RECEBIDO", eventId, _processor.LotID);

                    evtProcessor.eAutXml = xml;
                    // The event XML is signed with the job's certificate and merged with the SEFAZ
                    // reply into the B2B document. SaveProcEvent queues that document for
                    // Repository.WriteFiles after the commit.
                    string signedXml = HelperXml.SignXmlEventMDFe(evtProcessor.eXml, this._processor.TorrelioJob.CertName);
                    string b2bXmlEvResult = B2BHelper.GetXmlEventB2BMDFe(signedXml, xml, _connection.CabEvents);
                    SaveProcEvent(methodInvocationList, evtProcessor, b2bXmlEvResult);

                    //CriarB2BProcess
                    UpdateProcess(sameTransactionMethods, evtProcessor);
                    // The process returned by this call is the one passed to CreateB2BProcess.
                    NewProcessVO toUpdateProcessVO = UpdateProcess(sameTransactionMethods, evtProcessor);

                    B2BHelper.CreateB2BProcess(evtProcessor.eXml, evtProcessor.AddDataXml, toUpdateProcessVO, true, sameTransactionMethods, _log);

                    CreateColdEventProcess(b2bXmlEvResult, evtProcessor, sameTransactionMethods, coldProcessDic);

                    ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventFromEventProcessRetXml, sameTransactionMethods);

                    // The nProt protocol is stored with the event only on success; the other paths
                    // store null.
                    string protocol = element.FindChild("nProt").ValueOrDefault();

                    //Atualizamos o evento
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(
                        DAOMethod.UpdateEvent,
                        evtProcessor.EventID,
                        cStat,
                        xml.GetDHRegEvento(),
                        protocol)
                    );

                    //Inserimos as mensagens de descrição da ação executada
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Sucesso, MessageType.Informative, cStat);
                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                }
                else
                {
                    _log.DebugFormat("Evento MDF-e de Inclusão de DF-e: {0} - lote: {1} - REJEITADO", eventId, _processor.LotID);

                    string mensagem = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cStat, xMotivo);
                    MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Erro, MessageType.Informative, cStat, mensagem);
                    // In a central environment, a rejection only gets RejectedEvent. Otherwise it
                    // is also marked SpecificCStatForIntegration and Rejected, and an ERP
                    // integration process is created.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.MDFe, StatusMessages.Erro, cStat, sameTransactionMethods, mensagem, MessageType.Reject);
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, MessageFactoryType.MDFe);
                        ERPManager.CreateIntegrationProcess(evtProcessor, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);
                    }
                    //Atualizamos o evento
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(
                        DAOMethod.UpdateEvent,
                        evtProcessor.EventID,
                        cStat,
                        xml.GetDHRegEvento(),
                        null)
                    );
                }
                // Every matched event, accepted or rejected, finishes its document.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, evtProcessor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            }
            _log.DebugFormat("Terminou de varrer os {0} eventos MDF-e de Inclusão de DF-e do lote: {1}", this._processor.IdentifyList.Count, this._processor.LotID);

            //Atualiza os eventos que não voltaram no lote
            this._processor.IdentifyList.ForEach(key =>
            {
                //Atualiza os eventos que não voltaram no lote
                if (!returnedEventIds.Contains(key))
                {
                    // Events that were sent but are absent from the reply get code 999 and a
                    // registration time read from the whole reply text. Their documents are
                    // finished like the others.
                    _log.DebugFormat("Evento MDF-e de Inclusão de DF-e {0} não estava presente no retorno do lote", key);

                    //pega a referencia do processo para usar seu log service para salvar as mensagens de retorno
                    var processor = this._processor.DicProcessors[key];

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(processor, Messages.MDFeEventNotSent, StatusMessages.Erro, sameTransactionMethods, MessageType.Informative);
                        MessagesManager.AddLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Erro, 999, sameTransactionMethods, MessageType.Informative);
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.MDFeEventNotSent, StatusMessages.Erro, 999, sameTransactionMethods);
                        ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods);

                        MessagesManager.InsertLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Erro, MessageType.Informative, 999);
                    }

                    //Atualizamos o evento
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(
                        DAOMethod.UpdateEvent,
                        processor.ProcessorData.EventID,
                        999,
                        xmlReturned.GetDHRegEvento(),
                        null)
                    );
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                }
            });

            // The lot is marked Sent, and every change queued in this call is committed in one
            // InvokeDAOMethods call.
            SetEventLot(LotStatus.Sent, DateTime.Now, sameTransactionMethods: sameTransactionMethods);
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Files queued by SaveProcEvent are written only after the database commit.
            Repository.WriteFiles(methodInvocationList);
            foreach (var key in coldProcessDic.Keys)
            {
                // Each cold processor takes the ProcessID and ProcessDataID held by its
                // NewProcessVO after the commit, and is then built by the factory and put on the
                // cold queue.
                key.ProcessID = coldProcessDic[key].ProcessID;
                key.ProcessDataID = coldProcessDic[key].ProcessDataID;

                var processor = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[key].ProcessorType, key);
                _processor.QueueManager.ColdQueue.Enqueue(processor);
            }
            _log.DebugFormat("Lote de eventos MDF-e de Inclusão de DF-e: {0} atualizado no banco de dados", this._processor.LotID);

            // Frees the XML filled at the start of this method.
            HelperXml.FreeMemory(this._processor.DicProcessors.Values.ToList());
        }

        private bool HasReturnAborted(EventProcessorVO evtProcessor)
        {
            // Reads the status through the lot-level LogDocumentService, unlike
            // CheckAbortedDocuments, which uses each processor's own service.
            return this._processor.LogDocumentService.HasStatus(evtProcessor.LogDocID, LogDocumentStatusEnum.ReturnAborted);
        }

        /// <summary>
        /// Retorna o caminho/local do schema que deve ser utilizado para validar o processo
        /// </summary>
        /// <returns></returns>
        protected override string GetSchemaFilePath()
        {
            // Example: with ConnectorFolder F and CabEvents 3.00, the path is
            // F\schemas\MDFeEventoInclusaoDeDFe\3.00\evInclusaoDFeMDFe_v3.00.xsd.
            return RegConfig.Instance.ConnectorFolder + @"\schemas\MDFeEventoInclusaoDeDFe\" + _connection.CabEvents +
                                                         @"\evInclusaoDFeMDFe_v" + _connection.CabEvents + ".xsd";
        }

        private void CreateColdUpdateRelatedProcess(List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, ProcessorVO processor)
        {
            var coldConnections = GetColdConnections();

            // Nothing is created when there are no cold connections.
            if (coldConnections == null)
                return;

            coldConnections.ForEach(coldConnection =>
            {
                // For each cold connection and each stored authorization whose LogDocId matches
                // the processor, a clone that uses that output connection gets a new
                // ColdUpdateRelated process. This happens only when the job has
                // AutomateContingencyDocumentsGenerationReturn set.
                foreach (var _utProcess in this._authProcess)
                {
                    if (_utProcess.Process.LogDocId == processor.LogDocID)
                    {
                        if (((TORRELIOEletronicJobVO)_processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                        {
                            ProcessorVO coldProcessorVO = (ProcessorVO)processor.Clone();
                            coldProcessorVO.OutputConnection = coldConnection;

                            //Inclusão do processo no banco
                            NewProcessVO coldProcess = ReceiveManager.GetNewProcessVO((OutputConnectionVO)coldConnection, ProcessorEnum.ColdUpdateRelated, coldProcessorVO);
                            // Each match keys the dictionary by its own clone, so matches never
                            // overwrite one another. The AddProcess item joins the rest of
                            // sameTransactionMethods.
                            coldProcessDic[coldProcessorVO] = coldProcess;
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
                        }
                    }
                }
            });

        }
    }
}
