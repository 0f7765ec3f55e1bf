/*
 * Supplies a SQL Server provider with its full set of data-access objects by registering one small
 * factory per data area when the provider is built. Each nested factory implements
 * IDatabaseDAOCreate with two methods: GetKey returns a DAOConst constant that names the area, and
 * GetIDatabaseDAO builds a new SQL Server implementation for that area. Both constructors run the
 * same registration routine, so every instance hands the base SQLServerProvider the same 56
 * factories through RegisterDAO. What the base does with each key and factory is decided in
 * SQLServerProvider.
 */
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL.SQLServer;
using JalvaTec.Services.DAO.SqlServer;
using JalvaTec.eForms.Services.DAO.SqlServer;
using JalvaTec.Services.DAO;

namespace JalvaTec.Services.Provider
{
    /// <summary>
    /// Adds no state of its own beyond SQLServerProvider. Its job is to fill the base provider's
    /// registry with the nested factories below, so any lookup the base performs by DAOConst key
    /// can be answered for these data areas.
    /// </summary>
    public class ConnectorSqlServerProvider : SQLServerProvider
    {
        #region Constructors

        /// <summary>
        /// The base constructor receives the connection string and runs before this body, as C#
        /// requires. Registration therefore happens on a base that has already been set up with the
        /// connection string.
        /// </summary>
        public ConnectorSqlServerProvider(string connectionString) : base(connectionString)
        {
            // Without this call, an instance built with a connection string would carry none of
            // the factories declared in this class.
            RegisterAllDAOS();
        }

        /// <summary>
        /// The base's parameterless constructor is called implicitly here, so no connection string
        /// is passed down. Apart from that, the instance ends up with the same registrations as one
        /// built through the other constructor.
        /// </summary>
        public ConnectorSqlServerProvider()
        {
            // Repeated deliberately: the two constructors do not chain to each other, so each one
            // must trigger registration itself or that instance would be left empty.
            RegisterAllDAOS();
        }

        #endregion Constructors

        #region Private methods

