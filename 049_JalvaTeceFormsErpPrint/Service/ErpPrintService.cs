using System.ServiceProcess;
using JalvaTec.eForms.ErpPrint.Manager;

namespace JalvaTec.eForms.ErpPrint.Service
{
    /// <summary>
    /// Windows service (mono-service on this machine) that starts and stops the ERP print process manager.
    /// </summary>
    public class ErpPrintService : ServiceBase
    {
        private ProcessManager _manager;

        public ErpPrintService()
        {
            ServiceName = "JalvaTec.eForms.ErpPrint";
        }

        protected override void OnStart(string[] args)
        {
            _manager = new ProcessManager();
            _manager.Start();
        }

        protected override void OnStop()
        {
            if (_manager != null)
                _manager.Stop();
        }

        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new ErpPrintService() });
        }
    }
}
