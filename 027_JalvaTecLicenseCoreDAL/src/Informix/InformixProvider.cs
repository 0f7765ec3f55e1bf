/*
 * Implements IProvider for Informix with IBM.Data.Informix types and inherits the open, begin and
 * commit wrappers from DataBaseProvider. Connections are built from the inherited
 * StringConnection, and parameters are named with an "@" prefix. Identity lookup is not available
 * on this provider.
 */
using System;
using System.Data;
using IBM.Data.Informix;

namespace JalvaTec.License.Core.DAL.Informix
{
    internal class InformixProvider : DataBaseProvider, IProvider
    {
        public InformixProvider() : base() { }
        public InformixProvider(string strConnection) : base(strConnection) { }

        public IDbConnection CreateConnection() 
        {            
            return new IfxConnection(StringConnection);
        }

        public IDbDataAdapter CreateDataAdapter() 
        {
            return new IfxDataAdapter();
        }

        /// <summary>
        /// Size is applied to the parameter.
        /// </summary>
        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size) {
            IfxParameter dp = new IfxParameter();

            // Normalises the name to one leading "@": "id" becomes "@id" and "@id" is kept. The
            // length check keeps Substring from throwing on an empty name, which becomes just "@".
            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = "@" + parameterName;

            // A null value is sent as DBNull.Value, so the parameter is passed as SQL NULL rather
            // than left unset.
            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.Size = Size;
            return dp;
        }

        public IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type) {
            IfxParameter dp = new IfxParameter();

            if (parameterName.Length > 0 && parameterName.Substring(0, 1) == "@")
                dp.ParameterName = parameterName;
            else
                dp.ParameterName = "@" + parameterName;

            dp.Value = value ?? DBNull.Value;
            dp.Direction = direction;
            dp.DbType = type;
            return dp;
        }

        public long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // Every call throws, so callers on Informix cannot get generated keys through this
            // method.
            throw new NotSupportedException();
        }

        public string DBParameterPrefix()
        {
            return "@";
        }

        public DBProviders DBProvider()
        {
            return DBProviders.INFORMIX;
        }
    }
}