        /// <summary>
        /// Hands one factory instance per data area to the base through RegisterDAO. Each of the 56
        /// nested factory classes below appears here exactly once. Adding a data area takes two
        /// steps, a new nested factory and a new line in this list; a factory class that is
        /// declared but not listed is never registered by this provider. Any effect of list order
        /// or of a repeated key depends on RegisterDAO.
        /// </summary>
        private void RegisterAllDAOS()
        {
            // The factories have no fields, so one instance of each is enough. Each instance is
            // created here and passed straight to the base, which keeps the only reference this
            // class creates.
            base.RegisterDAO(new SQLCreateDBInputDAO());
            base.RegisterDAO(new SQLCreateColdDAO());
            base.RegisterDAO(new SQLCreateUserDAO());
            // Registered after the user factory even though it is declared after the connection
            // and job factories in this file. Registration order follows this list, not the layout
            // of the nested classes.
            base.RegisterDAO(new SQLCreateDBIntegrationDAO());
            base.RegisterDAO(new SQLCreateConnectionDAO());
            base.RegisterDAO(new SQLCreateJobDAO());
            base.RegisterDAO(new SQLCreateLogDAO());
            base.RegisterDAO(new SQLCreateConfigDAO());
            base.RegisterDAO(new SQLCreateProcessDAO());
            base.RegisterDAO(new SQLCreateLogDocumentDAO());
            base.RegisterDAO(new SQLCreateWayProcessDAO());
            base.RegisterDAO(new SQLCreateEmailDAO());
            base.RegisterDAO(new SQLCreateWebValidatorDAO());
            base.RegisterDAO(new SQLCreateIntegrationDAO());
            base.RegisterDAO(new SQLCreateDynamicFieldDAO());
            base.RegisterDAO(new SQLCreateClearableFieldDAO());
            base.RegisterDAO(new SQLCreateStatisticsDAO());
            base.RegisterDAO(new SQLCreateProcessorManagerDAO());
            base.RegisterDAO(new SQLCreateToolDAO());
            base.RegisterDAO(new SQLCreateConnectorInstanceDAO());
            base.RegisterDAO(new SQLCreateSelderixDAO());
            base.RegisterDAO(new SQLCreateColdInstanceDAO());
            base.RegisterDAO(new SQLCreateExportDatabaseConfigDAO());
            base.RegisterDAO(new SQLCreateFormatFieldsDAO());
            base.RegisterDAO(new SQLCreateContingencySeriesDAO());
            base.RegisterDAO(new SQLCreateEventReasonsDAO());
            base.RegisterDAO(new SQLCreateDatacenterDAO());
            base.RegisterDAO(new SQLCreateAutomateDAO());
            base.RegisterDAO(new SQLCreateEntryInstanceDAO());
            base.RegisterDAO(new SQLCreateEntryDocumentDAO());
            base.RegisterDAO(new SQLCreateColdSyncDAO());
            base.RegisterDAO(new SQLCreateColdFileGeneratorInstanceDAO());
            base.RegisterDAO(new SQLCreateEventDAO());
            // From here on the factory classes drop the "Create" prefix. The class name has no
            // effect on registration; only the key returned by GetKey and the object built by
            // GetIDatabaseDAO matter.
            base.RegisterDAO(new SQLDestConsultDAO());
            // The class name is spelled SQLDepartmenttDAO and must be written that way here, while
            // the key it returns is DAOConst.DepartmentDAO.
            base.RegisterDAO(new SQLDepartmenttDAO());
            base.RegisterDAO(new SQLConsultRegisterDAO());
            base.RegisterDAO(new SQLDFeConfigDAO());
            base.RegisterDAO(new SQLDFeInstanceDAO());
            base.RegisterDAO(new SQLDFeResultDAO());
            base.RegisterDAO(new SQLDFeFailureDAO());
            base.RegisterDAO(new SQLAuthenticationDAO());
            base.RegisterDAO(new SQLMDFeControlDAO());
            base.RegisterDAO(new SQLIndexCompareDAO());
            // This factory is registered under DAOConst.DbCleaningDAO but builds
            // SQLDbMaintenanceDAOImpl. Searching for the key name alone will not lead to the
            // implementation class.
            base.RegisterDAO(new SQLDbCleaningDAO());
            base.RegisterDAO(new SQLExportFileFormatDAO());
            base.RegisterDAO(new SQLDocNumberFailureDAO());
            base.RegisterDAO(new SQLTaskRunnerDAO());
            // Registered ahead of the logo and cache-update factories, although its class is
            // declared after them further down. As elsewhere, list position and declaration
            // position are independent.
            base.RegisterDAO(new SQLTechnicalManagerDAO());
            base.RegisterDAO(new SQLCreateLogoDAO());
            base.RegisterDAO(new SQLCreateCacheUpdateEventDAO());
            base.RegisterDAO(new SQLUserNotificationDAO());
            base.RegisterDAO(new SQLPixDAO());
            base.RegisterDAO(new SQLPowerBIDAO());      
            // This factory and the next build their DAOs from the
            // JalvaTec.eForms.Services.DAO.Core namespace. The other factories use implementations
            // that come in through the using directives above.
            base.RegisterDAO(new SQLCstatUrlDAO());
            base.RegisterDAO(new SQLColdUpdateReportDAO());
            // The last registration. The class name has no DAO suffix, and its key constant is
            // DAOConst.TaxAndFinancialReconciliation, so neither name can be derived from the
            // other.
            base.RegisterDAO(new SQLTaxFinancialReconciliation());
        } 
        #endregion Private methods

        #region SQLCreateDBInputDAO

        /// <summary>
        /// Shows the pattern every factory below follows. GetKey returns DAOConst.DBInputDAO and
        /// GetIDatabaseDAO returns a new SQLDBInputDAOImpl, so whoever holds this factory gets that
        /// key paired with that implementation. Each factory is internal and nested, so code
        /// elsewhere in the assembly reaches it as ConnectorSqlServerProvider.SQLCreateDBInputDAO.
        /// </summary>
        internal class SQLCreateDBInputDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                // The key is read from DAOConst instead of a literal, so it matches whatever the
                // rest of the code uses for this data area.
                return DAOConst.DBInputDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Uses new, so every call returns a separate object. Whether callers share one
                // instance depends on how often the base provider calls this method.
                return new SQLDBInputDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateDBInputDAO

