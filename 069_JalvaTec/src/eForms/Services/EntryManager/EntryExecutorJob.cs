/*
 * Runs one configured executor as a set of background worker threads. Start, normally entered
 * through the thread built by MainThread, first starts three managers that receive this job, then
 * launches one worker per queue. The integration, cold and forms workers are launched only when
 * the instance is not a central ambient. Every worker runs the same loop: while both
 * EntryManager.InstanceIsAlive and this job's ExecutorIsAlive hold, it waits out database outages,
 * dequeues an IProcessor, runs it and passes any recorded database exception to
 * DataBaseFailManager. The queues are exposed through read-only properties, so code holding this
 * job can reach them.
 */
using log4net;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using System;
using System.Threading;
using System.Security;
using JalvaTec.eForms.Services.Business.DFeService.Manager;

namespace JalvaTec.eForms.Services.EntryManager
{
    public class EntryExecutorJob
    {
        /// <summary>
        /// One management logger shared by every worker thread of this job; each loop logs its
        /// start, idle state and outages through it.
        /// </summary>
        ILog _log               = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        /// <summary>
        /// Executor settings: name and id go into the thread names and jobPriority sets the main
        /// thread priority, so this must be non-null before MainThread or any start method runs.
        /// </summary>
        private EntryExecutorVO _executor;

        /// <summary>
        /// Each queue is drained by one worker thread per call to Start. Items in one queue
        /// therefore run one at a time, in the order Dequeue returns them, while different queues
        /// run in parallel.
        /// </summary>
        private QueueManager _queueManager = new QueueManager();
        private QueueManager _queueManagerDownload = new QueueManager();
        private QueueManager _queueManagerEvents = new QueueManager();
        private QueueManager _queueManagerIntegration = new QueueManager();
        private QueueManager _queueManagerCold = new QueueManager();
        private QueueManager _queueManagerForms = new QueueManager();

        /// <summary>
        /// Created lazily by the MainThread getter and never replaced; its Priority is the value
        /// every main queue worker copies.
        /// </summary>
        private Thread _mainThread = null;
        /// <summary>
        /// Reassigned by each of the six main start methods, so after Start it refers to the worker
        /// launched last; earlier workers keep running without a reference here.
        /// </summary>
        private Thread _queueControlThread = null;

        /// <summary>
        /// Static, so Executor setters on every EntryExecutorJob instance serialize on this one
        /// object; the Executor getter reads without taking it.
        /// </summary>
        private static object _lockObject = new object();
        private QueueManager _queueManagerNFeConsult = new QueueManager();
        private QueueManager _queueManagerCTeConsult = new QueueManager();
        private QueueManager _queueManagerMDFeConsult = new QueueManager();
        /// <summary>
        /// Shared the same way by the three consultation start methods; after Start it holds the
        /// CT-e worker, which is started last.
        /// </summary>
        private Thread _queueConsultControlThread = null;

        /// <summary>
        /// Marks the job alive at once, so the workers started later run until ExecutorIsAlive is
        /// set false or the whole instance stops.
        /// </summary>
        public EntryExecutorJob(EntryExecutorVO executor)
        {
            _executor       = executor;
            ExecutorIsAlive = true;
        }

        /// <summary>
        /// Part of every worker loop condition together with EntryManager.InstanceIsAlive. Setting
        /// it false ends this job's workers at their next check, and EntryManager's monitor removes
        /// jobs with it false from the cache list.
        /// </summary>
        public bool ExecutorIsAlive
        {
            get;
            set;
        }

        /// <summary>
        /// Each queue property returns the same QueueManager for the job's whole lifetime; the
        /// fields are never reassigned, so a reference taken once stays the queue its worker
        /// drains.
        /// </summary>
        public QueueManager QueueManager
        {
            get
            {
                return _queueManager;
            }
        }

        public QueueManager QueueManagerDownload
        {
            get
            {
                return _queueManagerDownload;
            }
        }

