/*
 * Supplies the Oracle versions of the provider operations through System.Data.OracleClient:
 * connections, data adapters, parameters named with a colon prefix, and the current value of a
 * table's sequence. Opening connections, handling transactions and looking up DAOs are inherited
 * from DataBaseProvider.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using JalvaTec.Core.DAO;

namespace JalvaTec.Core.DAL.Oracle
{
    public class OracleProvider : DataBaseProvider, IProvider
    {
        public OracleProvider() { }

        public OracleProvider(string strConnection)
            : base(strConnection) { }

        #region IProvider Members

        /// <summary>
        /// Only the exact text timeout=150 is swapped for the given value. Any other connection
        /// string passes through unchanged.
        /// </summary>
        public IDbConnection CreateConnection(string timeout = null)
        {
            if (null==timeout) return new OracleConnection(StringConnection);
            else return new OracleConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
        }

        public IDbDataAdapter CreateDataAdapter() => new OracleDataAdapter();

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            int Size)
        {
            var parameter = new OracleParameter();
            // A leading colon is kept, and otherwise one is added, so "Id" becomes ":Id".
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == ":")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = ":" + parameterName;
            }
            
            // A null value is sent to the database as DBNull.Value.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
                
            return parameter;
        }

        
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type)
        {
            var parameter = new OracleParameter();
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == ":")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = ":" + parameterName;
            }

            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.DbType = type;
           

            return parameter;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int size, DbType type)
        {
            var parameter = new OracleParameter();
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == ":")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = ":" + parameterName;
            }

            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.DbType = type;
            parameter.Size = size;
           

            return parameter;
        }

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            string sequenceName = tableName;
            // This one table reads its sequence under a shorter name. Appending _SEQ to the full
            // table name would give 31 characters.
            if (tableName == "TBCOLDFILEGENERATORINSTANCE")
                sequenceName = "TBCOLDFILEGENINSTANCE";
            // For ORDERS this gives SELECT ORDERS_SEQ.CURRVAL FROM ORDERS. Oracle raises an error
            // for CURRVAL unless NEXTVAL was used earlier in the same session, so the insert must
            // run on this connection first.
            string sql = "SELECT " + sequenceName + "_SEQ.CURRVAL FROM " + tableName;

            return
                long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());
        }

        public string DBParameterPrefix()
        {
            return ":";
        }

        /// <summary>
        /// Always returns 0. Only the SQL Server providers read a real version.
        /// </summary>
        public long GetDatabaseVersion(IDbConnection dbConnection)
        {
            return 0;
        }

        #endregion
    }
}
