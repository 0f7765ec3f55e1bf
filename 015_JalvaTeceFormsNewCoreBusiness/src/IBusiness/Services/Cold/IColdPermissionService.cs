using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Cold
{
    /// <summary>
    /// Cold Permission Service, as ColdPermissionServiceImpl (015) implements it.
    /// </summary>
    public interface IColdPermissionService : IServiceBase<ColdPermissionVO>
    {
        List<ColdPermissionVO> FindUserColdPermissions(long userId, long coldId);
    }
}
