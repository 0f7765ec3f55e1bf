/*
 * Runs the worker loop for SVC documents that were already placed in a batch. It uses its own
 * pending list, current batch list, lock and last-send time on the CTeBatchQueueManager, apart
 * from the main SVC queue. Each pass ends the thread after 10 idle minutes and defers to the
 * manager's ConnectionIsOffline check. It then moves one processor into the current batch and
 * sends it when full or when ETimeOut seconds have passed since the last send of this kind. This
 * loop runs no abort pass.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.ProcessBatchQueues;
using System;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Util;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.IBusiness;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.ICTeServices.Sender.v400;
using System.Linq;
using JalvaTec.Log.LayoutPattern;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.CTeServices.Manager.Batch.ProcessBatchQueues
{
    public class ProcessSVCInsertedInBatchQueue : AbstractProcessBatchQueue
    {
        /// <summary>
        /// Assigned as the first step of Start, before the connection lookup that needs it.
        /// </summary>
        private IOutputConnectionHelper _outputConnectionHelper;

        public ProcessSVCInsertedInBatchQueue(AbstractBatchQueueManager batchQueueManager) : base(batchQueueManager)
        {
        }

        public override void Start()
        {
            _outputConnectionHelper = (IOutputConnectionHelper)SpringContextManager.Instance.GetObject("OutputConnectionHelper");
            // This setup sits outside any try, so a failed cast or lookup propagates out of Start
            // instead of being logged here.
            CTeBatchQueueManager manager = (CTeBatchQueueManager)_caller;
            Core.Business.Model.VO.Job.TorrelioCteJobVO job = ((Core.Business.Model.VO.Job.TorrelioCteJobVO)manager._processorVO.TorrelioJob);
            // Same resolution as the main SVC loop: the configured SVC connection, or the job's
            // output connection when the helper returns null.
            CteConnectionVO svcConnectionVO = _outputConnectionHelper.GetCTeSVCConnection(job.JobConfigXmlObject.Fields.SVCKind, job.SVCConnection) ?? (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection;
            // Passed to ConnectionIsOffline without ref and never reassigned here, so it stays
            // MinValue for the whole loop.
            DateTime _dateTimeLastMessageLogged = DateTime.MinValue;
            
            manager.Log.Debug("Iniciando a thread de envio de documentos com tipo de emissão SVC que já foram inseridos em um lote...");
            // The loop is keyed by the inserted-in-batch thread name, so it stops independently of
            // the main SVC thread.
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.SvcCteJobQueueInsertedInBatch(manager._processorVO.TorrelioJob.Id)) && InstanceManager.InstanceIsAlive)
            {
                try
                {
                    lock (manager._lockSVCInsertedInALot)
                    {
                        // Shutdown needs no pending work of the SVCInsertedInALot kind and at
                        // least 10 minutes since the last send of that kind.
                        if (!manager.HasPendingProcess(SendProcessKindEnum.SVCInsertedInALot))
                        {
                            TimeSpan diff = DateTime.Now.Subtract(manager._lastBatchSentSVCInsertedInALot);
                            if (diff.TotalMinutes >= 10)
                            {
                                manager.Log.Debug("A thread de envio de documentos com tipo de emissão SVC que já foram inseridos em um lote está ociosa a mais de 10 minutos e será finalizada...");
                                ConnectorServiceThreadManager.Instance.RemoveThread();
                                break;
                            }
                        }
                    }

                    //verificar se a conexão está offline
                    if (manager.ConnectionIsOffline(_dateTimeLastMessageLogged, svcConnectionVO))
                    {
                        // The continue also skips the 10 ms sleep at the end of the loop, so any
                        // pacing while offline comes from ConnectionIsOffline itself.
                        continue;
                    }

                    //montar e enviar o lote conforme a quantidade de documentos
                    if (manager._svcInsertedInBatchProcessorsList.Count > 0)
                    {
                        if (manager._svcInsertedInALotCurrentProcessorList.Count < job.BatchSize && manager._svcInsertedInBatchProcessorsList.Count > 0)
                        {
                            lock (manager._lockSVCInsertedInALot)
                            {
                                // Unlike the main SVC loop, there is no Contains check, so the
                                // head is added as is.
                                manager._svcInsertedInALotCurrentProcessorList.Add(manager._svcInsertedInBatchProcessorsList[0]);
                                manager._svcInsertedInBatchProcessorsList.RemoveAt(0);
                            }
                        }

                        // The batch goes out only when the count equals BatchSize exactly; one
                        // item per pass keeps it from overshooting.
                        if (manager._svcInsertedInALotCurrentProcessorList.Count == job.BatchSize)
                            manager.CreateAndSendBatch(job, svcConnectionVO, SendProcessKindEnum.SVCInsertedInALot, ref manager._svcInsertedInALotCurrentProcessorList);
                    }

                    //se não fechou o lote por qtd, fecha o lote por tempo
                    TimeSpan timeSpan = DateTime.Now.Subtract(manager._lastBatchSentSVCInsertedInALot);
                    // A time-based close for partial batches, measured from the last send of this
                    // kind; the list is passed by ref, so later reads see what CreateAndSendBatch
                    // left.
                    if (timeSpan.TotalSeconds >= job.ETimeOut && manager._svcInsertedInALotCurrentProcessorList.Count > 0)
                        manager.CreateAndSendBatch(job, svcConnectionVO, SendProcessKindEnum.SVCInsertedInALot, ref manager._svcInsertedInALotCurrentProcessorList);

                    if (manager._svcInsertedInALotCurrentProcessorList.Count == 0)
                    {
                        // The one-second pause applies only when no batch is being built.
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // job is assigned before the loop, so the log line can always name it.
                    manager.Log.ErrorFormat("Erro na thread de envio de documentos SVC que já foram inseridos em um lote do Job {0}. Detalhes: {1}", job.JobName, ExceptionHelper.FormatExceptionMsg(ex));
                    EventViewerHelper.WriteExceptionOnEventViewer(ex, "Connector Services");
                }

                Thread.Sleep(10);
            }
        }
    }
}
