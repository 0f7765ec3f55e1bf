/*
 * Informix strategy. It connects through the Informix ODBC configuration with the extended driver
 * and dialect and adds no conventions beyond the shared enum one. On top of the default properties
 * it registers its own exception converter.
 */
using JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.DefaultStrategy;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.InformixStrategy
{
    using global::NHibernate.Cfg;
    using FluentNHibernate.Conventions;
    using FluentNHibernate.Cfg.Db;

    public class InformixDatabaseStrategy : DefaultDatabaseStrategy
    {
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return IfxOdbcConfiguration.Informix.ConnectionString(connectionString)
                                       .Driver<ExtendedInformixDriver>()
                                       .Provider<global::NHibernate.Connection.DriverConnectionProvider>()
                                       .Dialect<ExtendedInformixDialect>();
        }

        public override List<IConvention> GetSpecificsConventions()
        {
            // A new list is returned on each call, because the base class appends to it.
            return new List<IConvention>() { };
        }

        public override void ExposeConfiguration(Configuration config)
        {
            base.ExposeConfiguration(config);
            // The converter is named by its assembly-qualified type name so NHibernate can create
            // it from the property string.
            config.SetProperty("sql_exception_converter", typeof(InformixExceptionConverter).AssemblyQualifiedName);
        }
    }
}
