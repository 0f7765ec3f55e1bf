/*
 * Declares the status and kind enums and the contract for cold update report records. Rows are
 * fetched by status; a cold connection description is looked up by cold id as a nullable tuple of
 * database, data source, user and a has-data flag, and that same tuple type is passed back to
 * update a row and to check columns. Status changes, inserts, cleanup given an int timeout and
 * building a new record from processor data complete the set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.ColdUpdateManager;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.Business.ColdUpdateReport
{
    /// <summary>
    /// Each member carries a Portuguese Description label; values are explicit 0 to 4.
    /// </summary>
    public enum ColdUpdateReportStatusEnum
    {
        [Description("Não processado")]
        NotProcessed = 0,
        [Description("Processado")]
        Processed = 1,
        [Description("Falha")]
        Error = 2,
        [Description("Não sincronizado cold")]
        NotSyncedCold = 3,
        [Description("Finalizado como não sincronizado cold")]
        NotSyncedColdFinish = 4,
    }

    /// <summary>
    /// Backed by short rather than int, so stored or cast values must fit in 16 bits.
    /// </summary>
    public enum ColdUpdateReportKindEnum : short
    {
        [Description("Forma de Entrada")]
        TypeEntry = 0,
        [Description("Data Sistema")]
        DhProcess = 1,
        [Description("Integração com ERP")]
        ErpIntegration = 2,
        [Description("Data de integração")]
        DhIntegration = 3
    }

    public interface IColdUpdateReportManagerService:IBusinessService
    {
        IEnumerable<ColdUpdateManagerReportVO> GetColdToUpdate(ColdUpdateReportStatusEnum status);
        (string DataBase, string DataSource, string User, bool HasData)? GetColdConnectionInfo(long coldId);

        bool UpdateColdInfoInTable((string DataBase, string DataSource, string User, bool HasData)? coldConnectionInfo, ColdUpdateManagerReportVO row);

        bool UpdateColdUpdateReportStatus(long processid, ColdUpdateReportStatusEnum status);

        bool CleanColdUpdateRecords(int _coldTimeoutNotInserted);

        bool ExistsColumnsColdUpdateRecords((string DataBase, string DataSource, string User, bool HasData)? coldConnectionInfo);

        void InsertColdUpdate(ColdUpdateManagerReportVO coldUpdate);

        /// <summary>
        /// The tuple parameter defaults to null, so callers without a current entry file may leave
        /// it out.
        /// </summary>
        ColdUpdateManagerReportVO CreateColdUpdateManagerReport(ProcessorVO processorDat,
            string entryType, bool isIntegration, ColdUpdateReportKindEnum kind, Tuple<TorrelioEntryJobVO, string, long?> currentFileTuple = null);
    }
}
