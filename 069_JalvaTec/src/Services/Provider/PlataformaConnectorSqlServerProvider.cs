/*
 * Registers SQL Server data-access objects with a provider so that code built on the base provider
 * can obtain database access objects for its features. Each nested creator class pairs a key from
 * DAOConst, returned by GetKey, with a factory method, GetIDatabaseDAO, that builds a new SQL
 * Server implementation every time it is called. Both constructors let the base constructor run
 * first and then call RegisterAllDAOS, which passes one instance of every creator to the inherited
 * RegisterDAO. What RegisterDAO does with a creator, and how a caller later looks one up, is
 * decided by the base class.
 */
using JalvaTec.Core.DAL.SQLServer;
using JalvaTec.Core.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.SqlServer;
using JalvaTec.eForms.Services.DAO.SqlServer;

namespace JalvaTec.Services.Provider
{
    /// <summary>
    /// Adds the connector's SQL Server DAO creators on top of PlataformaSQLServerProvider. It
    /// declares no fields, and its only state change is the series of RegisterDAO calls made during
    /// construction.
    /// </summary>
    public class PlataformaConnectorSqlServerProvider : PlataformaSQLServerProvider
    {
        /// <summary>
        /// The connection string goes to the base constructor, which finishes before the body runs.
        /// Registration therefore always happens after the base has been set up with that string,
        /// never before.
        /// </summary>
        public PlataformaConnectorSqlServerProvider(string connectionString)
            : base(connectionString)
        {
            // Without this call the provider would offer only what the base class registers
            // itself, and none of the keys listed below.
            this.RegisterAllDAOS();
        }

        /// <summary>
        /// Relies on the base class's parameterless constructor, which runs implicitly. It then
        /// performs the same registration, so both ways of building the provider register the same
        /// creators in the same order.
        /// </summary>
        public PlataformaConnectorSqlServerProvider()
        {
            this.RegisterAllDAOS();
        }

