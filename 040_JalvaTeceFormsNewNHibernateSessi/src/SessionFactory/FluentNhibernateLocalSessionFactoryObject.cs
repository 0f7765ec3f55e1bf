/*
 * Extends Spring's NHibernate session factory object so that, when Spring post-processes the
 * NHibernate configuration, a database strategy picked from Provider rebuilds it through Fluent
 * NHibernate. The strategy supplies the connection setup, conventions and extra properties. The
 * mappings come from one of three sources: the main mappings assembly, a single type loaded by
 * name and bound to a table name set at runtime, or the batch mappings assembly. The string
 * properties must be set before PostProcessConfiguration runs.
 */
using FluentNHibernate.Cfg;
using JalvaTec.eForms.New.Core.Enum;

namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory
{
    using Spring.Data.NHibernate;
    using FluentNHibernate.Conventions.Helpers;
    using FluentNHibernate.Conventions.Inspections;
    using Mappings.Conventions;
    using System;
    using global::NHibernate.Cfg;
    using System.Reflection;
    using System.IO;
    using SQLStrategy;
    using OracleStrategy;
    using InformixStrategy;
    using MySqlStrategy;
    using FluentNHibernate.Conventions;
    using Mappings.Conventions.SQL_Server;
    using Mappings.Conventions.Oracle;

    public class FluentNhibernateLocalSessionFactoryObject : LocalSessionFactoryObject
    {
        private IDatabaseStrategy _strategy;
        private DBProvidersEnum _provider;

        public string AssemblyName { get; set; }

        public string TableName { get; set; }

        public string IsReceiveContext { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// Provider holds the enum's integer value as a string: setting "2" stores whichever
        /// DBProvidersEnum member has value 2, and a non-numeric string makes int.Parse throw. The
        /// getter returns GetHashCode, which for an int-backed enum is its numeric value.
        /// </summary>
        public string Provider
        {
            get { return _provider.GetHashCode().ToString(); }
            set { _provider = (DBProvidersEnum)int.Parse(value); }
        }

        /// <summary>
        /// Any provider other than the four handled leaves _strategy as it was, null if never set;
        /// the first call on it inside the try then surfaces as the wrapped exception.
        /// </summary>
        private void SetStrategyPattern()
        {
            switch (_provider)
            {
                case DBProvidersEnum.sqlServer:
                    _strategy = new SQLDatabaseStrategy();
                    break;
                case DBProvidersEnum.oracle:
                    _strategy = new OracleDatabaseStrategy();
                    break;
                case DBProvidersEnum.informix:
                    _strategy = new InformixDatabaseStrategy();
                    break;
                case DBProvidersEnum.mysql:
                    _strategy = new MySqlDatabaseStrategy();
                    break;
                default:
                    break;
            }
        }

        protected override void PostProcessConfiguration(Configuration config)
        {
            // The strategy must be chosen before the fluent build below, which calls into it for
            // the database, the conventions and the exposed properties.
            SetStrategyPattern();

            base.PostProcessConfiguration(config);

            try
            {
                // The fluent builder wraps the configuration Spring passed in, so mappings and
                // properties are applied to that object; the local is not read afterwards.
                Configuration configuration = FluentNHibernate.Cfg.Fluently.Configure(config)
                                       .Database(_strategy.GetPersistenceConfigurer(ConnectionString))
                                       .Mappings(m => GetMappingsAndConventions(m))
                                       .ProxyFactoryFactory<JalvaTec.eForms.New.NHibernate.Proxy.ProxyFactoryFactory>()
                                       .ExposeConfiguration(cfg => _strategy.ExposeConfiguration(cfg))
                                       .BuildConfiguration();
            }
            catch (System.Exception error)
            {
                // Any failure during the build is rethrown with the original kept as the inner
                // exception.
                throw new System.Exception($"Erro ao criar o contexto com o banco de dados", error);
            }
        }

        /// <summary>
        /// IsReceiveContext must be set, since ToLower is called on it; only "true" in any letter
        /// case selects the receive branch.
        /// </summary>
        private object GetMappingsAndConventions(MappingConfiguration mapping)
        {
            if (IsReceiveContext.ToLower() != "true")
            {
                mapping.FluentMappings.Conventions.Add(_strategy.GetConventions());
                if (string.IsNullOrEmpty(TableName))
                    return mapping.FluentMappings.AddFromAssemblyOf<JalvaTec.eForms.New.Mappings.Message.CStatMessagesVOMap>();
                else
                {
                    // With TableName set, only the type named by AssemblyName is mapped, and every
                    // class convention forces TableName as its table. For example, TableName "X"
                    // maps that single type to table X, with a sequence convention built from "X".
                    var table = Table.Is(inspector => TableName);
                    var sequence = new SequenceToDynamicTableConvention(TableName);

                    // The type is loaded from the mappings DLL in the executing assembly's folder;
                    // GetType returns null when AssemblyName is not a full type name found there.
                    Type newTable = Assembly.LoadFrom($"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\JalvaTec.eForms.New.Mappings.dll").GetType(AssemblyName);

                    mapping.FluentMappings
                        .Add(newTable)
                        .Conventions.Add<IClassConvention>(table)
                        .Conventions.Add<SequenceToDynamicTableConvention>(sequence);
                    return mapping;
                }
            }
            else
            {
                // This branch adds conventions directly instead of asking the strategy, so only
                // SQL Server and Oracle get a string convention here.
                mapping.FluentMappings.Conventions.Add<EnumPropertiesConvention>(new EnumPropertiesConvention());
                switch (_provider)
                {
                    case DBProvidersEnum.sqlServer:
                        mapping.FluentMappings.Conventions.Add<SQLStringPropertiesConvention>(new SQLStringPropertiesConvention());
                        break;
                    case DBProvidersEnum.oracle:
                        mapping.FluentMappings.Conventions.Add<OracleStringPropertiesConvention>(new OracleStringPropertiesConvention());
                        break;
                    default:
                        break;
                }
                return mapping.FluentMappings.AddFromAssemblyOf<JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Batch.BatchVOMap>();
            }
        }
    }
}
