/*
 * Pushes a voided or replaced status for one document to the Cold store, trying at most once per
 * minute for each processor. Process reads the shared processor data, picks the status label used
 * in log text, and then either runs UpdateColdDocument or puts the item back on the Cold queue.
 * UpdateColdDocument either writes an update file through the factory-supplied IColdService or
 * calls the Cold web service once AllowUpdate agrees. Database errors reach Process, which puts
 * the item at the head of the queue. Other errors put it at the back. Recovery marks the process
 * as Error.
 */
using JalvaTec.eForms.Services.wsCold;
using JalvaTec.eForms.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.Services.Business.Processor.Impl
{

    /// <summary>
    /// Queue item for one status change, run from the Cold queue; Process must run before the other
    /// members, because it fills the fields they read.
    /// </summary>
    public class ColdUpdateProcessor : AbstractProcessor, IProcessor
    {
        #region Field

        /// <summary>
        /// Typed view of _processorVO, assigned at the start of each Process call.
        /// </summary>
        private ColdUpdateProcessorVO _processor;
        private ColdConnectionVO _connection;
        /// <summary>
        /// Label inserted into every log line; set only in Process.
        /// </summary>
        private string _statusStr;
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ColdLog);

        #endregion

        #region Constructors

        public ColdUpdateProcessor(ProcessorVO processorVO) : base(processorVO) { }
        #endregion


        public void Process()
        {
            try
            {
                // These casts are not inside a catch for their exception type, so a processor of
                // the wrong kind makes Process throw.
                _processor = (ColdUpdateProcessorVO)this._processorVO;
                _connection = (ColdConnectionVO)_processor.OutputConnection;
                _statusStr = _processor.NewStatus == JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Voided ? "Anulado" : "Substituido";

                // Throttle: with LastExecution 30 seconds ago, TotalMinutes is 0.5 and the item is
                // re-queued; after 61 seconds it is 1.02 and the update runs.
                TimeSpan temp = DateTime.Now.Subtract(_processor.LastExecution);
                if (temp.TotalMinutes >= 1)
                {
                    // Stamped before the attempt, so a failed or waiting attempt also counts
                    // toward the next one-minute wait.
                    _processor.LastExecution = DateTime.Now;

                    UpdateColdDocument();
                }
                else
                {
                    // A short pause, so an item that is not yet due does not cycle through the
                    // queue back to back.
                    Thread.Sleep(10);
                    this.Enqueue();
                }
            }
            catch (DataBaseException ex)
            {
                // The database error is stored on ProcessorData, and the item goes to the head of
                // the queue so it is retried ahead of the others.
                this.ProcessorData.DBException = ex;
                this.ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        private void UpdateColdDocument()
        {
            try
            {
                // Any NewStatus other than Voided is sent as Replaced.
                var coldStatus = _processor.NewStatus == JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Voided ?
                    ColdDocumentStatus.Voided :
                    ColdDocumentStatus.Replaced;

                var useNewService = RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) && (_connection.webServiceAddress.ToLower().IndexOf("localhost") != -1
                   || _connection.webServiceAddress.ToLower().IndexOf("127.0.0.1") != -1
                   || RegConfig.Instance.ColdForceLocal) &&
                    _processor.TorrelioJob.ThreadTORRELIOJob.ColdInstance != null;

                if (useNewService)
                {

                    var coldService = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);
                    // WorkPath comes from the job's Cold instance and is set before the file is
                    // created.
                    coldService.WorkPath = _processor.TorrelioJob.ThreadTORRELIOJob.ColdInstance.WorkPath;

                    var updateFile = coldService.CreateUpdateCteFile(_processor.DocumentKey, _processor.ReferencedDocumentKey, _connection.id, ((int)coldStatus), _processor.LogDocID, _processor.ProcessID);

                    // A null or empty file name means nothing was written; the process status
                    // stays unchanged and the item waits for the next throttled pass.
                    if (string.IsNullOrEmpty(updateFile)) 
                    {
                        _log.DebugFormat("Não foi criado arquivo para atualização do Status {0} para o processo {1} - documento - {2}", _statusStr, _processor.ProcessID, _processor.DocumentKey);
                        this.Enqueue();
                        return;
                    }

                    _log.DebugFormat("Arquivo {0} criado para atualização do Status {1} para o processo {2} - documento - {3}", updateFile, _statusStr, _processor.ProcessID, _processor.DocumentKey);
                    // This path marks the process Processed as soon as the file exists. It writes
                    // no log message and no SetAllowDelete, unlike the web-service branch.
                    _processor.ProcessService.SetProcessStatus(_processor.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Processed);
                    
                }
                else
                {
                    ColdWebService coldService = new ColdWebService();
                    coldService.Url = _connection.webServiceAddress;

                    // When AllowUpdate refuses, the else branch re-queues the item without calling
                    // Dispose on the service.
                    if (AllowUpdate(coldService))
                    {
                        _log.DebugFormat("Atualizando status {0} no cold para o processo {1} - documento - {2}", _statusStr, _processor.ProcessID, _processor.DocumentKey);

                        var retStatus = coldService.UpdateStatusCTe(_processor.DocumentKey, _processor.ReferencedDocumentKey, _connection.id, ((int)coldStatus), _processor.LogDocID, _processor.ProcessID);
                        coldService.Dispose();
                        // Collects the log message and the status change so that InvokeDAOMethods
                        // applies them together.
                        List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> dao = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

                        // A reported error ends the process in Error with an error message, and
                        // the item is not re-queued.
                        if (retStatus.Status == OperationStatusEnum.Error)
                        {
                            _log.ErrorFormat("Erro atualizando status de {0} via ColdServiceWeb para o processo {1} - documento - {2}", _statusStr, _processor.ProcessID, _processor.DocumentKey);

                            var message = (_processor.NewStatus == JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Voided ?
                                Messages.COLD_ANULADA_ERROR :
                                Messages.COLD_SUBSTITUIDO_ERROR);

                            MessagesManager.AddLogMessage(this, message, StatusMessages.Erro, dao);
                            dao.Add(new Services.Business.Process.DAOMethodInvocationItem(Services.Business.Process.DAOMethod.SetProcessStatus, _processor.ProcessID, Services.Business.Process.NewProcessStatus.Error));
                        }
                        else
                        {
                            _log.DebugFormat("Status {0} atualizado no cold com sucesso para o processo {1} - documento - {2}", _statusStr, _processor.ProcessID, _processor.DocumentKey);
                            // On success the log document is also flagged as allowed to be
                            // deleted, before the log message and the Processed status.
                            dao.Add(new Services.Business.Process.DAOMethodInvocationItem(Services.Business.Process.DAOMethod.SetAllowDelete, _processor.LogDocID, true));

                            var message = _processor.NewStatus == JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Voided
                                ? Messages.COLD_ANULADA
                                : Messages.COLD_SUBSTITUIDO;

                            MessagesManager.AddLogMessage(this, message, StatusMessages.LOG, dao);
                            dao.Add(new Services.Business.Process.DAOMethodInvocationItem(Services.Business.Process.DAOMethod.SetProcessStatus, _processor.ProcessID, Services.Business.Process.NewProcessStatus.Processed));
                        }
                        _processor.ProcessService.InvokeDAOMethods(dao);
                    }
                    else
                    {
                        this.Enqueue();
                        return;
                    }
                }
            }
            catch (DataBaseException ex)
            {
                // Rethrown so the catch in Process puts the item at the head of the queue.
                _log.ErrorFormat("Erro atualizando status {0} no Cold para o processo {1} - documento - {2} - Detalhes {3}", _statusStr, _processor.ProcessID, _processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, including web-service faults, is logged, and the item is
                // re-queued at the back for a later pass.
                _log.ErrorFormat("Erro atualizando status {0} no cold para o processo {1} - documento - {2} - Detalhes {3}", _statusStr, _processor.ProcessID, _processor.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                this.Enqueue();
            }
        }

        private void Enqueue()
        {
            _processor.QueueManager.ColdQueue.Enqueue(this);
        }

        /// <summary>
        /// Reads the document's current status in the Cold store. A status of -1 always means wait.
        /// A void proceeds only when the status is exactly 100. A replacement proceeds on any
        /// status other than -1, so a status of 0 blocks a void but allows a replacement.
        /// </summary>
        public bool AllowUpdate(ColdWebService coldService)
        {
            int currentStatus = coldService.GetDocumentStatus(_processor.DocumentKey, _connection.id);

            if (currentStatus == -1)
            {
                _log.DebugFormat("Aguardando o processo de inserção do documento no Cold ocorrer para atualizar o status {0} do documento {1} - processo {2}", _statusStr, _processor.DocumentKey, _processor.ProcessID);
                return false;
            }

            if (_processor.NewStatus == JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Voided)
            {
                if (currentStatus == 100)
                    return true;
                else
                {
                    _log.DebugFormat("Aguardando o processo de inserção de autorização do documento no Cold ocorrer para atualizar o status {0} do documento {1} - processo {2}", _statusStr, _processor.DocumentKey, _processor.ProcessID);
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Reached after a failure outside this class's own handling. It logs, inserts the error
        /// message directly rather than in a batch, and sets Error. Failures in these steps are
        /// logged instead of thrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            try
            {
                string msg = String.Format("Erro no processo de atualização do status {0} no cold - processID: {1} - documento: {2} - Detalhes: {3}", _statusStr, _processor.ProcessID, _processor.DocumentKey, ex.Message);
                _log.Error(msg, ex);
                Messages message = _processor.NewStatus == JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Voided ? Messages.COLD_ANULADA_ERROR : Messages.COLD_SUBSTITUIDO_ERROR;
                MessagesManager.InsertLogMessage(this, message, StatusMessages.Erro);
                _processor.ProcessService.SetProcessStatus(_processor.ProcessID, Services.Business.Process.NewProcessStatus.Error);

            }
            catch (Exception ex2)
            {
                var msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", _processor.ProcessID, _processor.DocumentKey);
                _log.Error(msg, ex2);
            }
        }

        public string Name
        {
            get { return "ColdUpdate"; }
        }
    }
}
