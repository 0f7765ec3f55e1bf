/*
 * Sends a document's new status, either Voided or a replacement, to the Cold archive for one
 * queued process. Process allows at most one attempt per minute and puts itself back on ColdQueue
 * until then. UpdateColdDocument then takes one of two paths. When the archive is local and the
 * new service is enabled, it writes an update file through the cold helper. Otherwise it calls the
 * Cold web service once AllowUpdate confirms the document is ready. Outcomes are recorded by
 * setting the process to Processed or NotProcessed, and on the web-service path also by a log
 * message. Database errors put the processor at the head of the queue and other errors inside the
 * update put it at the tail, while Recovery handles outright failure without throwing.
 */
using System;
using System.Threading;
using log4net;

using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Cold
{
    public class ColdUpdateProcessor : AbstractProcessor, IColdUpdateProcessor
    {
        /// <summary>
        /// Typed view of ProcessorData that Process sets at the start of each call; it is null
        /// until Process has run, and every other member reads it.
        /// </summary>
        private ColdUpdateProcessorDTO _processor;

        /// <summary>
        /// Output connection cast to ColdConnectionVO; it supplies the web-service address used for
        /// the local test and the call URL, and the Cold connection id sent with each update.
        /// </summary>
        private ColdConnectionVO _connection;

        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger
			(JalvaTec.Util.Log.LogFactory.ColdLog);

        /// <summary>
        /// The pool, the database facade and the cold helper are dereferenced without null checks,
        /// so they must hold instances before Process runs.
        /// </summary>
        private JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services.IServicesPool _pool = null;

        private JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade.IDatabaseAccessFacade
            _databaseAccessFacade = null;

        private JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util.IColdHelper _coldHelper = null;

        /// <summary>
        /// Status text used only in log lines; Process sets it before any logging can happen.
        /// </summary>
        private string _statusStr;
 
        public ColdUpdateProcessor(DTO.ProcessorDTO processor)
            : base(processor)
        {}

        public override void Process()
        {
            try
            {
                // If ProcessorData is not a ColdUpdateProcessorDTO this cast throws
                // InvalidCastException, which escapes Process because only DatabaseException is
                // caught here.
                this._processor = (ColdUpdateProcessorDTO)ProcessorData;
                
                this._connection = (ColdConnectionVO)this._processor.OutputConnection;
                
                // Any status other than Voided is treated as a replacement, both in log text
                // here and in the numeric code sent to the archive.
                this._statusStr = this._processor.NewStatus == LogDocumentStatusEnum.Voided ? "Anulado" : "Substituido";
                
                TimeSpan timeElapsed = DateTime.Now.Subtract(_processor.LastExecution);
                
                // An attempt runs only once a full minute has passed since LastExecution. For
                // example, 40 seconds gives TotalMinutes 0.67 and the processor is queued again,
                // while 75 seconds gives 1.25 and the update runs.
                if (timeElapsed.TotalMinutes >= 1)
                {
                    // LastExecution is stamped before the update, so after a failed or re-enqueued
                    // attempt the next real attempt waits at least another minute.
                    _processor.LastExecution = DateTime.Now;
                    this.UpdateColdDocument();
                }
                else
                {
                    // This short pause slows the cycle in which a processor that is not yet due is
                    // taken off the queue and put straight back at its end.
                    Thread.Sleep(10);
                    Enqueue();
                }
            }
            catch (DatabaseException ex)
            {
                // The exception is kept on the shared DTO and the processor goes to the head of
                // ColdQueue so it is picked first. The one-minute throttle still applies when it
                // comes back.
                ProcessorData.DBException = ex;
                //Database is offline, re-execute when it becames online
                ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        private void UpdateColdDocument()
        {
            // Both loads run outside the try below, so a DatabaseException here goes straight to
            // the catch in Process. logDoc is only used on the web-service path.
            var process = this._databaseAccessFacade.InvokeSingleMethod(() =>
                    this._pool.ProcessService.GetById(this._processor.ProcessID));
            
            LogDocumentVO logDoc = this._databaseAccessFacade.InvokeSingleMethod(() =>
                    this._pool.LogDocumentService.GetById(this._processor.LogDocID));
            
            try
            {
                // The archive expects 128 for a cancellation and 129 for a replacement, matching
                // the Voided check above.
                int newStatus = this._processor.NewStatus == LogDocumentStatusEnum.Voided ? 128 : 129;

                // The local file path needs four things: the new service enabled, a save directory
                // set, a ColdInstance on the executor, and either ColdForceLocal or an address
                // containing localhost or 127.0.0.1. The address is lowercased first, so a host
                // written as LocalHost still matches. ColdForceLocal skips only the address test.
                if (RegistryConfiguration.Instance.ColdUseNewService
                    && !string.IsNullOrEmpty(RegistryConfiguration.Instance.ColdFileSaveDirectory)
                    && (this._connection.WebServiceAddress.ToLower().IndexOf("localhost") != -1 ||
                        this._connection.WebServiceAddress.ToLower().IndexOf("127.0.0.1") != -1 ||
                        RegistryConfiguration.Instance.ColdForceLocal) && ((ExecutorVO)_processor.TorrelioJob.Executor).ColdInstance != null)
                {
                    // WorkPath is state held on the shared helper, and it must be set to this
                    // executor's ColdInstance path before the file is created.
                    _coldHelper.WorkPath = ((ExecutorVO)_processor.TorrelioJob.Executor).ColdInstance.WorkPath;

                    string newFile =
                        _coldHelper.CreateUpdateCteFile(
                                            _processor.DocumentKey, 
                                            _processor.ReferencedDocumentKey,
                                            _connection.Id, 
                                            newStatus, 
                                            _processor.LogDocID, 
                                            _processor.ProcessID);

                    // A null or empty name means no update file was written. The process status is
                    // left as it was and the processor is queued again to retry.
                    if (string.IsNullOrEmpty(newFile))
                    {
                        _log.DebugFormat(
                            "Não foi criado arquivo para atualização do Status {0} para o processo {1} - documento - {2}",
                            this._statusStr, _processor.ProcessID, _processor.DocumentKey);
                        
                        Enqueue();
                    }
                    else
                    {
                        this._log.DebugFormat(
                            "Arquivo {0} criado para atualização do Status {1} para o processo {2} - documento - {3}", 
                            newFile,
                            this._statusStr,
                            _processor.ProcessID,
                            _processor.DocumentKey);
                        
                        // On this path, success is recorded only by marking the process Processed.
                        // UpdateById writes just the ProcessStatus property, and there is no log
                        // message or SetAllowDelete call.
                        process.ProcessStatus = ProcessStatusEnum.Processed;
                        this._databaseAccessFacade.InvokeSingleMethod(() =>
                                this._pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
                    }
                }
                else
                {
                    JalvaTec.eForms.New.Core.Business.WSColdWebService.ColdWebService wsColdService =
                        new JalvaTec.eForms.New.Core.Business.WSColdWebService.ColdWebService();
                    
                    wsColdService.Url = this._connection.WebServiceAddress;
                
                    // AllowUpdate reads from the database, so a DatabaseException there is
                    // rethrown to Process like any other.
                    if (AllowUpdate())
                    {
                        _log.DebugFormat("Atualizando status {0} no cold para o processo {1} - documento - {2}", 
                            this._statusStr, _processor.ProcessID, _processor.DocumentKey);

                        // If this call throws, the general catch below logs it and puts the
                        // processor back on the queue, so the web call is tried again later.
                        JalvaTec.eForms.New.Core.Business.WSColdWebService.OperationSummary returnStatus =
                        wsColdService.UpdateStatusCTe(
                            this._processor.DocumentKey,
                            this._processor.ReferencedDocumentKey,
                            (int) this._connection.Id,
                            newStatus,
                            this._processor.LogDocID,
                            this._processor.ProcessID);

                        wsColdService.Dispose();

                        // Work added to this manager is only queued as lambdas. None of it touches
                        // the database until InvokeTransactionMethods runs at the end.
                        ITransactionMethodsManager _managerTransaction = (ITransactionMethodsManager)
                            JalvaTec.eForms.New.SpringFactory.SpringContextManager.Instance.GetObject(
                            "TransactionMethodsManager");

                        // Only an Error reply counts as a failure; any other returned status takes
                        // the success branch.
                        if (returnStatus.Status == JalvaTec.eForms.New.Core.Business.WSColdWebService.OperationStatusEnum.Error)
                        {
                            _log.ErrorFormat("Erro atualizando status de {0} via ColdServiceWeb para o processo {1} - documento - {2}",
                                this._statusStr, _processor.ProcessID, _processor.DocumentKey);

                            JalvaTec.eFormsMessages.Messages message =
                                this._processor.NewStatus == LogDocumentStatusEnum.Voided
                                    ? JalvaTec.eFormsMessages.Messages.ErroAtualizandoStatusAnuladoCold
                                    : JalvaTec.eFormsMessages.Messages.ErroAtualizandoStatusSubstituidoCold;

                            _managerTransaction.AddMethod(() => this._pool.LogDocumentMessageService.InsertLogMessage(
                                process,
                                logDoc,
                                MessageKindEnum.Geral,
                                StatusMessages.Erro,
                                (int) message));
                            
                            // On an error reply, the process is set back to NotProcessed, not Processed, so
                            // the whole flow is scheduled again.
                            _managerTransaction.AddMethod(() => this._pool.ProcessService.SetProcessStatus(process.Id, ProcessStatusEnum.NotProcessed));
                        }
                        else
                        {
                            this._log.DebugFormat("Status {0} atualizado no cold com sucesso para o processo {1} - documento - {2}",
                                this._statusStr, _processor.ProcessID, _processor.DocumentKey);

                            // On success three things are queued: the log document is allowed to
                            // be deleted, the Voided or replacement success message is recorded,
                            // and the process is set to Processed.
                            _managerTransaction.AddMethod(
                                () => this._pool.LogDocumentService.SetAllowDelete(this._processor.LogDocID, true));

                            JalvaTec.eFormsMessages.Messages message =
                                this._processor.NewStatus == LogDocumentStatusEnum.Voided
                                    ? JalvaTec.eFormsMessages.Messages.StatusAnuladoAtualizadoCold
                                    : JalvaTec.eFormsMessages.Messages.StatusSubstituidoAtualizadoCold;

                            _managerTransaction.AddMethod(() => this._pool.LogDocumentMessageService.InsertLogMessage(
                                process,
                                logDoc,
                                MessageKindEnum.Geral,
                                StatusMessages.Sucesso,
                                (int) message));

                            _managerTransaction.AddMethod(
                                () => this._pool.ProcessService.SetProcessStatus(_processor.ProcessID, ProcessStatusEnum.Processed));
                        }

                        // All queued methods are handed over in this single call, with
                        // FlushMode.Auto. The lambdas capture process, logDoc and _processor from
                        // this method.
                        this._databaseAccessFacade.InvokeTransactionMethods(_managerTransaction, NHibernate.FlushMode.Auto);
                    }
                    else
                    {
                        // The document is not ready in Cold yet, so nothing is written. The
                        // processor goes back to the end of the queue and waits for its next due
                        // attempt.
                        this.Enqueue();
                        return;
                    }
                }
            }
            catch (DatabaseException dbEx)
            {
                // The error is logged and rethrown so that the catch in Process puts the processor
                // at the head of the queue.
                _log.ErrorFormat("Erro atualizando status {0} no Cold para o processo {1} - documento - {2} - Detalhes {3}",
                    this._statusStr, _processor.ProcessID, _processor.DocumentKey, ExceptionHelper.FormatExceptionMsg(dbEx));
                
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a web-service or file error, is logged. The processor
                // then goes to the back of the queue with no status change.
                _log.ErrorFormat("Erro atualizando status {0} no cold para o processo {1} - documento - {2} - Detalhes {3}",
                    this._statusStr, _processor.ProcessID, _processor.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));

                this.Enqueue();
            }
        }

        private void Enqueue()
        {
            this._processor.QueueManager.ColdQueue.Enqueue(this);
        }

        /// <summary>
        /// Looks up the log document by the job id and the document key, not by LogDocID. A status
        /// of -1 is logged as the document still waiting to be inserted into Cold, and returns
        /// false. For Voided, only status 100 returns true. For any other new status, every value
        /// except -1 does. For example, status 100 with Voided returns true, 50 with Voided returns
        /// false, and 50 with a replacement returns true.
        /// </summary>
        public bool AllowUpdate()
        {
            LogDocumentVO logDocument = this._databaseAccessFacade.InvokeSingleMethod(() => 
                this._pool.LogDocumentService.FindLogDocumentByKey(
                        this._processor.TorrelioJob.Id, 
                        this._processor.DocumentKey));

            if (logDocument.DocumentStatus == -1)
            {
                this._log.DebugFormat(
                    "Aguardando o processo de inserção do documento no Cold ocorrer para atualizar o status {0} do documento {1} - processo {2}",
                    this._statusStr, this._processor.DocumentKey, this._processor.ProcessID);
                
                return false;
            }
            else if (this._processor.NewStatus == LogDocumentStatusEnum.Voided)
            {
                if (logDocument.DocumentStatus == 100)
                    return true;
                else
                {
                    this._log.DebugFormat(
                        "Aguardando o processo de inserção de autorização do documento no Cold ocorrer para atualizar o status {0} do documento {1} - processo {2}",
                        this._statusStr, this._processor.DocumentKey, this._processor.ProcessID);

                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Used when processing fails outright. It records a failure message and sets the process
        /// to NotProcessed. Any error raised here is only logged, so recovery never throws.
        /// </summary>
        public void Recovery(Exception ex)
        {
            try
            {
                string logMessage = string.Format(
                    "Erro no processo de atualização do status {0} no cold - processID: {1} - documento: {2} - Detalhes: {3}",
                    this._statusStr, this._processor.ProcessID, this._processor.DocumentKey, ex.Message);
                
                this._log.Error(logMessage, ex);

                JalvaTec.eFormsMessages.Messages message =
                    this._processor.NewStatus == LogDocumentStatusEnum.Voided
                        ? JalvaTec.eFormsMessages.Messages.ErroAtualizandoStatusAnuladoCold
                        : JalvaTec.eFormsMessages.Messages.ErroAtualizandoStatusSubstituidoCold;

                // Each step is a separate database call. If the status update fails after the
                // message insert, the message stays and the catch below only logs the failure.
                var process = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessService.GetById(_processor.ProcessID));

                var logDoc = _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentService.GetById(_processor.LogDocID));


                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(
                     process,
                     logDoc,
                     MessageKindEnum.Geral,
                     StatusMessages.Erro,
                     (int)message));

                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(
                     process.Id,
                     ProcessStatusEnum.NotProcessed));
            }
            catch (Exception exception)
            {
                string logMessage = string.Format(
                    "Erro no processo de recuperação do processo: {0} - documento: {1}",
                    this._processor.ProcessID, this._processor.DocumentKey);
                this._log.Error(logMessage, exception);
            }
        }

        /// <summary>
        /// Fixed identifier of this processor kind.
        /// </summary>
        public string Name
        {
            get { return "ColdUpdate"; }
        }
    }
}