        #region SQLCreateColdDAO

        /// <summary>
        /// Pairs DAOConst.ColdDAO with SQLColdDAOImpl. The instance, sync, file-generator and
        /// update-report factories further down each use a separate key and their own
        /// implementation.
        /// </summary>
        internal class SQLCreateColdDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ColdDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Every call builds a fresh SQLColdDAOImpl, the same way as the other factories.
                return new SQLColdDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateColdDAO

        #region SQLCreateUserDAO

        /// <summary>
        /// Pairs DAOConst.UserDAO with SQLUserDAOImpl. The authentication and user-notification
        /// factories further down are registered under keys of their own.
        /// </summary>
        internal class SQLCreateUserDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.UserDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLUserDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateUserDAO

        #region SQLCreateConnectionDAO

        /// <summary>
        /// Pairs DAOConst.ConnectionDAO with SQLConnectionDAOImpl. This data-access object is
        /// separate from the connection string the provider itself receives in its constructor.
        /// </summary>
        internal class SQLCreateConnectionDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ConnectionDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLConnectionDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateConnectionDAO

        #region SQLCreateJobDAO

        /// <summary>
        /// Pairs DAOConst.JobDAO with SQLJobDAOImpl. Task-runner data is registered under its own
        /// key further down.
        /// </summary>
        internal class SQLCreateJobDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.JobDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLJobDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateJobDAO      

        #region SQLCreateDBIntegrationDAO

        /// <summary>
        /// The class and implementation say DBIntegration, but the key constant is
        /// DAOConst.DatabaseIntegrationDAO. It is also a separate key from DAOConst.IntegrationDAO,
        /// which is used by SQLCreateIntegrationDAO.
        /// </summary>
        internal class SQLCreateDBIntegrationDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DatabaseIntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDBIntegrationDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateDBIntegrationDAO

        #region SQLCreateLogDAO

        /// <summary>
        /// Pairs DAOConst.LogDAO with SQLLogDAOImpl. Per-document log data uses the separate
        /// LogDocumentDAO key below.
        /// </summary>
        internal class SQLCreateLogDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.LogDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLLogDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateLogDAO

        #region SQLCreateConfigDAO

        /// <summary>
        /// Pairs DAOConst.ConfigDAO with SQLConfigDAOImpl. The export-database and DFe
        /// configuration factories each have their own key.
        /// </summary>
        internal class SQLCreateConfigDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLConfigDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateConfigDAO

        #region SQLCreateProcessDAO

        internal class SQLCreateProcessDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLProcessDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateProcessDAO

        #region SQLCreateLogDocumentDAO

        /// <summary>
        /// Pairs DAOConst.LogDocumentDAO with SQLLogDocumentDAOImpl, separate from the general log
        /// key above.
        /// </summary>
        internal class SQLCreateLogDocumentDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.LogDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLLogDocumentDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateLogDocumentDAO

        #region SQLCreateWayProcessDAO

        internal class SQLCreateWayProcessDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.WayProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLWayProcessDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateWayProcessDAO

        #region SQLCreateEmailDAO

        internal class SQLCreateEmailDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.EmailDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLEmailDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateEmailDAO

        #region SQLCreateWebValidatorDAO

        internal class SQLCreateWebValidatorDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.WebValidatorDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLWebValidatorDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateWebValidatorDAO

        #region SQLCreateIntegrationDAO

        /// <summary>
        /// Pairs DAOConst.IntegrationDAO with SQLIntegrationDAOImpl. Take care not to confuse it
        /// with DAOConst.DatabaseIntegrationDAO when adding callers.
        /// </summary>
        internal class SQLCreateIntegrationDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.IntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLIntegrationDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateIntegrationDAO

        #region SQLCreateDynamicFieldDAO

        /// <summary>
        /// Pairs DAOConst.DynamicFieldDAO with SQLDynamicFieldDAOImpl. The clearable-field and
        /// format-fields factories that follow use keys of their own.
        /// </summary>
        internal class SQLCreateDynamicFieldDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DynamicFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDynamicFieldDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateDynamicFieldDAO

