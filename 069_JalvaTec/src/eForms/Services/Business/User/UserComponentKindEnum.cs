/*
 * Three kinds with implicit values: User 0, Group 1, Profile 2.
 */
namespace JalvaTec.eForms.Services.Business.User
{
    public enum UserComponentKindEnum
    {
        User,
        Group,
        Profile,
    }
}
