/*
 * Maps monitor permissions to TBMONITORPERMISSION. Each row is identified by the user, the job and
 * the Denied flag together.
 */
namespace JalvaTec.eForms.New.Mappings.User
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.User;
    using JalvaTec.eForms.New.Mappings.Abstract;

    public class MonitorPermissionVOMap : AbstractMap<MonitorPermissionVO>
    {
        public MonitorPermissionVOMap()
        {
            Table("TBMONITORPERMISSION");
            // NHibernate requires classes with a composite id to override Equals and GetHashCode
            // over all the key parts.
            this.CompositeId().KeyReference(x => x.User, "USERID")
                                .KeyReference(x => x.Job, "NDDJOBID")
                                .KeyProperty(x => x.Denied);
            // These lines repeat the key columns, so ReadOnly keeps NHibernate from writing
            // USERID, NDDJOBID and Denied a second time; the values are written only through the
            // composite id.
            Map(x => x.Denied).Not.Nullable().ReadOnly();
            References(x => x.User).Column("USERID").LazyLoad().Cascade.None().Not.Nullable().ReadOnly();
            References(x => x.Job).Column("NDDJOBID").LazyLoad().Cascade.None().Not.Nullable().ReadOnly();
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
