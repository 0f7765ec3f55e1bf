/*
 * Maps EmailServerVO to TBEMAILSERVER, with native ids from TBEMAILSERVER_SEQ, a required name and
 * address of up to 50 characters each, required protocol and authentication, and an optional port
 * and SSL flag.
 */
#region

using System.Linq.Expressions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Mappings.Abstract;

#endregion

namespace JalvaTec.eForms.New.Mappings.Mail
{
    public class EmailServerVOMap : AbstractMap<EmailServerVO>
    {
        public EmailServerVOMap()
        {
            Table("TBEMAILSERVER");
            Id(x => x.Id).GeneratedBy.Native("TBEMAILSERVER_SEQ");
            Map(x => x.Name).Length(50).Not.Nullable();
            Map(x => x.Address).Length(50).Not.Nullable();
            Map(x => x.Port).Nullable();
            Map(x => x.EnableSsl).Nullable();
            Map(x => x.Protocol).Not.Nullable();
            Map(x => x.Authentication).Not.Nullable();
            
            //References
            References(x => x.DefaultB2BEmailBodySubject).Column("B2BBODYSUBJECTID").Cascade.None();
            // Both default body-subject links are optional because neither sets Not.Nullable, and
            // Cascade.None means the referenced rows must be saved by the caller.
            References(x => x.DefaultColdEmailBodySubject).Column("COLDBODYSUBJECTID").Cascade.None();
        }
    }
}
