/*
 * Moves a document's cancellation into the cold store and records the outcome on the process.
 * Process() throttles each processor to one attempt per five minutes, using `LastExecution`;
 * otherwise it sends the item to the back of the cold queue. InsertCancelDocument() builds the
 * cancellation XML once and caches it in `processor.eXml`, validates it, then either writes a
 * cancel file through the in-memory cold service or calls the cold web service after a status
 * check. It collects status changes into one DAO batch. A `DataBaseException` comes back up to
 * Process(), which puts the item at the front of the queue, and Recovery() marks the process as
 * Error.
 */
using JalvaTec.eForms.Services.wsCold;
using log4net;
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.Services.Util;
using JalvaTec.Validation;
using Oblato.Parser;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Cold;

namespace JalvaTec.Services.Business.Processor.Impl
{
    public class ColdSendCancProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Both fields are assigned at the start of every Process() call from `_processorVO`.
        /// InsertCancelDocument(), AllowCanc() and Recovery() read them, so they depend on
        /// Process() having run first.
        /// </summary>
        private ColdProcessorVO processor;
        private ColdConnectionVO connection;

        public ColdSendCancProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public void Process()
        {
            try
            {
                // These casts throw `InvalidCastException` for other VO types, and only
                // `DataBaseException` is caught here, so that exception reaches the caller.
                processor = (ColdProcessorVO)_processorVO;
                connection = (ColdConnectionVO)processor.OutputConnection;

                // Example: with `LastExecution` at 10:00, a call at 10:04 gives 4 minutes and the
                // item is requeued. A call at 10:05 gives 5, which is at least 5, so the insert
                // runs.
                TimeSpan t = DateTime.Now.Subtract(processor.LastExecution);
                if (t.TotalMinutes >= 5)
                {
                    // The timestamp is set before the insert starts, so even a failed or requeued
                    // attempt waits another five minutes before the next real try.
                    processor.LastExecution = DateTime.Now;
                    InsertCancelDocument();
                }
                else
                {
                    Thread.Sleep(10);
                    Enqueue();
                }
            }
            catch (DataBaseException ex)
            {
               
                // The exception is kept on `ProcessorData`, and the item goes to the front of the
                // queue with `EnqueueOnTop`. Enqueue() would append it at the tail instead.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Enqueue() is the shared "try again later" path: timeouts, unfinished authorizations,
        /// cold errors and unexpected exceptions all end here.
        /// </summary>
        private void Enqueue()
        {
            //Coloca no fim
            processor.QueueManager.ColdQueue.Enqueue(this);
        }

        /// <summary>
        /// The method returns early on timeouts, unsupported XML, filter-job rejections and
        /// already-present cancellations. Only the validation and main insert paths run the
        /// collected DAO batch.
        /// </summary>
        private void InsertCancelDocument()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            NewProcessVO process = processor.ProcessService.GetProcess(processor.ProcessID);
            List<DAOMethodInvocationItem> daoMethods;
            string msg;

            //O XML para inserção no cold somente é montado se não estiver montado.
            try
            {
                // Because of this check, a retried item reuses the XML built on an earlier pass
                // and does not sign it again. If building fails, `eXml` stays empty and the next
                // pass rebuilds it.
                if (string.IsNullOrEmpty(processor.eXml))
                {
                    var xmlManipulation = new XmlManipulation();

                    // Only NF-e and CT-e output connections get a B2B envelope. Any other
                    // connection type sends the stored process document unchanged.
                    if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO ||
                            processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is CteConnectionVO)
                    {
                        var xml = process.Document;
                        var xmlAut = process.AutXml;
                        var eXml = string.Empty;

                        //Cria o xml original de acordo com o retorno da SEFAZ
                        if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
                        {
                            var connNfe = (NfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                            // When the stored document is a cancel/inutilization request, a new
                            // cancellation is built and signed with the job's certificate. It
                            // takes the reason from the document's `xMotivoCanc` and the protocol
                            // from the authorization XML's `nProt`. Otherwise the stored document
                            // is used as it is.
                            if (xml.Contains("nfeCancInut"))
                            {
                                string motivo = xmlManipulation.TagSeek(xml, "xMotivoCanc");
                                string nProt = xmlManipulation.TagSeek(xmlAut, "nProt");
                                xml = HelperXml.CreateXmlCancelNFe(connNfe, processor.DocumentKey, nProt, motivo);
                                xml = HelperXml.SignXML(xml, processor.TorrelioJob.CertName, false, HelperXml.SignXmlCancNFe);
                            }

                            // The envelope combines the cancellation XML with the complete cancel
                            // XML derived from the authorization XML, both using the connection's
                            // `CabCanceling` header.
                            eXml = B2BHelper.GetXmlCancB2B(xml, HelperXml.GetCompleteXmlCancNFe(xmlAut, processor.DocumentKey, connNfe.CabCanceling, true, true), connNfe.CabCanceling);
                        }
                        else
                        {
                            var connCte = (CteConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                            // This mirrors the NF-e branch for CT-e, keyed on `cteCancInut` and
                            // using the CT-e builders and signing routine.
                            if (xml.Contains("cteCancInut"))
                            {
                                string motivo = xmlManipulation.TagSeek(xml, "xMotivoCanc");
                                string nProt = xmlManipulation.TagSeek(xmlAut, "nProt");
                                xml = HelperXml.CreateXmlCancelCTe(connCte, processor.DocumentKey, nProt, motivo);
                                xml = HelperXml.SignXML(xml, processor.TorrelioJob.CertName, false, HelperXml.SignXmlCancCTe);
                            }


                            eXml = B2BHelper.GetXmlCancB2B(xml, HelperXml.GetCompleteXmlCancCTe(xmlAut, processor.DocumentKey, connCte.CabCanceling, true), connCte.CabCanceling);
                        }

                        // Caching here is what lets later retries skip the build and signing step.
                        processor.eXml = eXml;
                    }
                    else
                    {
                        processor.eXml = process.Document;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Signing ran past its time limit. The item is requeued and `eXml` is left unset,
                // so the whole build is retried.
                log.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processor.ProcessID);
                Enqueue();
                return;
            }

            // Status changes are collected here and applied together in one `InvokeDAOMethods`
            // call.
            daoMethods = new List<DAOMethodInvocationItem>();

            // Filter jobs skip validation. A document that fails validation gets Error status and
            // is not requeued.
            if(!(processor.TorrelioJob is TorrelioFilterJobVO) && !ColdValidate.IsValid(processor.eXml, out msg))
            {
                log.ErrorFormat("documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", processor.DocumentKey, msg);
                daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Error));
                MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.ValidationErrorCancellationColdInsertions, JalvaTec.eFormsMessages.StatusMessages.Erro, daoMethods);
                processor.ProcessService.InvokeDAOMethods(daoMethods);
            }
            else
            {
                try
                {
                    log.DebugFormat("Inserindo cancelamento no cold para o processo {0} - documento - {1}", processor.ProcessID, processor.DocumentKey);

                    OperationSummary ret = null;

                    if (RegConfig.Instance.ColdUseNewService //Se usa serviço novo de cold
                        && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) //Se existe configuração de reg para path de arquivos do cold
                        && (processor.ColdService.Url.ToLower().IndexOf("localhost") != -1
                        || processor.ColdService.Url.ToLower().IndexOf("127.0.0.1") != -1
                        || RegConfig.Instance.ColdForceLocal) //Se Conexão do processo é local
                        && processor.TorrelioJob.ThreadTORRELIOJob.ColdInstance != null) //Se existe instância criada em memória do Cold
                    {
                        IColdService coldService = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);
                        coldService.WorkPath = processor.TorrelioJob.ThreadTORRELIOJob.ColdInstance.WorkPath;

                        // An empty returned path maps to Error, and any path maps to
                        // `FileCreated`. In that case the file is left for a later insertion
                        // rather than inserted now.
                        string completeFilePath = coldService.CreateCancelProcessFile(connection.id, processor.eXml, processor.DocumentKey, processor.LogDocID, processor.ProcessID);

                        ret = new OperationSummary()
                        {
                            Status = string.IsNullOrEmpty(completeFilePath) ? OperationStatusEnum.Error : OperationStatusEnum.FileCreated
                        };
                    }
                    else
                    {
                        ColdWebService coldService = new ColdWebService();
                        coldService.Url = connection.webServiceAddress;

                        int docStatus;

                        //Caso seja necessário testar o web service, comentar esse if
                        if (AllowCanc(coldService, processor.eXml, out docStatus))
                        {
                            if (processor.eXml.IndexOf("</cancNFe>") != -1)
                            {
                                ret = coldService.CancelNfe(processor.eXml, connection.id, processor.LogDocID, processor.ProcessID);
                            }
                            else if (processor.eXml.IndexOf("</cancCTe>") != -1)
                            {
                                ret = coldService.CancelCte(processor.eXml, connection.id, processor.LogDocID, processor.ProcessID);
                            }
                            else
                            {
                                log.ErrorFormat("Cancelamento não atualizado no cold para o processo {0} - documento - {1}", processor.ProcessID, processor.DocumentKey);
                                processor.ProcessService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                                return;
                            }
                        }
                        else
                        {
                            // When AllowCanc() refuses, filter jobs are marked Error. Status 101
                            // is logged as already present in cold and marked Error. Any other
                            // status requeues the item to wait for the authorization insert.
                            if (processor.TorrelioJob is TorrelioFilterJobVO)
                            {
                                log.ErrorFormat("Cancelamento não atualizado no cold para o processo {0} - documento - {1}. Autorização não está na base.",
                                             processor.ProcessID, processor.DocumentKey);
                                processor.ProcessService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                                return;
                            }

                            else if (docStatus == 101)
                            {
                                log.ErrorFormat("Cancelamento do documento {0} - processo {1} já está no Cold.", processor.DocumentKey, processor.ProcessID);
                                processor.ProcessService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                                return;
                            }
                            else
                            {
                                log.DebugFormat("Aguardando o processo de inserção de autorização ocorrer para atualizar cancelamento do documento {0} - processo {1}",
                                           processor.DocumentKey, processor.ProcessID);
                                Enqueue();
                                return;
                            }
                        }

                        coldService.Dispose();
                    }

                    // Success marks the process Processed and allows deletion of `LogDocID`. Error
                    // logs `ret.InsertQuery` as the message and requeues without a status change.
                    // `FileCreated` only marks Processed. Any other status adds nothing.
                    switch (ret.Status)
                    {
                        case OperationStatusEnum.Success:
                            {
                                MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.InsertSuccessfulCancellationColdInsertions, JalvaTec.eFormsMessages.StatusMessages.Sucesso, daoMethods);
                                daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Processed));
                                daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetAllowDelete, processor.LogDocID, true));
                                log.DebugFormat("Cancelamento atualizado no cold com sucesso para o processo {0} - documento - {1}", processor.ProcessID, processor.DocumentKey);
                                break;
                            }
                        case OperationStatusEnum.Error:
                            {
                                log.ErrorFormat("Erro inserindo cancelamento no cold para o processo {0} - documento - {1} - Mensagem de Erro: {2}",
                                               processor.ProcessID, processor.DocumentKey, ret.InsertQuery);
                                Enqueue();
                                break;
                            }
                        case OperationStatusEnum.FileCreated:
                            {
                                log.DebugFormat("Arquivo de cancelamento do documento {0} gerado com sucesso para posterior inserção.", processor.DocumentKey);
                                daoMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Processed));
                                break;
                            }
                    }

                    // This runs whatever the switch and the log-message call added to the batch.
                    processor.ProcessService.InvokeDAOMethods(daoMethods);
                }
                catch (DataBaseException ex)
                {
                    log.ErrorFormat("Erro inserindo cancelamento no Cold para o processo {0} - documento - {1} - Detalhes {2}",
                                    processor.ProcessID, processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                    // The exception is rethrown so that Process() catches it, stores it and puts
                    // the item at the front of the queue.
                    throw ex;
                }
                catch (Exception ex)
                {
                    //Caso aconteça algum outro erro, re-insere a tarefa na fila.
                    log.ErrorFormat("Erro inserindo cancelamento no cold para o processo {0} - documento - {1} - Detalhes {2}",
                                   processor.ProcessID, processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                    // Any other failure, including one from the web service calls, sends the item
                    // to the tail. A cached `eXml` is kept for the next attempt.
                    Enqueue();
                }
            }
        }

        /// <summary>
        /// Asks the cold web service for the status of `DocumentKey` under the connection id. Only
        /// 100 allows cancellation. The status is passed back so the caller can tell 101 and other
        /// values apart.
        /// </summary>
        public bool AllowCanc(ColdWebService coldService, string eXml, out int docStatus)
        {
            docStatus = coldService.GetDocumentStatus(processor.DocumentKey, connection.id);

            return (docStatus == 100);
        }

        /// <summary>
        /// Logs the failure, records an error message and sets the process to Error. Any exception
        /// raised while doing so is only logged, so Recovery() itself does not throw.
        /// </summary>
        public void Recovery(Exception ex)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            try
            {
                string message = string.Format("Erro no processo de atualização de cancelamento no cold do processo: {0} - documento: {1} - Detalhes: {2}",
                                               processor.ProcessID, processor.DocumentKey, ex.Message);

                log.Error(message, ex);

                MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.Messages.ErrorInsertCancellationInColdRecoveryProcessor, JalvaTec.eFormsMessages.StatusMessages.Erro);

                processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
            }
            catch (Exception exc)
            {
                string message = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.DocumentKey);
                log.Error(message, exc);
            }
        }

        public string Name
        {
            // This fixed name identifies the processor type.
            get { return "ColdSendCanc"; }
        }
    }
}
