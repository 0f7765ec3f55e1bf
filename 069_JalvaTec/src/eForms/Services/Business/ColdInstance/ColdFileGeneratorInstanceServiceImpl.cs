/*
 * Offers add, update, remove and lookup operations for cold file generator instance records, a
 * name check, and a CSV report query builder. Each method is a thin wrapper: it takes the provider
 * from the shared DatabaseContext singleton, creates a connection in a using block, gets a typed
 * DAO from that provider and hands the call to it. Writes open the connection and wrap the single
 * DAO call in a transaction that is committed afterwards. Reads get the DAO without a transaction
 * and return its result as is. No state is kept between calls, since every method builds its own
 * connection and DAO.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.ColdInstance
{
    using Core = JalvaTec.Core;

    public class ColdFileGeneratorInstanceServiceImpl : IColdFileGeneratorInstanceService, IBusinessService
    {
        /// <summary>
        /// The connection is opened, a transaction is begun and the DAO is bound to both. The
        /// commit runs only after the DAO call returns, so an exception from the DAO leaves
        /// CommitTransaction unreached, and the using block still disposes the connection.
        /// </summary>
        public void AddColdFileGeneratorInstance(ColdFileGeneratorInstanceVO instance)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                baseProvider.OpenConnection(connection);
                var transaction = baseProvider.BeginTransaction(connection);
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection, transaction);

                dao.AddColdFileGeneratorInstance(instance);
                baseProvider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Uses the same open, begin, bind and commit steps as the add method. Because the DAO is
        /// bound to the transaction, its update is part of what gets committed.
        /// </summary>
        public void UpdateColdFileGeneratorInstance(ColdFileGeneratorInstanceVO instance)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                baseProvider.OpenConnection(connection);
                var transaction = baseProvider.BeginTransaction(connection);
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection, transaction);

                dao.UpdateColdFileGeneratorInstance(instance);
                baseProvider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Nothing is returned or checked here. What happens when no record has this id is decided
        /// by the DAO.
        /// </summary>
        public void RemoveColdFileGeneratorInstance(long id)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                baseProvider.OpenConnection(connection);
                var transaction = baseProvider.BeginTransaction(connection);
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection, transaction);

                dao.RemoveColdFileGeneratorInstance(id);
                baseProvider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Read methods get the DAO with only the connection. They pass no transaction and do not
        /// call OpenConnection here. The connection is disposed when the using block exits, after
        /// the DAO's result has been produced.
        /// </summary>
        public List<ColdFileGeneratorInstanceVO> FindAllColdFileGeneratorInstances()
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection);

                return dao.FindAllColdFileGeneratorInstances();
            }
        }

        /// <summary>
        /// The server name is passed through unchanged, so case matching and null handling are
        /// whatever the DAO does.
        /// </summary>
        public List<ColdFileGeneratorInstanceVO> FindColdFileGeneratorInstancesByServerName(string serverName)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection);

                return dao.FindColdFileGeneratorInstancesByServerName(serverName);
            }
        }

        public ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceById(long id)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection);

                return dao.FindColdFileGeneratorInstanceById(id);
            }
        }

        /// <summary>
        /// Returns a single value object straight from the DAO. Whether a miss gives null is
        /// decided there.
        /// </summary>
        public ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceByControlId(long controlId)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection);

                return dao.FindColdFileGeneratorInstanceByControlId(controlId);
            }
        }

        /// <summary>
        /// The onlyRegistered flag is forwarded as is, and the DAO decides which identifications it
        /// filters out.
        /// </summary>
        public List<string> FindAllColdServerIdentifications(bool onlyRegistered)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdFileGeneratorInstanceDAO)baseProvider.GetDAO(DAOConst.ColdFileGeneratorInstanceDAO, connection);

                return dao.FindAllColdServerIdentifications(onlyRegistered);
            }
        }

        /// <summary>
        /// Only the name is validated. A null or empty Name throws BusinessException, while a name
        /// of only spaces passes because IsNullOrEmpty does not trim. The instance itself must not
        /// be null, or reading Name throws NullReferenceException.
        /// </summary>
        public void CheckColdFileGeneratorInstance(ColdFileGeneratorInstanceVO instance)
        {
            if (string.IsNullOrEmpty(instance.Name))
                throw new BusinessException("O nome da instância deve estar preenchido");
        }

        /// <summary>
        /// Builds the query through the general cold DAO rather than the instance DAO, and forwards
        /// every argument unchanged.
        /// </summary>
        public ReportQueryVO GetQueryToGenerateReportCSV(bool needOffSet, string reportType, List<QueryItemVO> retArgCopy, List<ColdPermission> permissionList, ColdConnectionVO con, ColdMetadataVO metadata, string sort, ManifestationDocumentFilter manifestationDocumentFilter, bool includeExtraColumns)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdDAO)baseProvider.GetDAO(DAOConst.ColdDAO, connection);
                // Gives the DAO the same provider object that created its connection before it
                // builds the query.
                dao.DBProvider = baseProvider;

                return dao.GetQueryToGenerateReportCSV(needOffSet, reportType, retArgCopy, permissionList, con, metadata, sort, manifestationDocumentFilter, includeExtraColumns);
            }
        }
    }
}
