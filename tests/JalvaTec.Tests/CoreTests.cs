/*
 * Runs the database core against a live MySQL-protocol server. The static constructor registers a
 * MySqlProvider factory with the DatabaseContext singleton, NewMySqlProvider asks the context for
 * a provider of that kind and gives it the connection string, and each test opens its own
 * connection from that provider. The tests cover a parameterised scalar query, reading an
 * auto-increment key inside a transaction, a refused login raised as
 * DataBaseConnectionCoreException, and a null result for a provider kind with no registration.
 */
using System;
using System.Data;
using JalvaTec.Core;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAL.MySql;
using JalvaTec.Core.Service;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 079: the provider factory of DatabaseContext opening the local MariaDB through
    /// MySqlProvider, and the rules its users rest on.
    /// </summary>
    public class CoreTests
    {
        private const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=eforms;Uid=backend;Pwd=backend;SslMode=Disabled";

        /// <summary>
        /// A static constructor runs once, before the first test touches DatabaseContext, so every
        /// GetNewProvider call finds the MySql factory registered. Only MySql is registered here,
        /// and the Firebird test relies on that.
        /// </summary>
        static CoreTests()
        {
            DatabaseContext.RegisterProvider(DBProviders.MySql, () => new MySqlProvider());
        }

        private static DataBaseProvider NewMySqlProvider(string connectionString)
        {
            // The result is cast to DataBaseProvider to reach StringConnection, and the tests then
            // use it through IProvider.
            var provider = (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(DBProviders.MySql);
            provider.StringConnection = connectionString;
            return provider;
        }

        [Fact]
        public void ProviderFactory_OpensMariaDbThroughMySqlProvider()
        {
            var provider = (IProvider)NewMySqlProvider(ConnectionString);

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var parameters = new DataBaseParameters(provider);
                parameters.Add("value", 41);

                // ?value is the parameter as the MySQL command text names it. 41 + 1 must come
                // back as 42, and Convert.ToInt64 accepts whichever integer type the server
                // returns.
                var result = DataBaseHelper.ExecuteScalar(connection, null, CommandType.Text, "SELECT ?value + 1", parameters);

                Assert.Equal(42L, Convert.ToInt64(result));
            }
        }

        [Fact]
        public void GetIdentity_ReturnsTheKeyInsertedOnTheSameConnection()
        {
            var provider = (IProvider)NewMySqlProvider(ConnectionString);

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                // A temporary table exists only on this connection, so the insert and GetIdentity
                // must share it. The two seed rows take IDs 1 and 2, so the row inserted in the
                // transaction gets 3.
                DataBaseHelper.ExecuteNonQuery(connection, "CREATE TEMPORARY TABLE tbidentitytest (ID BIGINT AUTO_INCREMENT PRIMARY KEY, NAME VARCHAR(10))");
                DataBaseHelper.ExecuteNonQuery(connection, "INSERT INTO tbidentitytest (NAME) VALUES ('a'), ('b')");
                var transaction = provider.BeginTransaction(connection);
                var parameters = new DataBaseParameters(provider);
                parameters.Add("name", "c");
                DataBaseHelper.ExecuteNonQuery(connection, transaction, CommandType.Text, "INSERT INTO tbidentitytest (NAME) VALUES (?name)", parameters, false);

                // GetIdentity runs before the commit, on the same connection and transaction as
                // the insert.
                var id = provider.GetIdentity("tbidentitytest", connection, transaction);
                provider.CommitTransaction(transaction);

                Assert.Equal(3L, id);
            }
        }

        [Fact]
        public void OpenConnection_RefusedLoginIsADatabaseConnectionFailure()
        {
            // Only the password field of the connection string changes.
            var provider = (IProvider)NewMySqlProvider(ConnectionString.Replace("Pwd=backend", "Pwd=wrong"));

            using (var connection = provider.CreateConnection())
            {
                var ex = Assert.ThrowsAny<DataBaseConnectionCoreException>(() => provider.OpenConnection(connection));
                Assert.NotNull(ex.InnerException);
            }
        }

        [Fact]
        public void GetNewProvider_GivesNullForAKindNothingRegistered()
        {
            Assert.Null(DatabaseContext.Instance.GetNewProvider(DBProviders.Firebird));
        }

        private class TestService : IBusinessService
        {
        }

        private class CreateTestService : ICreateService
        {
            public string Key() => "test";

            public IBusinessService Service() => new TestService();
        }

        private class TestServiceFactory : AbstractServiceFactory
        {
            protected override void RegisterAll()
            {
                Register(new CreateTestService());
            }
        }
    }
}
