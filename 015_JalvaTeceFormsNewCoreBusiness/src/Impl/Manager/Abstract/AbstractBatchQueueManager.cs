/*
 * Turns queued send processors into batches and tracks whether work is pending for each send kind:
 * Normal, NormalInsertedInALot and Contingency. Each kind has a pending list, a current list, a
 * lock object, a last-sent time and an alive flag. The Start methods launch a monitored thread per
 * kind through ConnectorServiceThreadManager, passing this instance as the thread argument.
 * CreateAndSendBatch builds batches through _batchHelper and hands them to the subclass's
 * SendBatch. HasPendingProcess reads the lists so callers can tell whether a kind still has work.
 */
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using JalvaTec.Util.Log;
using Constants = JalvaTec.eForms.New.Core.Business.Constants.ThreadNamesConstants;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract
{
    public abstract class AbstractBatchQueueManager : IBatchQueueManager
    {
        #region Protected Fields

        /// <summary>
        /// Set by the constructor. It supplies the job id used in thread names and the certificate
        /// name for the online check, and it is the processor data given to SendBatch in the
        /// single-batch path of CreateAndSendBatch.
        /// </summary>
        public EletronicSendProcessorDTO _processorVO;

        public ILog Log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
        /// <summary>
        /// Waiting processors per send kind; HasPendingProcess reports a kind as pending when
        /// either this list or its current counterpart below is non-empty.
        /// </summary>
        public List<IProcessor> NormalProcessorsList = new List<IProcessor>();
        public List<IProcessor> NormalInsertedInBatchProcessorsList = new List<IProcessor>();
        public List<IProcessor> ContingencyProcessorsList = new List<IProcessor>();

        /// <summary>
        /// HasPendingProcess checks these lists before the waiting lists above.
        /// </summary>
        public List<IProcessor> NormalCurrentProcessorList = new List<IProcessor>();
        public List<IProcessor> NormalInsertedInBatchCurrentProcessorList = new List<IProcessor>();
        public List<IProcessor> ContingencyCurrentProcessorList = new List<IProcessor>();

        /// <summary>
        /// One lock object per send kind; no code in this class takes them.
        /// </summary>
        public object LockNormal = new object();

        public object LockNormalInsertedInBatch = new object();
        public object LockContingency = new object();

        /// <summary>
        /// Defaults to 50; this class never reads it.
        /// </summary>
        public int ProcessLimit = 50;

        /// <summary>
        /// Each Start method sets its kind's time to DateTime.Now after launching the thread.
        /// </summary>
        public DateTime LastBatchSentNormal;
        public DateTime LastBatchSentNormalInsertedInBatch;
        public DateTime LastBatchSentContingency;

        /// <summary>
        /// Start methods set the matching flag to true right after creating the thread.
        /// </summary>
        public bool _thNormalIsAlive;
        public bool _thNormalInsertedInALotIsAlive;
        public bool _thContingencyIsAlive;
        public bool _thSVCIsAlive;
        public bool _thSVCInsertedInALotIsAlive;


        public abstract void AddProcessorsList(List<IProcessor> processors);

        /// <summary>
        /// HasPendingProcess falls back to this for any send kind other than the three it handles
        /// itself.
        /// </summary>
        protected abstract bool HasSpecificPendingProcess(SendProcessKindEnum kind);
        /// <summary>
        /// Called by CreateAndSendBatch, either once per processor or once for the whole list,
        /// depending on the connection.
        /// </summary>
        protected abstract void SendBatch(IBatchToSendDTO lot, SendProcessKindEnum processKind, ConnectionVO connection, IProcessorDTO processor);

        // Quando estourar a fila de lotes prontos, verifica se o tipo de contingência tem que ser 
        // abortado ou não.
        public abstract void VerifyAbortToContingencyTypes(TorrelioEletronicJobVO job);

        // Método necessário para matar todas as threads de lote para qualquer nova operação.
        public abstract void KillAllCTeSendThreads(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO job);

        public abstract void UpdateJob(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO job);

        #endregion Protected Fields

        protected IBatchHelper _batchHelper = null;
        protected IServicesPool _pool = null;
        public ISendPendingBatchManager SendPendingManager = null;
        protected IDatabaseAccessFacade _databaseAccessFacade = null;

        public AbstractBatchQueueManager(EletronicSendProcessorDTO processor)
        {
            _processorVO = processor;
        }

        /// <summary>
        /// The thread name comes from the job id, so each job gets its own Normal queue thread. The
        /// alive flag and timestamp are set only after the create call returns.
        /// </summary>
        protected void StartNormalThread()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("CTeProcessNormalBatchQueue",
                JalvaTec.eForms.New.Core.Business.Constants.ThreadNamesConstants.NormalJobQueue(_processorVO.TorrelioJob.Id), ThreadPriority.Highest, false,
                new object[] { this });

            _thNormalIsAlive = true;
            LastBatchSentNormal = DateTime.Now;
        }

        protected void StartNormalInsertedInALotThread()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessNormalInsertedInBatchQueue",
                JalvaTec.eForms.New.Core.Business.Constants.ThreadNamesConstants.NormalJobQueueInsertedInBatch(_processorVO.TorrelioJob.Id), ThreadPriority.Highest, false,
                new object[] { this });

            _thNormalInsertedInALotIsAlive = true;
            LastBatchSentNormalInsertedInBatch = DateTime.Now;
        }

        protected void StartContingencyThread()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread("ProcessContingencyBatchQueue",
                JalvaTec.eForms.New.Core.Business.Constants.ThreadNamesConstants.ContingencyJobQueue(_processorVO.TorrelioJob.Id), ThreadPriority.Highest, false,
                new object[] { this });

            _thContingencyIsAlive = true;
            LastBatchSentContingency = DateTime.Now;
        }

        /// <summary>
        /// The connection's ConnectionCte400 flag picks the path. When it is set, each processor
        /// gets its own batch, built and sent in parallel. Otherwise the whole list becomes one
        /// batch. The session scope wraps both paths.
        /// </summary>
        public void CreateAndSendBatch(JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO job,
                                       EletronicOutputConnectionVO connection,
                                       SendProcessKindEnum kind, ref List<IProcessor> list)
        {
            Log.Debug("Iniciando criação e envio do lote");
            using (SessionHelper.CreateSessionScope())
            {
                // The cast assumes the job's output connection is a CteConnectionVO; any other
                // type throws InvalidCastException.
                var isCte400 = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).ConnectionCte400;
                if (isCte400)
                {
                    Log.Debug("Dados atuais da lista : " + string.Join(", ",list.Select(x=> x.ProcessorData.DocumentKey)));

                    var listaCTesSincrona = new ConcurrentQueue<IProcessor>(list);

                    // Criação síncrona do lote em processador

                    Parallel.ForEach(list, MultiThreadingHelper.GetSendSyncParallelism(),
                    process =>
                    {
                        Log.Debug($"Entrando no método de criar/enviar lote para a chave: {process.ProcessorData.DocumentKey}");

                        // Each parallel iteration builds a batch from its single processor and
                        // sends it with that processor's own ProcessorData, not _processorVO.
                        var batch = _batchHelper.CreateBatchSync(ref process, connection, job);
                        SendBatch(batch, kind, connection, process.ProcessorData);
                    });
                    // Clearing the caller's list, which is passed by ref, marks every processor as
                    // handed off once all parallel sends return.
                    list.Clear();                  
                }
                else
                {
                    // The list is passed by ref, so the helper may change the caller's list while
                    // building the single batch.
                    var batch = _batchHelper.CreateBatch(ref list, connection, job);
                    SendBatch(batch, kind, connection, _processorVO);
                }                
            }
        }

        /// <summary>
        /// Returns true while the status manager reports the connection offline for this job's
        /// certificate. It logs only when at least 60 seconds have passed since lastOfflineMessage
        /// and always sleeps one second first, so a caller looping on it polls about once per
        /// second.
        /// </summary>
        public bool ConnectionIsOffline(DateTime lastOfflineMessage, EletronicOutputConnectionVO connection)
        {
            if (!SettingsOutputConnectionStatusManager.Instance.IsOnline(((TorrelioEletronicJobVO)_processorVO.TorrelioJob).CertficateName, connection.Id))
            {
                var range = DateTime.Now.Subtract(lastOfflineMessage);
                // For example, if lastOfflineMessage was 75 seconds ago, the message is logged; at
                // 30 seconds it is skipped.
                if (range.TotalSeconds >= 60)
                {
                    Log.DebugFormat("Conexão {0} ID {1} está offline. Lotes desta conexão estão aguardando na fila de envio",
                        connection.Name, connection.Id);

                    lastOfflineMessage = DateTime.Now;
                }
                Thread.Sleep(1000);

                return true;
            }

            return false;
        }

        /// <summary>
        /// If reading the lists throws, the exception is swallowed and the method falls through to
        /// return true, so an error counts as work pending.
        /// </summary>
        public bool HasPendingProcess(SendProcessKindEnum processKind)
        {
            try
            {
                switch (processKind)
                {
                    case SendProcessKindEnum.Normal:
                        return NormalCurrentProcessorList.Count > 0 ? true : NormalProcessorsList.Count > 0;
                    case SendProcessKindEnum.NormalInsertedInALot:
                        return NormalInsertedInBatchCurrentProcessorList.Count > 0 ? true : NormalInsertedInBatchProcessorsList.Count > 0;
                    case SendProcessKindEnum.Contingency:
                        // By precedence this is (current non-empty || other contingency pending) ?
                        // true : waiting non-empty, so any of the three makes the result true.
                        return ContingencyCurrentProcessorList.Count > 0
                            || HasPendingProcessForOtherContingency()
                            ? true : ContingencyProcessorsList.Count > 0;
                    default:
                        return HasSpecificPendingProcess(processKind);
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Base version reports nothing, so Contingency depends only on its own lists unless a
        /// subclass overrides this.
        /// </summary>
        protected virtual bool HasPendingProcessForOtherContingency()
        {
            return false;
        }
    }
}
