using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Cold
{
    /// <summary>
    /// Field permissions of a user on a Cold connection (TBCOLDPERMISSION), keyed by user, connection,
    /// field and whether the rule denies.
    /// </summary>
    public class ColdPermissionVOMap : AbstractMap<ColdPermissionVO>
    {
        public ColdPermissionVOMap()
        {
            Table("TBCOLDPERMISSION");
            CompositeId()
                .KeyProperty(x => x.UserId, "USERID")
                .KeyProperty(x => x.ColdConnectionId, "COLDCONNECTIONID")
                .KeyProperty(x => x.FieldName, "FIELDNAME")
                .KeyProperty(x => x.Denied, "DENIED");

            Map(x => x.Expression).Length(int.MaxValue).Nullable();
            Map(x => x.ProfileId).Nullable();
        }
    }
}
