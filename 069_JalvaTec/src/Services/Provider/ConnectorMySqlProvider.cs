using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAL.MySql;
using JalvaTec.Core.DAO;
using MySql.Data.MySqlClient;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.MySql;

namespace JalvaTec.Services.Provider
{
    public class ConnectorMySqlProvider : MySqlProvider, IProvider
    {
        public ConnectorMySqlProvider(string connectionString)
            : base(connectionString)
        {
            RegisterAllDAOS();
        }

        public ConnectorMySqlProvider()
        {
            RegisterAllDAOS();
        }

        /// <summary>
        /// The connection MySqlProvider makes, with the session in ANSI_QUOTES mode once it opens:
        /// the shared SQL names columns in double quotes ("NAME", "PASSWORD"), which MariaDB reads
        /// as names only in that mode.
        /// </summary>
        public new IDbConnection CreateConnection(string timeout = null)
        {
            var connection = (MySqlConnection)base.CreateConnection(timeout);
            connection.StateChange += (sender, e) =>
            {
                if (e.CurrentState != ConnectionState.Open)
                    return;
                using (var command = new MySqlCommand("SET SESSION sql_mode = CONCAT(@@sql_mode, ',ANSI_QUOTES')", connection))
                    command.ExecuteNonQuery();
            };
            return connection;
        }

        /// <summary>
        /// One factory per DAOConst key, as the other providers register them; the MySQL DAOs
        /// reuse the shared SQL and carry their own forms only where it is provider-specific.
        /// </summary>
        private void RegisterAllDAOS()
        {
            RegisterDAO(new MySqlCreateDBInputDAO());
            RegisterDAO(new MySqlCreateColdDAO());
            RegisterDAO(new MySqlCreateDBIntegrationDAO());
            RegisterDAO(new MySqlCreateUserDAO());
            RegisterDAO(new MySqlCreateConnectionDAO());
            RegisterDAO(new MySqlCreateJobDAO());
            RegisterDAO(new MySqlCreateLogDAO());
            RegisterDAO(new MySqlCreateConfigDAO());
            RegisterDAO(new MySqlCreateProcessDAO());
            RegisterDAO(new MySqlCreateLogDocumentDAO());
            RegisterDAO(new MySqlCreateClearableFieldDAO());
            RegisterDAO(new MySqlCreateWayProcessDAO());
            RegisterDAO(new MySqlCreateEmailDAO());
            RegisterDAO(new MySqlCreateDynamicFieldDAO());
            RegisterDAO(new MySqlCreateStatisticsDAO());
            RegisterDAO(new MySqlCreateIntegrationDAO());
            RegisterDAO(new MySqlCreateProcessorManagerDAO());
            RegisterDAO(new MySqlCreateToolDAO());
            RegisterDAO(new MySqlCreateConnectorInstanceDAO());
            RegisterDAO(new MySqlCreateColdInstanceDAO());
            RegisterDAO(new MySqlCreateExportDatabaseConfigDAO());
            RegisterDAO(new MySqlCreateFormatFieldsDAO());
            RegisterDAO(new MySqlCreateContingencySeriesDAO());
            RegisterDAO(new MySqlCreateEventReasonsDAO());
            RegisterDAO(new MySqlCreateDatacenterDAO());
            RegisterDAO(new MySqlCreateAutomateDAO());
            RegisterDAO(new MySqlCreateEntryInstanceDAO());
            RegisterDAO(new MySqlCreateEntryDocumentDAO());
            RegisterDAO(new MySqlCreateColdSyncDAO());
            RegisterDAO(new MySqlCreateColdFileGeneratorInstanceDAO());
            RegisterDAO(new MySqlCreateEventDAO());
            RegisterDAO(new MySqlCreateDestConsultDAO());
            RegisterDAO(new MySqlCreateDepartmentDAO());
            RegisterDAO(new MySqlCreateConsultRegisterDAO());
            RegisterDAO(new MySqlCreateDFeConfigDAO());
            RegisterDAO(new MySqlCreateDFeInstanceDAO());
            RegisterDAO(new MySqlCreateDFeResultDAO());
            RegisterDAO(new MySqlCreateDFeFailureDAO());
            RegisterDAO(new MySqlCreateAuthenticationDAO());
            RegisterDAO(new MySqlCreateMDFeControlDAO());
            RegisterDAO(new MySqlCreateExportFileFormatDAO());
            RegisterDAO(new MySqlCreateDocNumberFailureDAO());
            RegisterDAO(new MySqlCreateTaskRunnerDAO());
            RegisterDAO(new MySqlCreateTechnicalManagerDAO());
            RegisterDAO(new MySqlCreateLogoDAO());
            RegisterDAO(new MySqlCreateCacheUpdateEventDAO());
            RegisterDAO(new MySqlCreateUserNotificationDAO());
            RegisterDAO(new MySqlCreatePixDAO());
            RegisterDAO(new MySqlCreatePowerBIDAO());
            RegisterDAO(new MySqlCreateCstatUrlDAO());
            RegisterDAO(new MySqlCreateColdUpdateReportDAO());
            RegisterDAO(new MySqlCreateTaxFinancialReconciliationDAO());
        }

