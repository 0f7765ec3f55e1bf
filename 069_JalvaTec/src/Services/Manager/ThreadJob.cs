/*
 * Runs one executor: a set of jobs that share one queue manager and a family of background worker
 * threads. Start runs on the thread built by MainThread. It first replays work left pending in the
 * database into the queues: abort requests, lots awaiting a return or a send, general, Cold,
 * print, EPEC and original-document processes. It then starts one consumer thread per queue and a
 * directory poller, which picks a job for each found file, claims the file by renaming it and
 * enqueues a filter, DPS or FPS processor. Every loop in this class ends when
 * Manager.InstanceIsAlive or ExecutorIsAlive turns false. UpdateExecutor swaps in a new job list
 * at runtime and recovers only the jobs it adds.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Abort;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.EPEC;
using JalvaTec.eForms.Services.Business.Pix;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.MDFeSend;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace JalvaTec.Services.Manager
{
    /// <summary>
    /// Classe responsável por gerenciar o que pertence a um Executor. Executor = Thread
    /// </summary>
    public class ThreadJob
    {
        #region Variáveis Membro
        
        //Executor
        private ThreadTORRELIOJobVO _executer;
        /// <summary>
        /// Starts true and is cleared only at the end of RecoveryPendingProcess, whether recovery
        /// finished, hit a fatal error or was cut short by shutdown; InRecovery exposes it.
        /// </summary>
        private bool _inRecovery = true;
        /// <summary>
        /// The main queue. CreateDPSProcessor and CreateFPSProcessor enqueue into it directly and
        /// ProcessQueue drains it, while the constructor hangs the specialised sub-queues off it.
        /// Every processor built in this class receives it as its QueueManager.
        /// </summary>
        private QueueManager _queueManager = new QueueManager();

        //Serviços
        private IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        private ILogService _logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
        private ILogDocumentService _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        /// <summary>
        /// The job service is used here only to persist an NFe job that GetJobByCabVersion
        /// reactivates.
        /// </summary>
        private ITorrelioJobService _jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);

        //Lista de Arquivos
        private IDictionary<string, List<TorrelioJobVO>> _fileEntries;
        /// <summary>
        /// _fileEntries maps each existing input directory, stored without a trailing backslash, to
        /// the jobs reading it; several jobs may share one directory. _lastCacheUpate starts at
        /// DateTime.MinValue, so ReadFiles loads the map on its first pass as long as
        /// OutCacheManager.InstanceCacheTime is later than that, and reloads it only when that time
        /// moves forward.
        /// </summary>
        private DateTime _lastCacheUpate = DateTime.MinValue;

        //Thread
        private Thread _mainThread;
        /// <summary>
        /// One field per worker; each is created and started by its *Start method. None is joined
        /// or aborted here: Stop only clears ExecutorIsAlive, and each loop leaves on its next
        /// check.
        /// </summary>
        private Thread _queueControlThread;
        private Thread _receiveQueueControlThread;
        private Thread _filterQueueControlThread;
        private Thread _printQueueControlThread;
        private Thread _coldQueueControlThread;
        private Thread _fdfQueueControlThread;
        private Thread _retRecQueueControlThread;
        private Thread _canInuQueueControlThread;
        private Thread _adjustQueueControlThread;
        private Thread _integrationQueueControlThread;
        private Thread _consultIntegrationQueueControlThread;
        private Thread _readingThread;
        private Thread _auditingQueueControlThread;
        private Thread _consultNotClosedQueueControlThread;

        /// <summary>
        /// Destination addresses of active form connections. FillActiveFormsConnection loads them
        /// once, and the field stays null until the first pending print confirmation is recovered.
        /// </summary>
        private List<string> ActiveFormsConnection;
        /// <summary>
        /// Both are created in Start with this ThreadJob passed in, after all queue threads are
        /// running.
        /// </summary>
        private ConnectorProcessDistributor _connectorProcessDistributor;
        private DFeOutputManager _dfeManager;
        #endregion

        #region Propriedades
        public Thread MainThread
        {
            get
            {
                // Lazily builds the thread that runs Start but does not start it; a second call
                // returns the same Thread object. Several *Start helpers copy
                // _mainThread.Priority, so this getter must have run before Start, otherwise
                // _mainThread is still null when ProcessQueueStart reads it.
                if (_mainThread == null)
                {
                    _mainThread = new Thread(Start);
                    _mainThread.IsBackground = true;
                    // Example: executor name "Main" with id 3 gives the thread name "Inicialização
                    // executor: Main ID 3".
                    _mainThread.Name = string.Format("Inicialização executor: {0} ID {1}", _executer.name, _executer.id);
                    // ReadFilesStart and the main, receive and filter queue starters copy this
                    // priority; the other consumers use fixed priorities.
                    _mainThread.Priority = uUtil.GetThreadPriority(_executer.jobPriority);
                }

                return _mainThread;
            }
        }
        /// <summary>
        /// These read _executer on each call, so after UpdateExecutor swaps it they reflect the new
        /// executor and its job list.
        /// </summary>
        public List<TorrelioJobVO> TORRELIOJobs { get { return _executer.TorrelioJobs; } }
        public QueueManager QueueManager { get { return _queueManager; } }
        public int ExecuterID { get { return _executer.id; } }
        public string ExecuterName { get { return _executer.name; } }
        /// <summary>
        /// Set false by Stop. Recovery, file polling and every queue loop check it together with
        /// Manager.InstanceIsAlive, so clearing it ends them after their current iteration without
        /// interrupting a processor that is already running.
        /// </summary>
        public bool ExecutorIsAlive { get; set; } = true;
        public bool InRecovery { get { return _inRecovery; } }
        #endregion

        #region Construtor
        public ThreadJob(ThreadTORRELIOJobVO executer)
        {
            _executer = executer;
            // MountLotsByFile is turned off for this executor's main queue. The sub-queues created
            // below are what the consumer threads started in Start drain, and FilterQueue is the
            // only one with its own manager type.
            _queueManager.MountLotsByFile = false;
            _queueManager.PrintQueue = new QueueManager();
            _queueManager.ColdQueue = new QueueManager();
            _queueManager.RetRecQueue = new QueueManager();
            _queueManager.CanInuQueue = new QueueManager();
            _queueManager.AdjustQueue = new QueueManager();
            _queueManager.IntegrationQueue = new QueueManager();
            _queueManager.ConsultIntegrationQueue = new QueueManager();
            _queueManager.AuditingQueue = new QueueManager();
            _queueManager.FilterQueue = new FilterQueueManager();
            _queueManager.ConsultNotClosedQueue = new QueueManager();
            _queueManager.ReceiveQueue = new QueueManager();
        }
        #endregion

        #region Métodos Principais
        public void Start()
        {
            // Recovery runs synchronously on this thread before any consumer starts, so replayed
            // processors wait in their queues until the threads below begin draining them. A
            // database outage during recovery therefore delays every consumer and the file poller.
            RecoveryPendingProcess();
            ProcessQueueStart();
            ReceiveQueueStart();
            FilterProcessQueueStart();
            PrintProcessQueueStart();
            // By the time the poller starts, the main, receive, filter and print consumers are
            // already running.
            ReadFilesStart();
            ColdProcessQueueStart();
            RetRecProcessQueueStart();
            CanInuProcessQueueStart();
            AdjustProcessQueueStart();
            IntegrationProcessQueueStart();
            ConsultIntegrationProcessQueueStart();
            AuditingProcessQueueStart();
            ProcessDistributorStart();
            DFeManagerStart();
            NFePixManagerStart();
            // The consult-not-closed consumer exists only in a central environment; elsewhere
            // ConsultNotClosedQueue is created in the constructor but no thread here drains it.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) ConsultNotClosedProcessQueueStart();
        }

        public void Stop()
        {
            // Clearing the flag is the whole shutdown for this class's loops. Only NFe and MDFe
            // jobs own extra send threads, which are killed explicitly below; jobs of other kinds
            // are left as they are.
            ExecutorIsAlive = false;
            _executer.TorrelioJobs.ForEach(job =>
            {
                switch ((TorrelioJobType)job.kind)
                {
                    case TorrelioJobType.NFe:
                        NFeSendProcessor.KillAllNFeSendThreads((TorrelioNfeJobVO)job);
                        break;
                    case TorrelioJobType.MDFe:
                        // The MDFe send thread is fetched with a null argument and may be absent,
                        // hence the null-conditional call.
                        var thread = ((TorrelioMDFeJobVO)job).GetMDFeSendThread(null);
                        thread?.KillAllMDFeSendThreads();
                        break;
                }
            });

        }

        /// <summary>
        /// Método reponsável por atualizar o executor. Nesse processo, compara todos os jobs existentes do executor passado por parâmetro.
        /// Jobs novos serão adicionados, jobs com alterações serão alterados e jobs removidos serão excluídos
        /// </summary>
        /// <param name="executor">Executor com as alterações.</param>
        public void UpdateExecutor(ThreadTORRELIOJobVO executor)
        {
            // Walks the old jobs and matches each by id in the new executor. A missing NFe job
            // loses its send threads and a present one has them refreshed. An MDFe job's existing
            // send thread is either killed or re-pointed at the new job object and attached to it,
            // so the thread survives the swap. Jobs of other kinds are not touched in this pass.
            _executer.TorrelioJobs.ForEach(oldJob =>
            {
                switch ((TorrelioJobType)oldJob.kind)
                {
                    case TorrelioJobType.NFe:
                        // FirstOrDefault yields null when the id is gone from the new executor,
                        // which is the removal case handled below.
                        var newNFEJob = executor.TorrelioJobs.Where(x => oldJob.id == x.id).Select(x => (TorrelioNfeJobVO)x).FirstOrDefault();
                        if (newNFEJob == null)
                            NFeSendProcessor.KillAllNFeSendThreads((TorrelioNfeJobVO)oldJob);
                        else
                            NFeSendProcessor.UpdateNFeSendThread(newNFEJob);
                        break;
                    case TorrelioJobType.MDFe:
                        var newMDFEJob = executor.TorrelioJobs.Where(x => oldJob.id == x.id).Select(x => (TorrelioMDFeJobVO)x).FirstOrDefault();
                        var thread = ((TorrelioMDFeJobVO)oldJob).GetMDFeSendThread(null);
                        if (newMDFEJob == null)
                        {
                            thread?.KillAllMDFeSendThreads();
                        }
                        else
                        {
                            thread?.UpdateJob(newMDFEJob);
                            newMDFEJob.UpdateMdfeSendThread(thread);
                        }
                        break;
                }
            });

            //Jobs Novos; jobs adicionados.
            var newJobs = executor.TorrelioJobs.Where(x => !TORRELIOJobs.Select(y => y.id).Contains(x.id)).ToList();

            // newJobs has to be computed above, before this swap. TORRELIOJobs reads _executer, so
            // after the assignment the new list would be compared with itself and come out empty.
            // _lockObject is static, so this lock is shared by every ThreadJob.
            lock (_lockObject)
                _executer = executor;
            _queueManager.UpdateJobsAllQueues(executor.TorrelioJobs);

            //Para os jobs novos, o recovery deve ser iniciado.
            if (newJobs.Any())
            {
                // Each new job's processes are reset in the database first, then replayed by the
                // same recovery used at startup, restricted to these jobs. This runs on the
                // caller's thread, so UpdateExecutor returns only after that recovery ends.
                newJobs.ForEach(x => _processService.ResetProcess(x.id));
                RecoveryPendingProcess(newJobs);
            }

        }

        #endregion

        #region Recovery Pending Process

        private void RecoveryPendingProcess(List<TorrelioJobVO> jobs = null)
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.DebugFormat("Recuperando falhas do executor {0}", _executer.name);

            // A null list means startup and covers all jobs of the executor; UpdateExecutor passes
            // only the jobs it adds.
            var jobsToRecovery = jobs ?? _executer.TorrelioJobs;

            // One flag per stage. A stage sets its flag only after all jobs have passed through
            // it, so when a DataBaseException interrupts the try, the next loop pass skips
            // finished stages and reruns the interrupted one from its first job. Any other
            // exception sets fatalErrorOccur and abandons the remaining stages.
            bool abortRequestsVerified = false;
            bool receivePendingRequestsVerified = false;
            bool receiveLotsFromDBVerified = false;
            bool processesFromDBVerified = false;
            bool processesWithNoLogDocIDFromDBVerified = false;
            bool pendingColdUpdateVerified = false;
            bool pendingColdUpdateRelatedVerified = false;
            bool receiveFormsProcessVerified = false;
            bool receiveEpecPrintProcessVerified = false;
            bool pendingOriginalProcessVerefied = false;
            bool verificationDone = false;
            bool fatalErrorOccur = false;

            // The loop ends on success, on a fatal error or at shutdown. While the database is
            // flagged offline it waits in ten-second steps without touching any stage.
            while (!verificationDone && !fatalErrorOccur && Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                try
                {
                    //recebimentos pendentes para efetuar o abort => não seguir com a recuperação do Connector se tiver abort pendendo
                    if (!abortRequestsVerified)
                    {
                        Log.Debug("Buscando solicitações de abort pendentes - Inicio");
                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            // Each returned id becomes an entry in AbortRequestsManager, and this
                            // stage completes before any processor is requeued by the stages
                            // below.
                            List<long> abortRequests = _logDocumentService.FindDocumentsWithAbortRequest(torrelioJob.id);
                            if (abortRequests.Count > 0)
                            {
                                Log.DebugFormat("Recuperando {0} solicitações de aborte pendentes...", abortRequests.Count);
                                foreach (long id in abortRequests)
                                {
                                    AbortRequestsManager.Instance.AddAbortRequest(id);
                                }
                            }
                        });
                        abortRequestsVerified = true;
                        Log.Debug("Buscando solicitações de abort pendentes - Fim");
                    }

                    //recebimentos pendentes para reativar a recepção
                    if (!receivePendingRequestsVerified)
                    {
                        Log.Debug("Buscando solicitações de documentos pendentes de recepção - Inicio");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            Log.DebugFormat("Recuperando falhas do job: {0}", torrelioJob.jobName);

                            // Only NFe, CTe and MDFe jobs have lots; jobs of other kinds skip both
                            // lot stages.
                            if (torrelioJob is TorrelioNfeJobVO || torrelioJob is TorrelioCteJobVO || torrelioJob is TorrelioMDFeJobVO)
                            {
                                //lotes na recepção não efetuados com retorno
                                LotVO filterVO = new LotVO();
                                // Sent lots were already transmitted and still await their
                                // reception return; each becomes one receive processor on
                                // ReceiveQueue.
                                filterVO.Status = LotStatus.Sent;
                                filterVO.JobID = torrelioJob.id;
                                DataTable lots = _logService.GetLot(filterVO);
                                if (lots.Rows.Count > 0) Log.DebugFormat("Recuperando {0} lotes com retorno da recepção pendente...", lots.Rows.Count);
                                foreach (DataRow lot in lots.Rows)
                                {
                                    // The RECEPTION column is stored compressed. PROCESSIDLIST
                                    // names the processes of the lot, which
                                    // GetPendingReceptionProcess loads back.
                                    string receptionXML = Compression.DeCompress(lot["RECEPTION"].ToString());
                                    string processIDList = lot["PROCESSIDLIST"].ToString();

                                    List<NewProcessVO> processList = _processService.GetPendingReceptionProcess(processIDList, true);
                                    // A lot with exactly one process from an NFe job is rebuilt
                                    // for synchronous sending unless its connection sets
                                    // DisableSendSyncOnlyOneDoc. The cast to NfeConnectionVO is
                                    // reached only for NFe jobs because && short-circuits.
                                    // Example: one NFe process with the option false gives true;
                                    // two processes give false. The flag only feeds the lot XML
                                    // built by HelperXml.GetLotXml.
                                    bool forceSyncProcessing = processList.Count == 1 && torrelioJob is TorrelioNfeJobVO && ((NfeConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection).DisableSendSyncOnlyOneDoc == false;
                                    if (forceSyncProcessing)
                                    {
                                        Log.DebugFormat("Alterando envio para modo síncrono pois o lote contém um único documento");
                                    }

                                    //Recria o objeto do LOTE a ser enviado a partir da base
                                    long lotID = Convert.ToInt64(lot["LOTID"]);
                                    // With ShortMemory on, neither the lot XML nor the
                                    // per-document XML, extra document or document number is
                                    // reloaded; the processors get only ids, keys and file names.
                                    string lotXml = RegConfig.Instance.ShortMemory ? null : HelperXml.GetLotXml(lotID, LotStatus.Sent, torrelioJob, forceSyncProcessing);
                                    IDictionary<string, IProcessor> dicProcessors = new Dictionary<string, IProcessor>();
                                    List<string> identifyList = new List<string>();
                                    foreach (NewProcessVO processVO in processList)
                                    {
                                        // Registry processes get no per-document processor and no
                                        // key in identifyList, but processList.Count still counts
                                        // them and processList[0] below may be one of them.
                                        if (processVO.ProcessorType == ProcessorEnum.Registry) continue;
                                        identifyList.Add(processVO.DocumentKey);

                                        //criação dos processors específicos de cada nota
                                        ProcessorVO procVO = new ProcessorVO();
                                        if (!RegConfig.Instance.ShortMemory)
                                        {
                                            procVO.eXml = processVO.Document;
                                            if (!string.IsNullOrEmpty(processVO.ExtraDoc)) procVO.ExtraDoc = processVO.ExtraDoc;
                                        }
                                        procVO.OutputConnection = torrelioJob.TORRELIOLinkComponent.OutputConnection;
                                        procVO.ProcessID = processVO.ProcessID;
                                        procVO.ProcessDataID = processVO.ProcessDataID;
                                        procVO.DocumentKey = processVO.DocumentKey;
                                        // DocumentNumber is read from the reloaded document XML,
                                        // so it is filled only when that XML was loaded.
                                        if (!RegConfig.Instance.ShortMemory) procVO.DocumentNumber = HelperXml.GetIdentifyRegister(procVO.eXml, true).Value; ;
                                        procVO.TorrelioJob = torrelioJob;
                                        procVO.InputFileName = processVO.InputFileName;
                                        procVO.LogDocID = processVO.LogDocId;
                                        procVO.RegistryProcessID = processVO.RegistryProcessID;
                                        procVO.QueueManager = _queueManager;
                                        procVO.ReProcess = true;
                                        procVO.DocSearchProtocol = processVO.DocSearchProtocol;
                                        ProcessorVO proc = ProcessManager.GetSpecificProcessor(processVO.ProcessorType, procVO);

                                        IProcessor processor = ProcessorFactory.Instance.CreateProcessor(processVO.ProcessorType, proc);
                                        // Keys must be unique within a lot: Dictionary.Add throws
                                        // ArgumentException on a duplicate DocumentKey, which the
                                        // outer catch treats as fatal and which ends all recovery.
                                        dicProcessors.Add(processVO.DocumentKey, processor);
                                    }
                                    // A lot whose process list came back empty gets no processor
                                    // and its row is left as it is.
                                    if (processList.Count > 0)
                                    {
                                        EletronicSendVO eProcessor;
                                        ProcessorEnum processor;
                                        // The job kind picks both the receive processor type and
                                        // the VO class. Anything not NFe or CTe falls to the MDFe
                                        // branch, which the kind check above limits to MDFe jobs.
                                        if (torrelioJob is TorrelioNfeJobVO)
                                        {
                                            processor = ProcessorEnum.NFeReceive;
                                            eProcessor = new NFeProcessorVO();
                                        }
                                        else if (torrelioJob is TorrelioCteJobVO)
                                        {
                                            processor = ProcessorEnum.CTeReceive;
                                            eProcessor = new CTeProcessorVO();
                                        }
                                        else
                                        {
                                            processor = ProcessorEnum.MDFeReceive;
                                            eProcessor = new MDFeProcessorVO();
                                        }
                                        eProcessor.DicProcessors = dicProcessors;
                                        eProcessor.IdentifyList = identifyList;
                                        eProcessor.QueueManager = _queueManager;
                                        eProcessor.TorrelioJob = torrelioJob;
                                        eProcessor.eReceptionXml = receptionXML;
                                        eProcessor.LotID = Convert.ToString(lot["LOTID"]);
                                        eProcessor.eLotXml = lotXml;
                                        // The lot-level registry id and input file name come from
                                        // the first process of the lot.
                                        eProcessor.RegistryProcessID = processList[0].RegistryProcessID;
                                        eProcessor.InputFileName = processList[0].InputFileName;
                                        eProcessor.LotDate = Convert.ToDateTime(lot["LOTDATE"]);

                                        IProcessor processorCreated = ProcessorFactory.Instance.CreateProcessor(processor, eProcessor);
                                        // Receive processors go to ReceiveQueue, which
                                        // ReceiveProcessQueue drains once Start launches it.
                                        _queueManager.ReceiveQueue.Enqueue(processorCreated);
                                    }
                                }
                            }
                        });

                        receivePendingRequestsVerified = true;
                        Log.Debug("Buscando solicitações de documentos pendentes de recepção - Fim");

                    }

                    //recebimentos pendentes sem lote criado => recriar lotes pendentes de envio.
                    if (!receiveLotsFromDBVerified)
                    {
                        Log.Debug("Buscando Lotes pendentes de recepção - Inicio");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            //lotes na recepção não efetuados sem retorno 
                            if (torrelioJob is TorrelioNfeJobVO || torrelioJob is TorrelioCteJobVO || torrelioJob is TorrelioMDFeJobVO)
                            {

                                LotVO filterVO = new LotVO();
                                // Created lots were built but never sent. They are rebuilt as
                                // contingency processors and handed to SendPendingLotsManager
                                // together with a chosen output connection and the job's
                                // certificate name, not to a queue of this class.
                                filterVO.Status = LotStatus.Created;
                                filterVO.JobID = torrelioJob.id;
                                DataTable lots = _logService.GetLot(filterVO);
                                Log.DebugFormat("Realizando busca para o job {0}", torrelioJob.id);
                                if (lots.Rows.Count > 0) Log.DebugFormat("Recuperando {0} lotes com envio pendente...", lots.Rows.Count);
                                foreach (DataRow lot in lots.Rows)
                                {
                                    //Recria o objeto do LOTE a ser enviado a partir da base
                                    string lotXml = RegConfig.Instance.ShortMemory ? null : HelperXml.GetLotXml(long.Parse(Convert.ToString(lot["LOTID"])), LotStatus.Created, torrelioJob);
                                    string processIDList = lot["PROCESSIDLIST"].ToString();

                                    List<NewProcessVO> pendingProcess = _processService.GetPendingReceptionProcess(processIDList, true);
                                    IDictionary<string, IProcessor> dicProcessors = new Dictionary<string, IProcessor>();
                                    List<string> identifyList = new List<string>();
                                    foreach (NewProcessVO processVO in pendingProcess)
                                    {
                                        if (processVO.ProcessorType == ProcessorEnum.Registry) continue;
                                        identifyList.Add(processVO.DocumentKey);
                                        ProcessorVO procVO = new ProcessorVO();
                                        if (!RegConfig.Instance.ShortMemory)
                                        {
                                            procVO.eXml = processVO.Document;
                                            if (!string.IsNullOrEmpty(processVO.ExtraDoc)) procVO.ExtraDoc = processVO.ExtraDoc;
                                        }
                                        procVO.OutputConnection = torrelioJob.TORRELIOLinkComponent.OutputConnection;
                                        procVO.ProcessID = processVO.ProcessID;
                                        procVO.ProcessDataID = processVO.ProcessDataID;
                                        procVO.DocumentKey = processVO.DocumentKey;
                                        if (!RegConfig.Instance.ShortMemory) procVO.DocumentNumber = HelperXml.GetIdentifyRegister(procVO.eXml, true).Value;
                                        procVO.TorrelioJob = torrelioJob;
                                        procVO.InputFileName = processVO.InputFileName;
                                        procVO.LogDocID = processVO.LogDocId;
                                        procVO.RegistryProcessID = processVO.RegistryProcessID;
                                        procVO.QueueManager = _queueManager;
                                        procVO.ReProcess = true;
                                        procVO.DocSearchProtocol = processVO.DocSearchProtocol;
                                        ProcessorVO proc = ProcessManager.GetSpecificProcessor(processVO.ProcessorType, procVO);

                                        IProcessor processor = ProcessorFactory.Instance.CreateProcessor(processVO.ProcessorType, proc);
                                        dicProcessors.Add(processVO.DocumentKey, processor);
                                    }
                                    if (pendingProcess.Count > 0)
                                    {
                                        EletronicSendVO eProcessor;
                                        ProcessorEnum processor;
                                        OutputConnectionVO outputConnection = null;
                                        // The character at index 37 of the first document key
                                        // picks the connection. For NFe, '6' or '7' asks
                                        // OutputConnectionManager for an SVC connection built from
                                        // that digit and the job's SVCConnection, falling back to
                                        // the job's own connection when none is returned. For CTe,
                                        // '7' or '8' uses the job's SVCConnection when one is set.
                                        // MDFe always uses the job's own connection. Example: an
                                        // NFe key with '6' there requests SVC connection 6.
                                        string prefix = identifyList[0].Substring(37, 1);

                                        if (torrelioJob is TorrelioNfeJobVO)
                                        {
                                            processor = ProcessorEnum.NFeContingency;
                                            eProcessor = new NFeProcessorVO();
                                            if (prefix.IsIn("6", "7"))
                                                outputConnection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(prefix), ((TorrelioNfeJobVO)torrelioJob).SVCConnection);
                                            if (outputConnection == null)
                                                outputConnection = torrelioJob.TORRELIOLinkComponent.OutputConnection;
                                        }
                                        else if (torrelioJob is TorrelioCteJobVO)
                                        {
                                            processor = ProcessorEnum.CTeContingency;
                                            eProcessor = new CTeProcessorVO();
                                            if ((prefix == "7" || prefix == "8") && ((TorrelioCteJobVO)torrelioJob).SVCConnection != null)
                                                outputConnection = ((TorrelioCteJobVO)torrelioJob).SVCConnection;
                                            else
                                                outputConnection = torrelioJob.TORRELIOLinkComponent.OutputConnection;
                                        }
                                        else
                                        {
                                            processor = ProcessorEnum.MDFeContingency;
                                            eProcessor = new MDFeProcessorVO();
                                            outputConnection = torrelioJob.TORRELIOLinkComponent.OutputConnection;
                                        }
                                        eProcessor.DicProcessors = dicProcessors;
                                        eProcessor.IdentifyList = identifyList;
                                        eProcessor.QueueManager = _queueManager;
                                        eProcessor.TorrelioJob = torrelioJob;
                                        eProcessor.LotID = Convert.ToString(lot["LOTID"]);
                                        eProcessor.eLotXml = lotXml;
                                        eProcessor.RegistryProcessID = pendingProcess[0].RegistryProcessID;
                                        eProcessor.InputFileName = pendingProcess[0].InputFileName;
                                        eProcessor.LotDate = Convert.ToDateTime(lot["LOTDATE"]);
                                        // IsContingency is set only for these rebuilt Created
                                        // lots, not for the Sent lots of the previous stage.
                                        eProcessor.IsContingency = true;

                                        IProcessor processorCreated = ProcessorFactory.Instance.CreateProcessor(processor, eProcessor);

                                        SendPendingLotsManager.Instance.Add(processorCreated, outputConnection, torrelioJob.CertName);
                                    }
                                }
                            }
                        });

                        receiveLotsFromDBVerified = true;
                        Log.Debug("Buscando Lotes pendentes de recepção - Fim");

                    }

                    //processos gerais pendentes (exceto recepção e download)
                    if (!processesFromDBVerified)
                    {
                        Log.Debug("Buscando processos gerais pendentes - Inicio");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            // General processes are rebuilt one by one by
                            // ProcessorHelper.CreatePendingProcessors with this executor's queue
                            // manager.
                            List<NewProcessVO> pendingProcess = _processService.GetPendingProcess(torrelioJob.id);
                            if (pendingProcess.Count > 0)
                            {
                                Log.DebugFormat("Recuperando {0} processos gerais pendentes...", pendingProcess.Count);
                                pendingProcess.ForEach(processVO =>
                                {
                                    ProcessorHelper.CreatePendingProcessors(processVO, torrelioJob, _queueManager);
                                });
                            }
                        });

                        processesFromDBVerified = true;
                        Log.Debug("Buscando processos gerais pendentes - Fim");

                    }

                    //processos gerais pendentes
                    if (!processesWithNoLogDocIDFromDBVerified)
                    {
                        Log.Debug("Buscando processos gerais sem logdocid pendentes - Início");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            List<NewProcessVO> pendingProcess = _processService.GetPendingProcessWithoutLogDocument(torrelioJob.id);
                            if (pendingProcess.Count > 0)
                            {
                                Log.DebugFormat("Recuperando {0} processos gerais sem logdocid pendentes...", pendingProcess.Count);
                                pendingProcess.ForEach(processVO =>
                                {
                                    // NFe and MDFe adjustment and BoletoNFe processes are first
                                    // marked InProcessing in the database, then rebuilt like all
                                    // others.
                                    if (processVO.ProcessorType == ProcessorEnum.NFeAdjust || processVO.ProcessorType == ProcessorEnum.MDFeAdjust || processVO.ProcessorType == ProcessorEnum.BoletoNFe)
                                        _processService.SetProcessStatus(processVO.ProcessID, NewProcessStatus.InProcessing);
                                    ProcessorHelper.CreatePendingProcessors(processVO, torrelioJob, _queueManager);
                                });
                            }
                        });

                        processesWithNoLogDocIDFromDBVerified = true;
                        Log.Debug("Buscando processos gerais sem logdocid pendentes - Fim");

                    }

                    //processos de atualização de status Cold pendentes
                    if (!pendingColdUpdateVerified)
                    {
                        Log.Debug("Buscando processos de atualização de status Cold - Início");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            List<NewProcessVO> pendingProcess = _processService.GetPendingColdUpdateProcess(torrelioJob.id);
                            if (pendingProcess.Count > 0)
                            {
                                Log.DebugFormat("Recuperando {0} processos de atualização de status Cold...", pendingProcess.Count);
                                CreatePendingColdUpdateProcessors(pendingProcess, torrelioJob);
                            }
                        });

                        pendingColdUpdateVerified = true;
                        Log.Debug("Buscando processos de atualização de status Cold - Fim");

                    }

                    //processos de atualização de relacionamento Cold pendentes
                    if (!pendingColdUpdateRelatedVerified)
                    {
                        Log.Debug("Buscando processos de atualização de relacionamento Cold - Início");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            List<NewProcessVO> pendingProcess = _processService.GetPendingColdUpdateRelatedProcess(torrelioJob.id);
                            if (pendingProcess.Count > 0)
                            {
                                Log.DebugFormat("Recuperando {0} processos de atualização de relacionamento Cold...", pendingProcess.Count);
                                CreatePendingColdUpdateRelatedProcessors(pendingProcess, torrelioJob);
                            }
                        });

                        pendingColdUpdateRelatedVerified = true;
                        Log.Debug("Buscando processos de atualização de relacionamento Cold - Fim");

                    }

                    //processos de confirmação de impressão (Formulário Contínuo) pendentes
                    if (!receiveFormsProcessVerified)
                    {
                        Log.Debug("Buscando processos de confirmação de impressão pendentes - Início");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            List<NewProcessVO> pendingProcess = _processService.GetPendingFormsReceiveProcess(torrelioJob.id);
                            if (pendingProcess.Count > 0)
                            {
                                // The active form destinations are loaded lazily, and only when
                                // some job has pending print confirmations; later calls return at
                                // once.
                                FillActiveFormsConnection();
                                Log.DebugFormat("Recuperando {0} processos de confirmação de impressão pendentes...", pendingProcess.Count);
                                CreatePendingFormsReceiveProcess(pendingProcess, torrelioJob);
                            }
                        });

                        receiveFormsProcessVerified = true;
                        Log.Debug("Buscando processos de confirmação de impressão pendentes - Fim");
                    }

                    //processos de impressão EPEC pendentes
                    if (!receiveEpecPrintProcessVerified)
                    {
                        Log.Debug("Buscando processos de impressão EPEC pendentes - Início");

                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            List<NewProcessVO> pendingProcess = _processService.GetPendingEPECPrintProcess(torrelioJob.id);
                            if (pendingProcess.Count > 0)
                            {
                                Log.DebugFormat("Recuperando {0} processos de impressão EPEC pendentes...", pendingProcess.Count);
                                CreatePendingEPECPrintProcess(pendingProcess, torrelioJob);
                            }
                        });

                        receiveEpecPrintProcessVerified = true;
                        Log.Debug("Buscando processos de impressão EPEC pendentes - Fim");

                    }

                    if (!pendingOriginalProcessVerefied)
                    {
                        Log.Debug("Buscando  processos originais pendentes - Início");
                        jobsToRecovery.ForEach(torrelioJob =>
                        {
                            // Original processes are refiltered from the original document stored
                            // in the database; see CreatePendingOriginalProcessors.
                            List<NewProcessVO> pendingProcess = _processService.GetPendingOriginalProcess(torrelioJob.id, false);

                            if (pendingProcess.Count > 0)
                            {
                                Log.DebugFormat("Recuperando {0} processos originais pendentes...", pendingProcess.Count);
                                CreatePendingOriginalProcessors(pendingProcess, torrelioJob);
                            }
                        });

                        pendingOriginalProcessVerefied = true;
                        Log.Debug("Buscando processos originais pendentes - Fim");
                    }

                    // Reached only when every stage completed, in this pass or an earlier one.
                    verificationDone = true;
                }
                catch (DataBaseException dbe)
                {
                    // A database error leaves the unfinished stage flags false, reports the
                    // failure to DataBaseFailManager and lets the loop retry, after waiting if the
                    // database is flagged offline.
                    Log.ErrorFormat("Erro de banco de dados recuperando falhas do executor: {0} - Detalhes: {1}", _executer.name, HelperXml.FormatExceptionMsg(dbe));
                    DataBaseFailManager.Instance.AddNewException(string.Format("Recuperação de falhas do executor {0}", _executer.name), dbe);
                    uUtil.WriteExceptionOnEventViewer(dbe);
                }
                catch (Exception ex)
                {
                    // Any other error ends recovery. The stages not yet flagged are skipped, and
                    // their work stays in the database until the next recovery that covers this
                    // job.
                    Log.FatalFormat("Erro fatal recuperando falhas do executor: {0} - Detalhes: {1}", _executer.name, HelperXml.FormatExceptionMsg(ex));
                    fatalErrorOccur = true;
                    uUtil.WriteExceptionOnEventViewer(ex);
                }
            }

            if (fatalErrorOccur)
                Log.ErrorFormat("Recuperação de falhas do executor {0} finalizada com erro. Verifique se existem processos pendentes.", _executer.name);
            else
                Log.DebugFormat("Recuperação de falhas do executor {0} finalizada com sucesso!", _executer.name);

            // Cleared on every exit of the loop, shutdown included, so InRecovery reports false
            // even when recovery did not finish.
            _inRecovery = false;
        }

        /// <summary>
        /// Cria processos para confirmação de impressão pendentes
        /// </summary>
        /// <param name="pendingProcess">Lista de processos pendentes</param>
        /// <param name="job">Job do processo</param>
        private void CreatePendingFormsReceiveProcess(List<NewProcessVO> pendingProcess, TorrelioJobVO job)
        {
            //Recria objeto para String XML
            pendingProcess.ForEach(processvo =>
            {
                // The stored document XML is dropped; the print job receives only keys, ids, the
                // start date, the integration settings and the connection data.
                processvo.Document = null;

                PrintJobVO printJob = new PrintJobVO();
                printJob.DocumentKey = processvo.DocumentKey;

                if (job is TorrelioNfeJobVO)
                    printJob.FileIntegration = ((TorrelioNfeJobVO)job).FileIntegration;
                else if (job is TorrelioCteJobVO)
                    printJob.FileIntegration = ((TorrelioCteJobVO)job).FileIntegration;
                else if (job is TorrelioMDFeJobVO)
                    printJob.FileIntegration = ((TorrelioMDFeJobVO)job).FileIntegration;

                // Kind is the integer status computed by GetPrintStatusKind from the document
                // key's emission-type character.
                printJob.Kind = GetPrintStatusKind(processvo, job);
                printJob.LogDocID = processvo.LogDocId;
                printJob.ProcessID = processvo.ProcessID;
                printJob.StartDate = processvo.StartDate;
                // Fills ConnectionID and DestAddress on printJob from the job's form connection.
                GetFormsConnectionIDandDestAddress(job, printJob);

                // Integration is copied only for NFe, CTe and MDFe jobs, which the cast requires
                // to be TORRELIOEletronicJobVO.
                if (job is TorrelioCteJobVO || job is TorrelioNfeJobVO || job is TorrelioMDFeJobVO)
                    printJob.Integration = ((TORRELIOEletronicJobVO)job).Integration;

                // The print job goes to the PrintControl singleton rather than to a queue of this
                // executor.
                PrintControl.Instance.AddPrintJob(printJob);

            });
        }

        /// <summary>
        /// Cria processos de impressão EPEC pendentes
        /// </summary>
        /// <param name="pendingProcess">Lista de processos pendentes</param>
        /// <param name="job">Job do processo</param>
        private void CreatePendingEPECPrintProcess(List<NewProcessVO> pendingProcess, TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                ProcessorVO procVO = new ProcessorVO();
                procVO.eAutXml = processvo.AutXml;
                // The stored document goes through HelperXml.ReplaceCharactersInXML before reuse;
                // the authorization XML is copied as stored.
                procVO.eXml = HelperXml.ReplaceCharactersInXML(processvo.Document);
                if (!string.IsNullOrEmpty(processvo.ExtraDoc)) procVO.ExtraDoc = processvo.ExtraDoc;

                procVO.TorrelioJob = job;
                procVO.InputFileName = processvo.InputFileName;
                procVO.RegistryProcessID = processvo.RegistryProcessID;
                procVO.LogDocID = processvo.LogDocId;

                procVO.DocumentKey = processvo.DocumentKey;
                procVO.PrinterId = processvo.PrinterID;
                procVO.ProcessID = processvo.ProcessID;
                procVO.ProcessDataID = processvo.ProcessDataID;
                // The process's original start date is passed on rather than the time of recovery.
                procVO.StartDateInContingencyPrintManager = processvo.StartDate;

                // Handed to the EPECPrintManager singleton; nothing is enqueued by this method.
                EPECPrintManager.Instance.AddPrintProcessor(procVO);
            });
        }

        /// <summary>
        /// Cria os processos de atualização de status Cold pendentes em disco ou em memória
        /// </summary>
        /// <param name="pendingProcess"></param>
        /// <param name="job"></param>
        private void CreatePendingColdUpdateProcessors(List<NewProcessVO> pendingProcess, TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                ColdUpdateProcessorVO procVO = new ColdUpdateProcessorVO();
                // In these rows Document carries the referenced document key, not XML.
                procVO.ReferencedDocumentKey = processvo.Document;
                // With a link group, the output connection is the link whose connection id equals
                // the process's ConnectionID; when none matches, OutputConnection is left unset. A
                // single link always supplies its own connection.
                if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO link in ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        if (((ConnectionVO)link.OutputConnection).id == processvo.ConnectionID)
                        {
                            procVO.OutputConnection = link.OutputConnection;
                            break;
                        }
                    }
                }
                else
                {
                    procVO.OutputConnection = job.TORRELIOLinkComponent.OutputConnection;
                }
                procVO.ProcessID = processvo.ProcessID;
                procVO.ProcessDataID = processvo.ProcessDataID;
                procVO.InputFileName = processvo.InputFileName;
                procVO.DocumentKey = processvo.DocumentKey;
                procVO.TorrelioJob = job;
                procVO.RegistryProcessID = processvo.RegistryProcessID;
                procVO.QueueManager = _queueManager;
                // Only ColdUpdateVoided maps to Voided; every other processor type read here maps
                // to Replaced.
                procVO.NewStatus = processvo.ProcessorType == ProcessorEnum.ColdUpdateVoided ? LogDocumentStatusEnum.Voided : LogDocumentStatusEnum.Replaced;
                procVO.LogDocID = processvo.LogDocId;
                IProcessor processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.ColdUpdate, procVO);
                // Both Cold recovery kinds share ColdQueue, which ProcessColdQueue drains.
                _queueManager.ColdQueue.Enqueue(processor);
            });
        }

        /// <summary>
        /// Cria os processos de atualização de relacionamento Cold pendentes em disco ou em memória
        /// </summary>
        /// <param name="pendingProcess"></param>
        /// <param name="job"></param>
        private void CreatePendingColdUpdateRelatedProcessors(List<NewProcessVO> pendingProcess, TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                // Same connection lookup as CreatePendingColdUpdateProcessors, but the VO is a
                // plain ProcessorVO with no ProcessDataID or new status.
                ProcessorVO procVO = new ProcessorVO();
                if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO link in ((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        if (((ConnectionVO)link.OutputConnection).id == processvo.ConnectionID)
                        {
                            procVO.OutputConnection = link.OutputConnection;
                            break;
                        }
                    }
                }
                else
                {
                    procVO.OutputConnection = job.TORRELIOLinkComponent.OutputConnection;
                }
                procVO.ProcessID = processvo.ProcessID;
                procVO.InputFileName = processvo.InputFileName;
                procVO.DocumentKey = processvo.DocumentKey;
                procVO.TorrelioJob = job;
                procVO.RegistryProcessID = processvo.RegistryProcessID;
                procVO.QueueManager = _queueManager;
                procVO.LogDocID = processvo.LogDocId;
                IProcessor processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.ColdUpdateRelated, procVO);
                _queueManager.ColdQueue.Enqueue(processor);
            });
        }

        /// <summary>
        /// Busca todas as OutputConnections para formulário contínuo ativas nos Jobs e popula a variável membro ActiveFormsConnection
        /// </summary>
        private void FillActiveFormsConnection()
        {
            // A non-null list means it was already loaded: the list is filled at most once per
            // ThreadJob and never refreshed, so connections activated later are not added.
            if (ActiveFormsConnection != null) return;
            ActiveFormsConnection = new List<string>();
            IOutputConnectionService outputConnectionService = (IOutputConnectionService)ServiceFactory.Instance.Factory.GetService(ServiceConst.OutputConnection);

            DataSet dsActive = outputConnectionService.FindAllActiveFormsConnections();
            // Reads the first table only and keeps each DESTADDRESS once; rows A, B, A give the
            // list A, B.
            foreach (DataRow dr in dsActive.Tables[0].Rows)
            {
                string destAddress = dr["DESTADDRESS"].ToString();
                if (!ActiveFormsConnection.Contains(destAddress))
                    ActiveFormsConnection.Add(destAddress);
            }
        }

        /// <summary>
        /// Busca o ID e o destAddress de um OutputConnection para Form.
        /// </summary>
        /// <param name="nddjob">Job a ser analisado</param>
        /// <param name="pj">Parâmetros de captura dos dados do OC.</param>
        private void GetFormsConnectionIDandDestAddress(TorrelioJobVO nddjob, PrintJobVO pj)
        {
            // The assignments can overwrite each other. A top-level Form connection is set first.
            // A group then overrides it with its first Form link, and for a group without any Form
            // link the first values remain, if any. A single link sets the values again from its
            // own connection, cast to FormConnectionVO.
            if (nddjob.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
            {
                pj.ConnectionID = ((ConnectionVO)nddjob.TORRELIOLinkComponent.OutputConnection).id;
                pj.DestAddress = ((FormConnectionVO)nddjob.TORRELIOLinkComponent.OutputConnection).destAddress;
            }
            if (nddjob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
            {
                foreach (TORRELIOLinkComponentVO nddlink in ((TORRELIOLinkGroupVO)nddjob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (nddlink.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    {
                        pj.ConnectionID = ((ConnectionVO)nddlink.OutputConnection).id;
                        pj.DestAddress = ((FormConnectionVO)nddlink.OutputConnection).destAddress;
                        break;
                    }
                }
            }
            else
            {
                pj.ConnectionID = ((ConnectionVO)nddjob.TORRELIOLinkComponent.OutputConnection).id;
                pj.DestAddress = ((FormConnectionVO)nddjob.TORRELIOLinkComponent.OutputConnection).destAddress;
            }
        }

        /// <summary>
        /// Retorna o Status em int para a impressão de formulário contínuo
        /// </summary>
        /// <param name="processor">Processo a ser analisado</param>
        /// <param name="nddjob">Job do processo</param>
        private int GetPrintStatusKind(NewProcessVO processor, TorrelioJobVO nddjob)
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

            // cabVersion is consulted below only for CTe jobs; each cast assumes the job's output
            // connection matches its kind.
            string cabVersion = string.Empty;
            if (nddjob is TorrelioNfeJobVO)
                cabVersion = ((NfeConnectionVO)nddjob.TORRELIOLinkComponent.OutputConnection).CabReceipt;
            else if (nddjob is TorrelioCteJobVO)
                cabVersion = ((CteConnectionVO)nddjob.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
            else if (nddjob is TorrelioMDFeJobVO)
                cabVersion = ((MdfeConnectionVO)nddjob.TORRELIOLinkComponent.OutputConnection).CabSynchronous;


            // For an int-based enum GetHashCode returns the underlying value, so status holds the
            // numeric code of the member. The default is Printed, with tpEmis "1".
            int status = LogDocumentStatusEnum.Printed.GetHashCode();
            string tpEmis = "1";
            // tpEmis is the key's character at index 37 for keys starting "NFe" and for CTe jobs
            // whose cab is not "1.03". Keys starting "MDFe" have one more prefix character, so
            // they use index 38. Otherwise tpEmis becomes "2" only when the log document already
            // has CTeFS status, and stays "1" if not.
            if (processor.DocumentKey.StartsWith("NFe") || ((nddjob is TorrelioCteJobVO) && cabVersion != "1.03"))
            {
                tpEmis = processor.DocumentKey.Substring(37, 1);
            }
            else if (processor.DocumentKey.StartsWith("MDFe"))
            {
                tpEmis = processor.DocumentKey.Substring(38, 1);
            }
            else
            {
                if (logDocumentService.HasStatus(processor.LogDocId, LogDocumentStatusEnum.CTeFS))
                    tpEmis = "2";
            }

            // Mapping: "4" gives PrintedInEPEC for CTe jobs or NFe jobs with UseEPEC, else
            // PrintedInDPEC; "5" gives PrintedInFSDA; "2" gives PrintedInOffline for a CTe job or
            // CTe key, else PrintedInFS; "7" or "8" gives PrintedInSVC; anything else keeps
            // Printed. Example: an MDFe key with '5' at index 38 returns PrintedInFSDA.
            if (tpEmis == "4")
            {
                if (nddjob is TorrelioCteJobVO || (nddjob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)nddjob).UseEPEC))
                    status = LogDocumentStatusEnum.PrintedInEPEC.GetHashCode();
                else
                    status = LogDocumentStatusEnum.PrintedInDPEC.GetHashCode();
            }
            else if (tpEmis == "5")
            {
                status = LogDocumentStatusEnum.PrintedInFSDA.GetHashCode();
            }
            else if (tpEmis == "2")
            {
                status = (nddjob is TorrelioCteJobVO || (processor.DocumentKey != null && processor.DocumentKey.StartsWith("CTe")))
                                ? LogDocumentStatusEnum.PrintedInOffline.GetHashCode()
                                : LogDocumentStatusEnum.PrintedInFS.GetHashCode();
            }
            else if (tpEmis == "7" || tpEmis == "8")
            {
                status = LogDocumentStatusEnum.PrintedInSVC.GetHashCode();
            }

            return status;
        }

        /// <summary>
        /// Cria os processos de filtragem de documentos originais pendentes em disco ou em memória
        /// </summary>
        /// <param name="pendingProcess"></param>
        /// <param name="job"></param>
        private void CreatePendingOriginalProcessors(List<NewProcessVO> pendingProcess, TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                //criação dos processors específicos de cada documento

                FilterProcessorVO procVO = new FilterProcessorVO
                {
                    OriginalDocument = processvo.OriginalDocument,
                    OutputConnection = job.TORRELIOLinkComponent.OutputConnection,
                    ProcessID = processvo.ProcessID,
                    ProcessDataID = processvo.ProcessDataID,
                    TorrelioJob = job,
                    InputFileName = processvo.InputFileName,
                    RegistryProcessID = processvo.ProcessID,
                    QueueManager = _queueManager,
                    FromDBInput = true,
                    DadosAdicionais = job.DadosAdicionais?.DeepClone() ?? new List<DadosAdicionaisVO>()
                };

                // RegistryProcessID is set to the process's own ProcessID here, and FromDBInput is
                // true, unlike CreateFilterProcessor, whose input is a file. These processors join
                // FilterQueue with the files found on disk.
                IProcessor processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.Filter, procVO);
                _queueManager.FilterQueue.Enqueue(processor);
            });
        }
        #endregion

        #region Thread para leitura de arquivos

        /// <summary>
        /// Carrega a lista de diretórios de entrada
        /// </summary>
        private void LoadFileEntries()
        {
            // The previous map is kept only to tell which directories are new in this reload; on
            // the first call it is empty, so every directory counts as new.
            IDictionary<string, List<TorrelioJobVO>> previousFileEntries = _fileEntries ?? new Dictionary<string, List<TorrelioJobVO>>();
            _fileEntries = new Dictionary<string, List<TorrelioJobVO>>();
            foreach (TorrelioJobVO torrelioJob in _executer.TorrelioJobs)
            {
                // Only file and spool input connections are polled; jobs with other inputs never
                // appear in _fileEntries.
                if (torrelioJob.InputConnection is Services.Business.InputConnection.FileInputConnectionVO || torrelioJob.InputConnection is Services.Business.InputConnection.SpoolInputConnectionVO)
                {
                    // A missing directory gets an event log warning on every reload, and its job
                    // gets no entry until the directory exists at a later cache update.
                    if (Directory.Exists(torrelioJob.InputConnection.inputFilePath))
                    {
                        //Tratando entradas que possuem o último caracter como "\"
                        if (torrelioJob.InputConnection.inputFilePath[torrelioJob.InputConnection.inputFilePath.Length - 1] == '\\')
                            torrelioJob.InputConnection.inputFilePath = torrelioJob.InputConnection.inputFilePath.Substring(0, torrelioJob.InputConnection.inputFilePath.Length - 1);

                        // The trim above writes back into the job's InputConnection, so the key
                        // has no trailing backslash. ProcessFile depends on that: a file
                        // "C:\in\a.xml" is looked up under "C:\in".
                        if (!_fileEntries.ContainsKey(torrelioJob.InputConnection.inputFilePath))
                            _fileEntries[torrelioJob.InputConnection.inputFilePath] = new List<TorrelioJobVO>();

                        _fileEntries[torrelioJob.InputConnection.inputFilePath].Add(torrelioJob);

                        //Roda na subida do processo apenas, para pegar qualquer arquivo .filter que não foi convertido
                        if (!previousFileEntries.Keys.Contains(torrelioJob.InputConnection.inputFilePath))
                        {
                            // Leftover claims are undone for a directory seen for the first time.
                            // "a.xml.filter" is renamed back to "a.xml" so the poller finds it
                            // again, or is deleted if "a.xml" already exists. Names containing
                            // "ped-evt", in any case, are left alone.
                            List<string> filterFiles = new List<string>();
                            filterFiles.AddRange(Directory.GetFiles(torrelioJob.InputConnection.inputFilePath, "*.filter").Where(x => x.IndexOf("ped-evt", StringComparison.InvariantCultureIgnoreCase) < 0));

                            filterFiles.ForEach(fileName =>
                            {
                                if (!File.Exists(fileName.Replace(".filter", string.Empty)))
                                    File.Move(fileName, fileName.Replace(".filter", string.Empty));
                                else
                                    File.Delete(fileName);
                            });
                        }
                    }
                    else
                    {
                        string eventMessage = "O diretório de entrada: {0} - do Job: {1} - não existe.";
                        EventLog.WriteEntry("JalvaTec Connector Service " + OutCacheManager.Instance.ConnectorInstance.Id.ToString(),
                            string.Format(eventMessage, torrelioJob.InputConnection.inputFilePath, torrelioJob.jobName.ToUpper()), EventLogEntryType.Warning);
                    }
                }
            }
        }

        private void ReadFilesStart()
        {
            // Copies the main thread's priority, so MainThread must have been read first. The name
            // is "TLF_E" plus the executor id, e.g. "TLF_E3".
            _readingThread = new Thread(ReadFiles);
            _readingThread.IsBackground = true;
            _readingThread.Name = "TLF_E" + _executer.id.ToString();
            _readingThread.Priority = _mainThread.Priority;
            _readingThread.Start();
        }

        /// <summary>
        /// An async void method run as a thread's body: the code up to the first await that does
        /// not complete at once runs on _readingThread, and after that the loop continues on
        /// thread-pool threads, where the name and priority set in ReadFilesStart no longer apply.
        /// </summary>
        private async void ReadFiles()
        {
            List<string> foundFiles = new List<string>();
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                foundFiles.Clear();
                // Reloads only when the output cache has been refreshed since the last load.
                if (_lastCacheUpate < OutCacheManager.Instance.InstanceCacheTime)
                {
                    LoadFileEntries();
                    _lastCacheUpate = OutCacheManager.Instance.InstanceCacheTime;
                }

                foreach (var inputPath in _fileEntries.Keys)
                {
                    try
                    {
                        // Five patterns are listed in parallel on thread-pool tasks. Files with
                        // other extensions, including claimed .filter and .lock files, are not
                        // picked up.
                        List<Task<IEnumerable<string>>> taskList = new List<Task<IEnumerable<string>>>
                        {
                            GetFilesAsync(inputPath, "*.spl"),
                            GetFilesAsync(inputPath, "*.fps"),
                            GetFilesAsync(inputPath, "*.txt"),
                            GetFilesAsync(inputPath, "*.pdf"),
                            GetFilesAsync(inputPath, "*.xml")
                        };

                        // Each directory gets one minute. On timeout its results for this pass are
                        // dropped, the listing tasks are left running, and the next directory is
                        // read.
                        var timeoutTask = Task.Delay(TimeSpan.FromMinutes(1));
                        var readFilesTask = Task.WhenAll(taskList);

                        if (await Task.WhenAny(readFilesTask, timeoutTask) == readFilesTask)
                        {
                            foreach (var task in taskList)
                            {
                                // All tasks have finished at this point, so these awaits return at
                                // once. A failed listing rethrows here, and the catch below logs
                                // the directory and drops its other results as well.
                                foundFiles.AddRange(await task);
                            }
                        }
                        else
                        {
                            Log.ErrorFormat("Tempo de leitura de 1min excedido no diretório " + inputPath);
                        }

                    }
                    catch (Exception ex)
                    {
                        Log.ErrorFormat("Erro capturando arquivos da entrada {0} - Detalhes: {1}", inputPath, HelperXml.FormatExceptionMsg(ex));
                    }
                }

                // Event request files ending "-ped-evt.txt" or "-ped-evt.xml", matched
                // case-insensitively through ToLower, are dropped from every batch and never reach
                // ProcessFile.
                foundFiles.RemoveAll(file =>
                {
                    var fileName = file.ToLower();
                    return fileName.EndsWith("-ped-evt.txt", StringComparison.CurrentCulture) ||
                    fileName.EndsWith("-ped-evt.xml", StringComparison.CurrentCulture);
                });

                // A pass with no files sleeps two seconds; a pass that found files starts the next
                // pass at once.
                if (foundFiles.Count > 0)
                {
                    Log.DebugFormat("Preparando processamento de {0} arquivos encontrados...", foundFiles.Count);

                    foreach (var inputPath in foundFiles)
                    {
                        // Files without write permission are skipped and found again on the next
                        // pass. A cache update in progress stops the batch early, and the
                        // unprocessed files are found again on a later pass.
                        if (uIO.IsWritePermission(inputPath))
                            ProcessFile(inputPath);
                        else
                            Log.DebugFormat("O arquivo: {0} não pode ser processado porque não possui permissão de escrita", inputPath);
                        if (OutCacheManager.Instance.CacheUpdateInProcess)
                            break;
                    }

                    Log.DebugFormat("Finalizou o processamento de {0} arquivos", foundFiles.Count);
                }
                else
                    Thread.Sleep(2000);
            }

        }

        private async Task<IEnumerable<string>> GetFilesAsync(string path, string searchPattern)
        {
            // Directory.GetFiles runs on the thread pool so that ReadFiles can stop waiting for a
            // slow directory after its one-minute timeout.
            return await Task.Run(() => Directory.GetFiles(path, searchPattern));
        }

        /// <summary>
        /// Processa o documento encontrado em disco
        /// </summary>
        /// <param name="foundFile">Nome completo do documente encontrato</param>
        private void ProcessFile(string foundFile)
        {
            // "\" é adicionado pois foi verificado que o o inputFilePath não estava concatenando a "\" corretamente
            List<TorrelioJobVO> torrelioJobsForFile = _fileEntries[foundFile.Substring(0, foundFile.LastIndexOf(Path.DirectorySeparatorChar))];

            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.DebugFormat("iniciando processamento do arquivo: {0}", foundFile);
            TorrelioJobVO torrelioJob;
            // With several jobs on one directory, only .txt and .xml files are routed by content
            // through FindTorrelioJob; other extensions, and directories with a single job, take
            // the first job in the list.
            if (torrelioJobsForFile.Count > 1)
            {
                string fileExt = new FileInfo(foundFile).Extension.ToLower();

                if (fileExt == ".txt" || fileExt == ".xml")
                    torrelioJob = FindTorrelioJob(torrelioJobsForFile, foundFile, Log);
                else
                    torrelioJob = torrelioJobsForFile[0];
            }
            else
                torrelioJob = torrelioJobsForFile[0];

            // ValidFile checks the extension against the chosen job and renames a rejected file to
            // ".invalid". The existence check after it covers a file removed between listing and
            // now.
            if (!ValidFile(foundFile, torrelioJob)) return;

            if (!File.Exists(foundFile))
            {
                Log.ErrorFormat("Arquivo {0} não encontrado. O processamento para esse arquivo foi finalizado aqui.", foundFile);
                return;
            }

            // Job kinds missing from ValidFile were already rejected, so one of these three
            // branches always runs. Electronic-document, form and filter jobs go through the
            // filter queue; DPS and FPS processors are built and enqueued on the main queue
            // directly.
            if (torrelioJob is TorrelioNfeJobVO || torrelioJob is TorrelioCteJobVO || torrelioJob is TorrelioMDFeJobVO || torrelioJob is TorrelioFormJobVO || torrelioJob is TorrelioFilterJobVO)
            {
                CreateFilterProcessor(foundFile, torrelioJob);
            }
            else if (torrelioJob is TorrelioDPSJobVO)
            {
                CreateDPSProcessor(foundFile, torrelioJob);
            }
            else if (torrelioJob is TorrelioFPSJobVO)
            {
                CreateFPSProcessor(foundFile, torrelioJob);
            }

            Log.DebugFormat("Finalizando processamento do arquivo: {0}", foundFile);

        }

        /// <summary>
        /// Localiza o NDDJOb com base no arquivo do documento
        /// </summary>
        /// <param name="torrelioJobs">Job a ser analisado</param>
        /// <param name="foundFile">Documento encontrado em disco</param>
        /// <param name="log"></param>
        private TorrelioJobVO FindTorrelioJob(List<TorrelioJobVO> torrelioJobs, string foundFile, ILog log)
        {
            // Reads the whole file once and parses it as well when it is XML. Any exception, from
            // parsing, a missing record or element, or a database lookup, falls to the catch,
            // which picks the default job.
            try
            {
                XDocument xDoc = null;
                string fileExt = new FileInfo(foundFile).Extension.ToLower();
                string fileContent = File.ReadAllText(foundFile);
                if (fileExt == ".xml")
                    xDoc = XDocument.Parse(fileContent);

                //Caso seja uma consulta a versão do cab deve ser pega de outro local
                if (foundFile.ToLower().IndexOf("-cons.txt") > -1 || foundFile.ToLower().IndexOf("-ped-inu.txt") > -1 ||
                    foundFile.ToLower().IndexOf("-cons.xml") > -1 || foundFile.ToLower().IndexOf("-ped-inu.xml") > -1)
                {
                    // Consult and inutilization requests carry their own cab version: field 1 of
                    // the "0000" record for TXT, or the versao attribute of consSitNFe or inutNFe
                    // for XML. Inactive jobs may be chosen here, and a chosen inactive NFe job is
                    // reactivated.
                    string cabVersionPos = "0.00";

                    //Pega a versão que vem no arquivo TXT
                    if (foundFile.ToLower().IndexOf("-cons.txt") > -1 || foundFile.ToLower().IndexOf("-ped-inu.txt") > -1)
                    {
                        cabVersionPos = GetPositionValueFromLine(fileContent, "0000", 1);
                    }
                    else if (foundFile.ToLower().IndexOf("-cons.xml") > -1)
                    {
                        cabVersionPos = xDoc.FindElement("consSitNFe").FindAttribute("versao").ValueOrDefault();
                    }
                    else if (foundFile.ToLower().IndexOf("-ped-inu.xml") > -1)
                    {
                        cabVersionPos = xDoc.FindElement("inutNFe").FindAttribute("versao").ValueOrDefault();
                    }

                    return GetJobByCabVersion(cabVersionPos.OnlyNumerics(), torrelioJobs, allowInactiveJob: true);
                }
                else
                {
                    //Caso seja um cancelamento, inutilização manifestação ou documento eletrônico
                    //a versão deve ser pego com base na chave do documento (porém os eletrônicos podem não existir no EF, nesse caso vai utilizar o job com o cab maior)
                    string documentKey = string.Empty;

                    //Documento Eletrônico TXT
                    if (foundFile.ToLower().IndexOf("-ped-bol.txt") > -1)
                    {
                        // For boleto, cancellation, adjustment, abort and inutilization requests
                        // the document key decides. It is read from a fixed record and field for
                        // TXT or a fixed element for XML, and the job that logged that key is
                        // preferred.
                        documentKey = GetPositionValueFromLine(fileContent, "20101", 1).RemoveDocumentKeyPrefix();
                    }
                    //Documento Eletrônico XML
                    else if (foundFile.ToLower().IndexOf("-ped-bol.xml") > -1)
                    {
                        documentKey = xDoc.FindElement("chave").ValueOrDefault();
                    }
                    //Cancelamento, ajustedyn TXT
                    else if (foundFile.ToLower().IndexOf("-ped-can.txt") > -1 || foundFile.ToLower().IndexOf("-ped-ajuste.txt") > -1)
                    {
                        documentKey = GetPositionValueFromLine(fileContent, "1000", 1).RemoveDocumentKeyPrefix();
                    }
                    //Abort dyn TXT
                    else if (foundFile.ToLower().IndexOf("-ped-abort.txt") > -1)
                    {
                        documentKey = GetPositionValueFromLine(fileContent, "1000", 1).RemoveDocumentKeyPrefix();
                    }
                    //Inutilizacao TXT
                    else if (foundFile.ToLower().IndexOf("-ped-can-inu.txt") > -1)
                    {
                        documentKey = GetPositionValueFromLine(fileContent, "0000", 2).RemoveDocumentKeyPrefix();
                    }
                    //Inutilizacao XML
                    else if (foundFile.ToLower().IndexOf("-ped-can-inu.xml") > -1)
                    {
                        documentKey = xDoc.FindElement("chNFe").ValueOrDefault();
                    }
                    //Abort, ajuste XML
                    else if (foundFile.ToLower().IndexOf("-ped-abort.xml") > -1 || foundFile.ToLower().IndexOf("-ped-ajuste.xml") > -1)
                    {
                        documentKey = xDoc.FindElement("chave").ValueOrDefault();
                    }
                    //Cancelamento XML
                    else if (foundFile.ToLower().IndexOf("-ped-can.xml") > -1)
                    {
                        documentKey = xDoc.FindElement("infCanc").FindAttribute("Id").ValueOrDefault();
                    }
                    //Envio ou outros documentos fiscais (CTe OS etc)
                    else
                    {
                        // Anything else is treated as a document submission. Its version comes
                        // from field 1 of the "0000" record for TXT or the versao attribute of
                        // infNFe for XML, and it may select an inactive job.
                        string cabVersion = fileExt == ".txt" ? GetPositionValueFromLine(fileContent, "0000", 1)
                                                              : xDoc.FindElement("infNFe").FindAttribute("versao").ValueOrDefault();
                        return GetJobByCabVersion(cabVersion.OnlyNumerics(), torrelioJobs, allowInactiveJob: true);
                    }

                    //Busca o documento na base de dados do Log_Doc para verificar a versão do cab original. Senão achar, retorna o de maior cab.
                    List<LogDocumentVO> logDocuments = _logDocumentService.FindLogDocumentsByKey(documentKey);

                    // The first log document's JobId must also belong to one of this directory's
                    // jobs. If it does not, or if no log document exists, an active job is chosen
                    // by highest cab.
                    if (logDocuments.Count > 0)
                    {
                        var torrelioJob = torrelioJobs.FirstOrDefault(x => x.id == logDocuments[0].JobId);
                        if (torrelioJob != null)
                            return torrelioJob;
                    }
                }

                // The "0" cab with inactive jobs excluded is the default, used here and on any
                // error. It selects by highest cab unless some job's cab reduces to "0".
                return GetJobByCabVersion("0", torrelioJobs, allowInactiveJob: false);
            }
            catch (Exception ex)
            {
                log.Debug("Ocorreu um erro ao tentar encontrar o Job. Será utilizado o job padrão. Ex:" + ex.Message);
                return GetJobByCabVersion("0", torrelioJobs, allowInactiveJob: false);
            }

        }

        /// <summary>
        /// Realiza a leitura de um valor de uma linha x e na posição correta
        /// </summary>
        /// <param name="fileContent">Conteúdo do arquivo</param>
        /// <param name="lineNumber">Linha a ser lida. Quando começa com 0, exemplo: 0000, crio um número correspondente e adiciono um separador</param>
        /// <param name="position">Qual a posição a possição do valor a ser retornado.</param>
        /// <returns>Valor string referente a posição do arquivo</returns>
        private string GetPositionValueFromLine(string fileContent, string lineNumber, int position)
        {
            // Only CRLF separates lines, so a file using bare LF is a single line and only its
            // first record can match.
            string[] separator = new string[] { "\r\n" };
            char charSeparator = GeneralSettings.Instance.ConversionParametersConfig.Separator;

            // First keeps the first line whose first field equals lineNumber exactly, and throws
            // InvalidOperationException when none does.
            string line = fileContent.Split(separator, StringSplitOptions.None).ToList().
                Where(x => { var lineContent = x.Split(charSeparator)[0]; return !string.IsNullOrEmpty(lineContent) && lineNumber.Equals(lineContent); }).First();

            // Fields are split on the configured separator. With ";", the line "0000;4.00;x" gives
            // "4.00" at position 1. Too few fields throw IndexOutOfRangeException; FindTorrelioJob
            // catches this and the First failure above.
            return line.Split(charSeparator)[position];
        }

        /// <summary>
        /// Retornar o TorrelioJob com a versão do cab
        /// </summary>
        /// <param name="cabVersion">Versão do cab (ou o documento que se deseja buscar)</param>
        /// <param name="torrelioJobs">Jobs a serem analisados</param>
        /// <param name="allowInactiveJob">Permite utilizar jobs inativos</param>
        /// <returns>Job que refere a versão informada, caso não encontre a versão informada, irá retorna o job com a maior versão do cab.</returns>
        private TorrelioJobVO GetJobByCabVersion(string cabVersion, List<TorrelioJobVO> torrelioJobs, bool allowInactiveJob)
        {
            //Valor para que caso não encontre nenhum job com a versão do cab, seguir com o maior cab.
            int maxCab = 0;
            // Scans in list order. The first job whose receipt cab matches cabVersion wins
            // outright. Until then the job with the highest cab, read by removing dots and
            // parsing, is remembered, and a later job replaces it only with a strictly higher
            // value. Example: cabs "3.10" and "4.00" give 310 and 400, so for cabVersion "0" the
            // 4.00 job is chosen.
            TorrelioJobVO jobReturn = null;

            foreach (TorrelioJobVO torrelioJob in torrelioJobs)
            {
                // Only NFe jobs are checked for Active. Inactive ones are skipped unless
                // allowInactiveJob is true.
                if (torrelioJob is TorrelioNfeJobVO && !((TorrelioNfeJobVO)torrelioJob).Active && !allowInactiveJob) continue;
                NfeConnectionVO nfeConnection = GetNFeConnection(torrelioJob);
                // Jobs without an NFe connection, directly or in a group, never compete, so a
                // directory with only CTe or MDFe jobs falls back to its first job.
                if (nfeConnection == null)
                {
                    continue;
                }
                if (nfeConnection.CabReceipt.RemoveDocumentKeyPrefix().OnlyNumerics() == cabVersion)
                {
                    jobReturn = torrelioJob;
                    break;
                }
                // Convert.ToInt32 throws FormatException unless the cab without dots is an
                // integer.
                int cab = Convert.ToInt32(nfeConnection.CabReceipt.Replace(".", ""));
                if (cab > maxCab)
                {
                    maxCab = cab;
                    jobReturn = torrelioJob;
                }
            }

            // When no job qualifies, the first job of the directory is used, as for other files.
            if (jobReturn == null)
                return torrelioJobs[0];

            //Se for inativo, ativa o TorrelioJob
            if (jobReturn is TorrelioNfeJobVO && !((TorrelioNfeJobVO)jobReturn).Active & allowInactiveJob)
            {
                ((TorrelioNfeJobVO)jobReturn).Active = true;
                // Reached only when inactive jobs were allowed, which is the only case in which an
                // inactive NFe job can be chosen; the single & evaluates both operands and gives
                // the same result as &&. The flag just set in memory is persisted through the job
                // service with false as its second argument.
                _jobService.UpdateTORRELIOJob(jobReturn, false);
            }

            return jobReturn;
        }

        /// <summary>
        /// Returns the job's own NFe connection, else the first NFe link of a group, else null.
        /// Jobs with no TORRELIOLinkComponent also give null, and GetJobByCabVersion skips them.
        /// </summary>
        private NfeConnectionVO GetNFeConnection(TorrelioJobVO torrelioJob)
        {
            if (torrelioJob.TORRELIOLinkComponent == null)
                return null;
            if (torrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
            {
                return (NfeConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection;
            }
            else
            {
                if (torrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO link in (torrelioJob.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                    {
                        if (link.OutputConnection is NfeConnectionVO)
                        {
                            return (NfeConnectionVO)link.OutputConnection;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Verifica se a extensão do arquivo atende ao JOB
        /// </summary>
        /// <param name="filePath">Path completo do arquivo sendo analisado</param>
        /// <param name="torrelioJob">Job com as configurações do path</param>
        /// <returns>True para o arquivo atender o job, caso contrário, false</returns>
        private bool ValidFile(string filePath, TorrelioJobVO torrelioJob)
        {
            // Allowed extensions by job kind: NFe, CTe, MDFe and filter jobs take .txt or .xml;
            // form jobs .txt or .spl; DPS jobs .pdf or .spl; FPS jobs .fps or .spl. Any other job
            // kind rejects every file.
            string fileExtension = new FileInfo(filePath).Extension.ToLower();
            bool validFile = false;

            //Valida Arquivos de Documentos Eletronicos
            if (torrelioJob is TorrelioNfeJobVO || torrelioJob is TorrelioCteJobVO || torrelioJob is TorrelioFilterJobVO || torrelioJob is TorrelioMDFeJobVO)
                validFile = fileExtension == ".txt" || fileExtension == ".xml";
            else if (torrelioJob is TorrelioFormJobVO)
                validFile = fileExtension == ".txt" || fileExtension == ".spl";
            else if (torrelioJob is TorrelioDPSJobVO)
                validFile = fileExtension == ".pdf" || fileExtension == ".spl";
            else if (torrelioJob is TorrelioFPSJobVO)
                validFile = fileExtension == ".fps" || fileExtension == ".spl";

            if (!validFile)
            {
                ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

                Log.ErrorFormat("Arquivo: {0} não pode ser processado pelo Job {1}. Extensão inválida.", filePath, torrelioJob.jobName);
                try
                {
                    // A rejected file gets an ".invalid" suffix, e.g. "a.pdf" becomes
                    // "a.pdf.invalid", which the poller's patterns no longer match. A failed
                    // rename is ignored, and the file is found again on the next pass.
                    uIO.MoveFile(filePath, filePath + ".invalid");
                }
                catch
                {

                }
            }
            return validFile;
        }

        /// <summary>
        /// Cria o processo de filtro ou forms de arquivos encontrados na entrada
        /// </summary>
        /// <param name="foundFile">Nome do arquivo</param>
        /// <param name="torrelioJob">Job que possui o processo</param>
        private void CreateFilterProcessor(string foundFile, TorrelioJobVO torrelioJob)
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            FilterProcessorVO procVO = new FilterProcessorVO();
            // uIO.IsOpen is given the file and the log before the rename; its result is not used
            // here.
            uIO.IsOpen(foundFile, Log);
            IProcessor processor;
            // Renaming to ".filter" claims the file: the poller's patterns no longer match it, and
            // LoadFileEntries undoes leftover claims when the directory is first loaded. If the
            // .filter name is already taken, the file is treated as a duplicate of one in progress
            // and is moved to a "duplicated" subfolder under the name uIO.VerifyAndDuplicateFile
            // returns, and no processor is created.
            if (!File.Exists(foundFile + ".filter"))
            {
                Log.DebugFormat("Alterando o arquivo {0} para .filter", foundFile);

                File.Move(foundFile, foundFile + ".filter");

            }
            else
            {
                string dirDuplicatedPath = Path.GetDirectoryName(foundFile) + @"\duplicated";
                if (!Directory.Exists(dirDuplicatedPath))
                    Directory.CreateDirectory(dirDuplicatedPath);
                string fileName = Path.GetFileNameWithoutExtension(foundFile);
                string extension = Path.GetExtension(foundFile).Replace(".", String.Empty);
                File.Move(foundFile, dirDuplicatedPath + @"\" + uIO.VerifyAndDuplicateFile(dirDuplicatedPath, fileName, extension));
                Log.ErrorFormat("Arquivo: {0} já em processamento. Arquivo Movido para o diretório de arquivos duplicados.", foundFile);
                return;
            }

            procVO.TorrelioJob = torrelioJob;
            // Each processor gets DadosAdicionais through DeepClone of the job's list, or a new
            // empty list when the job has none.
            procVO.DadosAdicionais = torrelioJob.DadosAdicionais?.DeepClone() ?? new List<DadosAdicionaisVO>();
            // InputFileName keeps the path without the .filter suffix, although the file on disk
            // now carries it.
            procVO.InputFileName = foundFile;
            procVO.QueueManager = _queueManager;
            processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.Filter, procVO);
            _queueManager.FilterQueue.Enqueue(processor);
        }

        /// <summary>
        /// Cria o processo de DPS de arquivos encontrados na entrada
        /// </summary>
        /// <param name="foundFile">Nome do arquivo</param>
        /// <param name="torrelioJob">Job que possui o processo</param>
        private void CreateDPSProcessor(string foundFile, TorrelioJobVO torrelioJob)
        {
            DPSProcessorVO procVO = new DPSProcessorVO();

            string fileExt = Path.GetExtension(foundFile).ToLower().Replace(".", String.Empty);
            string fileName = Path.GetFileNameWithoutExtension(foundFile);
            // The content is read with the job's encoding before the file is renamed.
            procVO.XmlData = uIO.ReadFile(foundFile, FileManagement.getEncode(torrelioJob.EncodeType));
            procVO.TorrelioJob = torrelioJob;
            procVO.QueueManager = _queueManager;

            Thread.Sleep(5);
            // Example with Ticks T and "C:\in\nota.pdf": Replace inserts T after every occurrence
            // of "nota" in the full path, giving "C:\in\notaT.pdf", and the file is moved to
            // "C:\in\notaT.pdf_T.lock"; pVO.InputFileName becomes "notaT.pdf_T.lock". The .lock
            // name also takes the file out of the poller's patterns.
            string finalPath = DateTime.Now.Ticks.ToString();
            string newFoundFileName = foundFile.Replace(fileName, fileName + finalPath);
            uIO.MoveFile(foundFile, newFoundFileName + "_" + finalPath + ".lock");

            NewProcessVO pVO = new NewProcessVO();

            pVO.ConnectionID = ((ConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection).id;
            pVO.Document = null;
            pVO.OriginalDocument = null;
            pVO.InputFileName = fileName + finalPath + "." + fileExt + "_" + finalPath + ".lock";
            // The document key is the string hash code of the lock file name, written as decimal
            // text, so it can be negative.
            pVO.DocumentKey = pVO.InputFileName.GetHashCode().ToString();
            pVO.JobID = torrelioJob.id;

            // Two process rows are written from one pVO: first a Registry row, already Processed,
            // whose id becomes RegistryProcessID, then a DPSSend row. The second is added after
            // the log document is inserted, so it carries LogDocId.
            pVO.ProcessorType = ProcessorEnum.Registry;
            pVO.Status = NewProcessStatus.Processed;

            // Assumes the file lies directly in the job's input directory, whose trailing
            // backslash LoadFileEntries has removed.
            procVO.InputFileName = torrelioJob.InputConnection.inputFilePath + "\\" + pVO.InputFileName;

            procVO.ProcessID = procVO.ProcessService.AddProcess(pVO);

            pVO.RegistryProcessID = procVO.ProcessID;
            pVO.ProcessorType = ProcessorEnum.DPSSend;
            pVO.Status = NewProcessStatus.Processed;

            procVO.ProcessDataID = pVO.ProcessDataID;
            procVO.DocumentKey = pVO.DocumentKey;
            procVO.DocumentNumber = pVO.DocumentKey;

            IProcessor processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.DPSSend, procVO);
            processor.ProcessorData.LogDocID = MessagesManager.InsertLogDocument(processor);
            pVO.LogDocId = processor.ProcessorData.LogDocID;
            procVO.ProcessID = procVO.ProcessService.AddProcess(pVO);

            // DPS and FPS processors go to the main queue, which ProcessQueue drains.
            _queueManager.Enqueue(processor);
        }

        /// <summary>
        /// Cria o processo de FPS de arquivos encontrados na entrada
        /// </summary>
        /// <param name="foundFile">Nome do arquivo</param>
        /// <param name="torrelioJob">Job que possui o processo</param>
        private void CreateFPSProcessor(string foundFile, TorrelioJobVO torrelioJob)
        {
            FPSProcessorVO procVO = new FPSProcessorVO();

            string fileExt = Path.GetExtension(foundFile).ToLower().Replace(".", String.Empty);
            string fileName = Path.GetFileNameWithoutExtension(foundFile);
            procVO.XmlData = uIO.ReadFile(foundFile, FileManagement.getEncode(torrelioJob.EncodeType));
            procVO.TorrelioJob = torrelioJob;
            procVO.QueueManager = _queueManager;

            // Example with Ticks T and "C:\in\nota.fps": the file is moved to
            // "C:\in\nota.fps_T.lock" and pVO.InputFileName is "nota.fps_T.lock". Unlike
            // CreateDPSProcessor, the base name is not changed and there is no pause before Ticks
            // is read.
            string finalPath = "_" + DateTime.Now.Ticks.ToString();

            uIO.MoveFile(foundFile, foundFile + finalPath + ".lock");

            NewProcessVO pVO = new NewProcessVO();
            pVO.ConnectionID = ((ConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection).id;
            pVO.Document = null;
            pVO.OriginalDocument = null;
            pVO.InputFileName = fileName + "." + fileExt + finalPath + ".lock";
            pVO.DocumentKey = pVO.InputFileName.GetHashCode().ToString();
            pVO.JobID = torrelioJob.id;

            pVO.ProcessorType = ProcessorEnum.Registry;
            pVO.Status = NewProcessStatus.Processed;

            procVO.InputFileName = torrelioJob.InputConnection.inputFilePath + "\\" + pVO.InputFileName;

            procVO.ProcessID = procVO.ProcessService.AddProcess(pVO);

            // The same two rows as in CreateDPSProcessor, but here the FPSSend row is added before
            // the log document is inserted, so pVO holds no LogDocId when that row is written.
            pVO.RegistryProcessID = procVO.ProcessID;
            pVO.ProcessorType = ProcessorEnum.FPSSend;
            pVO.Status = NewProcessStatus.Processed;
            procVO.ProcessID = procVO.ProcessService.AddProcess(pVO);

            procVO.ProcessDataID = pVO.ProcessDataID;
            procVO.DocumentKey = pVO.DocumentKey;
            procVO.DocumentNumber = pVO.DocumentKey;

            IProcessor processor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.FPSSend, procVO);
            processor.ProcessorData.LogDocID = MessagesManager.InsertLogDocument(processor);
            _queueManager.Enqueue(processor);
        }
        #endregion

        #region Threads para gerenciamento de filas de envio
        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de retorno.
        /// </summary>
        private void ProcessQueueStart()
        {
            // Every starter names its thread with a prefix plus the executor id, e.g. "TP_E3" for
            // executor 3, and marks it background so it does not keep the process alive. This
            // starter and the receive and filter starters copy the main thread's priority.
            _queueControlThread = new Thread(ProcessQueue);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name = "TP_E" + _executer.id.ToString();
            _queueControlThread.Priority = _mainThread.Priority;
            _queueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de recepção.
        /// </summary>
        private void ReceiveQueueStart()
        {
            _receiveQueueControlThread = new Thread(ReceiveProcessQueue);
            _receiveQueueControlThread.IsBackground = true;
            _receiveQueueControlThread.Name = "TPR_E" + _executer.id.ToString();
            _receiveQueueControlThread.Priority = _mainThread.Priority;
            _receiveQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de filtro.
        /// </summary>
        private void FilterProcessQueueStart()
        {
            _filterQueueControlThread = new Thread(ProcessFilterQueue);
            _filterQueueControlThread.IsBackground = true;
            _filterQueueControlThread.Name = "TFP_E" + _executer.id.ToString();
            _filterQueueControlThread.Priority = _mainThread.Priority;
            _filterQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de impressão.
        /// </summary>
        private void PrintProcessQueueStart()
        {
            _printQueueControlThread = new Thread(ProcessPrintQueue);
            _printQueueControlThread.IsBackground = true;
            _printQueueControlThread.Name = "TF_E" + _executer.id.ToString();
            // The print, integration, consult-integration and auditing consumers run at Highest;
            // Cold and consult-not-closed at Normal; RetRec and adjust at BelowNormal; CanInu at
            // Lowest. None of these depends on the executor's jobPriority.
            _printQueueControlThread.Priority = ThreadPriority.Highest;
            _printQueueControlThread.Start();
        }

        private void ColdProcessQueueStart()
        {
            _coldQueueControlThread = new Thread(ProcessColdQueue);
            _coldQueueControlThread.IsBackground = true;
            _coldQueueControlThread.Name = "TC_E" + _executer.id.ToString();
            _coldQueueControlThread.Priority = ThreadPriority.Normal;
            _coldQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de recuperação dos retornos da recepção em processamento a mais de 3 minutos e com lotes não localizados
        /// </summary>
        private void RetRecProcessQueueStart()
        {
            _retRecQueueControlThread = new Thread(ProcessRetRecQueue);
            _retRecQueueControlThread.IsBackground = true;
            _retRecQueueControlThread.Name = "TR_E" + _executer.id.ToString();
            _retRecQueueControlThread.Priority = ThreadPriority.BelowNormal;
            _retRecQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de inutilização e cancelamento de documentos
        /// </summary>
        private void CanInuProcessQueueStart()
        {
            _canInuQueueControlThread = new Thread(ProcessCanInuQueue);
            _canInuQueueControlThread.IsBackground = true;
            _canInuQueueControlThread.Name = "TCI_E" + _executer.id.ToString();
            _canInuQueueControlThread.Priority = ThreadPriority.Lowest;
            _canInuQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de ajustedyn de documentos
        /// </summary>
        private void AdjustProcessQueueStart()
        {
            _adjustQueueControlThread = new Thread(ProcessAdjustQueue);
            _adjustQueueControlThread.IsBackground = true;
            _adjustQueueControlThread.Name = "TADJ_E" + _executer.id.ToString();
            _adjustQueueControlThread.Priority = ThreadPriority.BelowNormal;
            _adjustQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de integração.
        /// </summary>
        private void IntegrationProcessQueueStart()
        {
            _integrationQueueControlThread = new Thread(ProcessIntegrationQueue);
            _integrationQueueControlThread.IsBackground = true;
            _integrationQueueControlThread.Name = "TI_E" + _executer.id.ToString();
            _integrationQueueControlThread.Priority = ThreadPriority.Highest;
            _integrationQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de integração de consultas
        /// </summary>
        private void ConsultIntegrationProcessQueueStart()
        {
            _consultIntegrationQueueControlThread = new Thread(ProcessConsultIntegrationQueue);
            _consultIntegrationQueueControlThread.IsBackground = true;
            _consultIntegrationQueueControlThread.Name = "TICS_E" + _executer.id.ToString();
            _consultIntegrationQueueControlThread.Priority = ThreadPriority.Highest;
            _consultIntegrationQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de auditoria.
        /// </summary>
        private void AuditingProcessQueueStart()
        {
            _auditingQueueControlThread = new Thread(ProcessAuditingQueue);
            _auditingQueueControlThread.IsBackground = true;
            _auditingQueueControlThread.Name = "TA_E" + _executer.id.ToString();
            _auditingQueueControlThread.Priority = ThreadPriority.Highest;
            _auditingQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de consulta não encerrados (CT-e e MDFe)
        /// </summary>
        private void ConsultNotClosedProcessQueueStart()
        {
            _consultNotClosedQueueControlThread = new Thread(ProcessConsultNotClosedQueue);
            _consultNotClosedQueueControlThread.IsBackground = true;
            _consultNotClosedQueueControlThread.Name = "TCNE_E" + _executer.id.ToString();
            _consultNotClosedQueueControlThread.Priority = ThreadPriority.Normal;
            _consultNotClosedQueueControlThread.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar o gerenciamento de processos distribuídos
        /// </summary>
        private void ProcessDistributorStart()
        {
            // The distributor and the DFe manager both receive this ThreadJob.
            _connectorProcessDistributor = new ConnectorProcessDistributor(this);
            _connectorProcessDistributor.Start();
        }

        /// <summary>
        /// Inicia a Thread responsável por executar a fila de processos de disparo de eventos na consulta
        /// </summary>
        private void DFeManagerStart()
        {
            _dfeManager = new DFeOutputManager(this);
            _dfeManager.Start();
        }

        private void NFePixManagerStart()
        {
            // Pix handling is a singleton, started with this executor's id.
            PixServiceManager.Instance.Start(_executer.id);
        }


        private void ProcessQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de retorno...");
            // The pattern shared by every consumer loop below. While the database is flagged
            // offline, wait ten seconds and check again; otherwise dequeue one processor, run it
            // and report any database exception it recorded. An exception thrown by a processor is
            // logged, and the loop moves on to the next one.
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }
                // Dequeue may still return null after ExistProcess; a null is skipped.
                if (_queueManager.ExistProcess())
                {
                    IProcessor processor = _queueManager.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            // Runs only after Process returned normally; a processor that throws
                            // is logged and not checked.
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    // When idle, this loop writes the queue's idle message and polls again after
                    // 100 ms.
                    _queueManager.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ReceiveProcessQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de recepção...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                if (_queueManager.ReceiveQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.ReceiveQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.ReceiveQueue.WriteIdleMessage(Log);
                    // The receive loop polls every second when idle, less often than the 100 ms of
                    // the other queues.
                    Thread.Sleep(1000);
                }
            }
        }

        private void ProcessFilterQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de conversão...");

            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                // The filter loop writes no idle message, and it logs ConnectorException and other
                // exceptions the same way.
                if (_queueManager.FilterQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.FilterQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (ConnectorException cex)
                        {
                            HelperXml.LogException(processor, cex, Log);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                    Thread.Sleep(100);

            }
        }

        private void ProcessPrintQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de impressão...");

            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                if (_queueManager.PrintQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.PrintQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.PrintQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ProcessColdQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos Cold...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }
                // In this class ColdQueue is fed by the two Cold recovery stages.
                if (_queueManager.ColdQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.ColdQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.ColdQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ProcessRetRecQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de retorno da recepção em processamento a mais de 3 minutos e com lotes não localizados...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }
                if (_queueManager.RetRecQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.RetRecQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.RetRecQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ProcessCanInuQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos CAN-INU...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                if (_queueManager.CanInuQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.CanInuQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.CanInuQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ProcessAdjustQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execucao da fila de processos de ajuste...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }

                if (_queueManager.AdjustQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.AdjustQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.AdjustQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ProcessIntegrationQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de integração...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }
                if (_queueManager.IntegrationQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.IntegrationQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.IntegrationQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }

        }

        private void ProcessConsultIntegrationQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de integração de consultas...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }
                if (_queueManager.ConsultIntegrationQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.ConsultIntegrationQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.ConsultIntegrationQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ProcessAuditingQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de auditoria NFe...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }
                if (_queueManager.AuditingQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.AuditingQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.AuditingQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }

        private void ProcessConsultNotClosedQueue()
        {
            ILog Log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            Log.Debug("Iniciando execução da fila de processos de consulta MDF-e não encerrados...");
            while (Manager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    Log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                    continue;
                }
                if (_queueManager.ConsultNotClosedQueue.ExistProcess())
                {
                    IProcessor processor = _queueManager.ConsultNotClosedQueue.Dequeue();
                    if (processor != null)
                    {
                        try
                        {
                            processor.Process();
                            CheckProcessorExecution(processor);
                        }
                        catch (Exception ex)
                        {
                            HelperXml.LogException(processor, ex, Log);
                        }
                    }
                }
                else
                {
                    _queueManager.ConsultNotClosedQueue.WriteIdleMessage(Log);
                    Thread.Sleep(100);
                }
            }
        }
        #endregion

        /// <summary>
        /// Método que verifica se houve erro de banco de dados e tenta corrigi-lo de forma automática.
        /// </summary>
        /// <param name="processor">Processador a ser verificado.</param>
        private void CheckProcessorExecution(IProcessor processor)
        {
            // A processor that returned normally may still carry a database exception in
            // ProcessorData.DBException; a non-null value hands the whole processor to
            // DataBaseFailManager.
            if (processor.ProcessorData.DBException != null)
                DataBaseFailManager.Instance.AddNewException(processor);
        }

        private static object _lockObject = new object();
    }
}
