/*
 * Sends the cancellation XML of one entry process to the Cold store, running at most once every
 * five minutes for each processor record. Process checks the time since the last run and either
 * calls InsertCancelDocument or puts this processor back on its queue. InsertCancelDocument picks
 * the Cold connection from the NFe or CTe job settings and validates the XML. It then writes a
 * cancel file through the local Cold service, or calls the Cold web service once AllowCanc reports
 * the document is waiting there. Status changes are gathered as DAO calls and run in one batch;
 * Recovery marks the process as Error after an EntryException.
 */
using JalvaTec.eForms.Services.wsCold;
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using Newtonsoft.Json.Linq;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Business.Cold;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util.Log;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Queued processor whose processor, connection, _entryJob and _isNFe fields are filled by
    /// InsertCancelDocument and then read by AllowCanc and Recovery.
    /// </summary>
    public class EntryColdCancSendProcessor : AbstractProcessor, IProcessor
    {
        #region Atributos

        /// <summary>
        /// Log4net dedicado ao submódulo Cold.
        /// </summary>
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

        /// <summary>
        /// Job responsável pela entrada de NFEs.
        /// </summary>
        private TorrelioEntryJobVO _entryJob = null;

        /// <summary>
        /// pega o procesós executado na thread
        /// </summary>
        private EntryProcessorVO processor;

        /// <summary>
        /// conexão cold onde será feita a operação
        /// </summary>
        private ColdConnectionVO connection;
        
        /// <summary>
        /// To identify what type of document will be processed
        /// </summary>
        private bool _isNFe = false;

        #endregion

        /// <summary>
        /// Construtor 
        /// </summary>
        public EntryColdCancSendProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        /// <summary>
        /// Esse é o método do processador que é chamado no Execute da thread, vai ser invocado para processar cada processador de insert
        /// </summary>
        public void Process()
        {
            try
            {
                processor = (EntryProcessorVO)_processorVO;

                // Measures the time since the last run to throttle this processor. For example,
                // LastExecution 3 minutes ago gives TotalMinutes 3, below 5, so the else branch
                // requeues without doing any work.
                TimeSpan timeSpan = DateTime.Now.Subtract(processor.LastExecution);

                if (timeSpan.TotalMinutes >= 5)
                {
                    // The timestamp is set before the insert runs, so a run that fails or requeues
                    // itself still waits another five minutes before the next attempt.
                    processor.LastExecution = DateTime.Now;
                    InsertCancelDocument();
                }
                else
                {
                    // The 10 ms pause slows the loop of dequeue, check and re-enqueue while the
                    // five minutes have not yet passed.
                    Thread.Sleep(10);
                    processor.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException ex)
            {
                // A DataBaseException, including the one rethrown by InsertCancelDocument, is
                // stored on ProcessorData, and the processor goes to the top of the queue so it is
                // retried first.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in EntryException, the only exception type that
                // Recovery acts on.
                string exceptionMessage = string.Format("Erro executando processo de atualização do cancelamento em cold, ProcessID {0}", processor.ProcessID);
                throw new EntryException(exceptionMessage, ex);
            }
        }

        /// <summary>
        /// Reenfileira o processador
        /// </summary>
        private void Enqueue()
        {
            processor.QueueManager.Enqueue(this);
        }

        private void InsertCancelDocument()
        {
            log.DebugFormat("Iniciando processo de inserção Cold  no processo: {0}", processor.ProcessID);

            // Only keys starting with "NFe" use the NFe job settings; every other key is treated
            // as CTe, and the job is cast to TorrelioEntryCTeJobVO.
            _isNFe = processor.DocumentKey.StartsWith("NFe");
            _entryJob = (TorrelioEntryJobVO)processor.TorrelioJob;

            // The connection ID comes from the XMLConfig of the job type chosen above, and the
            // result is kept in the connection field that AllowCanc reads.
            connection = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(_isNFe ? ((TorrelioEntryNFeJobVO)_entryJob).XMLConfig.NFeColdConnectionID : ((TorrelioEntryCTeJobVO)_entryJob).XMLConfig.CTeColdConnectionID);

            if (connection == null)
            {
                // With no connection, the EntryException thrown below passes through Process's
                // general catch and ends in Recovery, which sets the process to Error.
                log.ErrorFormat("envio para o COLD não realizado. Não foi possível obter a conexão de saída cold Job {0}", _entryJob.id);
                throw new EntryException("Não foi possível obter a conexão de saída cold");
            }

            // The stored process is loaded first because its ProcessID is used in every status
            // update below, and its Document supplies the XML when processor.eXml is empty.
            NewProcessVO newProcess = processor.ProcessService.GetProcess(processor.ProcessID);

            //aqui sempre terá a eXml pois se o doc não for autorizado ele atualizará o cancelamento quando ela for inserida no depósito, se não ele faz por autorizada 
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = newProcess.Document;

            // Collects the DAO calls so that the status change and the log message are written
            // together by one InvokeDAOMethods call.
            List<DAOMethodInvocationItem> _daoInvocation = new List<DAOMethodInvocationItem>();

            // valida se documento possui campos obrigatorios
            string messageNotValid;
            // If required fields are missing, the process is set to Error with a log message and
            // is not requeued.
            if (!ColdValidate.IsValid(processor.eXml, out messageNotValid))
            {
                log.ErrorFormat("documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", processor.DocumentKey, messageNotValid);

                _daoInvocation.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                                    new object[] { newProcess.ProcessID, NewProcessStatus.Error }));

                //Salvo log de erro de colunas da lot nfe
                MessagesManager.AddLogMessage(this, Messages.ColdInvalidCollumnsNFe, StatusMessages.Erro, _daoInvocation);

                processor.ProcessService.InvokeDAOMethods(_daoInvocation);
            }
            else
            {

                try
                {
                    log.DebugFormat("Inserindo cancelamento no cold para o processo {0} - documento - {1}", processor.ProcessID, processor.DocumentKey);

                    OperationSummary ret = null;

                    //Verifica se o Cold deve usar o serviço ou o componente
                    if (RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) && (connection.webServiceAddress.ToLower().IndexOf("localhost") != -1 || connection.webServiceAddress.ToLower().IndexOf("127.0.0.1") != -1 || RegConfig.Instance.ColdForceLocal) && ((ThreadTORRELIOJobVO)_entryJob.EntryExecutor).ColdInstance != null)
                    {
                        IColdService coldService = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);

                        coldService.WorkPath = ((ThreadTORRELIOJobVO)_entryJob.EntryExecutor).ColdInstance.WorkPath;

                        // An empty returned path means no cancel file was written; it becomes
                        // Error status, and the switch below requeues the processor.
                        string returnPath = coldService.CreateCancelProcessFile(connection.id, processor.eXml, processor.DocumentKey, processor.LogDocID, processor.ProcessID);

                        ret = new OperationSummary();

                        if (String.IsNullOrEmpty(returnPath))
                            ret.Status = OperationStatusEnum.Error;
                        else 
                            ret.Status = OperationStatusEnum.FileCreated;
                    }
                    else 
                    {
                        ColdWebService coldService = new ColdWebService();
                        coldService.Url = connection.webServiceAddress;

                        int docStatus;

                        // The web service cancel is attempted only when AllowCanc sees status 100.
                        // Any other value is passed out through docStatus and handled in the else
                        // branch.
                        if (AllowCanc(coldService, processor.eXml, out docStatus))
                        {
                            // The closing tag of the XML picks NFe or CTe cancellation. With
                            // neither tag, the process is set to Error directly and the method
                            // returns before the DAO batch.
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
                                processor.ProcessService.SetProcessStatus(newProcess.ProcessID, NewProcessStatus.Error);
                                return;
                            }
                            coldService.Dispose();
                        }
                        else
                        {
                            // Status 101 is logged as the cancellation already being in Cold, and
                            // the process is ended with Error. Any other status means the document
                            // has not yet been inserted, so the processor requeues and waits.
                            if (docStatus == 101)
                            {
                                log.ErrorFormat("Cancelamento do documento {0} - processo {1} já está no Cold.", processor.DocumentKey, processor.ProcessID);
                                processor.ProcessService.SetProcessStatus(newProcess.ProcessID, NewProcessStatus.Error);
                                return;
                            }
                            else
                            {
                                log.DebugFormat("Aguardando o processo de inserção de autorização ocorrer para atualizar cancelamento do documento {0} - processo {1}", processor.DocumentKey, processor.ProcessID);
                                Enqueue();
                                return;
                            }
                        }
                    }

                    // Success queues a success message, Processed status and SetAllowDelete for
                    // the LogDocID. FileCreated queues only Processed. Error adds nothing and
                    // requeues.
                    switch (ret.Status)
                    {
                        case OperationStatusEnum.Success:
                            //Salvo log de sucesso do processamento do arquivo lot só ( não salvo de tudo o que for nota, processos )
                            MessagesManager.AddLogMessage(this, Messages.ColdInsertProcessed, StatusMessages.Sucesso, _daoInvocation);

                            _daoInvocation.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                                                           new object[] { newProcess.ProcessID, NewProcessStatus.Processed }));

                            _daoInvocation.Add(new DAOMethodInvocationItem(DAOMethod.SetAllowDelete,
                                                                           new object[] { processor.LogDocID, true }));

                            log.DebugFormat("Cancelamento atualizado no cold com sucesso para o processo {0} - documento - {1}", processor.ProcessID, processor.DocumentKey);

                            break;
                        case OperationStatusEnum.Error:
                            // The error text from Cold is read from ret.InsertQuery.
                            log.ErrorFormat("Erro inserindo cancelamento no cold para o processo {0} - documento - {1} - Mensagem de Erro: {2}", processor.ProcessID, processor.DocumentKey, ret.InsertQuery);
                            Enqueue();
                            break;
                        case OperationStatusEnum.FileCreated:
                            log.DebugFormat("Arquivo de cancelamento do documento {0} gerado com sucesso para posterior inserção.", processor.DocumentKey);

                            _daoInvocation.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { newProcess.ProcessID, NewProcessStatus.Processed }));

                            break;
                    }

                    // Runs the gathered DAO calls. After an Error status the list is empty, so
                    // this call writes nothing.
                    processor.ProcessService.InvokeDAOMethods(_daoInvocation);
                }
                catch (DataBaseException cEx)
                {
                    log.ErrorFormat("Erro inserindo cancelamento no Cold para o processo {0} - documento - {1} - Detalhes {2}", processor.ProcessID, processor.DocumentKey, HelperXml.FormatExceptionMsg(cEx));
                    // Rethrown so that Process's DataBaseException handler puts the processor on
                    // top of the queue.
                    throw cEx;
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Erro inserindo cancelamento no cold para o processo {0} - documento - {1} - Detalhes {2}", processor.ProcessID, processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                    // Any other failure from Cold is only logged and requeued; it does not reach
                    // Recovery, so the process status is left unchanged.
                    Enqueue();
                }
            }
        }

        /// <summary>
        /// Asks Cold for the document's status using the processor and connection fields, so
        /// InsertCancelDocument must set them first. Returns true only for 100, and hands the raw
        /// status back so the caller can tell 101 apart from other values.
        /// </summary>
        public bool AllowCanc(ColdWebService coldService, string eXml, out int docStatus)
        {
            // get doc status (see if it is already available on cold or not)
            docStatus = coldService.GetDocumentStatus(processor.DocumentKey, connection.id);

            // if it is available awaiting, it will continue
            return docStatus == 100;
        }

        #region IProcessor

        /// <summary>
        /// Executa Recuperação do processador de Insert
        /// </summary>
        public void Recovery(Exception ex)
        {
            // Só faz a recuperação do processador do tipo EntryException
            if(ex is EntryException)
            {
                // Uses the same Cold logger that the log field holds.
                ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
                try
                {
                    string messageError = string.Format("Erro no processo de atualização de cancelamento no cold do processo: {0} - documento: {1} - Detalhes: {2}", processor.ProcessID, processor.DocumentKey, ex.Message);
                    log.Error(messageError, ex);

                    // Writes the UnprocessedColdCancel message directly, passing no DAO list.
                    MessagesManager.InsertLogMessage(this, Messages.UnprocessedColdCancel, StatusMessages.Erro, null);

                    // After recovery the process stays in Error and is not requeued.
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception exRecovery)
                {
                    // A failure during recovery is only logged, so Recovery itself never throws.
                    string messageError = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.DocumentKey);
                    log.Error(messageError, exRecovery);
                }
            }
        }

        public string Name
        {
            // Fixed name that identifies this processor type.
            get { return "EntryColdCancSend"; }
        }

        #endregion
    }   
}
