using System.ServiceProcess;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;

namespace JalvaTec.eForms.New.Connector.Service
{
    /// <summary>
    /// Windows service (mono-service on this machine) that starts and stops the New Connector instance.
    /// </summary>
    public class ConnectorService : ServiceBase
    {
        public ConnectorService()
        {
            ServiceName = "JalvaTec.eForms.Connector.Services";
        }

        protected override void OnStart(string[] args)
        {
            InstanceManager.Start();
        }

        protected override void OnStop()
        {
            InstanceManager.Stop();
        }

        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new ConnectorService() });
        }
    }
}
