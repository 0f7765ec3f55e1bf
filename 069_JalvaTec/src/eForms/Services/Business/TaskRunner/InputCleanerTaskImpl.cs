/*
 * Deletes old rows from database input connections on a daily schedule. Schedule registers one job
 * per configured connection at that connection's start time. Each run calls Execute for the
 * connection, then clears its FirstExecution flag and persists the task config. Execute counts
 * rows older than the retention period and deletes them in batches. On a connection's first run
 * with nothing to delete, FindOutLegadoDate is tried first to find a starting point.
 */
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Util;
using System;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public class InputCleanerTaskImpl : AbstractTaskImpl, ITask
    {
        private IInputConnectionService _inputConnectionService;
        private ITaskRunnerService _taskRunnerService;

        private InputCleaningTaskVO _inputCleaningTask;
        /// <summary>
        /// One flag is shared by all connection schedules of this task.
        /// </summary>
        private bool _isRunning = false;

        public InputCleanerTaskImpl(InputCleaningTaskVO inputCleaningTask)
        {
            _inputCleaningTask = inputCleaningTask;
            _inputConnectionService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            _taskRunnerService = (ITaskRunnerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TaskRunnerService);
        }

        public void Schedule()
        {
            _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.InputCleaning, _inputCleaningTask, false);

            if (_inputCleaningTask.Active)
            {
                foreach (InputConnectionCleaningVO input in _inputCleaningTask.Connections)
                {
                    // A 24 interval repeats each connection's cleaning daily from its own
                    // StartTime.
                    ScheduleTask(input.StartTime.Hour, input.StartTime.Minute, 24,
                        () =>
                        {
                            _isRunning = true;

                            Execute(input);

                            // Clearing the flag after the first run limits the FindOutLegadoDate
                            // search to one run per connection. The config is persisted so that
                            // this survives restarts.
                            input.FirstExecution = false;

                            _inputCleaningTask.Updated = false;

                            _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.InputCleaning, _inputCleaningTask, false);

                            _isRunning = false;
                        }, _log,
                        _inputCleaningTask.Type.GetDescription()
                        );
                }
                _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Task {_inputCleaningTask.Id} agendada com sucesso");
            }
        }

        public void Execute(object config)
        {
            try
            {
                DataBaseInputServiceImpl service = new DataBaseInputServiceImpl();
                // The argument must be an InputConnectionCleaningVO, and the connection must be a
                // database connection. A failed cast ends up in the catch below.
                InputConnectionCleaningVO inputConnectionCleaning = (InputConnectionCleaningVO)config;
                var connectionData = _inputConnectionService.GetInputConnection((int)inputConnectionCleaning.ConnectionId);
                _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Iniciando a limpeza da conexão de entrada {inputConnectionCleaning.ConnectionId} - {connectionData.name}");
                service.ConnectionData = (DataBaseInputConnectionVO)connectionData;

                long total = service.GetTotalToExclude(inputConnectionCleaning.RetentionDays);

                _log.Debug($"{_inputCleaningTask.Type.GetDescription()} -Total de registros encontrados para exclusão: {total}");

                bool execute = total > 0;

                // The fallback search happens only when this is the first run and the count found
                // nothing.
                if (inputConnectionCleaning.FirstExecution && total == 0)
                {
                    _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Primeira execução da limpeza para conexão. Buscando data aproxímada para o legado.");
                    execute = FindOutLegadoDate(inputConnectionCleaning);
                }

                if (execute)
                {
                    DateTime beginTime = DateTime.Now;
                    long quantityDeleted = 0;

                    while (true)
                    {
                        _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Apagando registros da tabela");
                        // Each call removes at most 1000 rows, so a return below 1000 means no
                        // eligible rows remain.
                        long deleted = service.Delete(inputConnectionCleaning.RetentionDays, 1000);
                        quantityDeleted += deleted;
                        _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - {deleted} apagados com sucesso.");

                        if (deleted < 1000)
                        {
                            _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Todos os registros pacíveis de exclusão foram apagados.");
                            break;
                        }

                        // Compares elapsed time with Duration in hours. With Duration 2, the loop
                        // stops at the first full batch that finishes more than two hours after
                        // beginTime.
                        if (beginTime < DateTime.Now.AddHours(-inputConnectionCleaning.Duration))
                        {
                            _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Tempo limite atingido.");
                            break;
                        }

                        // Checked only after whole batches, so the limit can be overshot by less
                        // than one batch. With a limit of 2500, batches of 1000 stop at 3000.
                        if (quantityDeleted >= inputConnectionCleaning.LimitOfExclusion)
                        {
                            _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Quantidade limite de exclusões atingido.");
                            break;
                        }

                        // Waits one second between full batches.
                        Thread.Sleep(1000);
                    }
                }

                _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Final da execução da rotina de limpeza");
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the scheduled callback still clears
                // FirstExecution and saves the config.
                _log.DebugFormat("{0} - Erro durante o processo de limpeza: {1} - {2}", _inputCleaningTask.Type.GetDescription(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Uses its own service instance bound to the same connection data. Returns true only when
        /// FindExpiredRegister yields a positive id.
        /// </summary>
        private bool FindOutLegadoDate(InputConnectionCleaningVO inputConnection)
        {
            var connectionData = (DataBaseInputConnectionVO)_inputConnectionService.GetInputConnection((int)inputConnection.ConnectionId);
            DataBaseInputServiceImpl service = new DataBaseInputServiceImpl();
            service.ConnectionData = connectionData;

            long id = service.FindExpiredRegister(inputConnection.RetentionDays);

            if (id > 0)
            {
                _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Registro localizado. A limpeza começará apartir do registro de id {id}");
                // Sets that record's insert date to exactly RetentionDays before now, and Execute
                // then runs the delete loop.
                service.SetInsertDate(id, DateTime.Now.AddDays(-inputConnection.RetentionDays));
                return true;
            }
            else
            {
                _log.Debug($"{_inputCleaningTask.Type.GetDescription()} - Nenhum registro passível de exclusão localizado");

            }

            return false;
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an ITask
        /// reference.
        /// </summary>
        bool ITask.IsRunning()
        {
            return _isRunning;
        }

        public void Dispose()
        {
            StopSchedules();
        }
    }
}
