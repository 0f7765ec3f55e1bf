/*
 * Declares a task that reports whether it is running, schedules itself, executes with an untyped
 * config and disposes. It also declares a runner that fetches tasks by type, lists them all and
 * updates a type's config.
 */
using JalvaTec.eForms.VO.TaskRunner;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public interface ITask
    {
        bool IsRunning();

        void Schedule();

        void Execute(object config);
        void Dispose();
    }

    public interface ITaskRunnerService
    {
        T GetTaskByType<T>(TaskRunnerTypeEnum type);

        List<TaskVO> GetAllTasks();

        void UpdateConfig(TaskRunnerTypeEnum type, object config, bool updated = true);
    }

   
}
