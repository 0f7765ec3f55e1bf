/*
 * Implements IProvider for Oracle with System.Data.OracleClient types and inherits the open, begin
 * and commit wrappers from DataBaseProvider. Parameters use the ":" bind prefix that
 * DBParameterPrefix also reports. DBProvider returns Oracle, not OracleMS, and identity lookup is
 * not supported.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace JalvaTec.License.Core.DAL.Oracle
{
    internal class OracleProvider : DataBaseProvider, IProvider
    {
        public OracleProvider() : base() { }
        public OracleProvider(string strConnection) : base(strConnection) { }

        public IDbConnection CreateConnection()
        {            
            return new OracleConnection(StringConnection);
        }

        public IDbDataAdapter CreateDataAdapter()
        {
            return new OracleDataAdapter();
        }

        /// <summary>
        /// Size is applied to the parameter.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size)
        {
            OracleParameter dp = new OracleParameter();

            // Ensures one leading colon: "id" becomes ":id" and ":id" is kept. An empty name skips
            // Substring and becomes ":".
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == ":")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = ":" +parameterName;
            // Null becomes DBNull.Value so the driver binds a SQL NULL.
            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.Size = Size;
            return dp;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type)
        {
            OracleParameter dp = new OracleParameter();

            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == ":")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = ":" +parameterName;
            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.DbType = type;
            return dp;
        }

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // Always throws NotSupportedException, whatever table is passed.
            throw new NotSupportedException();
        }

        public string DBParameterPrefix()
        {
            return ":";
        }

        public DBProviders DBProvider()
        {
            return DBProviders.Oracle;
        }
    }
}
