/*
 * Maps service instances to TBINSTANCE, with a required name, remoting port and service name, and
 * loads their job and event executors eagerly. Both collections key on INSTANCEID, the same column
 * the executor map uses for ConnectorInstance.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Instance;

namespace JalvaTec.eForms.New.Mappings.Instance
{
    public class InstanceVOMap : Abstract.AbstractMap<Domain.InstanceVO>
    {
        public InstanceVOMap()
        {
            Table("TBINSTANCE");

            Id(x => x.Id)
                .GeneratedBy.Native("TBINSTANCE_SEQ");

            Map(x => x.Name)
                .Length(50)
                .Not.Nullable();

            Map(x => x.RemotingPort)
                .Not.Nullable();

            Map(x => x.Registered);

            Map(x => x.ServiceName)
                .Length(50)
                .Not.Nullable();

            Map(x => x.ControlId);

            Map(x => x.MonitorWS);

            Map(x => x.VersionDll)
               .Column("VERSIONDLL");

            // Inverse leaves INSTANCEID to the executor's ConnectorInstance reference. Cascade All
            // saves, updates and deletes executors together with the instance.
            HasMany(x => x.JobExecutors)
                .KeyColumn("INSTANCEID")
                .Cascade.All()
                .Inverse()
                .Not.LazyLoad();

            // This uses the same key as JobExecutors because both executor kinds live in
            // TBTHREADJOB.
            HasMany(x => x.EventExecutors)
                .KeyColumn("INSTANCEID")
                .Cascade.All()
                .Inverse()
                .Not.LazyLoad();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