        public QueueManager QueueManagerEvents
        {
            get
            {
                return _queueManagerEvents;
            }
        }

        public QueueManager QueueManagerIntegration
        {
            get
            {
                return _queueManagerIntegration;
            }
        }

        public QueueManager QueueManagerCold
        {
            get
            {
                return _queueManagerCold;
            }
        }

        public QueueManager QueueManagerForms
        {
            get
            {
                return _queueManagerForms;
            }
        }

        /// <summary>
        /// The three consultation queues are drained by workers that start in every ambient, at a
        /// fixed AboveNormal priority.
        /// </summary>
        public QueueManager QueueManagerNFeConsult
        {
            get
            {
                return _queueManagerNFeConsult;
            }
        }

        public QueueManager QueueManagerCTeConsult
        {
            get
            {
                return _queueManagerCTeConsult;
            }
        }

        public QueueManager QueueManagerMDFeConsult
        {
            get
            {
                return _queueManagerMDFeConsult;
            }
        }

        /// <summary>
        /// The setter swaps the whole settings object under the static lock. Workers already
        /// running keep their names and priorities, because those were read when each thread was
        /// built.
        /// </summary>
        public EntryExecutorVO Executor
        {
            get
            {
                return _executor;
            }
            set
            {
                lock (_lockObject)
                {
                    _executor = value;
                }
            }
        }

        /// <summary>
        /// Builds the thread on first access only and returns that same object afterwards, started
        /// or not. Callers must start it, and because a Thread can be started only once, a second
        /// Start on it throws ThreadStateException.
        /// </summary>
        public Thread MainThread
        {
            get
            {
                if (_mainThread == null)
                {
                    _mainThread              = new Thread(Start);
                    _mainThread.IsBackground = true;
                    _mainThread.Name         = string.Format("Inicialização executor: {0} ID {1}", _executor.name, _executor.id);
                    // The executor's jobPriority is mapped through uUtil.GetThreadPriority, and
                    // all six main queue workers later copy the resulting priority.
                    _mainThread.Priority     = uUtil.GetThreadPriority(_executor.jobPriority);
                }

                return _mainThread;
            }
        }

        #region Routines

        /// <summary>
        /// Entry point of MainThread. The queue start methods read _mainThread.Priority, so calling
        /// Start directly, without touching MainThread first, throws NullReferenceException.
        /// </summary>
        public void Start()
        {
            EntryDatabaseManager     dbEntryMonitor            = new EntryDatabaseManager(this);
            EntryERPConfirmationManager erpMontitor            = new EntryERPConfirmationManager(this);
            EntryInputManager entryManager                     = new EntryInputManager(this);

            dbEntryMonitor.Start();
            erpMontitor.Start();
            entryManager.Start();

            ProcessQueueStart();
            ProcessQueueDownloadsStart();
            ProcessQueueEventsStart();

            // In a central ambient the integration, cold and forms workers are not started; their
            // queues still exist, but no worker drains them.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                ProcessQueueIntegrationStart();
                ProcessQueueColdStart();
                ProcessQueueFormsStart();
            }

            // Consultation workers start in every ambient; each start overwrites
            // _queueConsultControlThread.
            ProcessQueueDestConsultNFeStart();
            ProcessQueueDFeMDFeStart();
            ProcessQueueDFeCTeStart();
        }

        #endregion Routines

        #region Queue processors

        /// <summary>
        /// Every start method follows one pattern: a background thread, so it never keeps the
        /// process alive, named with a prefix plus the executor id (id 7 gives TP_E7 here), and
        /// given the main thread's priority.
        /// </summary>
        private void ProcessQueueStart()
        {
            _queueControlThread              = new Thread(ProcessQueue);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name         = "TP_E" + _executor.id;
            _queueControlThread.Priority     = _mainThread.Priority;
            _queueControlThread.Start();
        }

