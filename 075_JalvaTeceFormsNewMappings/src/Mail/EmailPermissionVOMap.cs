/*
 * Maps EmailPermissionVO to TBEMAILPERMISSION, keyed by the pair of email account and user, with a
 * required Denied flag and read-write caching in the Configuration region.
 */
#region

using System.Linq.Expressions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Mappings.Abstract;

#endregion

namespace JalvaTec.eForms.New.Mappings.Mail
{
    public class EmailPermissionVOMap : AbstractMap<EmailPermissionVO>
    {
        public EmailPermissionVOMap()
        {
            Table("TBEMAILPERMISSION");
            CompositeId()
                .KeyReference(x => x.EmailAccount, "EMAILACCOUNTID")
                .KeyReference(x => x.User, "USERID");

            Map(x => x.Denied).Not.Nullable();

            // These references reuse the key columns, so they are read-only and only the composite
            // key writes EMAILACCOUNTID and USERID.
            References(x => x.EmailAccount).Column("EMAILACCOUNTID").Cascade.None().ReadOnly();
            References(x => x.User).Column("USERID").Cascade.None().ReadOnly();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
