/*
 * Service over TorrelioJobVO entities. It adds queries by JobExecutorVO or input connection id,
 * and lists of simple jobs, certificate strings and block print jobs. It also has an
 * event-executor check by job id and an update for one block print job.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Job
{
    /// <summary>
    /// Job Service, as JobServiceImpl (015) implements it.
    /// </summary>
    public interface IJobService : IServiceBase<TorrelioJobVO>
    {
        List<TorrelioJobVO> GetTorrelioJob(JobExecutorVO JobExecutor);
        List<SimpleJobVO> FindAllSimpleJobs();
        TorrelioJobVO FindTorrelioJobByInputConnectionId(long inputConnectionId);
        List<string> FindAllCertificates();
        bool JobHasEventExecutor(long jobId);
        List<BlockPrintJobVO> FindAllCTeBlockPrintJobs();
        void UpdateBlockPrintJob(BlockPrintJobVO job);
    }
}
