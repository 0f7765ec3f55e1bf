/*
 * Handles create, update, delete and lookup of entry instances by passing each call to the entry
 * instance DAO that the shared database provider supplies. Writes open a connection, begin a
 * transaction, hand both to the DAO, then commit. Reads get a DAO with only the connection, and
 * this class neither opens it nor begins a transaction. Only the update refreshes the entry
 * document cache, and it does so after the commit, once the connection is disposed.
 * CheckEntryInstance is a separate validation step that callers run themselves, since no method
 * here calls it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Cache.EntryDocuments;

namespace JalvaTec.eForms.Services.Business.EntryInstance
{
    /// <summary>
    /// This class implements the methods for the entry instance service
    /// </summary>
    public class EntryInstanceServiceImpl : IEntryInstanceService, IBusinessService
    {

        #region IEntryInstanceService Members
        /// <summary>
        /// Inserts the instance in its own transaction. If the DAO throws, CommitTransaction is
        /// skipped and the using block still disposes the connection.
        /// </summary>
        public void AddEntryInstance(EntryInstanceVO instance)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                // The transaction is begun only after OpenConnection because it needs an open
                // connection.
                IDbTransaction trans = provider.BeginTransaction(conn);
                // Passing trans makes the DAO's commands run inside this transaction, so the
                // commit on the next lines covers them.
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn, trans);
                dao.AddEntryInstance(instance);
                provider.CommitTransaction(trans);
            }
        }

        public void UpdateEntryInstance(EntryInstanceVO instance)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn, trans);
                dao.UpdateEntryInstance(instance);
                provider.CommitTransaction(trans);
            }
            // The cache is refreshed only after the database change has been committed. If the DAO
            // or the commit throws, this line is never reached and the cache keeps its previous
            // state.
            EntryCacheUpdater.UpdateInstance(instance);
        }

        public void RemoveEntryInstance(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                IDbTransaction trans = provider.BeginTransaction(conn);
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn, trans);
                dao.RemoveEntryInstance(id);
                provider.CommitTransaction(trans);
            }
        }

        public List<EntryInstanceVO> FindAllEntryInstances()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                // No transaction is passed and OpenConnection is not called here.
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn);
                // Returning inside the using block computes the result before the connection is
                // disposed.
                return dao.FindAllEntryInstances();
            }
        }

        public EntryInstanceVO FindEntryInstanceById(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn);
                return dao.FindEntryInstanceById(id);
            }
        }

        public EntryInstanceVO FindEntryInstanceByControlId(long controlId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn);
                return dao.FindEntryInstanceByControlId(controlId);
            }
        }

        public EntryInstanceVO FindEntryInstanceByExecutorId(long executorId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn);
                return dao.FindEntryInstanceByExecutorId(executorId);
            }
        }

        public EntryInstanceVO FindEntryInstanceByServiceName(String serviceName)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IEntryInstanceDAO dao = (IEntryInstanceDAO)provider.GetDAO(DAOConst.EntryInstanceDAO, conn);
                return dao.FindEntryInstanceByServiceName(serviceName);
            }
        }

        public void CheckEntryInstance(EntryInstanceVO instance)
        {
            // A null or empty Name throws a BusinessException whose Portuguese message says the
            // instance name must be filled in. A null instance throws a NullReferenceException
            // before the check runs.
            if (String.IsNullOrEmpty(instance.Name))
                throw new BusinessException("O nome da instância deve estar preenchido");
        }
        #endregion
    }
}
