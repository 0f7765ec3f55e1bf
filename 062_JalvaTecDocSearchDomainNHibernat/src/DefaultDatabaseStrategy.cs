/*
 * Base for the database strategies: subclasses supply the connection settings, while this class
 * builds the shared automapping model and leaves the configuration hook empty. Oracle and SQL
 * Server extend the model returned here.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg.Db;
using JalvaTec.DocSearch.Domain.Helpers;
using JalvaTec.DocSearch.Domain.VO;
using NHibernate.Cfg;
using System;
using System.Linq;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public abstract class DefaultDatabaseStrategy : IDatabaseStrategy
    {
        public abstract IPersistenceConfigurer GetPersistenceConfigurer(String connectionString);

        public virtual AutoPersistenceModel GetPersistenceMapping(String tableName)
        {
            AutoPersistenceModel autoMap = AutoMap.AssemblyOf<VO.Entity>(new AutomappingConfiguration());
            // Entity's members are folded into each subclass mapping instead of Entity getting a
            // mapping of its own.
            autoMap.IgnoreBase<Entity>();

            // Every mapped class gets the table name passed in, so one model maps to the single
            // table chosen for the context.
            autoMap.Conventions.Add(FluentNHibernate.Conventions.Helpers.Table.Is((FluentNHibernate.Conventions.Inspections.IClassInspector x) => tableName));
            autoMap.Conventions.Add(new EnumPropertiesConvention());

            // Members carrying IgnorePersistenceAttribute directly are left unmapped; passing
            // false means the attribute is not looked up through inheritance.
            autoMap.OverrideAll(ignorer => ignorer.IgnoreProperties(m => m.MemberInfo.GetCustomAttributes(typeof(IgnorePersistenceAttribute), false).Any()));

            return autoMap;
        }

        public virtual void ExposeConfiguration(global::NHibernate.Cfg.Configuration config)
        {
            //Do Nothing
        }
    }
}
