using System.Data;

namespace JalvaTec.NFe.Impression.Control.Interface
{
    /// <summary>
    /// Remoting contract of the ImpressionControl service ("tcp://host:port/ImpressionControl"),
    /// called by the Connector services (069 PrintControl, 015 PrintControlManager).
    /// </summary>
    public interface IImpressionControl
    {
        bool testConnection();

        DataTable getDocumentsPrinted(string serverName, string instanceServiceName);

        DataTable getDocumentsPrinted(string serverName, string instanceServiceName, bool sendRegister);

        void setLastEventProcessed(string serverName, string instanceServiceName, string lastExecDate, int _lastId);
    }
}
