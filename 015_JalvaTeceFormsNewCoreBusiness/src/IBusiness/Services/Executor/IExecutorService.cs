using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Executor
{
    /// <summary>
    /// Executor Service, as ExecutorServiceImpl (015) implements it.
    /// </summary>
    public interface IExecutorService : IServiceBase<JobExecutorVO>
    {
    }
}
