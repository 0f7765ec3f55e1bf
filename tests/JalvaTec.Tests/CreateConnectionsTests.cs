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

        // Each kind is checked against its own table: existing MDFe 3.00 connections leave only CTe to seed.
        [Fact]
        public void SeedsOnlyTheKindThatHasNo300Connection()
        {
            ToolsDatabase.Execute("INSERT INTO TBCONNECTION (NAME) VALUES ('MDFe 3.00'); " +
                "INSERT INTO TBMDFECONNECTION (ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, CABVERSIONRECEIPT) " +
                "SELECT MAX(ID), 'r', 'g', 'c', 's', '3.00' FROM TBCONNECTION");

            Assert.Equal(3, RunMain());
            Assert.Equal(54, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBCTECONNECTION"));
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBMDFECONNECTION"));
        }

        // A failing statement rolls the whole kind back and stops before MDFe.
        [Fact]
        public void CTeFailureRollsBackAndStops()
        {
            ToolsDatabase.Execute("ALTER TABLE TBCTECONNECTION DROP COLUMN CTEEVENT");

            Assert.Equal(5, RunMain());
            Assert.Equal(0, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBCONNECTION"));
        }
    }
}
