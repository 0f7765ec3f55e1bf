/*
 * What each database strategy supplies: connection settings for a connection string, an
 * automapping model for a table name, and a hook on the configuration before the factory is built.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg.Db;
using NHibernate.Cfg;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public interface IDatabaseStrategy
    {
        IPersistenceConfigurer GetPersistenceConfigurer(string connectionString);

        AutoPersistenceModel GetPersistenceMapping(string tableName);

        void ExposeConfiguration(global::NHibernate.Cfg.Configuration config);
    }
}
