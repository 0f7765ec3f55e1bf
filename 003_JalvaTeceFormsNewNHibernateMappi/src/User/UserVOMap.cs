using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.User;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.User
{
    /// <summary>
    /// The user a printer key belongs to (PrinterKeyVOMap references it), with its own columns only.
    /// </summary>
    public class UserVOMap : ClassMap<UserVO>
    {
        public UserVOMap()
        {
            Table("TBUSER");

            this.Id(x => x.Id).GeneratedBy.Native("TBUSER_SEQ");

            Map(x => x.Name).Length(50).Not.Nullable();

            Map(x => x.Kind).Not.Nullable();

            Map(x => x.IsMaster).Not.Nullable();

            this.Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