        /// <summary>
        /// Same DAOConst keys as the DB2 provider, mapped to MySQL implementations; each call
        /// returns a new instance.
        /// </summary>
        internal class MySqlCreateDBInputDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DBInputDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDBInputDAOImpl();
            }
        }

        internal class MySqlCreateDBIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DatabaseIntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDBIntegrationDAOImpl();
            }
        }

        internal class MySqlCreateColdDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlColdDAOImpl();
            }
        }

        internal class MySqlCreateUserDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.UserDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlUserDAOImpl();
            }
        }

        internal class MySqlCreateConnectionDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConnectionDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlConnectionDAOImpl();
            }
        }

        internal class MySqlCreateJobDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.JobDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlJobDAOImpl();
            }
        }

        internal class MySqlCreateLogDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlLogDAOImpl();
            }
        }

        internal class MySqlCreateConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlConfigDAOImpl();
            }
        }

        internal class MySqlCreateProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlProcessDAOImpl();
            }
        }

        internal class MySqlCreateLogDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlLogDocumentDAOImpl();
            }
        }

        internal class MySqlCreateClearableFieldDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ClearableFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlClearableFieldDAOImpl();
            }
        }

        internal class MySqlCreateWayProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.WayProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlWayProcessDAOImpl();
            }
        }

        internal class MySqlCreateEmailDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EmailDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEmailDAOImpl();
            }
        }

        internal class MySqlCreateDynamicFieldDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DynamicFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDynamicFieldDAOImpl();
            }
        }

        internal class MySqlCreateStatisticsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.StatisticsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlStatisticsDAOImpl();
            }
        }

        internal class MySqlCreateIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.IntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlIntegrationDAOImpl();
            }
        }

        internal class MySqlCreateProcessorManagerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ProcessorManagerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlProcessorManagerDAOImpl();
            }
        }

        internal class MySqlCreateToolDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ToolDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlToolDAOImpl();
            }
        }

        internal class MySqlCreateConnectorInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConnectorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlConnectorInstanceDAOImpl();
            }
        }

        internal class MySqlCreateColdInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlColdInstanceDAOImpl();
            }
        }

        internal class MySqlCreateExportDatabaseConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ExportDatabaseConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlExportDatabaseConfigDAOImpl();
            }
        }

        internal class MySqlCreateFormatFieldsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.FormatFieldsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlFormatFieldsDAOImpl();
            }
        }

        internal class MySqlCreateContingencySeriesDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ContingencySeriesDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlContingencySeriesDAOImpl();
            }
        }

        internal class MySqlCreateEventReasonsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EventReasonsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEventReasonsDAOImpl();
            }
        }

        internal class MySqlCreateDatacenterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DatacenterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDatacenterDAOImpl();
            }
        }

        internal class MySqlCreateAutomateDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.AutomateDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlAutomateDAOImpl();
            }
        }

        internal class MySqlCreateEntryInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EntryInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEntryInstanceDAOImpl();
            }
        }

        internal class MySqlCreateEntryDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EntryDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEntryDocumentDAOImpl();
            }
        }

        internal class MySqlCreateColdSyncDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdSyncDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlColdSyncDAOImpl();
            }
        }

        internal class MySqlCreateColdFileGeneratorInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdFileGeneratorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlColdFileGeneratorInstanceDAOImpl();
            }
        }

        internal class MySqlCreateEventDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEventDAOImpl();
            }
        }

        internal class MySqlCreateDestConsultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DestConsultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlEntryDestConsultDAOImpl();
            }
        }

        internal class MySqlCreateDepartmentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DepartmentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDepartmentDAOImpl();
            }
        }

        internal class MySqlCreateConsultRegisterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConsultRegisterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlConsultRegisterDAOImpl();
            }
        }

        internal class MySqlCreateDFeConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDFeConfigDAOImpl();
            }
        }

        internal class MySqlCreateDFeInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDFeInstanceDAOImpl();
            }
        }

        internal class MySqlCreateDFeResultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeResultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDFeResultDAOImpl();
            }
        }

        internal class MySqlCreateDFeFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDFeFailureDAOImpl();
            }
        }

        internal class MySqlCreateAuthenticationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.AuthenticationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlAuthenticationDAOImpl();
            }
        }

        internal class MySqlCreateMDFeControlDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.MDFeControlDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlMDFeControlDAOImpl();
            }
        }

        internal class MySqlCreateExportFileFormatDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ExportFileFormatDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlExportFileFormatDAOImpl();
            }
        }

        internal class MySqlCreateDocNumberFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DocNumberFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDocNumberFailureDAOImpl();
            }
        }

        internal class MySqlCreateTaskRunnerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.TaskRunnerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlTaskRunnerDAOImpl();
            }
        }

        internal class MySqlCreateTechnicalManagerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.TechnicalManagerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlTechnicalManagerDAOImpl();
            }
        }

        internal class MySqlCreateLogoDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogoDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlLogoDAOImpl();
            }
        }

        internal class MySqlCreateCacheUpdateEventDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.CacheUpdateEventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlCacheUpdateEventDAOImpl();
            }
        }

        internal class MySqlCreateUserNotificationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.UserNotificationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlUserNotificationDAOImpl();
            }
        }

        internal class MySqlCreatePixDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.PixDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlPixDAOImpl();
            }
        }

        internal class MySqlCreatePowerBIDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.PowerBIDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlPowerBIDAOImpl();
            }
        }

        internal class MySqlCreateCstatUrlDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.CstatUrlDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new eForms.Services.DAO.Core.AbstractCstatUrlDAOImpl();
            }
        }

        internal class MySqlCreateColdUpdateReportDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdUpdateReport;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new eForms.Services.DAO.Core.AbstractColdUpdateReportDAOImpl();
            }
        }

        internal class MySqlCreateTaxFinancialReconciliationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.TaxAndFinancialReconciliation;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlTaxFinancialReconciliationDAOImpl();
            }
        }
    }
}
