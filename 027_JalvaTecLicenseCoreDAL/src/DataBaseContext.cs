/*
 * Holds one named database setup (its provider and its own DataBaseTransaction) and runs SQL text
 * commands against it. Every command method hands a delegate to ExecuteConnection. That method
 * either wraps the call in a transaction it opens and commits itself, or joins the transaction
 * already open on the context. Readers are built from DataSets, so every command ends up in
 * DataBaseHelper's DataSet, scalar or non-query calls. IsDefault and IsThread are not read here;
 * the manager sets them to choose which context a thread uses.
 */
using JalvaTec.License.Core.DAL.SqlServer;
using System;
using System.Data;
using System.Data.Common;

namespace JalvaTec.License.Core.DAL
{
    internal class DataBaseContext
    {
        public DataBaseContext(string name, IProvider provider, TransactionAutomaticFlushEnum transactionAutomaticFlush)
        {
            TransactionAutomaticFlush = transactionAutomaticFlush;
            Name = name;
            Provider = provider;
            // Each context owns its own DataBaseTransaction, built around this instance.
            // Connection and transaction state live there, not in the context fields.
            DataBaseAccess = new DataBaseTransaction(this);
        }

        public DataBaseContext Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the Provider object and copies Name,
            // flags and flush mode. Only DataBaseAccess is replaced, so the clone starts with no
            // connection or transaction of its own. The manager relies on this to give each thread
            // a private copy of a registered context.
            DataBaseContext contextClone = (DataBaseContext)MemberwiseClone();
            contextClone.DataBaseAccess = new DataBaseTransaction(contextClone);

            return contextClone;
        }

        #region Properties

        #region Public

        public string Name { get; set; }
        public IProvider Provider { get; set; }
        public DataBaseTransaction DataBaseAccess { get; set; }
        public bool IsDefault { get; set; }
        public bool IsThread { get; set; }
        public TransactionAutomaticFlushEnum TransactionAutomaticFlush { get; set; }

        #endregion

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// The overloads without an isolation level use ReadCommitted. The level only takes effect
        /// when ExecuteConnection has to open its own transaction; inside an open one it is
        /// ignored.
        /// </summary>
        public DataSet ExecuteDataSet(string commandText, int timeout = 0)
        {
            return ExecuteConnection(
                (conn, trans) => DataBaseHelper.ExecuteDataSet(conn, trans, CommandType.Text, commandText, null, timeout),
                IsolationLevel.ReadCommitted);
        }

        public DataSet ExecuteDataSet(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return ExecuteConnection(
                (conn, trans) => DataBaseHelper.ExecuteDataSet(conn, trans, CommandType.Text, commandText, parameters, timeout),
                IsolationLevel.ReadCommitted);
        }

        public DataSet ExecuteDataSet(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return ExecuteConnection(
                (conn, trans) => DataBaseHelper.ExecuteDataSet(conn, trans, CommandType.Text, commandText, parameters, timeout),
                isolationLevel);
        }

        /// <summary>
        /// The reader is created over a fully filled DataSet, so every row is in memory before it
        /// returns. It holds no database connection.
        /// </summary>
        public IDataReader ExecuteReader(string commandText, int timeout = 0)
        {
            return ExecuteDataSet(commandText, timeout).CreateDataReader();
        }

        public IDataReader ExecuteReader(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return ExecuteDataSet(commandText, parameters, timeout).CreateDataReader();
        }

        public IDataReader ExecuteReader(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return ExecuteDataSet(commandText, parameters, isolationLevel, timeout).CreateDataReader();
        }

        public object ExecuteScalar(string commandText, int timeout = 0)
        {
            return ExecuteConnection(
              (conn, trans) => DataBaseHelper.ExecuteScalar(conn, trans, CommandType.Text, commandText, null, timeout),
              IsolationLevel.ReadCommitted);
        }

        public object ExecuteScalar(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return ExecuteConnection(
              (conn, trans) => DataBaseHelper.ExecuteScalar(conn, trans, CommandType.Text, commandText, parameters, timeout),
              IsolationLevel.ReadCommitted);
        }

        public object ExecuteScalar(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return ExecuteConnection(
              (conn, trans) => DataBaseHelper.ExecuteScalar(conn, trans, CommandType.Text, commandText, parameters, timeout),
              isolationLevel);
        }

        public int ExecuteNonQuery(string commandText, int timeout = 0)
        {
            return ExecuteConnection(
              (conn, trans) => DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, commandText, null, timeout),
              IsolationLevel.ReadCommitted);
        }

        public int ExecuteNonQuery(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return ExecuteConnection(
              (conn, trans) => DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, commandText, parameters, timeout),
              IsolationLevel.ReadCommitted);
        }

        public int ExecuteNonQuery(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return ExecuteConnection(
              (conn, trans) => DataBaseHelper.ExecuteNonQuery(conn, trans, CommandType.Text, commandText, parameters, timeout),
              isolationLevel);
        }

        /// <summary>
        /// Manual transaction control. While DataBaseAccess.Connection stays open,
        /// ExecuteConnection runs each command inside that transaction without committing it.
        /// </summary>
        public void OpenTransaction(IsolationLevel isolationLevel)
        {
            DataBaseAccess.OpenTransaction(isolationLevel);
        }

        public void CommitTransaction()
        {
            DataBaseAccess.CommitTransaction();
        }

        public void RollbackTransaction()
        {
            DataBaseAccess.RollbackTransaction();
        }

        #endregion

        #region Privates

        #region Connection

        /// <summary>
        /// Two modes. With no connection, or a closed one, it opens a transaction at the given
        /// level, runs the delegate and commits, so each call is its own unit of work. With an open
        /// connection it reuses the current connection and transaction and leaves the commit to
        /// whoever opened it.
        /// </summary>
        private T ExecuteConnection<T>(Func<IDbConnection, IDbTransaction, T> execute, IsolationLevel isolationLevel)
        {
            try
            {
                if (DataBaseAccess.Connection == null || DataBaseAccess.Connection.State == ConnectionState.Closed)
                {
                    DataBaseAccess.OpenTransaction(isolationLevel);

                    var result = execute(DataBaseAccess.Connection, DataBaseAccess.Transaction);

                    DataBaseAccess.CommitTransaction();

                    return result;
                }
                else
                {
                    return execute(DataBaseAccess.Connection, DataBaseAccess.Transaction);
                }
            }
            catch (Exception ex)
            {
                // Rollback runs in both modes, so a failed command also rolls back a transaction
                // the caller opened. The error is then logged and rethrown.
                DataBaseAccess.RollbackTransaction();

                LogEvent.EventWriteErrorFormat("Erro ao executar o comando. Erro: {0}", ex.Message);
                throw ex;
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
