using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.WSColdWebService;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Cold
{
    /// <summary>
    /// The update run: the document's related (child) document is linked to it in the archive
    /// through the Cold web service, once both are there.
    /// </summary>
    public partial class ColdUpdateRelatedProcessor
    {
        private void UpdateColdRelatedDocument()
        {
            try
            {
                this._process = this._databaseAccessFacade.InvokeSingleMethod(() => GetCurrentProcess());
                this._logDocument = this._databaseAccessFacade.InvokeSingleMethod(() => GetCurrentLogDocument());

                // No related document known yet: the item waits in the queue.
                var related = this._databaseAccessFacade.InvokeSingleMethod(() => GetRelatedDocument());
                if (related == null)
                {
                    Enqueue();
                    return;
                }

                string relatedDocumentKey = this._databaseAccessFacade.InvokeSingleMethod(() => this._pool.LogDocumentService.GetById(related.LogDocId).DocumentKey);

                ColdWebService coldService = new ColdWebService();
                coldService.Url = this._coldConnection.WebServiceAddress;

                // Both documents must already be in the archive; until then the item is re-queued
                // and the process keeps its status.
                if (!AllowUpdate(coldService, relatedDocumentKey))
                {
                    Enqueue();
                    return;
                }

                this._log.DebugFormat("Atualizando relacionamento no cold para o processo {0} - documento - {1}", this.ProcessorData.ProcessID, this.ProcessorData.DocumentKey);

                OperationSummary retStatus = coldService.UpdateRelatedDocument(this.ProcessorData.DocumentKey, relatedDocumentKey, (int)this._coldConnection.Id, this.ProcessorData.LogDocID, this.ProcessorData.ProcessID);
                coldService.Dispose();

                if (retStatus.Status == OperationStatusEnum.Error)
                {
                    this._log.ErrorFormat("Erro atualizando relacionamento via ColdServiceWeb para o processo {0} - documento - {1}", this.ProcessorData.ProcessID, this.ProcessorData.DocumentKey);
                    this._process.ProcessStatus = ProcessStatusEnum.Error;
                    this._databaseAccessFacade.InvokeSingleMethod(() => InsertRelationsErrorMessageSync());
                    this._databaseAccessFacade.InvokeSingleMethod(() => UpdateProcessAfterErrorSync());
                }
                else
                {
                    this._log.DebugFormat("Relacionamento atualizado no cold com sucesso para o processo {0} - documento - {1}", this.ProcessorData.ProcessID, this.ProcessorData.DocumentKey);
                    this._process.ProcessStatus = ProcessStatusEnum.Processed;
                    this._databaseAccessFacade.InvokeSingleMethod(() => InsertRelationsSavedMessageSync());
                    this._databaseAccessFacade.InvokeSingleMethod(() => UpdateProcessAfterSuccessSync());
                }
            }
            catch (DatabaseException)
            {
                // Database errors go up to the queue, which hands the process on again.
                throw;
            }
            catch (Exception ex)
            {
                this._log.ErrorFormat("Erro atualizando relacionamento no cold para o processo {0} - documento - {1} - Detalhes {2}", this.ProcessorData.ProcessID, this.ProcessorData.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                Enqueue();
            }
        }
    }
}
