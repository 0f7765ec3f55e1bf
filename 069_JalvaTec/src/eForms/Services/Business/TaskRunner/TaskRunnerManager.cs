/*
 * Keeps the scheduled background tasks in step with the stored task list. The constructor blocks
 * until the database accepts a connection, loads settings and creates the three mandatory task
 * configs if they are absent. Start runs a polling loop on its own thread. Every five minutes it
 * reads all tasks, schedules ones not yet held in _SchedulledTasks, and replaces ones flagged
 * Updated unless they are running. Stop signals the loop, waits for the thread to end and disposes
 * every held task.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.Services.Business;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public class TaskRunnerManager
    {
        /// <summary>
        /// Maps task Id to its scheduled object. It is read and changed only by the polling thread,
        /// and by Stop after that thread has been joined.
        /// </summary>
        private Dictionary<long, ITask> _SchedulledTasks { get; set; }
        private ITaskRunnerService _taskRunnerService { get; set; }
        private ILog _log { get; set; }
        /// <summary>
        /// Starts unsignalled. Stop sets it to end the loop and to cut short the wait between
        /// polls.
        /// </summary>
        private readonly ManualResetEvent _stopSignal = new ManualResetEvent(false);
        private Thread _thread;

        public TaskRunnerManager()
        {
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            LogFactory.CurrentService = CurrentService.TaskRunner;
            _log = LogFactory.Instance.GetLogger(LogFactory.TaskRunnerService);
            _taskRunnerService = (ITaskRunnerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TaskRunnerService);
            _SchedulledTasks = new Dictionary<long, ITask>();

            _log.Debug("Verificando disponibilidade do banco de dados...");

            // Retries every 10 seconds with no limit, so the constructor does not return while the
            // database is down.
            var bancoNaoDisponivel = true;
            while (bancoNaoDisponivel)
            {
                try
                {
                    _log.Debug("Tentando conexão com o banco de dados...");
                    var connection = DatabaseContext.Instance.Provider.CreateConnection();
                    DatabaseContext.Instance.Provider.OpenConnection(connection);
                    _log.Debug("Banco de dados disponível");
                    bancoNaoDisponivel = false;
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Banco de dados indisponível - Erro: " + e.Message);
                    Thread.Sleep(10000);
                }
                
            }
            
            // Settings are loaded and mandatory tasks created only after the database check above
            // has passed.
            JalvaTec.Services.Util.GeneralSettings.Instance.Load();
            InitilizeMandatoryTask();
        }

        public void Start()
        {
            // The polling loop runs until Stop is called, so it runs on its own thread and Start
            // does not block.
            _stopSignal.Reset();
            var thread = new System.Threading.Thread(Execute);
            _thread = thread;
            thread.Start();
        }

        /// <summary>
        /// Creates a config with updated true only when GetTaskByType returns null. Calling this on
        /// every startup therefore leaves tasks that are already stored unchanged.
        /// </summary>
        private void InitilizeMandatoryTask()
        {
            if (_taskRunnerService.GetTaskByType<CacheUpdateTaskVO>(TaskRunnerTypeEnum.CacheUpdate) == null)
            {
                _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.CacheUpdate, new CacheUpdateTaskVO(), true);
            }
            if (_taskRunnerService.GetTaskByType<JobCleaningTaskVO>(TaskRunnerTypeEnum.JobCleaning) == null)
            {
                _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.JobCleaning, new JobCleaningTaskVO(), true);
            }
            if (_taskRunnerService.GetTaskByType<CertificatesNotificationTaskVO>(TaskRunnerTypeEnum.CertificatesNotification) == null)
            {
                _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.CertificatesNotification, new CertificatesNotificationTaskVO(), true);
            }
        }

        private void Execute()
        {
            _log.Debug("Iniciando o serviço de execução de tarefas");
            // WaitOne(0) only tests the signal and does not block.
            while (!_stopSignal.WaitOne(0))
            {
                try
                {
                    _log.Debug("Buscando as tasks na base de processamento");
                    var tasks = _taskRunnerService.GetAllTasks();
                    _log.Debug($"{tasks.Count} task(s) encontrada(s).");
                    _log.Debug("Iniciando fluxo de agendamento");
                    foreach (TaskVO task in tasks)
                    {
                        // Looks the task up by Id. A null result means it has not been scheduled
                        // yet in this process.
                        var schedulle = _SchedulledTasks.Where(x => x.Key == task.Id).Select(x => x.Value).FirstOrDefault();
                        if (schedulle == null)
                        {
                            SchedulleNewTask(task);
                        }
                        else
                        {
                            if (task.Updated)
                            {
                                _log.Debug(task.Type.GetDescription() + " - A task foi atualizada e será reagendada");
                                // A running task is left in place and is picked up on a later poll
                                // if it is still read as Updated.
                                if (schedulle.IsRunning())
                                {
                                    _log.Debug(task.Type.GetDescription() + " - A task foi atualizada porém ainda não será reagendada pois está em execução");
                                }
                                else
                                {
                                    // Dispose and Remove come before SchedulleNewTask because the
                                    // Add there would throw on an Id already in the dictionary.
                                    schedulle.Dispose();
                                    _SchedulledTasks.Remove(task.Id);
                                    SchedulleNewTask(task);
                                }
                                    
                            }    
                        }
                        
                    }
                    _log.Debug("Fluxo de agendamento finalizado");
                }
                catch(Exception e)
                {
                    // An exception ends the current pass, so tasks later in the list wait for the
                    // next poll, while the loop itself keeps going.
                    _log.DebugFormat("Erro durante o processo de agendamento: {0} - {1}", e.Message, e.StackTrace);
                }
            // Waits 300000 ms (five minutes) between passes, or returns at once when Stop sets the
            // signal.
            _stopSignal.WaitOne(300000);
            }
        }

        private void SchedulleNewTask(TaskVO task)
        {
            ITask newTask = null;
            // A type outside these four cases leaves newTask null, so Schedule throws and the
            // catch in Execute handles it.
            switch (task.Type)
            {
                //Tarefa de limpeza de entradas
                case TaskRunnerTypeEnum.InputCleaning:
                    newTask = new InputCleanerTaskImpl((InputCleaningTaskVO)task);
                    break;
                //Tarefa de atualização do cache
                case TaskRunnerTypeEnum.CacheUpdate:
                    newTask = new CacheUpdateTaskImpl((CacheUpdateTaskVO)task);
                    break;
                //Tarefa de exclusões de jobs
                case TaskRunnerTypeEnum.JobCleaning:
                    newTask = new JobCleanerTaskImpl((JobCleaningTaskVO)task);
                    break;
                //Tarefa de notificação de certificado
                case TaskRunnerTypeEnum.CertificatesNotification:
                    newTask = new CertificatesNotificationTaskImpl((CertificatesNotificationTaskVO)task);
                    break;
            }
            
            // Schedule runs before Add, so a task whose scheduling throws is not recorded and is
            // tried again on the next pass.
            newTask.Schedule();
            this._SchedulledTasks.Add(task.Id, newTask);
        }

        public void Stop()
        {
            _stopSignal.Set();
            if (_thread != null)
            {
                // Joined first so the polling thread can no longer touch _SchedulledTasks while it
                // is disposed and cleared below.
                _thread.Join();
                _thread = null;
            }

            // ToList copies the values before Dispose is called on each one.
            foreach (var task in _SchedulledTasks.Select(x => x.Value).ToList())
            {
                task.Dispose();
            }
            _SchedulledTasks.Clear();

            _log.Debug("Serviço de execução de tarefas encerrado");
        }
    }
}
