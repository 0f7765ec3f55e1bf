/*
 * Registers document nullifications (inutilizações) with the Cold store as a queued task that
 * reschedules itself. Process waits until at least five minutes have passed since LastExecution,
 * re-enqueueing itself until then, and then calls InsertNullifyDocument. That method first
 * rebuilds processor.eXml: for NFe or CTe output connections it may create and sign a fresh
 * nullification XML and wrap it with the authorization XML. It then either writes a local process
 * file or calls the Cold web service, and applies the resulting status changes as one batch of DAO
 * calls. Database errors push the task to the head of the queue, while most other failures in the
 * sending stage put it back at the tail.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.wsCold;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// The fields processor and connection are set at the start of each Process call, and Enqueue,
    /// InsertNullifyDocument and Recovery read them, so Process must have run first.
    /// </summary>
    public class ColdSendNullifyProcessor : AbstractProcessor, IProcessor
    {
        private ColdProcessorVO processor;
        private ColdConnectionVO connection;

        public ColdSendNullifyProcessor(ProcessorVO processorVO) : base(processorVO) { }

        /// <summary>
        /// Registra as inutilizações no webservice do Cold
        /// </summary>
        public void Process()
        {
            try
            {
                // The casts expect a ColdProcessorVO whose output connection is a
                // ColdConnectionVO; otherwise an InvalidCastException escapes, since only
                // DataBaseException is caught here.
                processor = (ColdProcessorVO)_processorVO;
                connection = (ColdConnectionVO)processor.OutputConnection;

                TimeSpan ts = System.DateTime.Now.Subtract(processor.LastExecution);

                // Example: a LastExecution 3 minutes ago gives TotalMinutes 3, so the task sleeps
                // 10 ms and goes back to the tail of the ColdQueue; at 5 or more it runs.
                if (ts.TotalMinutes >= 5)
                {
                    // The timestamp is updated before the insert, so a failed attempt still starts
                    // a new five-minute wait.
                    processor.LastExecution = System.DateTime.Now;
                    InsertNullifyDocument();
                }
                else
                {
                    Thread.Sleep(10);
                    Enqueue();
                }
            }
            catch (DataBaseException ex)
            {
                // The exception is kept on ProcessorData and the task is placed at the head of the
                // Cold queue, so it is retried before newer items.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Insere na fila de processamento cold
        /// </summary>
        private void Enqueue() {
            processor.QueueManager.ColdQueue.Enqueue(this);
        }

        /// <summary>
        /// Faz a inutilização dos documentos no cold
        /// </summary>
        private void InsertNullifyDocument()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            // processVO supplies the stored Document and AutXml used below, and the ProcessID
            // whose status is changed later.
            NewProcessVO processVO = processor.ProcessService.GetProcess(processor.ProcessID);

            try
            {

                #region [Assinatura do documento]
                // Parsed only to read xMotivoInut; invalid XML throws an exception this try does
                // not catch, so it leaves both this method and Process.
                XDocument xDocLerOsDados = XDocument.Parse(processor.eXml);

                // Only NFe and CTe output connections get the nullification XML rebuilt; any other
                // connection type sends the stored process document unchanged.
                if
                    (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO ||
                     processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is CteConnectionVO
                     )
                {
                    string document = processVO.Document;
                    string autXml = processVO.AutXml;
                    string fullxml = string.Empty;

                    if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
                    {
                        // Inside this block the name connection refers to this local
                        // NfeConnectionVO, not to the ColdConnectionVO field used later for the
                        // Cold call.
                        NfeConnectionVO connection =
                            (NfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                        // A new nullification XML is built and signed only when the stored
                        // document contains the text nfeCancInut; otherwise the stored document is
                        // used as it is.
                        if (document.Contains("nfeCancInut"))
                        {
                            // Substring(28, 9) needs a DocumentKey of at least 37 characters; a
                            // shorter key throws ArgumentOutOfRangeException, which this method
                            // does not catch.
                            string Serie = processor.DocumentKey.Substring(28, 9);
                            string xMotivoInut = xDocLerOsDados.FindElement("xMotivoInut").ValueOrDefault();
                            string Id = HelperXml.GetInutIDNFe(processor.DocumentKey, Serie, Serie);

                            //Cria o xml de inutilizacao
                            document = HelperXml.CreateXmlInutNFe(connection, processor.DocumentKey, Id,
                                xMotivoInut);
                            //Faz a assinatura do xml de inutilizacao
                            document = HelperXml.SignXML(document, processor.TorrelioJob.CertName, false, HelperXml.SignXmlNullifyNFe);
                        }

                        // The document, newly signed or not, is combined with the authorization
                        // XML and the connection's CabNullify into the final XML that replaces
                        // processor.eXml.
                        fullxml = B2BHelper.GetXmlProcNullify(document, autXml, connection.CabNullify);
                    }
                    else
                    {
                        CteConnectionVO connection =
                            (CteConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                        // Same path as the NFe branch, but keyed on the text cteCancInut and
                        // building the CTe nullification XML.
                        if (document.Contains("cteCancInut"))
                        {
                            string Serie = processor.DocumentKey.Substring(28, 9);
                            string xMotivoInut = xDocLerOsDados.FindElement("xMotivoInut").ValueOrDefault();
                            string Id = HelperXml.GetInutIDNFe(processor.DocumentKey, Serie, Serie);

                            //Cria o xml de inutilizacao
                            document = HelperXml.CreateXmlInutCTe(connection, processor.DocumentKey, Id,
                                xMotivoInut);
                            //Faz a assinatura do xml de inutilizacao
                            document = HelperXml.SignXML(document, processor.TorrelioJob.CertName, false, HelperXml.SignXmlNullifyNFe);

                        }
                        fullxml = B2BHelper.GetXmlProcNullify(document, autXml, connection.CabNullify);
                    }

                    processor.eXml = fullxml;
                }
                else
                    processor.eXml = processVO.Document;
                #endregion

            }
            catch (OperationCanceledException)
            {
                log.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}",
                                processor.ProcessID);
                // A signing timeout puts the task back at the tail, to be signed again on a later
                // pass.
                Enqueue();
                // Returning here skips the sending stage, so no process status is changed on this
                // attempt.
                return;
            }

            try
            {
                log.DebugFormat(
                    "Inserindo inutilização no cold para o processo {0} - documento - {1}",
                    processor.ProcessID, processor.DocumentKey);

                // On a first run, not a reprocess, the code looks for earlier processed NFeNullify
                // or NFeCancelOrInut processes on the same LogDocID. Finding one only adds
                // informational messages and does not stop the send.
                if (!processor.ReProcess)
                {
                    List<long> processIds = processor.ProcessService.GetProcessIdList(processor.LogDocID, NewProcessStatus.Processed,
                        ProcessorEnum.NFeNullify,
                        ProcessorEnum.NFeCancelOrInut);

                    if (processIds.Any())
                    {
                        // Only the most recent such process is used: sorting descending picks the
                        // highest process id, and a message is inserted for each of its log
                        // document ids.
                        List<long> logDocIds = processor.LogDocumentService.FindAllLogDocIDsByProcessId(processIds.OrderByDescending(x => x).FirstOrDefault());

                        logDocIds.ForEach(x => MessagesManager.InsertLogMessage(processor.ProcessID, x, Messages.INUTILIZACAO_DOCUMENTO_EXISTE_MENSAGEM_PROCESSADA
                                            , StatusMessages.Informativo, MessageType.Document));
                    }
                }

                // LIST - DAO METHODS
                List<DAOMethodInvocationItem> daoMethods = new List<DAOMethodInvocationItem>();
                // Stays null only on paths that return before the switch; every branch that
                // continues assigns it.
                OperationSummary coldResult = null;

                if (RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) && (processor.ColdService.Url.ToLower().IndexOf("localhost") != -1 || processor.ColdService.Url.ToLower().IndexOf("127.0.0.1") != -1 || RegConfig.Instance.ColdForceLocal) && processor.TorrelioJob.ThreadTORRELIOJob.ColdInstance != null)
                {
                    var coldService = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);
                    // The service is pointed at the work path of the job thread's Cold instance
                    // before the file is created.
                    coldService.WorkPath = processor.TorrelioJob.ThreadTORRELIOJob.ColdInstance.WorkPath;

                    string ret = coldService.CreateInutProcessFile(connection.id, processor.eXml, processor.DocumentKey, processor.LogDocID, processor.ProcessID);

                    coldResult = new OperationSummary();
                    // An empty or null return maps to Success, and any other return maps to
                    // FileCreated.
                    coldResult.Status = (string.IsNullOrEmpty(ret) ? JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Success : JalvaTec.eForms.Services.wsCold.OperationStatusEnum.FileCreated);
                }
                else
                {
                    var coldWebService = new ColdWebService();
                    coldWebService.Url = connection.webServiceAddress;

                    // A status of 101 sets the process to Error and returns without re-enqueueing;
                    // the logged message reports the nullification as already in Cold.
                    int cancelStatus = coldWebService.GetDocumentStatus(processor.DocumentKey, connection.id);
                    if (cancelStatus == 101)
                    {
                        log.ErrorFormat("Inutilização do documento {0} - processo {1} já está no Cold.", processor.DocumentKey, processor.ProcessID);
                        processor.ProcessService.SetProcessStatus(processVO.ProcessID, NewProcessStatus.Error);
                        return;
                    }
                    else
                    {
                        // The call is chosen by the closing tag found in eXml. If neither
                        // </inutNFe> nor </inutCTe> is present, the process is set to Error and
                        // the method returns without a retry.
                        if (processor.eXml.IndexOf("</inutNFe>") != -1)
                        {
                            coldResult = coldWebService.InutCte(processor.eXml, connection.id, processor.LogDocID, processor.ProcessID);
                        }
                        else if (processor.eXml.IndexOf("</inutCTe>") != -1)
                        {
                            coldResult = coldWebService.InutCte(processor.eXml, connection.id, processor.LogDocID, processor.ProcessID);
                        }
                        else
                        {
                            log.ErrorFormat("Inutilização não atualizada no cold para o processo {0} - documento - {1}", processor.ProcessID, processor.DocumentKey);
                            processor.ProcessService.SetProcessStatus(processVO.ProcessID, NewProcessStatus.Error);
                            return;
                        }
                    }
                    coldWebService.Dispose();
                }


                // Success queues the message, the Processed status and SetAllowDelete for the log
                // document. Error logs InsertQuery as the message and re-enqueues without adding
                // DAO calls. FileCreated queues only the Processed status, and any other status
                // adds nothing.
                switch (coldResult.Status)
                {
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Success:
                        MessagesManager.AddLogMessage(this, Messages.InutilizacaoInseridaCold, StatusMessages.Sucesso, daoMethods);

                        daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processVO.ProcessID, NewProcessStatus.Processed }));
                        daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetAllowDelete, new object[] { processor.LogDocID, true }));

                        log.DebugFormat("Inutilização atualizada no cold com sucesso para o processo {0} - documento - {1}",
                            processor.ProcessID,
                            processor.DocumentKey);
                        break;
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.Error:
                        log.ErrorFormat("Erro inserindo inutilização no cold para o processo {0} - documento - {1} - Mensagem de Erro: {2}", processor.ProcessID, processor.DocumentKey, coldResult.InsertQuery);

                        Enqueue();
                        break;
                    case JalvaTec.eForms.Services.wsCold.OperationStatusEnum.FileCreated:
                        log.DebugFormat("Arquivo de inutilização do documento {0} gerado com sucesso para posterior inserção.", processor.DocumentKey);
                        daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processVO.ProcessID, NewProcessStatus.Processed }));
                        break;
                }

                // All queued changes are applied in one call after the switch, even when the list
                // is empty.
                processor.ProcessService.InvokeDAOMethods(daoMethods);
            }
            catch (DataBaseException ex)
            {
                log.ErrorFormat(
                    "Erro inserindo inutilização no Cold para o processo {0} - documento - {1} - Detalhes {2}", processor.ProcessID,
                    processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));

                // Rethrown so that Process stores the exception and puts the task at the head of
                // the queue.
                throw ex;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Erro inserindo inutilização no cold para o processo {0} - documento - {1} - Detalhes {2}", processor.ProcessID,
                    processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));

                // Any other failure in the sending stage, such as an exception from the Cold
                // service call, puts the task back at the tail for another attempt after the
                // five-minute wait.
                Enqueue();
            }
        }

        /// <summary>
        /// Faz a recuperação de um processo que falhou
        /// </summary>
        public void Recovery(Exception ex)
        {
            // Records a failed run: it logs the failure with the exception, inserts an error
            // message and sets the process to Error, reading processor as set by an earlier
            // Process call.
            var log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

            try
            {
                string message =
                    string.Format(
                        "Erro no processo de atualização de cancelamento no cold do processo: {0} - documento: {1} - Detalhes: {2}",
                        processor.ProcessID, processor.DocumentKey, ex.Message);

                log.Error(message,ex);

                MessagesManager.InsertLogMessage(this, Messages.INTERN_COLD_STATUS_NAO_DETERMINADO, StatusMessages.Erro,(string)null);

                processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
            }
            catch (Exception e)
            {
                string message =
                    string.Format(
                        "Erro no processo de recuperação do processo: {0} - documento: {1}",
                        processor.ProcessID, processor.DocumentKey);

                // A failure while recording is logged, not rethrown.
                log.Error(message, e);
            }
        }


        public string Name
        {
            // Fixed identifier returned for this processor type.
            get { return "ColdSendNullify"; }
        }

    }
}
