/*
 * Returns one user's permissions for one cold connection by forwarding to the injected
 * IColdPermissionDAO, the same instance passed to ServiceBase<ColdPermissionVO>.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Cold;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Cold;
using JalvaTec.eForms.New.Core.Services;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Cold
{
    public class ColdPermissionServiceImpl : ServiceBase<ColdPermissionVO>, IColdPermissionService
    {

        private IColdPermissionDAO dao;

        public ColdPermissionServiceImpl(IColdPermissionDAO coldPermissionDao)
            : base(coldPermissionDao)
        {
            this.dao = coldPermissionDao;
        }

        /// <summary>
        /// Both ids reach the DAO unchanged, and the DAO's list is returned as is, with no
        /// filtering or caching added here.
        /// </summary>
        public List<ColdPermissionVO> FindUserColdPermissions(long userId, long coldId) 
        { 
            return dao.FindUserColdPermissions(userId, coldId);
        }
    }
}
