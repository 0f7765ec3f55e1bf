/*
 * Looks up the job executors of an instance and leaves out event executors, those with IsEvent set
 * to true. One method matches on the cold instance and the other on the connector instance. The
 * class has no access modifier, so it is internal to its assembly.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Executor;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Executor
{
    class JobExecutorDAOImpl : DaoBase<JobExecutorVO>, IJobExecutorDAO
    {
        public IList<JobExecutorVO> FindJobExecutorsByColdInstanceId(long instanceId)
        {
            try
            {
                // Matches on ColdInstance.Id, while the method below matches on
                // ConnectorInstance.Id. Both return an empty list when nothing qualifies.
                var result = from o in CurrentSession.Query<JobExecutorVO>()
                             where o.IsEvent == false
                             && o.ColdInstance.Id == instanceId
                             select o;
                return result.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IList<JobExecutorVO> FindJobExecutorsByInstanceId(long instanceId)
        {
            try
            {
                var result = from o in CurrentSession.Query<JobExecutorVO>()
                             where o.IsEvent == false
                             && o.ConnectorInstance.Id == instanceId
                             select o;
                return result.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
