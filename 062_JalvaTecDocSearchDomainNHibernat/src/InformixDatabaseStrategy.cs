/*
 * Informix settings that pair ExtendedInformixDriver with ExtendedInformixDialect and a driver
 * connection provider; the mapping and configuration hook come unchanged from
 * DefaultDatabaseStrategy.
 */
using FluentNHibernate.Cfg.Db;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class InformixDatabaseStrategy : DefaultDatabaseStrategy
    {
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return IfxOdbcConfiguration.Informix
                    .ConnectionString(connectionString)
                    .Driver<ExtendedInformixDriver>()
                    .Provider<global::NHibernate.Connection.DriverConnectionProvider>()
                    .Dialect<ExtendedInformixDialect>();
        }
    }
}
