/*
 * Declares two JobExecutorVO list queries beyond IDaoBase, each taking an instance id. One is for
 * a cold instance and one for an instance as a whole.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.DAO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Executor
{
    /// <summary>
    /// Data access of JobExecutorVO, as JobExecutorDAOImpl (022) implements it.
    /// </summary>
    public interface IJobExecutorDAO : IDaoBase<JobExecutorVO>
    {
        IList<JobExecutorVO> FindJobExecutorsByColdInstanceId(long instanceId);
        IList<JobExecutorVO> FindJobExecutorsByInstanceId(long instanceId);
    }
}
