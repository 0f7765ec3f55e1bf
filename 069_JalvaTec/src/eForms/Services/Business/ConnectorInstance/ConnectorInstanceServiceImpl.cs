/*
 * Manages connector-instance records by forwarding each call to the connector-instance DAO, which
 * it gets from the shared DatabaseContext provider. Every method creates and disposes its own
 * connection, so no state is kept between calls. Add, Update and Remove open the connection, run
 * the DAO inside a transaction and commit it. Update then also pushes the saved instance to
 * OutCacheUpdater. Lookups fetch the DAO without a transaction. CheckConnectorInstance is a
 * separate validation step: it reuses FindConnectorInstanceByRemotingPort to reject a blank name
 * or a port already held by another instance.
 */
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.ConnectorInstance
{
    public class ConnectorInstanceServiceImpl : IConnectorInstanceService
    {
        public void AddConnectorInstance(VO.ConnectorInstance.ConnectorInstanceVO instance)
        {
            // The provider is read from the singleton on every call. The using block disposes the
            // connection whether the DAO succeeds or throws.
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                // Passing this transaction to GetDAO ties the DAO's statements to it. If
                // AddConnectorInstance throws, CommitTransaction is skipped and the exception
                // leaves the method.
                var transaction = provider.BeginTransaction(connection);
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection, transaction);
                dao.AddConnectorInstance(instance);
                provider.CommitTransaction(transaction);
            }
            
        }

        public void UpdateConnectorInstance(VO.ConnectorInstance.ConnectorInstanceVO instance)
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var transaction = provider.BeginTransaction(connection);
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection, transaction);
                dao.UpdateConnectorInstance(instance);
                provider.CommitTransaction(transaction);
            }

            // This runs outside the using block, after the commit has returned, so the
            // out-documents cache is refreshed only when the database update succeeded. An
            // exception from the DAO or from the commit skips it.
            OutCacheUpdater.UpdateInstance(instance);
        }

        public void RemoveConnectorInstance(long id)
        {
            // Removal commits the same way as Add but, unlike Update, triggers no cache refresh.
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var transaction = provider.BeginTransaction(connection);
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection, transaction);
                dao.RemoveConnectorInstance(id);
                provider.CommitTransaction(transaction);
            }
        }

        public List<VO.ConnectorInstance.ConnectorInstanceVO> FindAllConnectorInstances()
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                // The fixed version string "1.0" selects which instances the DAO returns.
                // FindAllNewConnectorInstances runs the same query with "2.0".
                return dao.FindAllConnectorInstances("1.0");
            }
        }

        public List<VO.ConnectorInstance.ConnectorInstanceVO> FindAllNewConnectorInstances()
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                // Same DAO query as FindAllConnectorInstances, differing only in the "2.0" version
                // argument.
                return dao.FindAllConnectorInstances("2.0");
            }
        }

        public VO.ConnectorInstance.ConnectorInstanceVO FindConnectorInstanceById(long id)
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                return dao.FindConnectorInstanceById(id);
            }
        }

        /// <summary>
        /// Busca a instância pelo Id do Controle
        /// </summary>
        public VO.ConnectorInstance.ConnectorInstanceVO FindConnectorInstanceByControlId(long controlId, string versionDll = "1.0")
        {
            // The "1.0" default of versionDll applies only when this class is called directly.
            // Through IConnectorInstanceService the argument must always be passed, because the
            // interface declares no default.
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                return dao.FindConnectorInstanceByControlId(controlId, versionDll);
            }
        }

        public VO.ConnectorInstance.ConnectorInstanceVO FindConnectorInstanceByThreadJobId(long threadJobId)
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                return dao.FindConnectorInstanceByThreadJobId(threadJobId);
            }
        }

        public long FindConnectorInstanceIdByLogDocId(long logDocId)
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                // Returns only the instance id as a long, not the full VO. What comes back when no
                // instance matches is decided by the DAO.
                return dao.FindConnectorInstanceIdByLogDocId(logDocId);
            }
        }

        public VO.ConnectorInstance.ConnectorInstanceVO FindConnectorInstanceByRemotingPort(int port)
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                return dao.FindConnectorInstanceByRemotingPort(port);
            }
        }

        public VO.ConnectorInstance.ConnectorInstanceVO FindConnectorInstanceByServiceName(string serviceName)
        {
            var provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                var dao = (DAO.IConnectorInstanceDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ConnectorInstanceDAO, connection);
                return dao.FindConnectorInstanceByServiceName(serviceName);
            }
        }

        /// <summary>
        /// Throws BusinessException on the first rule that fails. Add and Update do not call it, so
        /// the check runs only when a caller invokes it before saving.
        /// </summary>
        public void CheckConnectorInstance(VO.ConnectorInstance.ConnectorInstanceVO instance)
        {
            // A null instance throws NullReferenceException here, before any lookup.
            if (string.IsNullOrEmpty(instance.Name))
            {
                throw new VO.BusinessException("O nome da instância deve estar preenchido");
            }

            // A stored instance on the same RemotingPort is a conflict unless it is this same
            // record. Example: stored Id 3 uses port 9000; saving Id 7 with port 9000 throws and
            // names Id 3's Name, while re-saving Id 3 passes.
            var instanceTemp = FindConnectorInstanceByRemotingPort(instance.RemotingPort);
            if ((instanceTemp != null) && (instanceTemp.Id != instance.Id))
            {
                throw new VO.BusinessException("A instância '" + instanceTemp.Name + "' já está cadastrada com esta porta");
            }
        }
    }
}
