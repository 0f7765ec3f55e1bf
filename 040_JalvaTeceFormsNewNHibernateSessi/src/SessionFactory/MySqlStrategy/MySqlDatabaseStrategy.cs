/*
 * MySQL strategy: the standard MySQL configuration with SQL logging and no extra conventions. Its
 * exposure step reads the live database's sequences and switches matching native identifiers to
 * sequence generation under a MariaDB sequence dialect.
 */
using JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.DefaultStrategy;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.MySqlStrategy
{
    using global::NHibernate.Cfg;
    using FluentNHibernate.Conventions;
    using FluentNHibernate.Cfg.Db;

    public class MySqlDatabaseStrategy : DefaultDatabaseStrategy
    {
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
            // Properties.Add throws if the key is already present, unlike SetProperty; "none"
            // turns off NHibernate's keyword handling.
            config.Properties.Add("hbm2ddl.keywords", "none");

            // A table whose ids the engine draws from its sequence on MariaDB (the MySQL DAOs) gets them from that
            // sequence here too; the other tables keep their AUTO_INCREMENT (native).
            var sequences = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            // (Out of the sessions' connection pool.)
            var metadata = new MySql.Data.MySqlClient.MySqlConnectionStringBuilder(config.GetProperty(global::NHibernate.Cfg.Environment.ConnectionString)) { Pooling = false };
            // A connection is opened while the configuration is built, so the database must be
            // reachable at that point; a failure here propagates out of the build.
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(metadata.ConnectionString))
            using (var command = new MySql.Data.MySqlClient.MySqlCommand("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_TYPE = 'SEQUENCE' AND TABLE_SCHEMA = DATABASE()", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        sequences.Add(reader.GetString(0));
            }
            // This replaces whatever dialect the persistence configurer set.
            config.SetProperty(global::NHibernate.Cfg.Environment.Dialect, typeof(MariaDbSequenceDialect).AssemblyQualifiedName);
            // Only native ids whose generator parameters name a sequence found in the database are
            // switched. For example, a native id with sequence "seq_a" becomes a sequence
            // generator if SEQ_A was listed, because the match ignores case; a native id naming a
            // missing sequence stays native.
            foreach (var mapping in config.ClassMappings)
            {
                var id = mapping.Identifier as global::NHibernate.Mapping.SimpleValue;
                string sequence;
                if (id != null && id.IdentifierGeneratorStrategy == "native" && id.IdentifierGeneratorProperties != null
                    && id.IdentifierGeneratorProperties.TryGetValue("sequence", out sequence) && sequences.Contains(sequence))
                    id.IdentifierGeneratorStrategy = "sequence";
            }
        }
    }
}
