/*
 * IProvider lists what each database backend supplies: connections, adapters, transactions,
 * prefixed parameters and DAO lookup. DataBaseProvider holds the parts the backends share: the
 * connection string, a table of DAO creators keyed by string, and open, begin and commit wrappers
 * that log failures and rethrow them as DataBaseExceptions types. Backend subclasses implement the
 * rest of IProvider and call RegisterDAO from their constructors. GetDAO then builds a new DAO on
 * each call and hands it the connection, an optional transaction and the context's provider.
 */
using JalvaTec.eForms.PowerBIReport.Core.DAO;
using JalvaTec.eForms.PowerBIReport.Helper;
using System;
using System.Collections;
using System.Data;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL
{
    public interface IProvider
    {
        /// <summary>
        /// The shown implementations handle a non-null timeout by replacing the text "timeout=150"
        /// in the connection string.
        /// </summary>
        IDbConnection CreateConnection(string timeout = null);
        void CommitTransaction(IDbTransaction trans);
        void OpenConnection(IDbConnection conn);
        IDbTransaction BeginTransaction(IDbConnection conn);
        IDbDataAdapter CreateDataAdapter();

        IDataBaseDAO GetDAO(string key, IDbConnection connection);
        IDataBaseDAO GetDAO(string key, IDbConnection connection, IDbTransaction transaction);

        string DBParameterPrefix();
        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int size, DbType type);
        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, int Size);
        IDataParameter CreateParameter(string parameterName, object value, ParameterDirection direction, DbType type);
    }

    public class DataBaseProvider
    {
        public string StringConnection { get; set; }
        /// <summary>
        /// Per-instance table from key to IDataBaseDAOCreate; registering a second creator with the
        /// same key replaces the first.
        /// </summary>
        private Hashtable daos = new Hashtable();

        public DataBaseProvider()
        {
        }

        public DataBaseProvider(string strConnection)
        {
            StringConnection = strConnection;
        }

        protected void RegisterDAO(IDataBaseDAOCreate creation)
        {
            daos[creation.GetKey()] = creation;
        }

        public IDataBaseDAO GetDAO(string key, IDbConnection dbconnection)
        {
            // An unregistered key yields null here, so the next line throws.
            var daoCreation = (IDataBaseDAOCreate)daos[key];
            var dao = daoCreation.GetIDatabaseDAO();
            dao.SetConnection(dbconnection);
            // The DAO receives the context's provider, which is not necessarily this instance.
            dao.DBProvider = DataBaseContext.Instance.Provider;
            return dao;
        }

        public IDataBaseDAO GetDAO(string key, IDbConnection dbconnection, IDbTransaction transaction)
        {
            var daoCreation = (IDataBaseDAOCreate)daos[key];
            var dao = daoCreation.GetIDatabaseDAO();
            dao.SetConnection(dbconnection);
            dao.SetTransaction(transaction);
            dao.DBProvider = DataBaseContext.Instance.Provider;
            return dao;
        }

        public void OpenConnection(IDbConnection conn)
        {
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                ex.WriteExceptionOnEventViewer();
                throw new DataBaseExceptions.OpenConnectionException("Falha ao tentar abrir conexão com a base de dados!", ex);
            }
        }

        public IDbTransaction BeginTransaction(IDbConnection connection)
        {
            try
            {               
                // Any failure is logged and rethrown as TransactiontException with the original as
                // inner exception.
                return connection.BeginTransaction();
            }
            catch (Exception ex)
            {
                ex.WriteExceptionOnEventViewer();
                throw new DataBaseExceptions.TransactiontException("Falha ao tentar iniciar uma transação!", ex);
            }
        }

        public void CommitTransaction(IDbTransaction trans)
        {
            try
            {
                trans.Commit();
            }
            catch (Exception ex)
            {
                // A rollback is attempted and its own errors are discarded, so the commit error is
                // the one that is logged and wrapped.
                try
                {
                    trans.Rollback();
                }
                catch { }

                ex.WriteExceptionOnEventViewer();
                throw new DataBaseExceptions.CommitException("Falha ao tentar comitar transação!", ex);
            }
        }        
    }
}
