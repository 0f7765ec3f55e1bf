/*
 * Base for the AD-e queue workers of one job. Each worker holds the ADeQueueManager that owns the
 * send, consult and return lists and their locks, and each concrete queue class supplies Start.
 * The helpers take a processor from the head of a list and drop aborted or timed-out processors
 * from a list. When the AD-e web service cannot be reached, they apply the job's contingency
 * option: requeue after a wait, reject the document, or skip AD-e and pass the document on to the
 * batch queue. Database changes in the contingency flow are queued on `_transactionManager` and
 * run together at the end.
 */
using System;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using log4net;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Dao;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Batch;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using NHibernate;
using NHibernate.Linq;

namespace JalvaTec.eForms.New.CTeServices.Manager.ADe.ProcessADeQueues
{
    public abstract class AbstractProcessADeQueue : IThreadManager
    {
        /// <summary>
        /// Entry point required by IThreadManager; each concrete queue class supplies it.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Armazena o chamador
        /// </summary>
        protected ADeQueueManager _caller = null;

        /// <summary>
        /// Armazena o logger
        /// </summary>
        protected ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ADe);

        /// <summary>
        /// Armazena a pool de serviços
        /// </summary>
        protected IServicesPool _pool = null;

        /// <summary>
        /// Armazena o facade de acesso ao banco
        /// </summary>
        protected IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Gerenciador de transações
        /// </summary>
        protected ITransactionMethodsManager _transactionManager = null;

        /// <summary>
        /// Helper de integração
        /// </summary>
        protected IIntegrationHelper _integrationHelper = null;

        /// <summary>
        /// Xml helper cte
        /// </summary>
        protected IXmlHelperCTe _xmlHelper = null;

        /// <summary>
        /// The manager supplies the job, lists and locks that every helper works on; the service
        /// fields above stay null unless assigned after construction.
        /// </summary>
        public AbstractProcessADeQueue(ADeQueueManager adeQueueManager)
        {
            _caller = adeQueueManager;
        }

        /// <summary>
        /// Extrai um processador da lista de processamentos e o remove
        /// </summary>
        /// <param name="lockObject"></param>
        /// <param name="listProcessor"></param>
        /// <returns></returns>
        protected IProcessor ExtractProcessorToProcess(object lockObject, List<IProcessor> listProcessor)
        {
            IProcessor processor = null;

            // The lock must be the one that guards listProcessor in ADeQueueManager, such as
            // LockProcessorsToSend with ProcessorsToSend, so adds and removals do not interleave.
            lock (lockObject)
            {
                // Takes the oldest entry, since the Add methods append at the end; an empty list
                // throws ArgumentOutOfRangeException, so the caller must check Count first.
                processor = listProcessor[0];
                listProcessor.RemoveAt(0);
            }

            return processor;
        }

        /// <summary>
        /// Remove um ou mais processadores da lista que foram abortados
        /// </summary>
        /// <param name="processorsList">Lista de processadores</param>
        /// <param name="lockObject">Lock para remoção</param>
        protected void VerifyAbort(List<IProcessor> processorsList, object lockObject)
        {
            // Resolved once per call, outside the lock.
            IAbortRequestsManager abortRequestManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");

            lock (lockObject)
            {
                processorsList.RemoveAll(proc =>
                {
                    // Only processors with TpEmis 1, 7 or 8 that are not already inserted in a lot
                    // can be aborted here; all others stay in the list.
                    if (proc.ProcessorData.TpEmis.IsIn("1", "7", "8") && !proc.ProcessorData.InsertedInALot)
                    {
                        // Verifica aborto na lista de requests em memória
                        TimeSpan timeInSendQueue = DateTime.Now - proc.ProcessorData.StartDateInSendQueue;
                        int sendTimeOut = _caller.CteJob.SendTimeOut;

                        // Aborts on an explicit request or on timeout, and a SendTimeOut of 0 or
                        // less disables the timeout. Example: SendTimeOut 5 with
                        // StartDateInSendQueue 6 minutes ago gives 6 > 5, so the processor is
                        // aborted.
                        if (
                            abortRequestManager.ContainsDocument(proc.ProcessorData.LogDocID) ||
                            (sendTimeOut > 0 && timeInSendQueue.TotalMinutes > sendTimeOut))
                        {
                            IAbortManager abortManager = (IAbortManager)SpringContextManager.Instance.GetObject("CTeAbortManager");
                            // The processor leaves the list only when Abort returns true;
                            // otherwise it stays queued for the next check.
                            return abortManager.Abort(proc, ProcessorEnum.ProcessorCanceled);
                        }
                    }

                    return false;
                });
            }
        }

