/*
 * Sends an entry document and its authorization XML to a cold storage service, with subclasses
 * supplying the connection, XML pieces and cold instance through abstract methods. Process
 * throttles runs per processor, then ValidationsAndPrepare loads, canonicalizes and validates the
 * XML, and InsertDocument either writes a send file through a local cold service or calls the cold
 * web service asynchronously. The asynchronous reply arrives in InsertDocumentCompleted, which
 * maps the returned status to process status updates, log messages or a retry through Enqueue. The
 * fields processor, coldProcessor and connection carry state between these steps, so Process must
 * run first.
 */
using JalvaTec.eForms.Services.wsCold;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processor run from a queue; this.processor is only assigned inside Process, so every other
    /// instance method depends on Process having run on this object.
    /// </summary>
    public abstract class AbstractEntryColdAuthSendProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Cold logger shared by Process, ValidationsAndPrepare and InsertDocument;
        /// InsertDocumentCompleted, Enqueue and Recovery fetch their own logger from the same
        /// source.
        /// </summary>
        protected ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
        /// <summary>
        /// Typed view of _processorVO, assigned in Process and read by every later step for IDs,
        /// XML and retry state.
        /// </summary>
        protected EntryProcessorVO processor;
        /// <summary>
        /// Created anew in Process after validation succeeds, so each send uses a fresh instance
        /// and InsertDocument must not run before it is assigned.
        /// </summary>
        protected ColdProcessorVO coldProcessor;
        /// <summary>
        /// Filled by ValidationsAndPrepare and later read for its id and webServiceAddress in
        /// LogColdDetails and InsertDocument.
        /// </summary>
        protected ColdConnectionVO connection = null;
        protected Oblato.Parser.XmlManipulation xmap = new Oblato.Parser.XmlManipulation();

        public AbstractEntryColdAuthSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        /// <summary>
        /// A null result makes ValidationsAndPrepare log the job id and throw EntryException, which
        /// Recovery turns into an Error process status.
        /// </summary>
        protected abstract ColdConnectionVO GetColdConnection();

        /// <summary>
        /// The result is stored in processor.eAutXml, validated with the document and sent
        /// unchanged with it on both insert paths.
        /// </summary>
        protected abstract String GetAuthorizationXml();

        /// <summary>
        /// Called after processor.eXml has been loaded from the stored process when it was empty,
        /// and its result then replaces processor.eXml.
        /// </summary>
        protected abstract string GetDocumentXml();

        /// <summary>
        /// Called only while processor.XmlData is empty, so a value kept from an earlier run is
        /// reused on retries; an empty result aborts with EntryException.
        /// </summary>
        protected abstract string GetXmlData();

        /// <summary>
        /// Entry point called by the queue manager; it either performs one send attempt or puts
        /// itself back on the queue.
        /// </summary>
        public void Process()
        {
            string eXml;
            string xmlDataClear;
            try
            {
                // The cast throws InvalidCastException unless the processor VO is an
                // EntryProcessorVO.
                this.processor = (EntryProcessorVO)_processorVO;

                // At most one attempt per minute per processor: with LastExecution at 10:00:00, a
                // run at 10:00:40 gives 0.67 minutes and is requeued, while one at 10:01:05
                // proceeds.
                if (DateTime.Now.Subtract(processor.LastExecution).TotalMinutes >= 1)
                {
                    // Stamped before the attempt, so a run that fails or is requeued still counts
                    // toward the one-minute wait.
                    processor.LastExecution = DateTime.Now;

                    // A false result means validation failed and the process was already set to
                    // Error, so nothing is sent.
                    if (!ValidationsAndPrepare(out eXml, out xmlDataClear))
                        return;

                    coldProcessor = new ColdProcessorVO();

                    // Receives the canonical XML strings produced by ValidationsAndPrepare, not
                    // the raw values kept on processor.
                    InsertDocument(eXml, xmlDataClear);
                }
                else
                {
                    // A short pause before requeuing keeps a processor that is not yet due from
                    // cycling through the queue with no delay.
                    Thread.Sleep(10);
                    processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // Database failures are kept on ProcessorData and the processor goes back to the
                // front of the queue to retry instead of failing the process.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in EntryException with the process id, which
                // Recovery recognizes and converts into an Error status.
                string msgError = String.Format("Erro executando processo de inserção de autorização em cold, ProcessID {0}", processor.ProcessID);
                throw new EntryException(msgError, ex);
            }
        }


        protected abstract JalvaTec.eForms.VO.ColdInstance.ColdInstanceVO GetColdInstance();

        /// <summary>
        /// Gathers and checks everything needed for a send, storing results on processor and
        /// returning the canonical document and data XML through the out parameters.
        /// </summary>
        private bool ValidationsAndPrepare(out string eXml, out string xmlDataClear)
        {
            connection = GetColdConnection();

            if (connection == null)
            {
                this.log.ErrorFormat("envio para o COLD não realizado. Não foi possível obter a conexão de saída cold Job {0}", processor.TorrelioJob.id);
                throw new EntryException("Não foi possível obter a conexão de saída cold");
            }

            // When the processor arrived without document XML, the stored process document is
            // loaded so the subclass methods below can build on it.
            if (String.IsNullOrEmpty(processor.eXml))
            {
                NewProcessVO process = processor.ProcessService.GetProcess(processor.ProcessID);
                processor.eXml = process.Document;
            }

            // The authorization XML is fetched before GetDocumentXml, which then replaces
            // processor.eXml with the document to be sent.
            processor.eAutXml = GetAuthorizationXml();

            processor.eXml = GetDocumentXml();

            // Por hora esse log aqui será assim. Se o processo da fórmula for feito novamente, vai ficar errado, visto que vai aparecer o recalculo, quando na verdade é outro processo.
            if (!processor.ReProcess)
                MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.Messages.NoteFormattedBy_ENTRY_FormulaHandler, JalvaTec.eFormsMessages.StatusMessages.Sucesso);

            // Keeps existing XmlData; only a missing value is generated.
            if (String.IsNullOrEmpty(processor.XmlData))
                processor.XmlData = GetXmlData();

            if(String.IsNullOrEmpty(processor.XmlData))
            {
                this.log.ErrorFormat("envio para o COLD não realizado. Não foi possível gerar o xmldata para o processo {0}", processor.ProcessID);
                throw new EntryException("Não foi possível gerar o xmldata para o processo " + processor.ProcessID);
            }

            // Both XMLs are canonicalized before logging and validation, and these canonical
            // forms, not processor.eXml or XmlData, are what get sent.
            eXml = HelperXml.MakeCanonical(processor.eXml);
            xmlDataClear = HelperXml.MakeCanonical(processor.XmlData);

            // Detailed XML dumps go to a separate logger before validation, so rejected documents
            // are also recorded.
            LogColdDetails(eXml, xmlDataClear);

            String error;
            // The validation checks the canonical document, data XML and authorization XML
            // together; on failure error holds the reasons that are logged.
            if (!ColdValidate.IsValid(eXml, xmlDataClear, processor.eAutXml, String.Empty, out error, true))
            {
                var methodInvocationItems = new List<DAOMethodInvocationItem>();
                this.log.ErrorFormat("documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", processor.DocumentKey, error);
                // The Error status and the ImportIsNotAllowed message are collected into one list
                // and applied by a single InvokeDAOMethods call.
                methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                MessagesManager.AddLogMessage(this, Messages.ImportIsNotAllowed, JalvaTec.eFormsMessages.StatusMessages.Erro, methodInvocationItems);
                processor.ProcessService.InvokeDAOMethods(methodInvocationItems);

                return false;
            }


            return true;
        }

        /// <summary>
        /// Chooses between writing a send file through the local cold service and an asynchronous
        /// web service call; only the file path sets the process status here.
        /// </summary>
        protected void InsertDocument(string eXml, string xmlDataClear)
        {



            log.DebugFormat("Iniciando processo de inserção Cold  no processo: {0}", processor.ProcessID);

            if (RegConfig.Instance.ColdUseNewService &&
                !String.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) &&
                (coldProcessor.ColdService.Url.ToLower().IndexOf("localhost") != -1 || coldProcessor.ColdService.Url.ToLower().IndexOf("127.0.0.1") != -1 || RegConfig.Instance.ColdForceLocal) &&
                GetColdInstance() != null)
            {
                // From here on the web service proxy is not used; the file is produced by the cold
                // service obtained from the service factory.
                coldProcessor.ColdService = null;
                JalvaTec.Services.Business.Cold.IColdService coldService = (JalvaTec.Services.Business.Cold.IColdService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Cold);


                string docID;
                // Reloaded so the status update below uses the stored process's ProcessID.
                var process = processor.ProcessService.GetProcess(processor.ProcessID);
                var methodInvocationItems = new List<DAOMethodInvocationItem>();
                try
                {
                    // Usar o caminho deste Cold
                    coldService.WorkPath = GetColdInstance().WorkPath;


                    var file = string.Empty;
                    // docID is received but not used afterwards; success is judged only by whether
                    // the call throws.
                    file = coldService.CreateSendProcessFile(connection.id, processor.eAutXml, eXml, xmlDataClear, string.Empty, out docID, processor.LogDocID, processor.ProcessID, false);

                    log.DebugFormat("Documento: {0} gerado com sucesso para posterior inserção. Processo {1}", file, processor.ProcessID);
                    // On this path a created file already counts as Processed, the same as a
                    // FileCreated reply on the web service path.
                    methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Processed));
                }
                catch (Exception e)
                {
                    log.ErrorFormat("documento: {0} do processo {1} não teve o arquivo criado. Detalhes: {2}", processor.DocumentKey, processor.ProcessID, HelperXml.FormatExceptionMsg(e));
                    methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Error));
                    MessagesManager.AddLogMessage(this, Messages.ImportIsNotAllowed, JalvaTec.eFormsMessages.StatusMessages.Erro, methodInvocationItems);
                }

                // Runs after both success and failure, applying the single status item that was
                // added plus any message item.
                processor.ProcessService.InvokeDAOMethods(methodInvocationItems);
            }
            else
            {
                // The web service address always comes from the outgoing cold connection,
                // replacing whatever URL the service held.
                coldProcessor.ColdService.Url = connection.webServiceAddress;

                // This callback is process-wide in .NET, so it affects every HTTPS call in the
                // application: certificates are accepted only when the policy check reports no
                // errors.
                ServicePointManager.ServerCertificateValidationCallback =
                delegate(object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                     System.Security.Cryptography.X509Certificates.X509Chain chain,
                     System.Net.Security.SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                };

                if (ProxyManager.UseProxy)
                    coldProcessor.ColdService.Proxy = ProxyManager.Proxy;


                // The reply is handled in InsertDocumentCompleted; since coldProcessor is
                // recreated per run, each send wires the handler to a new service object.
                coldProcessor.ColdService.InsertDocumentCompleted += new JalvaTec.eForms.Services.wsCold.InsertDocumentCompletedEventHandler(InsertDocumentCompleted);

                log.DebugFormat("enviando documento: {0} pelo ColdService - processo: {1}", processor.DocumentKey, processor.ProcessID);

                // Returns without waiting; the debug line after it only marks that the request was
                // issued, and the outcome is logged by the completion handler.
                coldProcessor.ColdService.InsertDocumentAsync(eXml, xmlDataClear, string.Empty, processor.eAutXml, connection.id, processor.TorrelioJob.id,
                                                                           processor.LogDocID,
                                                                           processor.ProcessID,
                                                                           false,
                                                                           false);
                log.DebugFormat("documento: {0} enviado - processo: {1}", processor.DocumentKey, processor.ProcessID);
            }

            //Testa se ainda existem itens na pilha, caso exista, desaloca
            // a variável para forçar a execução do garbage colector.
            List<IProcessor> processores = new List<IProcessor>();
            processores.Add(this);
            HelperXml.FreeMemory(processores);

        }

        /// <summary>
        /// Completion handler for the asynchronous insert: turns the reply into status and message
        /// items, retries transient failures, and applies the items in one call at the end.
        /// </summary>
        protected void InsertDocumentCompleted(object sender, InsertDocumentCompletedEventArgs e)
        {
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            string messageErp = string.Empty;
            var methodInvocationItems = new List<DAOMethodInvocationItem>();

            try
            {
                log.DebugFormat("Obtendo retorno da inserção cold, processo {0}", processor.ProcessID);

                // On a failed call, reading Result raises TargetInvocationException, as in the
                // event-based async pattern, which the catch below handles.
                JalvaTec.eForms.Services.wsCold.OperationSummary result = e.Result;
                string msg = "Retorno da inserção cold do processo {0} - Detalhes: {1}";
                string details = Environment.NewLine;
                details += ">> Documento: " + result.DocumentKey;
                details += Environment.NewLine + ">> Status: " + result.Status.ToString();
                details += Environment.NewLine + ">> Insert query: " + result.InsertQuery;

                if (result.Status == JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error)
                {
                    // For an Error reply, each failing field's name and message is appended to the
                    // logged details.
                    foreach (JalvaTec.eForms.Services.wsCold.FieldSummary item in result.DetailList)
                        if (item.Status == JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error)
                            details += item.FieldName + ": " + item.Message;
                }

                log.DebugFormat(msg, processor.ProcessID, details);
                NewProcessVO process = processor.ProcessService.GetProcess(processor.ProcessID);

                switch (result.Status)
                {
                    // FileCreated means the service stored the document for later insertion, so
                    // the process is marked Processed without the colded status.
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.FileCreated:
                        log.DebugFormat("Documento: {0} gerado com sucesso para posterior inserção.", result.DocumentKey);
                        methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Processed));
                        break;

                    // Success also allows the log document to be deleted and moves it to
                    // EntryColded; the message call receives the list that already holds both
                    // status items.
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Success:
                        log.DebugFormat("Documento: {0} inserido com sucesso", result.DocumentKey);
                        methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Processed));
                        methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetAllowDelete, processor.LogDocID, true));
                        MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryColded, Messages.EntryDocumentColdedWithSuccess, JalvaTec.eFormsMessages.StatusMessages.Sucesso, methodInvocationItems); // change status to Colded
                        break;

                    // Retries without adding the error log message; setting LastExecution makes
                    // the next Process call wait at least one minute, and no DAO items are
                    // applied.
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.DataBaseConnectionError:
                        // DAO database error will cause an error status
                        processor.ReProcess = true;

                        log.DebugFormat("Tentando novamente a inserção do documento: {0} do processo {1}",
                            processor.InputFileName, processor.ProcessID);

                        processor.LastExecution = DateTime.Now;
                        processor.QueueManager.Enqueue(this);

                        return;

                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error:
                        // An insert query starting with "ERRO: " is treated as a final rejection:
                        // Error status and ImportIsNotAllowed are applied at once.
                        if (result.InsertQuery.StartsWith("ERRO: "))
                        {
                            log.ErrorFormat("documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", result.DocumentKey, result.InsertQuery);
                            methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Error));
                            MessagesManager.AddLogMessage(this, Messages.ImportIsNotAllowed, JalvaTec.eFormsMessages.StatusMessages.Erro, methodInvocationItems);
                            processor.ProcessService.InvokeDAOMethods(methodInvocationItems);
                            return;
                        }

                        log.DebugFormat("Erro inserindo o documento: {0} do processo {1}",
                            processor.InputFileName, processor.ProcessID);

                        // Collects the field errors into messageErp, which drives both the special
                        // cases below and the error handling after the switch.
                        foreach (JalvaTec.eForms.Services.wsCold.FieldSummary item in result.DetailList)
                            if (item.Status == JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error)
                                messageErp += item.FieldName + ": " + item.Message;

                        // A reply saying the document already exists for this hash code is treated
                        // as a successful cold insert.
                        if (messageErp.IndexOf("Hash Code inválido. O documento já existe.") != -1)
                        {
                            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.EntryColded, Messages.EntryDocumentColdedWithSuccess, JalvaTec.eFormsMessages.StatusMessages.Sucesso, methodInvocationItems); // change status to Colded
                            methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Processed));
                            processor.ProcessService.InvokeDAOMethods(methodInvocationItems);
                            return;
                        }
                        else if (messageErp.IndexOf("ORA-03114") != -1)
                        {
                            Enqueue();
                            return;
                        }
                        // Other Error replies fall through to the messageErp handling after the
                        // switch; with no field errors nothing is added.
                        break;
                }
            }
            catch (WebException ex)
            {
                log.ErrorFormat("WebException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}",
                    processor.InputFileName, processor.ProcessID, HelperXml.FormatExceptionMsg(ex));

                Enqueue();
                return;
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                log.ErrorFormat("TargetInvocationException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}",
                    processor.InputFileName, processor.ProcessID, HelperXml.FormatExceptionMsg(ex));

                // The inner exception is logged separately because it carries the failure raised
                // by the asynchronous call itself.
                log.ErrorFormat("InnerException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}",
                    processor.InputFileName, processor.ProcessID, HelperXml.FormatExceptionMsg(ex.InnerException));

                Enqueue();
                return;
            }

            // Only reached for Error replies whose field errors matched none of the special cases.
            if (messageErp.Length > 0)
            {
                try
                {
                    // A missing layout records ObjectLayoutNotFound and adds no process status
                    // item, unlike the general case below, which also sets Error.
                    if (messageErp.IndexOf("O layout informado não foi cadastrado.") != -1 ||
                        messageErp.IndexOf("O arquivo de layout referente a este documento") != -1)
                    {
                        MessagesManager.AddLogMessage(this, Messages.ObjectLayoutNotFound, StatusMessages.Erro, methodInvocationItems); // change status to Error
                    }
                    else
                    {
                        log.ErrorFormat("Erro no processo de inserção no cold do processo: {0} - documento: {1} - Detalhes: {2}",
                        processor.ProcessID, processor.InputFileName, messageErp);

                        JalvaTec.eFormsMessages.Messages message = JalvaTec.eFormsMessages.Messages.ERPErrorInsertingDocument;
                        MessagesManager.AddLogMessage(this, message, JalvaTec.eFormsMessages.StatusMessages.Erro, methodInvocationItems); // change status to Error
                        methodInvocationItems.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));

                    }
                }
                catch (Exception ex)
                {
                    string msgError = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                    log.Error(msgError, ex);
                }
            }

            // Applies whatever items were collected; for statuses not handled in the switch this
            // list may be empty.
            processor.ProcessService.InvokeDAOMethods(methodInvocationItems);

            //Testa se ainda existem itens na pilha, caso exista, desaloca
            // a variável para forçar a execução do garbage colector.
            List<IProcessor> processores = new List<IProcessor>();
            processores.Add(this);
            HelperXml.FreeMemory(processores);

        }

        /// <summary>
        /// Writes the full document, data XML, authorization XML and the connection and job ids to
        /// a separate detail logger at debug level.
        /// </summary>
        private void LogColdDetails(string eXml, string xmlDataClear)
        {
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdDetails);

            log.DebugFormat("{0}NOTA {1}", Environment.NewLine, eXml);
            log.DebugFormat("{0}XMLDATA {1}", Environment.NewLine, xmlDataClear);
            log.DebugFormat("{0}AUTXML {1}", Environment.NewLine, processor.eAutXml);
            log.DebugFormat("{0}CONEXAO {1} - JOB {2}", Environment.NewLine, connection.id, processor.TorrelioJob.id);
        }

        /// <summary>
        /// Schedules a retry: the error log message is inserted only on the first failure, and
        /// ReProcess then suppresses it on later retries.
        /// </summary>
        protected void Enqueue()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

            if (!processor.ReProcess)
                MessagesManager.InsertLogMessage(this, Messages.ERPErrorInsertingDocument, JalvaTec.eFormsMessages.StatusMessages.Erro);

            log.DebugFormat("Tentando novamente a inserção do documento: {0} do processo {1}",
                    processor.InputFileName, processor.ProcessID);

            processor.ReProcess = true;
            // Resetting LastExecution makes the throttle in Process hold the next attempt for at
            // least one minute.
            processor.LastExecution = DateTime.Now;

            processor.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// Builds a register fragment by plain concatenation, for example ("a", "1") gives
        /// &lt;register&gt;&lt;attribute&gt;a&lt;/attribute&gt;&lt;value&gt;1&lt;/value&gt;&lt;/register&gt;.
        /// </summary>
        protected string GetRegister(string attributeName, string value)
        {
            return "<register>" + "<attribute>" + attributeName + "</attribute>" + "<value>" + value + "</value>" + "</register>";
        }

        /// <summary>
        /// Only EntryException is handled: the failure is logged, an error log message inserted and
        /// the process set to Error; other exceptions are ignored.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                // Reads the VO directly instead of this.processor, so it works with the processor
                // data even when Process did not reach its assignment.
                EntryProcessorVO processor = (EntryProcessorVO)_processorVO;
                ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

                try
                {
                    string messageErp = string.Format("Erro no processo de inserção no cold do processo: {0} - documento: {1} - Detalhes: {2}",
                        processor.ProcessID, processor.InputFileName, ex.Message);

                    log.Error(messageErp, ex);

                    MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.Messages.ERPErrorInsertingDocument, JalvaTec.eFormsMessages.StatusMessages.Erro);

                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception rex)
                {
                    // A failure while recording the error is only logged, so Recovery itself does
                    // not throw from this block.
                    string msgError = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                    log.Error(msgError, rex);
                }
            }
        }

        public virtual string Name
        {
            // Fixed processor name, which subclasses may override.
            get { return "EntryColdAuthSend"; }
        }
    }
}
