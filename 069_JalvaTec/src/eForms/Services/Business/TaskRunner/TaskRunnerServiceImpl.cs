/*
 * Reads and writes task runner configuration. Each method opens a new connection from the shared
 * provider, gets the task runner DAO, makes one call and disposes the connection when the using
 * block ends.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.Services.DAO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public class TaskRunnerServiceImpl : JalvaTec.Core.Service.IBusinessService, ITaskRunnerService
    {
        public List<TaskVO> GetAllTasks()
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                ITaskRunnerDAO dao = (ITaskRunnerDAO)prov.GetDAO(DAOConst.TaskRunnerDAO, conn);
                return dao.GetAllTasks();
            }
        }

        public T GetTaskByType<T>(TaskRunnerTypeEnum type)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                ITaskRunnerDAO dao = (ITaskRunnerDAO)prov.GetDAO(DAOConst.TaskRunnerDAO, conn);
                // TaskRunnerManager treats a null result as a task that has not been created yet.
                return dao.GetTaskByType<T>(type);
            }
        }

        /// <summary>
        /// updated defaults to true, and JobCleanerTaskImpl passes false when it saves its own
        /// config.
        /// </summary>
        public void UpdateConfig(TaskRunnerTypeEnum type, object config, bool updated = true)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                ITaskRunnerDAO dao = (ITaskRunnerDAO)prov.GetDAO(DAOConst.TaskRunnerDAO, conn);
                dao.UpdateConfig(type, config, updated);
            }
        }
    }
}
