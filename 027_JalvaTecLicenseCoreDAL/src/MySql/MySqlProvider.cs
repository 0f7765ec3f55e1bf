using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace JalvaTec.License.Core.DAL.MySql
{
    internal class MySqlProvider : DataBaseProvider, IProvider
    {
        public MySqlProvider() : base() { }
        public MySqlProvider(string strConnection) : base(strConnection) { }

        public IDbConnection CreateConnection()
        {
            return new MySqlConnection(StringConnection);
        }

        public IDbDataAdapter CreateDataAdapter()
        {
            return new MySqlDataAdapter();
        }

        /// <summary>
        /// Size is applied to the parameter.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size)
        {
            MySqlParameter dp = new MySqlParameter();

            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = "@" + parameterName;
            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.Size = Size;
            return dp;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type)
        {
            MySqlParameter dp = new MySqlParameter();

            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = "@" + parameterName;
            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.DbType = type;
            return dp;
        }

        /// <summary>
        /// Not available for this database; callers must branch on DBProvider() before asking for
        /// an identity.
        /// </summary>
        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            throw new NotSupportedException();
        }

        public string DBParameterPrefix()
        {
            return "@";
        }

        public DBProviders DBProvider()
        {
            return DBProviders.MySql;
        }
    }
}
