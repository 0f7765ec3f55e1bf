using System;
using System.Reflection;
using JalvaTec.eForms.CreateConnections;
using Xunit;

namespace JalvaTec.Tests
{
    [Collection("Tools database")]
    public class CreateConnectionsTests
    {
        private readonly ToolsDatabase _db;

        public CreateConnectionsTests(ToolsDatabase db)
        {
            _db = db;
            _db.Reset();
            // The Connector setting as setup/setup.sh writes it: Provider 6 = MySql, the connection string in clear.
            ToolsDatabase.SetConnector(ToolsDatabase.ConnectionString, 6);
        }

        private static int RunMain()
        {
            return (int)typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        // T4: the first run seeds 27 states x 2 environments for CTe and for MDFe, the second skips both.
        [Fact]
        public void SeedsCTeAndMDFeConnectionsThenSkipsThem()
        {
            Assert.Equal(1, RunMain());
            Assert.Equal(54, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBCTECONNECTION WHERE CABVERSIONRECEIPT = '3.00'"));
            Assert.Equal(54, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBMDFECONNECTION WHERE CABVERSIONRECEIPT = '3.00'"));
            Assert.Equal(27, ToolsDatabase.Scalar("SELECT COUNT(DISTINCT UF) FROM TBCTECONNECTION WHERE AMBIENTTYPE = 2"));
            Assert.Equal(108, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBCONNECTION"));

            Assert.Equal(4, RunMain());
            Assert.Equal(108, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBCONNECTION"));
        }
    }
}
