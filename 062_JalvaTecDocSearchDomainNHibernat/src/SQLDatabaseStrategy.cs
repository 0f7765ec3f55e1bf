/*
 * SQL Server settings use the 2008 configuration and ShowSql, which echoes generated SQL; the
 * shared mapping gains a convention storing strings as nvarchar(max).
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg.Db;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class SQLDatabaseStrategy : DefaultDatabaseStrategy
    {
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return MsSqlConfiguration.MsSql2008
                    .ConnectionString(connectionString)
                    .ShowSql();
        }

        public override AutoPersistenceModel GetPersistenceMapping(string tableName)
        {
            AutoPersistenceModel mappingStrategy = base.GetPersistenceMapping(tableName);
            // Added after the shared conventions, so the table and enum rules still apply.
            mappingStrategy.Conventions.Add(new SQLStringPropertiesConvention());
            return mappingStrategy;
        }
    }
}
