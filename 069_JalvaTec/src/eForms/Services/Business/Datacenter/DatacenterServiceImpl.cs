/*
 * Gives business callers access to datacenter data by opening a connection, getting the datacenter
 * DAO and passing one call to it per method. Two lookups use the application's default provider
 * with only a connection. All other methods build a fresh provider from a supplied connection
 * configuration and set its connection string. They then open the connection, begin a transaction
 * and give the DAO the connection, the transaction and the provider. The two writing methods then
 * commit, while the readers return the DAO result directly. The file also defines a path and job
 * key pair with value equality.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Datacenter;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace JalvaTec.eForms.Services.Business.Datacenter
{
    /// <summary>
    /// Implementação dos serviços de regras de negócio de entrada de dados,
    /// ou seja, como manipular entrada de dados no banco. 
    /// Basicamente são funções de negócio, que agrupam as 
    /// transações em banco de dados. Assim a transação pode acontecer na 
    /// camada de negócio.
    /// </summary>
    public class DatacenterServiceImpl : IDatacenterService, IBusinessService
    {

        /// <summary>
        /// Método para buscar todos os Formulários.
        /// </summary>        
        /// <returns>Retorna todos os Formulários em uma lista</returns>
        public List<DatacenterFormularyVO> FindAllActiveForms()
        {
			// Takes the shared provider from the DatabaseContext singleton, so this query runs
			// against the application's default database rather than a datacenter named by the
			// caller.
			IProvider provider = DatabaseContext.Instance.Provider;
			// The connection is neither opened nor given a transaction here; the DAO gets only the
			// connection, and the using block disposes it after the returned list is produced.
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn);
                return dcDAO.FindAllActiveForms();
            }
        }

        /// <summary>
        /// Stores a file's bytes in the datacenter database described by dcConnection within one
        /// transaction; every other argument passes unchanged to the DAO.
        /// </summary>
        public void PublishDatacenterFile(Business.Config.ConfigDatabaseConnectionVO dcConnection,
                                          String fileName, byte[] documentData, DatacenterFileType type,
                                          string jobKey, string userName)
        {
			// A new provider is created on each call from the configured provider value and then
			// pointed at the configured connection string, so calls with different configurations
			// reach different databases; the cast throws InvalidCastException if the returned
			// provider is not a DataBaseProvider.
			IProvider provider = DatabaseContext.Instance.GetNewProvider(dcConnection.Provider);
			((DataBaseProvider)provider).StringConnection = dcConnection.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // Opened explicitly because the transaction below is begun on this connection.
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                // Passing tran makes the DAO's statements part of this transaction.
                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                // Hands the DAO the per-call provider built from dcConnection rather than the
                // default one.
                dcDAO.DBProvider = provider;

                dcDAO.PublishDatacenterFile(fileName, documentData, type, jobKey, userName);

                // Only reached when the DAO call returns normally; if it throws, the method leaves
                // before committing and the using block disposes the connection.
                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Same provider, open, transaction and commit sequence as PublishDatacenterFile, with the
        /// whole creation model handed to the DAO.
        /// </summary>
        public void CreateEmissionPoint(Business.Config.ConfigDatabaseConnectionVO dcConnection, EmissionPointCreatorDTO model)
        {
			IProvider provider = DatabaseContext.Instance.GetNewProvider(dcConnection.Provider);
			((DataBaseProvider)provider).StringConnection = dcConnection.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                dcDAO.DBProvider = provider;
                dcDAO.CreateEmissionPoint(model);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Uses the same per-configuration setup as the writing methods, but like the other readers
        /// it returns the DAO's value without calling CommitTransaction.
        /// </summary>
        public EnterpriseDcVO GetSimpleEnterpriseInfo(Business.Config.ConfigDatabaseConnectionVO dcConnection, long enterpriseId)
        {
			IProvider provider = DatabaseContext.Instance.GetNewProvider(dcConnection.Provider);
			((DataBaseProvider)provider).StringConnection = dcConnection.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                dcDAO.DBProvider = provider;
                var enterprise = dcDAO.GetSimpleEnterpriseInfo(enterpriseId);

                return enterprise;
            }
        }

        public List<EnterpriseDcVO> GetAllSimpleEnterprises(Business.Config.ConfigDatabaseConnectionVO dcConnection)
        {
			IProvider provider = DatabaseContext.Instance.GetNewProvider(dcConnection.Provider);
			((DataBaseProvider)provider).StringConnection = dcConnection.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                dcDAO.DBProvider = provider;
                var enterprises = dcDAO.GetAllSimpleEnterprises();

                return enterprises;
            }
        }

        public List<FilialParametersVO> GetAllFilialParameters(Business.Config.ConfigDatabaseConnectionVO dcConnection)
        {
			IProvider provider = DatabaseContext.Instance.GetNewProvider(dcConnection.Provider);
			((DataBaseProvider)provider).StringConnection = dcConnection.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                dcDAO.DBProvider = provider;
                var enterprises = dcDAO.GetAllFilialParameters();

                return enterprises;
            }
        }

        public List<FilialVO> GetAllFilialsFromEnterprise(Business.Config.ConfigDatabaseConnectionVO dcConnection, long enterpriseId)
        {
			IProvider provider = DatabaseContext.Instance.GetNewProvider(dcConnection.Provider);
			((DataBaseProvider)provider).StringConnection = dcConnection.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);
                var dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                dcDAO.DBProvider = provider;

                var enterprises = dcDAO.GetAllFilialsFromEnterprise(enterpriseId);

                return enterprises;
            }
        }

        /// <summary>
        /// Returns the DAO's answer to whether an emission point already carries jobKey in the
        /// configured datacenter.
        /// </summary>
        public bool HasEmissionPointWithJobKey(Business.Config.ConfigDatabaseConnectionVO dcConnection, string jobKey)
        {
			IProvider provider = DatabaseContext.Instance.GetNewProvider(dcConnection.Provider);
			((DataBaseProvider)provider).StringConnection = dcConnection.ConnectionString;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                dcDAO.DBProvider = provider;

                var result = dcDAO.HasEmissionPointWithJobKey(jobKey);

                return result;
            }
        }

        /// <summary>
        /// Takes a ConfigDatacenterVO instead of the connection VO used elsewhere, but reads the
        /// same Provider and ConnectionString members from it.
        /// </summary>
        public bool DirectoryNameInUse(Business.Config.ConfigDatacenterVO databaseConnectionDC, long enterpriseId, string directoryName)
        {
			IProvider provider = DatabaseContext.Instance.GetNewProvider(databaseConnectionDC.Provider);
			((DataBaseProvider)provider).StringConnection = databaseConnectionDC.ConnectionString;

            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn, tran);
                dcDAO.DBProvider = provider;

                var result = dcDAO.DirectoryNameInUse(enterpriseId, directoryName);

                return result;
            }
        }

        /// <summary>
        /// Like FindAllActiveForms, reads from the default provider with an unopened connection and
        /// no transaction.
        /// </summary>
        public List<TORRELIOEletronicJobVO> FindAllActiveJobs()
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IDatacenterDAO dcDAO = (IDatacenterDAO)provider.GetDAO(DAOConst.DatacenterDAO, conn);
                return dcDAO.FindAllActiveJobs();
            }
        }
    }

    /// <summary>
    /// Pairs a path with a job key and compares instances by value, so list operations such as
    /// Contains or Remove match equal pairs.
    /// </summary>
    public class DatacenterFormularyVO
    {
        public string Path;
        public string JobKey;

        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument or any other type, which makes Equals
            // return false for them.
            var other = obj as DatacenterFormularyVO;
            // Both strings are compared ordinally and case-sensitively, and two nulls count as
            // equal; for example Path "a" with JobKey "k" equals another "a"/"k" pair but not
            // "A"/"k".
            return other != null &&
                   other.JobKey == JobKey &&
                   other.Path == Path;
        }
    }
}
