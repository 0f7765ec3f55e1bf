/*
 * Defines the shared provider base and the per-context transaction holder. The base stores the
 * connection string and wraps opening a connection, beginning a transaction and committing one;
 * each wrapper logs the driver's message through LogEvent and rethrows a plain Exception with the
 * original as InnerException. DataBaseTransaction keeps one connection and one transaction for its
 * DataBaseContext and gets both through the context's Provider. A new transaction first settles
 * any still-live one according to the context's TransactionAutomaticFlush. Commit and rollback
 * then dispose the transaction and close the connection, so the next open starts from scratch.
 */
using System;
using System.Data;

namespace JalvaTec.License.Core.DAL
{
    internal abstract class DataBaseProvider
    {
        public string StringConnection { get; set; }

        /// <summary>
        /// With this constructor StringConnection stays null until it is assigned, and each
        /// provider's CreateConnection passes it on as it is.
        /// </summary>
        public DataBaseProvider() { }

        public DataBaseProvider(string strConnection)
        {
            StringConnection = strConnection;
        }

        /// <summary>
        /// Callers that catch driver-specific exception types must look at InnerException, because
        /// only a plain Exception escapes here.
        /// </summary>
        public void OpenConnection(IDbConnection conn)
        {
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                LogEvent.EventWriteErrorFormat("Falha ao tentar abrir conexão com a base de dados! Erro: {0}", e.Message);
                throw new Exception("Falha ao tentar abrir conexão com a base de dados!", e);
            }
        }

        public IDbTransaction BeginTransaction(IDbConnection connection)
        {
            try
            {
                return connection.BeginTransaction();
            }
            catch (Exception e)
            {
                LogEvent.EventWriteErrorFormat("Falha ao tentar iniciar uma transação! Erro: {0}", e.Message);
                throw new Exception("Falha ao tentar iniciar uma transação!", e);
            }
        }

        public IDbTransaction BeginTransaction(IDbConnection connection, IsolationLevel iLevel)
        {
            try
            {
                return connection.BeginTransaction(iLevel);
            }
            catch (Exception e)
            {
                LogEvent.EventWriteErrorFormat("Falha ao tentar iniciar uma transação! Erro: {0}", e.Message);
                throw new Exception("Falha ao tentar iniciar uma transação!", e);
            }
        }

        public void CommitTransaction(IDbTransaction trans)
        {
            try
            {
                trans.Commit();
            }
            catch (Exception e)
            {
                // The rollback attempt's own failure is swallowed so that the commit error is the
                // one logged and rethrown.
                try
                {
                    trans.Rollback();
                }
                catch { }
                LogEvent.EventWriteErrorFormat("Falha ao tentar comitar transação! Erro: {0}", e.Message);
                throw new Exception("Falha ao tentar comitar transação!", e);
            }
        }
    }

    /// <summary>
    /// Esta é uma classe para abstrair e encapsular todos os recursos relacionados a transações de banco de dados.
    /// Esta classe deve ser utilizada <u><b>por conexão de banco</b></u>,
    /// ou seja: uma <u><b>transação de banco para cada instância de <see cref="DataBaseContext"/></b></u>.
    /// </summary>
    internal class DataBaseTransaction
    {
        /// <summary>
        /// Supplies the Provider used to create, open and begin, and the flush policy applied to an
        /// unfinished transaction.
        /// </summary>
        DataBaseContext _dbContext;

        /// <summary>
        /// Transação atual
        /// </summary>
        public IDbTransaction Transaction;
        /// <summary>
        /// Conexão para a transação
        /// </summary>
        public IDbConnection Connection;

        public DataBaseTransaction(DataBaseContext dbContext)
        {
            _dbContext = dbContext;
        }

        public DataBaseTransaction Clone()
        {
            // The copy is shallow, so it shares the same Transaction, Connection and context
            // objects as the original.
            return (DataBaseTransaction)this.MemberwiseClone();
        }

        /// <summary>
        /// Abre uma transação a partir da conexão atual
        /// </summary>
        /// <param name="isolationLevel">Define o IsolationLevel</param>
        public void OpenTransaction(IsolationLevel isolationLevel)
        {
            // This must run before the fields are touched: with Commit or Rollback, EndTransaction
            // nulls Connection, so a fresh connection is created below.
            CheckTransactionState();

            if (Connection == null)
            {
                Connection = _dbContext.Provider.CreateConnection();
            }

            // A connection left open from earlier is reused as it is; only a closed one is opened
            // again.
            if (Connection.State == ConnectionState.Closed)
            {
                _dbContext.Provider.OpenConnection(Connection);
            }

            this.Transaction = _dbContext.Provider.BeginTransaction(Connection, isolationLevel);
        }

        /// <summary>
        /// Confirma uma transação pendente, e a finaliza.
        /// </summary>
        public void CommitTransaction() 
        {
            // When no transaction is live this does nothing, so a second call after a commit is
            // harmless because Transaction is already null.
            if (TransactionIsAlive()) 
            {
                this.Transaction.Commit();
                EndTransaction();
            }
        }

        /// <summary>
        /// Desfaz uma transação pendente, e a finaliza.
        /// </summary>
        public void RollbackTransaction() 
        {
            if (TransactionIsAlive()) 
            {
                this.Transaction.Rollback();
                EndTransaction();
            }
        }
        
        /// <summary>
        /// Finaliza uma transação.
        /// </summary>
        private void EndTransaction()
        {
            // Disposes the transaction before closing the connection, then nulls both so that
            // TransactionIsAlive is false and OpenTransaction builds a new connection.
            this.Transaction.Dispose();
            this.Transaction = null;
            this.Connection.Close();
            this.Connection.Dispose();
            this.Connection = null;
        }

        private bool TransactionIsAlive() 
        {
            // A transaction counts as live only if it exists, still reports a connection, and that
            // connection is not Closed.
            return this.Transaction != null && this.Transaction.Connection != null && this.Transaction.Connection.State != ConnectionState.Closed;
        }

        private void CheckTransactionState()
        {
            if (TransactionIsAlive())
            {
                LogEvent.EventWriteWarning("Uma transação não foi finalizada corretamente. Será aplicada o plano de contingência configurado.");
                // DoNothing, like any other value, falls to default and leaves the live
                // transaction and its connection as they are.
                switch (_dbContext.TransactionAutomaticFlush)
                {
                    case TransactionAutomaticFlushEnum.Commit:
                        this.CommitTransaction();
                        break;
                    case TransactionAutomaticFlushEnum.Rollback:
                        this.RollbackTransaction();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
