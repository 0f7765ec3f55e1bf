/*
 * Builds Spring.NET application contexts through ApplicationContextManager and
 * SpringContextManager and reads back the objects they define. Contexts are registered under a
 * name, so each test uses a name of its own. The DbProvider object is not in the inline XML: it
 * comes from the connection string and provider kind given in ApplicationContextData.
 */
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.SpringContext.Application;
using JalvaTec.eForms.New.SpringFactory;
using Spring.Data.Common;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>063: Spring contexts of the New Connector, built from XML resources.</summary>
    public class SpringContextTests
    {
        private const string Objects = @"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net"">"
            + @"<object id=""TableName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>TBLOT</value></constructor-arg></object>"
            + @"<object id=""Names"" type=""System.Collections.ArrayList"" singleton=""false""><constructor-arg index=""0""><list><ref object=""TableName""/><value>TBPROCESS</value></list></constructor-arg></object>"
            + @"</objects>";

        [Fact]
        public void ContextFromInlineXmlHoldsObjectsReferencesAndTheDbProvider()
        {
            var data = new ApplicationContextData { ConnectionString = "Server=127.0.0.1;Database=eforms;Uid=backend;Pwd=backend", DBProviderKind = DBProvidersEnum.MySql };
            data.ConfigurationLocations.Add(Objects);

            var context = ApplicationContextManager.CreateContext("cte-inline", data, false);

            Assert.Equal("TBLOT", context.GetObject("TableName"));
            // The reference resolves to the same value, so the list holds TBLOT before the literal
            // TBPROCESS.
            Assert.Equal(new object[] { "TBLOT", "TBPROCESS" }, ((System.Collections.ArrayList)context.GetObject("Names")).ToArray());
            var provider = (IDbProvider)context.GetObject("DbProvider");
            // The MySql provider kind yields a provider named MySql that carries the connection
            // string unchanged.
            Assert.Equal("MySql", provider.ProviderName);
            Assert.Equal(data.ConnectionString, provider.ConnectionString);
            // After creation the context stays registered under its name.
            Assert.True(ApplicationContextManager.ContextExists("cte-inline"));
        }

        [Fact]
        public void ConnectionStringWithAmpersandAndLessThanReachesTheDbProvider()
        {
            // The password holds & and <, which are special in XML, so this checks that the string
            // reaches the provider intact.
            var data = new ApplicationContextData { ConnectionString = "Server=127.0.0.1;Database=eforms;Uid=backend;Pwd=a&b<c", DBProviderKind = DBProvidersEnum.MySql };

            var context = ApplicationContextManager.CreateContext("cte-escaped", data, false);

            Assert.Equal(data.ConnectionString, ((IDbProvider)context.GetObject("DbProvider")).ConnectionString);
        }

        [Fact]
        public void DynamicContextWhoseResourcesAreMissingIsNotRegistered()
        {
            // The module XML files live in assemblies this build lacks: the failure is logged and swallowed.
            SpringContextManager.Instance.CreateDynamicContext("Server=127.0.0.1", DBProvidersEnum.MySql, "cte-dynamic", false, "TBLOT", null);

            // The failed build leaves no dynamic context under that name.
            Assert.False(SpringContextManager.Instance.DynamicContextExists("cte-dynamic"));
        }
    }
}
