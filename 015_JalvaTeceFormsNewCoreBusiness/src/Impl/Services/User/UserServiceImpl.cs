/*
 * Service for UserVO records, with base-class persistence through the injected DAO plus a lookup
 * of a user by name forwarded to it. The DAO field is protected, so subclasses can issue their own
 * queries.
 */
using System.Web.Services;

using JalvaTec.eForms.New.Core.Business.Model.VO.User;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.User;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.User;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.Security;


namespace JalvaTec.eForms.New.Core.Business.Impl.Services.User
{
    public class UserServiceImpl : ServiceBase<UserVO>, IUserService
    {
        protected IUserDAO dao;

        public UserServiceImpl(IUserDAO userDao) : base(userDao)
        {
            dao = userDao;
        }

        /// <summary>
        /// The name is forwarded as given, so the DAO decides how names match.
        /// </summary>
        public UserVO FindByName(string name)
        {
            return dao.FindByName(name);
        }
    }
}