        /// <summary>
        /// Same pattern, named TPD_E plus the id; its loop sleeps 1000 ms when idle instead of 100
        /// ms.
        /// </summary>
        private void ProcessQueueDownloadsStart()
        {
            _queueControlThread              = new Thread(ProcessQueueDownloads);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name         = "TPD_E" + _executor.id;
            _queueControlThread.Priority     = _mainThread.Priority;
            _queueControlThread.Start();
        }

        private void ProcessQueueEventsStart()
        {
            _queueControlThread              = new Thread(ProcessQueueEvents);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name         = "TPE_E" + _executor.id;
            _queueControlThread.Priority     = _mainThread.Priority;
            _queueControlThread.Start();
        }

        private void ProcessQueueIntegrationStart()
        {
            _queueControlThread              = new Thread(ProcessQueueIntegration);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name         = "TPI_E" + _executor.id;
            _queueControlThread.Priority     = _mainThread.Priority;
            _queueControlThread.Start();
        }

        private void ProcessQueueColdStart()
        {
            _queueControlThread              = new Thread(ProcessQueueCold);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name         = "TPC_E" + _executor.id;
            _queueControlThread.Priority     = _mainThread.Priority;
            _queueControlThread.Start();
        }

        private void ProcessQueueFormsStart()
        {
            _queueControlThread              = new Thread(ProcessQueueForms);
            _queueControlThread.IsBackground = true;
            _queueControlThread.Name         = "TPF_E" + _executor.id;
            _queueControlThread.Priority     = _mainThread.Priority;
            _queueControlThread.Start();
        }

