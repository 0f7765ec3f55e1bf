/*
 * Fills the inherited OracleProvider DAO registry with one factory for each data-access area the
 * connector uses. Every nested class implements IDatabaseDAOCreate with two members. GetKey
 * returns a DAOConst name, and GetIDatabaseDAO constructs a new implementation object for that
 * name. Both constructors call RegisterAllDAOS, which passes one instance of each factory to the
 * base class's RegisterDAO. The set of registered factories is therefore the same whichever
 * constructor built the provider. GetKey is the only thing that pairs a factory with its DAOConst
 * name.
 */
using JalvaTec.Core.DAL.Oracle;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.Services.DAO.Oracle;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.DAO.Oracle;

namespace JalvaTec.Services.Provider
{
    /// <summary>
    /// Oracle provider for the connector services. It adds no fields or members of its own beyond
    /// the constructors, the private registration routine and the nested factory classes. All
    /// storage of registered factories happens in the OracleProvider base class.
    /// </summary>
    public class ConnectorOracleProvider : OracleProvider
    {
        /// <summary>
        /// C# runs the OracleProvider constructor with this connection string before this body
        /// executes. The base is therefore fully initialised before the first RegisterDAO call made
        /// through RegisterAllDAOS.
        /// </summary>
        public ConnectorOracleProvider(string connectionString) : base(connectionString)
        {
            RegisterAllDAOS();
        }

        /// <summary>
        /// Implicitly chains to OracleProvider's parameterless constructor, so any connection setup
        /// comes from the base. It then registers exactly the same factories as the constructor
        /// that takes a connection string.
        /// </summary>
        public ConnectorOracleProvider()
        {
            RegisterAllDAOS();
        }

        /// <summary>
        /// Called only from the two constructors. Each nested factory class below is instantiated
        /// once here. Adding a data area takes two changes: a nested factory and a RegisterDAO line
        /// in this method. A factory class that is declared but not listed here is never handed to
        /// the base by this provider. The order of these calls does not follow the order in which
        /// the classes are declared further down.
        /// </summary>
        private void RegisterAllDAOS()
        {
            // The factories from here to ColdFileGeneratorInstance carry "Create" in their class
            // names. The ones registered after that omit it, but all of them follow the same
            // two-method pattern.
            RegisterDAO(new OracleCreateDBInputDAO());
            RegisterDAO(new OracleCreateColdDAO());
            RegisterDAO(new OracleCreateDBIntegrationDAO());
            RegisterDAO(new OracleCreateUserDAO());
            RegisterDAO(new OracleCreateConnectionDAO());
            RegisterDAO(new OracleCreateJobDAO());
            RegisterDAO(new OracleCreateLogDAO());
            RegisterDAO(new OracleCreateConfigDAO());
            RegisterDAO(new OracleCreateProcessDAO());
            RegisterDAO(new OracleCreateLogDocumentDAO());
            RegisterDAO(new OracleCreateClearableFieldDAO());
            RegisterDAO(new OracleCreateWayProcessDAO());
            RegisterDAO(new OracleCreateEmailDAO());
            RegisterDAO(new OracleCreateDynamicFieldDAO());
            RegisterDAO(new OracleCreateStatisticsDAO());
            RegisterDAO(new OracleCreateIntegrationDAO());
            RegisterDAO(new OracleCreateProcessorManagerDAO());
            RegisterDAO(new OracleCreateToolDAO());
            RegisterDAO(new OracleCreateConnectorInstanceDAO());
            // ColdInstanceDAO is a separate key from ColdDAO, with its own implementation class.
            // The two are registered independently.
            RegisterDAO(new OracleCreateColdInstanceDAO());
            RegisterDAO(new OracleCreateExportDatabaseConfigDAO());
            RegisterDAO(new OracleCreateFormatFieldsDAO());
            RegisterDAO(new OracleCreateContingencySeriesDAO());
            RegisterDAO(new OracleCreateEventReasonsDAO());
            RegisterDAO(new OracleCreateDatacenterDAO());
            RegisterDAO(new OracleCreateAutomateDAO());
            RegisterDAO(new OracleCreateEntryInstanceDAO());
            RegisterDAO(new OracleCreateEntryDocumentDAO());
            RegisterDAO(new OracleCreateColdSyncDAO());
            RegisterDAO(new OracleCreateColdFileGeneratorInstanceDAO());
            // From this line on, factory class names drop the "Create" prefix. OracleEventDAO here
            // is the factory, not the OracleEventDAOImpl object it produces.
            RegisterDAO(new OracleEventDAO());
            // The DestConsultDAO key is served by OracleEntryDestConsultDAOImpl. The
            // implementation's name does not mirror the factory or key name.
            RegisterDAO(new OracleDestConsultDAO());
            RegisterDAO(new OracleDepartmentDAO());
            RegisterDAO(new OracleConsultRegisterDAO());
            RegisterDAO(new OracleDFeConfigDAO());
            RegisterDAO(new OracleDFeInstanceDAO());
            RegisterDAO(new OracleDFeResultDAO());
            RegisterDAO(new OracleDFeFailureDAO());
            RegisterDAO(new OracleAuthenticationDAO());
            RegisterDAO(new OracleMDFeControlDAO());
            RegisterDAO(new OracleIndexCompareDAO());
            // The DbCleaningDAO key is served by OracleDbMaintenanceDAOImpl. Searching by the key
            // name alone will not find the implementation class.
            RegisterDAO(new OracleDbCleaningDAO());
            RegisterDAO(new OracleExportFileFormatDAO());
            RegisterDAO(new OracleDocNumberFailureDAO());
            RegisterDAO(new OracleTaskRunnerDAO());
            RegisterDAO(new OracleTechnicalManagerDAO());
            RegisterDAO(new OracleLogoDAO());
            RegisterDAO(new OracleCacheUpdateEventDAO());
            RegisterDAO(new OracleUserNotificationDAO());
         	RegisterDAO(new OraclePixDAO());
            RegisterDAO(new OraclePowerBIDAO());
            // The CstatUrl and ColdUpdateReport factories construct classes from the
            // JalvaTec.eForms.Services.DAO.Core namespace, not from an Oracle-named namespace.
            RegisterDAO(new OracleCstatUrlDAO());
            RegisterDAO(new OracleColdUpdateReportDAO());
            // This factory's key constant is DAOConst.TaxAndFinancialReconciliation, which has no
            // "DAO" suffix, unlike most keys registered above.
            RegisterDAO(new OracleTaxFinancialReconciliationDAO());
        }

