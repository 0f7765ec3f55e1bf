/*
 * SQL Server provider built on System.Data.SqlClient. It creates connections, data adapters and
 * at-sign parameters, reads the last identity value, and reads the server's major version. Unlike
 * SQLServerProvider, its CreateConnection uses the stored connection string as given, with no
 * application name added. Opening connections, handling transactions and looking up DAOs are
 * inherited from DataBaseProvider.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvaTec.Core.DAO;
using JalvaTec.Util;

namespace JalvaTec.Core.DAL.SQLServer
{
    public class PlataformaSQLServerProvider : DataBaseProvider, IProvider
    {
        public PlataformaSQLServerProvider()
        {
        }

        public PlataformaSQLServerProvider(string strConnection)
            : base(strConnection)
        {
        }

        #region IProvider Members

        public IDbDataAdapter CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            int Size)
        {
            var parameter = new SqlParameter();
            // @ is added unless the name already starts with it, so "Id" becomes "@Id" and an
            // empty name becomes "@".
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "@" + parameterName;
            }

            // A null value is sent as DBNull.Value.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            return parameter;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            DbType type)
        {
            var parameter = new SqlParameter();
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "@" + parameterName;
            }

            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.DbType = type;

            return parameter;
        }

        public IDbConnection CreateConnection(string timeout = null)
        {
            // A timeout only takes effect when the connection string contains the exact text
            // timeout=150.
            if (null==timeout) return new SqlConnection(StringConnection);
            else return new SqlConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
        }

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // @@identity is the last identity value created in the session on any table, not only
            // the named one, so it must be read on the connection that did the insert.
            string sql = "select @@identity from " + tableName;


            return
                long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());
        }

        public string DBParameterPrefix()
        {
            return "@";
        }

        public long GetDatabaseVersion(IDbConnection dbConnection)
        {
            long ret;
            try
            {
                // The method opens the passed connection itself, so the connection must be closed
                // on entry, and it is closed again on success.
                dbConnection.Open();
                var conn = dbConnection as SqlConnection;

                // The first two characters of the text returned by OnlyNumerics are parsed, so
                // text starting with 15 gives 15. If the connection is not a SqlConnection (conn
                // is null), the text is shorter than two characters, or opening fails, the
                // exception is caught and 0 is returned.
                ret = Convert.ToInt64(conn.ServerVersion.OnlyNumerics().Substring(0, 2));

                dbConnection.Close();
            }
            catch (Exception)
            {
                ret = 0;
            }

            return ret;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int size, DbType type)
        {
            var parameter = new SqlParameter();
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "@" + parameterName;
            }

            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.DbType = type;
            parameter.Size = size;

            return parameter;
        }

        #endregion
    }
}
