/*
 * Defines the IProvider contract that each database provider implements, the CreateNewProvider
 * delegate that returns one, and the DBProviders enum that numbers the database kinds.
 */
using System.Data;
using JalvaTec.Core.DAO;

namespace JalvaTec.Core.DAL
{
    public delegate IProvider CreateNewProvider();

    public enum DBProviders
    {
        /// <summary>
        /// XmlEnumAttribute makes XmlSerializer write the number text, such as "1", instead of the
        /// member name. Members without the attribute are serialized by name.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Firebird = 1,

        /// <summary>
        /// Description gives a display name. Firebird has none.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        [System.ComponentModel.Description("Sql Server")]
        SQLServer = 2,

        [System.Xml.Serialization.XmlEnumAttribute("3")]
        [System.ComponentModel.Description("Oracle")]
        Oracle = 3,

        [System.Xml.Serialization.XmlEnumAttribute("4")]
        [System.ComponentModel.Description("Informix")]
        Informix = 4,

        [System.Xml.Serialization.XmlEnumAttribute("5")]
        [System.ComponentModel.Description("DB2")]
        DB2 = 5,

        [System.Xml.Serialization.XmlEnumAttribute("6")]
        [System.ComponentModel.Description("MySql")]
        MySql = 6,

        // Providers the 069 Cold insert and nullify-grid code names; their stored values are not known from the code.
        OLEDB = 7,

        PostgreSQL = 8,

        // 066's integration dialog tells this provider apart; its value is not known from the code
        SQLite = 9
    }

    public interface IProvider
    {
        /// <summary>
        /// The implementations substitute a non-null timeout text into the connection string. A
        /// null timeout keeps the string as stored.
        /// </summary>
        IDbConnection CreateConnection(string timeout = null);

        void OpenConnection(IDbConnection conn);

        IDbTransaction BeginTransaction(IDbConnection conn);

        IDbTransaction BeginTransaction(IDbConnection conn, IsolationLevel iLevel);

        void CommitTransaction(IDbTransaction trans);

        IDbDataAdapter CreateDataAdapter();

        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size);

        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type);

        IDatabaseDAO GetDAO(string key, IDbConnection connection);

        IDatabaseDAO GetDAO(string key, IDbConnection connection, IDbTransaction transaction);

        IDatabaseDAO GetExternalDAO(string key, IDbConnection dbconnection, IDbTransaction transaction,
            IProvider provider);

        /// <summary>
        /// Returns the last generated identifier for tableName, read through the given connection
        /// and transaction.
        /// </summary>
        long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction);

        /// <summary>
        /// Matches the prefix that CreateParameter puts in front of parameter names, which is @, ?
        /// or : depending on the provider.
        /// </summary>
        string DBParameterPrefix();

        long GetDatabaseVersion(IDbConnection dbConnection);

        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int size, DbType type);
    }
}
