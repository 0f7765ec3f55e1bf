using System.ServiceProcess;

namespace JalvaTec.eForms.Cold.Service
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new ColdServiceMain() 
			};
            // Blocks until every listed service stops, dispatching start and stop requests from
            // the service control manager.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
