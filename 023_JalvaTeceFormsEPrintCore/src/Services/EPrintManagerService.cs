/*
 * Starts the Forms service. It reads the configuration, starts the formulary change watcher on the
 * formulary folder, then starts the file-watcher thread. Any startup exception is reported to the
 * event viewer and the log and is not rethrown.
 */
using JalvaTec.eForms.Utilities.EventViewer;
using log4net;
using System;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class EPrintManagerService
    {
        public virtual ILog Log { get; set; }
        public virtual EventViewerService EventViewer { get; set; }
        public virtual ConfigService ConfigService { get; set; }
        public FormularyService FormularyChangeControl { get; set; }
        public FileWatcherService FileWatcher { get; set; }

        public EPrintManagerService()
        {
            // This is set before ConfigService and FileWatcherService are created, so their logger
            // initializers run with the service kind already chosen.
            LogFactoryService.CurrentService = CurrentServiceEnum.FormsService;
            Log = LogFactoryService.Instance.GetLogger(LogKeys.EPrintManagerService);
            EventViewer = new EventViewerService();
            ConfigService = new ConfigService();
            FormularyChangeControl = new FormularyService();
            FileWatcher = new FileWatcherService();
        }

        /// <summary>
        /// The formulary watcher starts before the file watcher thread. If the first step throws,
        /// the file watcher never starts and StartService still returns normally.
        /// </summary>
        public virtual void StartService()
        {
            try
            {
                string staticPrinterName = ConfigService.GetStaticPrinterName();
                EPrintConfig config = ConfigService.GetEPrintConfig(staticPrinterName);

                FormularyChangeControl.StartWatcher(config.FormularyFolder);
                FileWatcher.StartWatcher(config);
            }
            catch (Exception ex)
            {
                string fmtMsg = "Erro ao iniciar o Forms Service. Detalhes: " + ex.FormatExceptionMsg();
                EventViewer.WriteWarningOnEventViewer(fmtMsg, "Forms Server");
                Log.Error(fmtMsg);
            }
        }
    }
}
