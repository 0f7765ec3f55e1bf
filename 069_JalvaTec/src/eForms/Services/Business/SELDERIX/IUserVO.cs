/*
 * Declares a name and password pair, plus a user status whose default value, 0, is Inactive.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public interface IUserVO
    {
        string Name {get;set;}
        string Password {get;set;}
    }

    public enum UserStatusEnum
    {
        Inactive,
        WaitingConfirmation,
        Active
    }
}
