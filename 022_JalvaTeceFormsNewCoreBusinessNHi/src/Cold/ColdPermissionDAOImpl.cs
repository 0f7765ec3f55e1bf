using System;
using System.Linq;
using NHibernate.Linq;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Cold;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Cold
{
    /// <summary>
    /// <para>Class: ColdPermissionDAOImpl</para>
    /// <para>Description: This class implements the specs defined by IColdPermissionDAO.</para>
    /// <para>Inherit: DaoBase</para>
    /// <para>Implement: IColdPermissionDAO.</para>
    /// </summary>
    public class ColdPermissionDAOImpl : DaoBase<ColdPermissionVO>, IColdPermissionDAO
    {
        /// <summary>
        /// Finds the user cold permissions.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="coldId">The cold id.</param>
        /// <returns></returns>
        public List<ColdPermissionVO> FindUserColdPermissions(long userId, long coldId)
        {
            try
            {
                // A user may hold several permission rows for the same storage connection, so all
                // of them are returned; an empty list means none were found.
                var result = CurrentSession.Query<ColdPermissionVO>().Where(s => s.UserId == userId && s.ColdConnectionId == coldId );
                return result.ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
