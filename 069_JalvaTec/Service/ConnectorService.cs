using System.ServiceProcess;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.ConnectorService
{
    /// <summary>
    /// Windows service (mono-service on this machine) that starts and stops the Connector service (NFe/MDFe engine).
    /// </summary>
    public class ConnectorService : ServiceBase
    {
        public ConnectorService()
        {
            ServiceName = "JalvaTec.eForms.ConnectorService";
        }

        protected override void OnStart(string[] args)
        {
            // The database providers must be registered before Manager.Start opens the database.
            RegisterProviders.RegisterAllProviders();
            JalvaTec.Services.Manager.Manager.Start();
        }

        protected override void OnStop()
        {
            JalvaTec.Services.Manager.Manager.Stop();
        }

        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new ConnectorService() });
        }
    }
}
