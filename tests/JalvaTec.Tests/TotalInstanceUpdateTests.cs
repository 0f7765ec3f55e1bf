/*
 * Runs the instance-update tool's entry point in-process through reflection, against tools_test,
 * and checks the registry values and table rows it leaves. The constructor resets the database and
 * writes the Connector setting before every test, so each test starts from empty tables.
 */
using System;
using System.Reflection;
using JalvaTec.eForms.TotalInstanceUpdate.Services;
using Microsoft.Win32;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Shares the ToolsDatabase fixture, whose Dispose puts the registry keys back once the
    /// collection ends.
    /// </summary>
    [Collection("Tools database")]
    public class TotalInstanceUpdateTests
    {
        private const string ServiceKey = @"SYSTEM\CurrentControlSet\Services\JalvaTeceFormsConnector";

        public TotalInstanceUpdateTests(ToolsDatabase db)
        {
            db.Reset();
            // The Connector setting as setup/setup.sh writes it: Provider 6 = MySql, the connection string in clear.
            ToolsDatabase.SetConnector(ToolsDatabase.ConnectionString, 6);
        }

        /// <summary>
        /// Main is private and static in the tool's Program type, and its int return is the exit
        /// code the tests check.
        /// </summary>
        private static int RunMain(params string[] args)
        {
            var program = typeof(TotalInstanceUpdateServices).Assembly.GetType("JalvaTec.eForms.TotalInstanceUpdate.Program");
            // The args array is wrapped in an object[] so that it arrives as Main's single
            // parameter.
            return (int)program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        private static string Connector(string name)
        {
            // Reads a Connector value as text, so the numbers written there are compared as
            // strings.
            using (var key = Registry.LocalMachine.OpenSubKey(ToolsDatabase.ConnectorKey))
                return Convert.ToString(key.GetValue(name));
        }

        // T3: the Connector module counts the registered instances into the registry and syncs
        // each record's REGISTERED flag with the services installed here.
        [Fact]
        public void ConnectorModuleRefreshesAndSyncsInstanceRecords()
        {
            // Three instances, of which only the first one's service name gets a key below; a cold
            // parameters row naming COLD01; and two file generators, one on COLD01 and one on
            // OTHER.
            ToolsDatabase.Execute("INSERT INTO TBINSTANCE (NAME, REMOTINGPORT, REGISTERED, SERVICENAME, CONTROLID, MONITORWS, VERSIONDLL) VALUES " +
                "('NFe 1', 8001, 1, 'JalvaTeceFormsConnector', 1, 0, '1.0'), ('NFe 2', 8002, 1, 'JalvaTeceFormsConnector2', 2, 0, '1.0'), " +
                "('CTe 1', 8003, 1, 'JalvaTeceFormsConnectorServices', 1, 0, '2.0'); " +
                "INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES (2, '<ConfigColdVO><ServerId>COLD01</ServerId></ConfigColdVO>'); " +
                "INSERT INTO TBCOLDFILEGENERATORINSTANCE (NAME, KIND, SERVICENAME, CONTROLID, REGISTERED, SERVERNAME, THREADCOUNT) VALUES " +
                "('G1', 0, 'JalvaTeceFormsColdFileGeneratorService1', 1, 1, 'COLD01', 1), ('G2', 0, 'JalvaTeceFormsColdFileGeneratorService2', 2, 1, 'OTHER', 1)");
            // The service key exists only while Main runs, and finally removes it even when the
            // assertion fails.
            Registry.LocalMachine.CreateSubKey(ServiceKey).Close();
            try
            {
                // Module 0 is run and returns 1 here.
                Assert.Equal(1, RunMain("0"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKey(ServiceKey, false);
            }

            Assert.Equal("2", Connector("InstanceTotal"));
            Assert.Equal("1", Connector("InstanceTotal1"));
            Assert.Equal("COLD01", Connector("ColdServerIdentifier"));
            // Only G1 sits on COLD01, the server id read from the parameters row, so the total is
            // 1.
            Assert.Equal("1", Connector("ColdFileGeneratorInstanceTotal"));
            // After the sync only the instance with an installed service keeps REGISTERED; the
            // other two were cleared.
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT REGISTERED FROM TBINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsConnector'"));
            Assert.Equal(0, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBINSTANCE WHERE SERVICENAME <> 'JalvaTeceFormsConnector' AND REGISTERED = 1"));
            // The other server's file generator is not this machine's to sync.
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT REGISTERED FROM TBCOLDFILEGENERATORINSTANCE WHERE SERVERNAME = 'OTHER'"));
        }

        // Without a readable Connector setting the tool stops at the connection with code 2.
        [Fact]
        public void UnreachableDatabaseEndsWithConnectionError()
        {
            // A wrong password makes the connection fail.
            ToolsDatabase.SetConnector(ToolsDatabase.ConnectionString.Replace("Pwd=backend", "Pwd=wrong"), 6);

            Assert.Equal(2, RunMain("1"));
        }

        // The Patch module fills the settings of NFe connections that have none, and keeps the rest.
        [Fact]
        public void PatchModuleGivesDefaultSettingsToNFeConnections()
        {
            // Two connections with NFe settings rows: ID 1 has no CONFIGXML, and ID 2 has an empty
            // config element.
            ToolsDatabase.Execute("INSERT INTO TBCONNECTION (NAME) VALUES ('a'), ('b'); " +
                "INSERT INTO TBNFECONNECTION (ID, CONFIGXML) VALUES (1, NULL), (2, '<NFeConnectionConfig/>')");

            // Module 9 is the patch run.
            Assert.Equal(1, RunMain("9"));
            // Row 1 gets a filled config starting with its fields element, while row 2, already
            // set, is left exactly as it was.
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBNFECONNECTION WHERE ID = 1 AND CONFIGXML LIKE '<NFeConnectionConfig><fields>%'"));
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBNFECONNECTION WHERE ID = 2 AND CONFIGXML = '<NFeConnectionConfig/>'"));
        }
    }
}