        #region SQLCreateClearableFieldDAO

        internal class SQLCreateClearableFieldDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ClearableFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLClearableFieldDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateClearableFieldDAO

        #region SQLCreateStatisticsDAO

        internal class SQLCreateStatisticsDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.StatisticsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLStatisticsDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateStatisticsDAO

        #region SQLCreateProcessorManagerDAO

        internal class SQLCreateProcessorManagerDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ProcessorManagerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLProcessorManagerDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateProcessorManagerDAO

        #region SQLCreateToolDAO

        internal class SQLCreateToolDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ToolDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLToolDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateToolDAO

        #region SQLCreateConnectorInstanceDAO

        /// <summary>
        /// Pairs DAOConst.ConnectorInstanceDAO with SQLConnectorInstanceDAOImpl. The cold, entry,
        /// DFe and cold-file-generator instance factories each use a different key.
        /// </summary>
        internal class SQLCreateConnectorInstanceDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ConnectorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLConnectorInstanceDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateConnectorInstanceDAO

        #region SQLCreateSelderixDAO

        /// <summary>
        /// Pairs DAOConst.SelderixDAO with SQLSelderixDAOImpl, following the same two-method
        /// pattern.
        /// </summary>
        internal class SQLCreateSelderixDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.SelderixDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLSelderixDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateSelderixDAO

        #region SQLCreateColdInstanceDAO

        internal class SQLCreateColdInstanceDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ColdInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLColdInstanceDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateColdInstanceDAO

        #region SQLCreateExportDatabaseConfigDAO

        /// <summary>
        /// Pairs DAOConst.ExportDatabaseConfigDAO with SQLExportDatabaseConfigDAOImpl. The export
        /// file format factory further down uses a different key.
        /// </summary>
        internal class SQLCreateExportDatabaseConfigDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ExportDatabaseConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLExportDatabaseConfigDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateExportDatabaseConfigDAO

        #region SQLCreateFormatFieldsDAO

        internal class SQLCreateFormatFieldsDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.FormatFieldsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLFormatFieldsDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateFormatFieldsDAO

        #region SQLCreateContingencySeriesDAO

        internal class SQLCreateContingencySeriesDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ContingencySeriesDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLContingencySeriesDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateContingencySeriesDAO

        #region SQLCreateEventReasonsDAO

        internal class SQLCreateEventReasonsDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.EventReasonsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLEventReasonsDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateEventReasonsDAO

        #region SQLCreateDatacenterDAO

        internal class SQLCreateDatacenterDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DatacenterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDatacenterDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateDatacenterDAO

        #region SQLCreateAutomateDAO

        internal class SQLCreateAutomateDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.AutomateDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLAutomateDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateAutomateDAO

        #region SQLCreateEntryInstanceDAO

        internal class SQLCreateEntryInstanceDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.EntryInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLEntryInstanceDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateEntryInstanceDAO

        #region SQLCreateEntryDocumentDAO

        internal class SQLCreateEntryDocumentDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.EntryDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLEntryDocumentDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateEntryDocumentDAO

        #region SQLCreateColdSyncDAO

        /// <summary>
        /// Pairs DAOConst.ColdSyncDAO with SQLColdSyncDAOImpl, one of several cold-related
        /// factories that each keep their own key.
        /// </summary>
        internal class SQLCreateColdSyncDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ColdSyncDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLColdSyncDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateColdSyncDAO

        #region SQLCreateColdFileGeneratorInstanceDAO

        /// <summary>
        /// Pairs DAOConst.ColdFileGeneratorInstanceDAO with SQLColdFileGeneratorInstanceDAOImpl.
        /// </summary>
        internal class SQLCreateColdFileGeneratorInstanceDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ColdFileGeneratorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLColdFileGeneratorInstanceDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateColdFileGeneratorInstanceDAO

        #region SQLCreateEventDAO

        /// <summary>
        /// Pairs DAOConst.EventDAO with SQLEventDAOImpl. Event reasons and cache-update events are
        /// registered under separate keys.
        /// </summary>
        internal class SQLCreateEventDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.EventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLEventDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLCreateEventDAO

