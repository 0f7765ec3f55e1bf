/*
 * Declares the contract for connector instance records: add, update, remove by id, list all or
 * only new ones, single lookups by id, control id, thread job id, remoting port or service name, a
 * reverse lookup of the instance id from a log document id, and a check step.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.ConnectorInstance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.ConnectorInstance
{
    public interface IConnectorInstanceService : IBusinessService
    {
        void AddConnectorInstance(ConnectorInstanceVO instance);

        void UpdateConnectorInstance(ConnectorInstanceVO instance);

        void RemoveConnectorInstance(long id);

        List<ConnectorInstanceVO> FindAllConnectorInstances();

        List<ConnectorInstanceVO> FindAllNewConnectorInstances();

        ConnectorInstanceVO FindConnectorInstanceById(long id);

        /// <summary>
        /// versionDll defaults to the string "1.0", so callers that omit it look up against that
        /// version.
        /// </summary>
        ConnectorInstanceVO FindConnectorInstanceByControlId(long controlId, string versionDll = "1.0");

        ConnectorInstanceVO FindConnectorInstanceByThreadJobId(long threadJobId);

        ConnectorInstanceVO FindConnectorInstanceByRemotingPort(int port);

        ConnectorInstanceVO FindConnectorInstanceByServiceName(string serviceName);

        long FindConnectorInstanceIdByLogDocId(long logDocId);

        void CheckConnectorInstance(ConnectorInstanceVO instance);
    }
}