        /// <summary>
        /// Private and non-virtual, so only the two constructors call it, once per provider
        /// instance. Calls run top to bottom. The #region blocks only group lines in the editor and
        /// have no effect on behaviour. If two creators ever returned the same key, the outcome
        /// would depend on how RegisterDAO treats duplicates.
        /// </summary>
        private void RegisterAllDAOS()
        {
            #region Migration

            // The Migration group registers the creators for the DBInput, Cold and User keys.
            // Their implementation types are not qualified, so they resolve through the using
            // directives at the top.
            RegisterDAO(new SQLCreateDBInputDAO());
            RegisterDAO(new SQLCreateColdDAO());
            RegisterDAO(new SQLCreateUserDAO());

            #endregion

            #region Connection

            // The first Connection group registers the database-integration and connection
            // creators. Their order inside the group matches no dependency visible in this code.
            RegisterDAO(new SQLCreateDBIntegrationDAO());
            RegisterDAO(new SQLCreateConnectionDAO());

            #endregion

            #region Job

            // The Job group has a single creator, keyed by DAOConst.JobDAO, that returns a new
            // SQLJobDAOImpl.
            RegisterDAO(new SQLCreateJobDAO());

            #endregion

            #region Process

            // The Process group holds the log, config, process and log-document creators. The log
            // creator's key is written with a full namespace, as its own GetKey notes.
            RegisterDAO(new SQLCreateLogDAO());
            RegisterDAO(new SQLCreateConfigDAO());
            RegisterDAO(new SQLCreateProcessDAO());
            RegisterDAO(new SQLCreateLogDocumentDAO());

            #endregion

            #region Connection

            // A second block is also named Connection. Region names are only labels, so sharing a
            // name has no effect on what gets registered.
            RegisterDAO(new SQLCreateWayProcessDAO());
            RegisterDAO(new SQLCreateEmailDAO());
            RegisterDAO(new SQLCreateWebValidatorDAO());
            RegisterDAO(new SQLCreateIntegrationDAO());
            RegisterDAO(new SQLCreateDynamicFieldDAO());
            RegisterDAO(new SQLCreateClearableFieldDAO());

            #endregion

            #region Server

            // From this group onward, most creators name their implementation type with a
            // namespace path under eForms.Services.DAO.SqlServer.
            RegisterDAO(new SQLCreateStatisticsDAO());
            RegisterDAO(new SQLCreateProcessorManagerDAO());
            RegisterDAO(new SQLCreateToolDAO());
            RegisterDAO(new SQLCreateConnectorInstanceDAO());

            #endregion


            #region SELDERIX

            // The SELDERIX group has a single creator, keyed by DAOConst.SelderixDAO.
            RegisterDAO(new SQLCreateSelderixDAO());

            #endregion

            #region Aud

            // The Aud group registers the cold-instance creator, which returns a new
            // SQLColdInstanceDAOImpl.
            RegisterDAO(new SQLCreateColdInstanceDAO());

            #endregion

            #region ExportDatabase

            // The ExportDatabase group registers the export-database-config creator and the
            // format-fields creator.
            RegisterDAO(new SQLCreateExportDatabaseConfigDAO());

            RegisterDAO(new SQLCreateFormatFieldsDAO());

            #endregion

            #region Entry

            // The Entry group holds the remaining registrations. Some of its creator classes drop
            // the "Create" part of the name, but they implement the same IDatabaseDAOCreate
            // interface and are registered the same way.
            RegisterDAO(new SQLCreateContingencySeriesDAO());

            RegisterDAO(new SQLCreateEventReasonsDAO());

            RegisterDAO(new SQLCreateDatacenterDAO());

            RegisterDAO(new SQLCreateAutomateDAO());

            RegisterDAO(new SQLCreateEntryInstanceDAO());

            RegisterDAO(new SQLCreateEntryDocumentDAO());

            RegisterDAO(new SQLCreateColdSyncDAO());

            RegisterDAO(new SQLCreateColdFileGeneratorInstanceDAO());

            RegisterDAO(new SQLCreateEventDAO());

            // This creator's class name, key name and implementation name do not match one
            // another; see the class itself for the actual mapping.
            RegisterDAO(new SQLDestConsultDAO());

            RegisterDAO(new SQLDepartmenttDAO());

            RegisterDAO(new SQLConsultRegisterDAO());

            RegisterDAO(new SQLDFeConfigDAO());

            RegisterDAO(new SQLDFeInstanceDAO());

            RegisterDAO(new SQLDFeResultDAO());

            RegisterDAO(new SQLDFeFailureDAO());

            RegisterDAO(new SQLAuthenticationDAO());

            RegisterDAO(new SQLMDFeControlDAO());

            RegisterDAO(new SQLIndexCompareDAO());

            // Registers the DbCleaningDAO key. Its factory builds an implementation whose type
            // name says maintenance, not cleaning.
            RegisterDAO(new SQLDbCleaningDAO());

            RegisterDAO(new SQLExportFileFormatDAO());

            RegisterDAO(new SQLDocNumberFailureDAO());

            RegisterDAO(new SQLTaskRunnerDAO());

            // Placed between the task-runner and logo creators, and not in class-declaration
            // order, because registration follows this list and not the order in which the nested
            // classes appear.
            RegisterDAO(new SQLTechnicalManagerDAO());

            RegisterDAO(new SQLCreateLogoDAO());

            RegisterDAO(new SQLCreateCacheUpdateEventDAO());

            // Last registration. A creator added later only takes effect once a RegisterDAO call
            // like this one is added here, even if its nested class is already declared below.
            RegisterDAO(new SQLUserNotificationDAO());

            #endregion
        }


        #region SQLServer

