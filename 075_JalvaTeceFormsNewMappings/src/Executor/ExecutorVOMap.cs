/*
 * Maps the executor base entity to TBTHREADJOB as a single-table hierarchy. The EVENT column picks
 * the subclass, ids come from TBTHREADJOB_SEQ, and both instance references load eagerly without
 * cascading.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

namespace JalvaTec.eForms.New.Mappings.Executor
{
    public class ExecutorVOMap : Abstract.AbstractMap<Domain.ExecutorVO>
    {
        public ExecutorVOMap()
        {
            Table("TBTHREADJOB");

            // AlwaysSelectWithValue adds the known EVENT values to queries on the root class. Rows
            // with any other value are not read.
            DiscriminateSubClassesOnColumn("EVENT")  
                .AlwaysSelectWithValue();

            Id(x => x.Id)
                .GeneratedBy.Native("TBTHREADJOB_SEQ");

            Map(x => x.Name)
                .Length(50)
                .Not.Nullable();

            Map(x => x.JobPriority)
                .Column("PRIORITY")
                .Not.Nullable();

            // IsEvent reads the same EVENT column as the discriminator. ReadOnly keeps NHibernate
            // from writing that column twice, so the subclass sets the stored value, not this
            // flag.
            Map(x => x.IsEvent)
                .CustomType<bool>()
                .Column("EVENT")
                .Nullable().ReadOnly();

            Map(x => x.VersionDll)
                .Column("VERSIONDLL");

            References(x => x.ConnectorInstance)
                .Column("INSTANCEID")
                .Cascade.None()
                .Not.LazyLoad();

            References(x => x.ColdInstance)
                .Column("COLDINSTANCEID")
                .Cascade.None()
                .Not.LazyLoad();
            // Entries share the Configuration cache region, and IncludeAll also caches lazy
            // properties.
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
