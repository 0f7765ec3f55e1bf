/*
 * Contract for storing, finding and validating connector instances. ConnectorInstanceServiceImpl
 * implements it with one DAO call per method, each on a fresh connection.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.ConnectorInstance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.ConnectorInstance
{
    public interface IConnectorInstanceService : IBusinessService
    {
        void AddConnectorInstance(ConnectorInstanceVO instance);

        /// <summary>
        /// The implementation also refreshes the out-documents cache after a successful update.
        /// </summary>
        void UpdateConnectorInstance(ConnectorInstanceVO instance);

        void RemoveConnectorInstance(long id);

        List<ConnectorInstanceVO> FindAllConnectorInstances();

        List<ConnectorInstanceVO> FindAllNewConnectorInstances();

        ConnectorInstanceVO FindConnectorInstanceById(long id);

        /// <summary>
        /// There is no default for versionDll here, so callers going through this interface must
        /// always supply it.
        /// </summary>
        ConnectorInstanceVO FindConnectorInstanceByControlId(long controlId, string versionDll);

        ConnectorInstanceVO FindConnectorInstanceByThreadJobId(long threadJobId);

        long FindConnectorInstanceIdByLogDocId(long logDocId);

        ConnectorInstanceVO FindConnectorInstanceByRemotingPort(int port);

        ConnectorInstanceVO FindConnectorInstanceByServiceName(string serviceName);

        void CheckConnectorInstance(ConnectorInstanceVO instance);
    }
}
