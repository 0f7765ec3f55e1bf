/*
 * Declares the InstanceVO lookups beyond IDaoBase: by service name, by control id, by log document
 * id, and by job id through the event executor.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Instance
{
    /// <summary>
    /// InstanceDAO, as InstanceDAOImpl (022) implements it.
    /// </summary>
    public interface IInstanceDAO : IDaoBase<InstanceVO>
    {
        InstanceVO FindConnectorInstanceByServiceName(string serviceName);
        InstanceVO FindConnectorInstanceByControlId(long controlId );
        InstanceVO FindConnectorInstanceIdByLogDocId(long logDocID);
        InstanceVO FindConnectorInstanceFromEventExecutorByJobId(long jobId);
        /// <summary>
        /// Redeclares IDaoBase's GetById(long) with the same signature, so one public implementing
        /// method serves both.
        /// </summary>
        InstanceVO GetById(long id);
    }
}
