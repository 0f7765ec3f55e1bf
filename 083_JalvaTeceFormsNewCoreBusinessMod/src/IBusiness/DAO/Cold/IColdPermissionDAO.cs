using System;
using System.Linq;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Cold
{
    /// <summary>
    /// Data access of ColdPermissionVO, as ColdPermissionDAOImpl (022) implements it.
    /// </summary>
    public interface IColdPermissionDAO : IDaoBase<ColdPermissionVO>
    {
        List<ColdPermissionVO> FindUserColdPermissions(long userId, long coldId);
    }
}
