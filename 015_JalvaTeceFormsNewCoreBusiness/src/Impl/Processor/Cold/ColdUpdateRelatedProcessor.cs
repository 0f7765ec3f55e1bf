/*
 * Prepares and supports updating a document's relationships in the Cold archive. Process allows at
 * most one attempt every five minutes and puts itself back on ColdQueue until then, then calls
 * UpdateColdRelatedDocument. AllowUpdate asks the Cold web service for the status of the main
 * document and of the related one, and allows the update only when neither is -1. The private
 * helpers load the process, the log document and its child documents, and write status and
 * messages straight through the service pool. Recovery records an error and sets the process back
 * to NotProcessed. The helpers and Recovery share the cached _process and _logDocument fields.
 */
using System;
using System.Threading;
using System.Security.Policy;
using log4net;

using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Cold
{
    public partial class ColdUpdateRelatedProcessor : AbstractProcessor
    {
        #region Private fields
        /// <summary>
        /// Set from ProcessorData on every Process call; its Id is the connection id passed to each
        /// status query in AllowUpdate.
        /// </summary>
        private ColdConnectionVO _coldConnection = null;

        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger
            (JalvaTec.Util.Log.LogFactory.ColdLog);

        private IBusiness.Interfaces.Pools.Services.IServicesPool _pool = null;

        private IBusiness.Interfaces.Facade.IDatabaseAccessFacade _databaseAccessFacade = null;

        private IColdHelper _coldHelper = null;

        /// <summary>
        /// The cached process and log document start as null. GetRelatedDocument, the sync helpers
        /// and Recovery all read them, so they must be assigned first.
        /// </summary>
        private ProcessVO _process = null;

        private LogDocumentVO _logDocument = null;
        #endregion

        public ColdUpdateRelatedProcessor(DTO.ProcessorDTO processorDTO) : base(processorDTO) { }

        public override void Process()
        {
            // Unlike ColdUpdateProcessor, nothing here catches exceptions, so a failure from the
            // cast or the update leaves Process to its caller.
            this._coldConnection = (ColdConnectionVO)this.ProcessorData.OutputConnection;

            TimeSpan timeElapsed = DateTime.Now.Subtract(this.ProcessorData.LastExecution);
            
            // The limit here is five minutes. For example, 3 minutes elapsed gives TotalMinutes 3
            // and the processor is queued again, while 6 minutes restamps LastExecution and runs
            // the update.
            if (timeElapsed.TotalMinutes >= 5)
            {
                this.ProcessorData.LastExecution = DateTime.Now;
                this.UpdateColdRelatedDocument();
            }
            else
            {
                // This short pause stops a processor that is not yet due from being taken off and
                // put back on ColdQueue in a tight loop.
                Thread.Sleep(10);
                Enqueue();
            }
        }

        private void Enqueue()
        {
            this.ProcessorData.QueueManager.ColdQueue.Enqueue(this);
        }

        /// <summary>
        /// Checks the main document first and calls the web service for the related key only when
        /// the main one is found. A status of -1 for either is logged as still waiting for
        /// insertion and returns false; any other pair returns true.
        /// </summary>
        public bool AllowUpdate(JalvaTec.eForms.New.Core.Business.WSColdWebService.ColdWebService coldService, string relatedDocumentKey)
        {
            int documentStatus = coldService.GetDocumentStatus(this.ProcessorData.DocumentKey, (int) this._coldConnection.Id);
            
            if (documentStatus == -1)
            {
                this._log.DebugFormat(
                    "Aguardando a inserção no Cold ocorrer para atualizar o relacionamento do documento {0} - processo {1}",
                    this.ProcessorData.DocumentKey, this.ProcessorData.ProcessID);
                
                return false;
            }
            else
            {
                int relatedDocumentStatus = coldService.GetDocumentStatus(relatedDocumentKey, (int)this._coldConnection.Id);

                if (relatedDocumentStatus == -1)
                {
                    this._log.DebugFormat(
                    "Aguardando a inserção no Cold ocorrer para atualizar o relacionamento do documento {0} - processo {1}",
                    relatedDocumentKey, this.ProcessorData.ProcessID);

                    return false;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Logs the formatted exception text without the exception object and records the
        /// COLD_UPDATE_RELATED_ERROR message. It then sets the cached process to NotProcessed. Any
        /// exception raised inside is logged and not rethrown.
        /// </summary>
        public void Recovery(Exception ex)
        {
            try
            {
                string logMessage = string.Format(
                    "Erro no processo de atualização de relacionamento no cold - processID: {0} - documento: {1} - Detalhes: {2}",
                    this.ProcessorData.ProcessID, this.ProcessorData.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                
                this._log.Error(logMessage);

                this._databaseAccessFacade.InvokeSingleMethod(() =>
                        this._pool.LogDocumentMessageService.InsertLogMessage(
                        this._process,
                        this._logDocument,
                        MessageKindEnum.Geral,
                        JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Erro,
                        (int) Messages.COLD_UPDATE_RELATED_ERROR));

                // The status is set on the cached _process, not on a freshly loaded one, and
                // UpdateById then writes only the ProcessStatus property.
                this._process.ProcessStatus = ProcessStatusEnum.NotProcessed;
                this._databaseAccessFacade.InvokeSingleMethod(() =>
                        this._pool.ProcessService.UpdateById(_process, _process.GetPropertyInfo(() => _process.ProcessStatus)));
                
            }
            catch (Exception exception)
            {
                string logMessage = string.Format(
                    "Erro no processo de recuperação do processo: {0} - documento: {1}",
                    this.ProcessorData.ProcessID, this.ProcessorData.DocumentKey);
                this._log.Error(logMessage, exception);
            }
        }

        #region Private methods

        /// <summary>
        /// These private helpers call the service pool directly, without the database facade that
        /// Recovery uses.
        /// </summary>
        private ProcessVO GetCurrentProcess()
        {
            return this._pool.ProcessService.GetById(this.ProcessorData.ProcessID);
        }

        private LogDocumentVO GetCurrentLogDocument()
        {
            return this._pool.LogDocumentService.GetById(this.ProcessorData.LogDocID);
        }

        private RelatedDocumentVO GetRelatedDocument()
        {
            // Looks up the child documents by the cached log document's Id, so _logDocument must
            // already be loaded.
            return this._pool.RelatedDocumentService.GetChildDocumentsByParentLogDocId(this._logDocument.Id);
        }

        /// <summary>
        /// UpdateProcessSync, UpdateProcessAfterErrorSync and UpdateProcessAfterSuccessSync have
        /// the same body. Each writes only ProcessStatus, so the caller must set
        /// _process.ProcessStatus beforehand.
        /// </summary>
        private void UpdateProcessSync()
        {
            this._pool.ProcessService.UpdateById(this._process, this._process.GetPropertyInfo(() => this._process.ProcessStatus));
        }

        /// <summary>
        /// Records the error message against the cached process and log document; the success
        /// helper below does the same with COLD_UPDATE_RELATED.
        /// </summary>
        private void InsertRelationsErrorMessageSync()
        {
            this._pool.LogDocumentMessageService.InsertLogMessage(
                this._process,
                this._logDocument,
                MessageKindEnum.Geral,
                JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Erro,
                (int)Messages.COLD_UPDATE_RELATED_ERROR);
        }

        private void UpdateProcessAfterErrorSync()
        {
            this._pool.ProcessService.UpdateById(this._process, this._process.GetPropertyInfo(() => this._process.ProcessStatus));
        }

        private void InsertRelationsSavedMessageSync()
        {
            this._pool.LogDocumentMessageService.InsertLogMessage(
                this._process,
                this._logDocument,
                MessageKindEnum.Geral,
                JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Sucesso,
                (int)Messages.COLD_UPDATE_RELATED);
        }

        private void UpdateProcessAfterSuccessSync()
        {
            this._pool.ProcessService.UpdateById(this._process, this._process.GetPropertyInfo(() => this._process.ProcessStatus));
        }
        #endregion
    }
}
