/*
 * Builds MySQL client connections, data adapters and parameters behind IProvider, using the
 * connection string kept by DataBaseProvider. Parameter names are normalized to the "@" prefix
 * that DBParameterPrefix reports.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL.MySql
{
    /// <summary>
    /// MySQL/MariaDB provider, in the pattern of the SQL Server, Oracle and Informix providers.
    /// </summary>
    public class MySqlProvider : DataBaseProvider, IProvider
    {
        public MySqlProvider()
        {
        }

        public MySqlProvider(string strConnection)
            : base(strConnection)
        {

        }

        public IDbConnection CreateConnection(string timeout = null)
        {
            if (timeout == null)
                return new MySqlConnection(StringConnection);
            else
            {
                // The timeout takes effect only when the connection string contains exactly
                // "timeout=150", matched case-sensitively. For example, timeout "300" turns it
                // into "timeout=300"; otherwise the string is used unchanged.
                return new MySqlConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
            }
        }

        public IDbDataAdapter CreateDataAdapter()
        {
            return new MySqlDataAdapter();
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size)
        {
            MySqlParameter parameter = new MySqlParameter();
            // A name that already starts with "@" is kept as it is. Any other name, including an
            // empty one, gets "@" in front, so "QUANTITY" becomes "@QUANTITY".
            if (parameterName.Length != 0 && parameterName.Substring(0, 1) == "@")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "@" + parameterName;
            }
            // A null value is sent as SQL NULL.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.Size = Size;

            return parameter;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type)
        {
            // The overloads chain together. This one starts from size 0 and then sets the DbType,
            // and the next one starts from this result and sets the size last.
            MySqlParameter parameter = (MySqlParameter)CreateParameter(parameterName, value, direction, 0);
            parameter.DbType = type;

            return parameter;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int size, DbType type)
        {
            MySqlParameter parameter = (MySqlParameter)CreateParameter(parameterName, value, direction, type);
            parameter.Size = size;

            return parameter;
        }

        public string DBParameterPrefix()
        {
            return "@";
        }
    }
}
