using FluentNHibernate.Cfg.Db;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    /// <summary>
    /// MySQL/MariaDB with the shared mapping (the request table is in setup/schema/docsearch_requests.sql).
    /// </summary>
    public class MySqlDatabaseStrategy : DefaultDatabaseStrategy
    {
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return MySQLConfiguration.Standard
                    .ConnectionString(connectionString);
        }
    }
}
