using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process
{
    /// <summary>
    /// Process Batches Service, as ProcessBatchesServiceImpl (015) implements it.
    /// </summary>
    public interface IProcessBatchesService : IServiceBase<ProcessBatchesVO>
    {
        List<ProcessVO> GetProcessByLot(long lotId);
    }
}
