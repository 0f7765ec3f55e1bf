/*
 * Maps a group's users as a many-to-many collection through the tbUserGroup join table.
 */
namespace JalvaTec.eForms.New.Mappings.User
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.User;
    using JalvaTec.eForms.New.Mappings.Abstract;

    public class UserGroupVOMap : AbstractSubclassMap<UserGroupVO>
    {
        public UserGroupVOMap()
        {
            // GroupId holds this group's id and UserId holds each member user's id.
            HasManyToMany(x => x.Users).Table("tbUserGroup").ChildKeyColumn("UserId").ParentKeyColumn("GroupId");
        }
    }
}
