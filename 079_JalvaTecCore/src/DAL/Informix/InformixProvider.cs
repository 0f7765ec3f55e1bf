using System;
using System.Data;
using IBM.Data.Informix;
using JalvaTec.Core.DAO;

namespace JalvaTec.Core.DAL.Informix
{
    public class InformixProvider : DataBaseProvider, IProvider
    {
        public InformixProvider()
        {
        }

        public InformixProvider(string strConnection)
            : base(strConnection)
        {
        }

        #region IProvider Members

        public IDbConnection CreateConnection(string timeout = null)
        {
            if (null == timeout) return new IfxConnection(StringConnection);
            else return new IfxConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));
        }

        public IDbDataAdapter CreateDataAdapter() => new IfxDataAdapter();

        /// <summary>
        /// Size is not applied in this overload.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction,
            int Size)
        {
            var parameter = new IfxParameter();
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
            var parameter = new IfxParameter();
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
            var parameter = new IfxParameter();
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

        /// <summary>
        /// The id is taken as MAX of the key column, not from the session. A concurrent insert into
        /// the same table can therefore return another session's id.
        /// </summary>
        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // The key column defaults to "ID". Only the three tables below use their own column
            // name. The match ignores case.
            string tableId = "ID";

            switch (tableName.ToUpper())
            {
                case "TBLOGDOCUMENT":
                    tableId = "LOGDOCID";
                    break;
                case "TBPROCESSDATA":
                    tableId = "PROCESSDATAID";
                    break;
                case "TBPROCESS":
                    tableId = "PROCESSID";
                    break;
            }

            // E.g. "tbprocess" gives SELECT MAX(PROCESSID) FROM tbprocess. An empty table gives
            // NULL, and the parse then fails.
            string sql = string.Format("SELECT MAX({0}) FROM {1}", tableId, tableName);

            return
                long.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString());
        }

        public string DBParameterPrefix()
        {
            return "@";
        }

        /// <summary>
        /// The version is always 0 for Informix.
        /// </summary>
        public long GetDatabaseVersion(IDbConnection dbConnection)
        {
            return 0;
        }

        #endregion
    }
}
