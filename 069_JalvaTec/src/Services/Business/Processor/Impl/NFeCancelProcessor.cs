/*
 * Cancels an NF-e through the connection's cancellation web service and records the outcome as
 * process, log-document, statistics, integration and file-output work. Process resolves the
 * connection once and checks that the cancellation endpoints are configured. It runs a
 * cancellation attempt at most once per 30 seconds of the processor's LastExecution, and otherwise
 * puts this same instance back on the queue. CancelNFe refuses documents whose log already shows a
 * final state, and may fetch the authorization XML to tie the cancellation to a send process. It
 * then calls the service, treats cStat 101 or 151 as success and anything else as rejection, and
 * commits all collected DAO calls in one InvokeDAOMethods call before writing files and enqueuing
 * cold processors. Because the same instance is requeued, the fields below carry state across
 * passes.
 */
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using log4net;

using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Queue-driven processor for NF-e cancellation; one instance handles one cancellation process
    /// and may pass through Process several times.
    /// </summary>
    public class NFeCancelProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of the base's processor VO, reassigned at the start of every Process call;
        /// Recovery and the Finish helpers read it.
        /// </summary>
        private NFeProcessorVO processor;

        /// <summary>
        /// Cancellation connection, resolved on the first pass only and reused on every requeued
        /// pass.
        /// </summary>
        private NfeConnectionVO connection;

        /// <summary>
        /// Authorization XML obtained from doc search or GetAutXml; it starts empty, and once
        /// filled the cStat 218/420 path reuses it instead of fetching again.
        /// </summary>
        private String autXml = String.Empty;

        /// <summary>
        /// Set only when a fetched authorization with cStat 100 matches a send process by digest;
        /// once non-empty, later passes skip the whole authorization lookup.
        /// </summary>
        private string _autXml;

        /// <summary>
        /// The send process whose signed DigestValue equals the authorization's digVal; when set,
        /// the success path restores its Authorized status, writes the -aut.xml file and builds
        /// cold auth processes from its document.
        /// </summary>
        private NewProcessVO _sendProcess;

        public NFeCancelProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        /// <summary>
        /// Queue entry point; exceptions other than SEFAZConsultException and DataBaseException
        /// propagate to the caller.
        /// </summary>
        public void Process()
        {
            try
            {
                // Direct cast, so a processor VO of any other type throws InvalidCastException
                // before any work is done.
                processor = (NFeProcessorVO)_processorVO;
                // Only the first pass resolves the connection, so a requeued instance keeps the
                // one it already chose.
                if (connection == null)
                {
                    // For TpEmis "6" or "7" the SVC connection is looked up with TpEmis as an int
                    // and the job's SVCConnection; a null result falls back to the link
                    // component's output connection.
                    if (Extension.IsIn(processor.TpEmis, "6", "7"))
                        connection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(processor.TpEmis), ((TorrelioNfeJobVO)processor.TorrelioJob).SVCConnection) ?? (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                    else
                        connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                }

                // Both cancellation endpoint fields must be non-blank; otherwise the process is
                // finished with the web-service-not-found path and no call is made.
                if (string.IsNullOrWhiteSpace(connection.nfeCanceling) || string.IsNullOrWhiteSpace(connection.CabCanceling))
                {
                    var logger = LogFactory.Instance.GetLogger(LogFactory.CancelLog);
                    logger.DebugFormat("O webservice de cancelamento não foi corretamente cadastrado na conexão {0}", connection.name);
                    logger.Debug("Gerando processo de integração de erro");
                    FinishProcessWithErrorWSNotFound();
                    return;
                }

                // Reset from eXml on every pass; CancelNFe reloads both from the stored process
                // when this ends up empty.
                processor.eCancelXml = processor.eXml;

                // Throttle: with LastExecution 12 s ago the elapsed time is 12, so the instance is
                // requeued; at 31 s the timestamp is refreshed and the cancellation runs.
                TimeSpan elapsedTime = DateTime.Now.Subtract(processor.LastExecution);

                if (elapsedTime.TotalSeconds > 30)
                {
                    // Stamped before CancelNFe runs, so an attempt that fails or requeues itself
                    // still starts a new 30-second window.
                    processor.LastExecution = DateTime.Now;
                    CancelNFe();
                }
                else
                {
                    Thread.Sleep(10);
                    // Goes to the back of the queue, so other work is handled before this instance
                    // is tried again.
                    processor.QueueManager.CanInuQueue.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.VO.SEFAZConsultException sefazException)
            {
                // Raised by CancelNFe when doc search replies with cStat 000; the cancellation
                // ends as a not-catalogued error.
                var logger = LogFactory.Instance.GetLogger(LogFactory.CancelLog);
                logger.DebugFormat("Ocorreu um erro ao contactar o Webservice. Detalhes: {0}", sefazException.Message);
                logger.Debug("Gerando processo de integração de Erro não catalogado");
                FinishProcessWithNotCataloguedError();
            }
           

            catch (DataBaseException dbEx)
            {
                // On a database failure the exception is stored on the base's processor data and
                // the instance goes to the front of the queue for an immediate retry.
                ProcessorData.DBException = dbEx;
                ProcessorData.QueueManager.CanInuQueue.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Runs one cancellation attempt. It returns true once an outcome has been recorded, and
        /// false after requeuing itself to wait for doc search. Process ignores the return value.
        /// </summary>
        private bool CancelNFe()
        {
            // Collects DAO calls so that each exit path commits them together in a single
            // InvokeDAOMethods call.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            var logger = LogFactory.Instance.GetLogger(LogFactory.CancelLog);
            string key;
            XmlManipulation xmlMan;

            // An empty cancel XML means the stored process document is reloaded, and eXml is
            // overwritten with it as well.
            if (string.IsNullOrEmpty(processor.eCancelXml))
            {
                var processVO = processor.ProcessService.GetProcess(processor.ProcessID);

                processor.eXml = processVO.Document;
                processor.eCancelXml = processor.eXml;

                if (!String.IsNullOrEmpty(processVO.ExtraDoc))
                    processor.ExtraDoc = processVO.ExtraDoc;
            }

            xmlMan = new XmlManipulation();
            // The Id attribute of infCanc becomes the key used in logs, the fallback reply XML and
            // statistics; for example "ID123" becomes "NFe123".
            key = xmlMan.TagSeekAttribute(processor.eCancelXml, "infCanc", "Id");

            if (key.StartsWith("ID"))
                key = key.Replace("ID", "NFe");

            // The checks below run in order: Cancelled, then Forbidden, then Nullify. Only the
            // first status found is logged, but any of them stops the cancellation.
            var currentLogDocuentStatus = processor.LogDocumentService.FindAllLogDocumentStatusEnum(processor.LogDocID);

            bool stopCancel = false;

            if (currentLogDocuentStatus.Contains(LogDocumentStatusEnum.Cancelled))
            {
                logger.DebugFormat("O documento {0} já está cancelado, não pode ser cancelado. O processo de cancelamento será abortado", key);
                stopCancel = true;
            }
            else if (currentLogDocuentStatus.Contains(LogDocumentStatusEnum.Forbidden))
            {
                logger.DebugFormat("O documento {0} já está denegado, não pode ser cancelado. O processo de cancelamento será abortado", key);
                stopCancel = true;
            }
            else if (currentLogDocuentStatus.Contains(LogDocumentStatusEnum.Nullify))
            {
                logger.DebugFormat("O documento {0} já está inutilizado, não pode ser cancelado. O processo de cancelamento será abortado", key);
                stopCancel = true;
            }

            if (stopCancel)
            {
                // In a central ambient the document gets a Failed status with the
                // DOCUMENT_CURRENTLY_DENIED message's hash code; elsewhere only an
                // OPERATION_NOT_AUTHORIZED message is added.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID,
                        LogDocumentStatusEnum.Failed, MessageFactoryType.NFe, StatusMessages.Erro, -1,
                        Messages.DOCUMENT_CURRENTLY_DENIED.GetHashCode(), sameTransactionMethods);
                else
                    MessagesManager.AddLogMessage(processor, Messages.OPERATION_NOT_AUTHORIZED,
                        StatusMessages.Erro, sameTransactionMethods);

                // With this job flag set, the document is finalized, the process is set to Error
                // and a consult process is created with the list, instead of an integration
                // process.
                if (((TorrelioNfeJobVO)processor.TorrelioJob).HandleResentDocumentAsStatusFinalIntegration)
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                    ProcessManager.CreateConsultProcess(processor, ProcessorEnum.NFeConsult,"1", sameTransactionMethods);
                    logger.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", processor.DocumentKey);
                }
                else
                {
                    // Default path: finalize the document, set the process to Error, queue a
                    // Rule15 cancel integration and commit everything at once.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                    ERPManager.CreateIntegrationProcess(ProcessorData, ProcessorEnum.IntegrationCancelRule15, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                }

                // Returns before the web service is called; a document already in a final state is
                // never sent for cancellation.
                return true;
            }

            // A false result from the cancelling-time check ends the process through
            // FinishProcessWithError (CancelAborted and Rule1 integration).
            if (!HelperXml.ValidateCancellingTime(connection, processor, null, logger))
            {
                FinishProcessWithError();
                return true;
            }

            // True when the log shows ReturnAborted. It makes a missing authorization fatal, skips
            // the B2B process, and adds cold update-related processes on success.
            bool retAbortedFlow = false;
            // With an authorization already matched on an earlier pass, only the flag is
            // recomputed and the lookup is skipped.
            if (!string.IsNullOrEmpty(_autXml))
            {
                if (ProcessorData.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ReturnAborted))
                    retAbortedFlow = true;
            }
            else
            {
                // The authorization is looked up when the return was aborted or when the document
                // was never marked Authorized.
                if ((ProcessorData.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ReturnAborted)) ||
                    (!ProcessorData.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized)))
                {
                    if (ProcessorData.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ReturnAborted))
                        retAbortedFlow = true;

                    // chNFe from the cancel request is the key used for both doc search and
                    // GetAutXml.
                    string chaveNFE = xmlMan.TagSeek(processor.eCancelXml, "chNFe");
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        processor.DocumentKey = chaveNFE;
                        bool processSended = false;

                        // Loops until DocSearchProtocol is non-empty, asking doc search for a
                        // request on each pass that has none, and then fetches the result once.
                        while (!processSended)
                        {
                            if (!string.IsNullOrEmpty(processor.DocSearchProtocol))
                            {
                                processSended = true;
                                autXml = WSNFeManager.GetAutXmlFromDocSearch(processor, false, true, false);
                                // A reply holding cStat 000 is turned into a SEFAZConsultException
                                // carrying xMotivo, which Process handles as a not-catalogued
                                // error.
                                if (!string.IsNullOrEmpty(autXml) && autXml.Contains("<cStat>000</cStat>"))
                                    throw new eForms.VO.SEFAZConsultException(new XmlManipulation().TagSeek(autXml, "xMotivo"));
                                else if (string.IsNullOrEmpty(autXml))
                                {
                                    // No result yet: requeue and return. The protocol is kept on
                                    // the processor, so the next pass fetches without asking
                                    // again.
                                    processor.QueueManager.CanInuQueue.Enqueue(this);
                                    return false;
                                }
                            }
                            else
                            {
                                WSNFeManager.CreateRequestToDocSearch(processor);
                            }
                        }
                    }
                    else
                        autXml = WSNFeManager.GetAutXml(chaveNFE, this, connection);


                    if (!string.IsNullOrEmpty(autXml))
                    {
                        // The reply must carry a numeric cStat, because int.Parse throws on a
                        // missing or non-numeric value.
                        int cStat = int.Parse(xmlMan.TagSeek(autXml, "cStat"));

                        // Only a cStat 100 reply is used to find the matching send process.
                        if (cStat == 100)
                        {
                            string digVal = xmlMan.TagSeek(autXml, "digVal");
                            var processList = processor.ProcessService.GetProcessList(processor.LogDocID, ProcessorEnum.NFeSend);
                            //Processo de envio que será cancelado
                            foreach (var p in processList)
                            {

                                // Compares each send document's DigestValue with the
                                // authorization's digVal; the first match is kept and the loop
                                // stops.
                                string digValP = xmlMan.TagSeek(p.Document, "DigestValue");
                                if (digValP == digVal)
                                {
                                    _sendProcess = p;
                                    _autXml = autXml;
                                    break;
                                }
                            }
                        }
                    }

                    if (retAbortedFlow)
                    {
                        // A ReturnAborted document with no matched authorization ends with the
                        // cStat 999 document-missing path instead of a cancellation call.
                        if (string.IsNullOrEmpty(_autXml))
                        {
                            logger.DebugFormat("Documento {0} possui status de retorno abortado, mas não foi possível confirmar a autorização na SEFAZ. Finalizando processo {1} com erro", processor.DocumentKey, processor.ProcessID);
                            FinishProcessWithCstat999DocumentMissing();
                            return true;
                        }
                    }
                }
            }

            // Runs immediately, outside the collected batch, so the flag stays set even if a later
            // step fails.
            processor.LogDocumentService.SetAllowDelete(processor.LogDocID, false);

            logger.DebugFormat("Solicitando cancelamento do documento {0}", key);
            // Passes null instead of the shared list, so this message is not part of the batch
            // committed at the end.
            MessagesManager.InsertLogMessage(this, Messages.REQUESTED_CANCELLATION,
              StatusMessages.Sucesso, null);

            var retornoxml = string.Empty;
            int retcStat;

            // The inner try handles failures of the call itself; the outer one catches anything
            // else, such as a reply without a numeric cStat.
            try
            {
                try
                {
                    // The UF is read from the link component's output connection, which may differ
                    // from the chosen connection when the SVC connection was used.
                    retornoxml = WSNFeManager.CallCancel(connection,
                        processor.TorrelioJob.CertName, (_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO).uf,
                        processor.eCancelXml);
                }
                catch (eForms.SEFAZ.WebReferences.Exceptions.NullReturnException)
                {
                    // A null reply is replaced by a generated cancel XML for cStat 999, which then
                    // goes through the same cStat parse below.
                    logger.DebugFormat("Retorno nulo no cancelamento do documento {0} - XML de solicitação de cancelamento: {1}", key, processor.eCancelXml);
                    retcStat = 999;
                    retornoxml = HelperXml.GetCancelXmlERP(key, retcStat, DocumentType.NFe, connection.CabCanceling, connection.ambientType.ToString());
                }
                catch (Exception)
                {
                    // Any other call failure ends the attempt as a not-catalogued error without
                    // recording a rejection.
                    logger.Debug("Webservice indisponível");
                    logger.Debug("Gerando processo de integração de Erro não catalogado");
                    FinishProcessWithNotCataloguedError();
                    return true;
                }

                retcStat = int.Parse(xmlMan.TagSeek(retornoxml, "cStat"));
                logger.DebugFormat("Retorno do cancelamento do documento {0} - retorno {1}", key, retornoxml);

            }
            catch (Exception ex)
            {
                // Logs the error, adds SEND_WS_ERROR and builds a cStat 999 reply; since 999 is
                // neither 101 nor 151, the attempt is recorded as rejected.
                WSNFeManager.VerifyTimeoutExceptionAlert(ex, "cancelamento", connection);
                logger.ErrorFormat("Erro solicitando cancelamento do documento {0} - Detalhes {1}", key, JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
                MessagesManager.InsertLogMessage(this, Messages.SEND_WS_ERROR, StatusMessages.Erro, null);
                retcStat = 999;
                retornoxml = HelperXml.GetCancelXmlERP(key, retcStat, DocumentType.NFe, connection.CabCanceling, connection.ambientType.ToString());
            }

            // msg is only logged; descMsg is the text attached to the log messages and status
            // entries below.
            var msg = Services.Util.MessageFactory.NFe.GetMessage(retcStat);
            var descMsg = HelperXml.GetDynamicMessage(new NFeSendFactory(), retcStat, "", retornoxml, false);

            logger.DebugFormat("Mensagem do cancelamento do documento {0} - mensagem {1} - CSTAT {2}", key, msg, retcStat);

            // For cStat 218 or 420 on a document not yet marked Cancelled, the reply is replaced
            // by the authorization XML and its cStat decides the outcome.
            if ((retcStat == 218 || retcStat == 420) && !ProcessorData.LogDocumentService.HasStatus(ProcessorData.LogDocID, LogDocumentStatusEnum.Cancelled))
            {
                string chaveNFE = xmlMan.TagSeek(processor.eCancelXml, "chNFe");
                // The lookup runs only when autXml is still empty, so an authorization fetched
                // earlier in this pass is reused.
                if (string.IsNullOrEmpty(autXml))
                {
                    if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                    {
                        if (!string.IsNullOrEmpty(processor.DocSearchProtocol))
                        {
                            autXml = WSNFeManager.GetAutXmlFromDocSearch(processor, true, false, true);
                            if (!string.IsNullOrEmpty(autXml) && autXml.Contains("<cStat>000</cStat>"))
                                throw new eForms.VO.SEFAZConsultException(new XmlManipulation().TagSeek(autXml, "xMotivo"));
                            else if (string.IsNullOrEmpty(autXml))
                            {
                                processor.QueueManager.CanInuQueue.Enqueue(this);
                                return false;
                            }
                        }
                        else
                        {
                            // Without a protocol a request is made and the instance is requeued.
                            // The next pass repeats the whole flow, including the web service
                            // call.
                            WSNFeManager.CreateRequestToDocSearch(processor);
                            processor.QueueManager.CanInuQueue.Enqueue(this);
                            return false;
                        }
                    }
                    else
                        autXml = WSNFeManager.GetAutXml(chaveNFE, this, connection);
                }
                
                if (!string.IsNullOrEmpty(autXml))
                {
                    // An authorization without a retCancNFe element is wrapped in one before it
                    // stands in for the cancellation reply.
                    if (!autXml.Contains("retCancNFe"))
                        autXml = "<retCancNFe>" + autXml + "</retCancNFe>";

                    retornoxml = autXml;

                    // The cStat re-read here, from the wrapped authorization, is the one checked
                    // against 101 and 151 below.
                    retcStat = int.Parse(xmlMan.TagSeek(retornoxml, "cStat"));
                }
            }

            // Maps each new cold processor VO to its process row; they are enqueued only after the
            // batch commits.
            Dictionary<ProcessorVO, NewProcessVO> coldProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            // File writes are collected here and performed only after the DAO batch succeeds.
            List<MethodInvocationItem> listWriteFiles = new List<MethodInvocationItem>();

            // Any cStat other than 101 or 151 counts as rejection; for example the fallback 999
            // lands here.
            if (retcStat != 101 && retcStat != 151)
            {
                MessagesManager.AddLogMessage(this, MessageFactoryType.NFe, StatusMessages.Erro, retcStat, sameTransactionMethods, descMsg);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                
                // Central ambients record RejectedEvent, others record Rejected, both with the
                // OC_ERROR message and the returned cStat.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.RejectedEvent,
                        MessageFactoryType.NFe, Messages.OC_ERROR, StatusMessages.Erro, retcStat,
                        sameTransactionMethods, descMsg);
                else
                    MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Rejected,
                        MessageFactoryType.NFe, Messages.OC_ERROR, StatusMessages.Erro, retcStat,
                        sameTransactionMethods, descMsg);

                ERPManager.CreateIntegrationProcess(processor,
                    ProcessorEnum.IntegrationCancelRejected,
                    sameTransactionMethods,
                    NewProcessStatus.NotProcessed);
                // Rejected statistics are built from eXml and the document key, not from the
                // cancel request.
                StatisticsItemVO doc = new StatisticsItemVO(processor.eXml,
                                                            processor.DocumentKey,
                                                            StatisticsStatus.Rejected,
                                                            true,
                                                            StatisticsDocumentType.Saida,
                                                            processor.TorrelioJob,
                                                            connection.ambientType);
                sameTransactionMethods.Add(
                     new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, doc));
            }
            else
            {
                // _sendProcess is non-null only when the lookup matched a send process on this
                // pass or an earlier one.
                if (_sendProcess != null)
                {
                    // An AutXml already stored on the send process is kept; only an empty one is
                    // filled and saved.
                    if (String.IsNullOrEmpty(_sendProcess.AutXml))
                    {
                        _sendProcess.AutXml = _autXml;
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, _sendProcess));
                    }

                    // Re-adds the Authorized status with cStat 100 to the send process's own
                    // document.
                    MessagesManager.AddLogMessageAndStatus(_sendProcess.ProcessID, _sendProcess.LogDocId, LogDocumentStatusEnum.Authorized, MessageFactoryType.NFe, StatusMessages.Sucesso, 100, sameTransactionMethods);
                    
                    // Cold auth processes are created only for documents not already marked
                    // Colded, one for each Cold output in the link group.
                    if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Colded))
                    {
                        if ((processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO) && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                        {
                            foreach (TORRELIOLinkComponentVO torrelioLinkComponent in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                            {
                                switch (torrelioLinkComponent.OutputConnection.ConnectionType)
                                {
                                    case OutputConnectionType.Cold:
                                        CreateColdAuthProcess((ColdConnectionVO)torrelioLinkComponent.OutputConnection, sameTransactionMethods, coldProcessDic);
                                        break;
                                }
                            }
                        }
                    }

                    //Cria o arquivo
                    string authFileName = processor.DocumentKey + "-aut.xml";
                    // Queues the authorization XML under DocumentKey plus "-aut.xml"; the write
                    // happens after the commit.
                    Repository.AddWriteFileMethod(_autXml, authFileName, processor.TorrelioJob.id, processor.DocumentKey, processor.LogDocID, listWriteFiles);
                }
                // The B2B cancel XML combines the original request with the completed cancellation
                // reply; it is used for the file, the B2B process and the cold cancel processes.
                String xmlCancB2B = B2BHelper.GetXmlCancB2B(processor.eCancelXml, HelperXml.GetCompleteXmlCancNFe(retornoxml, processor.DocumentKey, connection.CabCanceling, true, true), connection.CabCanceling);
                NewProcessVO currentProcess = processor.ProcessService.GetProcess(processor.ProcessID);

                string chaveNFE = xmlMan.TagSeek(processor.eCancelXml, "chNFe");
                // File name is "NFe", then the chNFe from the request, then "-can.xml".
                String canFileName = "NFe" + chaveNFE + "-can.xml";

                Repository.AddWriteFileMethod(xmlCancB2B, canFileName, processor.TorrelioJob.id, processor.DocumentKey, processor.LogDocID, listWriteFiles);

                // The return-aborted flow writes the file but creates no B2B process.
                if (!retAbortedFlow)
                    B2BHelper.CreateB2BProcess(xmlCancB2B, processor.AddDataXml, currentProcess, false, sameTransactionMethods, logger);

                // For each Cold output, a return-aborted document whose job enables contingency
                // return generation first gets an update-related process; every Cold output gets a
                // cancel process.
                if ((processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO) && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                {
                    foreach (TORRELIOLinkComponentVO torrelioLinkComponent in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        switch (torrelioLinkComponent.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Cold:
                                if (retAbortedFlow)
                                {
                                    if (((TORRELIOEletronicJobVO)processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn)
                                        CreateColdUpdateRelatedProcess((ColdConnectionVO)torrelioLinkComponent.OutputConnection,
                                            sameTransactionMethods, coldProcessDic);
                                }
                                CreateColdCancProcess(xmlCancB2B, (ColdConnectionVO)torrelioLinkComponent.OutputConnection,
                                   sameTransactionMethods, coldProcessDic);

                                break;
                        }
                    }
                }

                // The cancel process row is saved as Processed with the service reply stored as
                // its AutXml.
                currentProcess.Status = NewProcessStatus.Processed;
                currentProcess.AutXml = retornoxml;

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, currentProcess));

                MessagesManager.AddLogMessage(this, Messages.PROCESSING_FINISH, StatusMessages.Sucesso, sameTransactionMethods);
                // Marks the log document Cancelled with the returned cStat (101 or 151).
                MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Cancelled, MessageFactoryType.NFe,
                    StatusMessages.Sucesso, retcStat, sameTransactionMethods, descMsg);

                // Queues the integration process that carries the cancellation reply XML.
                ERPManager.CreateIntegrationProcess(processor,
                    ProcessorEnum.IntegrationCancelFromCancelProcessRetXml,
                    sameTransactionMethods,
                    NewProcessStatus.NotProcessed);

                // Cancellation statistics are keyed by the infCanc-derived key and built from the
                // cancel request.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus,
                    processor.eCancelXml,
                    key,
                    true,
                    StatisticsDocumentType.Saida,
                    processor.TorrelioJob,
                    processor.LogDocID,
                    connection.ambientType));
            }

            // Both the success and the rejection branch finalize the document's pending status.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            // Single commit point for the main flow; if it throws, no files are written and no
            // cold processors are enqueued.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            //Chegou aqui eh pq método invocado com sucesso
            Repository.WriteFiles(listWriteFiles);

            // Each cold processor VO takes the ProcessID of its queued process row after the batch
            // ran, before a processor of the row's type is built for it.
            foreach (ProcessorVO currentProcessor in coldProcessDic.Keys)
            {
                currentProcessor.ProcessID = coldProcessDic[currentProcessor].ProcessID;

                IProcessor coldProcessor = ProcessorFactory.Instance.CreateProcessor(coldProcessDic[currentProcessor].ProcessorType,
                    currentProcessor);

                // Cold processors go to the cold queue, not back to the cancellation queue.
                processor.QueueManager.ColdQueue.Enqueue(coldProcessor);
            }

            return true;
        }

        /// <summary>
        /// Builds a cold processor VO for the B2B cancel XML that copies this processor's registry
        /// ID, log document, queue manager, key and job, then registers it with its cold cancel
        /// process and queues the insert.
        /// </summary>
        private void CreateColdCancProcess(string xmlCanc, ColdConnectionVO connectionCold, List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic)
        {
            ProcessorVO coldProcessorVO = new ColdProcessorVO();
            coldProcessorVO.eXml = xmlCanc;

            coldProcessorVO.RegistryProcessID = processor.RegistryProcessID;
            coldProcessorVO.OutputConnection = connectionCold;
            coldProcessorVO.LogDocID = processor.LogDocID;
            coldProcessorVO.QueueManager = processor.QueueManager;
            coldProcessorVO.DocumentKey = processor.DocumentKey;
            coldProcessorVO.TorrelioJob = processor.TorrelioJob;

            NewProcessVO coldProcess = ReceiveManager.GetColdCancProcessVO(connectionCold, xmlCanc, this);

            coldProcessDic[coldProcessorVO] = coldProcess;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
        }

        /// <summary>
        /// Builds a cold send process from the matched send process. It needs _sendProcess and
        /// _autXml to be set, which holds because it is called only after a match.
        /// </summary>
        private void CreateColdAuthProcess(ColdConnectionVO connectionCold, List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic)
        {
            var currentProcessorVO = ReceiveManager.GetProcessorVO(this);

            currentProcessorVO.eAutXml = this._autXml;
            currentProcessorVO.eXml = this._sendProcess.Document;
            // An empty ExtraDoc on the send process is stored as null.
            currentProcessorVO.ExtraDoc = !String.IsNullOrEmpty(this._sendProcess.ExtraDoc) ? this._sendProcess.ExtraDoc : null;
            currentProcessorVO.InputFileName = this._sendProcess.InputFileName;
            currentProcessorVO.RegistryProcessID = this._sendProcess.RegistryProcessID;
            currentProcessorVO.ProcessDataID = this._sendProcess.ProcessDataID;

            string tagKey = null;
            // tagKey starts as null and is passed by reference; its resulting value is not used
            // here.
            ColdProcessorVO coldProcessorVO = ReceiveManager.GetColdProcessorVO(currentProcessorVO, connectionCold, ref tagKey, false, false);

            NewProcessVO coldProcess = ReceiveManager.GetNewProcessVO(connectionCold, ProcessorEnum.ColdSend, coldProcessorVO);

            coldProcessDic[coldProcessorVO] = coldProcess;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
        }

        /// <summary>
        /// Builds a ColdUpdateRelated process from this processor's VO with the cold connection set
        /// on it, and registers both for the end-of-run commit.
        /// </summary>
        private void CreateColdUpdateRelatedProcess(ColdConnectionVO connectionCold, List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<ProcessorVO, NewProcessVO> coldProcessDic)
        {
            var currentProcessorVO = ReceiveManager.GetProcessorVO(this);

            currentProcessorVO.OutputConnection = connectionCold;
            NewProcessVO coldProcess = ReceiveManager.GetNewProcessVO(connectionCold, ProcessorEnum.ColdUpdateRelated, currentProcessorVO);

            coldProcessDic[currentProcessorVO] = coldProcess;
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
        }

        /// <summary>
        /// Used when the cancelling-time check fails: sets the process to Error, finalizes the
        /// document, records CancelAborted with OPERATION_NOT_AUTHORIZED, queues a Rule1
        /// integration and commits.
        /// </summary>
        private void FinishProcessWithError()
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                      processor.ProcessID, NewProcessStatus.Error));

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                                      processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            MessagesManager.AddLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.CancelAborted, Messages.OPERATION_NOT_AUTHORIZED, StatusMessages.Sucesso, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(processor,
                    ProcessorEnum.IntegrationCancelRule1,
                    sameTransactionMethods,
                    NewProcessStatus.NotProcessed);

            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Ends the cancellation with cStat 999 when the web service could not be reached or doc
        /// search failed. It records RejectedEvent in central ambients and Rejected elsewhere.
        /// </summary>
        private void FinishProcessWithNotCataloguedError()
        {
            var logger = LogFactory.Instance.GetLogger(LogFactory.CancelLog);
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                      processor.ProcessID, NewProcessStatus.Error));

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                                      processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            int cStat = 999;
            logger.DebugFormat("Finalizando processo de cancelamento {0} do documento {1} - cStat {2}", processor.ProcessID, processor.DocumentKey, cStat);
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.RejectedEvent,
                    MessageFactoryType.NFe, StatusMessages.Erro, cStat,
                    sameTransactionMethods);
            else
                MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Rejected,
                    MessageFactoryType.NFe, StatusMessages.Erro, cStat,
                    sameTransactionMethods);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                processor.ProcessID, NewProcessStatus.Error));

            // IntegrationCancelRejected is used when the job integrates cancel events as
            // cancellations; otherwise a SpecificCStatForIntegration status is added and the
            // event-specific integration is used.
            var integrationType = ProcessorEnum.IntegrationCancelRejected;

            if (!((TorrelioNfeJobVO)processor.TorrelioJob).IntegrateCancEventsAsCanc)
            {
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, cStat, sameTransactionMethods);
                integrationType = ProcessorEnum.IntegrationEventSpecificCStat;
            }
            ERPManager.CreateIntegrationProcess(processor,
                    integrationType, sameTransactionMethods,
                    NewProcessStatus.NotProcessed);

            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

        }

        /// <summary>
        /// Used when a ReturnAborted document's authorization cannot be confirmed: records cStat
        /// 999 with the document-missing message and a specific-cStat cancel integration.
        /// </summary>
        private void FinishProcessWithCstat999DocumentMissing()
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                      processor.ProcessID, NewProcessStatus.Error));

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                                      processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));


            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.SUCCESS_PROCESS_INTEGRATION_CSTAT_999_MISSING, StatusMessages.Erro, 999, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(processor,
                    ProcessorEnum.IntegrationCancelSpecificCStat,
                    sameTransactionMethods,
                    NewProcessStatus.NotProcessed);

            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }
        /// <summary>
        /// Used when the connection lacks cancellation endpoints: records cStat 297 with the
        /// WS-not-found message and queues a Rule46 integration.
        /// </summary>
        private void FinishProcessWithErrorWSNotFound()
        {
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                      processor.ProcessID, NewProcessStatus.Error));

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                                      processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));


            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.SpecificCStatForIntegration, Messages.SUCCESS_PROCESS_INTEGRATION_WS_NOT_FOUND, StatusMessages.Erro, 297, sameTransactionMethods);

            ERPManager.CreateIntegrationProcess(processor,
                    ProcessorEnum.IntegrationCancelRule46,
                    sameTransactionMethods,
                    NewProcessStatus.NotProcessed);

            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Only an NFeException sets the process to Error; other exceptions leave it unchanged.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is NFeException)
            {
                NFeProcessorVO nfeVO = (NFeProcessorVO)_processorVO;

                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception recoveryEx)
                {
                    // A failure while setting the status is logged with the process ID and input
                    // file name instead of being rethrown.
                    string msg =
                        string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}",
                            nfeVO.ProcessID,
                            nfeVO.InputFileName);
                    LogFactory.Instance.GetLogger(LogFactory.CancelLog)
                        .Error(msg, recoveryEx);
                }
            }
        }

        /// <summary>
        /// Fixed identifier of this processor type.
        /// </summary>
        public string Name
        {
            get { return "NFeCancel"; }
        }
    }
}
