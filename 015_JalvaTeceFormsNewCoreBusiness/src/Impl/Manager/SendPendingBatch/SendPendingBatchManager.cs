/*
 * Keeps failed electronic document batches in memory, keyed by certificate name and then by output
 * connection id, and retries them one at a time per connection from a monitored background thread.
 * Add stores a trimmed copy of each batch that holds only log document and process ids, and starts
 * the "GLP" thread when it is not running. Start then loops every two seconds through VerifyAbort,
 * Process and CheckInstance inside a database session scope. Process and EnqueueNext rebuild full
 * processors from the database before sending or queueing the head batch. MaxPendingLotsHitted and
 * TryRegisterConnectionAsOnline write offline and online connection status records as the pending
 * counts cross the configured limit. Most access to the shared dictionaries goes through one
 * static lock.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using Spring.Data.NHibernate.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using eFormsMessages = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.SendPendingBatch
{
    /// <summary>
    /// The same instance receives batches through Add and EnqueueNext and also runs the retry loop
    /// in Start.
    /// </summary>
    public class SendPendingBatchManager : ISendPendingBatchManager, IThreadManager
    {
        /// <summary>
        /// Static, so every instance of the class shares this one lock. It guards _connections,
        /// _connectionsOffs and the batch lists inside them, and Add holds it while it checks for
        /// and creates the monitoring thread.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Each CheckInstance pass sets this to whether any connection still has a batch in
        /// processing or pending. It is read only inside CheckInstance.
        /// </summary>
        private bool _keepAlive;
        private IServicesPool _pool = null;
        private IXmlHelper _xmlHelper = null;
        private IProcessorHelper _processorHelper = null;
        /// <summary>
        /// Most database calls here go through this wrapper's InvokeSingleMethod. The connection
        /// status writes and the output connection lookup call _pool directly.
        /// </summary>
        protected IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Maps certificate name, then output connection id, to that connection's state: the batch
        /// being sent (BatchInProcessing), the ordered PendingBatches behind it and the StartTime
        /// of the last send attempt. Add creates entries and this class never removes them. An
        /// entry whose lists are empty is treated as idle.
        /// </summary>
        private IDictionary<string, Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO>>
            _connections =
                new Dictionary<string, Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO>>();

        /// <summary>
        /// Maps a connection id to the certificate names for which MaxPendingLotsHitted has written
        /// an offline status (0). TryRegisterConnectionAsOnline removes a name once it writes the
        /// online status (1), so each transition is recorded once.
        /// </summary>
        private Dictionary<long, List<string>> _connectionsOffs = new Dictionary<long, List<string>>();
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendPendingLotsManager);

        /// <summary>
        /// Private, so instances cannot be created with new from outside the class.
        /// </summary>
        private SendPendingBatchManager()
        {
        }

        /// <summary>
        /// Runs on the "GLP" monitored thread that Add creates. VerifyAbort runs before Process, so
        /// aborted documents are dropped before anything is resent. CheckInstance runs after the
        /// send step.
        /// </summary>
        public void Start()
        {
            _log.Info("Gerenciador de lotes pendentes de envio inicializado");
            // CheckInstance calls RemoveThread once no work is left, and this condition is then
            // checked again before the next cycle.
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive("GLP") && Instance.InstanceManager.InstanceIsAlive)
            {
                Thread.Sleep(2000);

                using (SessionScope session = SessionHelper.CreateSessionScope())
                {
                    // An exception from any of the three steps is logged and skips the remaining
                    // steps for this pass only. The loop continues with the next cycle.
                    try
                    {
                        //Rotina do serviço de envio de lote
                        VerifyAbort();
                        Process();
                        CheckInstance();
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat("Erro na execução do gerenciador de lotes pendentes de envio. Detalhes {0}", ExceptionHelper.FormatExceptionMsg(e));
                    }
                    finally
                    {
                        // The scope is closed and disposed explicitly, and the using block
                        // disposes it again on exit.
                        session.Close();
                        session.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Verifica se a conexão já atingiu o máximo de lotes pendentes configurada
        /// </summary>
        /// <param name="certificateName"></param>
        /// <param name="maxPendingLotsAllowed"></param>
        /// <param name="connectionId"></param>
        /// <returns>false para caso a conexão tenha atingido o máximo de lotes pendentes configurado</returns>
        public bool MaxPendingLotsHitted(string certificateName, int maxPendingLotsAllowed, long connectionId,
            string connectionName)
        {
            // A limit below 1 turns the check off: the method returns true without counting
            // anything and without touching the online or offline state.
            if (maxPendingLotsAllowed < 1)
                return true;
            lock (lockObject)
            {
                // A certificate or connection not yet tracked has nothing pending, so it falls
                // through to TryRegisterConnectionAsOnline and returns true.
                if (_connections.ContainsKey(certificateName))
                {
                    if (_connections[certificateName].ContainsKey(connectionId))
                    {
                        // Only batches flagged IsNormalOrSVCTpEmis are counted, both waiting and
                        // in processing. Example: with a limit of 3, two flagged pending batches
                        // plus a flagged batch in processing give 3, so the limit is hit and the
                        // method returns false.
                        int count = 0;
                        foreach (var item in _connections[certificateName][connectionId].PendingBatches)
                        {
                            if (item.IsNormalOrSVCTpEmis)
                                count++;
                        }
                        if (_connections[certificateName][connectionId].BatchInProcessing != null
                            && _connections[certificateName][connectionId].BatchInProcessing.IsNormalOrSVCTpEmis)
                            count++;
                        if (count >= maxPendingLotsAllowed)
                        {
                            // The offline record (0) is written only on the first hit for this
                            // connection and certificate. Later hits just return false until
                            // TryRegisterConnectionAsOnline clears the mark.
                            if (!_connectionsOffs.ContainsKey(connectionId) ||
                            !_connectionsOffs[connectionId].Contains(certificateName))
                            {
                                _pool.OutputConnectionStatusService.InsertConnectionStatus(connectionId,
                                    certificateName, 0, connectionName);
                                if (!_connectionsOffs.ContainsKey(connectionId))
                                    _connectionsOffs[connectionId] = new List<string>();
                                _connectionsOffs[connectionId].Add(certificateName);
                            }
                            return false;
                        }
                    }
                }
            }

            // Reached when under the limit, so a connection marked offline can switch back once
            // its count reaches zero.
            TryRegisterConnectionAsOnline(certificateName, connectionId, connectionName);
            return true;
        }

        /// <summary>
        /// Verifica se a conexão deve ser inserida como online dado a quantidade de lotes pendentes para uma conexão
        /// </summary>
        /// <param name="certificateName"></param>
        /// <param name="connectionId"></param>
        public void TryRegisterConnectionAsOnline(string certificateName, long connectionId, string connectionName)
        {
            // Does nothing unless this connection and certificate were marked offline. After that
            // check, _connections is indexed without a key check, so the pair must be one that Add
            // has stored.
            lock (lockObject)
            {
                if (!_connectionsOffs.ContainsKey(connectionId) ||
                    !_connectionsOffs[connectionId].Contains(certificateName))
                    return;

                // This is the same count as in MaxPendingLotsHitted, but only a count of zero
                // brings the connection back online. Example: with a limit of 3 and a count of 1,
                // MaxPendingLotsHitted returns true, yet no online record is written.
                int count = 0;
                foreach (var item in _connections[certificateName][connectionId].PendingBatches)
                {
                    if (item.IsNormalOrSVCTpEmis)
                        count++;
                }
                if (_connections[certificateName][connectionId].BatchInProcessing != null
                            && _connections[certificateName][connectionId].BatchInProcessing.IsNormalOrSVCTpEmis)
                    count++;
                if (count < 1)
                {
                    if (_connectionsOffs.ContainsKey(connectionId) &&
                        _connectionsOffs[connectionId].Contains(certificateName))
                    {
                        // Writes the online status (1) and clears the mark, so the record is
                        // written once per offline period.
                        _pool.OutputConnectionStatusService.InsertConnectionStatus(connectionId, certificateName,
                            1, connectionName);
                        _connectionsOffs[connectionId].Remove(certificateName);
                    }
                }
            }
        }

        /// <summary>
        /// Finds pending documents that must be aborted and asks the abort manager to abort them.
        /// It then shrinks or discards the affected batches, both in memory and in the batch table.
        /// The scans run under the lock, while the abort calls between them run outside it.
        /// </summary>
        private void VerifyAbort()
        {
            // Looked up from the Spring context on every call.
            IAbortRequestsManager _abortRequestsManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
            //Recuperar processors que tem cancelamento pendente 
            List<IProcessor> processorsToCheckForAbort = new List<IProcessor>();

            lock (lockObject)
            {
                // Only batches in PendingBatches are scanned; the BatchInProcessing of each
                // connection is not checked for abort here.
                foreach (Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO> sendPendingBatchDTO in _connections.Values)
                {
                    foreach (DTO.SendPedingBatch.SendPendingBatchDTO innerItem in sendPendingBatchDTO.Values)
                    {
                        foreach (DTO.SendPedingBatch.PartialPendingBatchDTO batch in innerItem.PendingBatches)
                        {

                            // The batch's age is measured from its BatchDate and compared in
                            // minutes with the configured timeouts below.
                            TimeSpan batchTimepassed = DateTime.Now.Subtract(batch.BatchDate);

                            foreach (DTO.SendPedingBatch.PartialProcessDTO process in batch.DicProcess.Values)
                            {
                                bool isForAbort = false;
                                // The full processor is rebuilt from the database for every
                                // waiting document on every pass. It is used to read tpEmis from
                                // its XML and, if selected, is passed to the abort manager.
                                IProcessor processor = GetCompleteProcessor(process.ProcessId, batch.Job, batch.QueueManager);
                                string tpEmis = XDocument.Parse(processor.ProcessorData.eXml).FindElement("tpEmis").Value;

                                // For tpEmis "1", the document is aborted when it is in the abort
                                // request queue or when the batch is older than the job's
                                // ReturnReceiptTimeout. A timeout of 0 or less turns off the age
                                // test. Example: with a timeout of 10 and a batch 12 minutes old,
                                // the document is selected.
                                if (tpEmis.IsIn("1"))
                                {
                                    //Se estiver na queue do aborto ou já passou o tempo de timeout, verificar aborto
                                    isForAbort = _abortRequestsManager.ContainsDocument(process.LogDocId) || (batch.Job.ReturnReceiptTimeout > 0 && batchTimepassed.TotalMinutes > batch.Job.ReturnReceiptTimeout);
                                }
                                else
                                {
                                    // Assumes every job here is a TorrelioCteJobVO; any other job
                                    // type leaves job null and throws, which ends this whole cycle
                                    // in the catch of Start.
                                    TorrelioCteJobVO job = batch.Job as TorrelioCteJobVO;
                                    // For tpEmis "7" or "8" with UseSVC set, the same rule applies
                                    // using SVCReturnTimeOut. Any other tpEmis, or UseSVC off,
                                    // leaves isForAbort false.
                                    if (job.JobConfigXmlObject.Fields.UseSVC && tpEmis.IsIn("7", "8"))
                                    {
                                        isForAbort = _abortRequestsManager.ContainsDocument(process.LogDocId) || (job.JobConfigXmlObject.Fields.SVCReturnTimeOut > 0 && batchTimepassed.TotalMinutes > job.JobConfigXmlObject.Fields.SVCReturnTimeOut);
                                    }
                                }
                                if (isForAbort && tpEmis.IsIn("1", "6", "7", "8"))
                                    processorsToCheckForAbort.Add(processor);
                            }
                        }
                    }
                }
            }

            IAbortManager ctAbortManager = (IAbortManager)SpringContextManager.Instance.GetObject("CTeAbortManager");
            List<long> logdocs = new List<long>();
            foreach (var processor in processorsToCheckForAbort)
            {
                // The abort type follows the job class: an NF-e job gives NotaFiscalSendData, an
                // MDF-e job gives MdFeSendData and anything else gives CTeSendData. All of them go
                // through the single "CTeAbortManager" object.
                ProcessorEnum type = processor.ProcessorData.TorrelioJob is TorrelioNfeJobVO
                                     ? ProcessorEnum.NotaFiscalSendData
                                     : ProcessorEnum.CTeSendData;

                if ((processor.ProcessorData.TorrelioJob is TorrelioMdfeJobVO))
                    type = ProcessorEnum.MdFeSendData;

                // Only successful aborts are recorded, and logdocs holds each log document id
                // once.
                if (ctAbortManager.Abort(processor, type))
                    if (!logdocs.Contains(processor.ProcessorData.LogDocID))
                        logdocs.Add(processor.ProcessorData.LogDocID);
            }

            //Recuperar lotes que tiveram processador abortado
            lock (lockObject)
            {
                foreach (Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO> sendPendingBatchDTO in _connections.Values)
                {
                    foreach (DTO.SendPedingBatch.SendPendingBatchDTO item in sendPendingBatchDTO.Values)
                    {
                        foreach (DTO.SendPedingBatch.PartialPendingBatchDTO lowBatch in item.PendingBatches)
                        {
                            // The count is taken before removal so a change can be detected.
                            // DicProcess is keyed by log document id, the same id collected in
                            // logdocs.
                            int count = lowBatch.DicProcess.Count;
                            foreach (long logdoc in logdocs)
                            {
                                if (lowBatch.DicProcess.ContainsKey(logdoc))
                                    lowBatch.DicProcess.Remove(logdoc);
                            }
                            // A batch that lost some but not all documents is stored again as
                            // Created with only the remaining process ids, so a resend uses the
                            // reduced batch XML built from the database.
                            if (lowBatch.DicProcess.Count != count && lowBatch.DicProcess.Count > 0)
                            {
                                List<long> l = new List<long>();
                                foreach (var partialProcess in lowBatch.DicProcess.Values)
                                    l.Add(partialProcess.ProcessId);
                                var objLot = _databaseAccessFacade.InvokeSingleMethod(() => _pool.BatchService.GetById(Convert.ToInt64(lowBatch.BatchId)));
                                objLot.BatchStatus = BatchStatusEnum.Created;
                                objLot.ProcessIDListLong = l;
                                // The update writes only the BatchStatus and ProcessIdList
                                // properties of the loaded batch.
                                _databaseAccessFacade.InvokeSingleMethod(() => _pool.BatchService.UpdateById(objLot, objLot.GetPropertyInfo(() => objLot.BatchStatus), objLot.GetPropertyInfo(() => objLot.ProcessIdList)));
                            }
                        }
                    }
                }

                //Remover lotes vazios, ou seja, não tem mais processo para envio
                foreach (Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO> sendPendingBatchDTO in _connections.Values)
                {
                    foreach (DTO.SendPedingBatch.SendPendingBatchDTO item in sendPendingBatchDTO.Values)
                        item.PendingBatches.RemoveAll(lowBatch =>
                        {
                            // A batch left with no documents is dropped from memory and set to
                            // Aborted in the table, whether the aborts above or anything else
                            // emptied it.
                            if (lowBatch.DicProcess.Count == 0)
                            {
                                //alterar status do lote
                                _databaseAccessFacade.InvokeSingleMethod(() => _pool.BatchService.SetBatchStatus(Convert.ToInt64(lowBatch.BatchId), BatchStatusEnum.Aborted));
                                return true;
                            }
                            return false;
                        });
                }
            }
        }

        /// <summary>
        /// Sends at most one batch per connection per pass, and only when the connection has no
        /// BatchInProcessing. processor.Process() is called directly on this thread, so a slow send
        /// delays the remaining connections of the pass.
        /// </summary>
        private void Process()
        {
            // _connections.Values and the inner values are copied under the lock, so Add may
            // insert a certificate while this loop runs.
            List<Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO>> outputConncCerts;
            lock (lockObject)
            {
                outputConncCerts = new List<Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO>>(_connections.Values);
            }
            foreach (var outputConncCert in outputConncCerts)
            {
                List<DTO.SendPedingBatch.SendPendingBatchDTO> outputConncList;
                lock (lockObject)
                {
                    outputConncList = new List<DTO.SendPedingBatch.SendPendingBatchDTO>(outputConncCert.Values);
                }

                foreach (var outputConnc in outputConncList)
                {
                    // Only the head of PendingBatches is considered; the batches behind it wait
                    // until it has been taken.
                    if (outputConnc.BatchInProcessing == null && outputConnc.PendingBatches.Count > 0)
                    {
                        DTO.SendPedingBatch.PartialPendingBatchDTO lot = outputConnc.PendingBatches[0];
                        // The connection is cast to CteConnectionVO and the job to
                        // TorrelioCteJobVO. Any other type fails the cast or yields null, and the
                        // resulting exception ends this pass in the catch of Start.
                        var outputConnection = (CteConnectionVO)_pool.OutputConnectionService.GetById(outputConnc.ConnectionId);
                        // The offline wait is in minutes. The job's ConnectionOfflineTime is used
                        // when it is above 0, otherwise the connection's value. Example: job 0 and
                        // connection 15 give 15; job 5 and connection 15 give 5.
                        var maxTimeInMinutesBatchOffline = (lot.Job as TorrelioCteJobVO).JobConfigXmlObject.Fields.ConnectionOfflineTime <= 0 ? outputConnection.ConfigXmlObject.Fields.ConnectionOfflineTime : (lot.Job as TorrelioCteJobVO).JobConfigXmlObject.Fields.ConnectionOfflineTime;

                        // Runs before the online check, so failure messages are logged even for a
                        // connection that is offline.
                        LogErrorAttemptStatus(lot);

                        // A connection that the status manager reports offline is skipped
                        // entirely, whatever its timers.
                        bool isOnline = SettingsOutputConnectionStatusManager.Instance.IsOnline(lot.Job.CertficateName, outputConnc.ConnectionId);

                        if (!isOnline)
                        {
                            _log.DebugFormat("Conexão {0} está configurada como offline. O gerenciador de lotes pendentes de envio não fará tentativa de envio de lotes desta conexão", lot.Job.TorrelioLinkComponent.OutputConnection.Name);
                            continue;
                        }

                        // Verificando se é para esperar o tempo do lote para tentar enviar denovo
                        if (maxTimeInMinutesBatchOffline > 0
                            && outputConnection.NumberLotsToOffline > 0
                            && !MaxPendingLotsHitted(lot.Job.CertficateName, outputConnection.NumberLotsToOffline, outputConnection.Id, outputConnection.Name))
                        {
                            // The wait applies only when the pending limit is hit, the head batch
                            // has already been attempted (Sended) and no more than the offline
                            // time has passed since StartTime. Calling MaxPendingLotsHitted in the
                            // condition above also writes the offline or online record. Example:
                            // with an offline time of 10, a last attempt 4 minutes ago and Sended
                            // true, the batch is skipped.
                            if (DateTime.Now.Subtract(outputConnc.StartTime).TotalMinutes <= maxTimeInMinutesBatchOffline && lot.Sended)
                            {
                                _log.DebugFormat("Conexão ID: {0} está aguardando o tempo configurado para voltar a tentar enviar documentos novamente. O gerenciador de lotes pendentes de envio não fará tentativa de envio de lotes desta conexão", outputConnc.ConnectionId);
                                continue;
                            }
                        }

                        // ResendInterval is in seconds, measured from StartTime, which is either
                        // the last attempt or the time Add created the entry. Example: with an
                        // interval of 60 and a last attempt 45 s ago, nothing happens; at 61 s the
                        // batch is sent.
                        if (DateTime.Now.Subtract(outputConnc.StartTime).TotalSeconds >= (lot.Job as TorrelioCteJobVO).JobConfigXmlObject.Fields.ResendInterval)
                        {
                            outputConnc.StartTime = DateTime.Now;
                            // Clears Sended on every waiting batch, so only the batch being sent
                            // now is marked as attempted.
                            outputConnc.PendingBatches.ForEach(x => x.Sended = false);
                            lock (lockObject)
                            {
                                DTO.SendPedingBatch.PartialPendingBatchDTO batchtBeingRemoved = outputConnc.PendingBatches[0];
                                // Removes every entry with the head's BatchId, so a batch that was
                                // queued twice leaves the queue in one step.
                                outputConnc.PendingBatches.RemoveAll(pendingBatch => pendingBatch.BatchId == batchtBeingRemoved.BatchId);
                            }
                            lot.Sended = true;
                            // Marks the connection busy, so Process skips it until EnqueueNext or
                            // Add clears or replaces BatchInProcessing.
                            outputConnc.BatchInProcessing = lot;
                            _log.DebugFormat("Realizando tentativa de envio do lote {0} da conexão {1} e do certificado {2}", lot.BatchId, lot.Job.TorrelioLinkComponent.OutputConnection.Name, lot.Job.CertficateName);
                            // Rebuilds the full batch processor from the stored ids and from batch
                            // XML read from the database.
                            IProcessor processor = GetCompleteLotProcessor(lot);
                            processor.Process();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases the monitored thread when no connection under any certificate has a batch in
        /// processing or pending. The scan stops at the first connection that has work.
        /// </summary>
        private void CheckInstance()
        {
            _keepAlive = false;
            lock (lockObject)
            {
                foreach (Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO> item in _connections.Values)
                {
                    List<DTO.SendPedingBatch.SendPendingBatchDTO> outputConncList = new List<DTO.SendPedingBatch.SendPendingBatchDTO>(item.Values);
                    foreach (DTO.SendPedingBatch.SendPendingBatchDTO outputConnc in outputConncList)
                    {
                        if (outputConnc.BatchInProcessing != null || outputConnc.PendingBatches.Count > 0)
                        {
                            _keepAlive = true;
                            break;
                        }
                    }
                    if (_keepAlive)
                    {
                        break;
                    }
                }

                if (!_keepAlive)
                    ConnectorServiceThreadManager.Instance.RemoveThread();
            }
        }

        /// <summary>
        /// Writes a waiting-status FalhaEnvioLote message for each document of the lot, at most
        /// once every five minutes per lot. Example: a last entry 3 minutes ago does nothing; one 6
        /// minutes ago writes the messages and resets LastLogEntry.
        /// </summary>
        private void LogErrorAttemptStatus(DTO.SendPedingBatch.PartialPendingBatchDTO lot)
        {
            TimeSpan ts = DateTime.Now.Subtract(lot.LastLogEntry);

            if (ts.TotalMinutes < 5)
                return;

            // The timestamp is updated before the writes, so even if a write fails the next
            // attempt is postponed by five minutes.
            lot.LastLogEntry = DateTime.Now;
            foreach (long logDocId in lot.DicProcess.Keys)
            {
                var processDTO = lot.DicProcess[logDocId];
                var proc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processDTO.ProcessId));
                var logdoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processDTO.LogDocId));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Aguardando, (int)eFormsMessages.Messages.FalhaEnvioLote, null, MessageType.Geral));
            }
        }

        /// <summary>
        /// Advances one connection's queue. An empty queue just marks the connection idle.
        /// Otherwise the head batch becomes BatchInProcessing and its rebuilt processor is put into
        /// the lot's queue manager rather than sent directly as Process does. The certificate and
        /// connection must already be in _connections, or the dictionary indexers throw.
        /// </summary>
        public void EnqueueNext(string certificateName, long connectionId)
        {
            lock (lockObject)
            {
                var outputConncList = _connections[certificateName];
                var outputConnc = outputConncList[connectionId];
                if (outputConnc.PendingBatches.Count == 0)
                {
                    outputConnc.BatchInProcessing = null;
                    return;
                }
                DTO.SendPedingBatch.PartialPendingBatchDTO lowLot = outputConnc.PendingBatches[0];
                outputConnc.PendingBatches.RemoveAll(lot => lot.BatchId == lowLot.BatchId);
                outputConnc.BatchInProcessing = lowLot;
                _log.DebugFormat("Adicionando lote {0} na fila de processamento para tentativa de envio", lowLot.BatchId);
                // The processor is rebuilt and enqueued while the lock is held, so its database
                // reads hold up the other locked sections.
                IProcessor processor = GetCompleteLotProcessor(lowLot);
                lowLot.QueueManager.Enqueue(processor);
            }
        }

        /// <summary>
        /// Stores a batch processor's data as a trimmed PartialPendingBatchDTO. Any exception is
        /// logged and not rethrown, so the caller cannot tell whether the batch was stored.
        /// </summary>
        public void Add(IProcessor processor, OutputConnectionVO outputConnection, string certificateName)
        {
            try
            {
                lock (lockObject)
                {
                    // The thread check and creation happen under the lock, so concurrent Add calls
                    // perform them one at a time.
                    if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive("GLP"))
                        ConnectorServiceThreadManager.Instance.CreateMonitoredThread("SendPendingBatchManager", "GLP", ThreadPriority.Normal, true);

                    DTO.SendPedingBatch.PartialPendingBatchDTO lowBatch = GetLowMemoryLot((EletronicSendProcessorDTO)processor.ProcessorData);
                    _log.DebugFormat("Adicionando lote {0} ao gerenciador de lotes pendentes de envio", lowBatch.BatchId);
                    // The first batch for a certificate and connection pair creates its entry with
                    // StartTime set to now, so its first resend waits one ResendInterval.
                    if (!_connections.ContainsKey(certificateName) || !_connections[certificateName].ContainsKey(outputConnection.Id))
                    {
                        _log.DebugFormat("Adicionando a conexão {0} na lista de conexões com problema de comunicação, para o certificado {1}", outputConnection.Name, certificateName);
                        // Documents of a newly queued batch are marked ReceivePending. A batch put
                        // back at the front below keeps its documents' status unchanged.
                        SetLotDocumentsStatus(lowBatch, LogDocumentPendingStatusEnum.ReceivePending);
                        var outputConncInfo = new DTO.SendPedingBatch.SendPendingBatchDTO();
                        outputConncInfo.ConnectionId = outputConnection.Id;
                        outputConncInfo.PendingBatches.Add(lowBatch);
                        outputConncInfo.StartTime = DateTime.Now;
                        if (!_connections.ContainsKey(certificateName))
                            _connections[certificateName] = new Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO>();
                        _connections[certificateName][outputConnection.Id] = outputConncInfo;
                    }
                    else
                    {
                        var batchinprocessingInfo = _connections[certificateName][outputConnection.Id].BatchInProcessing == null ? "null" : _connections[certificateName][outputConnection.Id].BatchInProcessing.BatchId;
                        _log.DebugFormat("Lote em processamento: {0}, lote sendo adicionado: {1}", batchinprocessingInfo, lowBatch.BatchId);
                        // When the incoming batch is the one in processing, it goes to the head of
                        // the queue and the connection becomes idle, so Process retries it before
                        // anything queued behind it.
                        if (_connections[certificateName][outputConnection.Id].BatchInProcessing != null
                            && _connections[certificateName][outputConnection.Id].BatchInProcessing.BatchId == lowBatch.BatchId)
                        {
                            _log.DebugFormat("Lote {0} da conexão {1} e do certificado {2} é igual ao lote sendo processado, vai para o inicio da fila", lowBatch.BatchId, outputConnection.Name, certificateName);
                            //Lote já esta na memória para reenvio
                            //Inserir na frente pois provavelmente é o máximo de tentativas no mesmo lote
                            _connections[certificateName][outputConnection.Id].PendingBatches.Insert(0, lowBatch);
                            _connections[certificateName][outputConnection.Id].BatchInProcessing = null;
                        }
                        else
                        {
                            // Any other batch goes to the end of the queue, behind the batch in
                            // processing and the batches already waiting.
                            SetLotDocumentsStatus(lowBatch, LogDocumentPendingStatusEnum.ReceivePending);
                            _log.DebugFormat("Adicionando lote {0} da conexão {1} e do certificado {2} no final da fila do gerenciador de lotes pendentes de envio", lowBatch.BatchId, outputConnection.Name, certificateName);
                            _connections[certificateName][outputConnection.Id].PendingBatches.Add(lowBatch);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro adicionando a conexão {0} na lista de conexões com problema de comunicação. Detalhes {1}", outputConnection.Name, ExceptionHelper.FormatExceptionMsg(e));
            }
        }

        /// <summary>
        /// Writes newStatus for each document of the lot, with one database call per document.
        /// </summary>
        private void SetLotDocumentsStatus(DTO.SendPedingBatch.PartialPendingBatchDTO lot, LogDocumentPendingStatusEnum newStatus)
        {
            _log.DebugFormat("Atribuindo status de pendente de retorno para os documentos do lote {0} da conexão {1}", lot.BatchId, lot.Job.TorrelioLinkComponent.OutputConnection.Name);
            foreach (long logDocId in lot.DicProcess.Keys)
            {
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.SetDocumentStatus(logDocId, newStatus));
            }
        }

        /// <summary>
        /// Rebuilds the send processor for one stored process. It loads the process and its data,
        /// fills a ProcessorDTO, and lets the processor helper specialise it by process kind. The
        /// processor object is then resolved from Spring by a name derived from the kind and the
        /// job, with the DTO as constructor argument.
        /// </summary>
        private IProcessor GetCompleteProcessor(long processId, TorrelioEletronicJobVO job, IQueueManager queueManager)
        {
            var baseProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processId));
            baseProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(baseProcess.ProcessDataId));

            DTO.ProcessorDTO completeProcessor = new DTO.ProcessorDTO();

            completeProcessor.eXml = baseProcess.ProcessData.DocumentLegacy;
            completeProcessor.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
            completeProcessor.OutputConnection = job.TorrelioLinkComponent.OutputConnection;
            completeProcessor.ProcessID = baseProcess.Id;
            completeProcessor.ProcessDataID = baseProcess.ProcessData.Id;
            completeProcessor.DocumentKey = baseProcess.LogDocument.DocumentKey;
            completeProcessor.DocumentNumber = this._xmlHelper.GetIdentifyRegister(completeProcessor.eXml, true).Value;
            // Every processor rebuilt here is flagged as contingency.
            completeProcessor.IsContingency = true;
            completeProcessor.TorrelioJob = job;
            completeProcessor.InputFileName = baseProcess.ProcessData.ProcessFileName;
            completeProcessor.LogDocID = baseProcess.LogDocument.Id;
            completeProcessor.RegistryProcessID = baseProcess.RegistryProcess.Id;
            completeProcessor.QueueManager = queueManager;
            DTO.ProcessorDTO specificProcessor = (DTO.ProcessorDTO)_processorHelper.GetSpecificProcessor(baseProcess.Kind, (IBusiness.Interfaces.DTO.IProcessorDTO)completeProcessor, job.TorrelioLinkComponent.OutputConnection, -1);

            return (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(baseProcess.Kind, job), new object[] { specificProcessor });
        }

        /// <summary>
        /// Reassembles a full batch processor from a trimmed lot. It builds one processor per
        /// process id, keyed by document key, and regenerates the batch XML from the database with
        /// status Created. The lot's date, Sended flag and LastLogEntry are copied back.
        /// </summary>
        private IProcessor GetCompleteLotProcessor(DTO.SendPedingBatch.PartialPendingBatchDTO lowLot)
        {
            IDictionary<string, IProcessor> dicProcessor = new Dictionary<string, IProcessor>();
            List<string> identifyList = new List<string>();
            long registryProcessId = 0;
            string inputFileName = string.Empty;
            bool first = true;
            // The enumeration order of DicProcess decides which process comes first; that one
            // supplies RegistryProcessID and InputFileName for the whole batch.
            foreach (var processDTO in lowLot.DicProcess.Values)
            {
                var procesCompleto = GetCompleteProcessor(processDTO.ProcessId, lowLot.Job, lowLot.QueueManager);
                identifyList.Add(procesCompleto.ProcessorData.DocumentKey);
                // If two processes share a DocumentKey, dicProcessor keeps only the last one,
                // while identifyList holds the key twice.
                dicProcessor[procesCompleto.ProcessorData.DocumentKey] = procesCompleto;

                if (first)
                {
                    registryProcessId = procesCompleto.ProcessorData.RegistryProcessID;
                    inputFileName = procesCompleto.ProcessorData.InputFileName;
                    first = false;
                }
            }

            // The DTO is always a CTeProcessorDTO with CTeSendBatchData, whatever the job type;
            // the job only affects the Spring object name chosen at the end.
            EletronicSendProcessorDTO completeDto = new CTeProcessorDTO();
            ProcessorEnum sendProcessorEnum = ProcessorEnum.CTeSendBatchData;
            completeDto.LastLogEntry = lowLot.LastLogEntry;
            completeDto.DicProcessors = dicProcessor;
            completeDto.IdentifyList = identifyList;
            completeDto.QueueManager = lowLot.QueueManager;
            completeDto.TorrelioJob = lowLot.Job;
            completeDto.LotID = lowLot.BatchId;
            completeDto.eLotXml = _xmlHelper.GetBatchXml(long.Parse(lowLot.BatchId), BatchStatusEnum.Created, lowLot.Job, null);
            completeDto.RegistryProcessID = registryProcessId;
            completeDto.InputFileName = inputFileName;
            completeDto.IsContingency = true;
            completeDto.LotDate = lowLot.BatchDate;
            completeDto.Sended = lowLot.Sended;

            return (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(sendProcessorEnum, lowLot.Job), new object[] { completeDto });
        }

        /// <summary>
        /// Trims a full send DTO to what stays in memory: the job, ids, dates, the Sended flag and,
        /// for each document, only the log document id and the process id.
        /// </summary>
        private DTO.SendPedingBatch.PartialPendingBatchDTO GetLowMemoryLot(EletronicSendProcessorDTO completeVO)
        {
            DTO.SendPedingBatch.PartialPendingBatchDTO lo = new DTO.SendPedingBatch.PartialPendingBatchDTO();
            lo.Job = (TorrelioEletronicJobVO)completeVO.TorrelioJob;
            lo.LastLogEntry = completeVO.LastLogEntry;
            lo.BatchId = completeVO.LotID;
            lo.QueueManager = completeVO.QueueManager;
            lo.BatchDate = completeVO.LotDate;
            lo.Sended = completeVO.Sended;

            IDictionary<long, DTO.SendPedingBatch.PartialProcessDTO> lowMemLot = new Dictionary<long, DTO.SendPedingBatch.PartialProcessDTO>();
            foreach (IProcessor ip in completeVO.DicProcessors.Values)
            {
                var partialProcess = new DTO.SendPedingBatch.PartialProcessDTO();
                partialProcess.LogDocId = ip.ProcessorData.LogDocID;
                partialProcess.ProcessId = ip.ProcessorData.ProcessID;
                // Keyed by log document id, so VerifyAbort can remove aborted documents by that
                // id.
                lowMemLot[partialProcess.LogDocId] = partialProcess;
            }

            // IdentifyList must be non-empty and its first key must be present in DicProcessors.
            // The whole lot's flag is taken from that first processor's TpEmis.
            IProcessor processor = completeVO.DicProcessors[completeVO.IdentifyList[0]];
            // Lots whose tpEmis is "1", "6", "7" or "8" count toward the pending limit in
            // MaxPendingLotsHitted; any other tpEmis does not.
            lo.IsNormalOrSVCTpEmis = processor.ProcessorData.TpEmis.IsIn("1", "6", "7", "8");
            lo.DicProcess = lowMemLot;
            return lo;
        }

        /// <summary>
        /// Swaps in the new job object for every stored batch, whether in processing or waiting,
        /// whose job has the same Id. Later rebuilds, timeouts and resend intervals then read the
        /// new configuration.
        /// </summary>
        public void UpdateProcessorList(TorrelioCteJobVO job)
        {
            // Runs under the lock, so Add and queue changes wait until the enumeration ends.
            lock (lockObject)
            {
            foreach (Dictionary<long, DTO.SendPedingBatch.SendPendingBatchDTO> sendPendingBatchDTO in _connections.Values)
            {
                foreach (DTO.SendPedingBatch.SendPendingBatchDTO innerDTO in sendPendingBatchDTO.Values)
                {
                    // The null-conditional operator makes a connection with no batch in processing
                    // compare unequal, so it is skipped.
                    if (innerDTO.BatchInProcessing?.Job.Id == job.Id)
                    {
                        innerDTO.BatchInProcessing.Job = job;
                    }

                    foreach (DTO.SendPedingBatch.PartialPendingBatchDTO batchJob in innerDTO.PendingBatches)
                    {
                        if (batchJob.Job.Id == job.Id)
                        {
                            batchJob.Job = job;
                        }
                    }
                }
            }
            }
        }
    }
}
