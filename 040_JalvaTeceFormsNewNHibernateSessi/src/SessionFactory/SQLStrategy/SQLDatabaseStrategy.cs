/*
 * SQL Server strategy: the MS SQL 2008 configuration with SQL logging, the SQL Server
 * string-property convention plus the shared enum one, and the SQL Server exception converter on
 * top of the default properties.
 */
using FluentNHibernate.Cfg.Db;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.SQLStrategy
{
    using global::NHibernate.Cfg;
    using FluentNHibernate.Conventions;
    using Mappings.Conventions.SQL_Server;
    using DefaultStrategy;

    public class SQLDatabaseStrategy : DefaultDatabaseStrategy
    {
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return MsSqlConfiguration.MsSql2008.ConnectionString(connectionString).ShowSql();
        }

        public override List<IConvention> GetSpecificsConventions()
        {
            return new List<IConvention> { new SQLStringPropertiesConvention() };
        }

        public override void ExposeConfiguration(Configuration config)
        {
            base.ExposeConfiguration(config);
            // The converter is given by its assembly-qualified name so NHibernate can create it
            // from the setting.
            config.SetProperty("sql_exception_converter", typeof(SQLExceptionConverter).AssemblyQualifiedName);
        }
    }
}
