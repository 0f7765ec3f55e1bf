/*
 * Builds the MySQL connector provider: on construction it fills the base provider's DAO registry
 * with one factory object per DAOConst key, and it hands out connections that add ANSI_QUOTES to
 * their session mode each time they open. Factories come from two places, the partial
 * RegisterDAOFactories in another part of this class and the explicit list in RegisterAllDAOS,
 * with the partial part run first. Each nested factory returns its key from GetKey and builds a
 * new DAO on every GetIDatabaseDAO call. Callers that need the quoting mode must reach
 * CreateConnection through this class type.
 */
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAL.MySql;
using JalvaTec.Core.DAO;
using MySql.Data.MySqlClient;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.MySql;

namespace JalvaTec.Services.Provider
{
    public partial class ConnectorMySqlProvider : MySqlProvider, IProvider
    {
        /// <summary>
        /// The base constructor runs before the body, so registration happens on a base that
        /// already holds the connection string.
        /// </summary>
        public ConnectorMySqlProvider(string connectionString)
            : base(connectionString)
        {
            RegisterAllDAOS();
        }

        /// <summary>
        /// Takes its connection settings from the base parameterless constructor; the DAO set it
        /// registers is identical to the other constructor's.
        /// </summary>
        public ConnectorMySqlProvider()
        {
            RegisterAllDAOS();
        }

        /// <summary>
        /// Registers the DAO key factories of ConnectorMySqlProvider.DAOFactories.cs; the rest stand in this file.
        /// </summary>
        partial void RegisterDAOFactories();

        /// <summary>
        /// The connection MySqlProvider makes, with the session in ANSI_QUOTES mode once it opens:
        /// the shared SQL names columns in double quotes ("NAME", "PASSWORD"), which MariaDB reads
        /// as names only in that mode.
        /// </summary>
        public new IDbConnection CreateConnection(string timeout = null)
        {
            // The cast throws InvalidCastException unless the base connection is a
            // MySqlConnection. Because this method hides rather than overrides the base one, a
            // call through a MySqlProvider-typed reference gets the plain connection without the
            // handler below.
            var connection = (MySqlConnection)base.CreateConnection(timeout);
            // The handler is attached before the connection opens, so the mode is set during the
            // caller's own Open call rather than here, and it runs again on each later move into
            // Open, for example after Close then Open.
            connection.StateChange += (sender, e) =>
            {
                // StateChange also reports Closed and other transitions; only the move into Open
                // has a live session on which the SET can run.
                if (e.CurrentState != ConnectionState.Open)
                    return;
                // CONCAT keeps whatever modes the session already has and appends ANSI_QUOTES, so
                // a double-quoted name such as "NAME" is read as a column rather than as the
                // string literal 'NAME'.
                using (var command = new MySqlCommand("SET SESSION sql_mode = CONCAT(@@sql_mode, ',ANSI_QUOTES')", connection))
                    command.ExecuteNonQuery();
            };
            // Returned unopened; opening it is left to the caller, and that is when the handler
            // applies the mode.
            return connection;
        }

        /// <summary>
        /// One factory per DAOConst key, as the other providers register them; the MySQL DAOs
        /// reuse the shared SQL and carry their own forms only where it is provider-specific.
        /// </summary>
        private void RegisterAllDAOS()
        {
            // Runs before the explicit list, so the factories of the other part register first; a
            // partial method with no implementing part is removed together with its call, and then
            // only the list below registers.
            RegisterDAOFactories();
            // Twenty-two factories follow, one per line; each supplies its own key, so adding a
            // DAO takes a nested factory class here plus one RegisterDAO line.
            RegisterDAO(new MySqlCreateConfigDAO());
            RegisterDAO(new MySqlCreateClearableFieldDAO());
            RegisterDAO(new MySqlCreateConnectorInstanceDAO());
            RegisterDAO(new MySqlCreateAutomateDAO());
            RegisterDAO(new MySqlCreateEntryInstanceDAO());
            RegisterDAO(new MySqlCreateColdFileGeneratorInstanceDAO());
            RegisterDAO(new MySqlCreateDepartmentDAO());
            RegisterDAO(new MySqlCreateDFeInstanceDAO());
            RegisterDAO(new MySqlCreateAuthenticationDAO());
            RegisterDAO(new MySqlCreateExportFileFormatDAO());
            RegisterDAO(new MySqlCreateCacheUpdateEventDAO());
            RegisterDAO(new MySqlCreatePowerBIDAO());
            RegisterDAO(new MySqlCreateCstatUrlDAO());
            RegisterDAO(new MySqlCreateSelderixDAO());
            RegisterDAO(new MySqlCreateWebValidatorDAO());
            RegisterDAO(new MySqlCreateIndexCompareDAO());
            RegisterDAO(new MySqlCreateTaxFinancialReconciliationDAO());
            RegisterDAO(new MySqlCreateTechnicalManagerDAO());
            RegisterDAO(new MySqlCreateDynamicFieldDAO());
            RegisterDAO(new MySqlCreateUserNotificationDAO());
            RegisterDAO(new MySqlCreateDBIntegrationDAO());
            RegisterDAO(new MySqlCreateDbCleaningDAO());
        }

        /// <summary>
        /// Key DbCleaningDAO resolves to MySqlDbMaintenanceDAOImpl, so a lookup by the cleaning key
        /// yields the maintenance implementation.
        /// </summary>
        internal class MySqlCreateDbCleaningDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DbCleaningDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDbMaintenanceDAOImpl();
            }
        }

        /// <summary>
        /// Same key as the DB2 provider's integration factory, answered here by the MySQL
        /// implementation.
        /// </summary>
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
                // The only factory here whose DAO comes from the eForms.Services.DAO.Core
                // namespace rather than a MySql-named class, so this key uses that implementation
                // unchanged on MySQL.
                return new eForms.Services.DAO.Core.AbstractCstatUrlDAOImpl();
            }
        }

        internal class MySqlCreateSelderixDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.SelderixDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlSelderixDAOImpl();
            }
        }

        internal class MySqlCreateWebValidatorDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.WebValidatorDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlWebValidatorDAOImpl();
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

        /// <summary>
        /// Its key constant is TaxAndFinancialReconciliation, not a name ending in DAO like the
        /// others, so lookups must use that exact constant.
        /// </summary>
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

        /// <summary>
        /// Like every factory in this class it holds no fields, so registering one instance is
        /// enough; the DAO itself is created anew on each call.
        /// </summary>
        internal class MySqlCreateIndexCompareDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.IndexCompareDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlIndexCompareDAOImpl();
            }
        }
    }
}
