/*
 * Maps the event-executor subclass of the TBTHREADJOB hierarchy. Rows whose EVENT column holds 1
 * load as this type, and its TorrelioJobs collection loads eagerly through EVENTEXECUTORID.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Event;

namespace JalvaTec.eForms.New.Mappings.Executor
{
    /// <summary>
    /// Mapeamento gerado por fluent do espelho EventsExecutorVO
    /// </summary>
    public class EventsExecutorVOMap : Abstract.AbstractSubclassMap<Domain.EventsExecutorVO>
    {
        public EventsExecutorVOMap()
        {
            DiscriminatorValue(1);

            // Inverse leaves EVENTEXECUTORID to be written from the job side. Cascade All still
            // saves and deletes jobs along with this executor.
            HasMany(x => x.TorrelioJobs)
                .KeyColumn("EVENTEXECUTORID")
                .Cascade.All()
                .Inverse()
                .Not.LazyLoad();
        }
    }
}
