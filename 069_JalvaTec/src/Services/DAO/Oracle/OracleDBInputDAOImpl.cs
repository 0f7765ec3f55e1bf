/*
 * Reads and writes an Oracle document queue table named by the caller on every call, using the
 * connection, transaction and provider held by the base class. Pending rows have STATUS 0. The
 * RetrieveRows overloads fetch pending rows, filtered case-insensitively by one job key or by a
 * list of keys, and capped by ROWNUM. The other methods insert a document as binary data, probe
 * the table, and support retention cleanup by counting and deleting old rows and by locating rows
 * by ID.
 */
using JalvaTec.Services.DAO.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Oracle
{
    internal class OracleDBInputDAOImpl : AbstractDBInputDAOImpl
    {
        /// <summary>
        /// A null or empty jobKey drops the job filter, so pending rows of every job come back.
        /// Otherwise the key is lowercased and compared with LOWER(JOB). Oracle applies ROWNUM
        /// before ORDER BY, so up to 1000 rows are picked first and only those are sorted by ID.
        /// </summary>
        public override DataSet RetrieveRows(string tableName, string jobKey)
        {
            string sql = "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS=0 AND LOWER(JOB) = " + dbProvider.DBParameterPrefix() + "JOBKEY AND ROWNUM < 1001";
            DataBaseParameters param = new DataBaseParameters(dbProvider);

            if (string.IsNullOrEmpty(jobKey)) sql = "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS=0 AND ROWNUM < 1001";
            else param.Add("JOBKEY", jobKey.ToLower());

            sql += " ORDER BY ID ASC";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param, dbProvider);
        }

        public override DataSet RetrieveRows(string tableName, List<string> jobKeys)
        {
            var sql = string.Empty;
            var param = new DataBaseParameters(dbProvider);
            // An empty list returns pending rows of every job; a null list throws here.
            if (!jobKeys.Any())
            {
                sql = "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS = 0 AND ROWNUM < 1001 ORDER BY ID ASC";
            }
            else
            {
                // Chunks of at most 500 bind names keep each IN list under Oracle's limit of 1000
                // expressions per list.
                const int MaxIN = 500;
                var prefix = dbProvider.DBParameterPrefix();

                var jobKeysParams = new List<string>(jobKeys.Count);
                // Each key gets its own parameter, JOBKEY0, JOBKEY1 and so on, holding the
                // lowercased value. The SQL refers to them by these names with the provider
                // prefix, so the two lists must stay aligned.
                for (int i = 0; i < jobKeys.Count; i++)
                {
                    string jobKeyParam = string.Format("JOBKEY{0}", i);
                    param.Add(jobKeyParam, jobKeys[i].ToLower());
                    jobKeysParams.Add(jobKeyParam);
                }

                if (jobKeys.Count <= MaxIN)
                {
                    var jobKeysString = string.Join(",", jobKeysParams.Select(x => prefix + x));
                    sql = sql + "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS = 0 AND LOWER(JOB) in (" + jobKeysString + ") AND ROWNUM < 1001 ORDER BY ID ASC";
                }
                else
                {
                    // With more than 500 keys, each chunk becomes a subquery joined by UNION ALL.
                    // Each subquery is wrapped in SELECT * FROM (...) so it can carry its own
                    // ORDER BY. Each chunk keeps its own ROWNUM cap, so the union is not sorted as
                    // a whole. For example, 1200 keys give chunks of 500, 500 and 200, returning
                    // up to 3000 rows.
                    var unionAll = true;
                    var index = 0;
                    var jobKeysString = string.Join(",", jobKeysParams.Skip(index).Take(MaxIN).Select(x => prefix + x));
                    // Any() is true while the string has characters. With 1200 keys, index runs 0,
                    // 500, 1000; then 1500 yields an empty string and ends the loop.
                    while (jobKeysString.Any())
                    {
                        // unionAll marks the first chunk, so the separator goes only between
                        // subqueries.
                        if (unionAll) unionAll = false;
                        else sql = sql + Environment.NewLine + " UNION ALL " + Environment.NewLine;
                        sql = sql + "SELECT * FROM (SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS = 0 AND LOWER(JOB) in (" + jobKeysString + ") AND ROWNUM < 1001 ORDER BY ID ASC)";
                        index = index + MaxIN;
                        jobKeysString = string.Join(",", jobKeysParams.Skip(index).Take(MaxIN).Select(x => prefix + x));
                    }
                }
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param, dbProvider);
        }

        /// <summary>
        /// Counts pending rows and discards the number; it only shows that the table and its STATUS
        /// column can be queried, and any error propagates. No transaction is passed.
        /// </summary>
        public override void TestConnection(string tableName)
        {
            string sql = "SELECT COUNT(*) FROM " + tableName + " WHERE STATUS=0 ";
            DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, sql);
        }

        /// <summary>
        /// Binds the document as bytes in the given encoding and STATUS and KIND as Int16.
        /// Parameter names carry the ':' prefix and come from a fresh Oracle provider to match the
        /// SQL text.
        /// </summary>
        public override void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, Encoding encoding)
        {
            string sql = "insert into " + tableName + "(DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND) values(:DOCUMENTDATA,:STATUS,:JOB,:DOCUMENTUSER,:KIND)";

            IProvider ProviderNew = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);
            IDataParameter documentData = ProviderNew.CreateParameter(":DOCUMENTDATA", uUtil.ConvertStringByteArray(document,encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = ProviderNew.CreateParameter(":STATUS", status, ParameterDirection.Input, DbType.Int16);
            IDataParameter jobParameter = ProviderNew.CreateParameter(":JOB", job, ParameterDirection.Input, DbType.String);
            IDataParameter userParameter = ProviderNew.CreateParameter(":DOCUMENTUSER", user, ParameterDirection.Input, DbType.String);
            IDataParameter kindParameter = ProviderNew.CreateParameter(":KIND", kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters param = new DataBaseParameters();
            param.Add(documentData);
            param.Add( statusParameter);
            param.Add( jobParameter);
            param.Add( userParameter);
            param.Add( kindParameter);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Runs the given SQL text unchanged, with no parameters, inside the current transaction.
        /// </summary>
        public DataSet GetDocument(string query)
        {
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        #region Consulta Console Estadísticas
        /// <summary>
        /// A null tableName is bound as empty, matches nothing and gives false. ALL_TAB_COLS lists
        /// every table the user can see, so a same-named table in another schema also counts.
        /// </summary>
        public override bool HasInsertDateColumn(string tableName)
        {
            string strSql = "SELECT COUNT(COLUMN_NAME) FROM ALL_TAB_COLS WHERE UPPER(TABLE_NAME) = UPPER(" + dbProvider.DBParameterPrefix() + "TABLENAME) AND UPPER(COLUMN_NAME) = UPPER('INSERTDATE')";
            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("TABLENAME", tableName ?? string.Empty);
            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, param, dbProvider);

            return Convert.ToInt16(result.Tables[0].Rows[0][0]) > 0;
        }

        /// <summary>
        /// The innermost query finds the highest ID among rows older than retentionDays days. Every
        /// row with an ID at or below that value qualifies, whatever its own INSERTDATE, and ROWNUM
        /// caps the batch at maxRegs. With no old rows MAX is NULL and nothing is deleted. Returns
        /// the affected row count.
        /// </summary>
        public override long Delete(string tableName, long retentionDays, long maxRegs)
        {
            string sql = string.Format("DELETE FROM {0} WHERE ID IN (SELECT ID FROM {1} WHERE ID <= (SELECT MAX(ID) FROM {2} WHERE INSERTDATE < SYSDATE-{3}) AND ROWNUM <= {4})", tableName, tableName, tableName, retentionDays, maxRegs);

            int retorno = DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, false);

            return retorno;
        }

        /// <summary>
        /// A value of zero or less is replaced by the table's minimum ID (for v1) or maximum ID
        /// (for v2). Example: v1 10, v2 0 and a max ID of 31 give trunc(41 / 2) = 20. If a
        /// substitution happens on an empty table, the result is NULL and Convert.ToInt64 throws.
        /// </summary>
        public override long GetMiddleValue(string tableName, long v1, long v2)
        {
            string v1Select = v1 > 0 ? v1.ToString() : "(select min(id) from " + tableName + ")";
            string v2Select = v2 > 0 ? v2.ToString() : "(select max(id) from " + tableName + ")";

            string sql = "select trunc((" + v1Select + " + " + v2Select + ") / 2) from dual";
            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection,dbTransaction,CommandType.Text,sql,dbProvider);

            return Convert.ToInt64(result.Tables[0].Rows[0][0]);
        }

        public override DataSet GetById(string tableName, long id)
        {
            string sql = "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE ID=" + dbProvider.DBParameterPrefix() + "ID AND ROWNUM < 1001";

            IDataParameter idParameter = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add(idParameter);

            return (DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider));
        }

        /// <summary>
        /// Uses the same date test as the inner query of Delete, so it counts the rows that fall
        /// outside the retention window.
        /// </summary>
        public override long GetTotalToExclude(string tableName, long retentionDays)
        {
            var sqlCount = string.Empty;

            sqlCount = string.Format("SELECT COUNT(*) FROM {0} WHERE INSERTDATE < (SYSDATE - {1})",tableName,retentionDays);

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlCount));

            return count;
        }
        #endregion
    }
}
