/*
 * Service over InstanceVO entities. It adds single-result lookups by service name, control id, log
 * document id, job id and plain id. Each lookup returns one InstanceVO, never a list.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Instance
{
    /// <summary>
    /// Instance Service, as InstanceServiceImpl (015) implements it.
    /// </summary>
    public interface IInstanceService : IServiceBase<InstanceVO>
    {
        InstanceVO FindConnectorInstanceByServiceName(string serviceName);
        InstanceVO FindConnectorInstanceByControlId(long controlId);
        InstanceVO FindConnectorInstanceIdByLogDocId(long logDocID);
        InstanceVO FindConnectorInstanceFromEventExecutorByJobId(long jobId);
        InstanceVO GetById(long id);
    }
}