        #region SQLDestConsultDAO

        /// <summary>
        /// The key is DAOConst.DestConsultDAO, but the object built is SQLEntryDestConsultDAOImpl.
        /// The implementation name carries an "Entry" part that neither the key nor the factory
        /// name has.
        /// </summary>
        internal class SQLDestConsultDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DestConsultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLEntryDestConsultDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLDestConsultDAO

        #region SQLCreateDepartmentDAO

        /// <summary>
        /// The region label says SQLCreateDepartmentDAO, but the class itself is SQLDepartmenttDAO.
        /// Use the class name as written when referring to it in code.
        /// </summary>
        internal class SQLDepartmenttDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DepartmentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDepartmentDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLCreateDepartmentDAO

        #region SQLConsultRegisterDAO

        internal class SQLConsultRegisterDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ConsultRegisterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLConsultRegisterDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLConsultRegisterDAO

        #region SQLDFeConfigDAO

        /// <summary>
        /// This factory and the next three form the DFe group: config, instance, result and
        /// failure. Each has its own DAOConst key and its own implementation.
        /// </summary>
        internal class SQLDFeConfigDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DFeConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDFeConfigDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLDFeConfigDAO

        #region SQLDFeInstanceDAO

        internal class SQLDFeInstanceDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DFeInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDFeInstanceDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLDFeInstanceDAO

        #region SQLDFeResultDAO

        internal class SQLDFeResultDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DFeResultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDFeResultDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLDFeResultDAO

        #region SQLDFeFailureDAO

        internal class SQLDFeFailureDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DFeFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDFeFailureDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLDFeFailureDAO

        #region SQLAuthenticationDAO

        /// <summary>
        /// Pairs DAOConst.AuthenticationDAO with SQLAuthenticationDAOImpl, separate from the user
        /// key.
        /// </summary>
        internal class SQLAuthenticationDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.AuthenticationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLAuthenticationDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLAuthenticationDAO

        #region SQLMDFeControlDAO

        /// <summary>
        /// Pairs DAOConst.MDFeControlDAO with SQLMDFeControlDAOImpl. This key is distinct from the
        /// four DFe keys registered just before it.
        /// </summary>
        internal class SQLMDFeControlDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.MDFeControlDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLMDFeControlDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLMDFeControlDAO

        #region SQLIndexCompareDAO

        internal class SQLIndexCompareDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.IndexCompareDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLIndexCompareDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLIndexCompareDAO

        #region SQLDbCleaningDAO

        /// <summary>
        /// The factory and key both say DbCleaning, while the implementation is named for
        /// maintenance.
        /// </summary>
        internal class SQLDbCleaningDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DbCleaningDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Returns SQLDbMaintenanceDAOImpl, so callers asking by DAOConst.DbCleaningDAO
                // receive this type through the IDatabaseDAO interface.
                return new SQLDbMaintenanceDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLDbCleaningDAO

        #region SQLExportFileFormatDAO

        internal class SQLExportFileFormatDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.ExportFileFormatDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLExportFileFormatDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLExportFileFormatDAO

        #region SQLDocNumberFailureDAO

        /// <summary>
        /// Pairs DAOConst.DocNumberFailureDAO with SQLDocNumberFailureDAOImpl, separate from the
        /// DFe failure key.
        /// </summary>
        internal class SQLDocNumberFailureDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.DocNumberFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDocNumberFailureDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLDocNumberFailureDAO

        #region SQLTaskRunnerDAO

        internal class SQLTaskRunnerDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.TaskRunnerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLTaskRunnerDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLTaskRunnerDAO

        #region SQLCreateLogoDAO

        /// <summary>
        /// Pairs DAOConst.LogoDAO with SQLLogoDAOImpl, following the same pattern as the rest.
        /// </summary>
        internal class SQLCreateLogoDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.LogoDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLLogoDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLCreateLogoDAO

        #region SQLCacheUpdateEventDAO
        /// <summary>
        /// The class is SQLCreateCacheUpdateEventDAO, while its region label omits "Create". The
        /// registration list uses the class name.
        /// </summary>
        internal class SQLCreateCacheUpdateEventDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members

