/*
 * Contract for each database strategy: connection setup from a connection string, extra NHibernate
 * properties, and the conventions applied to fluent mappings.
 */
namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory
{
    using global::NHibernate.Cfg;
    using FluentNHibernate.Conventions;
    using FluentNHibernate.Cfg;
    using FluentNHibernate.Cfg.Db;

    public interface IDatabaseStrategy
    {
        IPersistenceConfigurer GetPersistenceConfigurer(string connectionString);

        void ExposeConfiguration(Configuration config);

        IConvention[] GetConventions();
    }
}
