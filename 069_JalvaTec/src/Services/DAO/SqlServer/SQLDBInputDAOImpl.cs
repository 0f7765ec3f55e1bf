/*
 * Works on SQL Server input tables whose names the caller supplies: inserting a document row,
 * marking a row processed, checking for an INSERTDATE column, purging old rows in capped batches,
 * finding the midpoint of an id range and fetching rows by id. Table names are concatenated into
 * the SQL text; Delete and GetMiddleValue also format their numbers directly into it, while the
 * other methods bind values as parameters. All calls use the connection and transaction inherited
 * from AbstractDBInputDAOImpl.
 */
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.SqlServer
{
    class SQLDBInputDAOImpl : AbstractDBInputDAOImpl
    {
        /// <summary>
        /// The document text is stored as binary, encoded with the given encoding by
        /// ConvertStringByteArray, and status and kind are sent as Int16.
        /// </summary>
        public override void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, System.Text.Encoding encoding)
        {
            string strSQL;
            // The parameter names are written with a literal @ rather than DBParameterPrefix,
            // which matches the SQL Server provider created for this insert.
            strSQL = "insert into " + tableName
                + "(documentData, status, job, documentUser, kind)"
                + " values(@DOCUMENT,@STATUS,@JOB,@USER,@KIND)";

            IProvider objProvider = DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);
            IDataParameter prmDOCUMENT = objProvider.CreateParameter("DOCUMENT", document.ConvertStringByteArray(encoding), ParameterDirection.Input, DbType.Binary);
            IDataParameter prmStatus = objProvider.CreateParameter("STATUS", status, ParameterDirection.Input, DbType.Int16);
            IDataParameter prmJob = objProvider.CreateParameter("JOB", job, ParameterDirection.Input, DbType.String);
            IDataParameter prmUser = objProvider.CreateParameter("USER", user, ParameterDirection.Input, DbType.String);
            IDataParameter prmKind = objProvider.CreateParameter("KIND", kind, ParameterDirection.Input, DbType.Int16);
            DataBaseParameters prms = new DataBaseParameters();
            prms.Add(prmDOCUMENT);
            prms.Add(prmStatus);
            prms.Add(prmJob);
            prms.Add(prmUser);
            prms.Add(prmKind);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL, prms, false);
        }

        /// <summary>
        /// Runs the caller's query text unchanged on the current connection and transaction; unlike
        /// its neighbors it is not an override.
        /// </summary>
        public DataSet GetDocument(string query)
        {
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        public override void SetProcessed(int id, string tableName)
        {
            string strPrefixoParametro = dbProvider.DBParameterPrefix();
            DataBaseParameters prmsUpdateInputStatus = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter prmId = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32);
            prmsUpdateInputStatus.Add(prmId);
            // Sets STATUS to 1 for the single id; ROWLOCK asks SQL Server to lock only the
            // affected row, and {0} is replaced by the parameter prefix on the next line.
            string strSQLUpdateInputStatus = "UPDATE " + tableName + " WITH(ROWLOCK)" + " SET STATUS = 1 WHERE ID = {0}ID";
            strSQLUpdateInputStatus = string.Format(strSQLUpdateInputStatus, strPrefixoParametro);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQLUpdateInputStatus, prmsUpdateInputStatus, false);
        }

        public override bool HasInsertDateColumn(string tableName)
        {
            // Both sides are upper-cased so the match ignores case whatever the collation; a count
            // of one or more, for example when the table exists in several schemas, returns true.
            string query = "SELECT COUNT(COLUMN_NAME) FROM INFORMATION_SCHEMA.COLUMNS WHERE UPPER(TABLE_NAME) = UPPER(" + dbProvider.DBParameterPrefix() + "TABLENAME) AND UPPER(COLUMN_NAME) = UPPER('INSERTDATE')";
            DataBaseParameters prms = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // A null table name is sent as an empty string rather than as a null value.
            prms.Add(dbProvider.CreateParameter("TABLENAME", tableName ?? string.Empty, ParameterDirection.Input, DbType.String));
            var data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, prms, dbProvider);
            
            return System.Convert.ToInt16(data.Tables[0].Rows[0][0]) > 0;
        }

        public override long Delete(string tableName, long retentionDays, long maxRegs)
        {
            string strPrefixoParametro = dbProvider.DBParameterPrefix();
            DataBaseParameters prmsDeleteInput = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter prmInsertdate = dbProvider.CreateParameter("INSERTDATE", System.DateTime.Now.AddDays(-retentionDays), ParameterDirection.Input, DbType.DateTime);
            prmsDeleteInput.Add(prmInsertdate);
            // TOP(maxRegs) caps each call: with maxRegs 1000 and retentionDays 30 it removes at
            // most 1000 rows whose INSERTDATE is more than 30 days before the server's GETDATE(),
            // and a return equal to maxRegs means matching rows may remain.
            string strSQLDelete = string.Format("DELETE TOP({0}) FROM {1} WHERE INSERTDATE < (GETDATE() - {2})", maxRegs, tableName, retentionDays);

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQLDelete, prmsDeleteInput, false);
        }

        public override long GetMiddleValue(string tableName, long v1, long v2)
        {
            // A bound of zero or less is replaced by a subquery for the table's min or max id;
            // with v1 0, v2 100 and a minimum id of 10, the query computes (10 + 100) / 2 = 55
            // using integer division.
            string a = v1 > 0 ? v1.ToString() : "(select min(id) from " + tableName + ")";
            string b = v2 > 0 ? v2.ToString() : "(select max(id) from " + tableName + ")";
            string query = "select (" + a + " + " + b + ") / 2";

            var data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbProvider);

            // If the table is empty the subquery yields NULL and this conversion throws instead of
            // returning a value.
            return System.Convert.ToInt64(data.Tables[0].Rows[0][0]);
        }

        public override DataSet GetById(string tableName, long id)
        {
            // Returns the document columns for rows with this ID, with TOP 1000 bounding the
            // result set.
            string strSQL = "SELECT TOP 1000 ID, DOCUMENTDATA, STATUS, JOB, DOCUMENTUSER, KIND FROM " + tableName + " WHERE ID=" + this.dbProvider.DBParameterPrefix() + "ID";
            DataBaseParameters prms = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter prm;
            prm = this.dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64);
            prms.Add(prm);
            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, strSQL, prms, this.dbProvider);
        }
    }
}
