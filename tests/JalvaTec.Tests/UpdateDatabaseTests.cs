using System.Data;
using System.Linq;
using System.Reflection;
using JalvaTec.eForms.UpdateDatabase.Business.Commands;
using JalvaTec.eForms.UpdateDatabase.Business.Core;
using JalvaTec.eForms.UpdateDatabase.Business.Factory;
using JalvaTec.eForms.UpdateDatabase.Business.Model.Enums;
using JalvaTec.eForms.UpdateDatabase.gui;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    [Collection("Tools database")]
    public class UpdateDatabaseTests
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(UpdateDatabaseTests));

        public UpdateDatabaseTests(ToolsDatabase db)
        {
            db.Reset();
        }

        // T2: the screen's configuration for Informix lists version 4850 with the installation
        // script, without the dbspace clause the server (absent here) would name, and exports it.
        [Fact]
        public void ShowsAndExportsTheInformixInstallationScript()
        {
            var config = new ConfigurationFactory(Log).GetUpdateConfiguration(dbType: (int)DBType.Informix, "Host=127.0.0.1;Server=ol_eforms;Database=eforms");

            var version = Assert.Single(config.ConnectorVersions);
            Assert.Equal(4850, version.VersionNumber);
            Assert.Equal(0, config.ActualVersion);
            Assert.Contains(version.DatabaseCommands, c => c.StartsWith("CREATE TABLE TBNDDJOB"));
            Assert.DoesNotContain(version.DatabaseCommands, c => c.Contains("standarddbsblob"));

            var export = (string)typeof(UpdateDatabaseForm).GetMethod("GetScriptsFromVersion", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { version, null });
            Assert.StartsWith("------------------- VERSÃO 4850 ------------------", export);
            Assert.Contains("------------- SCRIPT " + (version.DatabaseCommands.Count - 1) + " (Versão 4850) -------------", export);
        }

        // Only the patches above the current one run; a failing command is recorded and the rest go on.
        [Fact]
        public void ExecutesOnlyPatchesAboveTheCurrentOne()
        {
            var config = new MariaDbConfiguration { ConnectionString = ToolsDatabase.ConnectionString, ActualVersion = 4850, ActualPatchVersion = 1, ToVersion = 4850 };

            var result = CommandsExecutor.ExecuteCommands(config, UpdateKindEnum.UpdateDatabase, Log);

            Assert.Equal(2, result.Successes.Count);
            Assert.Single(result.Errors);
            Assert.Equal(0, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBPARAMETERS WHERE TYPE = 1"));
            Assert.Equal(2, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBPARAMETERS WHERE TYPE IN (2, 3)"));
        }

        private sealed class MariaDbConfiguration : UpdateDatabaseConfiguration
        {
            public override int DbProvider => 6;
            public override IDbConnection CreateConnection() => new MySqlConnection(ConnectionString);

            public MariaDbConfiguration()
            {
                AddVersion(new CommandsVersion(4850, 1).AddCommand("INSERT INTO TBPARAMETERS (TYPE) VALUES (1)"));
                AddVersion(new CommandsVersion(4850, 2).AddCommand("INSERT INTO TBPARAMETERS (TYPE) VALUES (2)").AddCommand("INSERT INTO TBNOTABLE VALUES (1)"));
                AddVersion(new CommandsVersion(4850, 3).AddCommand("INSERT INTO TBPARAMETERS (TYPE) VALUES (3)"));
            }
        }
    }
}