        /// <summary>
        /// Worker loop for the main queue. The condition is checked only between iterations, so
        /// after a stop request the thread still finishes the processor in hand or the current
        /// sleep, which lasts up to 10 s during an outage.
        /// </summary>
        private void ProcessQueue()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila principal...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                // While the database is reported offline nothing is dequeued, so queued items wait
                // instead of running against an unreachable database.
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    // A check followed by a take: if Dequeue still returns null, the loop goes
                    // round again at once without sleeping.
                    if (_queueManager.ExistProcess())
                    {
                        processor = _queueManager.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                // CheckProcessorExecution runs only when Process returns normally.
                                // If Process throws, the exception is logged together with the
                                // processor and the loop moves on, so one failing item never ends
                                // the worker.
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManager.WriteIdleMessage(_log);
                        // With a 100 ms sleep, an empty queue is polled about ten times a second,
                        // and a new item waits roughly 100 ms at most before pickup.
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    // 10 s back-off while offline; DataBaseIsOnline is read again on each pass.
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Download worker: the same loop as ProcessQueue except for its queue, its log text and a
        /// 1000 ms idle sleep, so a new download can wait about a second before it is picked up.
        /// </summary>
        private void ProcessQueueDownloads()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila de downloads...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerDownload.ExistProcess())
                    {
                        processor = _queueManagerDownload.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerDownload.WriteIdleMessage(_log);
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Events worker: the download worker's loop, run on _queueManagerEvents.
        /// </summary>
        private void ProcessQueueEvents()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila de eventos...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerEvents.ExistProcess())
                    {
                        processor = _queueManagerEvents.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerEvents.WriteIdleMessage(_log);
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Integration worker; started only outside a central ambient.
        /// </summary>
        private void ProcessQueueIntegration()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila de integrações...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerIntegration.ExistProcess())
                    {
                        processor = _queueManagerIntegration.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerIntegration.WriteIdleMessage(_log);
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Cold worker; started only outside a central ambient.
        /// </summary>
        private void ProcessQueueCold()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila de Cold...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerCold.ExistProcess())
                    {
                        processor = _queueManagerCold.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerCold.WriteIdleMessage(_log);
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Forms worker; started only outside a central ambient, with the same 1000 ms idle sleep.
        /// </summary>
        private void ProcessQueueForms()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila Forms...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerForms.ExistProcess())
                    {
                        processor = _queueManagerForms.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerForms.WriteIdleMessage(_log);
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Consultation workers use a fixed AboveNormal priority instead of the executor's
        /// jobPriority, so they outrank the main queue workers whenever that priority maps lower.
        /// </summary>
        private void ProcessQueueDestConsultNFeStart()
        {
            _queueConsultControlThread = new Thread(ProcessQueueDestConsultNFe);
            _queueConsultControlThread.IsBackground = true;
            _queueConsultControlThread.Name = "TCDN_E" + _executor.id;
            _queueConsultControlThread.Priority = ThreadPriority.AboveNormal;
            _queueConsultControlThread.Start();
        }

        private void ProcessQueueDFeMDFeStart()
        {
            _queueConsultControlThread = new Thread(ProcessQueueDFeMDFe);
            _queueConsultControlThread.IsBackground = true;
            _queueConsultControlThread.Name = "TDM_E" + _executor.id;
            _queueConsultControlThread.Priority = ThreadPriority.AboveNormal;
            _queueConsultControlThread.Start();
        }

        private void ProcessQueueDFeCTeStart()
        {
            _queueConsultControlThread = new Thread(ProcessQueueDFeCTe);
            _queueConsultControlThread.IsBackground = true;
            _queueConsultControlThread.Name = "TDC_E" + _executor.id;
            _queueConsultControlThread.Priority = ThreadPriority.AboveNormal;
            _queueConsultControlThread.Start();
        }

        /// <summary>
        /// NF-e consultation worker. Like ProcessQueue it idles for only 100 ms, so it picks up new
        /// items sooner than the download, events, integration, cold and forms workers.
        /// </summary>
        private void ProcessQueueDestConsultNFe()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila de consulta de documentos destinados de NF-e...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerNFeConsult.ExistProcess())
                    {
                        processor = _queueManagerNFeConsult.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerNFeConsult.WriteIdleMessage(_log);
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// MDF-e consultation worker on _queueManagerMDFeConsult, with the same 100 ms idle loop.
        /// </summary>
        private void ProcessQueueDFeMDFe()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila de consulta de DF-e para documentos MDF-e...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerMDFeConsult.ExistProcess())
                    {
                        processor = _queueManagerMDFeConsult.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerMDFeConsult.WriteIdleMessage(_log);
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// CT-e consultation worker on _queueManagerCTeConsult, with the same 100 ms idle loop.
        /// </summary>
        private void ProcessQueueDFeCTe()
        {
            IProcessor processor = null;

            _log.Debug("Iniciando execução da fila de consulta de DF-e para documentos CT-e...");
            while (EntryManager.InstanceIsAlive && ExecutorIsAlive)
            {
                if (DataBaseFailManager.DataBaseIsOnline)
                {
                    if (_queueManagerCTeConsult.ExistProcess())
                    {
                        processor = _queueManagerCTeConsult.Dequeue();

                        if (processor != null)
                        {
                            try
                            {
                                processor.Process();
                                CheckProcessorExecution(processor);
                            }
                            catch (Exception ex)
                            {
                                HelperXml.LogException(processor, ex, _log, "Entry Documents Service");
                            }
                        }
                    }
                    else
                    {
                        _queueManagerCTeConsult.WriteIdleMessage(_log);
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
            }
        }

        #endregion Queue processors

        /// <summary>
        /// Verifica se ocorreu alguma falha de comunicação durante a execução de um processadot
        /// </summary>
        /// <param name="processor">Processador</param>
        private void CheckProcessorExecution(IProcessor processor)
        {
            // Only a database exception recorded on ProcessorData, not one thrown out of Process,
            // reaches DataBaseFailManager, the class whose DataBaseIsOnline flag gates every loop
            // above.
            if (processor.ProcessorData.DBException != null)
            {
                DataBaseFailManager.Instance.AddNewException(processor);
            }
        }
    }
}
