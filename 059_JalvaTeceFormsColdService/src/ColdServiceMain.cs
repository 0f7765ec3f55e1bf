/*
 * Runs a ColdManager inside a Windows service. OnStart first registers an app-domain-wide handler
 * for unhandled exceptions, then creates and starts the manager. The manager is kept in a field so
 * OnStop can stop it. The handler writes each unhandled exception's message to the event log as an
 * error and its stack trace as information.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
namespace JalvaTec.eForms.Cold.Service
{
    public class ColdServiceMain : ServiceBase
    {
        private IContainer components = null;

        public ColdServiceMain()
        {
            InitializeComponent();
        }

        JalvaTec.Services.Business.Cold.ColdManager _manager = null;

        protected override void OnStart(string[] args)
        {
            // Registered before the manager is created, so unhandled exceptions raised from then
            // on are logged.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            _manager = new JalvaTec.Services.Business.Cold.ColdManager();
            _manager.Start();
        }

        void  CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            EventLog log = new EventLog();
            log.Source = JalvaTec.Util.Manager.DomainManager.AddDomainToEventLog("JalvaTec eForms Cold Processor Service");
            // The cast sits inside the try because ExceptionObject need not be an Exception; any
            // failure while logging is swallowed so the handler never throws.
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                log.WriteEntry(ex.Message, EventLogEntryType.Error);
                log.WriteEntry(ex.StackTrace, EventLogEntryType.Information);
            }
            catch { }
        }

		protected override void OnStop()
        {
            // Still null if OnStart never ran or failed before assigning the manager.
            if (_manager != null)
                _manager.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ServiceName = "Cold Process Service";
        }

    }
}
