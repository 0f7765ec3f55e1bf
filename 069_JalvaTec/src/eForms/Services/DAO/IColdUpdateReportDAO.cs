/*
 * Internal data-access contract for cold update reports. It reads rows by status, resolves a cold
 * id to its table and connection details, writes row data into a named table, updates report
 * status, inserts records, cleans records using a timeout value, and checks that the needed
 * columns exist.
 */
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.VO.ColdUpdateManager;

namespace JalvaTec.eForms.Services.DAO
{
    internal interface IColdUpdateReportDAO: IDatabaseDAO
    {
        IEnumerable<ColdUpdateManagerReportVO> GetColdToUpdate(ColdUpdateReportStatusEnum status);
        (string TableName, string DatabaseConnection, string ProviderKind, bool result)? GetColdConnectionInfo(long coldId);
        bool UpdateColdInfoInTable(string tableName, ColdUpdateManagerReportVO row);
        bool UpdateColdUpdateReportStatus(long id, ColdUpdateReportStatusEnum status);
        void InsertColdUpdate(ColdUpdateManagerReportVO coldUpdate);
        bool CleanColdUpdateRecords(int coldTimeoutNotInserted);
        bool ExistsColumnsColdUpdateRecords(string tableName);
    }
}
