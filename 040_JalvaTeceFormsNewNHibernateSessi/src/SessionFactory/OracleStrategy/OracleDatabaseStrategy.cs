/*
 * Oracle strategy: the Oracle 10 client configuration through the extended driver and the driver
 * connection provider. It adds the Oracle string-property convention alongside the shared enum
 * one, and the Oracle exception converter on top of the default properties.
 */
using JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.DefaultStrategy;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.OracleStrategy
{
    using global::NHibernate.Cfg;
    using FluentNHibernate.Conventions;
    using FluentNHibernate.Cfg.Db;
    using Mappings.Conventions.Oracle;

    public class OracleDatabaseStrategy : DefaultDatabaseStrategy
    {
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return OracleClientConfiguration.Oracle10.ConnectionString(connectionString).Driver<JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.OracleStrategy.ExtendedOracleDriver>().Provider<global::NHibernate.Connection.DriverConnectionProvider>();
        }

        public override List<IConvention> GetSpecificsConventions()
        {
            // A new list is returned on each call, because the base class appends to it.
            return new List<IConvention> { new OracleStringPropertiesConvention() };
        }

        public override void ExposeConfiguration(Configuration config)
        {
            base.ExposeConfiguration(config);
            // The converter is registered by its assembly-qualified name so NHibernate can create
            // it from the string setting.
            config.SetProperty("sql_exception_converter", typeof(OracleExceptionConverter).AssemblyQualifiedName);
        }
    }
}
