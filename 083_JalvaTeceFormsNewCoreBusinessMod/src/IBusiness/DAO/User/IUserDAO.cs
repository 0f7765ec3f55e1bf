using System;
using System.Linq;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.User;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.User
{
    /// <summary>
    /// Data access of UserVO, as UserDAOImpl (022) implements it.
    /// </summary>
    public interface IUserDAO : IDaoBase<UserVO>
    {
        UserVO FindByName(string name);
    }
}
