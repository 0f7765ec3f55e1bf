/*
 * Sets up log4net once per process and then hands out named loggers. The first read of Instance
 * builds the singleton, whose constructor finds logger.xml beside this library's assembly and
 * picks an optional license config. It then reads the work folder from the registry, creates the
 * log folder, and has LogFileChangerService rewrite the appender paths and start log4net watching
 * the config. CurrentService must be set before that first read, because it chooses the license
 * file, registry key and folder name; changing it later does not redo that setup.
 */
using log4net;
using log4net.Config;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.DomainManager;

namespace JalvaTec.eForms.Utilities.Logger.Services
{
    public class LogFactoryService
    {
        private static LogFactoryService _instance;
        private LogIoService _ioService;
        private JalvaTec.eForms.Utilities.EventViewer.EventViewerService _eventService;
        private LogRegistryService _registry;
        private LogFileChangerService _fileChangerService;

        /// <summary>
        /// Every read takes the lock, so when threads race only one of them constructs the instance
        /// and all of them get the same object.
        /// </summary>
        public static LogFactoryService Instance
        {
            get
            {
                lock (_lockObject)
                {
                    if (_instance == null)
                        _instance = new LogFactoryService(
                        CurrentService,
                        new LogIoService(),
                        new JalvaTec.eForms.Utilities.EventViewer.EventViewerService(),
                        new LogRegistryService(),
                        new LogFileChangerService());
                }

                return _instance;
            }
        }

        /// <summary>
        /// Static and shared with the constructor, which overwrites it with its argument; the
        /// Instance getter passes this same value back in.
        /// </summary>
        public static CurrentServiceEnum CurrentService { get; set; } = CurrentServiceEnum.ConnectorService;

        private static object _lockObject = new object();

        /// <summary>
        /// Public, so each direct construction runs ChangeLogFile again and rewrites the config
        /// files again.
        /// </summary>
        public LogFactoryService(CurrentServiceEnum currentService, LogIoService ioService, EventViewerService eventViewer,
                                 LogRegistryService logRegistry, LogFileChangerService fileChangerService)
        {
            CurrentService = currentService;
            _ioService = ioService;
            _eventService = eventViewer;
            _registry = logRegistry;
            _fileChangerService = fileChangerService;
            ChangeLogFile();
        }

        private void ChangeLogFile()
        {
            string executingLocalPath = _ioService.ExecutingLocalPath();
            string loggerFilePath = executingLocalPath + "\\logger.xml";

            // Without logger.xml the method warns and stops, so no folder is created and no
            // log4net configuration happens here.
            if (!_ioService.FileExists(loggerFilePath))
            {
                if (loggerFilePath.NotEmptyNullOrWhiteSpace()) _eventService.WriteWarningOnEventViewer($"Não foi possível carregar o arquivo {loggerFilePath} pois o mesmo não existe.", "Logger");
                return;
            }

            string loggerLicenseFilePath = _fileChangerService.GetLicenseLogPath(CurrentService, executingLocalPath);

            // Services outside the four in GetLicenseLogPath get an empty path. An empty result
            // and a named file that is absent both end as empty, which ChangeAppenderFiles reads
            // as no license config.
            if (loggerLicenseFilePath.EmptyNullOrWhiteSpace() || !_ioService.FileExists(loggerLicenseFilePath))
            {
                if (loggerLicenseFilePath.NotEmptyNullOrWhiteSpace()) _eventService.WriteWarningOnEventViewer($"Não foi possível carregar o arquivo {loggerLicenseFilePath} pois o mesmo não existe.", "Logger");
                loggerLicenseFilePath = string.Empty;
            }

            string registryWorkFolder = _registry.GetWorkFolderPath(CurrentService);
            string newWorkFolderPath = _fileChangerService.BuildNewWorkFolderPath(CurrentService, registryWorkFolder);

            // The folder is created before the appenders are pointed at it.
            _ioService.CreateFolder(newWorkFolderPath);

            _fileChangerService.ChangeAppenderFiles(loggerFilePath, loggerLicenseFilePath, newWorkFolderPath);
        }

        public ILog GetLogger(string key)
        {
            // log4net returns the same logger object for the same name, so callers may fetch
            // loggers freely.
            return LogManager.GetLogger(key);
        }
    }
}
