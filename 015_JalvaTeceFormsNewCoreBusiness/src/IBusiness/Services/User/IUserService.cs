using JalvaTec.eForms.New.Core.Business.Model.VO.User;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.User
{
    /// <summary>
    /// User Service, as UserServiceImpl (015) implements it.
    /// </summary>
    public interface IUserService : IServiceBase<UserVO>
    {
        UserVO FindByName(string name);
    }
}
