/*
 * Routes NFe sending processors into separate queues by emission type and drains each queue on its
 * own worker thread, grouping processors into lots and sending them through NFeSendManager.
 * AddProcessorsList sorts incoming processors by TpEmis and by the InsertedInALot status, appends
 * them under the queue's lock, and starts that queue's thread if it is not running. Each worker
 * loop pulls one processor per pass into a current list, attaches PIX data through CheckPixInfo,
 * and sends a lot when the list reaches lotSize or when ETimeOut seconds have passed since the
 * last lot. The loops also decide aborts from connection status and timeouts, and each one exits
 * after ten idle minutes. The queues, current lists, timestamps and alive flags are shared fields,
 * and each queue is guarded by its own lock object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.Abort;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Pix;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Pix;
using JalvaTec.eForms.VO.UnstableConection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;
using System.Xml.Linq;

namespace JalvaTec.Services.Business.NFeSend
{
    /// <summary>
    /// Classe que faz o envio dos documentos via thread Normal, Contingencia e SVC
    /// </summary>
    public class NFeSendThread
    {
        #region VARIÁVEIS
        /// <summary>
        /// Outer list of batches; each inner list holds processors waiting for a lot. When lots are
        /// mounted per file, each inner list is one incoming batch. Otherwise only index 0 is used,
        /// which the constructor creates and which the loops and HasPendingProcess index directly.
        /// </summary>
        private List<List<IProcessor>> _normalProcessorsList = new List<List<IProcessor>>();
        /// <summary>
        /// Normal-emission processors that already carry the InsertedInALot status;
        /// AddProcessorsList routes them here and their own thread drains the list.
        /// </summary>
        private List<List<IProcessor>> _normalInsertedInALotProcessorsList = new List<List<IProcessor>>();
        private List<List<IProcessor>> _contingencyProcessorsList = new List<List<IProcessor>>();
        /// <summary>
        /// EPEC processors wait here until their EPEC event is authorized. The contingency thread
        /// then moves them into _contingencyProcessorsList, or finalizes them on abort or
        /// rejection. This list is guarded by _lockContingency.
        /// </summary>
        private List<List<IProcessor>> _pendingEPECProcessorsList = new List<List<IProcessor>>();
        private List<List<IProcessor>> _svcProcessorsList = new List<List<IProcessor>>();
        private List<List<IProcessor>> _svcInsertedInALotProcessorsList = new List<List<IProcessor>>();
        /// <summary>
        /// Holds each processor as it moves into a current list while PIX is enabled; CheckPixInfo
        /// drains it on the next pass. Each queue kind has its own PIX queue, and these queues are
        /// touched only by their owning thread.
        /// </summary>
        private Queue<IProcessor> _pixProcessors = new Queue<IProcessor>();
        private Queue<IProcessor> _pixProcessorsInALot = new Queue<IProcessor>();
        private Queue<IProcessor> _pixProcessorsContingency = new Queue<IProcessor>();
        private Queue<IProcessor> _pixProcessorsSVC = new Queue<IProcessor>();
        private Queue<IProcessor> _pixProcessorsSvcInALot = new Queue<IProcessor>();
        /// <summary>
        /// Shared job and queue-manager settings read by every thread. UpdateJob replaces its
        /// TorrelioJob, and only the Normal loop reads the job again on each pass.
        /// </summary>
        private EletronicSendVO _processorVO = null;
        /// <summary>
        /// Per-queue time of the last sent lot. It is reset when the thread starts and whenever
        /// ValidateAndSendLot sends a non-empty lot, and it drives both the ETimeOut flush and the
        /// ten-minute idle exit.
        /// </summary>
        private DateTime _lastLotSentNormal;
        private DateTime _lastLotSentNormalInsertedInALot;
        private DateTime _lastLotSentContingency;
        private DateTime _lastLotSentSVC;
        private DateTime _lastLotSentSVCInsertedInALot;
        /// <summary>
        /// Default DateTime value, so the first SVC status check in the Normal loop is logged;
        /// later checks log at most once every five minutes.
        /// </summary>
        private DateTime _lastMessageCheckingSVC;
        /// <summary>
        /// Lots being assembled, one per queue, filled one processor per loop pass. CreateLot
        /// receives them by ref, so the same field is what ValidateAndSendLot's lot was built from.
        /// </summary>
        private List<IProcessor> _normalCurrentProcessorList = new List<IProcessor>();
        private List<IProcessor> _normalInsertedInALotCurrentProcessorList = new List<IProcessor>();
        private List<IProcessor> _contingencyCurrentProcessorList = new List<IProcessor>();
        private List<IProcessor> _svcCurrentProcessorList = new List<IProcessor>();
        private List<IProcessor> _svcInsertedInALotCurrentProcessorList = new List<IProcessor>();
        private LotManager _lot = new LotManager();
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
        /// <summary>
        /// Loop-continuation flags. The Start methods set them, an idle loop or
        /// KillAllNFeSendThreads clears them, and AddProcessorsList reads them under the queue lock
        /// to decide whether to start a new thread.
        /// </summary>
        private bool _thNormalIsAlive = false;
        private bool _thNormalInsertedInALotIsAlive = false;
        private bool _thContingencyIsAlive = false;
        private bool _thSVCIsAlive = false;
        private bool _thSVCInsertedInALotIsAlive = false;
        private Thread _threadNormal;
        private Thread _threadNormalInsertedInALot;
        private Thread _threadConting;
        private Thread _threadSVC;
        private Thread _threadSVCInsertedInALot;
        /// <summary>
        /// Threshold for AddProcessorsList: once a queue holds more than this many batches
        /// (per-file mode) or processors (single-list mode), HelperXml.FreeMemory is called on the
        /// incoming processors.
        /// </summary>
        private int _processLimit = 50;
        /// <summary>
        /// One lock per queue. _lockContingency guards both the contingency list and the pending
        /// EPEC list, and GetQueueLock maps a queue back to its lock.
        /// </summary>
        private object _lockNormal = new object();
        private object _lockNormalInsertedInALot = new object();
        private object _lockContingency = new object();
        private object _lockSVC = new object();
        private object _lockSVCInsertedInALot = new object();

        /// <summary>
        /// Resolved once per instance and used by CheckPixInfo to fetch PIX results by document
        /// key.
        /// </summary>
        private IPixService _pixService = (IPixService)ConnectorServiceFactory.Instance.GetService(ServiceConst.PixService);

        #endregion

        #region CONTRUTOR
        /// <summary>
        /// Keeps the shared settings object and prepares the index-0 batch that single-list mode
        /// relies on.
        /// </summary>
        public NFeSendThread(EletronicSendVO processor)
        {
            this._processorVO = processor;

            // Writes false into the shared queue manager before the check, so the branch below
            // always runs, every outer list gets its index-0 list, and the rest of the class runs
            // in single-list mode.
            processor.QueueManager.MountLotsByFile = false;

            //Verifica se os lotes serão montados por arquivo
            if (!processor.QueueManager.MountLotsByFile)
            {
                this._normalProcessorsList.Add(new List<IProcessor>());
                this._normalInsertedInALotProcessorsList.Add(new List<IProcessor>());
                this._contingencyProcessorsList.Add(new List<IProcessor>());
                this._pendingEPECProcessorsList.Add(new List<IProcessor>());
                this._svcProcessorsList.Add(new List<IProcessor>());
                this._svcInsertedInALotProcessorsList.Add(new List<IProcessor>());
            }
        }
        #endregion

        #region METODOS PRIVADOS
        /// <summary>
        /// Finaliza as threads de envio
        /// </summary>
        public void KillAllNFeSendThreads()
        {
            // Clearing the flags makes each loop leave at its next while check; a loop sleeping in
            // a ten-second database wait only notices after it wakes.
            _log.Debug($"Finalizando threads de envio do job {_processorVO.TorrelioJob.id} - {_processorVO.TorrelioJob.jobName}...");

            //Finalizando as threads de envio
            _thNormalIsAlive = false;
            _thNormalInsertedInALotIsAlive = false;
            _thContingencyIsAlive = false;
            _thSVCIsAlive = false;
            _thSVCInsertedInALotIsAlive = false;

            //Aguarda 500 milisegundos para garantir que a thread está "morta"
            Thread.Sleep(500);

            //Verifica se as threads estão ativas e aguarda
            var threadList = new Thread[] { _threadNormal, _threadNormalInsertedInALot, _threadConting, _threadSVC, _threadSVCInsertedInALot };

            // The null-conditional skips threads that were never started. Only the exact Running
            // state counts, so a thread inside Thread.Sleep (WaitSleepJoin) does not hold this
            // loop.
            while (threadList.Any(x => x?.ThreadState == ThreadState.Running))
            {
                _log.Debug($"Aguardando as threads de envio do job {_processorVO.TorrelioJob.id} - {_processorVO.TorrelioJob.jobName} finalizarem...");

                Thread.Sleep(1000);
            }

            _log.Debug($"As threads de envio do job {_processorVO.TorrelioJob.id} - {_processorVO.TorrelioJob.jobName} foram finalizadas com sucesso!");
        }

        /// <summary>
        /// Atualiza o job em execução para o qual os documentos serão enviados
        /// </summary>
        /// <param name="newJob"></param>
        internal void UpdateJob(TorrelioNfeJobVO newJob)
        {
            //Escopo para inserção de novos processos
            _processorVO.TorrelioJob = newJob;

            //Escopo para envio de documentos com série e número normais
            lock (_lockNormal)
            {
                //Lista de lote para ser autorizado
                _normalProcessorsList.ForEach(x => x.ForEach(y => y.ProcessorData.TorrelioJob = newJob));
            }

            //Escopo para envio de documentos com série e número normais
            lock (_lockNormalInsertedInALot)
            {
                //Lista de lote para ser autorizado
                _normalInsertedInALotProcessorsList.ForEach(x => x.ForEach(y => y.ProcessorData.TorrelioJob = newJob));
            }

            //Escopo para envio de documentos em Contingencia
            lock (_lockContingency)
            {
                //Lista de processos em Contingência
                _contingencyProcessorsList.ForEach(x => x.ForEach(y => y.ProcessorData.TorrelioJob = newJob));
            }

            //Escopo para envio de documentos em Contingencia
            lock (_lockContingency)
            {
                //Lista de processos em Pendente EPEC
                _pendingEPECProcessorsList.ForEach(x => x.ForEach(y => y.ProcessorData.TorrelioJob = newJob));
            }

            //Escopo para envio de documentos SVC
            lock (_lockSVC)
            {
                //Lista de processos SVC
                _svcProcessorsList.ForEach(x => x.ForEach(y => y.ProcessorData.TorrelioJob = newJob));
            }

            //Escopo para envio de documentos SVC
            lock (_lockSVCInsertedInALot)
            {
                //Lista de processos SVC Já inseridos em um lote
                _svcInsertedInALotProcessorsList.ForEach(x => x.ForEach(y => y.ProcessorData.TorrelioJob = newJob));
            }
        }

        /// <summary>
        /// Inicia a thread tipo Normal
        /// </summary>
        private void StartNormalThread()
        {
            // Each start creates a new Thread and replaces the stored reference. The name carries
            // a queue prefix plus the job id.
            _threadNormal = new Thread(new ThreadStart(ProcessNormalList));
            _threadNormal.Priority = ThreadPriority.Highest;
            _threadNormal.Name = "TN_J" + _processorVO.TorrelioJob.id;

            // The flag is set before Start so the loop condition is true on its first check, and
            // the timestamp is reset so the idle and ETimeOut timers count from thread start.
            _thNormalIsAlive = true;
            _lastLotSentNormal = DateTime.Now;
            _threadNormal.Start();
        }

        /// <summary>
        /// Inicia a thread tipo Normal Que já foram inseridos em um lote
        /// </summary>
        private void StartNormalInsertedInALotThread()
        {
            // Thread for normal documents that already carry the InsertedInALot status; the flag
            // and timestamp are set before Start for the same reason as the Normal thread.
            _threadNormalInsertedInALot = new Thread(new ThreadStart(ProcessNormalInsertedInALotList));
            _threadNormalInsertedInALot.Priority = ThreadPriority.Highest;
            _threadNormalInsertedInALot.Name = "TNL_J" + _processorVO.TorrelioJob.id;

            _thNormalInsertedInALotIsAlive = true;
            _lastLotSentNormalInsertedInALot = DateTime.Now;
            _threadNormalInsertedInALot.Start();
        }

        /// <summary>
        /// Inicia a thread tipo Contingencia/EPEC
        /// </summary>
        private void StartContingencyThread()
        {
            // The contingency thread drains both the FS/FS-DA queue and the pending EPEC queue.
            _threadConting = new Thread(new ThreadStart(ProcessContingencyList));
            _threadConting.Priority = ThreadPriority.Highest;
            _threadConting.Name = "TC_J" + _processorVO.TorrelioJob.id;

            _thContingencyIsAlive = true;
            _lastLotSentContingency = DateTime.Now;
            _threadConting.Start();
        }

        /// <summary>
        /// Inicia a thread tipo SVC
        /// </summary>
        private void StartSVCThread()
        {
            // The SVC thread resolves its own SVC connection when its loop starts.
            _threadSVC = new Thread(new ThreadStart(ProcessSVCList));
            _threadSVC.Priority = ThreadPriority.Highest;
            _threadSVC.Name = "TSV_J" + _processorVO.TorrelioJob.id;

            _thSVCIsAlive = true;
            _lastLotSentSVC = DateTime.Now;
            _threadSVC.Start();
        }

        /// <summary>
        /// Inicia a thread tipo SVC que já foram inseridos em um lote
        /// </summary>
        private void StartSVCInsertedInALotThread()
        {
            // Thread for SVC documents that already carry the InsertedInALot status; it follows
            // the same start order as the others.
            _threadSVCInsertedInALot = new Thread(new ThreadStart(ProcessSVCInsertedInALotList));
            _threadSVCInsertedInALot.Priority = ThreadPriority.Highest;
            _threadSVCInsertedInALot.Name = "TSVL_J" + _processorVO.TorrelioJob.id;

            _thSVCInsertedInALotIsAlive = true;
            _lastLotSentSVCInsertedInALot = DateTime.Now;
            _threadSVCInsertedInALot.Start();
        }

        /// <summary>
        /// Faz o processamento da thread normal
        /// </summary>
        private void ProcessNormalList()
        {
            // Set once a per-file batch has been emptied into the current lot. It stops the loop
            // from topping up that lot from the next file until the lot is sent and the current
            // list is empty again.
            var isListCompleted = false;
            // MinValue makes the first offline or unstable message log at once; later ones are
            // limited to one per 60 seconds.
            var lastDateSendingMessage = DateTime.MinValue;

            _log.Debug($"Iniciando a thread de envio de documentos com tipo de emissão Normal...");
            
            //Loop da thread
            while (_thNormalIsAlive && Manager.Manager.InstanceIsAlive)
            {
                // Any exception from a pass is logged by the outer catch and the loop goes on, so
                // one bad document does not stop the thread.
                try
                {
                    // Read on every pass, so a job swapped in by UpdateJob takes effect here on
                    // the next iteration; the other loops read the job once at start.
                    var nfeJob = (TorrelioNfeJobVO)_processorVO.TorrelioJob;
                    var connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                    //Escopo para controle de timeout
                    lock (_lockNormal)
                    {
                        // The idle check and the flag clear run under _lockNormal, the same lock
                        // AddProcessorsList holds while it checks the flag and enqueues. An
                        // enqueue therefore either keeps this thread alive or finds it stopped and
                        // starts a new one. Example: started at 10:00, nothing sent, queue empty
                        // at 10:10, so the thread exits.
                        if (!HasPendingProcess(NFeSendProcessKindEnum.Normal))
                        {
                            var diff = (DateTime.Now.Subtract(_lastLotSentNormal));

                            if (diff.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão Normal está ociosa a mais de 10 minutos e será finalizada...");

                                 _thNormalIsAlive = false;
                                 break;
                            }
                        }
                    }

                    // While the database is offline the pass is skipped after a ten-second wait;
                    // nothing is dequeued, aborted or sent.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    // Offline and unstable are separate signals for the job's main output
                    // connection. The unstable record is looked up with the argument "1", and its
                    // AddingDate later starts the abort timer.
                    var svcConnectionOffline = SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(nfeJob.CertName, connection.id) == false;

                    var svcUnstableConnection = UnstableConnectionManager.Instance.GetUnstableConnection(connection.id, nfeJob.CertName, "1");
                    var IsSvcConnectionUnstable = svcUnstableConnection != null;

                    // TryRegisterConnectionAsOnline is called when the connection is reported
                    // offline or has no unstable record; only an online-but-unstable connection
                    // skips it.
                    if (svcConnectionOffline || !IsSvcConnectionUnstable)
                        SendPendingLotsManager.Instance.TryRegisterConnectionAsOnline(nfeJob.CertName, connection.id, connection.name);

                    // While needToWait is true, the timeout-based abort below is held back;
                    // explicit requests and the offline case still abort.
                    var needToWait = UnstableConnectionManager.Instance.NeedToWait(connection.id, nfeJob.CertName);

                    // Contingency counts as configured when any of EPEC, SVC or FS-DA is enabled.
                    // Aborting also needs a positive SendTimeout, which is compared in minutes
                    // below.
                    var useContingency = nfeJob.UseEPEC || nfeJob.UseSVC || nfeJob.UseFSDA;
                    var wantToAbort = useContingency && nfeJob.SendTimeout > 0;

                    // abortToSendBySVC is set only when the connection is down, both SVC
                    // automation flags are on and the SVC service answers online; it then forces
                    // every queued normal document into the abort branch.
                    var isSVCOnline = false;
                    var abortToSendBySVC = false;

                    try
                    {
                        //Verifica se os documentos devem aguardar a liberação da contingência SVC
                        if ((svcConnectionOffline || IsSvcConnectionUnstable) && nfeJob.AutomateContingencyDocumentsGenerationSend && nfeJob.AutomateIfOnlySvcIsActive)
                        {
                            // Limits the SVC status log lines to one every five minutes, measured
                            // from _lastMessageCheckingSVC.
                            var messageLimitTimeToCheck = 5;
                            var canLogM = (DateTime.Now.Subtract(_lastMessageCheckingSVC).TotalMinutes) > messageLimitTimeToCheck;

                            var nUF = ((NfeConnectionVO)nfeJob.TORRELIOLinkComponent.OutputConnection).uf;
                            // The SVC connection is chosen from the job's SvcKind and
                            // SVCConnection; its status is checked against the main connection's
                            // UF and the job certificate.
                            var svcConnection = OutputConnectionManager.Instance.GetNFeSVCConnection((int)nfeJob.SvcKind, nfeJob.SVCConnection);

                            if (canLogM)
                                _log.DebugFormat("Job {0} configurado para não automatizar para SVC caso não o WS não esteja habilitado. Validando status da conexão SVC \"{1}\"", nfeJob.jobName, svcConnection.name);

                            isSVCOnline = SVCConnectionStatusManager.Instance.IsSVCOnline(nUF, svcConnection, nfeJob.CertName);

                            if (canLogM)
                                _log.DebugFormat("Status da conexão SVC \"{0}\": {1}", svcConnection.name, (isSVCOnline ? "Habilitada" : "Desabilitada"));

                            if (canLogM) _lastMessageCheckingSVC = DateTime.Now;

                            // While SVC is not online, documents stay queued instead of timing
                            // out. Each one gets the DocumentAwaitingSVC status and one ERP
                            // notification, and the loop restarts after one second without sending
                            // any lot.
                            if (!isSVCOnline)
                            {
                                //Escopo para manter documentos na fila para envio enquanto a SVC não estiver ativa, evitando timeout pois podem ficar muito tempo aguardando
                                lock (_lockNormal)
                                {
                                    foreach (var subList in _normalProcessorsList)
                                    {
                                        foreach (var proc in subList)
                                        {
                                            // The status check makes the status insert and the ERP
                                            // call happen once per document, not on every
                                            // one-second pass.
                                            if (!proc.ProcessorData.LogDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.DocumentAwaitingSVC))
                                            {
                                                MessagesManager.InsertLogMessageAndStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.DocumentAwaitingSVC,
                                                (JalvaTec.eFormsMessages.Messages)347, (JalvaTec.eFormsMessages.StatusMessages)0);

                                                // Chama a Integração
                                                var startPath = HelperXml.GetSendXmlERP(proc.ProcessorData.DocumentKey, 41, "Sefaz instável, documento " + proc.ProcessorData.DocumentKey + " na fila aguardando liberação de contingência SVC",
                                                    DocumentType.NFe, ((NfeConnectionVO)nfeJob.TORRELIOLinkComponent.OutputConnection).ambientType.ToString(), proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1));

                                                // Sends the built XML path to the job's ERP
                                                // integration as a ReturnSend call.
                                                ERPManager.Integrate(nfeJob, nfeJob.FileIntegration, startPath, ERPCall.ReturnSend, nfeJob.Integration.Id, _log);
                                            }
                                        }
                                    }
                                }

                                Thread.Sleep(1000);
                                continue;
                            }

                            // Reached only with SVC online, so every queued normal document is
                            // aborted below to be re-sent through SVC.
                            abortToSendBySVC = true;
                        }

                        //Escopo para envio de documentos com série e número normais
                        lock (_lockNormal)
                        {
                            //Lista de lote para ser autorizado
                            var authorizedProcessorsList = new List<List<IProcessor>>();

                            //Verifica se já passou o tempo limite para obter os retornos da SEFAZ e para abortar
                            foreach (var subList in _normalProcessorsList)
                            {
                                // Collected first and removed after the loop, because the sub-list
                                // cannot be changed while foreach enumerates it.
                                var forRemovalList = new List<IProcessor>();

                                foreach (var proc in subList)
                                {
                                    // With AlwaysWaitReceptionTime off, the timer runs from when
                                    // the connection became unstable (zero when there is no
                                    // record). With it on, the timer runs from each document's
                                    // StartDateInSendQueue. Example: SendTimeout 5, unstable since
                                    // 10:00, checked at 10:06, 6 minutes > 5 gives abort true.
                                    var abort = false;

                                    if (!nfeJob.AlwaysWaitReceptionTime)
                                    {
                                        var tempDateTime = svcUnstableConnection?.AddingDate ?? DateTime.Now;
                                        var diff = DateTime.Now.Subtract(tempDateTime);
                                        abort = wantToAbort && IsSvcConnectionUnstable && diff.TotalMinutes > nfeJob.SendTimeout;
                                    }
                                    else
                                    {
                                        var diff = DateTime.Now.Subtract(proc.ProcessorData.StartDateInSendQueue);
                                        abort = wantToAbort && diff.TotalMinutes > nfeJob.SendTimeout;
                                    }

                                    try
                                    {
                                        // && binds tighter than ||, so the last term reads (abort
                                        // && unstable && !needToWait) && wantToAbort. A document
                                        // is aborted for the SVC switch, for an abort request, for
                                        // an offline connection, or for a timeout on an unstable
                                        // connection; all but the first need wantToAbort.
                                        if (abortToSendBySVC ||
                                            (AbortRequestsManager.Instance.ContainsDocument(proc.ProcessorData.LogDocID) && wantToAbort) ||
                                            (svcConnectionOffline && wantToAbort) ||
                                            (abort && IsSvcConnectionUnstable && !needToWait) && wantToAbort)
                                        {
                                            _log.DebugFormat("Thread de envio do Job {0}. Gerando abort para o processo: {1} - Chave: {2}", nfeJob.jobName, proc.ProcessorData.ProcessID, proc.ProcessorData.DocumentKey);

                                            try
                                            {
                                                //Verifica se a conexão SVC está ativa e estável
                                                var svcConnection = OutputConnectionManager.Instance.GetNFeSVCConnection((int)nfeJob.SvcKind, nfeJob.SVCConnection);
                                                // Stays false when no SVC connection is configured,
                                                // which keeps TpEmis "1" documents queued under the
                                                // SVC-only rule below.
                                                var svcConnectionAvailable = false;

                                                if (svcConnection != null)
                                                {
                                                    var svcOnline = SVCConnectionStatusManager.Instance.IsSVCOnline(Convert.ToInt32(svcConnection.uf), svcConnection, nfeJob.CertName);
                                                    var svcUnstable = UnstableConnectionManager.Instance.GetUnstableConnection(svcConnection.id, nfeJob.CertName, "1") != null;
                                                    // SVC is usable only when its status is online and
                                                    // it has no unstable record for this certificate.
                                                    svcConnectionAvailable = svcOnline && !svcUnstable;
                                                }

                                                // True when SVC is the only contingency enabled.
                                                var useOnlySVC = !nfeJob.UseEPEC && !nfeJob.UseFSDA && nfeJob.UseSVC;

                                                // With SVC as the only contingency, a
                                                // normal-emission document is aborted only when SVC
                                                // can take it; otherwise it stays queued and is
                                                // checked again on the next pass. Every other case
                                                // aborts at once.
                                                if (proc.ProcessorData.TpEmis.Equals("1") && useOnlySVC)
                                                {
                                                    if (svcConnectionAvailable)
                                                    {
                                                        LogsAbortNFe(nfeJob, proc);
                                                        // Only a successful Abort removes the processor from
                                                        // the queue; a false result leaves it for the next
                                                        // pass.
                                                        if (AbortDocument.Abort(proc, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend))
                                                        {
                                                            forRemovalList.Add(proc);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    LogsAbortNFe(nfeJob, proc);
                                                    if (AbortDocument.Abort(proc, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend))
                                                    {
                                                        forRemovalList.Add(proc);
                                                    }
                                                }
                                            }
                                            catch (Exception abortEx)
                                            {
                                                _log.ErrorFormat("Thread de envio do Job {0}. Erro gerando abort para o processo: {1} - Chave: {2} - Detalhes: {3} - StackTrace: {4}",
                                                    nfeJob.jobName, proc.ProcessorData.ProcessID, proc.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(abortEx),
                                                    !string.IsNullOrEmpty(Environment.StackTrace) ? Environment.StackTrace : string.Empty);
                                                // A processor whose abort threw is still removed
                                                // from the queue, so the same failure is not retried
                                                // on every pass.
                                                forRemovalList.Add(proc);
                                            }
                                        }
                                    }
                                    catch (Exception checkEx)
                                    {
                                        _log.DebugFormat("Thread de envio do Job {0}. Erro ao verificar a necessidade da criação do abort para o documento: {1} - Detalhes: {2} - StackTrace: {3}",
                                            nfeJob.jobName, proc.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(checkEx),
                                            !string.IsNullOrEmpty(Environment.StackTrace) ? Environment.StackTrace : string.Empty);
                                        // A failure while evaluating the abort condition also
                                        // removes the processor from the queue.
                                        forRemovalList.Add(proc);
                                    }
                                }

                                //Remove processo que já foi abortado da lista
                                foreach (var proc in forRemovalList.Distinct())
                                {
                                    // Distinct keeps a processor added twice from being removed
                                    // twice.
                                    try
                                    {
                                        _log.DebugFormat("Removendo processos internos que foram abortados");
                                        if (subList != null && subList.Any())
                                            subList.Remove(proc);
                                    }
                                    catch (Exception removeEx)
                                    {
                                        _log.ErrorFormat("Thread de envio do Job {0}. Erro ao remover o processo: {1} da lista de envios. - Chave: {2} - Detalhes: {3} - StackTrace: {4}",
                                            nfeJob.jobName, proc.ProcessorData.ProcessID, proc.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(removeEx), Environment.StackTrace);
                                    }
                                }

                                //Caso a lista esteja vazia e os lotes são montados por arquivo, a remove da lista de lote
                                if (_processorVO.QueueManager.MountLotsByFile && subList.Count == 0)
                                {
                                    // Emptied sub-lists are dropped only in per-file mode; in
                                    // single-list mode index 0 must stay, because the rest of the
                                    // code indexes it directly.
                                    authorizedProcessorsList.Add(subList);
                                }
                            }

                            //Remove as listas de lote autorizadas
                            foreach (var subList in authorizedProcessorsList.Distinct())
                            {
                                try
                                {
                                    _log.DebugFormat("Removendo lista de processos vazias da fila do Abort");
                                    // Removes the emptied per-file batches collected above; in
                                    // single-list mode nothing was collected.
                                    if (_normalProcessorsList != null && _normalProcessorsList.Any())
                                        _normalProcessorsList.Remove(subList);
                                }
                                catch (Exception removeListEx)
                                {
                                    _log.ErrorFormat("Thread de envio do Job {0}. Erro ao remover a lista de processos vazia do envio. Detalhes: {1} - StackTrace: {2}",
                                        nfeJob.jobName, HelperXml.FormatExceptionMsg(removeListEx),
                                        !string.IsNullOrEmpty(Environment.StackTrace) ? Environment.StackTrace : string.Empty);
                                }
                            }
                        }
                    }
                    catch (Exception abortScopeEx)
                    {
                        // Rethrown after logging, so the outer catch logs it again and the pass
                        // ends without sending.
                        _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1} - StackTrace: {2}", nfeJob.jobName, HelperXml.FormatExceptionMsg(abortScopeEx), Environment.StackTrace);
                        throw;
                    }

                    // With contingency configured and the connection offline or unstable, nothing
                    // is sent; lots wait so the abort logic above can move documents to
                    // contingency.
                    if (useContingency && (svcConnectionOffline || IsSvcConnectionUnstable))
                    {
                        // The waiting message is written at most once every 60 seconds.
                        if ((DateTime.Now.Subtract(lastDateSendingMessage)).TotalSeconds >= 60)
                        {
                            if (svcConnectionOffline)
                                _log.DebugFormat("Conexão {0} ID {1} está offline para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, nfeJob.CertName);
                            else if (IsSvcConnectionUnstable)
                                _log.DebugFormat("Conexão {0} ID {1} está instável para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, nfeJob.CertName);

                            lastDateSendingMessage = DateTime.Now;
                        }

                        //Adiciona documentos que estão sendo processados na fila, pois podem ser documentos que foram adicionados enquanto estava offline
                        //Será enviado após o LOTSIZE ou ETIMEOUT, pois não há nenhuma ocorrência externa que irá mandar para fila Normal
                        if (_normalCurrentProcessorList.Count > 0)
                        {
                            // Moves any partly built lot back to the end of queue index 0, because
                            // the abort pass above only scans _normalProcessorsList. Index 0 is
                            // created if per-file mode left the outer list empty.
                            lock (_lockNormal)
                            {
                                if (_normalProcessorsList.Count == 0)
                                    _normalProcessorsList.Add(new List<IProcessor>());

                                _normalProcessorsList[0].AddRange(_normalCurrentProcessorList);
                                _normalCurrentProcessorList.Clear();
                            }
                        }

                        // Short pause, then the next pass runs the offline and abort checks again.
                        Thread.Sleep(10);
                        continue;
                    }

                    // Verifica a necessidade de enviar o PIX
                    if ((nfeJob.UseSyncWS || nfeJob.lotSize == 1) &&
                        _normalProcessorsList.Count > 0 && _normalProcessorsList[0].Count > 0)
                    {
                        // Synchronous mode, or a lot size of 1, sends every queued document as its
                        // own single-document lot in parallel instead of building batches.
                        var tempProcessCount = 0;
                        var normalProcessors = new List<IProcessor>();

                        // Under the lock, all batches are drained into one flat list presized to
                        // the total count, and each batch is emptied so AddProcessorsList can keep
                        // appending.
                        lock (_lockNormal)
                        {
                            foreach (var processList in _normalProcessorsList) tempProcessCount += processList.Count;

                            normalProcessors = new List<IProcessor>(tempProcessCount);

                            foreach (var processList in _normalProcessorsList)
                            {
                                normalProcessors.AddRange(processList);
                                processList.Clear();
                            }
                        }

                        if (normalProcessors.Count == 0)
                            return;

                        // CheckPixInfo works on the flat list here; a document whose PIX is still
                        // being processed is removed from it and sent back to queue index 0.
                        CheckPixInfo(nfeJob, _pixProcessors, normalProcessors, _normalProcessorsList);

                        // SyncParalelism of 0 means 10 concurrent sends; any other value is used
                        // as given.
                        var options = new ParallelOptions()
                        {
                            MaxDegreeOfParallelism = _processorVO.TorrelioJob.SyncParalelism == 0 ? 10 : (int)_processorVO.TorrelioJob.SyncParalelism
                        };
                        // Each worker thread reuses its own one-item list, cleared per document,
                        // since CreateLot takes the list by ref.
                        var processListPerThread = new ThreadLocal<List<IProcessor>>(() => new List<IProcessor>(1));

                        // Parallel.ForEach blocks until every document in the flat list has been
                        // sent.
                        Parallel.ForEach(normalProcessors, options, process =>
                        {
                            var processList = processListPerThread.Value;
                            processList.Clear();

                            processList.Add(process);

                            var lot = _lot.CreateLot(ref processList, connection, nfeJob);

                            ValidateAndSendLot(lot, NFeSendProcessKindEnum.Normal, connection);
                        });
                    }
                    // Monta os lotes separando-os por documentos sem ser do tipo de envio sincrono.
                    else if (_normalProcessorsList.Count > 0)
                    {
                        //Verifica se existe processo para enviar
                        if (_normalCurrentProcessorList.Count < nfeJob.lotSize && _normalProcessorsList[0].Count > 0 && !isListCompleted)
                        {
                            // Batch mode moves one processor per pass from the head of queue index
                            // 0 into the current lot and, with PIX enabled, also queues it for the
                            // PIX lookup.
                            lock (_lockNormal)
                            {
                                _normalCurrentProcessorList.Add(_normalProcessorsList[0][0]);
                                if (JalvaTec.Services.Util.GeneralSettings.Instance.PixConfig.UsePix)
                                    _pixProcessors.Enqueue(_normalProcessorsList[0][0]);
                                _normalProcessorsList[0].RemoveAt(0);

                                //Verifica se antes de preencher o lote que deve ser finalizado o processamento da lista atual por ser montada por arquivo
                                if (_normalProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    // In per-file mode, the exhausted file's batch is removed and
                                    // isListCompleted is set, so the lot is not topped up from the
                                    // next file. Example: lotSize 10 and a file of 3 documents, so
                                    // those 3 go out on the ETimeOut flush before the next file
                                    // starts.
                                    _normalProcessorsList.RemoveAt(0);
                                    isListCompleted = true;
                                }
                            }
                        }

                        // Verifica a necessidade de enviar o PIX
                        CheckPixInfo(nfeJob, _pixProcessors, _normalCurrentProcessorList, _normalProcessorsList);

                        //Verifica se é para montar o lote completo ou por PACOTE
                        if (_normalCurrentProcessorList.Count == nfeJob.lotSize)
                        {
                            //Cria o lote XML
                            var lot = _lot.CreateLot(ref _normalCurrentProcessorList, connection, nfeJob);

                            // A lot is sent only when the count equals lotSize exactly;
                            // CheckPixInfo may remove documents first and bring the count below
                            // it.
                            ValidateAndSendLot(lot, NFeSendProcessKindEnum.Normal, connection);
                        }
                    }

                    //Verifica a necessidade de enviar lote pelo tempo limite
                    var diffTime = (DateTime.Now.Subtract(_lastLotSentNormal));

                    // Sends a partial lot once ETimeOut seconds have passed since the last lot or
                    // thread start. Example: ETimeOut 30, lotSize 50, 12 documents gathered, last
                    // lot 31 seconds ago, so a lot of 12 is sent.
                    if (diffTime.TotalSeconds >= nfeJob.ETimeOut && _normalCurrentProcessorList.Count > 0)
                    {
                        //Cria o lote XML
                        var lot = _lot.CreateLot(ref _normalCurrentProcessorList, connection, nfeJob);

                        ValidateAndSendLot(lot, NFeSendProcessKindEnum.Normal, connection);
                    }

                    // An empty current list ends any per-file pause and waits a second; otherwise
                    // the loop keeps going at about 10 ms per pass, one document each.
                    if (_normalCurrentProcessorList.Count == 0)
                    {
                        isListCompleted = false;
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and written to the event viewer, and the loop continues.
                    _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", _processorVO.TorrelioJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Writes three debug lines about the SendTimeout and the abort before the caller calls
        /// AbortDocument.Abort; it changes no state.
        /// </summary>
        private void LogsAbortNFe(JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO nfeJob, JalvaTec.Services.Business.Processor.Core.IProcessor proc)
        {
            _log.DebugFormat("Tempo limite de recepção 'SENDTIMEOUT' com valor:{0} - job:{1} ", nfeJob.SendTimeout, nfeJob.Name);
            _log.DebugFormat("Thread de envio do Job {0}. Gerando abort para o processo: {1} - Chave: {2}", nfeJob.Name, proc.ProcessorData.ProcessID, proc.ProcessorData.DocumentKey);
            _log.DebugFormat("Adicionando documento na lista para remoção da fila de Abort");
            return;
        }

        /// <summary>
        /// Faz o processamento da thread tipo normal que já foram inserido em um lote
        /// </summary>
        private void ProcessNormalInsertedInALotList()
        {
            // The job and connection are captured once when the thread starts, so a job swapped in
            // by UpdateJob is seen only after this thread exits and is started again.
            var nfeJob = (TorrelioNfeJobVO)_processorVO.TorrelioJob;
            // Same per-file pause as in the Normal loop: set when a file's batch is emptied,
            // cleared when the current lot is empty.
            var isListCompleted = false;
            var connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            var lastDateSendingMessage = DateTime.MinValue;

            _log.Debug($"Iniciando a thread de envio de documentos com tipo de emissão normal que já foram inseridos em um lote...");

            //Loop da thread
            while (_thNormalInsertedInALotIsAlive && Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    //Escopo para controle de timeout
                    lock (_lockNormalInsertedInALot)
                    {
                        // Same idle rule as the Normal loop: no pending work and ten minutes since
                        // the last lot or thread start ends the thread under its own lock.
                        if (!HasPendingProcess(NFeSendProcessKindEnum.NormalInsertedInALot))
                        {
                            var diff = (DateTime.Now.Subtract(_lastLotSentNormalInsertedInALot));

                            if (diff.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão normal que já foram inseridos em um lote está ociosa a mais de 10 minutos e será finalizada...");

                                _thNormalInsertedInALotIsAlive = false;
                                break;
                            }
                        }
                    }

                    // The database wait skips the pass entirely, as in the other loops.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }
                    
                    // This queue waits only when contingency is configured and the connection is
                    // offline; it has no unstable-connection or abort handling.
                    if (
                        ( (nfeJob.UseEPEC || nfeJob.UseSVC || nfeJob.UseFSDA) && !SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(nfeJob.CertName, connection.id) )
                    )
                    {
                        // The offline message is limited to once every 60 seconds.
                        if ((DateTime.Now.Subtract(lastDateSendingMessage)).TotalSeconds >= 60)
                        {
                            _log.DebugFormat("Conexão {0} ID {1} está offline para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, nfeJob.CertName);
                            lastDateSendingMessage = DateTime.Now;
                        }

                        Thread.Sleep(1000);
                        continue;
                    }

                    if (_normalInsertedInALotProcessorsList.Count > 0)
                    {
                        //Verifica se existe processo para enviar
                        if (_normalInsertedInALotCurrentProcessorList.Count < nfeJob.lotSize && _normalInsertedInALotProcessorsList[0].Count > 0 && !isListCompleted)
                        {
                            lock (_lockNormalInsertedInALot)
                            {
                                // One processor per pass moves from the head of index 0 into the
                                // current lot; with PIX enabled it also goes to this queue's own
                                // PIX queue.
                                _normalInsertedInALotCurrentProcessorList.Add(_normalInsertedInALotProcessorsList[0][0]);
                                if (JalvaTec.Services.Util.GeneralSettings.Instance.PixConfig.UsePix)
                                    _pixProcessorsInALot.Enqueue(_normalInsertedInALotProcessorsList[0][0]);
                                _normalInsertedInALotProcessorsList[0].RemoveAt(0);

                                //Verifica se antes de preencher o lote que deve ser finalizado o processamento da lista atual por ser montada por arquivo
                                if (_normalInsertedInALotProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    // Per-file mode drops the emptied batch and pauses filling
                                    // until the current lot is sent.
                                    _normalInsertedInALotProcessorsList.RemoveAt(0);
                                    isListCompleted = true;
                                }
                            }
                        }

                        // Verifica a necessidade de enviar o PIX
                        CheckPixInfo(nfeJob, _pixProcessorsInALot, _normalInsertedInALotCurrentProcessorList, _normalInsertedInALotProcessorsList);

                        //Verifica se é para montar o lote completo ou por PACOTE
                        if (_normalInsertedInALotCurrentProcessorList.Count == nfeJob.lotSize)
                        {
                            //Cria o lote XML
                            var lot = _lot.CreateLot(ref _normalInsertedInALotCurrentProcessorList, connection, nfeJob);

                            // A full lot is sent and the NormalInsertedInALot timestamp is
                            // refreshed.
                            ValidateAndSendLot(lot, NFeSendProcessKindEnum.NormalInsertedInALot, connection);
                        }
                    }

                    //Verifica a necessidade de enviar lote pelo tempo limite
                    var diffTime = (DateTime.Now.Subtract(_lastLotSentNormalInsertedInALot));

                    // Partial lot flush after ETimeOut seconds, as in the Normal loop.
                    if (diffTime.TotalSeconds >= nfeJob.ETimeOut && _normalInsertedInALotCurrentProcessorList.Count > 0)
                    {
                        //Cria o lote XML
                        var lot = _lot.CreateLot(ref _normalInsertedInALotCurrentProcessorList, connection, nfeJob);

                        ValidateAndSendLot(lot, NFeSendProcessKindEnum.NormalInsertedInALot, connection);
                    }

                    // When the current lot is empty, the per-file pause ends and the loop waits a
                    // second.
                    if (_normalInsertedInALotCurrentProcessorList.Count == 0)
                    {
                        isListCompleted = false;
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Logged and reported to the event viewer; the loop keeps running.
                    _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", nfeJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                // Pause between passes.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Faz o processamento da thread tipo contingencia/EPEC
        /// </summary>
        private void ProcessContingencyList()
        {
            // Used below for the latest-status and status checks that decide EPEC rejections.
            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var nfeJob = (TorrelioNfeJobVO)_processorVO.TorrelioJob;
            var isListCompleted = false;
            var connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            var lastDateSendingMessage = DateTime.MinValue;
            // Limits the "being sent in the EPEC queue" message to once every 5 seconds; it starts
            // at now, so the first such message waits 5 seconds.
            var lastMessageLog = DateTime.UtcNow;

            _log.Debug($"Iniciando a thread de envio de documentos com tipo de emissão FS, FS-DA e EPEC...");
            
            //Loop da thread
            while (_thContingencyIsAlive && Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    //Escopo para controle de timeout
                    lock (_lockContingency)
                    {
                        // For this queue HasPendingProcess also counts pending EPEC documents, so
                        // the thread stays alive while documents wait for EPEC authorization.
                        if (!HasPendingProcess(NFeSendProcessKindEnum.Contingency))
                        {
                            var diff = (DateTime.Now.Subtract(_lastLotSentContingency));

                            if (diff.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão FS, FS-DA e EPEC está ociosa a mais de 10 minutos e será finalizada...");

                                _thContingencyIsAlive = false;
                                break;
                            }
                        }
                    }

                    // Database wait before any EPEC status is read.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    //Lista de processos EPEC autorizados
                    var authorizedEPECProcessorsList = new List<List<IProcessor>>();

                    // The outer RemoveAll drops batches emptied in per-file mode. The inner
                    // RemoveAll removes a processor when its predicate returns true: authorized
                    // (moved on below), aborted successfully, or rejected and finalized.
                    lock (_lockContingency)
                    {
                        //Remove processos que já foram autorizados, abortados ou rejeitados
                        _pendingEPECProcessorsList.RemoveAll(lst =>
                        {
                            // Authorized processors of this batch, kept so they move to the
                            // contingency queue as one group.
                            var authEPECList = new List<IProcessor>();

                            lst.RemoveAll(proc =>
                            {
                                // When the document cannot be handled now, it stays pending and is
                                // checked on a later pass. This return is outside the try, so
                                // LiberateDocument runs only for documents that passed this check.
                                if (!EPECDocumentManager.CanManipulateDocument(proc.ProcessorData.LogDocID))
                                {
                                    var canLogM = (DateTime.UtcNow.Subtract(lastMessageLog).TotalSeconds >= 5);

                                    if (canLogM)
                                    {
                                        _log.DebugFormat("O LogDocID {0} está sendo enviado na fila de EPEC então não será verificado o abort no momento.", proc.ProcessorData.LogDocID);
                                        lastMessageLog = DateTime.UtcNow;
                                    }

                                    return false;
                                }

                                try
                                {
                                    // Finds the NFeEPECEvent process for this log document; its id
                                    // is used for the authorization lookup and the rejection
                                    // statuses.
                                    var processID = proc.ProcessorData.ProcessService.GetProcess(
                                        proc.ProcessorData.LogDocID,
                                        ProcessorEnum.NFeEPECEvent);

                                    // Verifica a necessidade de alterar o dhEmi conforme a governança orienta
                                    if (proc.ProcessorData.LogDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                                    {
                                        // Connection settings that choose how dhEmi is rewritten
                                        // after EPEC authorization.
                                        var ouputConnection = (NfeConnectionVO)nfeJob.TORRELIOLinkComponent.OutputConnection;

                                        // With UpdateHourOnDhEmiForEpec, dhEmi is taken from the
                                        // authorized EPEC event's own document, the XML is
                                        // re-signed and stored, and the document moves on.
                                        if (nfeJob.UpdateHourOnDhEmiForEpec)
                                        {
                                            // Caso o processo do evento ainda não seja encontrado, tenta obtê-lo novamente
                                            var eventBasedProcessID = proc.ProcessorData.ProcessService.GetProcess(
                                                proc.ProcessorData.LogDocID,
                                                ProcessorEnum.NFeEPECEvent,
                                                LogDocumentStatusEnum.EPECAuthorized
                                            );

                                            // Polls for the authorized event process up to 60
                                            // times, one second apart, still holding
                                            // _lockContingency, so AddProcessorsList for
                                            // contingency or EPEC can block for about a minute.
                                            if(eventBasedProcessID == null)
                                            {
                                                var tryCount = 0;
                                                while(eventBasedProcessID == null && tryCount < 60)
                                                {
                                                    eventBasedProcessID = proc.ProcessorData.ProcessService.GetProcess(
                                                        proc.ProcessorData.LogDocID,
                                                        ProcessorEnum.NFeEPECEvent,
                                                        LogDocumentStatusEnum.EPECAuthorized
                                                    );
                                                    tryCount += 1;
                                                    Thread.Sleep(1000);
                                                }
                                            }

                                            // dhEmi value from the authorized event document.
                                            var dhRegEvento = XDocument.Parse(eventBasedProcessID.Document).FindElement("dhEmi").ValueOrDefault();

                                            // The namespace-free element text is the search
                                            // string, because the replacement below is plain
                                            // string replacement on the raw XML.
                                            var originalDate = uUtil.RemoveNamespaceFromXml(XDocument.Parse(proc.ProcessorData.eXml).FindElement("dhEmi").ToString());

                                            // String.Replace changes every occurrence of that
                                            // exact element text.
                                            proc.ProcessorData.eXml = proc.ProcessorData.eXml.Replace(originalDate, $"<dhEmi>{dhRegEvento}</dhEmi>");

                                            var includeDate = new TechnicalManagerHelper();
                                            // Technical-manager tags are added after the date
                                            // change and before signing; the int comes from the
                                            // first two characters of the key without prefix.
                                            proc.ProcessorData.eXml = includeDate.AddTechnicalManagerTags(proc.ProcessorData.eXml, TorrelioJobType.NFe, int.Parse(proc.ProcessorData.DocKeyWithoutPrefix.Substring(0, 2)), _log, false);

                                            // Re-signing must come last, because the date and tag
                                            // changes alter the signed content.
                                            proc.ProcessorData.eXml = HelperXml.SignXML(proc.ProcessorData.eXml,
                                                ((TORRELIOEletronicJobVO)proc.ProcessorData.TorrelioJob).CertName,
                                                SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(((TORRELIOEletronicJobVO)proc.ProcessorData.TorrelioJob).CertName, ((JalvaTec.eForms.VO.Connection.ConnectionVO)ouputConnection).id), HelperXml.SignNFe);

                                            // Atualiza no banco em process/processdata
                                            var process = proc.ProcessorData.ProcessService.GetProcess(proc.ProcessorData.ProcessID);
                                            // Stores the changed XML in the process record so
                                            // later steps read the updated document.
                                            process.Document = proc.ProcessorData.eXml;
                                            proc.ProcessorData.ProcessService.SetProcessData(process);
                                        }
                                        else
                                        // Caso a conexão atual possa usar a data presente no autorizado EPEC
                                        if (ouputConnection.UseEPECAuthorizationDate)
                                        {
                                            // With UseEPECAuthorizationDate, the loop polls every
                                            // 100 ms until the EPEC process has its AutXml, with
                                            // no retry limit and while holding _lockContingency.
                                            var esperar = true;

                                            while (esperar)
                                            {
                                                var authEPEC = proc.ProcessorData.ProcessService.GetProcess(processID);

                                                if (String.IsNullOrEmpty(authEPEC.AutXml))
                                                {
                                                    Thread.Sleep(100);
                                                    continue;
                                                }

                                                // The current dhEmi element text, used as the search
                                                // string for the replacement.
                                                var dhNotDateTimeOld = uUtil.RemoveNamespaceFromXml(XDocument.Parse(proc.ProcessorData.eXml).FindElement("dhEmi").ToString());
                                                // The EPEC registration time becomes both the new
                                                // dhEmi and the new dhSaiEnt.
                                                var dhNotDateTime = XDocument.Parse(authEPEC.AutXml).FindElement("dhRegEvento").ValueOrDefault();

                                                // dhSaiEnt is optional; when absent its search
                                                // string stays empty and only dhEmi is replaced.
                                                var dhOut = XDocument.Parse(proc.ProcessorData.eXml).FindElement("dhSaiEnt");
                                                var dhOutNotDateTimeOld = "";
                                                if(dhOut != null)
                                                    dhOutNotDateTimeOld = uUtil.RemoveNamespaceFromXml(XDocument.Parse(proc.ProcessorData.eXml).FindElement("dhSaiEnt").ToString());

                                                // Troca as informações da NF pelo autorizada EPEC.
                                                proc.ProcessorData.eXml = proc.ProcessorData.eXml.Replace(dhNotDateTimeOld, $"<dhEmi>{dhNotDateTime}</dhEmi>");
                                                if (!String.IsNullOrEmpty(dhOutNotDateTimeOld))
                                                    proc.ProcessorData.eXml = proc.ProcessorData.eXml.Replace(dhOutNotDateTimeOld, $"<dhSaiEnt>{dhNotDateTime}</dhSaiEnt>");

                                                var includeDate = new TechnicalManagerHelper();
                                                // Tags are added, then the XML is signed and stored,
                                                // in the same order as the other branch.
                                                proc.ProcessorData.eXml = includeDate.AddTechnicalManagerTags(proc.ProcessorData.eXml, TorrelioJobType.NFe, int.Parse(proc.ProcessorData.DocKeyWithoutPrefix.Substring(0, 2)), _log, false);

                                                proc.ProcessorData.eXml = HelperXml.SignXML(proc.ProcessorData.eXml,
                                                    ((TORRELIOEletronicJobVO)proc.ProcessorData.TorrelioJob).CertName,
                                                    SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(((TORRELIOEletronicJobVO)proc.ProcessorData.TorrelioJob).CertName, ((JalvaTec.eForms.VO.Connection.ConnectionVO)ouputConnection).id), HelperXml.SignNFe);

                                                // Atualiza no banco em process/processdata
                                                var process = proc.ProcessorData.ProcessService.GetProcess(proc.ProcessorData.ProcessID);
                                                process.Document = proc.ProcessorData.eXml;
                                                proc.ProcessorData.ProcessService.SetProcessData(process);

                                                // Ends the poll after a single successful rewrite.
                                                esperar = false;
                                            }
                                        }

                                        // An authorized document leaves the pending list and is
                                        // later appended to the contingency queue for sending.
                                        // This also happens when neither date option is enabled.
                                        authEPECList.Add(proc);

                                        return true;
                                    }

                                    //Realiza o controle de timeout dos toques da EPEC
                                    var wantToAbort = (nfeJob.UseEPEC && (nfeJob.UseSVC || nfeJob.UseFSDA) ||
                                        (nfeJob.UseSVC && (nfeJob.UseEPEC || nfeJob.UseFSDA) || nfeJob.UseFSDA && (nfeJob.UseSVC || nfeJob.UseEPEC))) && nfeJob.SendTimeout > 0;

                                    // Rejected-EPEC statuses for this document and process; index
                                    // 0 supplies the cStat checked against
                                    // SendManager.cStatsToAbortEPEC. The wantToAbort above needs
                                    // at least two of EPEC, SVC and FS-DA enabled plus a positive
                                    // SendTimeout.
                                    var rejectedEPECStatusList = proc.ProcessorData.LogDocumentService.FindAllLogDocumentStatusByKind(proc.ProcessorData.LogDocID, processID, LogDocumentStatusEnum.EPECRejected);
                                    var hasRejectedEPEC = rejectedEPECStatusList.Count > 0;
                                    var hasAbortRequest = AbortRequestsManager.Instance.ContainsDocument(proc.ProcessorData.LogDocID);
                                    // EPEC documents (TpEmis "4") never count as offline or
                                    // unstable here.
                                    var connectionOffline = proc.ProcessorData.TpEmis != "4" && !SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(nfeJob.CertName, connection.id);
                                    var unstableConnection = UnstableConnectionManager.Instance.GetUnstableConnection(connection.id, nfeJob.CertName, "1");
                                    var connectionUnstable = proc.ProcessorData.TpEmis != "4" && unstableConnection != null;
                                    // Aborts when aborting is allowed and either the connection is
                                    // offline or unstable, or UnstableConnectionManager reports
                                    // the key as ready to abort.
                                    var mustAbort = wantToAbort && (connectionOffline || connectionUnstable) ||
                                        wantToAbort && UnstableConnectionManager.Instance.CanAbortEpec(proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix());
                                    // Zero elapsed time when there is no unstable record.
                                    var unstableDate = unstableConnection?.AddingDate ?? DateTime.Now;
                                    var unstableTime = DateTime.Now.Subtract(unstableDate);

                                    // Besides mustAbort, a document not yet in a lot aborts on an
                                    // abort request, or, for non-EPEC emission with wantToAbort,
                                    // when instability passed SendTimeout*60+5 seconds or the EPEC
                                    // rejection cStat is in the abort list. Example: SendTimeout 5
                                    // gives a 305-second limit.
                                    if (mustAbort ||
                                        !proc.ProcessorData.InsertedInALot &&
                                        (hasAbortRequest ||
                                         proc.ProcessorData.TpEmis != "4" && wantToAbort &&
                                         (unstableTime.TotalSeconds > nfeJob.SendTimeout * 60 + 5 ||
                                          hasRejectedEPEC && rejectedEPECStatusList[0].CStat.IsIn(SendManager.cStatsToAbortEPEC.ToArray()))))
                                    {
                                        // If the database went offline, the thread waits ten
                                        // seconds without returning, so the document goes on to
                                        // the rejection check below.
                                        if (!DataBaseFailManager.DataBaseIsOnline)
                                        {
                                            _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                                            Thread.Sleep(10000);
                                        }
                                        else
                                        {
                                            // Clears the key from the ready-to-abort set before
                                            // the abort is attempted.
                                            UnstableConnectionManager.Instance.RemoveToAbort(proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix());

                                            // The processor leaves the pending list only if Abort
                                            // succeeds.
                                            return AbortDocument.Abort(proc, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend);
                                        }
                                    }

                                    // A latest status of ContingencyInProcess prevents finalizing
                                    // the document as rejected on this pass.
                                    var canRejectCauseCE = logDocumentService.FindLatestLogDocumentStatus(proc.ProcessorData.LogDocID) == LogDocumentStatusEnum.ContingencyInProcess;

                                    // A rejected EPEC is finalized when its cStat is not one that
                                    // triggers an abort, or when aborting is not enabled at all.
                                    if (hasRejectedEPEC && !canRejectCauseCE &&
                                        (!wantToAbort || !rejectedEPECStatusList[0].CStat.IsIn(SendManager.cStatsToAbortEPEC.ToArray())))
                                    {
                                        // A document that already has the EPECAuthorized status is
                                        // never finalized as rejected.
                                        if (!logDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                                        {
                                            _log.DebugFormat("Último status: {0}", logDocumentService.FindLatestLogDocumentStatus(proc.ProcessorData.LogDocID).GetHashCode());
                                            // Marks the process as Error, logs the message,
                                            // records Rejected with the EPEC rejection cStat, sets
                                            // the pending state to Finalized, and drops the
                                            // document from the queue.
                                            proc.ProcessorData.ProcessService.SetProcessStatus(proc.ProcessorData.ProcessID, NewProcessStatus.Error);

                                            MessagesManager.InsertLogMessage(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, (JalvaTec.eFormsMessages.MessageFactoryType)3, (JalvaTec.eFormsMessages.StatusMessages)2, ((JalvaTec.eFormsMessages.Messages)174).GetHashCode());

                                            // Insere o status LogDocumentStatusEnum.Rejected
                                            MessagesManager.InsertLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, rejectedEPECStatusList[0].CStat, LogDocumentStatusEnum.Rejected);

                                            // Altera o status de pendente para finalizado
                                            proc.ProcessorData.LogDocumentService.SetDocumentStatus(proc.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                                            return true;
                                        }
                                    }

                                    // Anything else stays pending for the next pass.
                                    return false;
                                }
                                finally
                                {
                                    // Runs for every path past the manipulation check, including
                                    // exceptions, so the document is released for other
                                    // components.
                                    EPECDocumentManager.LiberateDocument(proc.ProcessorData.LogDocID);
                                }
                            });

                            // Groups with at least one authorized document are kept for the move
                            // below.
                            if (authEPECList.Count > 0)
                                authorizedEPECProcessorsList.Add(authEPECList);

                            //Caso a lista esteja vazia e os lotes são montados por arquivo, a remove da lista de lote
                            return _processorVO.QueueManager.MountLotsByFile && lst.Count == 0;
                        });
                    }

                    //Escopo para envio de documentos com EPEC autorizada
                    lock (_lockContingency)
                    {
                        // In per-file mode each authorized group becomes a new batch; otherwise it
                        // is appended to index 0.
                        foreach (var proc in authorizedEPECProcessorsList)
                            if (_processorVO.QueueManager.MountLotsByFile)
                                _contingencyProcessorsList.Add(proc);
                            else
                                _contingencyProcessorsList[0].AddRange(proc);
                    }

                    // From here on, lot building works as in the other queues, using the
                    // contingency queue and its own PIX queue.
                    if (_contingencyProcessorsList.Count > 0)
                    {
                        //Verifica se existe processo para enviar
                        if (_contingencyCurrentProcessorList.Count < nfeJob.lotSize && _contingencyProcessorsList[0].Count > 0 && !isListCompleted)
                        {
                            lock (_lockContingency)
                            {
                                // One processor per pass moves into the current lot and is queued
                                // for PIX when enabled.
                                _contingencyCurrentProcessorList.Add(_contingencyProcessorsList[0][0]);
                                if (JalvaTec.Services.Util.GeneralSettings.Instance.PixConfig.UsePix)
                                    _pixProcessorsContingency.Enqueue(_contingencyProcessorsList[0][0]);
                                _contingencyProcessorsList[0].RemoveAt(0);

                                //Verifica se antes de preencher o lote que deve ser finalizado o processamento da lista atual por ser montada por arquivo
                                if (_contingencyProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    // Per-file mode drops the emptied batch and pauses filling
                                    // until the lot is sent.
                                    _contingencyProcessorsList.RemoveAt(0);
                                    isListCompleted = true;
                                }
                            }
                        }

                        // Verifica a necessidade de enviar o PIX
                        CheckPixInfo(nfeJob, _pixProcessorsContingency, _contingencyCurrentProcessorList, _contingencyProcessorsList);

                        //Verifica se é para montar o lote completo ou por PACOTE
                        if (_contingencyCurrentProcessorList.Count == nfeJob.lotSize)
                        {
                            //Cria o lote XML
                            var lot = _lot.CreateLot(ref _contingencyCurrentProcessorList, connection, nfeJob);

                            // A full lot is sent and the contingency timestamp is refreshed.
                            ValidateAndSendLot(lot, NFeSendProcessKindEnum.Contingency, connection);
                        }
                    }

                    //Verifica a necessidade de enviar lote pelo tempo limite
                    var diffTime = (DateTime.Now.Subtract(_lastLotSentContingency));

                    // Partial lot flush after ETimeOut seconds.
                    if (diffTime.TotalSeconds >= nfeJob.ETimeOut && _contingencyCurrentProcessorList.Count > 0)
                    {
                        //Cria o lote XML
                        var lot = _lot.CreateLot(ref _contingencyCurrentProcessorList, connection, nfeJob);

                        ValidateAndSendLot(lot, NFeSendProcessKindEnum.Contingency, connection);
                    }

                    // When the current lot is empty, the per-file pause ends and the loop waits a
                    // second.
                    if (_contingencyCurrentProcessorList.Count == 0)
                    {
                        isListCompleted = false;
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Logged and reported to the event viewer; the loop continues.
                    _log.ErrorFormat("Erro na thread de envio do Job {0}. Detalhes: {1}", nfeJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                // This loop pauses 100 ms per pass, longer than the 10 ms of the other loops.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Faz o processamento da thread tipo SVC
        /// </summary>
        private void ProcessSVCList()
        {
            // The job is captured once at thread start.
            var nfeJob = (TorrelioNfeJobVO)_processorVO.TorrelioJob;
            var isListCompleted = false;
            // Sends through the SVC connection chosen by SvcKind and SVCConnection, or through the
            // job's own output connection when none is found; it is resolved once per thread run.
            var connection = OutputConnectionManager.Instance.GetNFeSVCConnection((int)nfeJob.SvcKind, nfeJob.SVCConnection) ?? (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            var lastDateSendingMessage = DateTime.MinValue;

            _log.Debug($"Iniciando a thread de envio de documentos com tipo de emissão SVC...");

            //Loop da thread
            while (_thSVCIsAlive && Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    //Escopo para controle de timeout
                    lock (_lockSVC)
                    {
                        if (!HasPendingProcess(NFeSendProcessKindEnum.SVC))
                        {
                            var diff = (DateTime.Now.Subtract(_lastLotSentSVC));

                            if (diff.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão SVC está ociosa a mais de 10 minutos e será finalizada...");

                                _thSVCIsAlive = false;
                                    
                                break;
                            }
                        }
                    }

                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    // Offline and unstable state of the chosen SVC connection, looked up the same
                    // way as in the Normal loop.
                    var svcConnectionOffline = SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(nfeJob.CertName, connection.id) == false;
                    var svcUnstableConnection = UnstableConnectionManager.Instance.GetUnstableConnection(connection.id, nfeJob.CertName, "1");
                    var IsSvcConnectionUnstable = svcUnstableConnection != null;

                    var needToWait = UnstableConnectionManager.Instance.NeedToWait(connection.id, nfeJob.CertName);
                    // Here only EPEC or FS-DA count as a fallback for aborting, together with a
                    // positive SendTimeout.
                    var wantToAbort = (nfeJob.UseEPEC || nfeJob.UseFSDA) && nfeJob.SendTimeout > 0;

                    //Escopo para envio de documentos com série e número normais
                    lock (_lockSVC)
                    {
                        //Verifica se já passou o tempo limite para obter os retornos da SEFAZ e para abortar
                        _svcProcessorsList.RemoveAll(lst =>
                        {
                            //Remove processo que já foi abortado da lista
                            lst.RemoveAll(proc =>
                            {
                                // Timeout source as in the Normal loop: the unstable record's
                                // AddingDate, or each document's StartDateInSendQueue when
                                // AlwaysWaitReceptionTime is set.
                                var abort = false;

                                if (!nfeJob.AlwaysWaitReceptionTime)
                                {
                                    var tempDateTime = svcUnstableConnection?.AddingDate ?? DateTime.Now;
                                    var diff = DateTime.Now.Subtract(tempDateTime);
                                    abort = wantToAbort && IsSvcConnectionUnstable && diff.TotalMinutes > nfeJob.SendTimeout;
                                }
                                else
                                {
                                    var diff = DateTime.Now.Subtract(proc.ProcessorData.StartDateInSendQueue);
                                    abort = wantToAbort && diff.TotalMinutes > nfeJob.SendTimeout;
                                }

                                //Se houver solicitação de abort, ou a conexão está offline ou instável e ocorreu o timeout, deve abortar o documento
                                if (AbortRequestsManager.Instance.ContainsDocument(proc.ProcessorData.LogDocID) || (svcConnectionOffline && wantToAbort) ||
                                    (abort && IsSvcConnectionUnstable && !needToWait) && wantToAbort)
                                {
                                    // An abort request, an offline connection with aborting
                                    // allowed, or a timed-out unstable connection not held by
                                    // needToWait aborts the document; it is removed only if Abort
                                    // succeeds.
                                    return AbortDocument.Abort(proc, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeSend);
                                }

                                // Kept in the queue for the next pass.
                                return false;
                            });

                            //Caso a lista esteja vazia e os lotes são montados por arquivo, a remove da lista de lote
                            return _processorVO.QueueManager.MountLotsByFile && lst.Count == 0;
                        });
                    }

                    // The abort pass has already run, so timeouts are still handled while sending
                    // pauses for an offline or unstable SVC connection.
                    if (svcConnectionOffline || IsSvcConnectionUnstable)
                    {
                        // The waiting message is limited to once every 60 seconds.
                        if ((DateTime.Now.Subtract(lastDateSendingMessage)).TotalSeconds >= 60)
                        {
                            if (svcConnectionOffline)
                                _log.DebugFormat("Conexão {0} ID {1} está offline para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, nfeJob.CertName);
                            else if (IsSvcConnectionUnstable)
                                _log.DebugFormat("Conexão {0} ID {1} está instável para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, nfeJob.CertName);

                            lastDateSendingMessage = DateTime.Now;
                        }

                        Thread.Sleep(1000);
                        continue;
                    }

                    if (_svcProcessorsList.Count > 0)
                    {
                        //Verifica se existe processo para enviar
                        if (_svcCurrentProcessorList.Count < nfeJob.lotSize && _svcProcessorsList[0].Count > 0 && !isListCompleted)
                        {
                            lock (_lockSVC)
                            {
                                // One processor per pass moves into the current SVC lot and is
                                // queued for PIX when enabled.
                                _svcCurrentProcessorList.Add(_svcProcessorsList[0][0]);
                                if (JalvaTec.Services.Util.GeneralSettings.Instance.PixConfig.UsePix)
                                    _pixProcessorsSVC.Enqueue(_svcProcessorsList[0][0]);
                                _svcProcessorsList[0].RemoveAt(0);

                                //Verifica se antes de preencher o lote que deve ser finalizado o processamento da lista atual por ser montada por arquivo
                                if (_svcProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    // Per-file mode drops the emptied batch and pauses filling
                                    // until the lot is sent.
                                    _svcProcessorsList.RemoveAt(0);
                                    isListCompleted = true;
                                }
                            }
                        }

                        // Verifica a necessidade de enviar o PIX
                        CheckPixInfo(nfeJob, _pixProcessorsSVC, _svcCurrentProcessorList, _svcProcessorsList);

                        //Verifica se é para montar o lote completo ou por PACOTE
                        if (_svcCurrentProcessorList.Count == nfeJob.lotSize)
                        {
                            //Cria o lote XML
                            var lot = _lot.CreateLot(ref _svcCurrentProcessorList, connection, nfeJob);

                            // A full lot goes out on the SVC connection and the SVC timestamp is
                            // refreshed.
                            ValidateAndSendLot(lot, NFeSendProcessKindEnum.SVC, connection);
                        }
                    }

                    //Verifica a necessidade de enviar lote pelo tempo limite
                    var diffTime = (DateTime.Now.Subtract(_lastLotSentSVC));

                    // Partial lot flush after ETimeOut seconds.
                    if (diffTime.TotalSeconds >= nfeJob.ETimeOut && _svcCurrentProcessorList.Count > 0)
                    {
                        //Cria o lote XML
                        var lot = _lot.CreateLot(ref _svcCurrentProcessorList, connection, nfeJob);

                        ValidateAndSendLot(lot, NFeSendProcessKindEnum.SVC, connection);
                    }

                    // When the current lot is empty, the per-file pause ends and the loop waits a
                    // second.
                    if (_svcCurrentProcessorList.Count == 0)
                    {
                        isListCompleted = false;
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Logged and reported to the event viewer; the loop continues.
                    _log.ErrorFormat("Erro na thread de envio de documentos SVC do Job {0}. Detalhes: {1}", nfeJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                // Pause between passes.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Faz o processamento da thread tipo SVC que já foram inseridos em um lote
        /// </summary>
        private void ProcessSVCInsertedInALotList()
        {
            // The job is captured once at thread start.
            var nfeJob = (TorrelioNfeJobVO)_processorVO.TorrelioJob;
            var isListCompleted = false;
            // Same connection choice as the SVC loop, falling back to the job's output connection.
            var connection = OutputConnectionManager.Instance.GetNFeSVCConnection((int)nfeJob.SvcKind, nfeJob.SVCConnection) ?? (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            var lastDateSendingMessage = DateTime.MinValue;

            _log.Debug($"Iniciando a thread de envio de documentos com tipo de emissão SVC que já foram inseridos em um lote...");
            
            //Loop da thread
            while (_thSVCInsertedInALotIsAlive && Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    //Escopo para controle de timeout
                    lock (_lockSVCInsertedInALot)
                    {
                        // Same ten-minute idle exit, under this queue's lock.
                        if (!HasPendingProcess(NFeSendProcessKindEnum.SVCInsertedInALot))
                        {
                            var diff = (DateTime.Now.Subtract(_lastLotSentSVCInsertedInALot));

                            if (diff.TotalMinutes >= 10)
                            {
                                _log.Debug($"A thread de envio de documentos com tipo de emissão SVC que já foram inseridos em um lote está ociosa a mais de 10 minutos e será finalizada...");

                                _thSVCInsertedInALotIsAlive = false;
                                break;
                            }
                        }
                    }

                    // Database wait before any status is read.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }

                    // This queue waits whenever the connection is offline, whatever contingency
                    // flags are set, and has no abort pass or unstable-connection check.
                    if (!SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(nfeJob.CertName, connection.id))
                    {
                        // The offline message is limited to once every 60 seconds.
                        if ((DateTime.Now.Subtract(lastDateSendingMessage)).TotalSeconds >= 60)
                        {
                            _log.DebugFormat("Conexão {0} ID {1} está offline para o certificado {2}. Lotes desta conexão estão aguardando na fila de envio", connection.name, connection.id, nfeJob.CertName);
                            lastDateSendingMessage = DateTime.Now;
                        }

                        Thread.Sleep(1000);
                        continue;
                    }

                    if (_svcInsertedInALotProcessorsList.Count > 0)
                    {
                        //Verifica se existe processo para enviar
                        if (_svcInsertedInALotCurrentProcessorList.Count < nfeJob.lotSize && _svcInsertedInALotProcessorsList[0].Count > 0 && !isListCompleted)
                        {
                            lock (_lockSVCInsertedInALot)
                            {
                                // One processor per pass moves into the current lot and is queued
                                // for PIX when enabled.
                                _svcInsertedInALotCurrentProcessorList.Add(_svcInsertedInALotProcessorsList[0][0]);
                                if (JalvaTec.Services.Util.GeneralSettings.Instance.PixConfig.UsePix)
                                    _pixProcessorsSvcInALot.Enqueue(_svcInsertedInALotProcessorsList[0][0]);
                                _svcInsertedInALotProcessorsList[0].RemoveAt(0);

                                //Verifica se antes de preencher o lote que deve ser finalizado o processamento da lista atual por ser montada por arquivo
                                if (_svcInsertedInALotProcessorsList[0].Count == 0 && _processorVO.QueueManager.MountLotsByFile)
                                {
                                    // Per-file mode drops the emptied batch and pauses filling
                                    // until the lot is sent.
                                    _svcInsertedInALotProcessorsList.RemoveAt(0);
                                    isListCompleted = true;
                                }
                            }
                        }

                        // Verifica a necessidade de enviar o PIX
                        CheckPixInfo(nfeJob, _pixProcessorsSvcInALot, _svcInsertedInALotCurrentProcessorList, _svcInsertedInALotProcessorsList);

                        //Verifica se é para montar o lote completo ou por PACOTE
                        if (_svcInsertedInALotCurrentProcessorList.Count == nfeJob.lotSize)
                        {
                            //Cria o lote XML
                            var lot = _lot.CreateLot(ref _svcInsertedInALotCurrentProcessorList, connection, nfeJob);

                            // A full lot is sent and this queue's timestamp is refreshed.
                            ValidateAndSendLot(lot, NFeSendProcessKindEnum.SVCInsertedInALot, connection);
                        }
                    }

                    //Verifica a necessidade de enviar lote pelo tempo limite
                    var diffTime = (DateTime.Now.Subtract(_lastLotSentSVCInsertedInALot));

                    // Partial lot flush after ETimeOut seconds.
                    if (diffTime.TotalSeconds >= nfeJob.ETimeOut && _svcInsertedInALotCurrentProcessorList.Count > 0)
                    {
                        //Cria o lote XML
                        var lot = _lot.CreateLot(ref _svcInsertedInALotCurrentProcessorList, connection, nfeJob);

                        ValidateAndSendLot(lot, NFeSendProcessKindEnum.SVCInsertedInALot, connection);
                    }

                    // When the current lot is empty, the per-file pause ends and the loop waits a
                    // second.
                    if (_svcInsertedInALotCurrentProcessorList.Count == 0)
                    {
                        isListCompleted = false;
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Logged and reported to the event viewer; the loop continues.
                    _log.ErrorFormat("Erro na thread de envio de documentos SVC que já foram inseridos em um lote do Job {0}. Detalhes: {1}", nfeJob.jobName, HelperXml.FormatExceptionMsg(ex));
                    uUtil.WriteExceptionOnEventViewer(ex, "Connector Service");
                }

                // Pause between passes.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Monta o XML de envio e realiza o envio
        /// </summary>
        private void ValidateAndSendLot(LotInfo lot, NFeSendProcessKindEnum processKind, NfeConnectionVO nfeConnection)
        {
            //Verifica se existe XML para envio
            if (string.IsNullOrEmpty(lot.XmlLot))
                return;

            // The timestamp is refreshed before SendLot, and only for a lot with XML. An empty lot
            // returns earlier without touching it, so the ETimeOut check fires again on the next
            // pass.
            switch (processKind)
            {
                case NFeSendProcessKindEnum.Normal:
                    _lastLotSentNormal = DateTime.Now;
                    break;
                case NFeSendProcessKindEnum.NormalInsertedInALot:
                    _lastLotSentNormalInsertedInALot = DateTime.Now;
                    break;
                case NFeSendProcessKindEnum.Contingency:
                    _lastLotSentContingency = DateTime.Now;
                    break;
                case NFeSendProcessKindEnum.SVC:
                    _lastLotSentSVC = DateTime.Now;
                    break;
                case NFeSendProcessKindEnum.SVCInsertedInALot:
                    _lastLotSentSVCInsertedInALot = DateTime.Now;
                    break;
            }

            //Envia o Lote
            var sendManager = new NFeSendManager();
            // The lot's id and date are passed along with the processors and the connection chosen
            // by the calling loop.
            sendManager.SendLot(lot.XmlLot, lot.processors, nfeConnection, _processorVO, false, lot.LotID, lot.LotDate);

            //Libera os objetos da memória
            lot.processors.Clear();
            // After sending, the lot's processor list is emptied and dropped.
            lot.processors = null;
        }

        /// <summary>
        /// Returns false only when the current lot is empty and the queue holds nothing. A
        /// non-empty current list falls through to true, and any exception, such as a missing index
        /// 0, also yields true, so the thread is not stopped on an error. Example in single-list
        /// mode: current empty and index 0 empty gives false.
        /// </summary>
        private bool HasPendingProcess(NFeSendProcessKindEnum processKind)
        {
            try
            {
                switch (processKind)
                {
                    case NFeSendProcessKindEnum.Normal:
                        if (_normalCurrentProcessorList.Count == 0)
                        {
                            return _processorVO.QueueManager.MountLotsByFile ? _normalProcessorsList.Count > 0
                                : _normalProcessorsList[0].Count > 0;
                        }
                        break;
                    case NFeSendProcessKindEnum.NormalInsertedInALot:
                        if (_normalInsertedInALotCurrentProcessorList.Count == 0)
                        {
                            return _processorVO.QueueManager.MountLotsByFile ? _normalInsertedInALotProcessorsList.Count > 0
                                : _normalInsertedInALotProcessorsList[0].Count > 0;
                        }
                        break;
                    case NFeSendProcessKindEnum.Contingency:
                        // Pending EPEC documents count first, so the contingency thread stays up
                        // while EPEC authorizations are outstanding.
                        if (_processorVO.QueueManager.MountLotsByFile
                                                    ?  _pendingEPECProcessorsList.Count > 0
                                                    :  _pendingEPECProcessorsList[0].Count > 0)
                            return true;

                        if (_contingencyCurrentProcessorList.Count == 0)
                        {
                            return _processorVO.QueueManager.MountLotsByFile ? _contingencyProcessorsList.Count > 0
                                : _contingencyProcessorsList[0].Count > 0;
                        }
                        break;
                    case NFeSendProcessKindEnum.SVC:
                        if (_svcCurrentProcessorList.Count == 0)
                        {
                            return _processorVO.QueueManager.MountLotsByFile ? _svcProcessorsList.Count > 0
                                : _svcProcessorsList[0].Count > 0;
                        }
                        break;
                    case NFeSendProcessKindEnum.SVCInsertedInALot:
                        if (_svcInsertedInALotCurrentProcessorList.Count == 0)
                        {
                            return _processorVO.QueueManager.MountLotsByFile ? _svcInsertedInALotProcessorsList.Count > 0
                                : _svcInsertedInALotProcessorsList[0].Count > 0;
                        }
                        break;
                }
            }
            catch
            {
                //Caso de algum erro verifica se tem algum processo na fila, assim não encerraria a thread sem terminar de processar.
            }

            // Reached after a break (current lot not empty) or after a caught exception.
            return true;
        }
        #endregion

        #region METODOS PUBLICOS
        /// <summary>
        /// Adiciona processos na lista de processamento corresponde
        /// </summary>
        public void AddProcessorsList(List<JalvaTec.Services.Business.Processor.Core.IProcessor> processors)
        {
            // Any failure is logged and not rethrown to the caller.
            try
            {
                //Lista de processadores que é utilizada na geração do lote
                var normalList = new List<IProcessor>();
                var normalInsertedInALotList = new List<IProcessor>();
                var contingencyList = new List<IProcessor>();
                var pendingEPECList = new List<IProcessor>();
                var svcList = new List<IProcessor>();
                var svcInsertedInALotList = new List<IProcessor>();
                // Log messages for all processors are gathered here and written in one
                // InvokeDAOMethods call through the first processor's service. An empty input
                // reaches processors[0], and the resulting exception is caught and logged.
                var dAOMethodsInvocation = new List<DAOMethodInvocationItem>();

                foreach (var proc in processors)
                {
                    // In a central environment every processor gets one message, plus a second one
                    // for TpEmis 2, 4, 5, 6 or 7 documents without a related document; otherwise a
                    // single different message is added.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        MessagesManager.AddLogMessage(proc, (JalvaTec.eFormsMessages.Messages)445, (JalvaTec.eFormsMessages.StatusMessages)1, dAOMethodsInvocation, null);
                        if (!proc.ProcessorData.LogDocumentService.HasRelatedDocument(proc.ProcessorData.LogDocID) &&
                            new List<String> { "2", "4", "5", "6", "7" }
                            .Contains(proc.ProcessorData.TpEmis))
                            MessagesManager.AddLogMessage(proc, (JalvaTec.eFormsMessages.Messages)440, (JalvaTec.eFormsMessages.StatusMessages)1, dAOMethodsInvocation, null);
                     }
                    else
                        MessagesManager.AddLogMessage(proc, (JalvaTec.eFormsMessages.Messages)194, (JalvaTec.eFormsMessages.StatusMessages)1, dAOMethodsInvocation, null);

                    // Routing by TpEmis: 1 goes to the normal queues, 2 and 5 to contingency, 4 to
                    // pending EPEC, 6 and 7 to the SVC queues. Any other value only gets its log
                    // messages and is queued nowhere.
                    switch (proc.ProcessorData.TpEmis)
                    {
                        case "1":
                            // Documents that already have the InsertedInALot status go to the
                            // separate InsertedInALot queue and its thread.
                            proc.ProcessorData.InsertedInALot = proc.ProcessorData.LogDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot);

                            if (proc.ProcessorData.InsertedInALot)
                            {
                                normalInsertedInALotList.Add(proc);
                                break;
                            }

                            normalList.Add(proc);
                            break;
                        case "2": // FS
                        case "5": // FSDA
                            contingencyList.Add(proc);
                            break;
                        case "4": // EPEC
                            // EPEC documents also record InsertedInALot; the contingency loop uses
                            // it to skip request- and timeout-based aborts for documents already
                            // placed in a lot.
                            proc.ProcessorData.InsertedInALot = proc.ProcessorData.LogDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot);

                            pendingEPECList.Add(proc);
                            break;
                        case "6": // SVC
                        case "7": // SVC

                            // Same InsertedInALot split as for normal emission.
                            proc.ProcessorData.InsertedInALot = proc.ProcessorData.LogDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.InsertedInALot);

                            // Verifica se foi inserido em algum lote, pois os documentos com status "Inserido em um lote" devem entrar na fila própria de SVC
                            if (proc.ProcessorData.InsertedInALot)
                            {
                                svcInsertedInALotList.Add(proc);
                                break;
                            }

                            svcList.Add(proc);
                            break;
                    }
                }

                //Invoca os metodos do DAO
                processors[0].ProcessorData.ProcessService.InvokeDAOMethods(dAOMethodsInvocation);

                #region REGRA DE ENVIO
                //Lista de processos de contingencia pendente EPEC
                if (pendingEPECList.Count > 0)
                {
                    // The thread is started and the batch appended under the same lock the loop
                    // uses for its idle exit, so the new thread's first idle check waits until the
                    // batch is in place.
                    lock (_lockContingency)
                    {
                        if (!_thContingencyIsAlive)
                            StartContingencyThread();

                        //Verifica se os lotes serão montados por arquivo ou por ciclo
                        if (_processorVO.QueueManager.MountLotsByFile)
                            _pendingEPECProcessorsList.Add(pendingEPECList);
                        else
                            _pendingEPECProcessorsList[0].AddRange(pendingEPECList);
                    }
                }

                //Lista de processos em contingencia
                if (contingencyList.Count > 0)
                {
                    // Contingency documents share _lockContingency and the contingency thread with
                    // pending EPEC documents.
                    lock (_lockContingency)
                    {
                        if (!_thContingencyIsAlive)
                            StartContingencyThread();

                        //Verifica se os lotes serão montados por arquivo ou por ciclo
                        if (_processorVO.QueueManager.MountLotsByFile)
                            _contingencyProcessorsList.Add(contingencyList);
                        else
                            _contingencyProcessorsList[0].AddRange(contingencyList);
                    }
                }

                //Lista de processos normais
                if (normalList.Count > 0)
                {
                    // Starting the thread and appending the batch under _lockNormal pairs with the
                    // Normal loop's locked idle check.
                    lock (_lockNormal)
                    {
                        if (!_thNormalIsAlive)
                            StartNormalThread();

                        //Verifica se os lotes serão montados por arquivo ou por ciclo
                        if (_processorVO.QueueManager.MountLotsByFile)
                            _normalProcessorsList.Add(normalList);
                        else
                            _normalProcessorsList[0].AddRange(normalList);
                    }
                }

                //Lista de processos normais que já estão inserido em um lote
                if (normalInsertedInALotList.Count > 0)
                {
                    // Same start-then-append order for normal documents already in a lot.
                    lock (_lockNormalInsertedInALot)
                    {
                        if (!_thNormalInsertedInALotIsAlive)
                            StartNormalInsertedInALotThread();

                        //Verifica se os lotes serão montados por arquivo ou por ciclo
                        if (_processorVO.QueueManager.MountLotsByFile)
                            _normalInsertedInALotProcessorsList.Add(normalInsertedInALotList);
                        else
                            _normalInsertedInALotProcessorsList[0].AddRange(normalInsertedInALotList);
                    }
                }

                //Lista de processos em SVC
                if (svcList.Count > 0)
                {
                    // Same start-then-append order for SVC documents.
                    lock (_lockSVC)
                    {
                        if (!_thSVCIsAlive)
                            StartSVCThread();

                        //Verifica se os lotes serão montados por arquivo ou por ciclo
                        if (_processorVO.QueueManager.MountLotsByFile)
                            _svcProcessorsList.Add(svcList);
                        else
                            _svcProcessorsList[0].AddRange(svcList);
                    }
                }

                //Lista de processos em SVC que já estão inserido em um lote
                if (svcInsertedInALotList.Count > 0)
                {
                    // Same start-then-append order for SVC documents already in a lot.
                    lock (_lockSVCInsertedInALot)
                    {
                        if (!_thSVCInsertedInALotIsAlive)
                            StartSVCInsertedInALotThread();

                        //Verifica se os lotes serão montados por arquivo ou por ciclo
                        if (_processorVO.QueueManager.MountLotsByFile)
                            _svcInsertedInALotProcessorsList.Add(svcInsertedInALotList);
                        else
                            _svcInsertedInALotProcessorsList[0].AddRange(svcInsertedInALotList);
                    }
                }

                #endregion

                //Verifica se a quantidade de processos sendo enviados excede o limite para liberar a memória
                if (_processorVO.QueueManager.MountLotsByFile)
                {
                    // In per-file mode the limit counts waiting batches per queue. Example: 51
                    // batches in any one queue triggers FreeMemory on the incoming processors.
                    if ((_normalProcessorsList.Count > _processLimit || _normalInsertedInALotProcessorsList.Count > _processLimit || _contingencyProcessorsList.Count > _processLimit || _svcProcessorsList.Count > _processLimit) || _svcInsertedInALotProcessorsList.Count > _processLimit)
                    {
                        HelperXml.FreeMemory(processors);
                    }
                }
                else
                {
                    // In single-list mode the limit counts processors in index 0. Example: 51
                    // queued normal documents triggers FreeMemory. The pending EPEC list is not
                    // counted.
                    if ((_normalProcessorsList[0].Count > _processLimit || _normalInsertedInALotProcessorsList[0].Count > _processLimit || _contingencyProcessorsList[0].Count > _processLimit || _svcProcessorsList[0].Count > _processLimit) || _svcInsertedInALotProcessorsList[0].Count > _processLimit)
                    {
                        HelperXml.FreeMemory(processors);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged only; the caller gets no error signal.
                _log.ErrorFormat("Erro adicionando processos de envio. Detalhes {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Drains the given PIX queue, fetching each document's PIX result. It writes QR-code data
        /// into ExtraDoc on success, rejects or reports failures, and moves still-processing
        /// documents from the current lot back to queue index 0 under that queue's lock.
        /// </summary>
        private void CheckPixInfo(TorrelioNfeJobVO nfeJob, Queue<IProcessor> pixProcessors, List<IProcessor> currentProcessorsList, List<List<IProcessor>> processorsList)
        {
            // Does nothing unless PIX is enabled and at least one processor is waiting.
            if (GeneralSettings.Instance.PixConfig.UsePix && pixProcessors.Count > 0)
            {
                // A lookup runs only while the previous result is non-null and EmProcessamento.
                // Once a lookup returns null or another status, the rest of the queue is dequeued
                // without a lookup.
                var pixVO = new PixVO();
                IProcessor pixProcessor = null;
                while (pixProcessors.Any())
                {
                    // Dequeuing empties the queue whatever the outcome; only the requeue branch
                    // puts documents back into the send queue.
                    pixProcessor = pixProcessors.Dequeue();
                    // para caso o pix esteja 1 dentro do envio ele não prossegue pois essa lógica seria desnecessária
                    if (pixVO != null && pixVO.ProcessStatus == PixStatusEnum.EmProcessamento && pixProcessor != null)
                    {
                        _log.Debug("Buscando retorno do pix para a chave: " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);

                        // Busca o pix
                        pixVO = _pixService.GetPix(pixProcessor.ProcessorData.DocKeyWithoutPrefix);


                        // Faz a validação da resposta da API do PIX
                        // 0-Inicia, 1-Sucesso, 2-Aguardando, 3-Falhou
                        if (pixVO == null)
                        {
                            // No PIX result is handled by CheckPixRejection, which blocks the
                            // document only when BlockSendWithoutPix is set.
                            CheckPixRejection(nfeJob, currentProcessorsList, pixProcessor);
                        }
                        else if (!String.IsNullOrEmpty(pixVO.retXml) && pixVO?.ProcessStatus == PixStatusEnum.Processado)
                        {
                            // A Processed result with a return XML adds qrcode and copiacola under
                            // the pix/dados element of the document's ExtraDoc.
                            XDocument pixExtraDoc = XDocument.Parse(pixProcessor.ProcessorData.ExtraDoc);

                            // Incluso verificação para corrigir duplicidade de pix.
                            if (!pixExtraDoc.Root.Element("pix").Element("dados").ContainsChild("copiacola"))
                            {
                                // The copiacola check keeps repeated passes from adding the same
                                // elements twice.
                                pixExtraDoc.Root.Element("pix").Element("dados").Add(
                            new XElement("qrcode",
                                pixVO.QrCode
                            ));
                                pixExtraDoc.Root.Element("pix").Element("dados").Add(
                                new XElement("copiacola",
                                    pixVO.CopiaCola
                                ));


                                // Atualiza o próprio processo atual e o extradoc
                                currentProcessorsList.Find(proc => proc == pixProcessor).ProcessorData.ExtraDoc = pixExtraDoc.ToString();

                                // The updated ExtraDoc is now on the processor in the current lot
                                // that is about to be sent.
                                _log.Debug("Informações do pix adicionadas com sucesso ao extradoc. " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);

                                // Records the PixSuccess status with its message for this
                                // document.
                                MessagesManager.InsertLogMessageAndStatus(pixProcessor.ProcessorData.ProcessID,
                                            pixProcessor.ProcessorData.LogDocID,
                                            JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.PixSuccess,
                                            MessageFactoryType.NFe,(JalvaTec.eFormsMessages.StatusMessages)1, (int)Messages.BE044);

                                // The processor is located by reference to read its job id and
                                // ProcessDataID for the database update.
                                var index = currentProcessorsList.FindIndex(proc => proc == pixProcessor);

                                var process = currentProcessorsList[index];


                                // Stores the new ExtraDoc in the process data so later steps read
                                // the PIX fields.
                                pixProcessor.ProcessorData.ProcessService.SetProcessDataExtraDoc(process.ProcessorData.TorrelioJob.id, process.ProcessorData.ProcessDataID, process.ProcessorData.ExtraDoc);
                                // interrompe pra a integração recuperar o documento
                                pixVO.retXml = pixVO.retXml.Replace("cstatCode", "44").Replace("reason", MessageFactory.NFe.GetMessage(44));
                                // The placeholder texts in the return XML are replaced with 44 and
                                // the message for 44 before it is sent to the ERP as a ReturnPix
                                // call.
                                ERPManager.Integrate(nfeJob, nfeJob.FileIntegration, pixVO.retXml, ERPCall.ReturnPix, nfeJob.Integration.Id, _log);
                            }

                        }
                        else if (pixVO?.ProcessStatus == PixStatusEnum.Falha || pixVO?.ProcessStatus == PixStatusEnum.NaoEncontrado)
                        {
                            // Remove o pix do processo que foi rejeitado pois estava enviando sem os dados
                            if (!pixVO.retXml.Contains(Messages.BE049.GetDescription())
                            && !pixVO.retXml.Contains(Messages.BE071.GetDescription())
                            && !pixVO.retXml.Contains(Messages.BE114.GetDescription()))
                            {
                                // Failed or not-found results are reported only when retXml
                                // contains none of the three listed message descriptions; in those
                                // three cases nothing is done here.
                                _log.Debug("Pix ou retorno do pix falhou para o documento : " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);
                                MessagesManager.InsertLogMessage(pixProcessor, MessageFactoryType.NFe, (JalvaTec.eFormsMessages.StatusMessages)2, (int)Messages.BE045);
                                // The placeholders become 46 and its message text before the ERP
                                // ReturnPix integration call.
                                pixVO.retXml = pixVO.retXml.Replace("cstatCode", "46").Replace("reason", MessageFactory.NFe.GetMessage(46));
                                ERPManager.Integrate(nfeJob, nfeJob.FileIntegration, pixVO.retXml, ERPCall.ReturnPix, nfeJob.Integration.Id, _log);

                                _log.Debug("#### Opção para bloquear se não tiver o pix : " + nfeJob.BlockSendWithoutPix);
                                // Blocking the document depends on BlockSendWithoutPix; otherwise
                                // it stays in the lot and is sent without PIX data.
                                CheckPixRejection(nfeJob, currentProcessorsList, pixProcessor);
                            }                            
                        }
                        // Reenfileirar o processo, se não a aplicação vai liberar o registro sem nem processar o pix
                        else if (pixVO?.ProcessStatus == PixStatusEnum.EmProcessamento)
                        {                            
                            // A document still being processed is taken out of the current lot and
                            // appended to the end of queue index 0, so it is pulled and looked up
                            // again later instead of being sent without PIX.
                            _log.Debug("Reenfilerando para processamento do pix : " + pixProcessor.ProcessorData.DocKeyWithoutPrefix);

                            // Waits two seconds only when this was the last queued item, giving
                            // the PIX service time before the loop runs again.
                            if (!pixProcessors.Any())
                                Thread.Sleep(2000);

                            // The lock comes from GetQueueLock so the requeue uses the same lock
                            // as AddProcessorsList for that queue.
                            lock (GetQueueLock(processorsList))
                            {
                                currentProcessorsList.Remove(pixProcessor);
                                processorsList[0].Add(pixProcessor);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the job blocks sending without PIX; otherwise the document is left in the
        /// current lot unchanged.
        /// </summary>
        private void CheckPixRejection(TorrelioNfeJobVO nfeJob, List<IProcessor> currentProcessorsList, IProcessor pixProcessor)
        {
            if (nfeJob.BlockSendWithoutPix)
            {
                _log.Debug("Rejeitando documento pois está sem informações do PIX.");

                // EPEC documents are marked EPECAborted, and every other emission type is marked
                // Rejected.
                if (pixProcessor.ProcessorData.TpEmis == "4") // EPEC : EPEC Aborted
                    MessagesManager.InsertLogStatus(pixProcessor.ProcessorData.ProcessID, pixProcessor.ProcessorData.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EPECAborted);
                else // Qualquer outro status : Rejected
                    MessagesManager.InsertLogStatus(pixProcessor.ProcessorData.ProcessID, pixProcessor.ProcessorData.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Rejected);

                // Finalizes the pending state and marks the process as Error, so the document is
                // not picked up again.
                pixProcessor.ProcessorData.LogDocumentService.SetDocumentStatus(pixProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                _processorVO.ProcessService.SetProcessStatus(pixProcessor.ProcessorData.ProcessID, NewProcessStatus.Error);

                // Removing it from the current lot keeps it out of the lot about to be built.
                currentProcessorsList.Remove(pixProcessor);
            }
        }

        /// <summary>
        /// Returns the lock that guards the given queue.
        /// </summary>
        private object GetQueueLock(List<List<IProcessor>> processorsList)
        {
            // Matches by reference, not by contents. Any list that is not one of these four,
            // including _normalProcessorsList itself, gets _lockNormal.
            if (ReferenceEquals(processorsList, _normalInsertedInALotProcessorsList)) return _lockNormalInsertedInALot;
            if (ReferenceEquals(processorsList, _contingencyProcessorsList)) return _lockContingency;
            if (ReferenceEquals(processorsList, _svcProcessorsList)) return _lockSVC;
            if (ReferenceEquals(processorsList, _svcInsertedInALotProcessorsList)) return _lockSVCInsertedInALot;
            return _lockNormal;
        }
        #endregion
    }
}
