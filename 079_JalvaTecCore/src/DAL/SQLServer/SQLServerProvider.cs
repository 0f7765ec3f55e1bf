/*
 * SQL Server provider built on System.Data.SqlClient that also tags connections with an
 * application name. CreateConnection prefixes the stored connection string once with an
 * Application Name derived from the host, and keeps the change for later calls. Parameter naming,
 * identity and version reading follow the other SQL Server provider.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Hosting;
using JalvaTec.Core.DAO;
using JalvaTec.Util;

namespace JalvaTec.Core.DAL.SQLServer
{
    public class SQLServerProvider : DataBaseProvider, IProvider
    {
        public SQLServerProvider() { }

        public SQLServerProvider(string strConnection)
            : base(strConnection) { }

        #region IProvider Members

        public IDbDataAdapter CreateDataAdapter() => new SqlDataAdapter();

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            int Size)
        {
            var parameter = new SqlParameter();
            // Names get a leading @ unless they already have one, so "Id" becomes "@Id".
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

        public IDbConnection CreateConnection(string timeout = null)
        {
            // Any exception while building the name is swallowed, and the connection string is
            // then used as it was.
            try
            {
                // Because this check ignores case, a string that already names an application, or
                // one tagged on an earlier call, is left alone.
                if (StringConnection.IndexOf("Application Name", StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    string appName = null;
                    // If the first command-line argument contains iis in any case, the process is
                    // treated as a web host and its site name is used.
                    if (Environment.GetCommandLineArgs()[0].IndexOf("iis", StringComparison.InvariantCultureIgnoreCase) > -1)
                    {
                        appName = HostingEnvironment.SiteName;
                    }
                    else
                    {
                        // Otherwise the executable's name without folder or extension is used. For
                        // My.Tool.exe that is My.Tool, which becomes My Tool below.
                        appName = System.IO.Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]);
                    }
                    // A blank name adds nothing. Otherwise dots become spaces and the tag is
                    // written back into StringConnection, so it stays for later calls.
                    if (!string.IsNullOrWhiteSpace(appName))
                        StringConnection = "Application Name=E-Forms " + appName.Replace(".", " ") + ";" + StringConnection;
                }
            }
            catch
            {
            }
            // The timeout swap runs after tagging, and it only replaces the exact text
            // timeout=150.
            if (null == timeout) return new SqlConnection(StringConnection);
            else return new SqlConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
        }

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction) => long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "select @@identity from " + tableName).ToString());

        public string DBParameterPrefix() => "@";

        public long GetDatabaseVersion(IDbConnection dbConnection)
        {
            long ret;
            try
            {
                // Opens the passed connection itself and closes it on success. Any failure,
                // including a connection that is not a SqlConnection, returns 0.
                dbConnection.Open();
                var conn = dbConnection as SqlConnection;

                ret = Convert.ToInt64(conn.ServerVersion.OnlyNumerics().Substring(0, 2));

                dbConnection.Close();
            }
            catch (Exception)
            {
                ret = 0;
            }

            return ret;
        }

        #endregion
    }
}