            public string GetKey()
            {
                return DAOConst.CacheUpdateEventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLCacheUpdateEventDAOImpl();
            }

            #endregion IDatabaseDAOCreate Members
        }
        #endregion  SQLCacheUpdateEventDAO

        #region SQLTechnicalManagerDAO
        /// <summary>
        /// Declares GetIDatabaseDAO before GetKey. Interface members can be declared in any order,
        /// so this changes nothing.
        /// </summary>
        internal class SQLTechnicalManagerDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The implementation class name ends in "Imp" rather than "Impl" and must be
                // written that way.
                return new SQLTechnicalManagerDAOImp();
            }

            public string GetKey()
            {
                return DAOConst.TechnicalManagerDAO;
            }
            #endregion
        }
        #endregion

        #region SQLUserNotificationDAO
        /// <summary>
        /// Pairs DAOConst.UserNotificationDAO with SQLUserNotificationDAOImpl, separate from the
        /// plain user key.
        /// </summary>
        internal class SQLUserNotificationDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLUserNotificationDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.UserNotificationDAO;
            }
            #endregion
        }
        #endregion

        #region SQLPixDAO
        /// <summary>
        /// Pairs DAOConst.PixDAO with SQLPixDAOImpl, following the same two-method pattern.
        /// </summary>
        internal class SQLPixDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLPixDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.PixDAO;
            }
            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLPixDAO

        #region SQLPowerBIDAO
        /// <summary>
        /// Pairs DAOConst.PowerBIDAO with SQLPowerBIDAOImpl.
        /// </summary>
        internal class SQLPowerBIDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLPowerBIDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.PowerBIDAO;
            }
            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLPowerBIDAO

        #region SQLTaxFinancialReconciliation
        /// <summary>
        /// Registered last in RegisterAllDAOS, although it is declared before the CstatUrl and cold
        /// update report factories.
        /// </summary>
        internal class SQLTaxFinancialReconciliation : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLTaxFinancialReconciliationDAOImpl();
            }

            public string GetKey()
            {
                // This key constant has no "DAO" suffix, unlike most keys here. Reuse the constant
                // itself rather than building the name from the class name.
                return DAOConst.TaxAndFinancialReconciliation;
            }
            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLTaxFinancialReconciliation

        #region SQLCstatUrlDAO
        /// <summary>
        /// Pairs DAOConst.CstatUrlDAO with an implementation taken from the eForms core namespace
        /// instead of the SQL Server DAO namespaces the other factories use.
        /// </summary>
        internal class SQLCstatUrlDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members
            /// <summary>
            /// The class built here carries an "Abstract" prefix, but because it is instantiated
            /// with new it must be a concrete, non-abstract class as far as C# is concerned.
            /// </summary>
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // This is named in full because the JalvaTec.eForms.Services.DAO.Core namespace is
                // not among this file's using directives. Only this line and the cold update
                // report factory rely on that namespace.
                return new JalvaTec.eForms.Services.DAO.Core.AbstractCstatUrlDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.CstatUrlDAO;
            }
            #endregion IDatabaseDAOCreate Members
        }
        #endregion SQLCstatUrlDAO

        #region SQLColdUpdateReportDAO

        /// <summary>
        /// Builds a cold update report DAO from the eForms core namespace. It is a separate factory
        /// with a separate key from the other cold factories.
        /// </summary>
        internal class SQLColdUpdateReportDAO : IDatabaseDAOCreate
        {
            #region IDatabaseDAOCreate Members
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Like the CstatUrl factory, this returns a new instance of an "Abstract"-prefixed
                // class, which the use of new shows is concrete.
                return new JalvaTec.eForms.Services.DAO.Core.AbstractColdUpdateReportDAOImpl();
            }

            public string GetKey()
            {
                // The key constant is DAOConst.ColdUpdateReport, without the "DAO" suffix most
                // keys carry. Code that looks this area up must use the same constant.
                return DAOConst.ColdUpdateReport;
            }
            #endregion IDatabaseDAOCreate Members
        }

        #endregion SQLColdUpdateReportDAO
    }
}
