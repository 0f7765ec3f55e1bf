using System;
using System.Data;
using MySql.Data.MySqlClient;
using JalvaTec.Core.DAO;

namespace JalvaTec.Core.DAL.MySql
{
    public class MySqlProvider : DataBaseProvider, IProvider
    {
        public MySqlProvider()
        {
        }

        public MySqlProvider(string strConnection)
            : base(strConnection)
        {
        }

        #region IProvider Members

        /// <summary>
        /// Only the exact text timeout=150 is replaced, so timeout "60" yields timeout=60. Without
        /// that text, the connection string is used as is.
        /// </summary>
        public IDbConnection CreateConnection(string timeout = null)
        {
            if (null == timeout) return new MySqlConnection(StringConnection);
            else return new MySqlConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
        }

        public IDbDataAdapter CreateDataAdapter() => new MySqlDataAdapter();

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            int Size)
        {
            var parameter = new MySqlParameter();
            // Names are normalized to start with ?, so "Id" becomes "?Id", "?Id" stays as it is,
            // and an empty name becomes "?".
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "?")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "?" + parameterName;
            }

            // A null value becomes DBNull.Value, so the parameter sends SQL NULL.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;

            return parameter;
        }


        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            DbType type)
        {
            var parameter = new MySqlParameter();
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "?")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "?" + parameterName;
            }

            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.DbType = type;


            return parameter;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int size, DbType type)
        {
            var parameter = new MySqlParameter();
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "?")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "?" + parameterName;
            }

            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.DbType = type;
            parameter.Size = size;


            return parameter;
        }

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // LAST_INSERT_ID() is tracked per connection, so dbConnection must be the connection
            // that ran the insert. The table only fills the FROM clause, and long.Parse throws
            // FormatException on non-numeric text.
            string sql = "SELECT LAST_INSERT_ID() from " + tableName;

            return
                long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());
        }

        public string DBParameterPrefix()
        {
            return "?";
        }

        /// <summary>
        /// Always returns 0, the same value the SQL Server providers fall back to when they cannot
        /// read the version.
        /// </summary>
        public long GetDatabaseVersion(IDbConnection dbConnection)
        {
            return 0;
        }

        #endregion
    }
}
