/*
 * Implements IProvider for SQL Server with System.Data.SqlClient types and inherits the open,
 * begin and commit wrappers from DataBaseProvider. Parameters are prefixed with "@". Unlike the
 * Informix and Oracle providers, it can read a generated identity by running a query on the
 * caller's connection and transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace JalvaTec.License.Core.DAL.SqlServer 
{
    internal class SQLServerProvider : DataBaseProvider, IProvider
    {
        public SQLServerProvider() : base() { }
        public SQLServerProvider(string strConnection) : base(strConnection){ }

        public IDbConnection CreateConnection() 
        {            
            return new SqlConnection(StringConnection);
        }

        public IDbDataAdapter CreateDataAdapter() 
        {
            return new SqlDataAdapter();
        }

        /// <summary>
        /// Size is applied to the parameter.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size) {
            SqlParameter dp = new SqlParameter();
            
            // Adds "@" only when it is missing: "id" becomes "@id" and "@id" is kept. An empty
            // name becomes "@".
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = "@" + parameterName;
            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.Size = Size;
            return dp;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type) {
            SqlParameter dp = new SqlParameter();
            
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = "@" + parameterName;
            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.DbType = type;
            return dp;
        }

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // @@IDENTITY is the last identity value generated in the current session for any
            // table, so tableName only fills the FROM clause.
            string sSQL = "select @@identity from " + tableName;
            // Runs on the given connection and transaction so the query sees the same session as
            // the insert. The scalar's string form is parsed, for example "42" becomes 42.
            return long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sSQL, null, 0).ToString());
        }

        public string DBParameterPrefix()
        {
            return "@";
        }
        
        public DBProviders DBProvider()
        {
            return DBProviders.SqlServer;
        }
    }
}
