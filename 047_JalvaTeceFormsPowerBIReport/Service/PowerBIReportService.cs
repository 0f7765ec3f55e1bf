/*
 * Hosts PowerBIReportManager as a Windows service. Main hands a single instance to
 * ServiceBase.Run, OnStart creates and starts a new manager, and OnStop stops it.
 */
using System.ServiceProcess;
using JalvaTec.eForms.PowerBIReport.Manager;

namespace JalvaTec.eForms.PowerBIReport.Service
{
    /// <summary>
    /// Windows service (mono-service on this machine) that starts and stops the PowerBI report manager.
    /// </summary>
    public class PowerBIReportService : ServiceBase
    {
        private PowerBIReportManager _manager;

        public PowerBIReportService()
        {
            ServiceName = "JalvaTec.eForms.PowerBIReport";
        }

        protected override void OnStart(string[] args)
        {
            _manager = new PowerBIReportManager();
            _manager.Start();
        }

        protected override void OnStop()
        {
            // _manager is still null when the service stops before OnStart has assigned it.
            if (_manager != null)
                _manager.Stop();
        }

        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new PowerBIReportService() });
        }
    }
}
