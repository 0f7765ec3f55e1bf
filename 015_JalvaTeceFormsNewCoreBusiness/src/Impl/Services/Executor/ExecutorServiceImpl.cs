/*
 * Job executor records are handled entirely by ServiceBase's generic operations. The constructor
 * hands the DAO to the base and also keeps a typed reference to it.
 */
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Executor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Executor
{
    public class ExecutorServiceImpl : ServiceBase<JobExecutorVO>, IExecutorService
    {

        private IJobExecutorDAO dao;

        public ExecutorServiceImpl(IJobExecutorDAO jobExecutortDao)
            : base(jobExecutortDao)
        {
            dao = jobExecutortDao;
        }

    }
}
