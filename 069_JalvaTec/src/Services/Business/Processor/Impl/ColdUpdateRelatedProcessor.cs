/*
 * Records in the Cold store the link between a document and its related document, trying at most
 * once every five minutes per processor. Process checks the throttle. UpdateColdRelatedDocument
 * finds the related log document and its key, then picks a Cold instance from the job. It then
 * writes an update file through IColdService, or calls the Cold web service once AllowUpdate finds
 * both documents. Retries, database-error handling and outcome recording follow the same pattern
 * as the status update: re-queue while waiting, a batched message plus status at the end, and
 * Error from Recovery.
 */
using JalvaTec.eForms.Services.wsCold;
using JalvaTec.eForms.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO;

using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.TorrelioJob;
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
    /// Queue item that links one document to its related one; Process must run first, because it
    /// sets _connection.
    /// </summary>
    public class ColdUpdateRelatedProcessor : AbstractProcessor, IProcessor
    {
        #region Field

        /// <summary>
        /// Set at the start of each Process call from the processor's output connection.
        /// </summary>
        private ColdConnectionVO _connection;
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ColdLog);

        #endregion

        #region Constructors

        public ColdUpdateRelatedProcessor(ProcessorVO processorVO) : base(processorVO) { }
        #endregion


        public void Process()
        {
            try
            {
                _connection = (ColdConnectionVO)_processorVO.OutputConnection;
                // Five-minute throttle: with LastExecution four minutes ago, TotalMinutes is 4 and
                // the item is re-queued; at 5 or more, the update runs.
                TimeSpan temp = DateTime.Now.Subtract(_processorVO.LastExecution);
                if (temp.TotalMinutes >= 5)
                {
                    // Stamped before the attempt, so each retry below waits another five minutes.
                    _processorVO.LastExecution = DateTime.Now;
                    UpdateColdRelatedDocument();
                }
                else
                {
                    // A brief pause before re-queuing, so an item that is not yet due does not
                    // cycle through the queue back to back.
                    Thread.Sleep(10);
                    this.Enqueue();
                }
            }
            catch (DataBaseException ex)
            {
                // The database error is recorded, and the item goes to the head of the Cold queue
                // for an early retry.
                this.ProcessorData.DBException = ex;
                this.ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        private void Enqueue()
        {
            _processorVO.QueueManager.ColdQueue.Enqueue(this);
        }

        private void UpdateColdRelatedDocument()
        {
            try
            {
                // An id below 1 means no related log document exists yet; the item is re-queued
                // without any status change.
                long relatedDocID = _processorVO.LogDocumentService.FindRelatedLogDocId(_processorVO.LogDocID);
                if (relatedDocID < 1)
                {
                    this.Enqueue();
                    return;
                }

                // documentKey is the related document's key; _processorVO.DocumentKey stays the
                // key of this processor's own document.
                LogDocument.LogDocumentVO logDocVO = _processorVO.LogDocumentService.FindLogDocumentById(relatedDocID);

                string documentKey = logDocVO.DocumentKey;
                JalvaTec.eForms.VO.ColdInstance.ColdInstanceVO coldInstance = null;

                // The Cold instance comes from the job thread when there is one, otherwise from
                // the events executor of an NFe job. If neither exists it stays null, which rules
                // out the file-based path.
                if (_processorVO.TorrelioJob.ThreadTORRELIOJob != null)
                    coldInstance = _processorVO.TorrelioJob.ThreadTORRELIOJob.ColdInstance;
                else if (_processorVO.TorrelioJob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)_processorVO.TorrelioJob).EventsExecutor != null)
                    coldInstance = ((TorrelioNfeJobVO)_processorVO.TorrelioJob).EventsExecutor.ColdInstance;

                // Same gate as the status update: the new-service flag, a save directory, a local
                // or forced-local address, and a Cold instance must all be present.
                var useNewService = RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) 
                    && (_connection.webServiceAddress.ToLower().IndexOf("localhost") != -1
                   || _connection.webServiceAddress.ToLower().IndexOf("127.0.0.1") != -1
                   || RegConfig.Instance.ColdForceLocal) && coldInstance != null;
                   
                if (useNewService)
                {
                    var coldService = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);
                    // The instance's WorkPath must be set on the service before the file is
                    // created.
                    coldService.WorkPath = coldInstance.WorkPath;

                    // Argument order is own key, then related key, then connection id, log
                    // document id and process id.
                    var updateFile = coldService.CreateUpdateRelatedFile(_processorVO.DocumentKey , documentKey, _connection.id, _processorVO.LogDocID, _processorVO.ProcessID);
                    // An empty result means no file was written; the item is retried after the
                    // next throttle interval.
                    if (string.IsNullOrEmpty(updateFile))
                    {
                        _log.DebugFormat("Não foi criado arquivo para atualização de relacionamento para o processo {0} - documento - {1}", _processorVO.ProcessID, _processorVO.DocumentKey);
                        this.Enqueue();
                        return;
                    }

                    _log.DebugFormat("Arquivo {0} criado para atualização de relacionamento Cold para o processo {1} - documento - {2}", updateFile , _processorVO.ProcessID, _processorVO.DocumentKey);
                    // The file-based path marks the process Processed once the file exists, with
                    // no log message.
                    _processorVO.ProcessService.SetProcessStatus(_processorVO.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Processed);
                    
                }
                else
                {

                    ColdWebService coldService = new ColdWebService();
                    coldService.Url = _connection.webServiceAddress;

                    // Both documents must already exist in the Cold store; otherwise the item is
                    // re-queued.
                    if (AllowUpdate(coldService, documentKey))
                    {
                        _log.DebugFormat("Atualizando relacionamento no cold para o processo {0} - documento - {1}", _processorVO.ProcessID, _processorVO.DocumentKey);

                        var retStatus = coldService.UpdateRelatedDocument(_processorVO.DocumentKey, documentKey, _connection.id, _processorVO.LogDocID, _processorVO.ProcessID);
                        coldService.Dispose();
                        // Batches the log message and the status change for one InvokeDAOMethods
                        // call.
                        List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> dao = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

                        // An error result ends the process in Error and does not re-queue it.
                        if (retStatus.Status == OperationStatusEnum.Error)
                        {
                            _log.ErrorFormat("Erro atualizando relacionamento via ColdServiceWeb para o processo {0} - documento - {1}", _processorVO.ProcessID, _processorVO.DocumentKey);
                            MessagesManager.AddLogMessage(this, Messages.COLD_UPDATE_RELATED_ERROR, StatusMessages.Erro, dao);
                            dao.Add(new Services.Business.Process.DAOMethodInvocationItem(Services.Business.Process.DAOMethod.SetProcessStatus, _processorVO.ProcessID, Services.Business.Process.NewProcessStatus.Error));
                        }
                        else
                        {
                            _log.DebugFormat("Relacionamento atualizado no cold com sucesso para o processo {0} - documento - {1}", _processorVO.ProcessID, _processorVO.DocumentKey);

                            // Success writes a log message and Processed. Unlike the status
                            // update, it does not flag the log document as deletable.
                            MessagesManager.AddLogMessage(this, Messages.COLD_UPDATE_RELATED, StatusMessages.LOG, dao);
                            dao.Add(new Services.Business.Process.DAOMethodInvocationItem(Services.Business.Process.DAOMethod.SetProcessStatus, _processorVO.ProcessID, Services.Business.Process.NewProcessStatus.Processed));
                        }
                        _processorVO.ProcessService.InvokeDAOMethods(dao);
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
                // Rethrown so Process puts the item at the head of the queue.
                _log.ErrorFormat("Erro atualizando relacionamento no Cold para o processo {0} - documento - {1} - Detalhes {2}", _processorVO.ProcessID, _processorVO.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                throw ex;
            }
            catch (Exception ex)
            {
                // Other failures are logged and the item is re-queued at the back.
                _log.ErrorFormat("Erro atualizando relacionamento no cold para o processo {0} - documento - {1} - Detalhes {2}", _processorVO.ProcessID, _processorVO.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                this.Enqueue();
            }
        }

        /// <summary>
        /// Checks this document first. When its status is -1 the related document is not queried.
        /// Both statuses must differ from -1 for the update to go ahead.
        /// </summary>
        public bool AllowUpdate(ColdWebService coldService, string relatedDocumentKey)
        {
            int currentStatus = coldService.GetDocumentStatus(_processorVO.DocumentKey, _connection.id);

            if (currentStatus == -1)
            {
                _log.DebugFormat("Aguardando a inserção no Cold ocorrer para atualizar o relacionamento do documento {0} - processo {1}", _processorVO.DocumentKey, _processorVO.ProcessID);
                return false;
            }

            int relatedStatus = coldService.GetDocumentStatus(relatedDocumentKey, _connection.id);

            if (relatedStatus == -1)
            {
                _log.DebugFormat("Aguardando a inserção no Cold ocorrer para atualizar o relacionamento do documento {0} - processo {1}", relatedDocumentKey, _processorVO.ProcessID);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Logs the formatted exception text without the exception object, inserts the error
        /// message directly, and sets Error. Its own failures are logged, not thrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            try
            {
                string msg = String.Format("Erro no processo de atualização de relacionamento no cold - processID: {0} - documento: {1} - Detalhes: {2}", _processorVO.ProcessID, _processorVO.DocumentKey, HelperXml.FormatExceptionMsg(ex));
                _log.Error(msg);
                MessagesManager.InsertLogMessage(this, Messages.COLD_UPDATE_RELATED_ERROR, StatusMessages.Erro);
                _processorVO.ProcessService.SetProcessStatus(_processorVO.ProcessID, Services.Business.Process.NewProcessStatus.Error);
            }
            catch (Exception ex2)
            {
                var msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", _processorVO.ProcessID, _processorVO.DocumentKey);
                _log.Error(msg, ex2);
            }
        }

        public string Name
        {
            get { return "ColdUpdateRelated"; }
        }
    }
}
