/*
 * Thin service over the tool DAO. Most methods take the main database provider, create a
 * connection, get a DAO bound to it, and return the DAO's result from inside the using block, so
 * the connection is disposed as the method returns. RetrieveRowsFromDBInput instead stores the
 * given input connection in the ConnectionData field, builds a provider for that database (falling
 * back to the main provider), and hands that provider to the DAO as well. Because ConnectionData
 * is instance state, calls to RetrieveRowsFromDBInput on one instance share it.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.Tool
{
    public class ToolServiceImpl : IToolService, IBusinessService
    {
        /// <summary>
        /// Set by RetrieveRowsFromDBInput before GetDBInputProvider reads it; the setter can also
        /// replace it directly.
        /// </summary>
        private DataBaseInputConnectionVO _currentDBInputConnection;
        public DataBaseInputConnectionVO ConnectionData
        {
            get { return _currentDBInputConnection; }
            set { _currentDBInputConnection = value; }
        }
        /// <summary>
        /// ConnectionData must be set first, because both its provider name and its connection
        /// string are read here.
        /// </summary>
        private IProvider GetDBInputProvider()
        {
            IProvider prov = null;
            DataBaseProvider pr = null;
            // The new provider is cast to DataBaseProvider, so a provider object of another type
            // throws InvalidCastException here.
            pr = (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(ConnectionData.DataBaseProvider);

            // When no provider is created for that name, the main provider is returned as is and
            // the input connection string is not applied.
            if (pr == null)
            {
                return DatabaseContext.Instance.Provider;
            }
            else
            {
                // The connection string is set on the fresh provider instance only, not on the
                // shared main provider.
                pr.StringConnection = ConnectionData.ConnectionString;
                prov = (IProvider)pr;
                return prov;
            }
        }

        public DataTable FindDocumentsToGenerateCancellation(DatabaseManagementFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.FindDocumentsToGenerateCancellation(filter);
            }
        }
        public List<String> FindDocumentsToGenerateCancInut(DatabaseManagementFilterVO filter)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.FindDocumentsToGenerateCancInut(filter);
            }
        }
        #region DBInput

        public DataTable RetrieveRowsFromDBInput(DataBaseInputConnectionVO connection, int fileType, String jobKey)
        {
            // Overwrites the stored connection, which GetDBInputProvider reads on the next line.
            _currentDBInputConnection = connection;
            IProvider provider = GetDBInputProvider();
            using (IDbConnection connectionToDB = (IDbConnection)provider.CreateConnection())
            {

                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connectionToDB);
                // The DAO also receives the provider explicitly, beyond the connection it was
                // created with.
                toolDAO.DBProvider = provider;
                return toolDAO.RetrieveRowsFromDBInput(connection,  fileType,  jobKey);
            }
        }

        #endregion END DBInput

        #region FormsServiceManager

        public DataSet GetJobsWithoutExecutor()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.GetJobsWithoutExecutor();
            }
        }

        public DataSet GetJobsWithoutMonitorPermission()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.GetJobsWithoutMonitorPermission();
            }
        }

        public DataSet GetColdConnectionsWithoutColdWebPermission()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.GetColdConnectionsWithoutColdWebPermission();
            }
        }

        public DataSet GetFormsConnectionsWithoutJob()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.GetFormsConnectionsWithoutJob();
            }
        }

        public DataSet GetColdConnectionsWithoutJob()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.GetColdConnectionsWithoutJob();
            }
        }

        #endregion
        #region Documentos Travados
        public List<SearchPendingDocumentsResultVO> GetPendingDocuments()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.GetPendingDocuments();
            }
        }
        #endregion Documentos Travados

        /// <summary>
        /// Looks up the job's environment setting through the DAO on the main database and returns
        /// it as the DAO's string.
        /// </summary>
        public string GetTpAmb(SimpleJobVO job) {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection()) {
                IToolDAO toolDAO = (IToolDAO)provider.GetDAO(DAOConst.ToolDAO, connection);
                return toolDAO.GetTpAmb(job);
            }
        }
    }

}
