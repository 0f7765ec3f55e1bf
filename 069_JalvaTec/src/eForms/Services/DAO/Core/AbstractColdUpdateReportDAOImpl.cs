/*
 * Reads, writes and prunes rows of TBCOLDUPDATEREPORT, and applies the field values of each row to
 * a separate target table. GetColdToUpdate fetches a batch of report rows. GetColdConnectionInfo
 * looks up a target table name and its connection details, and ExistsColumnsColdUpdateRecords
 * confirms the target has the four update columns. UpdateColdInfoInTable writes those columns and
 * UpdateColdUpdateReportStatus records the outcome. InsertColdUpdate adds new rows at status 0,
 * and CleanColdUpdateRecords deletes old rows in statuses 1 and 4. Every statement runs on the
 * inherited dbConnection and dbTransaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.ColdUpdateManager;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractColdUpdateReportDAOImpl : AbstractDAOImpl, IColdUpdateReportDAO
    {
        /// <summary>
        /// Gets the necessary information to update the documents.
        /// </summary>
        /// <param name="status">Update status</param>
        /// <returns>Update information</returns>
        public IEnumerable<ColdUpdateManagerReportVO> GetColdToUpdate(ColdUpdateReportStatusEnum status)
        {
            List<ColdUpdateManagerReportVO> list = new List<ColdUpdateManagerReportVO>();
            string sql;
            DataBaseParameters parameters = new DataBaseParameters();

            // For Processed, the status argument is not bound; the query instead takes rows with
            // STATUS 0 whose DOCUMENTKEY has no row with STATUS 1 in the same table, so a key that
            // already has a status-1 row is held back.
            if (status == ColdUpdateReportStatusEnum.Processed)
            {
                sql = @"SELECT TOP 1000 T1.*
            FROM TBCOLDUPDATEREPORT T1
            WHERE T1.STATUS = 0
              AND NOT EXISTS (
                    SELECT 1
                    FROM TBCOLDUPDATEREPORT T2
                    WHERE T2.DOCUMENTKEY = T1.DOCUMENTKEY
                      AND T2.STATUS = 1
                  )
            ORDER BY T1.STARTDATE ASC";
            }
            else
            {
                // Any other status selects rows whose STATUS equals the enum's GetHashCode()
                // value. Both branches cap the batch at 1000 rows, oldest STARTDATE first, and
                // this query writes the @ prefix literally instead of using DBParameterPrefix.
                sql = "SELECT TOP 1000 * FROM TBCOLDUPDATEREPORT WHERE Status = @STATUS ORDER BY STARTDATE ASC";
                parameters.Add("STATUS", status.GetHashCode());
            }

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // Rows are mapped in query order, so the list keeps the oldest-first order; an empty
            // result gives an empty list.
            foreach (DataRow row in ds.Tables?[0]?.Rows)
            {
                list.Add(BuildColdUpdateReportsVO(row));
            }

            return list;
        }

        /// <summary>
        /// Builds a ColdUpdateManagerReportVO object from a DataRow
        /// </summary>
        /// <param name="row">The DataRow containing the update report settings</param>
        /// <returns>The ColdUpdateManagerReportVO built</returns>
        protected virtual ColdUpdateManagerReportVO BuildColdUpdateReportsVO(DataRow row)
        {
            // Only ErpIntegration, DhIntegration, dhProcess and StartDate are checked for DBNull
            // and mapped to null. The other columns go straight through Convert, which throws on
            // DBNull, so they are expected to hold values. Lookups are by column name, so any
            // changed SELECT must keep these names.
            ColdUpdateManagerReportVO vo = new ColdUpdateManagerReportVO();
            vo.Id = Convert.ToInt64(row["ID"]);
            vo.ColdId = Convert.ToInt64(row["ColdId"]);
            vo.TypeEntry = Convert.ToString(row["TypeEntry"]);
            vo.ErpIntegration = row.IsNull("ErpIntegration") ? null : Convert.ToString(row["ErpIntegration"]);
            vo.DhIntegration = row.IsNull("DhIntegration") ? null : (DateTime?)Convert.ToDateTime(row["DhIntegration"]);
            vo.DhProcess = row.IsNull("dhProcess") ? null : (DateTime?)Convert.ToDateTime(row["dhProcess"]);
            vo.ProcessId = Convert.ToInt64(row["ProcessId"]);
            vo.DocumentKey = Convert.ToString(row["DocumentKey"]);
            vo.Status = Convert.ToInt16(row["Status"]);
            vo.Kind = Convert.ToInt16(row["Kind"]);
            vo.StartDate = row.IsNull("StartDate") ? null : (DateTime?)Convert.ToDateTime(row["StartDate"]);
            return vo;
        }

        /// <summary>
        /// Returns the information from TBCOLDCONNECTION by ID
        /// </summary>
        /// <param name="id">ID of the TBCOLDCONNECTION</param>
        /// <returns>Tuple with TABLENAME, DATABASECONNECTION and PROVIDERKIND</returns>
        public (string TableName, string DatabaseConnection, string ProviderKind, bool result)? GetColdConnectionInfo(long id)
        {
            // The fourth tuple element is always true when a tuple is returned; a missing ID is
            // signalled by returning null instead.
            const bool withResult = true;

            string query = @"SELECT TABLENAME, DATABASECONNECTION, PROVIDERKIND FROM TBCOLDCONNECTION WHERE ID = {0}ID";
            // {0} becomes the provider's parameter prefix, so the filter binds the ID parameter
            // added below.
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("ID", id);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // No matching row returns null; otherwise only the first row is read.
            if (ds.Tables?[0]?.Rows?.Count == 0)
                return null;

            DataRow dr = ds.Tables[0].Rows[0];

            // A DBNull cell gives an empty string here, not null, because DBNull.ToString()
            // returns an empty string.
            var tableName = dr["TABLENAME"]?.ToString();
            var dbConn = dr["DATABASECONNECTION"]?.ToString();
            var providerKind = dr["PROVIDERKIND"]?.ToString();

            return (tableName, dbConn, providerKind, withResult);
        }

        /// <summary>
        /// Updates cold information in any table
        /// </summary>
        /// <param name="tableName">Name of the table to be updated</param>
        /// <param name="row">Row containing the information to update</param>
        public virtual bool UpdateColdInfoInTable(string tableName, ColdUpdateManagerReportVO row)
        {
            List<string> columnsToUpdateList = new List<string>();
            DataBaseParameters parameters = new DataBaseParameters();

            // These are the candidate columns for the SET clause, each with its value from the
            // report row and the DbType it is bound with. They are the same four names
            // ExistsColumnsColdUpdateRecords checks.
            var valuesToCheck = new List<(string ColumnName, object Value, DbType DbType)>()
            {
                ("TypeEntry", row.TypeEntry, DbType.String),
                ("ErpIntegration", row.ErpIntegration, DbType.String),
                ("DhIntegration", row.DhIntegration, DbType.DateTime),
                ("DhProcess", row.DhProcess, DbType.DateTime),
            };

            foreach (var (columnName, value, dbType) in valuesToCheck)
            {
                // A column is written only when its value is non-null and, for strings, non-empty.
                // Example: TypeEntry "E", ErpIntegration "", DhIntegration null and DhProcess set
                // give SET TypeEntry = <prefix>TypeEntry, DhProcess = <prefix>DhProcess, so blank
                // values never overwrite what the target already holds.
                if (value != null && (!(value is string str) || !string.IsNullOrEmpty(str)))
                {
                    columnsToUpdateList.Add($"{columnName} = {dbProvider.DBParameterPrefix()}{columnName}");

                    parameters.Add(dbProvider.CreateParameter(columnName, value, ParameterDirection.Input, dbType));
                }
            }

            // With nothing to write, no statement is issued and false is returned.
            if (columnsToUpdateList == null || columnsToUpdateList.Count == 0)
                return false;

            // HelperXml splits the document key. ideSerieOnly chooses the name of the number
            // column, while ideSerie and ideNumber become the values matched in the WHERE clause.
            HelperXml.GetDocumentNumberFields(row.DocumentKey, out _, out string ideSerieOnly, out string ideSerie, out string ideNumber, out _);

            string nDocumento = HelperXml.GetColumnName(ideSerieOnly);
            // IDE_ID is built from the key before its prefix is stripped from row.DocumentKey
            // further down, so this order must be kept.
            string IDE_ID = HelperXml.MountDocumentKeyWithPrefix(row.DocumentKey);

            // The doubled braces survive interpolation as {0} and {1}. string.Format then puts the
            // parameter prefix in {0} and the number column name in {1}, giving a filter on
            // IDE_SERIE, that column and IDE_ID.
            var updateQuery = $@"
                UPDATE {tableName}
                SET {string.Join(", ", columnsToUpdateList)}
                WHERE IDE_SERIE = {{0}}IDE_SERIE AND
                                 {{1}} = {{0}}{{1}} AND
                                 IDE_ID = {{0}}IDE_ID";
            updateQuery = string.Format(updateQuery, dbProvider.DBParameterPrefix(), nDocumento);

            // This changes the caller's VO: after the call its DocumentKey no longer carries the
            // prefix.
            row.DocumentKey = row.DocumentKey.RemoveDocumentKeyPrefix();

            parameters.Add(dbProvider.CreateParameter("IDE_SERIE", ideSerie, ParameterDirection.Input, DbType.Int32));
            // The number parameter is named after the column so it matches the {1} placeholder;
            // serie and number are both bound as Int32.
            parameters.Add(dbProvider.CreateParameter(nDocumento ?? "", ideNumber, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("IDE_ID", IDE_ID, ParameterDirection.Input, DbType.AnsiString));

            // Returns true when at least one target row was updated; a document with no matching
            // row gives false.
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, updateQuery, parameters, false) > 0;
        }

        /// <summary>
        /// Updates the status of a TBCOLDUPDATEREPORT row
        /// </summary>
        /// <param name="id">ID of the TBCOLDUPDATEREPORT</param>
        /// <param name="status">New status</param>
        public virtual bool UpdateColdUpdateReportStatus(long id, ColdUpdateReportStatusEnum status)
        {
            string updateQuery = "UPDATE TBCOLDUPDATEREPORT SET STATUS = {0}STATUS WHERE ID = {0}ID";
            updateQuery = string.Format(updateQuery, dbProvider.DBParameterPrefix());

            DataBaseParameters updateParameters = new DataBaseParameters();
            updateParameters.Add("STATUS", status.GetHashCode());
            updateParameters.Add("ID", id);
            // Returns true only when a row with this ID exists. The status is stored as the enum's
            // GetHashCode() value, the same form GetColdToUpdate filters on.
            int rowsAffected = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, updateQuery, updateParameters, false);
            return rowsAffected > 0;
        }

        /// <summary>
        /// Inserts a new row in the TBCOLDUPDATEREPORT table
        /// </summary>
        /// <param name="coldUpdate">Object containing the information to update</param>
        public virtual void InsertColdUpdate(ColdUpdateManagerReportVO coldUpdate)
        {
            // In a central environment, as reported by GeneralSettings, nothing is inserted and no
            // error is raised.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                return;

            // New rows always start at STATUS 0, the state the Processed branch of GetColdToUpdate
            // picks up; ID and STARTDATE are not supplied here.
            string query = @"
                            INSERT INTO TBCOLDUPDATEREPORT (
                                TYPEENTRY, 
                                ERPINTEGRATION, 
                                DHINTEGRATION, 
                                DHPROCESS, 
                                COLDID, 
                                PROCESSID, 
                                DOCUMENTKEY, 
                                STATUS, 
                                KIND
                            ) 
                            VALUES (
                                {0}TYPEENTRY, 
                                {0}ERPINTEGRATION, 
                                {0}DHINTEGRATION, 
                                {0}DHPROCESS, 
                                {0}COLDID, 
                                {0}PROCESSID, 
                                {0}DOCUMENTKEY, 
                                0, 
                                {0}KIND
                            )";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("TYPEENTRY", coldUpdate.TypeEntry);
            parameters.Add("ERPINTEGRATION", coldUpdate.ErpIntegration);
            parameters.Add("DHINTEGRATION", coldUpdate.DhIntegration);
            parameters.Add("DHPROCESS", coldUpdate.DhProcess);
            parameters.Add("COLDID", coldUpdate.ColdId);
            parameters.Add("PROCESSID", coldUpdate.ProcessId);
            parameters.Add("DOCUMENTKEY", coldUpdate.DocumentKey);
            parameters.Add("KIND", coldUpdate.Kind);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Method to remove locally the records that have already been updated
        /// </summary>
        /// <param name="coldTimeoutNotInserted">Idle time for a document (Unavailable/Boarded) in the Cold.</param>
        public virtual bool CleanColdUpdateRecords(int coldTimeoutNotInserted)
        {
            // Delete records in status 1 older than 24 hours
            string queryDelete = @"DELETE FROM TBCOLDUPDATEREPORT WHERE Status = 1 AND (STARTDATE < {0}ThresholdDate);";
            // Status-4 rows use their own age limit, which the caller gives in hours.
            string queryDeleteCancelledDocs = @"DELETE FROM TBCOLDUPDATEREPORT WHERE Status = 4 AND (STARTDATE < {0}ThresholdDate);";

            queryDelete = string.Format(queryDelete, dbProvider.DBParameterPrefix());
            queryDeleteCancelledDocs = string.Format(queryDeleteCancelledDocs, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            // Both thresholds come from the application clock, DateTime.Now, and are compared
            // against STARTDATE.
            parameters.Add("ThresholdDate", DateTime.Now.AddHours(-24));

            var rowsDeleted = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryDelete, parameters, false);
            // The second delete binds a parameter of the same name with a different threshold, so
            // the first set must be cleared.
            parameters.Clear();

            // Delete records in status 4 older than the configured timeout
            parameters.Add("ThresholdDate", DateTime.Now.AddHours(-coldTimeoutNotInserted));

            // Example: coldTimeoutNotInserted 48 at 10:00 removes status-4 rows started before
            // 10:00 two days earlier; 0 removes every status-4 row started before now.
            var rowsDeletedCancelledDocs = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryDeleteCancelledDocs, parameters, false);

            // True if either delete removed any row.
            return rowsDeleted > 0 || rowsDeletedCancelledDocs > 0;
        }

        /// <summary>
        /// Checks that the table has all four columns UpdateColdInfoInTable may write, running one
        /// INFORMATION_SCHEMA.COLUMNS query per column. Names are compared in upper case, so case
        /// differences don't matter. It returns false at the first missing column and true only
        /// when all four are found.
        /// </summary>
        public virtual bool ExistsColumnsColdUpdateRecords(string tableName)
        {
            string[] columnsToCheck = { "TypeEntry", "DhProcess", "ErpIntegration", "DhIntegration" };

            var query = $@"SELECT COUNT(COLUMN_NAME) FROM INFORMATION_SCHEMA.COLUMNS WHERE UPPER(TABLE_NAME) = UPPER({dbProvider.DBParameterPrefix()}TABLENAME) AND UPPER(COLUMN_NAME) = UPPER({dbProvider.DBParameterPrefix()}FIELDNAME)";

            foreach (var columnName in columnsToCheck)
            {
                DataBaseParameters parameters = new DataBaseParameters();
                // A null table name is bound as an empty string.
                parameters.Add(dbProvider.CreateParameter("TABLENAME", tableName ?? string.Empty, ParameterDirection.Input, DbType.String));
                parameters.Add(dbProvider.CreateParameter("FIELDNAME", columnName, ParameterDirection.Input, DbType.String));

                DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
                bool columnExists = Convert.ToInt16(dataSet.Tables[0].Rows[0][0]) > 0;
                if (!columnExists)
                    return false;
            }

            return true;
        }
    }
}
