/*
 * Applies pending cache-update events to the in-memory caches on a schedule. Execute reads all
 * events once from the event service, then walks each EntityKindEnum value and hands the events of
 * that kind to one of three handlers: entry jobs, DFe instances or out jobs; events of any other
 * kind are left untouched. The two job handlers work event by event, reloading the job for
 * creations and updates and removing it for deletions and disables. The DFe handler reloads each
 * distinct instance once. Schedule persists the task config and, when the task is active,
 * registers Execute to repeat at the configured interval, with _isRunning reporting whether a run
 * is in progress.
 */
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO.Cache;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public class CacheUpdateTaskImpl : AbstractTaskImpl, ITask
    {
        private ITaskRunnerService _taskRunnerService;

        private CacheUpdateTaskVO _task;
        private ICacheUpdateEventService _cacheUpdateEventService;
        private ITorrelioJobService _jobService;
        private IDFeInstanceService _dfeInstanceService;
        private IDFeConfigService _dfeConfigService;

        /// <summary>
        /// Set to true only around each scheduled call to Execute and read by IsRunning.
        /// </summary>
        private bool _isRunning = false;

        public CacheUpdateTaskImpl(CacheUpdateTaskVO task)
        {
            _task = task;
            _taskRunnerService = (ITaskRunnerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TaskRunnerService);
            _cacheUpdateEventService = (ICacheUpdateEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.CacheUpdateEventService);
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _dfeInstanceService = (IDFeInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeInstanceService);
            _dfeConfigService = (IDFeConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeConfigService);
        }

        /// <summary>
        /// Stops the schedules registered through ScheduleTask in the base class.
        /// </summary>
        public void Dispose()
        {
            StopSchedules();
        }

        public void Execute(object config)
        {
            _log.Debug($"{_task.Type.GetDescription()} - Iniciando execução da tarefa...");

            try
            {
                // Events are loaded once per run, and each handler gets its own filtered copy.
                // Events whose kind has no case below are never deleted by this task.
                var cacheData = _cacheUpdateEventService.GetAll();
                _log.Debug($"{_task.Type.GetDescription()} - Foram encontradas {cacheData.Count} atualizações pendentes...");

                // Enum.GetValues returns the kinds ordered by their underlying values, so that
                // order decides which handler runs first.
                foreach (EntityKindEnum item in Enum.GetValues(typeof(EntityKindEnum)))
                {
                    switch (item)
                    {
                        case EntityKindEnum.EntryJob:

                            ProcessEntryJobChantes(cacheData.Where(x => x.EntityKind == EntityKindEnum.EntryJob).ToList());

                            break;

                        case EntityKindEnum.DFe:

                            ProcessDFeChanges(cacheData.Where(x => x.EntityKind == EntityKindEnum.DFe).ToList());

                            break;

                        case EntityKindEnum.OutJob:

                            ProcessOutJobChantes(cacheData.Where(x => x.EntityKind == EntityKindEnum.OutJob).ToList());

                            break;
                        default:

                            continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures that escape a handler reach this catch, such as GetAll or an event
                // Delete throwing. In that case the remaining kinds are skipped until the next
                // run.
                _log.Debug($"{_task.Type.GetDescription()} - Erro ao executar a tarefa de atualização de cache. Detalhes: {ex.Message}");
                _log.Debug(ex.StackTrace);
            }

            // Logged whether or not the catch above ran.
            _log.Debug($"{_task.Type.GetDescription()} - Tarefa finalizada com sucesso");
        }

        /// <summary>
        /// The try/catch sits inside the loop, so one failing event does not stop the others.
        /// </summary>
        private void ProcessEntryJobChantes(List<CacheUpdateEventVO> updEventList)
        {
            foreach (CacheUpdateEventVO item in updEventList)
            {
                try
                {
                    switch (item.OperationKind)
                    {
                        case OperationKindEnum.Created:
                        case OperationKindEnum.Updated:

                            var jobVO = _jobService.FindTorrelioEntryJobByCode((int)item.EntityId);

                            if (jobVO == null)
                            {
                                _log.Debug($"{_task.Type.GetDescription()} - Job id {item.EntityId} não localizado. Atualização não será realizada.");
                                break;
                            }

                            // The lifted comparisons are false when EntryExecutor is null, so a
                            // job without an executor, or with an id or instance id of 0 or less,
                            // goes to the else branch and is not cached.
                            if (jobVO?.EntryExecutor?.id > 0 &&
                                jobVO?.EntryExecutor?.EntryInstanceId > 0)
                            {
                                _log.Debug(string.Format("{0} - Atualizando job {1} no executor: {2}, instância: {3}",
                                    _task.Type.GetDescription(), jobVO.jobName,
                                    jobVO.EntryExecutor.name,
                                    jobVO.EntryExecutor.EntryInstanceId));

                                EntryCacheUpdater.UpdateJob(jobVO, jobVO.EntryExecutor.id, jobVO.EntryExecutor.EntryInstanceId);

                                _log.Debug($"{_task.Type.GetDescription()} - Operação realizada com sucesso.");
                            }
                            else
                            {
                                _log.Debug(string.Format("{0} - Não foi possível atualizar o job de Id {1}. O job é inválido ou não está vinculado à um executor/instância",
                                      _task.Type.GetDescription(), jobVO?.id));
                            }

                            break;

                        case OperationKindEnum.Deleted:
                        case OperationKindEnum.Disabled:
                            // The instance stored on the event is preferred. Without one, the
                            // instance currently held by EntryCacheManager is used, but only if
                            // its Id is positive.
                            if (item.InstanceId != null)
                            {
                                _log.Debug(string.Format("{0} - Removendo job de id {1} da instância: {2}", _task.Type.GetDescription(), item.EntityId, item.InstanceId));

                                EntryCacheUpdater.RemoveJob(item.EntityId, item.InstanceId.Value);

                                _log.Debug($"{_task.Type.GetDescription()} - Operação realizada com sucesso.");
                            }
                            else
                            {
                                long instanceId = EntryCacheManager.Instance.EntryInstance.Id;

                                if (instanceId > 0)
                                {
                                    _log.Debug(string.Format("{0} - Removendo job de id {1} da instância: {2}", _task.Type.GetDescription(), item.EntityId, instanceId));
                                    EntryCacheUpdater.RemoveJob(item.EntityId, instanceId);
                                    _log.Debug($"{_task.Type.GetDescription()} - Operação realizada com sucesso.");
                                }
                                else
                                    _log.Debug(string.Format("{0} - Não foi possível remover o job de Id {1} do cache. A instância não foi encontrada.", _task.Type.GetDescription(), item.EntityId));
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    _log.Debug($"{_task.Type.GetDescription()} - Erro ao atualizar o cache. Ex: {ex.Message}");
                    _log.Debug(ex.StackTrace);
                }

                // Runs after the try/catch, so the event is consumed even when the job was not
                // found, was invalid or raised an exception. Failed events are therefore not
                // retried.
                _cacheUpdateEventService.Delete(item.Id);
            }
        }

        /// <summary>
        /// Mirrors ProcessEntryJobChantes for out jobs, with the per-event try/catch and the same
        /// deletion of each event after it is handled.
        /// </summary>
        private void ProcessOutJobChantes(List<CacheUpdateEventVO> updEventList)
        {
            foreach (CacheUpdateEventVO item in updEventList)
            {
                try
                {
                    switch (item.OperationKind)
                    {
                        case OperationKindEnum.Created:
                        case OperationKindEnum.Updated:

                            var jobVO = _jobService.FindTorrelioJobByCode((int)item.EntityId);

                            if (jobVO == null)
                            {
                                _log.Debug($"{_task.Type.GetDescription()} - Job id {item.EntityId} não localizado. Atualização não será realizada.");
                                break;
                            }

                            // Same rule as for entry jobs, applied to ThreadTORRELIOJob and its
                            // ConnectorInstanceId.
                            if (jobVO?.ThreadTORRELIOJob?.id > 0 &&
                                jobVO?.ThreadTORRELIOJob?.ConnectorInstanceId > 0)
                            {
                                _log.Debug(string.Format("{0} - Atualizando job {1} no executor: {2}, instância: {3}",
                                    _task.Type.GetDescription(), jobVO.jobName,
                                    jobVO.ThreadTORRELIOJob.name,
                                    jobVO.ThreadTORRELIOJob.ConnectorInstanceId));

                                // Unlike the entry cache, the out cache updater receives only the
                                // job, not the executor and instance ids.
                                OutCacheUpdater.UpdateJob(jobVO);

                                _log.Debug($"{_task.Type.GetDescription()} - Operação realizada com sucesso.");
                            }
                            else
                            {
                                _log.Debug(string.Format("{0} - Não foi possível atualizar o job de Id {1}. O job é inválido ou não está vinculado à um executor/instância",
                                      _task.Type.GetDescription(), jobVO?.id));
                            }

                            break;

                        case OperationKindEnum.Deleted:
                        case OperationKindEnum.Disabled:
                            // A missing instance is replaced by 0 on the event object so that
                            // .Value below cannot throw. The removal is therefore still attempted,
                            // rather than skipped as in the entry handler.
                            if (item.InstanceId == null)
                                item.InstanceId = 0;

                            _log.Debug(string.Format("{0} - Removendo job de id {1} do cache.", _task.Type.GetDescription(), item.EntityId));

                            OutCacheUpdater.RemoveJob(item.EntityId, item.InstanceId.Value);

                            _log.Debug($"{_task.Type.GetDescription()} - Operação realizada com sucesso.");

                            break;
                    }
                }
                catch (Exception ex)
                {
                    _log.Debug($"{_task.Type.GetDescription()} - Erro ao atualizar o cache. Ex: {ex.Message}");
                    _log.Debug(ex.StackTrace);
                }

                // Consumed unconditionally, as in the entry handler.
                _cacheUpdateEventService.Delete(item.Id);
            }
        }

        /// <summary>
        /// Refreshes whole DFe instances instead of handling single events. For example, events
        /// with instance ids 5, 5, 7 and null reload instances 5 and 7 once each, and all four
        /// events are then deleted.
        /// </summary>
        private void ProcessDFeChanges(List<CacheUpdateEventVO> updEventList)
        {
            // One try covers the whole loop, so an exception stops the remaining instances from
            // being refreshed for this run.
            try
            {
                foreach (var item in updEventList.Where(x => x.InstanceId != null).Select(x => x.InstanceId).Distinct())
                {
                    var dfeVO = _dfeInstanceService.FindDFeInstanceById(item.Value);

                    if (dfeVO != null)
                    {
                        _log.Debug($"{_task.Type.GetDescription()} - Atualizando instância de DFe de id: {item}");
                        // The instance's configurations are loaded separately and attached before
                        // the object is pushed to the cache.
                        dfeVO.DFeConfigurations = _dfeConfigService.GetDFeConfigsFromDFeInstance(item.Value, false);
                        DFeCacheUpdater.UpdateDFeInstance(dfeVO);
                        _log.Debug($"{_task.Type.GetDescription()} - Operação realizada com sucesso.");
                    }
                    else
                    {
                        _log.Debug($"{_task.Type.GetDescription()} - Instância dfe de id {item} não localizada.");
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Debug($"{_task.Type.GetDescription()} - Erro ao atualizar o cache. Ex: {ex.Message}");
                _log.Debug(ex.StackTrace);
            }

            // Every event passed in is deleted, including those with a null InstanceId and those
            // whose refresh failed or was never reached.
            updEventList.ForEach((x) => _cacheUpdateEventService.Delete(x.Id));
        }

        /// <summary>
        /// Clears the Updated flag and persists the config before scheduling, whether or not the
        /// task is active.
        /// </summary>
        public void Schedule()
        {
            _task.Updated = false;
            _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.CacheUpdate, _task, false);

            if (_task.Active)
            {
                // Starts at the current hour and minute. The interval setting is divided by 3600
                // as a double, so sub-hour values survive: 1800 gives 0.5 rather than the 0 that
                // integer division would give.
                ScheduleTask(DateTime.Now.Hour, DateTime.Now.Minute, GeneralSettings.Instance.GeneralSettingsConfig.CacheUpdateInterval / 3600D,
                    () =>
              {
                  _isRunning = true;
                  Execute(_task);
                  _isRunning = false;

              }, _log, _task.Type.GetDescription());

                _log.Debug($"{_task.Type.GetDescription()} - Task {_task.Id} agendada com sucesso");
            }
        }

        public bool IsRunning()
        {
            return _isRunning;
        }
    }
}
