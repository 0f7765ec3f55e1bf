/*
 * Declares an ExportType choice and the contract for exporting database configuration, send
 * processes and logs, each export reporting to an IProgressBarObserver.
 */
using JalvaTec.Core.Service;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.ExportDatabaseConfig
{
    public enum ExportType
    {
        /// <summary>
        /// Explicit values 0 to 2 keep each choice's number fixed.
        /// </summary>
        OnlyConfig = 0,
        ConfigAndProcess = 1,
        ConfigAndLogs = 2
    }

    public interface IExportDatabaseConfigService : IBusinessService
    {
        int GetTotalRegistersToExport(ExportDatabaseConfigVO config);
        void ExportConfig(ExportDatabaseConfigVO config, IProgressBarObserver prgBar);
        void ExportSendProcess(ExportDatabaseConfigVO config, IProgressBarObserver prgBar);
        void ExportLogs(ExportDatabaseConfigVO config, IProgressBarObserver prgBar);
        void RemoveTableToExport(ExportDatabaseConfigVO config);
    }
}
