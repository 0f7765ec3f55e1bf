/*
 * Exposes document-number failure records and their per-CNPJ/serie configuration as a business
 * service by forwarding each call to the DocNumberFailure DAO. Each method follows the same steps:
 * take the shared provider from DatabaseContext.Instance, create a connection in a using block,
 * get the DAO bound to that connection, make one DAO call and return its result. The class keeps
 * no state between calls, and each call gets its own connection, so consecutive calls do not share
 * one. Two methods open the connection explicitly before the DAO call.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Department
{
    /// <summary>
    /// There are no fields, so an instance holds nothing between calls and every method can be
    /// called in any order.
    /// </summary>
    public class DocNumberFailureServiceImpl : IDocNumberFailureService, IBusinessService
    {
        public void AddConfig(DocNumberFailureConfigVO config)
        {
            // The DAO is looked up by the DAOConst key and cast to IDocNumberFailureDAO, so a
            // provider that returns another type for that key throws InvalidCastException here.
            IProvider provider = DatabaseContext.Instance.Provider;
            // The connection is disposed when the using block ends, including when the DAO throws,
            // so nothing the DAO returns can rely on it staying open afterwards.
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                dao.AddConfig(config);
            }
        }

        /// <summary>
        /// There is no catch here, so a DAO failure while inserting reaches the caller unchanged.
        /// </summary>
        public void AddFailure(DocNumberFailureVO failure)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                dao.AddFailure(failure);
            }
        }

        /// <summary>
        /// A failure is identified by the CNPJ, serie and document number triple, the same key that
        /// FailureExists checks.
        /// </summary>
        public void DeleteFailure(string cnpj, short serie, int number)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                dao.DeleteFailure(cnpj, serie, number);
            }
        }

        /// <summary>
        /// Returns every failure with no filter, unlike GetFailures, which narrows the result by
        /// CNPJ and serie.
        /// </summary>
        public List<DocNumberFailureVO> GetAllFailures()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetAllFailures();
            }
        }

        public List<DocNumberFailureVO> GetFailures(string cnpj, short serie)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetFailures(cnpj, serie);
            }
        }

        /// <summary>
        /// Existence is not checked here, so whether an update without a matching configuration row
        /// does anything is up to the DAO.
        /// </summary>
        public void UpdateConfig(DocNumberFailureConfigVO config)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                dao.UpdateConfig(config);
            }
        }

        /// <summary>
        /// Takes no CNPJ or serie, unlike GetConfig, so the answer depends on all configuration
        /// rows the DAO looks at.
        /// </summary>
        public bool ExistConfig()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.ExistConfig();
            }
        }

        /// <summary>
        /// Bulk delete passed straight through, with no filter or confirmation at this layer.
        /// </summary>
        public void DeleteAllConfig()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                dao.DeleteAllConfig();
            }
        }

        /// <summary>
        /// Like DeleteAllConfig, removes everything the DAO selects in one call, with no filter
        /// here.
        /// </summary>
        public void DeleteAllProcessRegisters()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                dao.DeleteAllProcessRegisters();
            }
        }

        /// <summary>
        /// Whatever the DAO returns when no configuration matches the CNPJ and serie is passed on
        /// unchanged.
        /// </summary>
        public DocNumberFailureConfigVO GetConfig(string cnpj, short serie)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetConfig(cnpj, serie);
            }
        }

        public List<DocNumberFailureConfigVO> GetAllConfigs()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetAllConfigs();
            }
        }

        /// <summary>
        /// Takes a whole configuration VO rather than a CNPJ/serie pair, and the DAO decides which
        /// of its fields to use.
        /// </summary>
        public List<DocNumberFailureVO> GetAllDocNumberFailures(DocNumberFailureConfigVO docNumberFailureConfig)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetAllDocNumberFailures(docNumberFailureConfig);
            }
        }

        public List<KeyValuePair<string, short>> GetAllEmitCnpjsAndSeries(DateTime startDate)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                // Unlike most methods in this class, this one opens the connection before handing
                // it to the DAO.
                provider.OpenConnection(conn);
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetAllEmitCnpjsAndSeries(startDate);
            }
        }

        public long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, short serie)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                // Opens the connection explicitly, as GetAllEmitCnpjsAndSeries does, before the
                // DAO looks up the id for the date, CNPJ and serie.
                provider.OpenConnection(conn);
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetInitialStatisticsIdByDate(startDate, cnpj, serie);
            }
        }

        /// <summary>
        /// The filter string goes to the DAO as given.
        /// </summary>
        public List<string> GetCnpjList(string filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetCnpjList(filter);
            }
        }

        /// <summary>
        /// Takes the same filter VO as FindAllDocNumberFailure, so a change to filter handling has
        /// to keep both calls consistent.
        /// </summary>
        public int CountAllDocNumberFailure(DocNumberFailureFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.CountAllDocNumberFailure(filter);
            }
        }

        public List<DocNumberFailureVO> FindAllDocNumberFailure(DocNumberFailureFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.FindAllDocNumberFailure(filter);
            }
        }

        public long GetLastStatisticIdForCnpjSerie(string cnpj, short serie)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetLastStatisticIdForCnpjSerie(cnpj, serie);
            }
        }

        /// <summary>
        /// Checks the same CNPJ, serie and number key that DeleteFailure uses, each on its own
        /// connection.
        /// </summary>
        public bool FailureExists(string cnpj, short serie, int docNumber)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.FailureExists(cnpj, serie, docNumber);
            }
        }

        public DocNumberFailureVO GetById(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var conn = provider.CreateConnection())
            {
                var dao = (IDocNumberFailureDAO)provider.GetDAO(DAOConst.DocNumberFailureDAO, conn);
                return dao.GetById(id);
            }
        }
    }
}
