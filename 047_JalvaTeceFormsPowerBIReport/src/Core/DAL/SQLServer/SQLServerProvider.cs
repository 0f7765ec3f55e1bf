/*
 * SQL Server backend for IProvider, built on System.Data.SqlClient. It supplies SqlDataAdapter
 * instances and "@"-prefixed SqlParameter objects. Its connections first get an Application Name
 * added to the stored connection string. DAO lookup and transaction handling come from
 * DataBaseProvider.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL.SQLServer
{
    public class SQLServerProvider : DataBaseProvider, IProvider
    {
        public SQLServerProvider()
        {
        }

        public SQLServerProvider(string strConnection)
            : base(strConnection)
        {

        }

        public IDbDataAdapter CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size)
        {
            SqlParameter parameter = new SqlParameter();
            // "Id" becomes "@Id" and "@Id" is kept as is; an empty name becomes "@".
            if (parameterName.Length != 0 && parameterName.Substring(0, 1) == "@")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "@" + parameterName;
            }
            // A null value is sent as DBNull.Value, that is, as database NULL.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.Size = Size;

            return parameter;
        }

        /// <summary>
        /// Sets DbType but leaves Size at the SqlParameter default.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type)
        {
            SqlParameter parameter = new SqlParameter();
            if (parameterName.Length != 0 && parameterName.Substring(0, 1) == "@")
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
            SqlParameter parameter = new SqlParameter();
            if (parameterName.Length != 0 && parameterName.Substring(0, 1) == "@")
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

        /// <summary>
        /// Tags the connection string with an application name once, then builds the connection.
        /// The tag is written back to StringConnection, so later calls find "Application Name"
        /// already present and skip this step.
        /// </summary>
        public IDbConnection CreateConnection(string timeout = null)
        {
            try
            {
                if (StringConnection.IndexOf("Application Name", StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    string appName = null;
                    // When the first command-line argument contains "iis" in any case, the hosting
                    // site name is used. Otherwise the executable's file name without its
                    // extension is used.
                    if (Environment.GetCommandLineArgs()[0].IndexOf("iis", StringComparison.InvariantCultureIgnoreCase) > -1)
                    {
                        appName = System.Web.Hosting.HostingEnvironment.SiteName;
                    }
                    else
                    {
                        appName = System.IO.Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]);
                    }

                    // Dots become spaces; e.g. Report.Service.exe gives "Application Name=E-Forms
                    // Report Service;" in front of the existing string. A null or blank name adds
                    // nothing.
                    if (!string.IsNullOrWhiteSpace(appName))
                        StringConnection = "Application Name=E-Forms " + appName.Replace(".", " ") + ";" + StringConnection;
                }
            }
            catch
            {
            }
            // Any failure while tagging is ignored and the string is used as it was. A non-null
            // timeout replaces the exact text "timeout=150", as in the other backends.
            if (timeout == null)
                return new SqlConnection(StringConnection);
            else
            {
                return new SqlConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
            }
        }


        public string DBParameterPrefix()
        {
            return "@";

        }

    }
}
