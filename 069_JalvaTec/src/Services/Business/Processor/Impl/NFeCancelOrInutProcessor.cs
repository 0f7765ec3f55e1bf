/*
 * Handles one NF-e cancel-or-nullify (CAN-INU) request taken from CanInuQueue. Process allows one
 * attempt per minute and puts the processor back on the queue whenever CancelOrInut returns false.
 * CancelOrInut checks the justifications and stops documents that are already cancelled, denied or
 * nullified. It may hold the request while an EPEC document has no final status; otherwise it
 * builds a one-number inutilização, which is signed and sent to SEFAZ only when the connector
 * holds no authorization for the document. When the nullification is not accepted, the
 * authorization is looked up, and if found the request becomes a cancellation event that is
 * created after the final commit. Database changes go into a DAOMethodInvocationItem list that is
 * invoked as one batch, and repository writes and cold-storage processes run after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.InputConnection;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;

using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.eForms.Core;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// The same instance is put back on the queue between attempts, so the process record and
    /// request XML loaded on the first pass are reused on later passes.
    /// </summary>
    public class NFeCancelOrInutProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of _processorVO, assigned at the start of every Process call. The other
        /// methods read this field, so they depend on Process having run at least once.
        /// </summary>
        private NFeProcessorVO processor;
        /// <summary>
        /// Processing-base record for this request, loaded once by ProcessID. Its Document supplies
        /// the XML when eXml is empty. It is later updated to Processed, with the final request and
        /// return XML, before being saved.
        /// </summary>
        private NewProcessVO processvo;
        /// <summary>
        /// Connection used to call SEFAZ and to read CabNullify and ambientType. It is reassigned
        /// at the start of CancelOrInut and again before the authorization lookup, so its value
        /// depends on which step ran last.
        /// </summary>
        private NfeConnectionVO connection;
        /// <summary>
        /// Request XML that carries xMotivoCanc and xMotivoInut. It is taken from eXml at
        /// construction, or from the process Document when eXml is empty.
        /// </summary>
        private String _cancelOrInutXml;
        /// <summary>
        /// Message text for the current cStat. It is computed after the nullification, recomputed
        /// after the authorization lookup, and used by the rejection steps and FinishProcess.
        /// </summary>
        private String _msgDescription;

        public NFeCancelOrInutProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            // eXml may be empty at this point; CancelOrInut then refills this field from the
            // process record.
            _cancelOrInutXml = _processorVO.eXml;
        }

        /// <summary>
        /// Entry point called by the queue consumer. Attempts are spaced by LastExecution. A call
        /// 30 seconds after the last attempt sleeps 10 ms and goes back to the end of CanInuQueue.
        /// A call 61 seconds after it runs CancelOrInut.
        /// </summary>
        public void Process()
        {
            try
            {
                processor = (NFeProcessorVO)_processorVO;
                if (connection == null)
                {
                    // Emission types 6 and 7 use the SVC connection configured on the job when one
                    // is found. Otherwise they use the link's own output connection.
                    if (processor.TpEmis.IsIn("6", "7"))
                    {
                        connection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(processor.TpEmis),
                            ((TorrelioNfeJobVO)_processorVO.TorrelioJob).SVCConnection) ?? (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                    }
                    else
                    {
                        connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                    }
                }

                // Loaded only once; later passes of the same instance reuse this record.
                if (processvo == null)
                    processvo = (processor.ProcessService.GetProcess(processor.ProcessID));

                TimeSpan minutes = DateTime.Now.Subtract(processor.LastExecution);

                // TotalMinutes must exceed 1, so a request re-enqueued after a held or pending
                // attempt waits more than a minute before it is tried again.
                if (minutes.TotalMinutes > 1)
                {
                    // Stamped before the attempt, so the wait is measured from the start of the
                    // last try, whatever its outcome.
                    processor.LastExecution = DateTime.Now;
                    // false means the request is not finished (EPEC hold or doc search pending)
                    // and must be retried. true means the outcome has already been recorded.
                    if (!CancelOrInut())
                    {
                        System.Threading.Thread.Sleep(10);
                        processor.QueueManager.CanInuQueue.Enqueue(this);
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                    processor.QueueManager.CanInuQueue.Enqueue(this);
                }
            }
            catch (SEFAZConsultException ex)
            {
                // A SEFAZ consult failure is only logged here; the processor is not put back on
                // the queue in this handler.
                ILog log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
                log.DebugFormat("Ocorreu um erro ao contactar o Webservice. Detalhes: {0}", ex.Message);
            }
            catch (DataBaseException ex)
            {
                // A database failure is stored on ProcessorData, and the request goes to the head
                // of the queue so that it is retried first.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.CanInuQueue.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Runs one CAN-INU attempt and returns whether it reached an outcome. The steps run in
        /// this order: justification check, final-status check, EPEC hold, nullification (sent or
        /// simulated), then either the nullification success path or the authorization lookup. The
        /// lookup ends in a cancellation event or a rejection.
        /// </summary>
        private Boolean CancelOrInut()
        {
            // Collects the database changes of this attempt. They are run together by
            // InvokeDAOMethods at each exit.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            String retInutOrXmlErr = string.Empty;
            Int32 cStat;
            // The link's output connection is used to build and send the nullification, even when
            // Process picked an SVC connection. The SVC rule is applied again before the
            // authorization lookup.
            connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            XmlManipulation xml = new XmlManipulation();
            ILog log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);

            // On the first pass eXml may be empty. The request XML and ExtraDoc then come from the
            // stored process record.
            if (string.IsNullOrEmpty(processor.eXml))
            {
                processor.eXml = processvo.Document;

                if (!String.IsNullOrEmpty(processvo.ExtraDoc))
                    processor.ExtraDoc = processvo.ExtraDoc;

                _cancelOrInutXml = processor.eXml;
            }

            // The job flag decides only when it is true. When it is false the global setting
            // applies, so the job alone cannot switch validation off while the global setting is
            // on.
            bool validateSchemasBeforeSend = ((TorrelioNfeJobVO)processor.TorrelioJob).ValidateSchemasDocumentsBeforeSend ? ((TorrelioNfeJobVO)processor.TorrelioJob).ValidateSchemasDocumentsBeforeSend :
                    GeneralSettings.Instance.GeneralSettingsConfig.UseValidateSchemasDocumentsBeforeSend;

            #region Verificações NFeCancela
            if (validateSchemasBeforeSend)
            {
                XDocument doc = XDocument.Parse(_cancelOrInutXml);
                string xMotivoCanc = doc.FindElement("xMotivoCanc").ValueOrDefault();
                string xMotivoInut = doc.FindElement("xMotivoInut").ValueOrDefault();

                // Both justifications must be 15 to 255 characters long at the same time. For
                // example, a 20-character xMotivoCanc with a 10-character xMotivoInut fails,
                // because the check covers both fields rather than the one that applies.
                if (!((xMotivoCanc.Length >= 15 && xMotivoCanc.Length <= 255) && (xMotivoInut.Length >= 15 && xMotivoInut.Length <= 255)))
                {
                    log.DebugFormat("Documento {0} com schema inválido", processor.DocumentKey);

                    // The rejection text is message 215 followed by both values, so the
                    // integration shows which field was out of range.
                    string msgIntegracao = MessageFactory.NFe.GetMessage(215)
                        + " (Elemento inválido " + xMotivoInut + " " + xMotivoCanc + ")";
                    MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, MessageFactoryType.Cstat, StatusMessages.Validation, (int)Messages.RE30, sameTransactionMethods, null, MessageType.Error);
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SchemaFail, MessageFactoryType.NFe, StatusMessages.Validation, 215, sameTransactionMethods, msgIntegracao);
                    MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, 215, sameTransactionMethods, MessageFactoryType.NFe);
                    ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationSendSchemaFail, sameTransactionMethods);
                    // The process is marked Processed and the document Finalized. Returning true
                    // stops Process from re-enqueuing a request that would fail the same check
                    // again.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    return true;
                }
            }

            // Statuses already present on the log document. A document that is already cancelled,
            // denied or nullified is not nullified or cancelled again.
            List<LogDocumentStatusEnum> logDocumentStatusEnumList = processor.LogDocumentService.FindAllLogDocumentStatusEnum(processor.LogDocID);
            Boolean hasStatus = false;

            // The checks run in the order Cancelled, Forbidden, Nullify, and only the first match
            // is logged. A document with both Cancelled and Nullify logs the cancelled message.
            if (logDocumentStatusEnumList.Contains(LogDocumentStatusEnum.Cancelled))
            {
                log.DebugFormat("O documento {0} já está cancelado na base do Connector", processor.DocumentKey);
                hasStatus = true;
            }
            else if (logDocumentStatusEnumList.Contains(LogDocumentStatusEnum.Forbidden))
            {
                log.DebugFormat("O documento {0} já está denegado na base do Connector", processor.DocumentKey);
                hasStatus = true;
            }
            else if (logDocumentStatusEnumList.Contains(LogDocumentStatusEnum.Nullify))
            {
                log.DebugFormat("O documento {0} já está inutilizado na base do Connector", processor.DocumentKey);
                hasStatus = true;
            }

            // Both branches finalize the document and set the process to Error; they differ only
            // in what follows.
            if (hasStatus)
            {
                MessagesManager.AddLogMessage(processor, Messages.RE415, StatusMessages.Validation, sameTransactionMethods);
                // With this job option, an NFeConsult process is created instead of a rule-19
                // integration.
                if (((TorrelioNfeJobVO)processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                    ProcessManager.CreateConsultProcess(processor, ProcessorEnum.NFeConsult, "1", sameTransactionMethods);
                    log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", processor.DocumentKey);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                    ProcessorEnum processorType;
                    // Nullify takes precedence. Otherwise IntegrateCancEventsAsCanc chooses
                    // between the cancellation integration and the cancellation-event integration.
                    if (logDocumentStatusEnumList.Contains(LogDocumentStatusEnum.Nullify))
                    {
                        processorType = ProcessorEnum.IntegrationNullifyRule19;
                    }
                    else
                    {
                        processorType = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRule19 : ProcessorEnum.IntegrationCancEventRule19;
                    }
                    ERPManager.CreateIntegrationProcess(ProcessorData, processorType, sameTransactionMethods);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }
                return true;
            }
            #endregion

            #region Represamento CAN-INU por EPEC não sincronizado
            Boolean epecBlocked = false;
            try
            {
                // An error while deciding the hold is logged, and epecBlocked stays false, so the
                // request proceeds.
                epecBlocked = CheckAndApplyEpecBlock();
            }
            catch (Exception EX)
            {
                log.DebugFormat("Erro verificando regra de represamento CAN-INU para o documento {0}. Detalhes: {1}", processor.DocumentKey, HelperXml.FormatExceptionMsg(EX));
            }
            #endregion

            // A held request returns false and Process re-enqueues it. With the one-minute gate,
            // it is rechecked about once a minute until the EPEC side has a final status.
            if (epecBlocked)
                return false;

            // RE51 is logged only on a pass that is not a reprocess and has no doc-search protocol
            // yet.
            if (!processor.ReProcess && string.IsNullOrEmpty(processor.DocSearchProtocol))
                MessagesManager.InsertLogMessage(this, Messages.RE51);

            #region Estruturando o XML
            // Offset 25, length 9 of the 44-digit access key is the nNF field, after cUF, AAMM,
            // CNPJ, mod and série (2+4+14+2+3 = 25). Convert.ToInt32 drops leading zeros, so
            // "000001234" gives 1234. The range is then 1234 to 1234, a single number.
            Int32 nNFIni = Convert.ToInt32(processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(25, 9));
            var inutID = HelperXml.GetInutIDNFe(processor.DocumentKey, nNFIni.ToString(), nNFIni.ToString());
            string motivo = xml.TagSeek(_cancelOrInutXml, "xMotivoInut");
            // Unsigned inutilização request. The check below decides whether it is signed and
            // sent, or only stored together with a locally built response.
            var fakeXmlInut = HelperXml.CreateXmlInutNFe(connection, processor.DocumentKey, inutID, motivo);
            // Xml que será gerado em caso de inutilização do documento
            log.DebugFormat("processo de inutilização - Processo: {0} - Verificando se o documento encontra-se autorizado na base do connector", processor.ProcessID);
            #endregion

            #region Cai nesse trecho somente em caso de processamento inesperado do documento
            // The request goes to SEFAZ only when the document has none of the authorized statuses
            // (normal, EPEC or out of date) and no duplicated EPEC. Otherwise a locally built
            // response with cStat 241 is used.
            if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.EPECAuthorized, LogDocumentStatusEnum.AuthorizedOutOfDate) &&
                !processor.LogDocumentService.HasEpecDuplicated(processor.LogDocID))
            {
                // From here on, nullification messages go to the nullify logger.
                log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);
                log.DebugFormat("iniciando a inutlização de 1 documento - processo: {0}", processor.ProcessID);

                // Assinando o XML da inutilização do documento
                try
                {
                    // Signing can time out, raise a BusinessException or fail in another way. Each
                    // case finalizes the document, records its own status (Rejected with 290,
                    // Blocked or Failed), creates an integration process and returns true without
                    // sending anything.
                    fakeXmlInut = HelperXml.SignXML(fakeXmlInut, processor.TorrelioJob.CertName, false, HelperXml.SignXmlNullifyNFe);
                }
                catch (OperationCanceledException)
                {
                    log.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processor.ProcessID);
                    // In the timeout case the document status is written directly, while the
                    // message goes into the batch. That batch is invoked before the process is set
                    // to Error.
                    processor.LogDocumentService.SetDocumentStatus(processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, MessageFactoryType.NFe, Messages.RE273, StatusMessages.t1, 290, sameTransactionMethods);

                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    var processType = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRejected : ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml;
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                    ERPManager.CreateIntegrationProcess(processor.TorrelioJob, processvo, processType);
                    return true;
                }
                catch (BusinessException)
                {
                    processor.LogDocumentService.SetDocumentStatus(processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    MessagesManager.InsertLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Blocked, Messages.RE192, StatusMessages.Validation);
                    ProcessorEnum processType = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelFromCancelProcessRetXml : ProcessorEnum.IntegrationCancelFromEventProcessRetXml;
                    ERPManager.CreateIntegrationProcess(processor.TorrelioJob, processvo, processType);
                    return true;
                }
                catch (Exception)
                {
                    processor.LogDocumentService.SetDocumentStatus(processor.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    MessagesManager.InsertLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Failed, Messages.RE66, StatusMessages.Validation);
                    ProcessorEnum processType = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelRejected : ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml;
                    ERPManager.CreateIntegrationProcess(processor.TorrelioJob, processvo, processType);
                    return true;
                }
                // Transmitindo a inutilização do documento
                MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, Messages.RE31);
                // cStat is parsed from the SEFAZ return inside this try. A return without a
                // numeric cStat therefore falls into the catch below, just like a communication
                // error.
                try
                {
                    retInutOrXmlErr = WSNFeManager.CallNullify(connection, processor.TorrelioJob.CertName, fakeXmlInut);
                    cStat = int.Parse(xml.TagSeek(retInutOrXmlErr, "cStat"));
                    log.DebugFormat("Retorno da inutilização do processo {0} - retorno {1}", processor.ProcessID, retInutOrXmlErr);
                }
                catch (Exception ex)
                {
                    WSNFeManager.VerifyTimeoutExceptionAlert(ex, "inutilização", connection);
                    log.DebugFormat("Erro disparando a inutilização do documento {0} - Detalhes: {1}", processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                    // Any failure becomes cStat 999, with an ERP-format return built from the
                    // unsent request. That cStat leads to the authorization lookup below.
                    cStat = 999;
                    retInutOrXmlErr = HelperXml.GetNullifyXmlERP(fakeXmlInut, 999, DocumentType.NFe, connection.CabNullify, connection.ambientType.ToString());
                }
            }
            else
            {
                log.DebugFormat("Processo de inutilização - Processo: {0} - A inutilização não será enviada à SEFAZ, pois o documento {1} encontra-se autorizado ou duplicado na base do connector", processor.ProcessID, processor.DocumentKey);
                // Nothing is sent here. cStat 241 is not 102 or 256, so this case also goes to the
                // authorization lookup, where an existing authorization turns the request into a
                // cancellation.
                cStat = 241;
                retInutOrXmlErr = HelperXml.GetFakeNfeInutXml(inutID, connection.CabNullify, connection.ambientType, cStat, MessageFactory.NFe.GetMessage(cStat), false);
                // The process record keeps the unsigned request and the locally built return as
                // its outcome.
                processvo.Status = NewProcessStatus.Processed;
                processvo.Document = fakeXmlInut;
                processvo.AutXml = retInutOrXmlErr;

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, processvo));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessData, processvo));
            }
            #endregion

            // Message text for the nullification cStat; it is replaced if the authorization lookup
            // runs.
            _msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cStat, "", retInutOrXmlErr, false);

            // Cold processes, repository writes and the cancellation event are collected here.
            // They run only after the final InvokeDAOMethods at the end of the method.
            IDictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            List<MethodInvocationItem> writeRepositoryFilesMethods = new List<MethodInvocationItem>();
            Action queueEvent = null;

            #region Validações NFeInutiliza
            bool toLogNFe = false;
            // A 563 whose return shows the number is already nullified has its return rewritten
            // for this key and the range nNFIni to nNFIni. It is then treated as 102.
            if (cStat.IsIn(563) && HelperXml.ValidateAlreadyNullifyDocument(retInutOrXmlErr))
            {
                log.DebugFormat("Ajustando retorno para documento com Cstat 563");
                retInutOrXmlErr = HelperXml.FixXmlReturnNullify(retInutOrXmlErr, processor.DocumentKey, nNFIni, nNFIni);
                cStat = 102;
                toLogNFe = true;
                log.DebugFormat("Retorno ajustado: " + retInutOrXmlErr);
            }

            // 102 and 256 take the nullification path. Every other cStat, including 999 and 241,
            // goes to the authorization lookup.
            if (cStat.IsIn(102, 256) || (cStat.IsIn(563) && toLogNFe))
            {
                // Even with an accepted cStat, the return must pass ValidReturnInu or it is
                // recorded as rejected. In both cases the file, process update and integration
                // below still run.
                if (HelperXml.ValidReturnInu(retInutOrXmlErr))
                {
                    log.DebugFormat("processo de inutilização - processo: {0} finalizado com sucesso", processor.ProcessID);
                    // Stays true unless some cold connection stores nullified documents. Only
                    // while it is true is the log document marked as allowed to be deleted.
                    bool nullifyForEveryConnection = true;

                    MessagesManager.AddLogMessage(processor.ProcessID, processor.LogDocID, Messages.RE32, StatusMessages.t1, sameTransactionMethods);
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Nullify, MessageFactoryType.NFe, StatusMessages.t1, cStat, sameTransactionMethods, _msgDescription);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertNullifyStatisticsItems, retInutOrXmlErr, true, processor.TorrelioJob.id, connection.ambientType));

                    // Only link groups that have members are scanned, so a single link produces no
                    // cold process.
                    if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                    {
                        foreach (TORRELIOLinkComponentVO link in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                        {
                            switch (link.OutputConnection.ConnectionType)
                            {
                                case OutputConnectionType.Cold:
                                    // Each cold connection with StoreNullifyDocs gets its own
                                    // ColdSendNullify process. The process is added to this batch
                                    // and enqueued later by EnqueueColdProcess.
                                    if (((ColdConnectionVO)link.OutputConnection).StoreNullifyDocs)
                                    {
                                        var connProcessorVO = ReceiveManager.GetNullifyColdProcessorVO(this, link.OutputConnection);
                                        var coldNewProcessVO = ReceiveManager.GetNewProcessVO(link.OutputConnection, ProcessorEnum.ColdSendNullify, this);
                                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldNewProcessVO));
                                        coldProcessDic[connProcessorVO] = coldNewProcessVO;
                                        nullifyForEveryConnection = false;
                                    }
                                    break;
                            }
                        }
                    }
                    if (nullifyForEveryConnection)
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetAllowDelete, processor.LogDocID, true));
                    }
                    // Only cStat 102 is sent to data analysis, and only when the job enables it;
                    // 256 is not sent.
                    if (cStat == 102)
                    {
                        TorrelioNfeJobVO job = _processorVO.TorrelioJob as TorrelioNfeJobVO;
                        if (job.TORRELIOSpaceDataAnalysis)
                        {
                            // The namespace is removed before parsing. Only the infInut element of
                            // the return goes in as RetXml, with the request as DocumentLegacy.
                            XDocument retInuf = XDocument.Parse(retInutOrXmlErr.RemoveNamespaceFromXml());
                            string inuf = XDocument.Parse(fakeXmlInut).ToString();

                            XElement elementInfinuf = retInuf.FindElement("retInutNFe").FindChild("infInut");
                            string retInuFString = elementInfinuf.ToString();

                            NFeEmissionContext nFeEmissionContext = new NFeEmissionContext()
                            {
                                Job = job,
                                DocumentKey = processor.DocKeyWithoutPrefix,
                                DocumentLegacy = inuf,
                                RetXml = retInuFString,
                                EventType = "990999",
                                DocumentType = DocumentTypeEnum.Documento
                            };

                            log.DebugFormat("Iniciando processo de Análise de dados para o documento {0}", nFeEmissionContext.DocumentKey);
                            JalvaTec.eForms.Services.Business.PowerBI.PowerBIManager.InsertNFeEmission(nFeEmissionContext);
                        }
                    }
                }
                else
                {
                    log.DebugFormat("processo de inutilização - processo: {0} rejeitado", processor.ProcessID);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, new StatisticsItemVO(retInutOrXmlErr, processor.DocumentKey, StatisticsStatus.Rejected,
                        true, StatisticsDocumentType.Saida, processor.TorrelioJob, connection.ambientType, -1L)));
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, MessageFactoryType.NFe, StatusMessages.Validation, cStat, sameTransactionMethods, _msgDescription);

                }
                // The repository file name is the infInut Id of the request plus "-inu.xml". The
                // file holds the return as received, before the completion step below.
                String fileNameInut = xml.TagSeekAttribute(fakeXmlInut, "infInut", "Id");
                String fileNameInutRepository = fileNameInut + "-inu.xml";

                Repository.AddWriteFileMethod(retInutOrXmlErr, fileNameInutRepository, processor.TorrelioJob.id, processor.DocumentKey, processor.LogDocID, writeRepositoryFilesMethods);

                //Computando o documento para processamento FIMM sem protocolo                                            
                retInutOrXmlErr = HelperXml.GetCompleteXmlInutNFe(retInutOrXmlErr, inutID, connection.CabNullify, true);

                // The value stored as AutXml is the completed XML from GetCompleteXmlInutNFe, not
                // the raw return written to the file.
                processvo.Status = NewProcessStatus.Processed;
                processvo.Document = fakeXmlInut;
                processvo.AutXml = retInutOrXmlErr;

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, processvo));
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessData, processvo));

                // The integration is created for both valid and invalid returns of an accepted
                // cStat.
                ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml, sameTransactionMethods);
            }
            else
            {
                log.DebugFormat("processo de inutilização - processo: {0} rejeitado", processor.ProcessID);
                // The rejection status and statistics are recorded here only when the processor
                // has no doc-search protocol.
                if (string.IsNullOrEmpty(processor.DocSearchProtocol))
                {
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Rejected, MessageFactoryType.NFe, StatusMessages.Validation, cStat, sameTransactionMethods, _msgDescription);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, new StatisticsItemVO(retInutOrXmlErr, processor.DocumentKey, StatisticsStatus.Rejected,
                        true, StatisticsDocumentType.Saida, processor.TorrelioJob, connection.ambientType, -1L)));
                }
                // The connection is chosen again using the same SVC rule as Process, because the
                // nullification step used the link's connection.
                if (processor.TpEmis.IsIn("6", "7"))
                {
                    connection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(processor.TpEmis),
                            ((TorrelioNfeJobVO)processor.TorrelioJob).SVCConnection) ?? (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                }
                else
                {
                    connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                }
                string retAut = String.Empty;
                try
                {
                    // With doc search enabled, the lookup needs at least two passes. The first
                    // creates a request and returns false so the processor is re-queued. A later
                    // pass that has a protocol reads the result, and returns false again while the
                    // result is still empty.
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        if (!string.IsNullOrEmpty(processor.DocSearchProtocol))
                        {
                            retAut = WSNFeManager.GetAutXmlFromDocSearch(processor, false, true, true);
                            // A doc-search answer with cStat 000 is thrown as
                            // SEFAZConsultException and caught just below. retAut is left empty,
                            // so the flow continues as if no authorization were found.
                            if (retAut != null && retAut.Contains("<cStat>000</cStat>")) throw new SEFAZConsultException(new XmlManipulation().TagSeek(retAut, "xMotivo"));
                            if (string.IsNullOrEmpty(retAut))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            WSNFeManager.CreateRequestToDocSearch(processor);
                            return false;
                        }
                    }
                    else retAut = WSNFeManager.GetAutXml(processor.DocumentKey, this, connection);
                }
                catch (SEFAZConsultException ex)
                {
                    log.DebugFormat("Ocorreu um erro ao contactar o Webservice. Detalhes: {0}", ex.Message);
                    retAut = String.Empty;
                }

                // Default when nothing usable comes back: 999. It ends as a rejection in
                // FinishProcess unless the stored authorization is found below.
                cStat = 999;
                _msgDescription = MessageFactory.NFe.GetMessage(cStat);
                NewProcessVO ncProcess = null;

                if (!String.IsNullOrEmpty(retAut))
                {
                    int status = int.Parse(xml.TagSeek(retAut, "cStat"));
                    _msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), status, "", retAut, false);

                    // For an authorized return (100 or 150), the NFeSend process whose signed XML
                    // has the same DigestValue as the authorization's digVal is taken as the
                    // authorized send.
                    if (status == 100 || status == 150)
                    {
                        string digVal = xml.TagSeek(retAut, "digVal");

                        IList<NewProcessVO> ncProcessList = processor.ProcessService.GetProcessList(processor.LogDocID, ProcessorEnum.NFeSend);

                        foreach (NewProcessVO ncDocVO in ncProcessList)
                        {
                            string dig = xml.TagSeek(ncDocVO.Document, "DigestValue");

                            if (dig == digVal)
                            {
                                ncProcess = ncDocVO;
                                break;
                            }
                        }
                        cStat = status;
                        retInutOrXmlErr = HelperXml.GetRetReceptionPattern(retAut);
                    }
                    else
                    {
                        // Other statuses are kept as returned, except that a return containing
                        // infEvento is treated as 100.
                        cStat = status;
                        retInutOrXmlErr = retAut;

                        if (retInutOrXmlErr.Contains("infEvento"))
                            cStat = 100;
                    }
                }

                // When no matching send process was found but the log document is Authorized, the
                // stored AutXml of the authorized NFeSend process is used, and cStat becomes 100.
                if (ncProcess == null && processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized))
                {
                    log.Debug("Devido a um problema de comunicação com a SEFAZ será obtida a autorização através da base de processamento.");
                    ncProcess = processor.ProcessService.GetProcess(processor.LogDocID, ProcessorEnum.NFeSend, LogDocumentStatusEnum.Authorized);

                    if (ncProcess != null && !String.IsNullOrEmpty(ncProcess.AutXml))
                    {
                        cStat = 100;
                        retInutOrXmlErr = HelperXml.GetRetReceptionPattern(ncProcess.AutXml);
                    }
                    else
                    {
                        log.Debug("Não foi possível obter a autorização através da base de processamento.");
                    }
                }

                string xmlAuthorization = String.Empty;
                bool eventosDificeis = false;

                // Authorized: the nullification is dropped and the request becomes a cancellation
                // event. Outside the allowed cancelling window, FinishProcessWithError records
                // CancelAborted and the method returns.
                if (cStat == 100 || cStat == 150) // AUTORIZADA
                {
                    // Validação de tempo permitido para cancelamento 
                    if (!HelperXml.ValidateCancellingTime(connection, processor, retAut, log))
                    {
                        // FinishProcessWithError builds and invokes its own batch, separate from
                        // sameTransactionMethods.
                        FinishProcessWithError();
                        return true;
                    }

                    // Kept for the deferred event, which reads the protocol number nProt from it.
                    xmlAuthorization = retInutOrXmlErr;
                    // cancela processo que irá ser desconsiderado por já ter sido autorizado
                    CancelProcess(cStat, sameTransactionMethods);
                    // CancelProcess has already invoked the batch with this process marked
                    // Processed. The event is built only when queueEvent runs, after the final
                    // invoke at the end of the method.
                    queueEvent = () =>
                            {
                                Oblato.Parser.XmlManipulation xmlEvent = new Oblato.Parser.XmlManipulation();
                                // The cancellation event uses the access key, nProt from the
                                // authorization and xMotivoCanc from the original request. It is
                                // created on the input connection with event type 110111.
                                var evtCancelamento = EventsHelper.ConvertCancToEvt(processor.DocumentKey, xmlEvent.TagSeek(xmlAuthorization, "nProt"), xmlEvent.TagSeek(_cancelOrInutXml, "xMotivoCanc")
                                    , processor.AddDataXml, processor.TimeLimitXml, processor.TorrelioJob);
                                IInputConnectionService inputConnectionService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
                                inputConnectionService.CreateEventOnInputConnection((TorrelioNfeJobVO)processor.TorrelioJob, evtCancelamento, processor.DocumentKey, 110111);
                                log.DebugFormat("Gerado evento de cancelamento para processamento do documento {0} - Job: {1} ",
                                    processor.InputFileName, processor.TorrelioJob.jobName);
                            };
                }
                else
                {
                    // Any other cStat, including the default 999, ends as a rejection through
                    // FinishProcess. FinishProcess only adds items for the final invoke.
                    if (!eventosDificeis)
                        FinishProcess(cStat, sameTransactionMethods);
                }
            }
            #endregion

            // Common exit: the document is finalized, auto-reprocess is removed for this process
            // and cStat, and the batch is invoked. The event, repository files and cold processes
            // are handled only after that.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            HelperXml.RemoveProcessAutoReprocess(processor.ProcessID, cStat, processor.LogDocID, false, log, processor.TorrelioJob.kind);
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Coloca na fila de processamento o evento
            if (queueEvent != null)
                queueEvent();

            Repository.WriteFiles(writeRepositoryFilesMethods);
            EnqueueColdProcess(coldProcessDic);
            return true;
        }

        #region Controle de EPEC

        /// <summary>
        /// Verifica se o CAN/INU deve ser represado por EPEC não sincronizado.
        /// Retorna true se deve represar, false caso contrário.
        /// </summary>
        private Boolean CheckAndApplyEpecBlock()
        {
            // The hold applies only to NFe jobs with BlockCanInuUntilEpecSync, and only when an
            // NFeSend process exists for the key.
            TorrelioNfeJobVO job = processor.TorrelioJob as TorrelioNfeJobVO;

            if (job == null || !job.BlockCanInuUntilEpecSync)
                return false;

            NewProcessVO sendProcess = processor.ProcessService.GetProcess(processor.DocumentKey, ProcessorEnum.NFeSend);
            if (sendProcess == null)
                return false;

            // When the processor has no tpEmis, it is read from the request XML: eXml first, then
            // the process Document, then _cancelOrInutXml. A parse failure leaves it empty, which
            // matters only for the key switch at the end.
            string tpEmis = processor.TpEmis;
            if (string.IsNullOrEmpty(tpEmis))
            {
                try
                {
                    var doc = XDocument.Parse(processor.eXml ?? processvo?.Document ?? _cancelOrInutXml);
                    tpEmis = doc.FindElement("tpEmis").ValueOrDefault();
                }
                catch { }
            }

            // Log documents that share this semantic key for the job. An empty result means there
            // is no EPEC pairing to wait for.
            List<LogDocumentVO> docs = processor.LogDocumentService.FindAllLogDocumentBySemanticKey(processor.TorrelioJob.id, processor.DocumentKey, false);
            if (docs == null || docs.Count == 0)
                return false;

            // Documento alvo: chave cujo campo tpEmis (pos 35) é == 4 (EPEC original)
            Func<LogDocumentVO, bool> isOriginEpecDoc = doc =>
            {
                // Index 34 is the 35th digit of the key. A key shorter than 35 characters after
                // prefix removal is never treated as EPEC.
                if (string.IsNullOrEmpty(doc.DocumentKey)) return false;
                var key = doc.DocumentKey.RemoveDocumentKeyPrefix();
                return key.Length >= 35 && key.Substring(34, 1) == "4";
            };

            // The first EPEC document found decides; any others with the same key are ignored.
            LogDocumentVO epecOriginDoc = docs.FirstOrDefault(isOriginEpecDoc);

            if (epecOriginDoc == null)
            {
                // Verifica se o doc atual está como primeiro Normal/Format logo após EPEC
                bool isTheFirstAfterEpec = processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Rejected);

                // With no EPEC document, the request continues only when this document already has
                // Authorized or Rejected; otherwise it is held.
                if (isTheFirstAfterEpec)
                {
                    return false;
                }

                // Não é o primeiro, logo deve bloquear até que o EPEC seja resolvido
                ILog log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
                log.DebugFormat("Represando CAN-INU do processo {0} para documento {1} (tpEmis Normal) porque não possui status final.", processor.ProcessID, processor.DocumentKey);
                return true;
            }
            else
            {
                // With an EPEC document, the request is held until that document has Authorized or
                // Rejected.
                bool isFinal = processor.LogDocumentService.HasStatus(epecOriginDoc.DocumentId, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Rejected);
                if (!isFinal)
                {
                    ILog log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
                    log.DebugFormat("Represando CAN-INU do processo {0} para documento {1} (tpEmis EPEC) porque não possui status final.", processor.ProcessID, processor.DocumentKey);
                    return true;
                }
                else
                {
                    // For a request with tpEmis 1, DocumentKey is replaced by the EPEC document's
                    // key. The nullification number and all later lookups then use that key.
                    if (tpEmis == "1")
                    {
                        processor.DocumentKey = epecOriginDoc.DocumentKey;
                    }
                    return false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Called only after the batch holding the AddProcess items has been invoked. Each cold
        /// processor VO takes the ProcessID from its NewProcessVO, a processor is built for its
        /// ProcessorType, and it is put on ColdQueue. The dictionary is cleared at the end.
        /// </summary>
        private void EnqueueColdProcess(IDictionary<ProcessorVO, NewProcessVO> coldProcessDic)
        {
            foreach (ProcessorVO innerProcessor in coldProcessDic.Keys)
            {
                innerProcessor.ProcessID = coldProcessDic[innerProcessor].ProcessID;
                IProcessor coldSend = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[innerProcessor].ProcessorType, innerProcessor);
                processor.QueueManager.ColdQueue.Enqueue(coldSend);
            }
            coldProcessDic.Clear();
        }

        /// <summary>
        /// Marks this CAN-INU process Processed and the document Finalized, then invokes the whole
        /// batch, including every item queued before. The caller still adds items and invokes again
        /// at the common exit.
        /// </summary>
        private void CancelProcess(int cStat, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
            log.DebugFormat("Abortando processo CAN-INU {0} do documento {1} - cStat {2}", processor.ProcessID, processor.DocumentKey, cStat);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Records a Rejected status for cStat with the current message text and sets the process
        /// to Error. When IntegrateCancEventsAsCanc is off, it also adds a
        /// SpecificCStatForIntegration status and uses the event integration type. Nothing is
        /// invoked here.
        /// </summary>
        private void FinishProcess(int cStat, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
            log.DebugFormat("Finalizando processo CAN-INU {0} do documento {1} - cStat {2}", processor.ProcessID, processor.DocumentKey, cStat);

            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Rejected, MessageFactoryType.NFe, StatusMessages.Validation, cStat, sameTransactionMethods, _msgDescription);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            ProcessorEnum processorType = ProcessorEnum.IntegrationCancelRejected;
            if (!((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc)
            {
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                processorType = ProcessorEnum.IntegrationEventSpecificCStatForCanInu;
            }
            ERPManager.CreateIntegrationProcess(processor, processorType, sameTransactionMethods);
        }

        /// <summary>
        /// Used when the cancelling window has passed. It builds and invokes its own batch: process
        /// Error, document Finalized, CancelAborted with RE177, and an After720 integration chosen
        /// by IntegrateCancEventsAsCanc.
        /// </summary>
        private void FinishProcessWithError()
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.CancelAborted, Messages.RE177, StatusMessages.t1, sameTransactionMethods);
            ProcessorEnum processorType = ((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc ? ProcessorEnum.IntegrationCancelAfter720 : ProcessorEnum.IntegrationCancEventAfter720;
            ERPManager.CreateIntegrationProcess(processor, processorType, sameTransactionMethods);
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Adds everything for a cancellation that SEFAZ accepted: cold copies of the B2B cancel
        /// XML, the Cancelled status with 101, the process update, the B2B and statistics items,
        /// the repository write and the integration. The caller supplies the batch, the file list
        /// and the cold dictionary, and runs them.
        /// </summary>
        public void ProcessCancellationOperations(String xmlReturned, String xmlCancel, List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic, List<MethodInvocationItem> writeRepositoryFilesMethods, ILog log)
        {
            // ReturnAborted on the log document turns off the B2B process. When
            // AutomateContingencyDocumentsGenerationReturn is also set, it adds a
            // ColdUpdateRelated process for each cold connection.
            bool abortedReturn = processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ReturnAborted);

            // The B2B XML combines the cancel request with the completed return built for this key
            // and the connection's CabCanceling.
            String xmlB2B = B2BHelper.GetXmlCancB2B(xmlCancel,
                HelperXml.GetCompleteRetCancNfeXml(xmlReturned, processor.DocumentKey, connection.CabCanceling, true), connection.CabCanceling);


            #region Processamento - Cold
            if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (TORRELIOLinkComponentVO link in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (link.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold:
                            // Each cold connection gets a ColdProcessorVO copied from this
                            // request. Its ProcessID is filled in later by EnqueueColdProcess.
                            var processorVO = new ColdProcessorVO();
                            processorVO.eXml = xmlB2B;
                            processorVO.RegistryProcessID = processor.RegistryProcessID;
                            processorVO.OutputConnection = link.OutputConnection;
                            processorVO.LogDocID = processor.LogDocID;
                            processorVO.QueueManager = processor.QueueManager;
                            processorVO.DocumentKey = processor.DocumentKey;
                            processorVO.TorrelioJob = processor.TorrelioJob;

                            var coldNewProcessVO = ReceiveManager.GetColdCancProcessVO((ColdConnectionVO)link.OutputConnection, xmlB2B, this);
                            coldProcessDic[processorVO] = coldNewProcessVO;
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldNewProcessVO));

                            if (abortedReturn && ((TORRELIOEletronicJobVO)processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                            {
                                ProcessorVO processorVOColdUpdate = ReceiveManager.GetProcessorVO(this);
                                processorVOColdUpdate.OutputConnection = (ColdConnectionVO)link.OutputConnection;
                                NewProcessVO coldNewUpdateProcessVO = ReceiveManager.GetNewProcessVO(link.OutputConnection, ProcessorEnum.ColdUpdateRelated, processorVOColdUpdate);
                                coldProcessDic[processorVOColdUpdate] = coldNewUpdateProcessVO;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldNewUpdateProcessVO));
                            }
                            break;
                    }
                }
            }
            #endregion

            MessagesManager.AddLogMessage(this, Messages.RE18, StatusMessages.t1, sameTransactionMethods);
            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Cancelled, MessageFactoryType.NFe, StatusMessages.t1, 101, sameTransactionMethods);

            processvo.Status = NewProcessStatus.Processed;
            processvo.AutXml = xmlReturned;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, processvo));

            if (!abortedReturn)
                B2BHelper.CreateB2BProcess(_cancelOrInutXml, processor.AddDataXml, processvo, false, sameTransactionMethods, log);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus, xmlCancel, ProcessorData.DocumentKey,
                true, StatisticsDocumentType.Saida, processor.TorrelioJob, processor.LogDocID, connection.ambientType));

            // The repository file is named by the access key plus "-can.xml" and holds the B2B
            // XML.
            String fileCancelName = processor.DocumentKey + "-can.xml";

            Repository.AddWriteFileMethod(xmlB2B, fileCancelName, processor.TorrelioJob.id, processor.DocumentKey, processor.LogDocID, writeRepositoryFilesMethods);
            ERPManager.CreateIntegrationProcess(processor, ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml, sameTransactionMethods);
        }

        /// <summary>
        /// Only NFeException triggers recovery: the process is set to Error. If that fails, the
        /// error is logged with the process id and input file name and is not rethrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is NFeException)
            {
                NFeProcessorVO nfe = (NFeProcessorVO)_processorVO;

                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception innerException)
                {

                    ILog log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
                    string message = String.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", nfe.ProcessID, nfe.InputFileName);
                    log.Error(message, innerException);
                }
            }
        }

        public String Name { get { return "NFeCancelOrInut"; } }
    }
}
