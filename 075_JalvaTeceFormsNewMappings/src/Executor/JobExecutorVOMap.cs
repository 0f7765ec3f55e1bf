/*
 * Maps the job-executor subclass of the TBTHREADJOB hierarchy, chosen when EVENT is 0, with its
 * TorrelioJobs loaded eagerly by THREADID.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.Mappings.Executor
{
    /// <summary>
    /// Mapeamento gerado por fluent do espelho JobExecutorVO
    /// </summary>
    public class JobExecutorVOMap : Abstract.AbstractSubclassMap<Domain.JobExecutorVO>
    {
        public JobExecutorVOMap()
        {
            DiscriminatorValue(0);

            // This key differs from the event subclass's EVENTEXECUTORID, so each executor kind
            // links to its jobs through its own column.
            HasMany(x => x.TorrelioJobs)
                .KeyColumn("THREADID")
                .Cascade.All()
                .Inverse()
                .Not.LazyLoad();
        }
    }
}
