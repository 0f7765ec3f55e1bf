/*
 * Informix backend for IProvider, built on IBM.Data.Informix. It creates connections from
 * StringConnection, IfxDataAdapter instances, and IfxParameter objects whose names carry an "@"
 * prefix. DataBaseHelper rewrites each @name in command text to a positional ?, so values bind by
 * the order in which parameters were added, not by name. DAO lookup and transaction handling come
 * from DataBaseProvider.
 */
using System;
using System.Data;
using IBM.Data.Informix;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL.Informix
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

        /// <summary>
        /// Only the exact lowercase text "timeout=150" is replaced; e.g. timeout "300" turns
        /// "...;timeout=150;..." into "...;timeout=300;...". A string without that text is used
        /// unchanged, and StringConnection itself is never modified.
        /// </summary>
        public IDbConnection CreateConnection(string timeout = null)
        {
            if (timeout == null)
                return new IfxConnection(StringConnection);
            else
            {
                return new IfxConnection(StringConnection.Replace("timeout=150", "timeout=" + timeout));

            }
        }

        public IDbDataAdapter CreateDataAdapter()
        {
            return new IfxDataAdapter();
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size)
        {
            IfxParameter parameter = new IfxParameter();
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
            // Callers that give no size reach this point with 0.
            parameter.Size = Size;

            return parameter;
        }

        /// <summary>
        /// Sets DbType but leaves Size at the IfxParameter default.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type)
        {
            IfxParameter parameter = new IfxParameter();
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
            IfxParameter parameter = new IfxParameter();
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

        public string DBParameterPrefix()
        {
            return "@";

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
