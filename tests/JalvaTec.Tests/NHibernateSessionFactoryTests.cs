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

        [Fact]
        public void ParametersRoundTripThroughTheirXmlColumn()
        {
            using (var factory = BuildSessionFactory())
            {
                long id;
                using (var session = factory.OpenSession())
                using (var tx = session.BeginTransaction())
                {
                    var parameters = new ParametersGeneralSettingsVO();
                    parameters.XmlObject.ServerName = "cte-test-server";
                    parameters.XmlObject.PortImpressionControl = 9123;
                    id = (long)session.Save(parameters);
                    tx.Commit();
                }

                using (var session = factory.OpenSession())
                {
                    var loaded = session.Get<ParametersVO>(id);
                    var settings = Assert.IsType<ParametersGeneralSettingsVO>(loaded);
                    Assert.Equal("cte-test-server", settings.XmlObject.ServerName);
                    Assert.Equal(9123, settings.XmlObject.PortImpressionControl);
                    session.Delete(loaded);
                    session.Flush();
                }
            }
        }
    }
}
