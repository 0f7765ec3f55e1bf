/*
 * Registers the connector's database provider classes with DatabaseContext, one per DBProviders
 * value. RegisterAllProviders registers five kinds twice: first as ready-made instances, then as
 * factory methods that build a fresh provider on each call. RegisterPlataformaProviders is a
 * separate entry point that registers only a platform-specific SQL Server provider.
 */
using JalvaTec.Core.DAL;

using JalvaTec.Services.Provider;

namespace JalvaTec.Services.Util
{
    public class RegisterProviders
    {
        /// <summary>
        /// One shared factory object whose methods keep no state.
        /// </summary>
        private static NewProviders _newProviders = new NewProviders();

        public static void RegisterAllProviders()
        {
            // Registra-se os provedores que necessitam da estrutura antiga
            DatabaseContext.RegisterProvider(DBProviders.SQLServer, new ConnectorSqlServerProvider());
            DatabaseContext.RegisterProvider(DBProviders.Oracle, new ConnectorOracleProvider());
            DatabaseContext.RegisterProvider(DBProviders.DB2, new ConnectorDB2Provider());
            DatabaseContext.RegisterProvider(DBProviders.Informix, new ConnectorInformixProvider());
            DatabaseContext.RegisterProvider(DBProviders.MySql, new ConnectorMySqlProvider());

            // Registra-se os provedores que nao necessitam da estrutura antiga
            DatabaseContext.RegisterProvider(DBProviders.Oracle, _newProviders.CreateOracleProvider);
            // The same five kinds again, passed as method groups of the shared factory object, so
            // DatabaseContext receives a factory here rather than an instance.
            DatabaseContext.RegisterProvider(DBProviders.SQLServer, _newProviders.CreateSQLServerProvider);
            DatabaseContext.RegisterProvider(DBProviders.DB2, _newProviders.CreateDB2Provider);
            DatabaseContext.RegisterProvider(DBProviders.Informix, _newProviders.CreateInformixProvider);
            DatabaseContext.RegisterProvider(DBProviders.MySql, _newProviders.CreateMySqlProvider);
        }

        public static void RegisterPlataformaProviders()
        {
            // Registers SQL Server only, with the platform-specific provider class.
            DatabaseContext.RegisterProvider(DBProviders.SQLServer, new PlataformaConnectorSqlServerProvider());
        }
    }

    /// <summary>
    /// Factories registered by RegisterAllProviders; each method returns a new instance of the
    /// matching connector provider.
    /// </summary>
    class NewProviders
    {
        public IProvider CreateOracleProvider()
        {
            return new ConnectorOracleProvider();
        }

        public IProvider CreateSQLServerProvider()
        {
            return new ConnectorSqlServerProvider();
        }

        public IProvider CreateDB2Provider()
        {
            return new ConnectorDB2Provider();
        }

        public IProvider CreateInformixProvider()
        {
            return new ConnectorInformixProvider();
        }

        public IProvider CreateMySqlProvider()
        {
            return new ConnectorMySqlProvider();
        }
    }
}
