/*
 * Accesses Informix input tables whose name is supplied by the caller. The tables hold ID,
 * DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER and KIND, and sometimes INSERTDATE. Rows are inserted
 * with STATUS from the caller, fetched in batches of up to 1000 pending rows (STATUS 0) in
 * ascending ID order, and marked STATUS 1 once processed. Old rows are purged in bounded batches
 * by insert date. GetMiddleValue computes midpoints between IDs. Table names are concatenated into
 * the SQL, while user values such as job keys, dates and IDs are bound as parameters carrying the
 * provider's prefix.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDBInputDAOImpl : AbstractDBInputDAOImpl
    {
        public override DataSet RetrieveRows(string tableName, string jobKey)
        {
            string paramPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // FIRST 1000 caps each batch, and ORDER BY ID returns the oldest pending rows first.
            string query = "SELECT FIRST 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS=0";

            // A null or empty jobKey means no job filter. Otherwise the match is case-insensitive,
            // since both the column and the key are lower-cased.
            if (!string.IsNullOrEmpty(jobKey))
            {
                query += " AND LOWER(JOB) = " + paramPrefix + "JOB";
                parameters.Add(dbProvider.CreateParameter("JOB", jobKey.ToLower(), ParameterDirection.Input, DbType.String));
            }

            query += " ORDER BY ID ASC";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters, dbProvider);
        }

        public override DataSet RetrieveRows(string tableName, List<string> jobKeys)
        {
            string query = string.Empty;
            string paramPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // An empty list returns pending rows of every job; jobKeys itself must not be null.
            if (!jobKeys.Any())
            {
                query = "SELECT FIRST 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS = 0 ORDER BY ID ASC";
            }
            else
            {
                List<string> paramNames = new List<string>(jobKeys.Count);

                // Creates one parameter per key. For example, ["A", "b"] gives "LOWER(JOB) in
                // (<prefix>JOB_0, <prefix>JOB_1)", bound to "a" and "b".
                for (int i = 0; i < jobKeys.Count; i++)
                {
                    paramNames.Add(paramPrefix + "JOB_" + i);
                    parameters.Add(dbProvider.CreateParameter("JOB_" + i, jobKeys[i].ToLower(), ParameterDirection.Input, DbType.String));
                }

                query += "SELECT FIRST 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS = 0 AND LOWER(JOB) in (" +
                         string.Join(", ", paramNames) + ") ORDER BY ID ASC";
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters, dbProvider);
        }

        public override void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, Encoding encoding)
        {
            // Placeholders here are written with '@' rather than the provider prefix, and the
            // parameters come from a fresh Informix provider.
            string query = "insert into " + tableName + "(DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND) " +
                           "values(@DOCUMENTDATA,@STATUS,@JOB,@DOCUMENTUSER,@KIND)";

            IProvider provider = DatabaseContext.Instance.GetNewProvider(DBProviders.Informix);

            // The document text is stored as a binary value, converted to bytes with the caller's
            // encoding.
            IDataParameter paramDocument = provider.CreateParameter("DOCUMENTDATA", uUtil.ConvertStringByteArray(document, encoding),
                ParameterDirection.Input, DbType.Binary);
            IDataParameter paramStatus = provider.CreateParameter("STATUS", status, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramJob = provider.CreateParameter("JOB", job, ParameterDirection.Input, DbType.String);
            IDataParameter paramDocumentUser = provider.CreateParameter("DOCUMENTUSER", user, ParameterDirection.Input, DbType.String);
            IDataParameter paramKind = provider.CreateParameter("KIND", kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(paramDocument);
            parameters.Add(paramStatus);
            parameters.Add(paramJob);
            parameters.Add(paramDocumentUser);
            parameters.Add(paramKind);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        public override void SetProcessed(List<long> idList, string tableName)
        {
            // IDs are joined into a literal IN list; for example, [3, 7] becomes "ID IN (3,7)".
            string query = "UPDATE " + tableName + " SET STATUS = 1 WHERE ID IN (" + string.Join(",", idList) + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);
        }

        public override void TestConnection(string tableName)
        {
            // Only the outcome of the query matters; the count itself is discarded. This call runs
            // on dbConnection without passing dbTransaction.
            string sSQL = "SELECT COUNT(*) FROM " + tableName + " WHERE STATUS=0 ";

            DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, sSQL);
        }

        public override bool HasInsertDateColumn(string tableName)
        {
            string paramPrefix = dbProvider.DBParameterPrefix();

            // Both the table and column names are compared in upper case, so the lookup ignores
            // letter case.
            string sSQL = @"SELECT count(sc.COLNAME) FROM SYSCOLUMNS sc INNER JOIN SYSTABLES st ON st.TABID = sc.TABID WHERE UPPER(st.TABNAME) = UPPER(" +
                        paramPrefix + "TABNAME) AND UPPER(sc.COLNAME) = UPPER('INSERTDATE')";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add(dbProvider.CreateParameter("TABNAME", tableName, ParameterDirection.Input, DbType.String));

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sSQL, parameters, dbProvider);

            // Returns true when the catalog holds at least one INSERTDATE column for that table
            // name.
            return System.Convert.ToInt16(dsResult.Tables[0].Rows[0][0]) > 0;
        }

        public override long Delete(string tableName, long retentionDays, long maxRegs)
        {
            string paramPrefix = dbProvider.DBParameterPrefix();

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The cutoff is the current local time minus retentionDays; for example, 30 gives the
            // moment 30 days ago.
            IDataParameter paramUserId = dbProvider.CreateParameter("INSERTDATE", System.DateTime.Now.AddDays(-retentionDays),
                ParameterDirection.Input, DbType.DateTime);

            parameters.Add(paramUserId);

            // Finds the largest ID inserted before the cutoff, then deletes at most maxRegs rows
            // whose ID is not above it. Any row with a smaller ID qualifies, even one with a newer
            // INSERTDATE. Purging more rows needs further calls, and the return value is the
            // affected row count.
            string sql = string.Format("DELETE FROM {0} WHERE ID IN (SELECT FIRST {1} ID FROM {2} WHERE ID <= (SELECT MAX(ID) FROM {3} WHERE INSERTDATE < {4}INSERTDATE))",
                tableName, maxRegs, tableName, tableName, paramPrefix);

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public override long GetMiddleValue(string tableName, long v1, long v2)
        {
            // A non-positive bound is replaced by the table's minimum or maximum ID. For example,
            // v1 = 10, v2 = 0 and a max ID of 30 give round((10 + 30) / 2) = 20.
            string valor1 = (v1 > 0) ? v1.ToString() : "(select min(id) from " + tableName + ")";
            string valor2 = (v2 > 0) ? v2.ToString() : "(select max(id) from " + tableName + ")";

            string sql = "select round((" + valor1 + " + " + valor2 + ") / 2)";

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);

            return System.Convert.ToInt64(dsResult.Tables[0].Rows[0][0]);
        }

        public override DataSet GetById(string tableName, long id)
        {
            string paramPrefix = dbProvider.DBParameterPrefix();

            // The ID filter is bound as an Int64 parameter; FIRST 1000 keeps the same column list
            // and row cap as the batch reads.
            string sql = @"SELECT FIRST 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE ID=" + paramPrefix + "ID";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter paramId = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64);

            parameters.Add(paramId);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
        }
    }
}
