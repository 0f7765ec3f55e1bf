using System.Data;
using System.ComponentModel;

namespace JalvaTec.License.Core.DAL
{
    /// <summary>Esta é uma lista e enumerador das bases de dados.
    /// </summary>
    public enum DBProviders
    {
        /// <summary>
        /// Values are implicit from zero, so inserting or reordering members changes the stored or
        /// compared numbers.
        /// </summary>
        [Description("Firebird")]
        Firebird,
        [Description("Sql Server")]
        SqlServer,
        /// <summary>
        /// OracleMS and Oracle share the description "Oracle", so a lookup by description cannot
        /// tell them apart.
        /// </summary>
        [Description("Oracle")]
        OracleMS,
        [Description("Oracle")]
        Oracle,
        [Description("DB2")]
        DB2,
        [Description("ODBC")]
        ODBC,
        [Description("Informix")]
        INFORMIX,
        [Description("MySql")]
        MySql
    }

    /// <summary>
    /// One implementation per database; OpenConnection, BeginTransaction and CommitTransaction are
    /// met by DataBaseProvider, the rest by each provider.
    /// </summary>
    public interface IProvider
    {
                
        /// <summary>
        /// Cria uma nova conexão para o provedor de dados.
        /// </summary>
        /// <returns>Retorna a conexão</returns>
        IDbConnection CreateConnection();

        /// <summary>
        /// Abre a conexão de banco.
        /// </summary>
        void OpenConnection(IDbConnection conn);

        /// <summary>
        /// Inicia uma transação.
        /// </summary>
        /// <returns>Retorna uma transação.</returns>
        IDbTransaction BeginTransaction(IDbConnection conn);

        /// <summary>
        /// Inicia uma transação com IsolationLevel.
        /// </summary>
        /// <param name="iLevel">IsolationLevel da Transação</param>
        /// <returns>Retorna uma transação.</returns>
        IDbTransaction BeginTransaction(IDbConnection conn, IsolationLevel iLevel);

        /// <summary>
        /// Confirma uma transação.
        /// </summary>
        /// <param name="trans">Transação a ser comitada.</param>
        void CommitTransaction(IDbTransaction trans);

        IDbDataAdapter CreateDataAdapter();

        /// <summary>
        /// Both overloads add the provider's own prefix and turn a null value into DBNull.Value.
        /// </summary>
        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size);

        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type);

        /// <summary>
        /// Only SQL Server implements this; the other providers throw NotSupportedException.
        /// </summary>
        long GetIdentity(string tableName, IDbConnection dbConnection, IDbTransaction dbTransaction);

        /// <summary>
        /// Must match the prefix CreateParameter adds, so SQL text built with it binds by name.
        /// </summary>
        string DBParameterPrefix();

        DBProviders DBProvider();
    }
}
