/*
 * Reads, inserts and purges documents in a MySQL input table whose name each method receives and
 * splices into the SQL text. Pending rows have STATUS 0 and are fetched lowest ID first, with each
 * SELECT limited to 1000 rows. Other methods insert a row, check for an INSERTDATE column, find a
 * midpoint ID, and count or delete rows older than a retention period. Every query runs through
 * DataBaseHelper on the inherited dbConnection, and all but TestConnection also pass
 * dbTransaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.MySql
{
    public class MySqlDBInputDAOImpl : AbstractDBInputDAOImpl
    {
        /// <summary>
        /// Runs a query that reads at most one pending row and discards the result, without the
        /// inherited transaction.
        /// </summary>
        public override void TestConnection(string tableName)
        {
            string sqlText = $"SELECT * FROM {tableName} WHERE STATUS = 0 LIMIT 1";

            DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, sqlText);
        }

        /// <summary>
        /// Matches the job case-insensitively by lowering both JOB and the bound key. A null or
        /// empty jobKey drops the job filter and returns up to 1000 pending rows of any job.
        /// </summary>
        public override DataSet RetrieveRows(string tableName, string jobKey)
        {
            string sqlText = $"SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS=0 AND LOWER(JOB) = {dbProvider.DBParameterPrefix()}JOBKEY ORDER BY ID ASC LIMIT 1000";
            DataBaseParameters sqlParam = new DataBaseParameters(dbProvider);

            // The parameterized text built above is replaced here, so no JOBKEY parameter is added
            // when there is no key.
            if (string.IsNullOrEmpty(jobKey))
                sqlText = $"SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS=0 ORDER BY ID ASC LIMIT 1000";
            else
                sqlParam.Add("JOBKEY", jobKey.ToLower());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlText, sqlParam, dbProvider);
        }

        /// <summary>
        /// Returns pending rows whose lowered JOB equals any lowered key. An empty list returns up
        /// to 1000 pending rows of any job.
        /// </summary>
        public override DataSet RetrieveRows(string tableName, List<string> jobKeys)
        {
            string sqlText = string.Empty;
            DataBaseParameters sqlParam = new DataBaseParameters(dbProvider);

            if (!jobKeys.Any())
            {
                sqlText = $"SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS = 0 ORDER BY ID ASC LIMIT 1000";
            }
            else
            {
                // Keys are bound as JOBKEY0, JOBKEY1 and so on, and at most 500 go into one IN
                // list. Every key is added to sqlParam before the text is split.
                int maxParams = 500;
                string dbPrefixParam = dbProvider.DBParameterPrefix();
                List<string> jobParams = new List<string>(jobKeys.Count);

                for (int i = 0; i < jobKeys.Count; i++)
                {
                    string param = string.Format("JOBKEY{0}", i);
                    sqlParam.Add(param, jobKeys[i].ToLower());
                    jobParams.Add(param);
                }

                if (jobKeys.Count <= maxParams)
                {
                    string sqlIn = string.Join(",", jobParams.Select(x => dbPrefixParam + x));

                    sqlText += $"SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS = 0 AND LOWER(JOB) in ({sqlIn}) ORDER BY ID ASC LIMIT 1000";
                }
                else
                {
                    // Past 500 keys, the lists go into parenthesized SELECTs joined by UNION ALL,
                    // each with its own ORDER BY and LIMIT 1000 and no overall ORDER BY. For 1200
                    // keys the chunks hold keys 0–499, 500–999 and 1000–1199, so up to 3000 rows
                    // can come back.
                    bool firstExecution = true;
                    int position = 0;
                    string sqlIn = string.Join(",", jobParams.Skip(position).Take(maxParams).Select(x => dbPrefixParam + x));

                    // sqlIn is read as a character sequence. Once position passes the last key
                    // (1500 in the 1200-key case), Skip yields nothing, the joined string is empty
                    // and the loop ends.
                    while (sqlIn.Any())
                    {
                        if (firstExecution)
                            firstExecution = false;
                        else
                            sqlText += Environment.NewLine + " UNION ALL " + Environment.NewLine;

                        sqlText += $"(SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS = 0 AND LOWER(JOB) in ({sqlIn}) ORDER BY ID ASC LIMIT 1000)";

                        position += maxParams;
                        sqlIn = string.Join(",", jobParams.Skip(position).Take(maxParams).Select(x => dbPrefixParam + x));
                    }

                }
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlText, sqlParam, dbProvider);
        }

        /// <summary>
        /// Parameters come from a new MySQL provider with ?-prefixed names, independent of
        /// dbProvider's prefix. The document is stored as bytes converted with the given encoding,
        /// and status and kind are sent as Int16.
        /// </summary>
        public override void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, Encoding encoding)
        {
            string sqlText = $"insert into {tableName}(DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND) values(?DOCUMENTDATA,?STATUS,?JOB,?DOCUMENTUSER,?KIND)";

            var SQLProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.MySql);

            IDataParameter paramDOCUMENTDATA = SQLProvider.CreateParameter("?DOCUMENTDATA", JalvaTec.Util.uUtil.ConvertStringByteArray(document, encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter paramSTATUS = SQLProvider.CreateParameter("?STATUS", status, ParameterDirection.Input, DbType.Int16);
            IDataParameter paramJOB = SQLProvider.CreateParameter("?JOB", job, ParameterDirection.Input, DbType.String);
            IDataParameter paramDOCUMENTUSER = SQLProvider.CreateParameter("?DOCUMENTUSER", user, ParameterDirection.Input, DbType.String);
            IDataParameter paramKIND = SQLProvider.CreateParameter("?KIND", kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters sqlParams = new DataBaseParameters();
            sqlParams.Add(paramDOCUMENTDATA);
            sqlParams.Add(paramSTATUS);
            sqlParams.Add(paramJOB);
            sqlParams.Add(paramDOCUMENTUSER);
            sqlParams.Add(paramKIND);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlText, sqlParams, false);
        }

        /// <summary>
        /// Counts matching columns in information_schema for the current database, with the column
        /// name upper-cased and the bound table name compared as given. Returns true when the count
        /// is above zero.
        /// </summary>
        public override bool HasInsertDateColumn(string tableName)
        {
            string sqlText = $"SELECT COUNT(*) FROM information_schema.COLUMNS WHERE  TABLE_SCHEMA = DATABASE() AND TABLE_NAME = {dbProvider.DBParameterPrefix()}TABLENAME AND UPPER(COLUMN_NAME) = 'INSERTDATE'";
            DataBaseParameters sqlParam = new DataBaseParameters(dbProvider);
            sqlParam.Add("TABLENAME", tableName);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlText, sqlParam, dbProvider);

            return Convert.ToInt16(ds.Tables[0].Rows[0][0]) > 0;
        }

        /// <summary>
        /// Averages two IDs in one rounded SELECT. A bound of zero or less becomes a subquery for
        /// the table's min or max ID. For example, v1 = 10 and v2 = 0 on a table whose largest ID
        /// is 30 gives round((10 + 30) / 2), which is 20.
        /// </summary>
        public override long GetMiddleValue(string tableName, long v1, long v2)
        {
            string p1 = v1 > 0 ? v1.ToString() : $"(select min(id) from {tableName})";
            string p2 = v2 > 0 ? v2.ToString() : $"(select max(id) from {tableName})";

            string sqlText = $"select round(({p1} + {p2}) / 2)";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlText, dbProvider);
            return Convert.ToInt64(ds.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// Deletes at most maxRegs rows whose ID is at or below the highest ID among rows inserted
        /// more than retentionDays days ago. Any row with a lower ID is included whatever its own
        /// INSERTDATE. If no row is that old, MAX is NULL, the comparison is never true and nothing
        /// is deleted.
        /// </summary>
        public override long Delete(string tableName, long retentionDays, long maxRegs)
        {
            // The inner MAX is wrapped in a derived table aliased t because MySQL rejects a DELETE
            // whose subquery reads the same table directly.
            string sqlText =
                $"DELETE FROM {tableName}" +
            $" WHERE ID <= (SELECT * FROM (SELECT MAX(ID) FROM {tableName} WHERE INSERTDATE < NOW() - INTERVAL {retentionDays} DAY) AS t) LIMIT {maxRegs}";

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlText);
        }

        /// <summary>
        /// Binds the ID as an Int64 parameter named with dbProvider's prefix.
        /// </summary>
        public override DataSet GetById(string tableName, long id)
        {
            string sqlText = $"SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE ID={dbProvider.DBParameterPrefix()}ID LIMIT 1000";
            var sqlParam = new DataBaseParameters(DatabaseContext.Instance.Provider);
            var IdParam = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64);
            sqlParam.Add(IdParam);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlText, sqlParam, dbProvider);
        }

        /// <summary>
        /// Number of rows inserted more than retentionDays days ago (INTERVAL where the shared form subtracts days
        /// from GETDATE()).
        /// </summary>
        public override long GetTotalToExclude(string tableName, long retentionDays)
        {
            // The prefix is placed directly before DAYS, so the day count is bound as a parameter
            // rather than written into the text.
            string sqlText = string.Format("SELECT COUNT(*) FROM {0} WHERE INSERTDATE < NOW() - INTERVAL {1}DAYS DAY", tableName, dbProvider.DBParameterPrefix());
            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DAYS", retentionDays);
            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlText, parameters));
        }
    }
}
