/*
 * Supplies the DB2 versions of the provider operations: connections, data adapters, parameters
 * named with an at-sign prefix, and the current value of a table's sequence. Opening connections,
 * handling transactions and looking up DAOs are inherited from DataBaseProvider, which also holds
 * StringConnection.
 */
using System;
using System.Data;
using IBM.Data.DB2;
using JalvaTec.Core.DAO;

namespace JalvaTec.Core.DAL.DB2
{
    public class DB2Provider : DataBaseProvider, IProvider
    {
        public DB2Provider()
        {
        }

        public DB2Provider(string strConnection)
            : base(strConnection)
        {
        }

        #region IProvider Members

        /// <summary>
        /// A timeout is applied only by replacing the exact, case-sensitive text timeout=150 in the
        /// connection string. For example, timeout "30" turns timeout=150 into timeout=30, and a
        /// string without that text is used unchanged.
        /// </summary>
        public IDbConnection CreateConnection(string timeout = null)
        {
            if (null == timeout) return new DB2Connection(StringConnection);
            else return new DB2Connection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
        }

        public IDbDataAdapter CreateDataAdapter() => new DB2DataAdapter();

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            int Size)
        {
            var parameter = new DB2Parameter();
            // A name that already starts with @ is kept, and any other name, including an empty
            // one, gets @ in front, so "Id" becomes "@Id". A null name throws on Length.
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
            {
                parameter.ParameterName = parameterName;
            }
            else
            {
                parameter.ParameterName = "@" + parameterName;
            }

            // A null value is stored as DBNull.Value, so the database receives NULL.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;

            return parameter;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            DbType type)
        {
            var parameter = new DB2Parameter();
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
            var parameter = new DB2Parameter();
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

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // For tableName ORDERS this builds SELECT ORDERS_ID_SEQ.CURRVAL FROM ORDERS.
            // long.Parse then reads the text of the scalar and throws FormatException if that text
            // is not an integer.
            string sql = "SELECT " + tableName + "_ID_SEQ.CURRVAL FROM " + tableName;

            return
                long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());
        }

        public string DBParameterPrefix()
        {
            return "@";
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
