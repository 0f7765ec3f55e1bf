/*
 * Removes inactive jobs on a schedule. Schedule saves the task config and, when the task is
 * active, registers a callback that runs Execute and then saves the config again. Execute lists
 * inactive job ids and drops those the job service refuses to delete. It then removes each
 * remaining job and, when that succeeds, the job's input connection. _isRunning is set around the
 * callback, and Dispose stops the schedules.
 */
using System;
using System.Linq;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business;
using JalvaTec.Util;
using JalvaTec.Services.Business.InputConnection;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public class JobCleanerTaskImpl : AbstractTaskImpl, ITask
    {
        private ITorrelioJobService _jobService { get; set; }
        private IInputConnectionService _inputService { get; set; }
        private ITaskRunnerService _taskRunnerService { get; set; }
        private JobCleaningTaskVO _jobCleaningTask { get; set; }
        /// <summary>
        /// Set by the scheduled callback and read through IsRunning by TaskRunnerManager, which
        /// will not dispose and reschedule the task while it is true.
        /// </summary>
        private bool _isRunning { get; set; }

        public JobCleanerTaskImpl(JobCleaningTaskVO task)
        {
            _jobCleaningTask = task;
            // The services are resolved once here and reused by every run.
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _taskRunnerService = (ITaskRunnerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TaskRunnerService);
            _inputService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
        }

        /// <summary>
        /// config is not read, and the scheduled callback passes null.
        /// </summary>
        public void Execute(object config)
        {
            _log.Debug("Iniciando tarefa de limpeza de jobs inativos");
            var jobIds = _jobService.GetAllInativeJobs();
            _log.Debug(string.Format("{0} - Total de jobs marcados para serem removidos: {1}",
                ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), jobIds.Count));
            // CheckJobForDelete refuses by throwing, so an id is dropped when the call throws and
            // kept when it returns. The exception itself is discarded. Example: 5 inactive ids
            // with 2 throwing leaves 3 to remove.
            jobIds.RemoveAll(x =>
            {
                try
                {
                    _jobService.CheckJobForDelete((int)x);
                    return false;
                }
                catch
                {
                    return true;
                }
            });
            _log.Debug(string.Format("{0} - Total de jobs que não possuem processos vinculados: {1}",
                ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), jobIds.Count));
            jobIds.ForEach(x =>
            {
                var job = _jobService.FindTorrelioJobByCode((int)x);
                // The && short-circuits, so the input connection is removed only when the job
                // removal succeeded and the job has a connection.
                if (RemoveJob(job) && job.InputConnection != null)
                    RemoveInputConnection(job.InputConnection.id);
            });
            _log.Debug(_jobCleaningTask.Type.GetDescription() + " - Tarefa concluída com sucesso!");

        }

        public void Schedule()
        {
            // Saves the config with false for updated before scheduling, because TaskRunnerManager
            // reschedules a task only when it reads Updated as true. An inactive task is still
            // saved but never scheduled.
            _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.JobCleaning, _jobCleaningTask, false);
            if (_jobCleaningTask.Active)
            {
                ScheduleTask(_jobCleaningTask.StartTime.Hour, _jobCleaningTask.StartTime.Minute, 24, () => 
                {
                    _isRunning = true;
                    Execute(null);
                    // Clears the flag after each run and saves again with false, so a finished run
                    // does not cause a reschedule.
                    _jobCleaningTask.Updated = false;
                    _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.JobCleaning, _jobCleaningTask,false);
                    _isRunning = false;
                }, _log, _jobCleaningTask.Type.GetDescription());
                _log.Debug(string.Format("{0} - Task {1} agendada com sucesso", ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), _jobCleaningTask.Id));
            }
        }

        /// <summary>
        /// Errors are logged and turned into false, so one job that cannot be removed does not stop
        /// the loop in Execute.
        /// </summary>
        private bool RemoveJob(TorrelioJobVO job)
        {
            try
            {
                _log.Debug(string.Format("{0} - Tentando remover job de id {1}", ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(),job.id));
                _jobService.RemoveJob(job.id);
                _log.Debug(string.Format("{0} - Job id {1} removido com sucesso.", ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), job.id));
                return true;
            }
            catch (Exception e)
            {
                _log.Debug(string.Format("{0} - Não foi possível remover o job de id {1}. Detalhes: {2}", ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), job.id, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as RemoveJob, and Execute does not read the return value.
        /// </summary>
        private bool RemoveInputConnection(int id)
        {
            try
            {
                _log.Debug(string.Format("{0} - Tentando remover conexão de entrada de id {1}", ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), id));
                _inputService.RemoveInputConnections(new int[] { (int)id });
                _log.Debug(string.Format("{0} - Conexão de entrada de id {1} removida com sucesso.", ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), id));
                return true;
            }
            catch (Exception e)
            {
                _log.Debug(string.Format("{0} - Não foi possível remover a conexão de entrada de id {1}. Detalhes: {2}", ((TaskRunnerTypeEnum)_jobCleaningTask.Type).GetDescription(), id, e.Message));
                return false;
            }
        }

        public bool IsRunning()
        {
            return _isRunning;
        }

        public void Dispose()
        {
            // TaskRunnerManager calls this before replacing a task and when it stops.
            StopSchedules();
        }
    }
}
