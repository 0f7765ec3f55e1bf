using JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.DefaultStrategy;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.MySqlStrategy
{
    using global::NHibernate.Cfg;
    using FluentNHibernate.Conventions;
    using FluentNHibernate.Cfg.Db;

    public class MySqlDatabaseStrategy : DefaultDatabaseStrategy
    {
        /// <summary>
        /// Standard MySQL configuration that logs every SQL statement; no exception converter is
        /// registered for this provider.
        /// </summary>
        public override IPersistenceConfigurer GetPersistenceConfigurer(string connectionString)
        {
            return MySQLConfiguration.Standard.ConnectionString(connectionString).ShowSql();
        }

        public override List<IConvention> GetSpecificsConventions()
        {
            return new List<IConvention>() { };
        }

        public override void ExposeConfiguration(Configuration config)
        {            
            base.ExposeConfiguration(config);
            // Add throws if the key is already present in the properties.
            config.Properties.Add("hbm2ddl.keywords", "none");
        }
    }
}
