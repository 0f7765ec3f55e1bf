/*
 * Gives the DocSearch code one shared logger built on its own log4net repository, so its settings
 * stay apart from any other log4net configuration in the process. Instance creates it lazily under
 * a lock and reads the work folder from DocSearchConfiguration at that moment. Dispose shuts that
 * repository down and clears the shared instance, so the next Instance call builds a fresh logger.
 * The logging methods pass messages to the log4net logger unchanged.
 */
using System;
using System.IO;
using JalvaTec.DocSearch.Domain.Configuration;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace JalvaTec.DocSearch.Domain.Util
{
    /// <summary>
    /// The DocSearch log: a rolling file DocSearch.log under "log" in the configured work folder.
    /// Dispose closes it, so the next Instance follows a newly loaded configuration.
    /// </summary>
    public class DocSearchLogFactory : IDisposable
    {
        private static readonly object Lock = new object();
        private static DocSearchLogFactory _instance;
        private readonly ILog _log;
        private readonly string _repositoryName;

        private DocSearchLogFactory()
        {
            // A new GUID gives each instance a repository name not used before. log4net refuses to
            // create a repository under an existing name, so a fixed name would fail when the
            // logger is rebuilt after Dispose.
            _repositoryName = "DocSearch-" + Guid.NewGuid().ToString("N");
            var repository = (Hierarchy)LogManager.CreateRepository(_repositoryName);
            string workFolder = DocSearchConfiguration.Instance.WorkFolder;
            // With no work folder no appender is added, so messages are accepted but written
            // nowhere.
            if (!string.IsNullOrEmpty(workFolder))
            {
                var layout = new PatternLayout("%date [%thread] %-5level - %message%newline");
                // log4net applies a layout's or appender's settings only when ActivateOptions runs
                // after they are set.
                layout.ActivateOptions();
                // Size rolling keeps the current file plus at most 10 backups of 10 MB each, so
                // the log takes about 110 MB at most.
                var appender = new RollingFileAppender
                {
                    File = Path.Combine(workFolder, "log", "DocSearch.log"),
                    AppendToFile = true,
                    RollingStyle = RollingFileAppender.RollingMode.Size,
                    MaxSizeRollBackups = 10,
                    MaximumFileSize = "10MB",
                    Layout = layout
                };
                appender.ActivateOptions();
                repository.Root.AddAppender(appender);
            }
            repository.Root.Level = log4net.Core.Level.Debug;
            repository.Configured = true;
            _log = LogManager.GetLogger(_repositoryName, "DocSearch");
        }

        public static DocSearchLogFactory Instance
        {
            get
            {
                lock (Lock)
                {
                    return _instance ?? (_instance = new DocSearchLogFactory());
                }
            }
        }

        public void Debug(object message) => _log.Debug(message);

        public void DebugFormat(string format, params object[] args) => _log.DebugFormat(format, args);

        public void Info(object message) => _log.Info(message);

        public void InfoFormat(string format, params object[] args) => _log.InfoFormat(format, args);

        public void Error(object message) => _log.Error(message);

        public void ErrorFormat(string format, params object[] args) => _log.ErrorFormat(format, args);

        public void Dispose()
        {
            lock (Lock)
            {
                LogManager.GetRepository(_repositoryName).Shutdown();
                // When an older instance is disposed after a newer one exists, the newer shared
                // instance stays in place.
                if (_instance == this)
                    _instance = null;
            }
        }
    }
}
