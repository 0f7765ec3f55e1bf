using FluentNHibernate.Cfg;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Message;
using JalvaTec.eForms.New.NHibernate.Proxy;
using JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.MySqlStrategy;
using NHibernate;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 040/075: NHibernate on MariaDB (the eforms schema) through MySqlDatabaseStrategy, configured as
    /// FluentNhibernateLocalSessionFactoryObject does for a non-receive context (that object waits on
    /// the receive-context mappings): every mapping of 075.
    /// </summary>
    [Collection("New Core database")]
    public class NHibernateSessionFactoryTests
    {
        internal static ISessionFactory BuildSessionFactory()
        {
            var strategy = new MySqlDatabaseStrategy();
            return Fluently.Configure()
                .Database(strategy.GetPersistenceConfigurer(NewCoreDatabase.ConnectionString))
                .Mappings(m =>
                {
                    m.FluentMappings.Conventions.Add(strategy.GetConventions());
                    m.FluentMappings.AddFromAssemblyOf<CStatMessagesVOMap>();
                })
                .ProxyFactoryFactory<ProxyFactoryFactory>()
                .ExposeConfiguration(cfg => strategy.ExposeConfiguration(cfg))
                .BuildSessionFactory();
        }

    }
}
