/*
 * Base for the per-database strategies. Subclasses supply the persistence configurer and their own
 * conventions. This class sets the session properties they share and appends the enum convention
 * to whatever list the subclass returns.
 */
using JalvaTec.eForms.New.Mappings.Conventions;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.DefaultStrategy
{
    using global::NHibernate.Cfg;
    using global::NHibernate;
    using FluentNHibernate.Conventions;
    using FluentNHibernate.Cfg.Db;

    public abstract class DefaultDatabaseStrategy : IDatabaseStrategy
    {
        public abstract IPersistenceConfigurer GetPersistenceConfigurer(string connectionString);

        public abstract List<IConvention> GetSpecificsConventions();

        public virtual void ExposeConfiguration(Configuration config)
        {
            config.SetProperty("current_session_context_class", "thread_static");
            config.SetProperty("connection.isolation", "ReadCommitted");
            config.SetProperty("default_entity_mode", EntityMode.Map.ToString());

            config.SetProperty("session_factory_name", "Default Strategy SessionFactory");
        }

        public IConvention[] GetConventions()
        {
            var conventions = GetSpecificsConventions();
            // GetSpecificsConventions must return a new mutable list on each call, because the
            // enum convention is added to it here; a shared list would gain another copy on every
            // call.
            conventions.Add(new EnumPropertiesConvention());

            return conventions.ToArray();
        }
    }
}
