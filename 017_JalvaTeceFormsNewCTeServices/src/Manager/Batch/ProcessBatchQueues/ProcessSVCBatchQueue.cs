/*
 * Runs a long-lived worker loop that drains a CTe job's SVC queue into batches and sends them over
 * the SVC connection. If no SVC connection is resolved, it uses the job's output connection
 * instead. Each pass first checks for idleness under the manager's SVC lock. It then reads the
 * connection's online and unstable status, drops queued processors that must be aborted, and waits
 * while the connection is down. Otherwise it moves one processor from the pending list into the
 * current batch and sends the batch when it is full or when ETimeOut seconds have passed since the
 * last SVC send. The lists, lock and last-send time all live on the CTeBatchQueueManager caller.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abort;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.ProcessBatchQueues;
using JalvaTec.eForms.ServicesManager;
using System;
using JalvaTec.eForms.New.Core.Business.Constants;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abort.Cte;
using JalvaTec.eForms.VO.ConnectionStatus;
using JalvaTec.eForms.New.Core.IBusiness;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.ICTeServices.Sender.v400;
using JalvaTec.eForms.VO.UnstableConection;
using JalvaTec.eForms.VO.UnstableConection.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.CTeServices.Manager.Batch.ProcessBatchQueues
{
    public class ProcessSVCBatchQueue : AbstractProcessBatchQueue
    {
        /// <summary>
        /// Set from the Spring context at the start of Start; AbortSVCProcessors relies on it, so
        /// it must only run after Start has assigned it.
        /// </summary>
        private IAbortRequestsManager _abortRequestManager;
        private IOutputConnectionHelper _outputConnectionHelper;

        public ProcessSVCBatchQueue(Core.Business.Impl.Manager.Abstract.AbstractBatchQueueManager batchQueueManager) : base(batchQueueManager)
        {

        }

        public override void Start()
        {
            CTeBatchQueueManager manager = null;
            try
            {
                // If the caller is not a CTeBatchQueueManager, the cast throws and manager stays
                // null, so the outer catch writes only to the event viewer.
                manager = (CTeBatchQueueManager)_caller;
                _abortRequestManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
                _outputConnectionHelper = (IOutputConnectionHelper)SpringContextManager.Instance.GetObject("OutputConnectionHelper");
                TorrelioCteJobVO job = ((TorrelioCteJobVO)manager._processorVO.TorrelioJob);
                // The helper resolves the connection from the configured SVC kind and the job's
                // SVC connection; a null result falls back to the job's output connection.
                CteConnectionVO svcConnectionVO = _outputConnectionHelper.GetCTeSVCConnection(job.JobConfigXmlObject.Fields.SVCKind, job.SVCConnection) ?? (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection;
                CteConnectionVO eletronicOutputConnectionVO = (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection;
                DateTime _dateTimeLastMessageLogged = DateTime.MinValue;
            
                manager.Log.Debug("Iniciando a thread de envio de documentos com tipo de emissão SVC...");
                // Each pass rechecks the thread registry under this job's SVC queue name, so
                // removing that entry elsewhere ends the loop at the next iteration.
                while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.SvcCteJobQueue(manager._processorVO.TorrelioJob.Id)) && Core.Business.Impl.Manager.Instance.InstanceManager.InstanceIsAlive)
                {
                    try
                    {
                        lock (manager._lockSVC)
                        {
                            // Shutdown needs both conditions: the manager reports no pending SVC
                            // work, and no SVC batch has gone out for at least 10 minutes.
                            if (!manager.HasPendingProcess(SendProcessKindEnum.SVC))
                            {
                                TimeSpan diff = DateTime.Now.Subtract(manager._lastBatchSentSVC);
                                if (diff.TotalMinutes >= 10)
                                {
                                    manager.Log.Debug("A thread de envio de documentos com tipo de emissão SVC está ociosa a mais de 10 minutos e será finalizada...");
                                    ConnectorServiceThreadManager.Instance.RemoveThread();
                                    // break leaves the loop at once; the loop condition could
                                    // already see a new thread of this name started by an add.
                                    break;
                                }
                            }
                        }

                        #region verifyConnectionStatus
                        // Both status lookups are keyed by certificate name and connection id.
                        bool isSvcConnectionOffLine = !SettingsOutputConnectionStatusManager.Instance.IsOnline(job.CertficateName, (long)svcConnectionVO.Id);
                        UnstableConnectionVO unstableConnection = UnstableConnectionManager.Instance.GetUnstableConnection(svcConnectionVO.Id, job.CertficateName, "1");
                        bool isSvcConnectionUnstable = unstableConnection != null;

                        // Passed to AbortSVCProcessors as needToWait; while it is true, timeouts
                        // on an unstable connection do not abort anything.
                        bool connectionIsUnstable = UnstableConnectionManager.Instance.NeedToWait(svcConnectionVO.Id, job.CertficateName);
                        #endregion

                        //remover items da lista que estou rodando do lote por causa de timeOut ou conexao offline
                        AbortSVCProcessors(job, isSvcConnectionOffLine, unstableConnection, connectionIsUnstable);

                        //verificar se a conexão está offline
                        if (isSvcConnectionOffLine || isSvcConnectionUnstable)
                        {
                            if (DateTime.Now.Subtract(_dateTimeLastMessageLogged).TotalSeconds >= 60)
                            {
                                if (isSvcConnectionOffLine)
                                    _caller.Log.DebugFormat("Conexão {0} ID {1} está offline para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", svcConnectionVO.Name, svcConnectionVO.Id, job.CertficateName);
                                else if (isSvcConnectionUnstable)
                                    _caller.Log.DebugFormat("Conexão {0} ID {1} está instável para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", svcConnectionVO.Name, svcConnectionVO.Id, job.CertficateName);

                                _dateTimeLastMessageLogged = DateTime.Now;
                            }

                            // The continue skips batch building, so nothing is sent while offline
                            // or unstable; only AbortSVCProcessors trims the pending list
                            // meanwhile.
                            Thread.Sleep(10);
                            continue;
                        }

                        //montar e enviar o lote conforme a quantidade de documentos
                        if (manager._svcProcessorsList.Count > 0)
                        {
                            // At most one processor moves per pass. For example, with BatchSize 3
                            // and five pending items, passes one to three each move one item, and
                            // the third pass sends the batch.
                            if (manager._svcCurrentProcessorList.Count < job.BatchSize && manager._svcProcessorsList.Count > 0)
                            {
                                lock (manager._lockSVC)
                                {
                                    // The pending head is removed even when it is already in the
                                    // current batch, so a duplicate is dropped rather than added
                                    // twice.
                                    if (!manager._svcCurrentProcessorList.Contains(manager._svcProcessorsList[0]))
                                        manager._svcCurrentProcessorList.Add(manager._svcProcessorsList[0]);
                                    manager._svcProcessorsList.RemoveAt(0);
                                }
                            }

                            // The batch is sent only when the count equals BatchSize exactly; the
                            // single-item moves above keep it from overshooting.
                            if (manager._svcCurrentProcessorList.Count == job.BatchSize)
                                manager.CreateAndSendBatch(job, svcConnectionVO, SendProcessKindEnum.SVC, ref manager._svcCurrentProcessorList);
                        }

                        //se não fechou o lote por qtd, fecha o lote por tempo
                        TimeSpan timeSpan = DateTime.Now.Subtract(manager._lastBatchSentSVC);
                        // For example, with ETimeOut 30, a last SVC send 31 s ago and two items
                        // waiting, a partial batch of two is sent. The list is passed by ref, so
                        // reads after the call see whatever CreateAndSendBatch left there.
                        if (timeSpan.TotalSeconds >= job.ETimeOut && manager._svcCurrentProcessorList.Count > 0)
                            manager.CreateAndSendBatch(job, svcConnectionVO, SendProcessKindEnum.SVC, ref manager._svcCurrentProcessorList);

                        if (manager._svcCurrentProcessorList.Count == 0)
                        {
                            // The long sleep applies only when no batch is being built, so filling
                            // a batch proceeds at the 10 ms pace.
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (manager != null)
                            manager.Log.ErrorFormat("Erro não tratado na execução da thread de envio de documentos com tipo de emissão SVC 'ProcessSVCBatchQueue'. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(ex));
                        EventViewerHelper.WriteExceptionOnEventViewer(ex, "Connector Services");
                    }

                    // This also runs after a caught exception, so a failing pass is retried about
                    // every 10 ms.
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                if (manager != null)
                    manager.Log.ErrorFormat("Erro não tratado na execução da thread de envio de documentos com tipo de emissão SVC 'ProcessSVCBatchQueue'. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(ex));
                EventViewerHelper.WriteExceptionOnEventViewer(ex, "Connector Services");
            }
        }

        /// <summary>
        /// Removes from the pending SVC list each processor for which CTeAbortManager.Abort returns
        /// true. It is called every pass before the offline check.
        /// </summary>
        public void AbortSVCProcessors(TorrelioCteJobVO cteJob, bool isSvcConnectionOffLine, UnstableConnectionVO unstableConnection, bool needToWait)
        {
            CTeBatchQueueManager manager = (CTeBatchQueueManager)_caller;
            // True when any of UseEPEC, UseSVC, UseFSDA or UseOffline is set. When all four are
            // off, only explicit abort requests remove items.
            bool wantToAbort =
                !(!cteJob.JobConfigXmlObject.Fields.UseEPEC
                && !cteJob.JobConfigXmlObject.Fields.UseSVC
                && !cteJob.JobConfigXmlObject.Fields.UseFSDA)
            ||
                cteJob.JobConfigXmlObject.Fields.UseOffline;

            lock (manager._lockSVC)
                manager._svcProcessorsList.RemoveAll(proc =>
                {
                    CteConnectionVO svcConnectionVO = _outputConnectionHelper.GetCTeSVCConnection(cteJob.JobConfigXmlObject.Fields.SVCKind, cteJob.SVCConnection) ?? (CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection;
                    TimeSpan diff;
                    // Without AlwaysWaitReceptionTime, the wait is measured from when the
                    // connection was flagged unstable, or is zero when it is not flagged. With it,
                    // the wait runs from each processor's entry into the send queue.
                    if (!cteJob.JobConfigXmlObject.Fields.AlwaysWaitReceptionTime)
                    {
                        DateTime _startWaitingTimeToSend = unstableConnection != null ? unstableConnection.AddingDate : DateTime.Now;
                        diff = DateTime.Now.Subtract(_startWaitingTimeToSend);
                    }
                    else
                    {
                        diff = DateTime.Now.Subtract(proc.ProcessorData.StartDateInSendQueue);
                    }

                    // For example, with SendTimeOut 5 and the connection flagged unstable 6
                    // minutes ago, diff is 6 > 5, so the processor counts as timed out.
                    bool isInTimeOut = wantToAbort && diff.TotalMinutes > cteJob.SendTimeOut;

                    // There are three abort reasons: an abort request exists for the document's
                    // LogDocID; the connection is offline while wantToAbort holds; or the item has
                    // timed out on a connection flagged unstable while NeedToWait is false.
                    if (_abortRequestManager.ContainsDocument(proc.ProcessorData.LogDocID) || (isSvcConnectionOffLine&wantToAbort) || ((isInTimeOut&&(unstableConnection != null)&&!needToWait)&wantToAbort))
                    {
                        IAbortManager abortManager = (IAbortManager)SpringContextManager.Instance.GetObject("CTeAbortManager");
                        // A processor whose abort returns false stays in the pending list and is
                        // checked again on the next pass.
                        return abortManager.Abort(proc, ProcessorEnum.SVC);
                    }

                    return false;
                });
        }
    }
}