        /// <summary>
        /// Executa o fluxo de contingência do AD-e caso não seja possível comunicar-se com o webservice.
        /// </summary>
        /// <param name="processor">Processador no estado atual.</param>
        /// <param name="currentADeQueue">Fila AD-e atual.</param>
        public void ExecuteADeContingencyFlow(IProcessor processor, ADeQueueKindEnum currentADeQueue,
            ProcessVO process, LogDocumentVO logDocument)
        {
            // The option comes from the job configuration; a value matching none of the cases adds
            // no work and goes straight to the final Invoke.
            switch ((ADeContingencyOptionEnum) _caller.CteJob.JobConfigXmlObject.Fields.ADeContingencyOption)
            {
                case ADeContingencyOptionEnum.WaitADe:
                    // The sleep blocks the calling thread for 10 seconds before the processor is
                    // requeued.
                    _log.Debug("Ocorreu uma falha de comunicação com o webservice do ADe. Tentando novamente em 10 segundos...");

                    // Espera 10 segundos e tenta novamente.
                    Thread.Sleep(10000);

                    // Requeues into the same queue that failed; false skips the InsertedInALot
                    // database lookup, and the Add method restarts that queue's thread if it is
                    // not alive.
                    switch (currentADeQueue)
                    {
                        case ADeQueueKindEnum.Send:
                            _caller.AddProcessorToSend(processor, false);
                            break;
                        case ADeQueueKindEnum.Consult:
                            _caller.AddProcessorToConsult(processor, false);
                            break;
                        case ADeQueueKindEnum.Return:
                            _caller.AddProcessorToReturn(processor, false);
                            break;
                    }
                    break;
                case ADeContingencyOptionEnum.RejectDocuments:
                    _log.Debug("Ocorreu uma falha de comunicação com o webservice do ADe. Rejeitando processo...");

                    // The lambdas capture process and logDocument and run only at Invoke, so the
                    // queued updates write the in-memory status changes made below.
                    _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.InvalidADe));

                    _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, JalvaTec.eFormsMessages.Messages.FalhaDeComunicacaoComADe.GetHashCode(), LogDocumentStatusEnum.RejectedByADe, MessageKindEnum.Geral));
                    _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, JalvaTec.eFormsMessages.Messages.FalhaDeComunicacaoComADe.GetHashCode(), null, MessageType.Geral));

                    // Set before Invoke so the queued UpdateById calls persist Error for both the
                    // process and the document.
                    process.ProcessStatus = ProcessStatusEnum.Error;

                    logDocument.DocumentStatus = (int)ProcessStatusEnum.Error;

                    // Clears the send-pending status that AddProcessorToSend records, whichever
                    // queue the failure came from.
                    _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.SendPendencyADe));

                    // Records an integration as RejectedADe with status NotProcessed, using the
                    // same transaction manager as the steps above.
                    _integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.RejectedADe, _transactionManager, ProcessStatusEnum.NotProcessed);

                    // Only DocumentStatus is written here, and only ProcessStatus below, each
                    // selected through GetPropertyInfo.
                    _transactionManager.AddMethod(() => _pool.LogDocumentService.UpdateById(logDocument,
                       Extension.GetPropertyInfo(logDocument, () => logDocument.DocumentStatus)));

                    _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process,
                                                  Extension.GetPropertyInfo(process, () => process.ProcessStatus)));
                    break;
                case ADeContingencyOptionEnum.IgnoreADe:
                    _log.Debug("Ocorreu uma falha de comunicação com o webservice do ADe. Ignorando problema com o ADe...");

                    _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, JalvaTec.eFormsMessages.Messages.FalhaDeComunicacaoComADe.GetHashCode(), null, MessageType.Geral));

                    // The process goes on as not yet processed rather than as an error; a
                    // ReturnedByADe status is added only when the failure happened in the return
                    // queue.
                    process.ProcessStatus = ProcessStatusEnum.NotProcessed;
                    _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process,
                                                  Extension.GetPropertyInfo(process, () => process.ProcessStatus)));

                    // Adiciona o status de sucesso caso esteja na fila de retorno
                    if (currentADeQueue == ADeQueueKindEnum.Return)
                        _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.ReturnedByADe));

                    // The batch queue for this job and processor comes from JobThreadManager, and
                    // the processor is handed to it immediately, before the queued database work
                    // is invoked.
                    ICTeBatchQueueManager tempBatchQueue = (ICTeBatchQueueManager)((IJobThreadManager)SpringContextManager.Instance.GetObject("JobThreadManager")).GetBatchQueue(_caller.CteJob, (CTeProcessorDTO)processor.ProcessorData);
                    tempBatchQueue.AddProcessorsList(new List<IProcessor>() { processor });

                    break;
            }

            // Runs every method queued by the chosen branch with NHibernate's FlushMode.Auto;
            // after WaitADe this method has queued nothing new.
            _transactionManager.Invoke(FlushMode.Auto);
        }
    }
}
