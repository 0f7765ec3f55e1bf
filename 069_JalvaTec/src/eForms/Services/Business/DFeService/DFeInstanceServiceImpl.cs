/*
 * Manages DFe instance records through a DAO and validates instance settings. Write methods open
 * the connection explicitly, start a transaction, obtain the DFeInstanceDAO bound to both the
 * connection and the transaction, and commit after the DAO call. Read methods obtain a DAO on a
 * connection only. UpdateDFeInstance also pushes the saved instance to DFeCacheUpdater after the
 * commit. Most methods route through GetProvider and ConnectionData, but RemoveDFeInstance always
 * uses the shared DatabaseContext provider.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Cache.DFeService;

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public class DFeInstanceServiceImpl : IDFeInstanceService
    {
        public void AddDFeInstance(DFeInstanceVO instance)
        {
            IProvider provider = GetProvider();
            using(IDbConnection conn = provider.CreateConnection())
            {
                // The connection is opened before BeginTransaction so the transaction starts on a
                // live connection. The DAO receives the transaction so that its statements join
                // it.
                provider.OpenConnection(conn);
                IDbTransaction transaction = provider.BeginTransaction(conn);
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn, transaction);
                dao.AddDFeInstance(instance);
                // The commit happens only once the DAO call returns; the using block then disposes
                // the connection.
                provider.CommitTransaction(transaction);
            }
        }

        public void UpdateDFeInstance(DFeInstanceVO instance)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction transaction = provider.BeginTransaction(conn);
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn, transaction);
                dao.UpdateDFeInstance(instance);
                provider.CommitTransaction(transaction);
            }
            // Runs after the using block, so the cache is refreshed only after the update has
            // committed and the connection has been released. If the DAO call or the commit
            // throws, the cache is left as it was.
            DFeCacheUpdater.UpdateDFeInstance(instance);
        }

        public void RemoveDFeInstance(long id)
        {
            // Uses the shared provider directly, so a ConnectionData value set on this instance
            // does not redirect removals.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction transaction = provider.BeginTransaction(conn);
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn, transaction);
                dao.RemoveDFeInstance(id);
                provider.CommitTransaction(transaction);
            }
        }

        public List<DFeInstanceVO> FindAllDFeInstances()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn);
                return dao.FindAllDFeInstances();
            }
        }

        public DFeInstanceVO FindDFeInstanceByControlId(long controlId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn);
                return dao.FindDFeInstanceByControlId(controlId);
            }
        }

        public DFeInstanceVO FindDFeInstanceByServiceName(string serviceName)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn);
                return dao.FindDFeInstanceByServiceName(serviceName);
            }
        }

        public DFeInstanceVO FindDFeInstanceById(long id)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn);
                return dao.FindDFeInstanceById(id);
            }
        }

        /// <summary>
        /// Throws a BusinessException on the first rule that fails: the name must be non-empty,
        /// DFeConsultInterval must lie in 0 to 99 inclusive, and DFeWaitingTimeAttempts must lie in
        /// 15 to 60 inclusive. For example, an interval of 100 fails the second rule. A waiting
        /// time of 14 or 61 fails the third rule, while 15 and 60 pass. InstanceConfigXml must be
        /// non-null once the name check passes.
        /// </summary>
        public void CheckDFeInstance(DFeInstanceVO instance)
        {
            if (string.IsNullOrEmpty(instance.Name)) throw new BusinessException("O nome da instância deve estar preenchido");
            if (instance.InstanceConfigXml.DFeConsultInterval < 0 || instance.InstanceConfigXml.DFeConsultInterval > 99) throw new BusinessException("O intervalo entre as chamadas do WS de DFe deve ser de 0 a 99 segundos");
            if (instance.InstanceConfigXml.DFeWaitingTimeAttempts == 0 || instance.InstanceConfigXml.DFeWaitingTimeAttempts < 15 || instance.InstanceConfigXml.DFeWaitingTimeAttempts > 60) 
                throw new BusinessException("O intervalo entre tempo de espera deve ser de 15 a 60 minutos");
        }

        public int GetTotalDFeInstances()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeInstanceDAO dao = (IDFeInstanceDAO)provider.GetDAO(DAOConst.DFeInstanceDAO, conn);
                return dao.GetTotalDFeInstances();
            }
        }
        /// <summary>
        /// When set, GetProvider targets this connection instead of the shared one.
        /// </summary>
        public JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO ConnectionData { get; set; }

        /// <summary>
        /// Resolves the provider the same way DFeConfigServiceImpl does. It returns a new provider
        /// built from ConnectionData when ConnectionData is set and the context produces one, and
        /// otherwise the shared DatabaseContext provider.
        /// </summary>
        private IProvider GetProvider()
        {
            IProvider provider;
            DataBaseProvider dataBaseProvider = null;
            if (this.ConnectionData != null) dataBaseProvider = (DataBaseProvider)JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(this.ConnectionData.Provider);
            if (dataBaseProvider == null)
            {
                provider = DatabaseContext.Instance.Provider;
            }
            else
            {
                dataBaseProvider.StringConnection = this.ConnectionData.ConnectionString;
                provider = (IProvider)dataBaseProvider;
            }
            return provider;
        }
    }
}
