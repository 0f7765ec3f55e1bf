/*
 * Oracle backend for IProvider, built on System.Data.OracleClient. It creates connections from
 * StringConnection, OracleDataAdapter instances, and OracleParameter objects whose names carry a
 * ":" prefix. DataBaseHelper applies its text rewrite only to Informix connections, so Oracle
 * command text keeps its named markers. DAO lookup and transaction handling come from
 * DataBaseProvider.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL.Oracle
{
    public class OracleProvider : DataBaseProvider, IProvider
    {
        public OracleProvider()
        {
        }

        public OracleProvider(string strConnection)
            : base(strConnection)
        {

        }

        /// <summary>
        /// Only the exact lowercase text "timeout=150" is replaced with the given value. Otherwise
        /// the stored string is used unchanged, and StringConnection itself is never modified.
        /// </summary>
        public IDbConnection CreateConnection(string timeout = null)
        {
            if (timeout == null)
                return new OracleConnection(StringConnection);
            else
            {
                return new OracleConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
            }
        }

        public IDbDataAdapter CreateDataAdapter()
        {
            return new OracleDataAdapter();
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size)
        {
            OracleParameter parameter = new OracleParameter();
            // "Id" becomes ":Id" and ":Id" is kept; since only ':' is checked, "@Id" becomes
            // ":@Id".
            if (parameterName.Length != 0 && parameterName.Substring(0, 1) == ":")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = ":" + parameterName;
            }
            // A null value is sent as DBNull.Value, that is, as database NULL.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.Size = Size;

            return parameter;
        }

        /// <summary>
        /// Sets DbType but leaves Size at the OracleParameter default.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type)
        {
            OracleParameter parameter = new OracleParameter();
            if (parameterName.Length != 0 && parameterName.Substring(0, 1) == ":")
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
            OracleParameter parameter = new OracleParameter();
            if (parameterName.Length != 0 && parameterName.Substring(0, 1) == ":")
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
            // Both type and size are applied; callers that give no size elsewhere reach the other
            // overload with 0.
            parameter.Size = size;

            return parameter;
        }

        public string DBParameterPrefix()
        {
            return ":";

        }

        /// <summary>
        /// Not part of IProvider; returns 0 for any connection.
        /// </summary>
        public long GetDatabaseVersion(IDbConnection dbConnection)
        {
            return 0;
        }

    }
}
