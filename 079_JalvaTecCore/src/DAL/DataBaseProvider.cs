/*
 * Base class shared by the database providers. It holds the connection string, a registry of DAO
 * factories keyed by string, and wrappers that open connections and begin or commit transactions.
 * Derived providers fill the registry through RegisterDAO, and callers then use GetDAO or
 * GetExternalDAO to get a new DAO bound to a connection and, optionally, a transaction. The class
 * does not declare IProvider itself, but its public methods match IProvider members, so subclasses
 * that declare the interface take them from here. When a wrapper fails, it logs the error through
 * uUtil.WriteExceptionOnEventViewer and rethrows it as one of the library's exception types, with
 * the original as the inner exception.
 */
using System;
using System.Collections;
using System.Data;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Core;
using JalvaTec.Util;

namespace JalvaTec.Core.DAL
{
    /// <summary>
    /// Classe de provider de base de dados abstrato usada pelos demais providers
    /// </summary>
    public abstract class DataBaseProvider
    {
        /// <summary>
        /// Maps the GetKey() string of each factory to the factory itself.
        /// </summary>
        private Hashtable _DaoHashtable = new Hashtable();

        public string StringConnection { get; set; }

        public DataBaseProvider()
        {
        }

        public DataBaseProvider(string strConnection)
        {
            StringConnection = strConnection;
        }

        protected void RegisterDAO(IDatabaseDAOCreate creation)
        {
            // Registering a second factory under an existing key replaces the first.
            _DaoHashtable[creation.GetKey()] = creation;
        }

        public IDatabaseDAO GetDAO(string key, IDbConnection dbconnection)
        {
            // An unregistered key makes the Hashtable return null, so the next line throws
            // NullReferenceException.
            var creation = (IDatabaseDAOCreate)_DaoHashtable[key];
            var dao = creation.GetIDatabaseDAO();
            dao.SetConnection(dbconnection);
            // The DAO gets the provider held by DatabaseContext.Instance, which need not be this
            // instance. GetExternalDAO is the variant that takes the provider from the caller
            // instead.
            dao.DBProvider = DatabaseContext.Instance.Provider;
            return dao;
        }

        public IDatabaseDAO GetDAO(string key, IDbConnection dbconnection, IDbTransaction transaction)
        {
            var creation = (IDatabaseDAOCreate)_DaoHashtable[key];
            var dao = creation.GetIDatabaseDAO();
            dao.SetConnection(dbconnection);
            dao.SetTransaction(transaction);
            dao.DBProvider = DatabaseContext.Instance.Provider;
            return dao;
        }

        /// <summary>
        /// Carrega DAO externo de acordo com a chave passada como parâmetro
        /// O parâmetro "provider" vem com a aplicação externa "Context.Instance[ContextKeys.ProcessContext].Provider"
        /// </summary>
        /// <param name="key">Chave de acesso a base de dados</param>
        /// <param name="dbconnection">Conexão externa</param>
        /// <param name="transaction">Transação externa</param>
        /// <param name="provider">Provider externo</param>
        /// <returns></returns>
        public IDatabaseDAO GetExternalDAO(string key, IDbConnection dbconnection, IDbTransaction transaction, IProvider provider)
        {
            var creation = (IDatabaseDAOCreate)_DaoHashtable[key];
            var dao = creation.GetIDatabaseDAO();
            dao.SetConnection(dbconnection);
            dao.SetTransaction(transaction);
            dao.DBProvider = provider;
            return dao;
        }

        public void OpenConnection(IDbConnection conn)
        {
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e);
                throw new OpenConnectionException("Falha ao tentar abrir conexão com a base de dados!", e);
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
                uUtil.WriteExceptionOnEventViewer(e);
                throw new TransactiontException("Falha ao tentar iniciar uma transação!", e);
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
                uUtil.WriteExceptionOnEventViewer(e);
                throw new TransactiontException("Falha ao tentar iniciar uma transação!", e);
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
                try
                {
                    // When the commit fails, a rollback is attempted and any error it raises is
                    // swallowed, so the CommitException thrown below keeps the commit error as its
                    // cause.
                    trans.Rollback();
                }
                catch { }

                uUtil.WriteExceptionOnEventViewer(e);
                throw new CommitException("Falha ao tentar comitar transação!", e);
            }
        }
    }
}