        /// <summary>
        /// Factory for the DBInputDAO key. Like every factory here it holds no state: GetKey
        /// returns a constant, and GetIDatabaseDAO constructs a fresh implementation on each call.
        /// </summary>
        internal class OracleCreateDBInputDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DBInputDAO;
            }
            /// <summary>
            /// Returns a new OracleDBInputDAOImpl every time it is called. No instance is cached
            /// inside this factory.
            /// </summary>
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDBInputDAOImpl();
            }
        }

        internal class OracleCreateColdDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ColdDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleColdDAOImpl();
            }
        }

        /// <summary>
        /// The class name says DBIntegration, but the key is DAOConst.DatabaseIntegrationDAO. Its
        /// implementation is OracleDBIntegrationDAOImpl.
        /// </summary>
        internal class OracleCreateDBIntegrationDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DatabaseIntegrationDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDBIntegrationDAOImpl();
            }
        }

        /// <summary>
        /// Factory for the UserDAO key. The separate authentication data area is registered under
        /// its own key by OracleAuthenticationDAO further down.
        /// </summary>
        internal class OracleCreateUserDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.UserDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleUserDAOImpl();
            }
        }

        internal class OracleCreateConnectionDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ConnectionDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleConnectionDAOImpl();
            }
        }

        internal class OracleCreateJobDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.JobDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleJobDAOImpl();
            }
        }

        internal class OracleCreateLogDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.LogDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleLogDAOImpl();
            }
        }

        internal class OracleCreateConfigDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleConfigDAOImpl();
            }
        }

        internal class OracleCreateProcessDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleProcessDAOImpl();
            }
        }

        internal class OracleCreateLogDocumentDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.LogDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleLogDocumentDAOImpl();
            }
        }

        /// <summary>
        /// Factory for ClearableFieldDAO. It pairs that key with OracleClearableFieldDAOImpl in the
        /// same way as the others.
        /// </summary>
        internal class OracleCreateClearableFieldDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ClearableFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleClearableFieldDAOImpl();
            }

        }


        internal class OracleCreateWayProcessDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.WayProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleWayProcessDAOImpl();
            }
        }
        /// <summary>
        /// Factory for EmailDAO. Each call to GetIDatabaseDAO yields a distinct OracleEmailDAOImpl
        /// object.
        /// </summary>
        internal class OracleCreateEmailDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.EmailDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleEmailDAOImpl();
            }
        }

        internal class OracleCreateDynamicFieldDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DynamicFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDynamicFieldDAOImpl();
            }
        }

        internal class OracleCreateStatisticsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.StatisticsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleStatisticsDAOImpl();
            }
        }

        /// <summary>
        /// IntegrationDAO is a different key from DatabaseIntegrationDAO above. Each has its own
        /// Oracle implementation class.
        /// </summary>
        internal class OracleCreateIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.IntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleIntegrationDAOImpl();
            }
        }

        /// <summary>
        /// Factory for ProcessorManagerDAO. It follows the same key-plus-new-instance pattern as
        /// the rest.
        /// </summary>
        internal class OracleCreateProcessorManagerDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ProcessorManagerDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleProcessorManagerDAOImpl();
            }
        }

        internal class OracleCreateToolDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ToolDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleToolDAOImpl();
            }
        }

        /// <summary>
        /// Factory for ConnectorInstanceDAO, which is backed by OracleConnectorInstanceDAOImpl.
        /// </summary>
        internal class OracleCreateConnectorInstanceDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ConnectorInstanceDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleConnectorInstanceDAOImpl();
            }
        }

        internal class OracleCreateColdInstanceDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ColdInstanceDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleColdInstanceDAOImpl();
            }
        }

        internal class OracleCreateExportDatabaseConfigDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ExportDatabaseConfigDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleExportDatabaseConfigDAOImpl();
            }
        }

        internal class OracleCreateFormatFieldsDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.FormatFieldsDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleFormatFieldsDAOImpl();
            }
        }

        internal class OracleCreateContingencySeriesDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ContingencySeriesDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleContingencySeriesDAOImpl();
            }
        }

        internal class OracleCreateEventReasonsDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.EventReasonsDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleEventReasonsDAOImpl();
            }
        }

        internal class OracleCreateDatacenterDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DatacenterDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDatacenterDAOImpl();
            }
        }

        internal class OracleCreateAutomateDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.AutomateDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleAutomateDAOImpl();
            }
        }

        internal class OracleCreateEntryInstanceDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.EntryInstanceDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleEntryInstanceDAOImpl();
            }
        }

        internal class OracleCreateEntryDocumentDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.EntryDocumentDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleEntryDocumentDAOImpl();
            }
        }

        /// <summary>
        /// Factory for ColdSyncDAO. It is a separate key from ColdDAO and ColdInstanceDAO.
        /// </summary>
        internal class OracleCreateColdSyncDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ColdSyncDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleColdSyncDAOImpl();
            }
        }

        /// <summary>
        /// Factory for ColdFileGeneratorInstanceDAO. It is the last factory whose class name
        /// carries "Create".
        /// </summary>
        internal class OracleCreateColdFileGeneratorInstanceDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ColdFileGeneratorInstanceDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleColdFileGeneratorInstanceDAOImpl();
            }
        }

        /// <summary>
        /// Factory for EventDAO. CacheUpdateEventDAO and EventReasonsDAO are registered as separate
        /// keys with their own implementations.
        /// </summary>
        internal class OracleEventDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.EventDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleEventDAOImpl();
            }
        }

        /// <summary>
        /// Factory for the DestConsultDAO key.
        /// </summary>
        internal class OracleDestConsultDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DestConsultDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Constructs OracleEntryDestConsultDAOImpl. The "Entry" in the name is not
                // reflected in the key.
                return new OracleEntryDestConsultDAOImpl();
            }
        }

        internal class OracleDepartmentDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DepartmentDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDepartmentDAOImpl();
            }
        }

        internal class OracleConsultRegisterDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ConsultRegisterDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleConsultRegisterDAOImpl();
            }
        }

        /// <summary>
        /// This and the next three factories cover the DFeConfig, DFeInstance, DFeResult and
        /// DFeFailure keys. Each has its own Oracle implementation class.
        /// </summary>
        internal class OracleDFeConfigDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DFeConfigDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDFeConfigDAOImpl();
            }
        }

        internal class OracleDFeInstanceDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DFeInstanceDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDFeInstanceDAOImpl();
            }
        }

        internal class OracleDFeResultDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DFeResultDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDFeResultDAOImpl();
            }
        }

        internal class OracleDFeFailureDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DFeFailureDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDFeFailureDAOImpl();
            }
        }

        internal class OracleAuthenticationDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.AuthenticationDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleAuthenticationDAOImpl();
            }
        }

        /// <summary>
        /// Factory for MDFeControlDAO, backed by OracleMDFeControlDAOImpl.
        /// </summary>
        internal class OracleMDFeControlDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.MDFeControlDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleMDFeControlDAOImpl();
            }
        }

        internal class OracleIndexCompareDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.IndexCompareDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleIndexCompareDAOImpl();
            }
        }

        /// <summary>
        /// Factory for the DbCleaningDAO key.
        /// </summary>
        internal class OracleDbCleaningDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DbCleaningDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Constructs OracleDbMaintenanceDAOImpl for the DbCleaningDAO key.
                return new OracleDbMaintenanceDAOImpl();
            }
        }

        internal class OracleExportFileFormatDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.ExportFileFormatDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleExportFileFormatDAOImpl();
            }
        }

        /// <summary>
        /// Factory for DocNumberFailureDAO. It is a separate key from DFeFailureDAO.
        /// </summary>
        internal class OracleDocNumberFailureDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.DocNumberFailureDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleDocNumberFailureDAOImpl();
            }
        }

        internal class OracleTaskRunnerDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.TaskRunnerDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleTaskRunnerDAOImpl();
            }
        }

        internal class OracleLogoDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.LogoDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleLogoDAOImpl();
            }
        }

        internal class OracleCacheUpdateEventDAO : IDatabaseDAOCreate
        {

            public string GetKey()
            {
                return DAOConst.CacheUpdateEventDAO;
            }
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleCacheUpdateEventDAOImpl();
            }
        }

        /// <summary>
        /// Declares GetIDatabaseDAO before GetKey. The interface members are matched by name, so
        /// their order in the class has no effect.
        /// </summary>
        internal class OracleTechnicalManagerDAO : IDatabaseDAOCreate
        {

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleTechnicalManagerDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.TechnicalManagerDAO;
            }
        }

        /// <summary>
        /// Factory for UserNotificationDAO. As in the class above, the member order is reversed
        /// without changing behaviour.
        /// </summary>
        internal class OracleUserNotificationDAO : IDatabaseDAOCreate
        {

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OracleUserNotificationDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.UserNotificationDAO;
            }
        }

		/// <summary>
		/// Factory for PixDAO, backed by OraclePixDAOImpl.
		/// </summary>
		internal class OraclePixDAO : IDatabaseDAOCreate
        {

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OraclePixDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.PixDAO;
            }
        }

        /// <summary>
        /// Factory for PowerBIDAO, backed by OraclePowerBIDAOImpl.
        /// </summary>
        internal class OraclePowerBIDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new OraclePowerBIDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.PowerBIDAO;
            }
        }

        /// <summary>
        /// Factory registered last in RegisterAllDAOS but declared before the CstatUrl and
        /// ColdUpdateReport factories.
        /// </summary>
        internal class OracleTaxFinancialReconciliationDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Constructs OralcesTaxFinancialReconciliationDAOImpl, whose name is spelled this
                // way. A rename of that class must be matched here.
                return new OralcesTaxFinancialReconciliationDAOImpl();
            }

            public string GetKey()
            {
                // The key is DAOConst.TaxAndFinancialReconciliation, a name that differs from both
                // the factory and the implementation class.
                return DAOConst.TaxAndFinancialReconciliation;
            }
        }

        /// <summary>
        /// Factory for CstatUrlDAO. Its implementation comes from the eForms Core namespace.
        /// </summary>
        internal class OracleCstatUrlDAO : IDatabaseDAOCreate
        {

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The namespace is written out in full because the using directives import
                // JalvaTec.eForms.Services.DAO.Oracle but not JalvaTec.eForms.Services.DAO.Core.
                return new JalvaTec.eForms.Services.DAO.Core.AbstractCstatUrlDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.CstatUrlDAO;
            }
        }
        /// <summary>
        /// Factory for the DAOConst.ColdUpdateReport key. Like the tax key, this constant has no
        /// "DAO" suffix.
        /// </summary>
        internal class OracleColdUpdateReportDAO : IDatabaseDAOCreate
        {

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Fully qualified for the same reason as the CstatUrl factory: the Core namespace
                // is not imported by the using directives.
                return new JalvaTec.eForms.Services.DAO.Core.AbstractColdUpdateReportDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.ColdUpdateReport;
            }
        }

    }
}
