using System.ServiceProcess;

namespace JalvaTec.License.Client.Service
{
    public static class Program
    {
        /// <summary> 
        /// The main entry point for the application.
        /// </summary>
        public static void Main()
        {
            // Run blocks until the service stops; it is meant to be called by the service control
            // manager, not from a console.
            ServiceBase.Run(new ServiceBase[] { new LicenseClientService() });
        }
    }
}
