/*
 * Carries the per-run dependencies shared by the update services: database connection, logger,
 * base directory, updater configuration, registry reader and the data center flag.
 */
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public sealed class UpdateExecutionContext
    {
        /// <summary>
        /// Values are stored as given, without checks. With private setters only this constructor
        /// assigns them, so a context stays fixed once created.
        /// </summary>
        public UpdateExecutionContext(
            ConnectionInfo connection,
            FileProcessLogger logger,
            string baseDirectory,
            JalvaTec.eForms.DanfeRtcUpdater.Core.UpdaterConfig config,
            RegistryConnectionReader registry,
            bool isDataCenter)
        {
            Connection = connection;
            Logger = logger;
            BaseDirectory = baseDirectory;
            Config = config;
            Registry = registry;
            IsDataCenter = isDataCenter;
        }

        public ConnectionInfo Connection { get; private set; }
        public FileProcessLogger Logger { get; private set; }
        public string BaseDirectory { get; private set; }
        public JalvaTec.eForms.DanfeRtcUpdater.Core.UpdaterConfig Config { get; private set; }
        public RegistryConnectionReader Registry { get; private set; }
        public bool IsDataCenter { get; private set; }
    }
}
