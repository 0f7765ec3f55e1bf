/*
 * Looks up connector instance records by service name, control id, log document id or executor job
 * id. Each argument goes to the DAO that is also given to ServiceBase.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Instance;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Instance
{
    public class InstanceServiceImpl : ServiceBase<InstanceVO>, IInstanceService
    {
        private IInstanceDAO dao;
        public InstanceServiceImpl(IInstanceDAO instanceDao) : base(instanceDao)
        {
            dao = instanceDao;
        }
        public InstanceVO FindConnectorInstanceByServiceName(string serviceName)
        {
            return dao.FindConnectorInstanceByServiceName(serviceName);
        }

        public InstanceVO FindConnectorInstanceByControlId(long controlId)
        {
            return dao.FindConnectorInstanceByControlId(controlId);
        }

        public InstanceVO FindConnectorInstanceIdByLogDocId(long logDocID)
        {
            return dao.FindConnectorInstanceIdByLogDocId(logDocID);
        }

        public InstanceVO FindConnectorInstanceFromEventExecutorByJobId(long jobId)
        {
            return dao.FindConnectorInstanceFromEventExecutorByJobId(jobId);
        }

        /// <summary>
        /// Declared with new, so it hides rather than overrides the base GetById. Callers holding
        /// this class get the DAO result, while calls through a ServiceBase&lt;InstanceVO&gt;
        /// reference run the base version.
        /// </summary>
        public new InstanceVO GetById(long id)
        {
            return dao.GetById(id);
        }
    }
}
