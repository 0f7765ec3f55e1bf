/*
 * Reads, inserts and purges rows of DB2 input tables that have ID, DOCUMENTDATA, STATUS, JOB,
 * DOCUMENTUSER and KIND columns, using DB2 syntax such as FETCH FIRST and the SYSCAT catalog
 * views. Pending rows have STATUS 0. Each RetrieveRows overload returns at most 1000 of them per
 * query, ordered by ID and optionally filtered by job key compared in lower case. Delete and
 * GetMiddleValue work on ID ranges, HasInsertDateColumn reports whether a table has an INSERTDATE
 * column, and GetById fetches one ID. Table names go straight into the SQL text, while values go
 * through parameters.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.Services.DAO.DB2
{
    public class DB2DBInputDAOImpl : AbstractDBInputDAOImpl
    {
        /// <summary>
        /// Runs a one-row query on pending rows only to reach the table; the result is discarded,
        /// and any database error surfaces as the exception from ExecuteScalar.
        /// </summary>
        public override void TestConnection(string tableName)
        {
            string sql = "SELECT * FROM " + tableName + " WHERE STATUS = 0 FETCH FIRST 1 ROWS ONLY ";
            DataBaseHelper.ExecuteScalar(dbConnection, CommandType.Text, sql);
        }

        public override DataSet RetrieveRows(string tableName, string jobKey)
        {
            string sql;
            var parameters = new DataBaseParameters(dbProvider);

            // A null or empty key means no job filter; otherwise the key is lowered here and
            // matched against LOWER(JOB), so "JobA" and "joba" select the same rows.
            if (string.IsNullOrEmpty(jobKey))
                sql = "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS=0 ORDER BY ID ASC FETCH FIRST 1000 ROWS ONLY ";
            else
            {
                sql = "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE STATUS=0 AND LOWER(JOB) = " + dbProvider.DBParameterPrefix() + "JOBKEY ORDER BY ID ASC FETCH FIRST 1000 ROWS ONLY ";
                parameters.Add("JOBKEY", (object)jobKey.ToLower());
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
        }

        public override DataSet RetrieveRows(string tableName, List<string> jobKeys)
        {
            var sql = string.Empty;
            var parameters = new DataBaseParameters(dbProvider);

            // An empty key list selects pending rows of any job; a null list makes Any throw
            // ArgumentNullException.
            if (!jobKeys.Any())
            {
                sql = $@"SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS = 0 ORDER BY ID ASC FETCH FIRST 1000 ROWS ONLY";
            }
            else
            {
                #region Basic Filters

                int maxItems = 500;
                string prefix = dbProvider.DBParameterPrefix();
                List<string> validParameters = new List<string>(jobKeys.Count);

                // Every key gets its own parameter, JOBKEY0, JOBKEY1 and so on, lowered like the
                // single-key overload.
                for (int i = 0; i < jobKeys.Count; i++)
                {
                    string paramName = string.Format("JOBKEY{0}", i);
                    parameters.Add(paramName, (object)jobKeys[i].ToLower());
                    validParameters.Add(paramName);
                }

                #endregion

                // Up to 500 keys go into one IN list; beyond that the list is split into chunks of
                // maxItems.
                if (jobKeys.Count <= maxItems)
                {
                    var inParameters = String.Join(",", validParameters.Select(x => prefix + x));
                    sql += $@"SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS = 0 AND LOWER(JOB) in ({inParameters}) ORDER BY ID ASC FETCH FIRST 1000 ROWS ONLY";
                }
                else
                {
                    var isFirst = true;
                    var skip = 0;

                    // With 1200 keys the chunks are JOBKEY0-499, JOBKEY500-999 and
                    // JOBKEY1000-1199, which become three parenthesized selects joined by UNION
                    // ALL; the fourth Skip yields nothing, Join returns an empty string, and the
                    // loop stops.
                    var inParameters = String.Join(",", validParameters.Skip(skip).Take(maxItems).Select(x => prefix + x));

                    while (inParameters.Any())
                    {
                        if (isFirst)
                            isFirst = false;
                        else
                            sql += $@"{Environment.NewLine} UNION ALL {Environment.NewLine}";

                        // Each chunk keeps its own FETCH FIRST 1000 ROWS, so the union can return
                        // more than 1000 rows in total, up to 3000 in the 1200-key example.
                        sql += $@"(SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM {tableName} WHERE STATUS = 0 AND LOWER(JOB) in ({inParameters}) FETCH FIRST 1000 ROWS ONLY)";

                        skip += maxItems;
                        inParameters = String.Join(",", validParameters.Skip(skip).Take(maxItems).Select(x => prefix + x));                       
                    }

                    // This ORDER BY applies to the whole union, not to each chunk.
                    sql += $@" ORDER BY ID ASC";
                }
            }
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
        }

        /// <summary>
        /// The document string is turned into bytes with the given encoding and stored as binary;
        /// STATUS and KIND are sent as Int16.
        /// </summary>
        public override void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, System.Text.Encoding encoding)
        {
            string sql = "insert into " + tableName +
                "(DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND) " +
                "values(@DOCUMENTDATA,@STATUS,@JOB,@DOCUMENTUSER,@KIND)";

            // The parameters are created by a separately obtained provider and named with fixed @
            // markers that match the VALUES list.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(DBProviders.Oracle);

            IDataParameter documentDataParameter = provider.CreateParameter("@DOCUMENTDATA", uUtil.ConvertStringByteArray(document, encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter statusParameter = provider.CreateParameter("@STATUS", status, ParameterDirection.Input, DbType.Int16);
            IDataParameter jobParameter = provider.CreateParameter("@JOB", job, ParameterDirection.Input, DbType.String);
            IDataParameter userParameter = provider.CreateParameter("@DOCUMENTUSER", user, ParameterDirection.Input, DbType.String);
            IDataParameter kindParameter = provider.CreateParameter("@KIND", kind, ParameterDirection.Input, DbType.Int16);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(documentDataParameter);
            parameters.Add(statusParameter);
            parameters.Add(jobParameter);
            parameters.Add(userParameter);
            parameters.Add(kindParameter);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public override bool HasInsertDateColumn(string tableName)
        {
            var parameters = new DataBaseParameters(dbProvider);
            // The name is upper-cased and compared with UPPER(TABNAME); a null name stays null.
            parameters.Add("TABNAME", (object)tableName?.ToUpper());
            var query = "SELECT COUNT(COLNAME) FROM SYSCAT.COLUMNS WHERE UPPER(SYSCAT.COLUMNS.TABNAME) = " + dbProvider.DBParameterPrefix() + "TABNAME AND UPPER(COLNAME) = 'INSERTDATE'";
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters, dbProvider);
            // The first cell holds the count of matching columns, and any value above zero means
            // the table has INSERTDATE.
            return (Convert.ToInt16(dataSet.Tables[0].Rows[0][0]) > 0);
        }

        public override long Delete(string tableName, long retentionDays, long maxRegs)
        {
            var parameterPrefix = dbProvider.DBParameterPrefix();

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The cutoff is now minus retentionDays, so 30 days targets rows inserted more than 30
            // days ago.
            var dataParameter = dbProvider.CreateParameter("INSERTDATE", DateTime.Now.AddDays(-retentionDays), ParameterDirection.Input, DbType.DateTime);
            parameters.Add(dataParameter);

            // Finds the highest ID among rows older than the cutoff, then deletes at most maxRegs
            // rows whose ID is at or below it, whatever their own INSERTDATE; the return value is
            // the number of rows removed.
            string query = string.Format("DELETE FROM (SELECT * FROM {0} WHERE ID <= (SELECT MAX(ID) FROM {1} WHERE INSERTDATE < {2}INSERTDATE) FETCH FIRST {3} ROWS ONLY)", tableName, tableName, parameterPrefix, maxRegs);
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        public override long GetMiddleValue(string tableName, long v1, long v2)
        {
            // A value of zero or less stands for the table's MIN(ID) or MAX(ID), looked up inside
            // the query.
            var valor1 = v1 > 0 ? v1.ToString() : "(select min(id) from " + tableName + ")";
            var valor2 = v2 > 0 ? v2.ToString() : "(select max(id) from " + tableName + ")";

            // sysibm.sysdummy1 has a single row, so one value comes back; v1 10 and v2 21 give (10
            // + 21) / 2 = 15 with integer IDs.
            var query = "select ((" + valor1 + " + " + valor2 + ") / 2) from sysibm.sysdummy1";
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbProvider);
            return Convert.ToInt64((dataSet.Tables[0].Rows[0][0]));
        }

        public override DataSet GetById(string tableName, long id)
        {
            // Returns the rows whose ID equals id, with the same columns as RetrieveRows.
            var sql = "SELECT ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE ID=" + dbProvider.DBParameterPrefix() + "ID FETCH FIRST 1000 ROWS ONLY";
            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            var dataParameter = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64);
            parameters.Add(dataParameter);
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
        }
    }
}
