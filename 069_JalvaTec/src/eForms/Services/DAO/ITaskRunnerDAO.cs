using System;
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.TaskRunner;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// The task runner's tasks and their configurations (TBSCHEDULEDTASKS), read and written per task type.
    /// </summary>
    public interface ITaskRunnerDAO : IDatabaseDAO
    {
        List<TaskVO> GetAllTasks();
        T GetTaskByType<T>(TaskRunnerTypeEnum type);
        void UpdateConfig(TaskRunnerTypeEnum type, Object config, bool updated = true);
    }
}