        /// <summary>
        /// Every nested creator follows this shape: GetKey returns a DAOConst string and
        /// GetIDatabaseDAO returns a newly constructed implementation. The classes are internal, so
        /// code outside the assembly cannot create them directly.
        /// </summary>
        internal class SQLCreateDBInputDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DBInputDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // A new object is built on every call, so two callers never share this
                // implementation instance through the creator.
                return new SQLDBInputDAOImpl();
            }
        }

        internal class SQLCreateColdDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Returns a new SQLColdDAOImpl for the ColdDAO key. The type name is unqualified,
                // so the using directives decide which namespace supplies it.
                return new SQLColdDAOImpl();
            }
        }

        internal class SQLCreateUserDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.UserDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLUserDAOImpl();
            }
        }

        internal class SQLCreateConnectionDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConnectionDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLConnectionDAOImpl();
            }
        }

        internal class SQLCreateJobDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.JobDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLJobDAOImpl();
            }
        }

        internal class SQLCreateDBIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // The key constant is named DatabaseIntegrationDAO, while the class and
                // implementation use the shorter DBIntegration form.
                return DAOConst.DatabaseIntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDBIntegrationDAOImpl();
            }
        }

        internal class SQLCreateLogDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                // Fully qualified, so this key is always taken from JalvaTec.Services.DAO.DAOConst,
                // whatever the other imported namespaces contain.
                return JalvaTec.Services.DAO.DAOConst.LogDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Constructs the log implementation. Only the key is fully qualified here; the
                // implementation type still resolves through the using directives.
                return new SQLLogDAOImpl();
            }
        }

        internal class SQLCreateConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLConfigDAOImpl();
            }
        }

        internal class SQLCreateProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLProcessDAOImpl();
            }
        }

        internal class SQLCreateLogDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLLogDocumentDAOImpl();
            }
        }

        internal class SQLCreateWayProcessDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.WayProcessDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Builds the way-process implementation for DAOConst.WayProcessDAO. Like the other
                // creators, it stores nothing between calls.
                return new SQLWayProcessDAOImpl();
            }
        }

        internal class SQLCreateEmailDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EmailDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLEmailDAOImpl();
            }
        }

        internal class SQLCreateWebValidatorDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.WebValidatorDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLWebValidatorDAOImpl();
            }
        }

        internal class SQLCreateIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.IntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLIntegrationDAOImpl();
            }
        }

        internal class SQLCreateDynamicFieldDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DynamicFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new SQLDynamicFieldDAOImpl();
            }
        }

        internal class SQLCreateClearableFieldDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ClearableFieldDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Returns a new clearable-field implementation. The creator does no work beyond
                // constructing it, so any setup the object needs happens in its own constructor or
                // later.
                return new SQLClearableFieldDAOImpl();
            }
        }

        internal class SQLCreateStatisticsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.StatisticsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The path starts at eForms, without JalvaTec. C# resolves it by searching outward
                // from the enclosing JalvaTec.Services.Provider namespace, which reaches
                // JalvaTec.eForms.
                return new eForms.Services.DAO.SqlServer.SQLStatisticsDAOImpl();
            }
        }

        internal class SQLCreateProcessorManagerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ProcessorManagerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The fully qualified name binds this type to
                // JalvaTec.eForms.Services.DAO.SqlServer, whichever other imported namespace might
                // also declare a type with the same simple name.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLProcessorManagerDAOImpl();
            }
        }

        internal class SQLCreateToolDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ToolDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLToolDAOImpl();
            }
        }

        internal class SQLCreateConnectorInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConnectorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLConnectorInstanceDAOImpl();
            }
        }

        internal class SQLCreateSelderixDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.SelderixDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Returns the SQLSelderixDAOImpl registered under DAOConst.SelderixDAO, from the
                // same eForms SQL Server namespace as the other creators below.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLSelderixDAOImpl();
            }
        }

        internal class SQLCreateColdInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLColdInstanceDAOImpl();
            }
        }

        internal class SQLCreateExportDatabaseConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ExportDatabaseConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The export-database-config implementation is returned without setup arguments.
                // Any configuration it needs must come from elsewhere once a caller receives it.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLExportDatabaseConfigDAOImpl();
            }
        }

        internal class SQLCreateFormatFieldsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.FormatFieldsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLFormatFieldsDAOImpl();
            }
        }

        internal class SQLCreateContingencySeriesDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ContingencySeriesDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Registered in the Entry group and created fresh on each call, like every creator
                // in this class.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLContingencySeriesDAOImpl();
            }
        }

        internal class SQLCreateEventReasonsDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EventReasonsDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLEventReasonsDAOImpl();
            }
        }

        internal class SQLCreateDatacenterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DatacenterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDatacenterDAOImpl();
            }
        }

        internal class SQLCreateAutomateDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.AutomateDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLAutomateDAOImpl();
            }
        }

        internal class SQLCreateEntryInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EntryInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLEntryInstanceDAOImpl();
            }
        }

        internal class SQLCreateEntryDocumentDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EntryDocumentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLEntryDocumentDAOImpl();
            }
        }

        internal class SQLCreateColdSyncDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdSyncDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLColdSyncDAOImpl();
            }
        }

        internal class SQLCreateColdFileGeneratorInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdFileGeneratorInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The key ColdFileGeneratorInstanceDAO maps directly to the implementation of the
                // same stem, SQLColdFileGeneratorInstanceDAOImpl.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLColdFileGeneratorInstanceDAOImpl();
            }
        }

        internal class SQLCreateEventDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.EventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLEventDAOImpl();
            }
        }

        /// <summary>
        /// The class name omits "Create", but the class is still a creator. It is registered from
        /// the Entry group.
        /// </summary>
        internal class SQLDestConsultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DestConsultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The key is DestConsultDAO, but the object built is SQLEntryDestConsultDAOImpl,
                // so anything looked up with this key receives that type.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLEntryDestConsultDAOImpl();
            }
        }

        /// <summary>
        /// The class name is used as it stands. The key it returns is DAOConst.DepartmentDAO, and
        /// it builds SQLDepartmentDAOImpl.
        /// </summary>
        internal class SQLDepartmenttDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DepartmentDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDepartmentDAOImpl();
            }
        }

        internal class SQLConsultRegisterDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ConsultRegisterDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLConsultRegisterDAOImpl();
            }
        }

        internal class SQLDFeConfigDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeConfigDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Starts a run of four creators, for config, instance, result and failure, whose
                // keys all share the DFe stem. Each returns its own implementation type.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDFeConfigDAOImpl();
            }
        }

        internal class SQLDFeInstanceDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeInstanceDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDFeInstanceDAOImpl();
            }
        }

        internal class SQLDFeResultDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeResultDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDFeResultDAOImpl();
            }
        }

        internal class SQLDFeFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DFeFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDFeFailureDAOImpl();
            }
        }

        internal class SQLAuthenticationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.AuthenticationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Returns the authentication implementation. The creator itself handles no
                // credentials; it only constructs the object.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLAuthenticationDAOImpl();
            }
        }

        internal class SQLMDFeControlDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.MDFeControlDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLMDFeControlDAOImpl();
            }
        }

        internal class SQLIndexCompareDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.IndexCompareDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Builds the index-compare implementation for DAOConst.IndexCompareDAO.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLIndexCompareDAOImpl();
            }
        }

        internal class SQLDbCleaningDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DbCleaningDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Callers asking for the DbCleaningDAO key receive this maintenance
                // implementation; the key name and the type name differ.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDbMaintenanceDAOImpl();
            }
        }

        internal class SQLExportFileFormatDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ExportFileFormatDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLExportFileFormatDAOImpl();
            }
        }

        internal class SQLDocNumberFailureDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DocNumberFailureDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // Returns the doc-number-failure implementation registered under
                // DAOConst.DocNumberFailureDAO.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLDocNumberFailureDAOImpl();
            }
        }

        internal class SQLTaskRunnerDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.TaskRunnerDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The task-runner creator, like the others, returns a new implementation object on
                // each request.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLTaskRunnerDAOImpl();
            }
        }

        internal class SQLCreateLogoDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.LogoDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLLogoDAOImpl();
            }
        }

        internal class SQLCreateCacheUpdateEventDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.CacheUpdateEventDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The cache-update-event creator is declared after the logo creator here, and it
                // is registered after it in RegisterAllDAOS as well.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLCacheUpdateEventDAOImpl();
            }
        }
        
        /// <summary>
        /// Declares GetIDatabaseDAO before GetKey, the reverse of the earlier creators. Member
        /// order does not affect how the interface is implemented.
        /// </summary>
        internal class SQLTechnicalManagerDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                // The implementation type name ends in DAOImp, not DAOImpl, and it is referenced
                // exactly as declared.
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLTechnicalManagerDAOImp();
            }

            public string GetKey()
            {
                return DAOConst.TechnicalManagerDAO;
            }
        }
        
        /// <summary>
        /// The final creator, registered last in RegisterAllDAOS. It pairs the UserNotificationDAO
        /// key with a new SQLUserNotificationDAOImpl on each call.
        /// </summary>
        internal class SQLUserNotificationDAO : IDatabaseDAOCreate
        {
            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.Services.DAO.SqlServer.SQLUserNotificationDAOImpl();
            }

            public string GetKey()
            {
                return DAOConst.UserNotificationDAO;
            }
        }


        #endregion
    }
}
