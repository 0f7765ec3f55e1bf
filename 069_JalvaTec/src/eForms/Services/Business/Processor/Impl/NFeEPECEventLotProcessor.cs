/*
 * Reads a SEFAZ response to an EPEC event lot and applies the outcome to each event in the lot.
 * Each retEvento is matched to its waiting processor by event ID. cStat 135 or 136 authorizes the
 * event, builds the protocol XML and a cold-queue follow-up process, and notifies the ERP. Any
 * other cStat rejects the event, and 142 also blocks the NF-e documents listed as pending. Events
 * sent but missing from the response are closed with 999. All status changes and the lot's Sent
 * status go to the database in one InvokeDAOMethods call. Only after that call are cold processes
 * queued and files written. RejectEvents applies a single lot-level cStat to every event, and
 * InsertToleratedCStatMessage only logs that cStat for each event.
 */
using System;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using JalvaTec.Services.Business.Log;
using JalvaTec.eForms.Services.Business.Processor.Core;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// EPEC version of the event lot processor; the base class uses Name, Code, the schema path and
    /// these hooks.
    /// </summary>
    public class NFeEPECEventLotProcessor : AbstractNFeEventLotProcessor
    {
        public override string Name
        {
            get { return "EPEC"; }
        }

        public override string Code
        {
            get { return "110140"; }
        }

        public NFeEPECEventLotProcessor(ProcessorVO processorVO) : base(processorVO)
        { }

        protected override string GetSchemaFilePath()
        {
            // Builds the XSD path from the connector folder and the connection's CabEvents value,
            // which is used twice. Example: CabEvents "1.00" gives
            // ConnectorFolder\schemas\NFeEventoEPEC\1.00\EPEC_v1.00.xsd.
            return RegConfig.Instance.ConnectorFolder + "\\schemas\\NFeEventoEPEC\\" + _connection.CabEvents + "\\EPEC_v" + _connection.CabEvents + ".xsd";
        }

        protected override Messages GetSendingEventMessage()
        {
            return Messages.NCE256;
        }

        /// <summary>
        /// Applies a lot response. Each event's changes are added to sameTransactionMethods while
        /// looping, then everything is committed at once. Work that needs the committed data (cold
        /// processes, files) runs after that.
        /// </summary>
        protected override void ProcessReturn(string xmlReturned)
        {
            // Fills the XML documents of all processors in the lot; FreeMemory at the end of the
            // method releases them again.
            HelperXml.FillXmlDocuments(_processor, _processor.DicProcessors.Values.ToList());

            // Cold-event processes created during the loop, keyed by their VO; they are queued
            // only after the commit.
            IDictionary<ProcessorVO, NewProcessVO> dicProcessorVO = new Dictionary<ProcessorVO, NewProcessVO>();
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            // Protocol files to write; Repository.WriteFiles runs after the commit.
            List<MethodInvocationItem> procEventNames = new List<MethodInvocationItem>();
            // Event IDs that appeared in the response; used after the loop to find events SEFAZ
            // did not answer.
            List<string> returnedEventIds = new List<string>();

            _log.DebugFormat("Varrendo os {0} eventos de EPEC NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            IEnumerable<XElement> retEventos = XDocument.Parse(xmlReturned).FindElements("retEvento");
            foreach (XElement retEvento in retEventos)
            {
                XElement infEvento = retEvento.FindChild("infEvento");
                // The infEvento XML without formatting is what gets stored as AutXml and parsed
                // for the event ID, registration time and pending keys.
                string retEventoAux = infEvento.ToString(SaveOptions.DisableFormatting);
                string eventId = EventsHelper.GetEventIdAttribute(retEventoAux);

                IProcessor proc;
                EventProcessorVO procVO;
                // An ID not found in DicProcessors is only logged and skipped. It is not added to
                // returnedEventIds, and nothing is written for it.
                if (_processor.DicProcessors.ContainsKey(eventId))
                {
                    proc = _processor.DicProcessors[eventId];
                    procVO = (EventProcessorVO) proc.ProcessorData;
                    returnedEventIds.Add(eventId);
                }
                else
                {
                    _log.DebugFormat("Evento de EPEC NFe: {0} - Lote: {1} - não consta na lista de processos. Retorno: {2}", eventId, _processor.LotID, retEventoAux);
                    continue;
                }
                // int.Parse is not guarded, so a missing or non-numeric cStat throws and stops the
                // whole lot before the commit.
                int cStat = int.Parse(infEvento.FindChild("cStat").ValueOrDefault());
                string xMotivo = infEvento.FindChild("xMotivo").ValueOrDefault();

                _log.DebugFormat("Evento de EPEC NFe: {0} - Lote: {1} - CSTAT: {2} - Motivo: {3}", eventId, _processor.LotID, cStat, xMotivo);

                // For 573 or 485, ConsultDuplicateEvent queries again using the root CNPJ and may
                // replace cStat and retEventoAux by ref. Any exception is swallowed, so the
                // original values are kept.
                try
                {
                    //Cnpj Base divergente. Realiza uma nova consulta, agora passando o cnpj da raiz
                    if (cStat == 573 ||
                        cStat == 485)
                    {
                        ConsultDuplicateEvent(proc, eventId, ref cStat, ref retEventoAux, sameTransactionMethods);
                    }
                }
                catch
                { }

                NewProcessVO newProcessVO = procVO.ProcessService.GetProcess(procVO.ProcessID);

                // Only 135 and 136 count as authorized; every other code, including a changed
                // cStat from the query again, goes to the rejection branch.
                if (cStat.IsIn(135, 136))
                {
                    NewProcessVO process = procVO.ProcessService.GetProcess(procVO.ProcessID);

                    // A separate copy of the process is loaded to report communications as online
                    // to FSDAPrintBlockerManager for its job.
                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(process.JobID, process);

                    _log.DebugFormat("Evento de EPEC NFe: {0} - Lote: {1} - RECEBIDO", eventId, _processor.LotID);

                    newProcessVO.AutXml = retEventoAux;
                    procVO.ProcessService.SetProcessDataRetXml(newProcessVO);

                    #region Processo Evento de DPEC da NFe

                    //Gera o xml na pasta de recebidos
                    string xmlProtEvent =
                        B2BHelper.GetXmlEventB2BNFe(
                            procVO.eXml, retEventoAux, _connection.CabEvents);

                    // The protocol XML joins the sent event with the returned infEvento.
                    // CreateColdEventProcess adds its follow-up to dicProcessorVO rather than
                    // queuing it now.
                    CreateColdEventProcess(xmlProtEvent, procVO, sameTransactionMethods, dicProcessorVO);

                    // B2B PDF directory creation runs only when the job's ProcessB2BInContingency
                    // is set.
                    if (((TorrelioNfeJobVO)procVO.TorrelioJob).ProcessB2BInContingency)
                        B2BHelper.CreateB2BPDFDirectory(process.ExtraDoc, process, sameTransactionMethods, _log, procVO.TorrelioJob);

                    // Three statuses are added in this order: EPECAuthorized with the cStat, then
                    // EPECPendingSync, then EventAuthorized.
                    MessagesManager.AddLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized, cStat, sameTransactionMethods);

                    MessagesManager.AddLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECPendingSync, sameTransactionMethods);

                    MessagesManager.AddLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EventAuthorized, sameTransactionMethods);

                    // When the document waits for authorization or forbidden status, its awaiting
                    // integration is reset to NotProcessed in the same transaction.
                    if(ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(procVO.TorrelioJob, proc.ProcessorData.LogDocID))
                    {
                        AwaitingIntegrationManager.UpdateAwaitingIntegration(proc.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, sameTransactionMethods);
                    }

                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((TorrelioJobVO)procVO.TorrelioJob, newProcessVO, ProcessorEnum.IntegrationEPECAuthorized, sameTransactionMethods, NewProcessStatus.NotProcessed);

                    // The authorized event stores the cStat, the registration time from the
                    // response and the nProt protocol; the rejection branch passes null for the
                    // protocol.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { procVO.EventID, cStat, EventsHelper.GetDHRegEvento(retEventoAux), infEvento.FindChild("nProt").ValueOrDefault() }));

                    MessagesManager.InsertLogMessage(proc, MessageFactoryType.NotCatalog, StatusMessages.Sucesso, MessageType.Moved, cStat);

                    // Only records the file to write; the write happens after the commit.
                    SaveProcEvent(procEventNames, procVO, xmlProtEvent);

                    #endregion
                }
                else
                {
                    _log.DebugFormat("Evento de EPEC NFe: {0} - Lote: {1} - REJEITADO", eventId, _processor.LotID);

                    newProcessVO.AutXml = retEventoAux;
                    procVO.ProcessService.SetProcessDataRetXml(newProcessVO);

                    //Insere o status do documento
                    MessagesManager.AddLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECRejected, cStat, sameTransactionMethods, kind: MessageFactoryType.NotCatalog);

                    // Documents that wait for authorization get IntegrationSendRejectedAwaiting;
                    // all others get IntegrationEPECRejected.
                    if (ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(procVO.TorrelioJob, procVO.LogDocID))
                    {
                        JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((TorrelioJobVO)procVO.TorrelioJob, newProcessVO, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }
                    else
                    {
                        JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((TorrelioJobVO)procVO.TorrelioJob, newProcessVO, ProcessorEnum.IntegrationEPECRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }

                    // Builds the log text from the cStat and the xMotivo returned by SEFAZ.
                    var message = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, xMotivo);

                    MessagesManager.InsertLogMessage(proc, MessageFactoryType.NotCatalog, StatusMessages.Erro, MessageType.Moved, cStat, message);

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { procVO.EventID, cStat, EventsHelper.GetDHRegEvento(retEventoAux), null }));

                    #region Atualiza as NFes que dependiam da NFe com o EPEC rejeitado

                    //Atualiza as NFes que dependiam da NFe com o EPEC rejeitado

                    if (cStat == 142)
                    {
                        // For cStat 142 the infEvento is parsed again. Each direct chNFePend child
                        // holds the key of another NF-e that depends on this one. Example: two
                        // chNFePend children lead to two lookups, and every log document found for
                        // those keys is marked EPECBlocked with NCE304.
                        XmlDocument xmlRet = new XmlDocument();
                        xmlRet.LoadXml(retEventoAux);

                        foreach (XmlNode xmlNode in xmlRet.DocumentElement.ChildNodes)
                        {
                            if (xmlNode.Name == "chNFePend")
                            {
                                List<long> dependentLogDocIds =
                                    procVO.LogDocumentService.FindAllLogDocIdByDocumentKey(xmlNode.InnerText);

                                foreach (long pendLogDocID in dependentLogDocIds)
                                {
                                    long epecProcessID =
                                        procVO.ProcessService.GetProcessId(pendLogDocID, LogDocumentStatusEnum.EPECAuthorized);

                                    // A process with EPECAuthorized status is preferred; otherwise
                                    // the document's NFeEPECEvent process is used. A document with
                                    // neither (ID 0 or less) gets no block message.
                                    epecProcessID = epecProcessID > 0 ?
                                                    epecProcessID :
                                                    procVO.ProcessService.GetProcess(pendLogDocID, ProcessorEnum.NFeEPECEvent);

                                    if (epecProcessID > 0)
                                        MessagesManager.AddLogMessageAndStatus(
                                            epecProcessID, pendLogDocID, LogDocumentStatusEnum.EPECBlocked,
                                            Messages.NCE304, StatusMessages.Erro, sameTransactionMethods);
                                }
                            }
                        }
                    }

                    #endregion
                }
            }

            _log.DebugFormat("Terminou de varrer os {0} eventos de EPEC NFe do lote: {1}", _processor.IdentifyList.Count, _processor.LotID);

            //Quando não retornar a mensagem da finalidade que foi enviada, atualizar os itens retornados com o CStat 93, que requer o consumo de um código que não será mais disponibilizado:
            _processor.IdentifyList.ForEach(key =>
            {
                // Every sent ID with no matching retEvento is closed with cStat 999. The central
                // environment logs a rejected event; otherwise a SpecificCStatForIntegration
                // status and an ERP integration process are created.
                if (returnedEventIds.Contains(key) == false)
                {
                    _log.DebugFormat("Evento de EPEC NFe {0} não estava presente no retorno do lote", key);

                    IProcessor proc = _processor.DicProcessors[key];

                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(proc, Messages.NCE212, StatusMessages.Erro, sameTransactionMethods);

                        MessagesManager.AddLogMessage(proc, MessageFactoryType.NotCatalog, StatusMessages.Erro, 999, sameTransactionMethods, messageType: MessageType.Moved);

                        MessagesManager.AddLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.RejectedEvent, 999, sameTransactionMethods);
                    }
                    else
                    {
                        MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.NCE212, StatusMessages.Erro, 999, sameTransactionMethods);

                        JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((ProcessorVO)proc.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, sameTransactionMethods, NewProcessStatus.NotProcessed);

                        MessagesManager.InsertLogMessage(proc, MessageFactoryType.NotCatalog, StatusMessages.Erro, MessageType.Moved, 999);
                    }

                    // Without a retEvento of its own, the registration time is read from the whole
                    // response.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { proc.ProcessorData.EventID, 999, EventsHelper.GetDHRegEvento(xmlReturned), null }));
                }
            });

            // The lot's Sent status joins the same transaction, so it is committed together with
            // the event results.
            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);
            
            // Single commit for every event in the lot, and nothing from the loop above reaches
            // the database before this call.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            //Cria processo apenas ao final da execução da transação para poder comparar tempo com o tempo retornado da autorização dos eventos relacionados
            foreach (ProcessorVO procVO in dicProcessorVO.Keys)
            {
                // The IDs of the process created in the transaction are copied onto the VO before
                // the processor is built, so the cold-queue processor works on that new process.
                procVO.ProcessID = dicProcessorVO[procVO].ProcessID;
                procVO.ProcessDataID = dicProcessorVO[procVO].ProcessDataID;
                IProcessor newProc = ProcessorFactory.Instance.CreateProcessor(dicProcessorVO[procVO].ProcessorType, procVO);
                _processor.QueueManager.ColdQueue.Enqueue(newProc);
            }

            Repository.WriteFiles(procEventNames);

            _log.DebugFormat("Lote de eventos de EPEC NFe: {0} atualizado no banco de dados", _processor.LotID);

            HelperXml.FreeMemory(_processor.DicProcessors.Values.ToList());
        }

        /// <summary>
        /// Compresses Document and ExtraDoc with the encoding chosen for the process's job; a null
        /// or empty value becomes null instead of being compressed.
        /// </summary>
        private void CompressXmls(NewProcessVO process)
        {
            var encoding = EncodingManager.GetEncodingToCompress(process.JobID);

            process.Document = string.IsNullOrEmpty(process.Document) ? null : JalvaTec.Util.Compression.Compress(process.Document, encoding);
            process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : JalvaTec.Util.Compression.Compress(process.ExtraDoc, encoding);
        }

        /// <summary>
        /// Rejeita os documentos (eventos), gerando os devidos eventos NCE e INTEGRAÇÃO
        /// </summary>
        /// <param name="cStat"></param>
        /// <param name="xmlReturned"></param>
        protected override void RejectEvents(int cStat, string xmlReturned)
        {
            // Used when the whole lot is rejected with one cStat. Every event in IdentifyList gets
            // the same messages, statuses, UpdateEvent and ERP integration, committed together
            // with the lot's Sent status.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();

            this._processor.IdentifyList.ForEach(key =>
            {
                var proc = this._processor.DicProcessors[key];
                var procVO = (EventProcessorVO)proc.ProcessorData;

                MessagesManager.AddLogMessage(proc, Messages.NCE210, StatusMessages.Sucesso, sameTransactionMethods);

                // The cStat is recorded with the SpecificCStatForIntegration status, then with
                // Rejected, and finally with EPECRejected at the end of this block.
                MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.SpecificCStatForIntegration, MessageFactoryType.NotCatalog, StatusMessages.Erro, cStat, sameTransactionMethods);

                //Insere o status do documento
                MessagesManager.AddLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, cStat, sameTransactionMethods, kind: MessageFactoryType.NotCatalog);

                //Atualiza a "tabela" EVENT
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateEvent, new object[] { procVO.EventID, cStat, DateTime.Now, null }));

                MessagesManager.InsertLogMessage(proc, MessageFactoryType.NotCatalog, StatusMessages.Erro, MessageType.Moved, cStat);

                // Same integration choice as in ProcessReturn: IntegrationSendRejectedAwaiting for
                // documents waiting on authorization, otherwise IntegrationEPECRejected.
                if (ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(proc.ProcessorData.TorrelioJob, proc.ProcessorData.LogDocID))
                {
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((ProcessorVO)proc.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods, NewProcessStatus.NotProcessed);
                }
                else
                {
                    JalvaTec.Services.Util.ERPManager.CreateIntegrationProcess((ProcessorVO)proc.ProcessorData, ProcessorEnum.IntegrationEPECRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);
                }

                MessagesManager.AddLogStatus(procVO.ProcessID, procVO.LogDocID, LogDocumentStatusEnum.EPECRejected, cStat, sameTransactionMethods, kind: MessageFactoryType.NotCatalog);
            });

            SetEventLot(LotStatus.Sent, DateTime.Now, null, sameTransactionMethods);

            // One commit for all rejected events and the lot status.
            this._processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            _log.DebugFormat("Rejeitados os {0} evento(s) do lote de {1} NFe {2}. Xml retornado: {3}", _processor.DicProcessors.Count, this.Name, _processor.LotID, xmlReturned);
        }

        /// <summary>
        /// Tolera o código de status SEFAZ, para a central inserir o xMotivo do código caso o mesmo não esteja cadastrado.
        /// </summary>
        protected override void InsertToleratedCStatMessage(int cStat)
        {
            
            // Writes only one log message with the cStat for each event in IdentifyList. It
            // changes no status and runs no DAO call.
            this._processor.IdentifyList.ForEach(key =>
            {
                var proc = this._processor.DicProcessors[key];
                MessagesManager.InsertLogMessage(proc, MessageFactoryType.NotCatalog, StatusMessages.Erro, cStat);
            });
        }
    }
}
