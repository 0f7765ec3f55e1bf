/*
 * Runs a LicenseClientManager as a Windows service. OnStart creates and starts the manager and
 * writes Application event log entries before and after, and OnStop stops the manager only if
 * OnStart got as far as creating it.
 */
using System.ServiceProcess;
using System.Diagnostics;
using JalvaTec.License.Client.Manager;

namespace JalvaTec.License.Client.Service
{
    internal class LicenseClientService : ServiceBase
    {
        /// <summary>
        /// Stays null until OnStart assigns it.
        /// </summary>
        private LicenseClientManager   _manager;
        private System.ComponentModel.IContainer components;

        public LicenseClientService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            WriteDebugEvent("Entrando no serviço de processamento.");

            _manager = new LicenseClientManager();
            _manager.Start();

            WriteDebugEvent("Serviço de processamento iniciado");
        }

        void WriteDebugEvent(string message)
        {
            // The existence check comes first because CreateEventSource throws if the source is
            // already registered.
            if (!EventLog.SourceExists("WelvaRen"))
            {
                EventLog.CreateEventSource("WelvaRen", "Application");
            }
            EventLog.WriteEntry("WelvaRen", message, EventLogEntryType.Information);
        }

        protected override void OnStop()
        {
            // Stop the Windows service.
            if (_manager != null)
            {
                _manager.Stop();
            }
        }

        void WriteErrorEvent(string message)
        {
            if (!EventLog.SourceExists("IxvoVio"))
            {
                EventLog.CreateEventSource("IxvoVio", "Application");
            }
            EventLog.WriteEntry("IxvoVio", message, EventLogEntryType.Error);
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal, not during
            // finalization, and ServiceBase then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        { 
            components = new System.ComponentModel.Container();
            // 
            // LicenseClientService
            //
            this.ServiceName = "LicenseClientService"; 
        }
        #endregion

    }
}
