/*
 * Maps users to TBUSER, with an optional department, an optional master user and the collection of
 * records that point back to the user through MASTERID, all cached in the Configuration region.
 */
namespace JalvaTec.eForms.New.Mappings.User
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.User;
    using JalvaTec.eForms.New.Mappings.Abstract;

    internal class UserVOMap : AbstractMap<UserVO>
    {
        public UserVOMap()
        {
            Table("TBUSER");
            Id(x => x.Id).GeneratedBy.Native("TBUSER_SEQ");
            Map(x => x.Name).Length(50).Not.Nullable();
            Map(x => x.Password).Length(100).Nullable();
            Map(x => x.Kind).Not.Nullable();
            Map(x => x.IsAdmin).Nullable();
            Map(x => x.IsMaster).Not.Nullable();
            Map(x => x.ChangePassword).Column("CHANGEPWD").Nullable();
            Map(x => x.TabMonitor).Nullable();
            Map(x => x.EntryOperationKind).Not.Nullable();
            Map(x => x.ConfigXml).Nullable();
            References(x => x.Department).Column("DEPARTMENTID").Cascade.None().Nullable();
            References(x => x.Master).Column("MASTERID").Cascade.None().Nullable();
            // Inverse makes the other side own MASTERID, so a child joins this collection in the
            // database only when its own master reference is set. Cascade.All carries saves and
            // deletes from this user to every item in MasterChilds.
            HasMany(x => x.MasterChilds).KeyColumn("MASTERID").Inverse().Cascade.All();
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
