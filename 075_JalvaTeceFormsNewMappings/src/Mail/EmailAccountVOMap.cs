/*
 * Maps EmailAccountVO to TBEMAILACCOUNT, with native ids from TBEMAILACCOUNT_SEQ, a required
 * address of up to 100 characters and optional 50-character display name, domain, user name and
 * password columns.
 */
#region

using System.Linq.Expressions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Mappings.Abstract;

#endregion

namespace JalvaTec.eForms.New.Mappings.Mail
{
    public class EmailAccountVOMap : AbstractMap<EmailAccountVO>
    {
        public EmailAccountVOMap()
        {           
            Table("TBEMAILACCOUNT");
            Id(x => x.Id).GeneratedBy.Native("TBEMAILACCOUNT_SEQ");
            Map(x => x.Email).Length(100).Not.Nullable();
            Map(x => x.DisplayName).Length(50).Nullable();
            Map(x => x.Domain).Length(50).Nullable();
            Map(x => x.UserName).Length(50).Nullable();
            Map(x => x.Password).Length(50).Nullable();
            // Cascade.None means the server must already be persisted, because saving an account
            // only writes SERVERID, which cannot be null.
            References(x => x.Server).Column("SERVERID").Cascade.None().Not.Nullable();
            References(x => x.BodySubject).Column("BODYSUBJECTID").Cascade.None().Nullable();
        }
    }
}
