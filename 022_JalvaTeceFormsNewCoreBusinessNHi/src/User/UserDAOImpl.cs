using System;
using System.Linq;

using NHibernate.Linq;

using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Exceptions;

using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.User;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.User;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.User
{
    public class UserDAOImpl : DaoBase<UserVO>, IUserDAO
    {
        public UserVO FindByName(string name)
        {
            try
            {
                // Only users whose Kind is User match, so a user with the same name and another
                // Kind is never returned.
                IQueryable<UserVO> iq = base.CurrentSession.Query<UserVO>()
                    .Where(s => s.Name == name)
                    .Where(s => s.Kind == UserKindEnum.User);

                // If several login users share the name, whichever row the database yields first
                // is returned; null when none.
                return iq.FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
