/*
 * Queues CTe send processors into separate lists, chosen by their TpEmis value and by whether the
 * document already has the InsertedInALot status. It also makes sure a monitored send thread runs
 * for each list that is not empty. AddProcessorsList is the entry point: it writes a queued
 * message for each document, files the processor under the matching lock, then starts any missing
 * thread by its job-specific name. SendBatch records the last-sent time for the lot's kind and
 * passes the lot XML to a CTeBatchProcessor taken from the Spring context.
 * VerifyAbortToContingencyTypes works through the pending EPEC list, while KillAllCTeSendThreads
 * and UpdateJob stop the threads or repoint queued processors when the job is removed or changed.
 * Within this file, every add to or removal from a list happens under that list's lock object, and
 * the contingency list and the pending EPEC list share LockContingency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Batch;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.ADe;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor.Batch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Batch;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using JalvaTec.License.Util;
using JalvaTec.Services.Util;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;

namespace JalvaTec.eForms.New.CTeServices.Manager.Batch
{
    /// <summary>
    /// Adds the SVC lists, the pending EPEC list and their locks to the base batch queue manager;
    /// the normal and contingency lists, their locks and their thread starters are inherited.
    /// </summary>
    public class CTeBatchQueueManager : AbstractBatchQueueManager, ICTeBatchQueueManager
    {
        #region SVC

        /// <summary>
        /// Set to DateTime.Now when the SVC thread is started and again each time SendBatch hands
        /// on an SVC lot; this is local time, unlike _lastMessageLog, which is UTC.
        /// </summary>
        public DateTime _lastBatchSentSVC;

        /// <summary>
        /// Counterpart of _lastBatchSentSVC for the InsertedInALot SVC kind, set by
        /// StartSVCInsertedInALotThread and by SendBatch.
        /// </summary>
        public DateTime _lastBatchSentSVCInsertedInALot;

        #endregion

        #region Properties

        public IADeQueueManager ADeQueueManager { get; set; }

        #endregion

        #region Listas de processos

        /// <summary>
        /// AddProcessorsList adds the "4" processors here. Each pass of
        /// VerifyAbortToContingencyTypes then moves, aborts, fails or keeps each one. This list is
        /// guarded by LockContingency rather than by a lock of its own.
        /// </summary>
        public List<IProcessor> _pendingEPECProcessorsList = new List<IProcessor>();
        public List<IProcessor> _EPECInsertedInBatchProcessorsList = new List<IProcessor>();
        /// <summary>
        /// Holds the "7" and "8" processors whose document does not yet have the InsertedInALot
        /// status; guarded by _lockSVC.
        /// </summary>
        public List<IProcessor> _svcProcessorsList = new List<IProcessor>();

        /// <summary>
        /// Holds the same TpEmis values as _svcProcessorsList, but only documents that already have
        /// InsertedInALot. It has its own lock and its own thread name, so these documents are
        /// queued apart from new ones.
        /// </summary>
        public List<IProcessor> _svcInsertedInBatchProcessorsList = new List<IProcessor>();

        #endregion

        #region Locks

        /// <summary>
        /// Records the UTC time of the last "being sent in the EPEC queue" debug line, which limits
        /// that message to one every five seconds across all documents.
        /// </summary>
        public DateTime _lastMessageLog = DateTime.UtcNow;
        /// <summary>
        /// While this list is not empty, HasSpecificPendingProcess reports SVC work as pending,
        /// whatever the queued list holds.
        /// </summary>
        public List<IProcessor> _svcCurrentProcessorList = new List<IProcessor>();
        /// <summary>
        /// Plays the same role as _svcCurrentProcessorList for the SVCInsertedInALot kind.
        /// </summary>
        public List<IProcessor> _svcInsertedInALotCurrentProcessorList = new List<IProcessor>();
        /// <summary>
        /// Guards _svcProcessorsList and makes the SVC thread's alive-check and start run one
        /// caller at a time.
        /// </summary>
        public object _lockSVC = new object();
        public object _lockSVCInsertedInALot = new object();

        #endregion

        ITechnicalManagerHelper _technicalManagerHelperCTe = null;

        /// <summary>
        /// The base constructor does all setup from the processor DTO; the list and lock fields are
        /// created by their initialisers.
        /// </summary>
        public CTeBatchQueueManager(EletronicSendProcessorDTO processor) : base(processor)
        {
        }

        #region Threads de envio

        #region SVC

        /// <summary>
        /// Registers a monitored thread under the job-specific SVC name, so that ThreadIsAlive in
        /// AddProcessorsList and RemoveThread in KillAllCTeSendThreads find it by the same
        /// ThreadNamesConstants name; this manager is passed as the thread's argument.
        /// </summary>
        private void StartSVCThread()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread(
                "ProcessSVCBatchQueue",
                ThreadNamesConstants.SvcCteJobQueue(_processorVO.TorrelioJob.Id),
                ThreadPriority.Highest,
                false
                , new object[] { this });
            _thSVCIsAlive = true;
            // Resetting the last-sent time here makes the time since the last SVC send count from
            // the thread start, not from a send made before the thread was restarted.
            _lastBatchSentSVC = DateTime.Now;
        }

        /// <summary>
        /// Counterpart of StartSVCThread for the InsertedInALot SVC list; its separate thread name
        /// lets both SVC threads run at the same time for one job.
        /// </summary>
        private void StartSVCInsertedInALotThread()
        {
            ConnectorServiceThreadManager.Instance.CreateMonitoredThread(
                "ProcessSVCInsertedInBatchQueue",
                ThreadNamesConstants.SvcCteJobQueueInsertedInBatch(_processorVO.TorrelioJob.Id),
                ThreadPriority.Highest,
                false, new object[] { this });
            _thSVCInsertedInALotIsAlive = true;
            _lastBatchSentSVCInsertedInALot = DateTime.Now;
        }

        #endregion

        #endregion

        public override void AddProcessorsList(List<IProcessor> processors)
        {
            // Any exception stops the rest of the call: processors after the failing one are not
            // queued, no further threads are started, and the error is only logged.
            try
            {
                // The pending-batch manager is created on the first call only. The result of
                // CreateMonitoredThread is cast to ISendPendingBatchManager, so a result of
                // another type throws InvalidCastException, which the catch below logs.
                if (SendPendingManager == null)
                    SendPendingManager =
                        (ISendPendingBatchManager)ConnectorServiceThreadManager.Instance.CreateMonitoredThread("SendPendingBatchManager", "GLP", ThreadPriority.Normal, true);

                foreach (IProcessor proc in processors)
                {
                    // These objects carry only the ids. If the insert rejects them with a not-null
                    // property error, TryInsertLogMessage retries with the LogDocument loaded from
                    // the database.
                    var processVO = new ProcessVO { Id = proc.ProcessorData.ProcessID };
                    var logDocVO = new LogDocumentVO { Id = proc.ProcessorData.LogDocID };

                    Log.DebugFormat("Iniciando método addProcessorsList para a chave " + proc.ProcessorData.DocumentKey);

                    // Logging failures are handled inside TryInsertLogMessage, so a failed insert
                    // does not stop this processor from being queued.
                    TryInsertLogMessage(proc, processVO, logDocVO, proc.ProcessorData.LogDocID);

                    // Routing is by the exact TpEmis string. A value that matches no case is not
                    // queued, yet its queued message has already been written above and the
                    // closing debug line below still runs.
                    switch (proc.ProcessorData.TpEmis)
                    {
                        case "1":
                            // The flag is read from the stored document status, so a document that
                            // already has InsertedInALot goes to the separate list and its
                            // separate thread.
                            proc.ProcessorData.InsertedInALot = _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentStatusService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot));
                            
                            if (proc.ProcessorData.InsertedInALot)
                            {
                                // Like NormalProcessorsList, this list is added to under its
                                // lock.
                                lock (LockNormalInsertedInBatch)
                                {
                                    NormalInsertedInBatchProcessorsList.Add(proc);
                                }
                            }
                            else
                            {
                                lock (LockNormal)
                                {
                                    NormalProcessorsList.Add(proc);
                                }
                            }

                            break;
                        case "4":
                            // For "4" the flag is stored on the processor, but both outcomes go to
                            // the pending EPEC list. VerifyAbortToContingencyTypes later reads
                            // InsertedInALot to decide whether the abort-request, timeout and
                            // cStat rules may abort the document.
                            proc.ProcessorData.InsertedInALot = _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentStatusService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot));
                            
                            lock (LockContingency)
                            {
                                _pendingEPECProcessorsList.Add(proc);
                            }

                            break;
                        // For "2" and "5" there is no status lookup, so InsertedInALot keeps
                        // whatever value the processor already had.
                        case "2":
                        case "5":
                            lock (LockContingency)
                            {
                                ContingencyProcessorsList.Add(proc);
                            }
                            break;
                        case "7":
                        case "8":
                            // Uses the same split as "1", but into the two SVC lists and under the
                            // two SVC locks.
                            proc.ProcessorData.InsertedInALot = _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentStatusService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot));
                            
                            if (proc.ProcessorData.InsertedInALot)
                            {
                                lock (_lockSVCInsertedInALot)
                                {
                                    _svcInsertedInBatchProcessorsList.Add(proc);
                                }
                            }
                            else
                            {
                                lock (_lockSVC)
                                {
                                    _svcProcessorsList.Add(proc);
                                }
                            }

                            break;
                    }

                    Log.DebugFormat("Finalizado método addProcessorsList para a chave " + proc.ProcessorData.DocumentKey);
                }

                // For each list that is not empty, the job-named thread is started if it is not
                // alive. The check and the start run inside the list's lock, so concurrent callers
                // do them one at a time.
                if (ContingencyProcessorsList.Count > 0)
                {
                    lock (LockContingency)
                    {
                        if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ContingencyJobQueue(_processorVO.TorrelioJob.Id)))
                            StartContingencyThread();
                    }
                }

                // The pending EPEC list is served by the same contingency thread name, so either
                // this list or the contingency list being non-empty can start that thread.
                if (_pendingEPECProcessorsList.Count > 0)
                {
                    lock (LockContingency)
                    {
                        if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ContingencyJobQueue(_processorVO.TorrelioJob.Id)))
                            StartContingencyThread();
                    }
                }

                if (NormalProcessorsList.Count > 0)
                {
                    lock (LockNormal)
                    {
                        if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.NormalJobQueue(_processorVO.TorrelioJob.Id)))
                            StartNormalThread();
                    }
                }

                if (NormalInsertedInBatchProcessorsList.Count > 0)
                {
                    lock (LockNormalInsertedInBatch)
                    {
                        if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.NormalJobQueueInsertedInBatch(_processorVO.TorrelioJob.Id)))
                            StartNormalInsertedInALotThread();
                    }
                }

                if (_svcProcessorsList.Count > 0)
                {
                    lock (_lockSVC)
                    {
                        if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.SvcCteJobQueue(_processorVO.TorrelioJob.Id)))
                            StartSVCThread();
                    }
                }

                if (_svcInsertedInBatchProcessorsList.Count > 0)
                {
                    lock (_lockSVCInsertedInALot)
                    {
                        if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.SvcCteJobQueueInsertedInBatch(_processorVO.TorrelioJob.Id)))
                            StartSVCInsertedInALotThread();
                    }
                }

                // The memory release runs when at least one list holds more than ProcessLimit
                // entries. For example, with ProcessLimit 100 and 101 normal processors queued, it
                // runs even if every other list is empty. It is given the incoming batch.
                if (!(NormalProcessorsList.Count <= ProcessLimit &&
                    NormalInsertedInBatchProcessorsList.Count <= ProcessLimit &&
                    ContingencyProcessorsList.Count <= ProcessLimit &&
                    _svcProcessorsList.Count <= ProcessLimit &&
                    _svcInsertedInBatchProcessorsList.Count <= ProcessLimit &&
                    _pendingEPECProcessorsList.Count <= ProcessLimit &&
                    _EPECInsertedInBatchProcessorsList.Count <= ProcessLimit))
                {
                    MemoryHelper.FreeMemoryOfProcessors(processors);
                }

                Log.DebugFormat("Final do método addProcessorsList");
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Erro adicionando processos de envio. Detalhes {0}", ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Makes at most two attempts. The first uses the id-only LogDocumentVO; the second uses
        /// the LogDocument loaded by id, and runs only when the failure looks like a not-null
        /// property error. Any other error is logged and swallowed, so the caller goes on either
        /// way.
        /// </summary>
        private void TryInsertLogMessage(IProcessor proc, ProcessVO process, LogDocumentVO logdoc, long logDocId)
        {
            try
            {
                InsertLogMessage(proc, process, logdoc);
                return;
            }
            catch (Exception ex)
            {
                Log.Warn($"Falha ao inserir log para LogDocID {logDocId}. Detalhes: {ex.FormatExceptionMsg()}");

                if (IsNotNullPropertyException(ex))
                {
                    RetryInsertLogMessageWithReload(proc, process, logDocId);
                }
                else
                {
                    Log.Error($"Erro inesperado ao tentar inserir log para LogDocID {logDocId}. Detalhes: {ex.FormatExceptionMsg()}");
                }
            }
        }
        
        /// <summary>
        /// Outside the central environment only DocumentoEnfileiradoNaFilaDeEnvio is written. In the central environment
        /// COLOCANDO_DOCUMENTO_NA_FILA_DE_ENVIO is written, plus DocumentoSemInformacoesContingencia for contingency modes without a related document.
        /// </summary>
        private void InsertLogMessage(IProcessor proc, ProcessVO process, LogDocumentVO logdoc)
        {
            // Each insert goes through _databaseAccessFacade.InvokeSingleMethod with the id-only
            // or reloaded VOs passed in by the caller.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _databaseAccessFacade.InvokeSingleMethod(() =>
                     _pool.LogDocumentMessageService.InsertLogMessage(
                         process,
                         logdoc,
                         MessageKindEnum.Geral,
                         StatusMessages.Informativo,
                         (int)Messages.DocumentoEnfileiradoNaFilaDeEnvio,
                     messageType: MessageType.Geral));
            }
            else
            {
                _databaseAccessFacade.InvokeSingleMethod(() =>
                     _pool.LogDocumentMessageService.InsertLogMessage(
                         process,
                         logdoc,
                         MessageKindEnum.Geral,
                         StatusMessages.Informativo,
                         (int)Messages.COLOCANDO_DOCUMENTO_NA_FILA_DE_ENVIO,
                     messageType: MessageType.Geral));

                // Because && evaluates left to right, HasRelatedDocument runs first for every
                // TpEmis, and it is called on the pool directly rather than through
                // _databaseAccessFacade. Of the values that AddProcessorsList routes, only "1"
                // never gets the extra message.
                if (!_pool.RelatedDocumentService.HasRelatedDocument(proc.ProcessorData.LogDocID) && proc.ProcessorData.TpEmis.IsIn(new string[] { "2", "4", "5", "7", "8" }))
                {
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentMessageService.InsertLogMessage(
                            process,
                            logdoc,
                            MessageKindEnum.Geral,
                            StatusMessages.Informativo,
                            (int)Messages.DocumentoSemInformacoesContingencia,
                            messageType: MessageType.Geral));
                }
            }
        }

        /// <summary>
        /// Reloads the LogDocument by id and runs InsertLogMessage again with the loaded entity. A
        /// null result or a second failure is logged as an error and the message is not written.
        /// </summary>
        private void RetryInsertLogMessageWithReload(IProcessor proc, ProcessVO process, long logDocId)
        {
            var logdocReloaded = _databaseAccessFacade.InvokeSingleMethod(() =>
                _pool.LogDocumentService.GetById(logDocId));

            if (logdocReloaded != null)
            {
                try
                {
                    InsertLogMessage(proc, process, logdocReloaded);
                    return;
                }
                catch (Exception secondEx)
                {
                    Log.Error($"Segunda tentativa falhou ao inserir log com LogDoc recarregado (ID: {logDocId}). Detalhes: {secondEx.FormatExceptionMsg()}");
                }
            }
            else
            {
                Log.Error($"Não foi possível carregar LogDocument do banco para o ID {logDocId}. Log não será inserido.");
            }
        }

        /// <summary>
        /// Matches first by exception type, then by a case-insensitive search of the message text,
        /// so an exception of another type carrying that text also counts. Only the outer
        /// exception's message is checked, not any inner exception.
        /// </summary>
        private bool IsNotNullPropertyException(Exception ex)
        {
            if (ex is NHibernate.PropertyValueException)
                return true;

            if (!string.IsNullOrEmpty(ex.Message) &&
                 ex.Message.IndexOf("not-null property references a null or transient value", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return true;
            }

            return false;
        }

        #region IBatchQueueManager

        /// <summary>
        /// Any entry in the pending EPEC list counts, whether or not it is InsertedInALot; the list
        /// is read without taking LockContingency.
        /// </summary>
        protected override bool HasPendingProcessForOtherContingency()
        {
            return _pendingEPECProcessorsList.Any();
        }

        /// <summary>
        /// For each SVC kind, a non-empty current list counts as pending even when the queued list
        /// is empty. Any other kind, and any exception while reading the counts, is reported as
        /// pending.
        /// </summary>
        protected override bool HasSpecificPendingProcess(SendProcessKindEnum kind)
        {
            try
            {
                switch (kind)
                {
                    case SendProcessKindEnum.SVC:
                        if (_svcCurrentProcessorList.Count == 0)
                        {
                            return _svcProcessorsList.Count > 0;
                        }
                        else return true;
                    case SendProcessKindEnum.SVCInsertedInALot:
                        if (_svcInsertedInALotCurrentProcessorList.Count == 0)
                        {
                            return _svcInsertedInBatchProcessorsList.Count > 0;
                        }
                        else return true;
                    default:
                        return true;
                }
            }
            catch { return true; }
        }

        protected override void SendBatch(IBatchToSendDTO lot, SendProcessKindEnum processKind, ConnectionVO connection, IProcessorDTO processor)
        {
            // A null or empty lot XML returns before any timestamp changes, so the last-sent time
            // for a kind advances only when a lot is actually passed on.
            if (string.IsNullOrEmpty(lot.XmlLot))
                return;

            // A kind not listed here leaves every timestamp unchanged, but its lot is still sent.
            switch (processKind)
            {
                case SendProcessKindEnum.Normal:
                    LastBatchSentNormal = DateTime.Now;
                    break;
                case SendProcessKindEnum.NormalInsertedInALot:
                    LastBatchSentNormalInsertedInBatch = DateTime.Now;
                    break;
                case SendProcessKindEnum.Contingency:
                    LastBatchSentContingency = DateTime.Now;
                    break;
                case SendProcessKindEnum.SVC:
                    _lastBatchSentSVC = DateTime.Now;
                    break;
                case SendProcessKindEnum.SVCInsertedInALot:
                    _lastBatchSentSVCInsertedInALot = DateTime.Now;
                    break;
            }

            // Each lot gets a new CTeBatchProcessor from the Spring context, built with this
            // processor DTO and this connection.
            IBatchProcessor batch = (IBatchProcessor)SpringContextManager.Instance.GetObject("CTeBatchProcessor", new object[] { processor, connection });
            batch.SendBatch(lot.XmlLot, lot.processors, false, Convert.ToInt64(lot.LotID), lot.LotDate);
            
            // The lot's processor list is emptied and released after the send, so the lot no
            // longer holds the processors.
            lot.processors.Clear();
            lot.processors = null;
        }

        #endregion

        #region Abort to contingency methods

        /// <summary>
        /// The whole pass runs under LockContingency. RemoveAll drops a processor when the
        /// predicate returns true: the processor was moved to the contingency list, was marked
        /// failed, or Abort returned true. Returning false keeps the processor for a later pass.
        /// </summary>
        public override void VerifyAbortToContingencyTypes(TorrelioEletronicJobVO job)
        {
            // The abort manager, abort-request manager and XML helper are fetched from the Spring
            // context on every call rather than kept in fields.
            var _abortManager = (IAbortManager)SpringContextManager.Instance.GetObject("CTeAbortManager");
            var _abortRequestManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
            var _xmlHelperCTe = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");

            lock (LockContingency)
            {
                _pendingEPECProcessorsList.RemoveAll(proc =>
                {
                    // A document that cannot be manipulated is kept. This return comes before the
                    // try, so the finally below does not run, and LiberateDocument is called only
                    // for documents that passed this check.
                    if (!EPECDocumentManager.CanManipulateDocument(proc.ProcessorData.LogDocID))
                    {
                        // With this check, a pass over many blocked documents writes at most one
                        // debug line, and later passes stay silent until five seconds after the
                        // last line.
                        if (DateTime.UtcNow.Subtract(_lastMessageLog).TotalSeconds >= 5)
                        {
                            Log.DebugFormat("O LogDocID {0} está sendo enviado na fila de EPEC então não será verificado o abort no momento.", proc.ProcessorData.LogDocID);

                            _lastMessageLog = DateTime.UtcNow;
                        }

                        return false;
                    }

                    try
                    {
                        ProcessVO epecSendProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                              _pool.ProcessService.GetProcess(proc.ProcessorData.LogDocID, ProcessorEnum.PROCESS_EPEC_ADD_LOTS_PROCESSOR));

                        // A missing EPEC send process becomes id 0, which is then used as the
                        // process filter for the rejected-status lookup below.
                        var epecSendProcessId = epecSendProcess?.Id ?? 0;

                        var hasDeniedStatus = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.LogDocumentStatusService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.Forbidden));

                        // A Forbidden document is moved to the contingency list and removed from
                        // the pending list, unless a step throws. Before the move, dhEmi may be
                        // rewritten and the XML signed again.
                        if (hasDeniedStatus)
                        {
                            var connectionCTe = (CteConnectionVO)proc.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection;

                            /*
                             * Esse processo só ocorre com no caso do Cliente estar usando Versão 3.00 ou 4.00 no CTe
                             * E Com o novo Campo de Epec Habilitado no Job
                             */
                            if (((TorrelioJobVO) job).JobConfigXmlObject.Fields.UpdateHourOnDhEmiForEpec && (connectionCTe.CabVersionEPECReceipt == "3.00" || connectionCTe.CabVersionEPECReceipt == "4.00"))
                            {
                                // Loads the EPEC process that has the Forbidden status, then its
                                // ProcessData, and takes the dhEmi value of that stored document
                                // as the source value for the current XML.
                                var epecProcess = _databaseAccessFacade.InvokeSingleMethod(() =>
                                    _pool.ProcessService.GetProcess(proc.ProcessorData.LogDocID, ProcessorEnum.PROCESS_EPEC_ADD_LOTS_PROCESSOR, LogDocumentStatusEnum.Forbidden));

                                //Carga não feita no Pool de Ligações Originais.
                                epecProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                                    _pool.ProcessDataService.GetById(epecProcess.ProcessDataId));

                                var dhEmiValue = XDocument.Parse(epecProcess.ProcessData.DocumentLegacy).FindElement("dhEmi").ValueOrDefault(); // Fonte de Informação

                                // The current dhEmi element is serialised and its namespace
                                // removed, so that its text matches how it appears in eXml. It is
                                // then swapped by plain string substitution, and string.Replace
                                // changes every identical occurrence.
                                var dhEmiToRemove = _xmlHelperCTe.RemoveNamespaceFromXml(
                                        XDocument.Parse(proc.ProcessorData.eXml).FindElement("dhEmi").ToString());

                                proc.ProcessorData.eXml =
                                    proc.ProcessorData.eXml.Replace(dhEmiToRemove, $"<dhEmi>{dhEmiValue}</dhEmi>");

                                proc.ProcessorData.eXml = _technicalManagerHelperCTe.AddTechnicalManagerTags(
                                    proc.ProcessorData.eXml, TorrelioJobTypeEnum.CTe, (int)connectionCTe.Uf, Log);

                                // The XML is signed again after the edits, with the IsOnline state
                                // of the job's certificate and the CTe connection passed to
                                // SignXML.
                                proc.ProcessorData.eXml = _xmlHelperCTe.SignXML(proc.ProcessorData.eXml,
                                    ((TorrelioEletronicJobVO)proc.ProcessorData.TorrelioJob).CertficateName,
                                    SettingsOutputConnectionStatusManager.Instance.IsOnline(((TorrelioEletronicJobVO)proc.ProcessorData.TorrelioJob).CertficateName, connectionCTe.Id), _xmlHelperCTe.SignCTe);

                                // The ProcessData row is loaded, DocumentLegacy is set to the new
                                // XML, and UpdateById is given CompressedDocumentLegacy as the
                                // property to write.
                                var currentProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                                    _pool.ProcessDataService.GetById(proc.ProcessorData.ProcessDataID));

                                currentProcessData.DocumentLegacy = proc.ProcessorData.eXml; //Workaround

                                _databaseAccessFacade.InvokeSingleMethod(() =>
                                    _pool.ProcessDataService.UpdateById(currentProcessData, currentProcessData.GetPropertyInfo(() =>
                                        currentProcessData.CompressedDocumentLegacy)));
                            }
                            else
                            {
                                // Applies only when the connection is set to use the EPEC
                                // authorization date: dhEmi is replaced by the dhRegEvento value
                                // found in the EPEC send process's return XML.
                                if (connectionCTe.ConfigXmlObject.Fields.UseEPECAuthorizationDate)
                                {
                                    var readyToSend = true;

                                    // Reloads the EPEC ProcessData every 100 ms until RetXml is
                                    // not empty. LockContingency is held the whole time, so
                                    // nothing else can add to or remove from the contingency or
                                    // pending EPEC lists while this waits.
                                    while (readyToSend)
                                    {
                                        epecSendProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                                            _pool.ProcessDataService.GetById(epecSendProcess.ProcessDataId));

                                        if (string.IsNullOrEmpty(epecSendProcess.ProcessData.RetXml))
                                        {
                                            Thread.Sleep(100);
                                        }
                                        else
                                        {
                                            var dhEmiToRemove = _xmlHelperCTe.RemoveNamespaceFromXml(
                                                XDocument.Parse(proc.ProcessorData.eXml).FindElement("dhEmi").ToString());

                                            var dhEmiToInsert = $"<dhEmi>{XDocument.Parse(epecSendProcess.ProcessData.RetXml).FindElement("dhRegEvento").ValueOrDefault()}</dhEmi>";

                                            proc.ProcessorData.eXml = proc.ProcessorData.eXml.Replace(dhEmiToRemove, dhEmiToInsert);

                                            proc.ProcessorData.eXml = _technicalManagerHelperCTe.AddTechnicalManagerTags(proc.ProcessorData.eXml, TorrelioJobTypeEnum.CTe, (int)connectionCTe.Uf, Log);

                                            proc.ProcessorData.eXml = _xmlHelperCTe.SignXML(proc.ProcessorData.eXml,
                                                ((TorrelioEletronicJobVO)proc.ProcessorData.TorrelioJob).CertficateName,
                                                SettingsOutputConnectionStatusManager.Instance.IsOnline(((TorrelioEletronicJobVO)proc.ProcessorData.TorrelioJob).CertficateName, connectionCTe.Id), _xmlHelperCTe.SignCTe);

                                            var currentProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                                            _pool.ProcessDataService.GetById(proc.ProcessorData.ProcessDataID));

                                            currentProcessData.DocumentLegacy = proc.ProcessorData.eXml; //Workaround

                                            _databaseAccessFacade.InvokeSingleMethod(() =>
                                                _pool.ProcessDataService.UpdateById(currentProcessData, currentProcessData.GetPropertyInfo(() =>
                                                    currentProcessData.CompressedDocumentLegacy)));

                                            readyToSend = false;
                                        }
                                    }
                                }
                            }

                            // Runs for both Forbidden branches, including when neither rewrite
                            // applies, so the document moves with its XML unchanged.
                            ContingencyProcessorsList.Add(proc);
                            return true;
                        }

                        // From here on, the job passed in supplies the contingency flags and
                        // SendTimeOut, not the job stored on the processor.
                        var jobFields = ((TorrelioJobVO)job).JobConfigXmlObject.Fields;

                        // True when UseOffline is set, or when at least two of UseEPEC, UseSVC and
                        // UseFSDA are set. For example, UseEPEC with UseFSDA gives true, while
                        // UseEPEC alone gives false.
                        var hasOtherContingency = jobFields.UseEPEC && (jobFields.UseSVC || jobFields.UseFSDA) ||
                                                  jobFields.UseSVC && (jobFields.UseEPEC || jobFields.UseFSDA) ||
                                                  jobFields.UseOffline ||
                                                  jobFields.UseFSDA && (jobFields.UseSVC || jobFields.UseEPEC) ||
                                                  jobFields.UseOffline && jobFields.UseEPEC;

                        var rejectedStatusList = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(proc.ProcessorData.LogDocID, epecSendProcessId, LogDocumentStatusEnum.Rejected));

                        var hasStatusRejected = rejectedStatusList.Any();

                        // The character at index 34 of the key, after its prefix is removed, picks
                        // the connection: "1" or "4" use the job's output connection, and any
                        // other value uses the SVC connection. A shorter key throws out of the
                        // predicate, and the finally still releases the document.
                        var connectionToUse = proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1).IsEqualsAny(new string[] { "1", "4" })
                                                    ? (CteConnectionVO)((TorrelioJobVO)job).TorrelioLinkComponent.OutputConnection
                                                    : ((TorrelioCteJobVO)job).SVCConnection;

                        var isConnectionOffline = !SettingsOutputConnectionStatusManager.Instance.IsOnline(job.CertficateName, connectionToUse.Id);

                        var isConnectionUnstable = UnstableConnectionManager.Instance.IsConnectionUnstable(connectionToUse.Id, job.CertficateName, "1", false);

                        // Because && binds tighter than ||, this reads as: (another contingency
                        // and an unstable connection and TpEmis not "4") or (another contingency
                        // and CanAbortEpec for the key). So for a "4" document, an unstable
                        // connection alone never aborts.
                        var canAbortUnstableConnection = hasOtherContingency && isConnectionUnstable && proc.ProcessorData.TpEmis != "4" || (hasOtherContingency && UnstableConnectionManager.Instance.CanAbortEpec(proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix()));

                        // Only the first rejected status is compared with the cStat list;
                        // hasStatusRejected guards the [0] access.
                        var hasCStatRejected = hasStatusRejected && rejectedStatusList[0].CStat.IsIn(SendManager.cStatsToAbortEPECCTe.ToArray());

                        var canAbortEpecRejeitado = hasCStatRejected && hasOtherContingency;

                        var canAbortRecordInEpec = _abortRequestManager.ContainsDocument(proc.ProcessorData.LogDocID);

                        // Minutes since StartDateInSendQueue are compared with job.SendTimeOut.
                        // For example, a document queued 12 minutes ago with SendTimeOut 10
                        // qualifies if another contingency exists and TpEmis is not "4".
                        var canAbortByTimeOut = proc.ProcessorData.TpEmis != "4" && hasOtherContingency && (DateTime.Now.Subtract(proc.ProcessorData.StartDateInSendQueue).TotalMinutes) > job.SendTimeOut;

                        // The unstable-connection rule applies even to InsertedInALot documents;
                        // the abort-request, timeout and cStat rules apply only to documents
                        // without InsertedInALot.
                        if (canAbortUnstableConnection || !proc.ProcessorData.InsertedInALot && (canAbortRecordInEpec || canAbortByTimeOut || canAbortEpecRejeitado))
                        {
                            Log.DebugFormat("Removando chave {0} da lista de abort", proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix());

                            // The key is removed from the unstable-connection abort list before
                            // Abort runs, and Abort's result decides whether the processor leaves
                            // the pending list.
                            UnstableConnectionManager.Instance.RemoveToAbort(proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix());

                            return _abortManager.Abort(proc, ProcessorEnum.PROCESS_ABORT_EPEC);
                        }
                        else if (hasStatusRejected && !hasOtherContingency)
                        {
                            // A rejection with no other contingency ends the document: the process
                            // is set to Error, the document to Finalized, an error message and a
                            // Failed status carrying the first rejected cStat are written, and the
                            // processor is dropped from the queue.
                            var process = _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.ProcessService.GetById(proc.ProcessorData.ProcessID));
                            process.ProcessStatus = ProcessStatusEnum.Error;

                            var logdoc = _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentService.GetById(proc.ProcessorData.LogDocID));
                            logdoc.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;

                            // Each update names a single property, so only ProcessStatus and
                            // DocumentStatus are written back.
                            _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() =>
                                    process.ProcessStatus)));

                            _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentMessageService.InsertLogMessage(
                                    process,
                                    logdoc,
                                    MessageKindEnum.Geral,
                                    StatusMessages.Erro,
                                    (int)Messages.ErroDocumentoRejeitado));

                            _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentStatusService.InsertLogStatus(
                                    process,
                                    logdoc,
                                    rejectedStatusList[0].CStat,
                                    LogDocumentStatusEnum.Failed));

                            _databaseAccessFacade.InvokeSingleMethod(() =>
                                _pool.LogDocumentService.UpdateById(logdoc, logdoc.GetPropertyInfo(() =>
                                    logdoc.DocumentStatus)));

                            return true;
                        }
                        else
                        {
                            // Keeps the document for the next pass, for example one that is
                            // neither rejected nor past the timeout.
                            return false;
                        }
                    }
                    finally
                    {
                        // Releases the document on every path after the manipulation check,
                        // including the Forbidden move, an abort and any exception.
                        EPECDocumentManager.LiberateDocument(proc.ProcessorData.LogDocID);
                    }
                });
            }
        }

        #endregion

        #region Job Destroyed

        /// <summary>
        /// Removes the five job-named send threads first, then purges the queued processors of that
        /// job, so the threads are gone before the lists are emptied.
        /// </summary>
        public override void KillAllCTeSendThreads(TorrelioCteJobVO job)
        {
            // The manager keeps the destroyed job as its current job; the thread names below are
            // built from job.Id directly.
            _processorVO.TorrelioJob = job;

            Log.Debug($"Finalizando threads de envio do job {job.Id} - {job.JobName}...");

            /*
             * Finalização das threads
             */
            ConnectorServiceThreadManager.Instance.RemoveThread(ThreadNamesConstants.ContingencyJobQueue(job.Id));
            ConnectorServiceThreadManager.Instance.RemoveThread(ThreadNamesConstants.NormalJobQueue(job.Id));
            ConnectorServiceThreadManager.Instance.RemoveThread(ThreadNamesConstants.NormalJobQueueInsertedInBatch(job.Id));
            ConnectorServiceThreadManager.Instance.RemoveThread(ThreadNamesConstants.SvcCteJobQueue(job.Id));
            ConnectorServiceThreadManager.Instance.RemoveThread(ThreadNamesConstants.SvcCteJobQueueInsertedInBatch(job.Id));

            Log.Debug($"As threads de envio do job {job.Id} - {job.JobName} foram finalizadas com sucesso!");

            // Only processors whose job id matches are removed; processors of other jobs stay
            // queued.
            lock (LockNormal)
            {
                NormalProcessorsList.RemoveAll(y => y.ProcessorData.TorrelioJob.Id == job.Id);
            }
            lock (LockNormalInsertedInBatch)
            {
                NormalInsertedInBatchProcessorsList.RemoveAll(y => y.ProcessorData.TorrelioJob.Id == job.Id);
            }
            lock (LockContingency)
            {
                ContingencyProcessorsList.RemoveAll(y => y.ProcessorData.TorrelioJob.Id == job.Id);
            }
            // The pending EPEC list shares LockContingency with the contingency list, so the same
            // object is locked a second time here.
            lock (LockContingency)
            {
                _pendingEPECProcessorsList.RemoveAll(y => y.ProcessorData.TorrelioJob.Id == job.Id);
            }
            lock (_lockSVC)
            {
                _svcProcessorsList.RemoveAll(y => y.ProcessorData.TorrelioJob.Id == job.Id);
            }
            lock (_lockSVCInsertedInALot)
            {
                _svcInsertedInBatchProcessorsList.RemoveAll(y => y.ProcessorData.TorrelioJob.Id == job.Id);
            }
        }

        #endregion

        #region Job Updated

        /// <summary>
        /// Points every queued processor at the new job object, so later reads through the
        /// processor see it, such as the connection and certificate in the Forbidden branch of
        /// VerifyAbortToContingencyTypes. Unlike KillAllCTeSendThreads, this does not filter by job
        /// id.
        /// </summary>
        public override void UpdateJob(TorrelioCteJobVO newJob)
        {
            // The manager's own job is replaced first; the thread names built from
            // _processorVO.TorrelioJob.Id in AddProcessorsList then use the new job's id.
            _processorVO.TorrelioJob = newJob;

            lock (LockNormal)
            {
                NormalProcessorsList.ForEach(y => y.ProcessorData.TorrelioJob = newJob);
            }
            lock (LockNormalInsertedInBatch)
            {
                NormalInsertedInBatchProcessorsList.ForEach(y => y.ProcessorData.TorrelioJob = newJob);
            }
            lock (LockContingency)
            {
                ContingencyProcessorsList.ForEach(y => y.ProcessorData.TorrelioJob = newJob);
            }
            lock (LockContingency)
            {
                _pendingEPECProcessorsList.ForEach(y => y.ProcessorData.TorrelioJob = newJob);
            }
            lock (_lockSVC)
            {
                _svcProcessorsList.ForEach(y => y.ProcessorData.TorrelioJob = newJob);
            }
            lock (_lockSVCInsertedInALot)
            {
                _svcInsertedInBatchProcessorsList.ForEach(y => y.ProcessorData.TorrelioJob = newJob);
            }
        }

        #endregion
    }
}
