using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.ConnectorInstance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IConnectorInstanceDAO : IDatabaseDAO
    {
        void AddConnectorInstance(ConnectorInstanceVO instance);

        void UpdateConnectorInstance(ConnectorInstanceVO instance);

        void RemoveConnectorInstance(long id);

        /// <summary>
        /// The listing is filtered by a dll version string, unlike the single-instance lookups.
        /// </summary>
        List<ConnectorInstanceVO> FindAllConnectorInstances(string dllVersion);

        ConnectorInstanceVO FindConnectorInstanceById(long id);

        /// <summary>
        /// versionDll defaults to "1.0". That default is compiled into every call site that omits
        /// it.
        /// </summary>
        ConnectorInstanceVO FindConnectorInstanceByControlId(long controlId, string versionDll = "1.0");

        ConnectorInstanceVO FindConnectorInstanceByThreadJobId(long threadJobId);

        ConnectorInstanceVO FindConnectorInstanceByRemotingPort(int port);

        ConnectorInstanceVO FindConnectorInstanceByServiceName(string serviceName);

        /// <summary>
        /// Method to find Instance Id from LogDocument table.
        /// </summary>
        /// <param name="logDocId">LogDocument Id.</param>
        /// <returns>Value of ConnectorInstanceId, if the value for ConnectorInstanceId was not found, returns -1.</returns>
        long FindConnectorInstanceIdByLogDocId(long logDocId);
    }
}
