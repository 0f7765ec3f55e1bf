/*
 * Runs the send loop for a CTe job's normal-emission documents: it groups queued document
 * processors into batches and sends them while the authority's web service connection is usable.
 * Each pass reads the job and its output connection, ends the thread after ten idle minutes,
 * checks whether the main connection and the optional SVC connection are online or unstable, and
 * passes that state to AbortNormalProcessors. When the connection is down and a contingency mode
 * is configured, any partly built batch goes back to the waiting list and the pass retries.
 * Otherwise MontarLoteEnvio fills the current batch from the waiting list, and the two Envia
 * methods send it once it is full or once job.ETimeOut has elapsed. Both lists belong to _caller
 * and are moved under _caller.LockNormal; Start fills the service fields that the private helpers
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.NFeRemessaEvento;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract.ProcessBatchQueues;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Processors;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.VO.UnstableConection;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.CTeServices.Manager.OutputConnection;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.SendPendingBatch;
using JalvaTec.eForms.New.Core.Business.Model.VO.ControleContingenciaVO;
using JalvaTec.eForms.New.Core.Business.Model.VO.NotaFiscal;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eFormsLog.TORRELIOLogger;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;

namespace JalvaTec.eForms.New.CTeServices.Manager.Batch.ProcessBatchQueues
{
    /// <summary>
    /// Classe para Processar Lotes Normais (Não Contingência) sendo eles EPEC ou Normal
    /// </summary>
    public class CTeProcessNormalBatchQueue : ProcessNormalBatchQueue
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first SVC check always logs; after that,
        /// VerificaConexaoSVCOnline logs at most once every five minutes.
        /// </summary>
        private DateTime _lastMessageCheckingSVC;
        private IServicesPool _pool = null;
        private IDatabaseAccessFacade _databaseAccessFacade = null;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IERPIntegrationManager _erpIntegrationManager = null;
        /// <summary>
        /// Resolved when the object is constructed, unlike the other services, which Start resolves
        /// before entering its loop.
        /// </summary>
        private IOutputConnectionHelper _outputConnectionHelper = (IOutputConnectionHelper)SpringContextManager.Instance.GetObject("OutputConnectionHelper");

        /// <summary>
        /// Construtor
        /// </summary>
        public CTeProcessNormalBatchQueue(AbstractBatchQueueManager batchQueueManager) : base(batchQueueManager)
        {
        }

        /// <summary>
        /// Blocks the calling thread until the normal job queue thread for this job is unregistered
        /// or the instance stops.
        /// </summary>
        public override void Start()
        {

            // Local, so each call to Start begins with a time that makes the first pass eligible
            // for the rate-limited debug logs.
            DateTime lastMissingKeysReportMessage = DateTime.MinValue;

            _abortRequestManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");

            _caller.Log.Debug("Iniciando a thread de envio de documentos com tipo de emissão Normal...");

            _pool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
            _databaseAccessFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
            _xmlHelperCTe = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");
            _erpIntegrationManager = (IERPIntegrationManager)SpringContextManager.Instance.GetObject("ERPIntegrationManager");

            // Each pass rechecks that the thread manager still lists this job's normal queue
            // thread, so unregistering it stops the loop at the top of the next pass.
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.NormalJobQueue(_caller._processorVO.TorrelioJob.Id)) && InstanceManager.InstanceIsAlive)
            {
                try
                {
                    TorrelioCteJobVO job = (TorrelioCteJobVO)this._caller._processorVO.TorrelioJob;
                    EletronicOutputConnectionVO connection = (EletronicOutputConnectionVO)this._caller._processorVO.TorrelioJob.TorrelioLinkComponent.OutputConnection;

                    // Time since the last offline report; the debug logs below are written only
                    // when it is at least 60 seconds, and it is reset only in the offline branch.
                    TimeSpan diferenca = DateTime.Now.Subtract(lastMissingKeysReportMessage);

                    // The idle check holds LockNormal so that a processor cannot be queued between
                    // the pending check and the thread's removal.
                    lock (_caller.LockNormal)
                    {
                        if (!_caller.HasPendingProcess(SendProcessKindEnum.Normal))
                        {
                            TimeSpan ociosidade = DateTime.Now.Subtract(_caller.LastBatchSentNormal);

                            // Ten minutes with no batch sent and nothing pending ends this thread.
                            // break leaves the loop at once, since a document queued meanwhile
                            // may already have started a new thread of this name.
                            if (ociosidade.TotalMinutes >= 10)
                            {
                                _caller.Log.Debug("A thread de envio de documentos com tipo de emissão Normal está ociosa a mais de 10 minutos e será finalizada...");
                                ConnectorServiceThreadManager.Instance.RemoveThread();
                                break;
                            }
                        }
                    }
                    // Recreates the pending-batch manager on any pass where it is null, before
                    // TryRegisterConnectionAsOnline below needs it.
                    if (this._caller.SendPendingManager == null)
                    {
                        this._caller.Log.Debug($"SendPendingManager esta NULO e foi instanciado");
                        this._caller.SendPendingManager = ConnectorServiceThreadManager.Instance.CreateMonitoredThread("SendPendingBatchManager", "GLP", ThreadPriority.Normal, true, null) as ISendPendingBatchManager;
                    }
                    if (_caller.NormalProcessorsList.Any() || _caller.NormalCurrentProcessorList.Any())
                    {
                        if (diferenca.TotalSeconds >= 60)
                        {
                            _caller.Log.Debug($"Verificando o status da connexão para a UF: {connection.Uf}");
                        }
                    }
                    // Offline comes from the status manager, while instability is marked by the
                    // presence of an UnstableConnectionVO for this connection and certificate.
                    bool offline = !SettingsOutputConnectionStatusManager.Instance.IsOnline(job.CertficateName, connection.Id);
                    UnstableConnectionVO unstableConnection = UnstableConnectionManager.Instance.GetUnstableConnection((int)connection.Id, (string)job.CertficateName, "1");
                    bool unstable = unstableConnection != null;

                    // Registration is skipped only when the connection is both offline and
                    // unstable.
                    if (!offline || !unstable) //Atualizar status da conexão para executar serviço
                        _caller.SendPendingManager.TryRegisterConnectionAsOnline(job.CertficateName, connection.Id, connection.Name);

                    // True when any contingency mode is enabled; only in that case does a down
                    // connection pause batching at the branch below.
                    bool checkConnection = job.JobConfigXmlObject.Fields.UseEPEC || job.JobConfigXmlObject.Fields.UseSVC || job.JobConfigXmlObject.Fields.UseFSDA || job.JobConfigXmlObject.Fields.UseOffline;
                    bool waitAtemptsTimeOut = UnstableConnectionManager.Instance.NeedToWait((int)connection.Id, job.CertficateName);
                    // True only when SVC is the single enabled contingency mode.
                    bool connectionIsNotSVC = !job.JobConfigXmlObject.Fields.UseEPEC && !job.JobConfigXmlObject.Fields.UseFSDA && !job.JobConfigXmlObject.Fields.UseOffline && job.JobConfigXmlObject.Fields.UseSVC;
                    // The SVC connection is resolved only when UseSVC is set; otherwise
                    // isSVCOnline stays false.
                    CteConnectionVO svcConnection = job.JobConfigXmlObject.Fields.UseSVC ? _outputConnectionHelper.GetCTeSVCConnection(job.JobConfigXmlObject.Fields.SVCKind, job.SVCConnection) : null;
                    bool isSVCOnline = false;

                    if (svcConnection != null)
                    {
                        bool isAvailableStatusSVC = ((SVCConnectionStatusManager)SVCConnectionStatusManager.Instance).IsSVCOnline(svcConnection.Uf, svcConnection, job.CertficateName);
                        UnstableConnectionVO unstableConnectionSVC = UnstableConnectionManager.Instance.GetUnstableConnection((int)svcConnection.Id, (string)job.CertficateName, "1");

                        // SVC counts as online only if its status is available and it has no
                        // unstable-connection record.
                        isSVCOnline = isAvailableStatusSVC && unstableConnectionSVC == null;
                    }

                    bool automateIfOnlySvcIsActive = job.JobConfigXmlObject.Fields.AutomateIfOnlySvcIsActive;
                    bool automateWithoutWait = false;

                    // With the main connection down and automation limited to an active SVC, an
                    // online SVC sets automateWithoutWait for the abort step; an offline SVC makes
                    // the pass notify the ERP, wait one second and skip aborting and sending,
                    // leaving the documents queued.
                    if ((offline || unstable) && job.AutomateContingencyDocumentsGenerationSend && automateIfOnlySvcIsActive)
                    {
                        bool svcOnline = this.VerificaConexaoSVCOnline(job);

                        if (svcOnline)
                        {
                            automateWithoutWait = true;
                        }
                        else
                        {
                            this.TrataIntegracaoParaSVCOffline(job, ref automateWithoutWait);
                            Thread.Sleep(1000);
                            continue;
                        }
                    }

                    if (_caller.NormalProcessorsList.Any() || _caller.NormalCurrentProcessorList.Any())
                    {
                        if (diferenca.TotalSeconds >= 60)
                        {
                            _caller.Log.Debug($"Verificando a lista de processos antes do processo de abort: {_caller.NormalProcessorsList.Count} (NORMAL) | {_caller.NormalCurrentProcessorList.Count} (CURRENT)");
                        }
                    }
                    // Receives the connection state gathered above, so it must run after those
                    // checks and before this pass builds any batch.
                    AbortNormalProcessors(job, unstableConnection, offline, connectionIsNotSVC, isSVCOnline, waitAtemptsTimeOut, automateWithoutWait);

                    // Tests the same condition as unstable; without a configured contingency mode,
                    // execution falls through to batching even when offline.
                    if (checkConnection && (offline || unstableConnection != null))
                    {
                        if (_caller.NormalProcessorsList.Any() || _caller.NormalCurrentProcessorList.Any())
                        {
                            if (diferenca.TotalSeconds >= 60)
                            {
                                _caller.Log.Debug($"Sem conexão com a SEFAZ de {connection.Uf}. Instável: {unstableConnection} Offline: {offline}");
                            }
                        }
                        if (diferenca.TotalSeconds >= 60)
                        {
                            // Runs at most once per 60-second window, after which
                            // lastMissingKeysReportMessage is reset.
                            var sendPendingManager = ConnectorServiceThreadManager.Instance.CreateMonitoredThread("SendPendingBatchManager", "GLP", ThreadPriority.Normal, true, null) as ISendPendingBatchManager;
                            var conn = _databaseAccessFacade.InvokeSingleMethod<CteConnectionVO>(() => (CteConnectionVO)this._pool.OutputConnectionService.GetById(connection.Id));
                            this._caller.Log.Debug($"Conexão {connection.Name} ID {connection.Id} está {(offline ? "offline" : "instável")} para o certificado {job.CertficateName}");

                            lastMissingKeysReportMessage = DateTime.Now;
                        }
                        // Items already moved into the current batch are returned to the waiting
                        // list so they are batched again once the connection comes back. AddRange
                        // appends them after the items already waiting: with waiting [C, D] and
                        // current [A, B], the waiting list becomes [C, D, A, B].
                        if (_caller.NormalCurrentProcessorList.Count > 0)
                        {
                            lock (_caller.LockNormal)
                            {
                                this._caller.Log.Debug("Conexão offline no meio da montagem de outro lote");
                                _caller.NormalProcessorsList.AddRange(_caller.NormalCurrentProcessorList);
                                _caller.NormalCurrentProcessorList.Clear();
                            }
                        }
                        // A short pause keeps polling fast so the loop reacts quickly when the
                        // connection comes back.
                        Thread.Sleep(10);
                        continue;
                    }

                    if (_caller.NormalProcessorsList.Any() || _caller.NormalCurrentProcessorList.Any())
                    {
                        _caller.Log.Debug($"Iniciando a montagem de lote: {_caller.NormalProcessorsList.Count} (NORMAL) | {_caller.NormalCurrentProcessorList.Count} (CURRENT)");
                    }
                    // The batch is assembled first, then sent by size, then by elapsed time, so a
                    // batch already sent for size has no leftover items for the timeout check.
                    MontarLoteEnvio(job);

                    EnviaLotesPorLimiteDeItensAtingido(job, connection);

                    EnviaLotesPorTempoLimiteAtingido(job, connection);

                    //Sleep only if no documents has been sent
                    if (_caller.NormalCurrentProcessorList.Count == 0)
                    {
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    this._caller.Log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", this._caller._processorVO.TorrelioJob.JobName, ExceptionHelper.FormatExceptionMsg(ex));
                    EventViewerHelper.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                // Applies to every pass, including those that raised an exception, so a repeating
                // error does not spin without pause.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Método responsável por verificar se a conexão do job em questão é uma conexão síncrona.
        /// </summary>
        /// <returns>Retorna true(sim) ou false(não).</returns>
        private static bool EhConexaoSincrona(TorrelioCteJobVO job)
        {
            // The cast throws if the job's output connection is not a CteConnectionVO; in Start
            // that exception is caught by the loop's handler.
            return ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).ConnectionCte400;
        }

        /// <summary>
        /// Moves processors one at a time from the front of the waiting list to the end of the
        /// current batch, taking LockNormal for each move so other threads can still add items
        /// between moves.
        /// </summary>
        private void MontarLoteEnvio(TorrelioCteJobVO job)
        {
            if (this._caller.NormalProcessorsList.Any() || this._caller.NormalCurrentProcessorList.Any())
            {
                this._caller.Log.Debug($"Dados atuais da lista : {string.Join(", ", this._caller.NormalProcessorsList.Select(x => x.ProcessorData.DocumentKey))} para montagem do lote");
            }
            // Stops at job.BatchSize unless the connection is synchronous, in which case every
            // waiting item is moved. With BatchSize 50 and 120 waiting, a non-synchronous job
            // moves 50 and leaves 70, while a synchronous one moves all 120.
            while (this._caller.NormalProcessorsList.Count > 0 && (this._caller.NormalCurrentProcessorList.Count < job.BatchSize || EhConexaoSincrona(job)))
            {
                lock (this._caller.LockNormal)
                {
                    this._caller.NormalCurrentProcessorList.Add(this._caller.NormalProcessorsList[0]);
                    this._caller.NormalProcessorsList.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Reloads the SVC connection from the database on each call and returns only the status
        /// manager's answer; unlike the check in Start, it does not consider unstable-connection
        /// records.
        /// </summary>
        private bool VerificaConexaoSVCOnline(TorrelioCteJobVO job)
        {
            bool svcOnline = false;
            bool enableSvcMessage = System.DateTime.Now.Subtract(_lastMessageCheckingSVC).TotalMinutes > 5;

            var conn = _databaseAccessFacade.InvokeSingleMethod<CteConnectionVO>(() => (CteConnectionVO)this._pool.OutputConnectionService.GetById(job.SVCConnection.Id));

            if (enableSvcMessage)
                this._caller.Log.DebugFormat("Job {0} configurado para não automatizar para SVC caso não o WS não esteja habilitado. Validando status da conexão SVC \"{1}\"", job.JobName, conn.Name);

            svcOnline = SVCConnectionStatusManager.Instance.IsSVCOnline(conn.Uf, conn, job.CertficateName);

            if (enableSvcMessage)
                this._caller.Log.DebugFormat("Status da conexão SVC \"{0}\": {1}", conn.Name, svcOnline ? "Habilitada" : "Desabilitada");

            // The timestamp is updated only when a message was written, which keeps the
            // five-minute interval between logged checks.
            if (enableSvcMessage)
                _lastMessageCheckingSVC = System.DateTime.Now;

            return svcOnline;
        }

        /// <summary>
        /// Called on every pass while SVC is offline. The DocumentAwaitingSVC status check makes
        /// the message, status and ERP notification happen once per document rather than once per
        /// pass.
        /// </summary>
        private void TrataIntegracaoParaSVCOffline(TorrelioCteJobVO job, ref bool automateWithoutWait)
        {
            // Holds LockNormal for the whole iteration, so other threads cannot change the waiting
            // list during the database and ERP calls.
            lock (this._caller.LockNormal)
            {
                foreach (IProcessor processor in this._caller.NormalProcessorsList)
                {
                    this._caller.Log.Debug($"#### TrataIntegracaoParaSVCOffline INICIO {processor.ProcessorData.DocumentKey}");
                    // ignora envio para integracao caso ele ja exista o status de processamento em contingência
                    if (!(this._databaseAccessFacade.InvokeSingleMethod(() => this._pool.LogDocumentStatusService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.DocumentAwaitingSVC))))
                    {
                        LogDocumentVO logDocument = this._databaseAccessFacade.InvokeSingleMethod(() => (LogDocumentVO)this._pool.LogDocumentService.GetById(processor.ProcessorData.LogDocID));
                        ProcessVO process = this._databaseAccessFacade.InvokeSingleMethod(() => (ProcessVO)this._pool.ProcessService.GetById(processor.ProcessorData.ProcessID));

                        // The message is written before the status; the status is what later
                        // passes check to skip this document.
                        this._databaseAccessFacade.InvokeSingleMethod(() => this._pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, ((int)JalvaTec.eFormsMessages.Messages.DocumentAwaitingSVC), null, Core.Business.Model.Enum.MessageType.Geral));
                        this._databaseAccessFacade.InvokeSingleMethod(() => this._pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, ((int)LogDocumentStatusEnum.DocumentAwaitingSVC), LogDocumentStatusEnum.DocumentAwaitingSVC));

                        // Builds the return XML for the ERP with code 41, a text naming the
                        // document key, the ambient type as its numeric string and the document's
                        // emission type, then passes the returned path to the ERP integration.
                        string path = _xmlHelperCTe.GetSendXmlERP(processor.ProcessorData.DocumentKey, 41, "Sefaz instável, documento " + processor.ProcessorData.DocumentKey + " na fila aguardando liberação de contingência SVC", ((EletronicOutputConnectionVO)((CteConnectionVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection)).AmbientType.GetHashCode().ToString(), processor.ProcessorData.TpEmis);
                        _erpIntegrationManager.Integrate((TorrelioJobVO)job, job.FileIntegration, path, ERPCallEnum.ReturnEvent, (int)job.Integration.Id, this._caller.Log);
                    }
                    this._caller.Log.Debug($"#### TrataIntegracaoParaSVCOffline FIM {processor.ProcessorData.DocumentKey}");
                }
            }
        }

        /// <summary>
        /// The &amp;&amp; binds before ||, so a batch is sent when it reaches job.BatchSize or, on
        /// a 400 connection, when it holds any item at all.
        /// </summary>
        private void EnviaLotesPorLimiteDeItensAtingido(TorrelioCteJobVO job, EletronicOutputConnectionVO connection)
        {
            bool connectionIs400 = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).ConnectionCte400;

            if (this._caller.NormalCurrentProcessorList.Count >= job.BatchSize || connectionIs400 && this._caller.NormalCurrentProcessorList.Any())
            {
                // The list is passed by ref, so CreateAndSendBatch is able to replace
                // _caller.NormalCurrentProcessorList itself.
                this._caller.CreateAndSendBatch(job, connection, SendProcessKindEnum.Normal, ref this._caller.NormalCurrentProcessorList);
            }
        }

        /// <summary>
        /// Sends a partial batch once enough time has passed since the last normal send. With
        /// ETimeOut 30, a last send 45 seconds ago and 3 items waiting, those 3 are sent; with 0
        /// items nothing happens.
        /// </summary>
        private void EnviaLotesPorTempoLimiteAtingido(TorrelioCteJobVO job, EletronicOutputConnectionVO connection)
        {
            TimeSpan ultimoEnvio = System.DateTime.Now.Subtract(this._caller.LastBatchSentNormal);
            if (ultimoEnvio.TotalSeconds >= job.ETimeOut && this._caller.NormalCurrentProcessorList.Count > 0)
                this._caller.CreateAndSendBatch(job, connection, SendProcessKindEnum.Normal, ref this._caller.NormalCurrentProcessorList);
        }
    }
}
