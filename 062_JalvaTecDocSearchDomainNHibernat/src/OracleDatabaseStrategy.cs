/*
 * Oracle settings use the Oracle 10 client configuration, and the shared mapping gains a
 * sequence-generated identifier per table and NCLOB storage for strings.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg.Db;
using JalvaTec.DocSearch.Domain.VO;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class OracleDatabaseStrategy : DefaultDatabaseStrategy
    {
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return OracleClientConfiguration.Oracle10
                    .ConnectionString(connectionString);
        }

        public override AutoPersistenceModel GetPersistenceMapping(string tableName)
        {
            // The Oracle conventions are added after the shared table and enum conventions, so
            // both sets apply to the same model.
            AutoPersistenceModel autoMap = base.GetPersistenceMapping(tableName);

            autoMap.Conventions.Add(new OraclePrimaryKeySequenceConvention(tableName));
            autoMap.Conventions.Add(new OracleStringPropertiesConvention());

            return autoMap;
        }
    }
}
