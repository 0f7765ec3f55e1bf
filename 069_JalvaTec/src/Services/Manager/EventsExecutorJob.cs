/*
 * Runs one events executor. A reading thread scans the input directories of the executor's
 * file-input jobs for event files, picks a job for each file, renames the file to .filter and
 * queues a filter processor. Four background threads each drain one queue of the shared
 * QueueManager (filter, main, cold and integration) by calling Process on each processor they
 * dequeue. Start runs on the thread built by MainThread: it launches the filter and main queue
 * threads, recovers pending work from the database inline, and only then starts the reading, cold
 * and integration threads. Every loop runs while both Manager.InstanceIsAlive and ExecutorIsAlive
 * are true, and waits 10 seconds at a time while DataBaseFailManager reports the database offline.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.Services.Manager
{
    /// <summary>
    /// Holds the executor VO, the QueueManager whose sub-queues its threads share with the
    /// processors it creates, and the map from input directories to jobs that the reading thread
    /// scans.
    /// </summary>
    public class EventsExecutorJob
    {
        #region Variaveis

        /// <summary>
        /// Services are fetched from the service factory once per instance, when the object is
        /// built. The process service supplies pending processes for recovery, and the log document
        /// service supplies the lookup by key that routes files to jobs.
        /// </summary>
        private IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        private ILogDocumentService _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        /// <summary>
        /// Used only to save a job that GetJobByCabVersion reactivates.
        /// </summary>
        private ITorrelioJobService _jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);

        private EventsExecutorVO _executor;
        /// <summary>
        /// Maps each existing input directory, stored without a trailing backslash, to the jobs
        /// that read from it. LoadFileEntries replaces the whole dictionary, and ReadFiles reads
        /// it.
        /// </summary>
        private IDictionary<string, List<JalvaTec.eForms.VO.Job.TorrelioJobVO>> _fileEntries;
        /// <summary>
        /// This is the root queue. Its cold, integration and filter sub-queues are attached in the
        /// constructor, and every processor created here receives this same instance.
        /// </summary>
        private QueueManager _queueManager = new QueueManager();
        private ILog _log;

        /// <summary>
        /// The main thread is created lazily by MainThread. The other threads are created by the
        /// start methods.
        /// </summary>
        private Thread _mainThread = null;
        private Thread _queueControlThread = null;
        private Thread _coldQueueControlThread = null;
        private Thread _integrationQueueControlThread = null;
        private Thread _readingThread = null;

        /// <summary>
        /// Starts as true and becomes false when RecoveryPendingProcess ends, whether recovery
        /// completed, failed or was cut short by shutdown.
        /// </summary>
        private bool _inRecovery = true;
        /// <summary>
        /// MinValue makes the first pass of ReadFiles load the directory map, because any cache
        /// time is later than it.
        /// </summary>
        private DateTime _lastCacheUpate = DateTime.MinValue;

        /// <summary>
        /// The field is static, so one lock is shared by every instance of the class; only
        /// UpdateExecutor takes it.
        /// </summary>
        private static Object _lockObject = new Object();


        //-- Abre a finalização de thread pelo manager
        private bool ExecutorIsAlive { get; set; } = true;

        #endregion


        #region Construtor e Propriedades

        /// <summary>
        /// The sub-queues are attached here, before any thread starts, because every loop and every
        /// processor reaches them through _queueManager.
        /// </summary>
        public EventsExecutorJob(EventsExecutorVO executor)
        {
            _executor = executor;
            _queueManager.ColdQueue = new QueueManager();
            _queueManager.IntegrationQueue = new QueueManager();
            _queueManager.FilterQueue = new FilterQueueManager();
            _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);
        }

        /// <summary>
        /// Thread principal do Connector
        /// </summary>
        public Thread MainThread
        {
            get
            {
                // The thread is built on first access and is not started here; the caller starts
                // it. The queue and reading threads later copy its priority.
                if (_mainThread == null)
                {
                    _mainThread = new Thread(Start);
                    _mainThread.IsBackground = true;
                    _mainThread.Name = string.Format("Inicialização executor de eventos: {0} ID {1}", _executor.name, _executor.id);
                    _mainThread.Priority = uUtil.GetThreadPriority(_executor.jobPriority);
                }
                return _mainThread;
            }
        }

        /// <summary>
        /// Retorna os jobs ativos deste executor de eventos
        /// </summary>
        public List<JalvaTec.eForms.VO.Job.TorrelioJobVO> TORRELIOJobs
        {
            // Reads the current executor, so after UpdateExecutor it returns the new job list.
            get { return _executor.TorrelioJobs; }
        }

        /// <summary>
        /// Retorna o gerenciador de filas deste executor de eventos
        /// </summary>
        public QueueManager QueueManager
        {
            get { return _queueManager; }
        }

        /// <summary>
        /// Retorna o ID deste executor de eventos
        /// </summary>
        public int ExecutorID
        {
            get { return _executor.id; }
        }

        public string ExecutorName
        {
            get { return _executor.name; }
        }
        public bool InRecovery
        {
            // Lets callers see whether startup recovery is still running.
            get { return _inRecovery; }
        }
        #endregion


        #region Métodos

        /// <summary>
        /// Needs _mainThread to be built through MainThread first, because the start methods copy
        /// its priority. RecoveryPendingProcess runs inline, so recovered processors are handled by
        /// the filter and main threads started just before it. New files are not read until
        /// recovery ends.
        /// </summary>
        public void Start()
        {
            FilterProcessQueueStart();
            ProcessQueueStart();
            RecoveryPendingProcess();
            ReadFilesStart();
            ColdProcessQueueStart();
            IntegrationProcessQueueStart();
        }

        public void Stop()
        {
            // Only clears the flag. Each loop exits at its next check, after its current sleep or
            // processor call finishes, and the threads are not joined.
            this.ExecutorIsAlive = false;
        }

        public void UpdateExecutor(JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO executor)
        {
            // Computed before _executor is swapped, because TORRELIOJobs reads the current
            // executor; jobs whose id is not yet present are the ones to recover. The cast throws
            // if the VO is not a ThreadTORRELIOJobVO.
            var jobsToRecovery = ((ThreadTORRELIOJobVO)executor).TorrelioJobs.Where(x => !TORRELIOJobs.Select(y => y.id).Contains(x.id)).ToList();
            lock (_lockObject)
            {
                _executor = executor;
            }
            // Pushes the new job list into every queue. Recovery for the new jobs then runs on the
            // calling thread and blocks it until it finishes.
            _queueManager.UpdateJobsAllQueues(((ThreadTORRELIOJobVO)executor).TorrelioJobs);
            if (jobsToRecovery.Any())
                this.RecoveryPendingProcess(jobsToRecovery);
        }

        /// <summary>
        /// Carrega os diretórios de entrada de todos os jobs ativos
        /// </summary>
        private void LoadFileEntries()
        {
            //--Salva o conteudo atual de directorios de entrada
            IDictionary<string, List<JalvaTec.eForms.VO.Job.TorrelioJobVO>> oldEntries = _fileEntries ?? new Dictionary<string, List<JalvaTec.eForms.VO.Job.TorrelioJobVO>>();
            //--Esvazia diretórios de entrada
            _fileEntries = new Dictionary<string, List<JalvaTec.eForms.VO.Job.TorrelioJobVO>>();
            //--Popula diretórios de entrada
            foreach (var job in _executor.TorrelioJobs)
            {
                // Several jobs may share one input directory. They are collected in one list under
                // that directory, and FindTorrelioJob later chooses among them.
                if (job.InputConnection is FileInputConnectionVO)
                {
                    //--Verifica se o diretório de entrada existe
                    if (Directory.Exists(job.InputConnection.inputFilePath))
                    {
                        // The trimmed path is written back into the job, so the keys match the
                        // form ReadFiles rebuilds from file paths. Example: C:\in\ becomes C:\in,
                        // and the found file C:\in\a-ped-evt.txt yields the key C:\in.
                        if (job.InputConnection.inputFilePath.EndsWith("\\"))
                            job.InputConnection.inputFilePath = job.InputConnection.inputFilePath.Substring(0, job.InputConnection.inputFilePath.Length - 1);

                        //--Adiciona a entrada caso não exista
                        if (!_fileEntries.ContainsKey(job.InputConnection.inputFilePath))
                            _fileEntries[job.InputConnection.inputFilePath] = new List<JalvaTec.eForms.VO.Job.TorrelioJobVO>();

                        //--Adiciona o job na entrada
                        _fileEntries[job.InputConnection.inputFilePath].Add(job);

                        //--Verifica se a entrada é nova, então limpa os arquivos .filter reprocessando-os
                        if (!oldEntries.Keys.Contains(job.InputConnection.inputFilePath))
                        {
                            // For a directory that was not in the previous map, leftover .filter
                            // files are renamed back to their original names so the next scan
                            // picks them up again. If a file with the original name already
                            // exists, the .filter copy is deleted instead. Example:
                            // x-ped-evt.txt.filter becomes x-ped-evt.txt.
                            var filesFilter = new List<string>();

                            filesFilter.AddRange(Directory.GetFiles(job.InputConnection.inputFilePath, "*-ped-evt.*.filter"));
                            filesFilter.ForEach(fileName =>
                            {
                                if (!System.IO.File.Exists(fileName.Replace(".filter","")))
                                    System.IO.File.Move(fileName, fileName.Replace(".filter", ""));
                                else
                                    System.IO.File.Delete(fileName);

                            });
                        }
                    }
                    //--Caso o diretório de entrada não exista, registra um aviso no log de eventos do Windows
                    else
                    {
                        // A missing directory is left out of the map, so its jobs receive no files
                        // until a later cache reload finds it.
                        string logEvent = "O diretório de entrada: {0} - do Job: {1} - não existe.";
                        EventLog.WriteEntry("JalvaTec Connector Service " + OutCacheManager.Instance.ConnectorInstance.Id.ToString(), string.Format(logEvent, job.InputConnection.inputFilePath, job.jobName.ToUpper()), EventLogEntryType.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Inicia a execução da fila principal de processamento
        /// </summary>
        private void ProcessQueueStart()
        {
            _queueControlThread = new Thread(ProcessQueue);
            _queueControlThread.IsBackground = true;
            // The thread name carries the executor id, and the priority copies the main thread's.
            _queueControlThread.Name = "TP_EV" + _executor.id.ToString();
            _queueControlThread.Priority = _mainThread.Priority;
            _queueControlThread.Start();
        }

        private void FilterProcessQueueStart()
        {
            _queueControlThread = new Thread(ProcessFilterQueue);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name = "TFP_EV" + _executor.id.ToString();
            _queueControlThread.Priority = _mainThread.Priority;
            _queueControlThread.Start();
        }

        /// <summary>
        /// Inicia a execução da fila Cold de processamento
        /// </summary>
        private void ColdProcessQueueStart()
        {
            _coldQueueControlThread = new Thread(ProcessColdQueue);
            _coldQueueControlThread.IsBackground = true;
            _coldQueueControlThread.Name = "TC_EV" + _executor.id.ToString();
            // The cold queue runs at Normal priority, whatever the executor's job priority is.
            _coldQueueControlThread.Priority = ThreadPriority.Normal;
            _coldQueueControlThread.Start();
        }

        private void IntegrationProcessQueueStart()
        {
            _integrationQueueControlThread = new Thread(ProcessIntegrationQueue);
            _integrationQueueControlThread.IsBackground = true;
            _integrationQueueControlThread.Name = "TI_EV" + _executor.id.ToString();
            // The integration queue always runs at Highest priority.
            _integrationQueueControlThread.Priority = ThreadPriority.Highest;
            _integrationQueueControlThread.Start();
        }

        /// <summary>
        /// Faz a leitura e roteamento dos arquivos de entrada
        /// </summary>
        private void ReadFilesStart()
        {
            //--Cria thread de leitura
            _readingThread = new Thread(ReadFiles);
            _readingThread.IsBackground = true;
            _readingThread.Name = "TLF_EV" + _executor.id.ToString();
            // Directory scanning runs at the same priority as the main thread.
            _readingThread.Priority = _mainThread.Priority;
            _readingThread.Start();
        }


        /// <summary>
        /// Método de thread de controle de execução de processos da fila principal de processos
        /// </summary>
        private void ProcessQueue()
        {
            // Each pass does one of three things: it waits 10 s for the database, runs one
            // dequeued processor, or writes an idle message and sleeps 1 s. An empty queue is
            // therefore polled once per second.
            _log.Debug("Iniciando execução da fila principal de processos de eventos...");
            while (Manager.InstanceIsAlive && this.ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else if (_queueManager.ExistProcess())
                {
                    var proc = _queueManager.Dequeue();
                    // A null result is skipped, and the loop polls again.
                    if (proc != null)
                    {
                        try
                        {
                            // An exception from Process is logged, and the loop moves on to the
                            // next processor. CheckProcessorExecution runs only when Process
                            // returns normally.
                            proc.Process();
                            CheckProcessorExecution(proc);
                        }
                        catch (Exception xe)
                        {
                            HelperXml.LogException(proc, xe, _log);
                        }
                    }
                }
                else
                {
                    _queueManager.WriteIdleMessage(_log);
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Works the same way as ProcessQueue but over FilterQueue, except that it writes no idle
        /// message when the queue is empty.
        /// </summary>
        private void ProcessFilterQueue()
        {
            _log.Debug("Iniciando execução da fila de processos de filtro...");
            while (Manager.InstanceIsAlive && this.ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else if (_queueManager.FilterQueue.ExistProcess())
                {
                    var proc = _queueManager.FilterQueue.Dequeue();
                    if (proc != null)
                    {
                        try
                        {
                            proc.Process();
                            CheckProcessorExecution(proc);
                        }
                        catch (Exception xe)
                        {
                            HelperXml.LogException(proc, xe, _log);
                        }
                    }
                }
                else
                    Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Método de thread de controle de execução de processos da fila Cold de processos
        /// </summary>
        private void ProcessColdQueue()
        {
            // Works the same way as ProcessQueue but over ColdQueue, with ColdQueue's own idle
            // message.
            _log.Debug("Iniciando execução da fila de processos Cold...");
            while (Manager.InstanceIsAlive && this.ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else if (_queueManager.ColdQueue.ExistProcess())
                {
                    var proc = _queueManager.ColdQueue.Dequeue();
                    if (proc != null)
                    {
                        try
                        {
                            proc.Process();
                            CheckProcessorExecution(proc);
                        }
                        catch (Exception xe)
                        {
                            HelperXml.LogException(proc, xe, _log);
                        }
                    }
                }
                else
                {
                    _queueManager.ColdQueue.WriteIdleMessage(_log);
                    Thread.Sleep(1000);
                }
            }
        }

        private void ProcessIntegrationQueue()
        {
            // Works the same way as ProcessQueue but over IntegrationQueue, on the thread that
            // runs at Highest priority.
            _log.Debug("Iniciando execução da fila de processos de integração de eventos...");
            while (Manager.InstanceIsAlive && this.ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else if (_queueManager.IntegrationQueue.ExistProcess())
                {
                    var proc = _queueManager.IntegrationQueue.Dequeue();
                    if (proc != null)
                    {
                        try
                        {
                            proc.Process();
                            CheckProcessorExecution(proc);
                        }
                        catch (Exception xe)
                        {
                            HelperXml.LogException(proc, xe, _log);
                        }
                    }
                }
                else
                {
                    _queueManager.IntegrationQueue.WriteIdleMessage(_log);
                    Thread.Sleep(1000);
                }
            }
        }

        private void CheckProcessorExecution(IProcessor processor)
        {
            // A processor can record a database exception in ProcessorData instead of throwing;
            // such processors are passed to DataBaseFailManager.
            if (processor.ProcessorData.DBException != null)
                DataBaseFailManager.Instance.AddNewException(processor);
        }

        /// <summary>
        /// Método de thread de leitura de arquivos de entrada
        /// </summary>
        private async void ReadFiles()
        {
            // The list is reused across passes and cleared at the start of each pass.
            List<string> foundFiles = new List<string>();

            while (Manager.InstanceIsAlive && this.ExecutorIsAlive)
            {
                foundFiles.Clear();

                //checa cache
                if (_lastCacheUpate < OutCacheManager.Instance.InstanceCacheTime)
                {
                    // Reloads the directory map whenever the output cache has been refreshed since
                    // the last load.
                    this.LoadFileEntries();
                    _lastCacheUpate = OutCacheManager.Instance.InstanceCacheTime;
                }

                //Inicia leitura dos Diretorios
                foreach (string inputPath in _fileEntries.Keys)
                {
                    // Capturar arquivos de eventos .txt e .xml
                    try
                    {
                        // The two patterns are listed in parallel on thread-pool tasks. Only names
                        // ending in -ped-evt.txt or -ped-evt.xml are collected, so renamed .filter
                        // files are not.
                        var taskList = new List<Task<IEnumerable<string>>>()
                        {
                            GetFilesAsync(inputPath, "*-ped-evt.txt"),
                            GetFilesAsync(inputPath, "*-ped-evt.xml")
                        };

                        // Example: a directory that takes more than 1 minute to list is logged and
                        // contributes no files to this pass. Its listing tasks are not cancelled
                        // and keep running.
                        var timeoutTask = Task.Delay(TimeSpan.FromMinutes(1));
                        var readFilesTask = Task.WhenAll(taskList);

                        // After the first await, the loop continues on whichever thread completes
                        // the awaited task, because a plain Thread has no synchronization context.
                        if (await Task.WhenAny(new Task[] { readFilesTask, timeoutTask }) == readFilesTask)
                        {
                            foreach (Task<IEnumerable<string>> task in taskList)
                            {
                                // The tasks have already completed, so awaiting them only unwraps
                                // their arrays. A faulted listing rethrows here and is logged by
                                // the catch below.
                                foundFiles.AddRange(await task);
                            }
                        }
                        else
                        {
                            _log.ErrorFormat("Tempo de leitura de 1min excedido no diretório " + inputPath);
                        }
                    }
                    catch (Exception xe)
                    {
                        _log.ErrorFormat("Erro capturando arquivos de eventos da entrada {0} - Detalhes: {1}", inputPath, xe.FormatExceptionMsg());
                    }
                }

                //Verifica se existem arquivos de eventos
                if (foundFiles.Count > 0)
                {
                    _log.DebugFormat("preparando processamento de {0} arquivos de eventos encontrados...", foundFiles.Count);

                    //Inicia operação para cada Arquivo de Evento encontrado.
                    foreach (string foundFile in foundFiles)
                    {
                        // Files without write permission stay in place, so they are tried again on
                        // every pass.
                        if (uIO.IsWritePermission(foundFile))
                        {
                            // The directory key is the path up to the last separator. This matches
                            // the form of the keys in _fileEntries, which have no trailing
                            // backslash.
                            var torrelioJobs = _fileEntries[foundFile.Substring(0, foundFile.LastIndexOf(Path.DirectorySeparatorChar))];
                            JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJob;
                            // With a single job, the file goes to that job. With several jobs,
                            // .txt and .xml files are routed by FindTorrelioJob, and any other
                            // extension goes to the first job.
                            if (torrelioJobs.Count > 1)
                            {
                                var ext = new FileInfo(foundFile).Extension.ToLower();
                                if (ext == ".txt" || ext == ".xml")
                                    torrelioJob = FindTorrelioJob(torrelioJobs, foundFile, _log);
                                else
                                    torrelioJob = torrelioJobs[0];
                            }
                            else
                                torrelioJob = torrelioJobs[0];

                            _log.DebugFormat("iniciando processamento do arquivo de eventos: {0}", foundFile);
                            // Renames the file to .filter and queues it, so later scans no longer
                            // match it.
                            CreateFilterProcessor(foundFile, torrelioJob);
                            _log.DebugFormat("finalizando processamento do arquivo de eventos: {0}", foundFile);
                        }
                        else
                            _log.DebugFormat("o arquivo de eventos: {0} não pode ser processado porque não possui permissão de escrita", foundFile);

                        //Caso o cache de diretórios de entrada necessite de atualização pausa o processamento dos arquivos encontrados, recarrega o cache e continua o processo.
                        if (OutCacheManager.Instance.CacheUpdateInProcess)
                        {
                            // The remaining files of this pass stay in their directories, not
                            // renamed, so the next pass finds them again after any reload of the
                            // map.
                            break;
                        }
                    }
                    _log.DebugFormat("finalizou o processamento de {0} arquivos de eventos", foundFiles.Count);
                }
                //caso não existam arquivos para processar, aguarda 2 segundos antes de fazer a próxima varredura
                else
                    Thread.Sleep(2000);
            }
        }

        private async Task<IEnumerable<string>> GetFilesAsync(string path, string searchPattern)
        {
            // Directory.GetFiles runs on a thread-pool thread so that the caller can put a timeout
            // on it.
            return await Task.Run(() => Directory.GetFiles(path, searchPattern));
        }

        /// <summary>
        /// Prefers the job already recorded for the document key in the log documents, then the NFe
        /// job chosen by GetJobByCabVersion, then the first job in the list. Any exception while
        /// reading or parsing the file leads to the same fallback.
        /// </summary>
        private JalvaTec.eForms.VO.Job.TorrelioJobVO FindTorrelioJob(List<JalvaTec.eForms.VO.Job.TorrelioJobVO> torrelioJobs, string foundFile, log4net.ILog log)
        {
            JalvaTec.eForms.VO.Job.TorrelioJobVO result;
            try
            {
                var ext = new FileInfo(foundFile).Extension.ToLower();
                var fileContent = System.IO.File.ReadAllText(foundFile);
                var key = "";

                #region Obtenção da chave através do arquivo
                if (foundFile.ToLower().IndexOf("-ped-evt.txt") > -1)
                {
                    // For .txt files, the key is the field at index 1 of the line whose first
                    // field is 2100, taken from its ninth character on. A field shorter than 8
                    // characters throws, which triggers the fallback.
                    key = GetPositionValueFromLine(fileContent, "2100", 1).Substring(8);
                }
                else if (foundFile.ToLower().IndexOf("-ped-evt.xml") > -1)
                {
                    var parser = new XmlManipulation();
                    // For .xml files, the key is the Id attribute of infEvento, taken from its
                    // ninth character on. A name that matches neither pattern keeps an empty key.
                    key = parser.TagSeekAttribute(fileContent, "infEvento", "Id").Substring(8);
                }
                #endregion

                // Only the first log document is used, and its job is chosen only if that job
                // belongs to this directory's list.
                var logDocuments = _logDocumentService.FindLogDocumentsByKey(key);
                if (logDocuments.Count > 0)
                {
                    var job = torrelioJobs.Where(x => x.id == logDocuments[0].JobId).FirstOrDefault();
                    if (job != null)
                        return job;
                }

                //buscando o job ativo de maior cab envio
                result = GetJobByCabVersion("0", torrelioJobs, false);
            }
            catch (Exception aq)
            {
                // Uses the same fallback as the normal path, and logs the error only at debug
                // level.
                log.Debug("Ocorreu um erro ao tentar encontrar o Job. Será utilizado o job padrão. Ex:" + aq.Message);
                result = GetJobByCabVersion("0", torrelioJobs, false);
            }

            // The first job is the last resort when no active NFe job qualified.
            return result ?? torrelioJobs[0];
        }



        private string GetPositionValueFromLine(string fileContent, string lineNumber, int position)
        {
            string[] newlineCharacters = { "\r\n" };

            // Lines are split on "\r\n" only. First() throws when no line starts with lineNumber,
            // and indexing throws when the line has too few fields. FindTorrelioJob catches both.
            var line = fileContent.Split(newlineCharacters, StringSplitOptions.None).ToList().Where(x =>
            {
                // The first field is compared as text, so 02100 or " 2100" does not match 2100.
                var currentLine = x.Split(GeneralSettings.Instance.ConversionParametersConfig.Separator)[0];
                if (!String.IsNullOrEmpty(currentLine) && lineNumber.Equals(currentLine))
                    return true;
                else
                    return false;
            }).First();

            return line.Split(GeneralSettings.Instance.ConversionParametersConfig.Separator)[position];
        }


        /// <summary>
        /// Picks the job whose NFe connection has a CabReceipt exactly equal to cabVersion. If
        /// there is none, it picks the job with the highest numeric CabReceipt. Jobs without an NFe
        /// connection are ignored, and the result is null when nothing qualifies.
        /// </summary>
        private JalvaTec.eForms.VO.Job.TorrelioJobVO GetJobByCabVersion(string cabVersion, List<JalvaTec.eForms.VO.Job.TorrelioJobVO> torrelioJobs, bool allowInactiveJob)
        {
            int maxCabVersion = 0;
            JalvaTec.eForms.VO.Job.TorrelioJobVO result = null;

            foreach (var job in torrelioJobs)
            {
                //Caso o job esteja inativo continua o fluxo do 'for' ignorando este.
                if (job is TorrelioNfeJobVO && !((TorrelioNfeJobVO)job).Active && !allowInactiveJob)
                    continue;

                var outputConn = GetNFeConnection(job);

                //Caso o job seja diferente de NFe então ignora o mesmo.
                if (outputConn == null)
                {
                    continue;
                }

                //Caso o cab do job seja igual ao cab do evento ele retorna o job.
                if (outputConn.CabReceipt == cabVersion)
                {
                    result = job;
                    break;
                }
                //Caso o cab o job seja maior que o cab do evento ele é armazenado como possivel Job.
                else
                {
                    // Dots are removed before parsing, so "4.00" gives 400 and "3.10" gives 310,
                    // and the 4.00 job wins. A value that does not parse throws, and a parsed
                    // value of 0 or less never beats the starting maximum of 0.
                    int actualCabVersion = Convert.ToInt32(outputConn.CabReceipt.Replace(".", ""));

                    if (actualCabVersion > maxCabVersion)
                    {
                        maxCabVersion = actualCabVersion;
                        result = job;
                    }
                }
            }

            // When inactive jobs are allowed and one was chosen, it is reactivated and saved.
            // FindTorrelioJob passes false, so this never happens on that path.
            if (result is TorrelioNfeJobVO && !((TorrelioNfeJobVO)result).Active && allowInactiveJob)
            {
                ((TorrelioNfeJobVO)result).Active = true;
                _jobService.UpdateTORRELIOJob(result, false);
            }

            return result;
        }

        private NfeConnectionVO GetNFeConnection(JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJob)
        {
            // Returns the job's own output connection when it is NFe. Otherwise it returns the
            // first NFe connection among the direct members of a link group, and otherwise null.
            if (torrelioJob.TORRELIOLinkComponent == null) return null;

            if (torrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
            {
                return (NfeConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection;
            }
            else if (torrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
            {
                foreach (TORRELIOLinkComponentVO item in (torrelioJob.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                {
                    if (item.OutputConnection is NfeConnectionVO)
                    {
                        return (NfeConnectionVO)item.OutputConnection;
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Cria um processador de filtro para o arquivo encontrado.
        /// </summary>
        /// <param name="foundFile"></param>
        /// <param name="torrelioJob"></param>
        private void CreateFilterProcessor(string foundFile, JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJob)
        {
            uIO.IsOpen(foundFile, _log);

            //Tenta alterar o nome do arquivo para que o arquivo não seja novamente processado pelo Connector
            if (!File.Exists(foundFile + ".filter"))
            {
                // The .filter suffix takes the file out of the scan patterns, so later passes do
                // not queue it again.
                File.Move(foundFile, foundFile + ".filter");
            }
            else
            {
                //Caso já exista arquivo com mesmo nome no diretório de entrada o arquivo á movido para a pasta duplicados.
                string dupDir = Path.GetDirectoryName(foundFile) + "\\duplicated";
                // An existing .filter file with the same name means this name is already being
                // processed. The new file is moved to the duplicated subfolder under a name from
                // uIO.VerifyAndDuplicateFile, with the extension passed without its dot, and no
                // processor is created.
                if (!Directory.Exists(dupDir))
                    Directory.CreateDirectory(dupDir);
                File.Move(foundFile, dupDir + "\\" + uIO.VerifyAndDuplicateFile(dupDir, Path.GetFileNameWithoutExtension(foundFile), Path.GetExtension(foundFile).Replace(".", "")));
                _log.ErrorFormat("Arquivo de eventos: {0} já em processamento. Arquivo movido para o diretório de arquivos duplicados.", foundFile);
                return;
            }

            var processorVO = new FilterProcessorVO();
            processorVO.TorrelioJob = torrelioJob;
            // InputFileName keeps the name from before the rename.
            processorVO.InputFileName = foundFile;
            processorVO.QueueManager = _queueManager;
            // The job's extra data is deep-cloned so the processor can change its own copy without
            // touching the job shared by later files; a null list becomes an empty one.
            processorVO.DadosAdicionais = torrelioJob.DadosAdicionais?.DeepClone() ?? new List<JalvaTec.eForms.VO.Job.DadosAdicionaisVO>();

            var newProcessorFilter = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.Filter, processorVO);
            //Enfilera Processador
            _queueManager.FilterQueue.Enqueue(newProcessorFilter);
        }

        #region Recovery

        private void RecoveryPendingProcess(List<JalvaTec.eForms.VO.Job.TorrelioJobVO> jobs = null)
        {
            _log.DebugFormat("Recuperando falhas do executor de eventos {0}", _executor.name);

            // With no list, recovery covers all of the executor's jobs, which is the Start path.
            // UpdateExecutor passes only the newly added jobs.
            var torrelioJobs = jobs ?? _executor.TorrelioJobs;

            // Each stage flag is set once its stage succeeds, so after a database error the retry
            // skips the stages already done. A retry repeats an unfinished stage in full,
            // including jobs it had handled before the error.
            bool eventsLoaded = false;
            bool processLoaded = false;
            bool originalProcessLoaded = false;
            bool complete = false;
            bool failed = false;

            while (!complete && !failed && Manager.InstanceIsAlive && this.ExecutorIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else
                {
                    try
                    {
                        // Stage 1: pending event lots are read and queued by EventsHelper.
                        if (!eventsLoaded)
                        {
                            //-- processo de recovery dos textos de eventos
                            EventsHelper.GetAndEnqueuePendingEventsLots(torrelioJobs, _log, _queueManager);
                            eventsLoaded = true;
                        }

                        if (!processLoaded)
                        {
                            // Stage 2: the pending event processes of each job are rebuilt into
                            // event processors.
                            torrelioJobs.ForEach(torrelioJob =>
                            {
                                //--consulta todos os processos de eventos que estão pendentes e executa o método que recria os processadores
                                var pendingProcess = _processService.GetPendingEventsProcess(torrelioJob.id);
                                if (pendingProcess.Count > 0)
                                {
                                    _log.DebugFormat("Recuperando {0} processos gerais de eventos pendentes...", pendingProcess.Count);
                                    CreatePendingProcessors(pendingProcess, torrelioJob);
                                }
                            });

                            processLoaded = true;
                        }

                        if (!originalProcessLoaded)
                        {
                            // Stage 3: the pending original documents of each job are queued again
                            // as filter processors.
                            torrelioJobs.ForEach(torrelioJob =>
                            {
                                //--consulta os arquivos originais que estão pendentes de recuperação(pendentes para piloto ativo)
                                List<JalvaTec.Services.Business.Process.NewProcessVO> originalPendingProcess = _processService.GetPendingOriginalProcess(torrelioJob.id, true);
                                if (originalPendingProcess.Count > 0)
                                {
                                    _log.DebugFormat("Recuperando {0} processos originais de eventos pendentes...", originalPendingProcess.Count);
                                    CreatePendingOriginalProcessors(originalPendingProcess, torrelioJob);
                                }
                            });
                            originalProcessLoaded = true;
                        }
                        complete = true;
                    }
                    catch (DataBaseException xe)
                    {
                        // A database error is logged and reported, and the loop retries, waiting
                        // first while the database is offline.
                        _log.ErrorFormat("Erro de banco de dados recuperando falhas do executor de eventos: {0} - Detalhes: {1}", _executor.name, xe.FormatExceptionMsg());
                        DataBaseFailManager.Instance.AddNewException(string.Format("Recuperação de falhas do executor {0}", _executor.name), xe);
                        uUtil.WriteExceptionOnEventViewer(xe, "Connector Service");
                    }
                    catch (Exception xe)
                    {
                        // Any other error stops recovery for good; pending work that is left over
                        // is only mentioned in the log.
                        _log.FatalFormat("Erro fatal recuperando falhas do executor de eventos: {0} - Detalhes: {1}", _executor.name, xe.FormatExceptionMsg());
                        failed = true;
                        uUtil.WriteExceptionOnEventViewer(xe, "Connector Service");
                    }
                }
            }

            if (failed)
                _log.ErrorFormat("Recuperação de falhas do executor de eventos {0} finalizada com erro. Verifique se existem processos pendentes.", _executor.name);
            else
                _log.DebugFormat("Recuperação de falhas do executor de eventos {0} finalizada com sucesso!", _executor.name);

            // Cleared on every exit path, including shutdown before recovery completed.
            _inRecovery = false;
        }


        /// <summary>
        /// Cria um processador para cada processo de evento pendente do job e coloca na fila de envio
        /// </summary>
        /// <param name="pendingProcess"></param>
        /// <param name="job"></param>
        private void CreatePendingProcessors(List<NewProcessVO> pendingProcess, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                var decryptedProcessVO = new EventProcessorVO();

                // Stored texts are copied only when they are not empty.
                if (!string.IsNullOrEmpty(processvo.AutXml))
                    decryptedProcessVO.eAutXml = processvo.AutXml;

                if (!string.IsNullOrEmpty(processvo.Document))
                    decryptedProcessVO.eXml = processvo.Document;

                if (!String.IsNullOrEmpty(processvo.ExtraDoc))
                    decryptedProcessVO.ExtraDoc = processvo.ExtraDoc;

                // When ShortMemory is off, the event XML is rebuilt here. Cold send events get a
                // B2B XML built from the document, the authorization XML and the connection's
                // CabEvents; other events get a character replacement. A job whose output
                // connection does not match its MDFe or NFe cast throws, which ends recovery as a
                // fatal error.
                if (!RegConfig.Instance.ShortMemory)
                {
                    string cabEvents = string.Empty;

                    if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO)
                        cabEvents = ((MdfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabEvents;
                    else
                        cabEvents = ((NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabEvents;

                    decryptedProcessVO.eXml = (processvo.ProcessorType == ProcessorEnum.ColdSendEvent) ?
                                                JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlEventB2BNFe(decryptedProcessVO.eXml, decryptedProcessVO.eAutXml, cabEvents) :
                                                decryptedProcessVO.eXml.ReplaceCharactersInXML();
                }

                decryptedProcessVO.ProcessID = processvo.ProcessID;
                decryptedProcessVO.ProcessDataID = processvo.ProcessDataID;
                decryptedProcessVO.DocumentKey = processvo.DocumentKey;

                if (!RegConfig.Instance.ShortMemory)
                {
                    decryptedProcessVO.DocumentNumber = decryptedProcessVO.eXml.GetIdentifyRegister(true).Value;

                    // Example: a 47-character identifier keeps only the 9 characters at indexes 28
                    // to 36; an identifier of any other length is kept whole.
                    if (decryptedProcessVO.DocumentNumber.Length == 47)
                        decryptedProcessVO.DocumentNumber = decryptedProcessVO.DocumentNumber.Substring(28, 9);
                }

                decryptedProcessVO.TorrelioJob = job;
                decryptedProcessVO.InputFileName = processvo.InputFileName;
                decryptedProcessVO.LogDocID = processvo.LogDocId;
                decryptedProcessVO.RegistryProcessID = processvo.RegistryProcessID;
                decryptedProcessVO.QueueManager = _queueManager;
                // Marks the processor as a re-run of an existing process, keeping its ProcessID
                // and ProcessDataID.
                decryptedProcessVO.ReProcess = true;
                decryptedProcessVO.PrinterId = processvo.PrinterID;

                decryptedProcessVO.EventID = processvo.EventID;
                decryptedProcessVO.EventType = processvo.EventType;
                // Records with an Unknown event type get a type derived from their processor type.
                if (decryptedProcessVO.EventType == EventEnum.Unknown)
                    decryptedProcessVO.EventType = EventsHelper.GetEventTypeByProcessType(processvo.ProcessorType);

                decryptedProcessVO.EventSequentialNumber = processvo.EventSequentialNumber;
                // Cold send events look up their cold output connection by the stored
                // ConnectionID, and all other events use the job's output connection. A process
                // whose connection resolves to null is skipped without a log entry.
                decryptedProcessVO.OutputConnection = (processvo.ProcessorType == ProcessorEnum.ColdSendEvent) ? ProcessManager.GetOutPutConnection(decryptedProcessVO, OutputConnectionType.Cold, processvo.ConnectionID)
                                                                                                                : job.TORRELIOLinkComponent.OutputConnection;
                //Cria Processador DE Evento mantendo o mesmo ID de Processo
                if (decryptedProcessVO.OutputConnection != null)
                {
                    var newEvtProcessor = ProcessorFactory.Instance.CreateProcessor(processvo.ProcessorType, decryptedProcessVO);

                    //Enfilera Processador
                    if (processvo.ProcessorType == ProcessorEnum.ColdSendEvent)
                    {
                        // Cold send events go to the cold queue, and all other events go to the
                        // main queue.
                        _queueManager.ColdQueue.Enqueue(newEvtProcessor);
                    }
                    else
                    {
                        _queueManager.Enqueue(newEvtProcessor);
                    }
                }

            });
        }

        /// <summary>
        /// Cria um processador para cada processo original de evento pendente do job e coloca na fila de filtro
        /// </summary>
        /// <param name="pendingProcess"></param>
        /// <param name="job"></param>
        private void CreatePendingOriginalProcessors(List<NewProcessVO> pendingProcess, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            pendingProcess.ForEach(processvo =>
            {
                var filterOriginalData = new FilterProcessorVO();

                // The filter runs from the stored original document, and FromDBInput is set
                // instead of reading a file. RegistryProcessID takes the ProcessID, and the
                // processor is queued on the filter queue.
                filterOriginalData.OriginalDocument = processvo.OriginalDocument;
                filterOriginalData.OutputConnection = job.TORRELIOLinkComponent.OutputConnection;
                filterOriginalData.ProcessID = processvo.ProcessID;
                filterOriginalData.ProcessDataID = processvo.ProcessDataID;
                filterOriginalData.TorrelioJob = job;
                filterOriginalData.InputFileName = processvo.InputFileName;
                filterOriginalData.RegistryProcessID = processvo.ProcessID;
                filterOriginalData.QueueManager = _queueManager;
                filterOriginalData.FromDBInput = true;

                var newProcessorFilter = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.Filter, filterOriginalData);

                //Enfilera Processador
                _queueManager.FilterQueue.Enqueue(newProcessorFilter);
            });
        }

        #endregion

        #endregion
    }

}
