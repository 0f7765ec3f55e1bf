using System;
using System.IO;
using System.Reflection;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;
using Xunit;

namespace JalvaTec.Tests
{
    [Collection("Tools database")]
    public class DanfeRtcUpdaterTests : IDisposable
    {
        private readonly string _baseDir = Path.Combine(Path.GetTempPath(), "danfertc_" + Guid.NewGuid().ToString("N"));
        private readonly string _formsDir;
        private readonly FileProcessLogger _logger = new FileProcessLogger();

        public DanfeRtcUpdaterTests(ToolsDatabase db)
        {
            db.Reset();
            _formsDir = Path.Combine(_baseDir, "jobforms");
            Directory.CreateDirectory(Path.Combine(_baseDir, "Resources", "Forms"));
            Directory.CreateDirectory(Path.Combine(_baseDir, "Config"));
            Directory.CreateDirectory(_formsDir);
            foreach (var name in new[] { "DANFE_RTC_Retrato_PG1.pdf", "DANFE_RTC_Retrato_PG2.pdf", "DANFE_RTC_Paisagem_PG1.pdf", "DANFE_RTC_Paisagem_PG2.pdf" })
                File.WriteAllText(Path.Combine(_baseDir, "Resources", "Forms", name), "%PDF-1.4 " + name);
            File.WriteAllText(Path.Combine(_baseDir, "Config", "DanfeRtcUpdater.config"),
                "<DanfeRtcUpdater><BackupRootPath>" + Path.Combine(_baseDir, "backup") + "</BackupRootPath></DanfeRtcUpdater>");

            ToolsDatabase.Execute("INSERT INTO TBNDDJOB (ID, JOBNAME, KIND, JOBKEY) VALUES (1, 'NFe Retrato', 1, 'NFE1'); " +
                "INSERT INTO TBFORMULARY (ID, PATH, NDDJOBID, NORDER, PARENTID, DANFE, PRINTERID, NUMBERITEMS) VALUES " +
                "(1, '" + Path.Combine(_formsDir, "danfe_retrato.pdf") + "', 1, 0, NULL, 1, 1, 5), " +
                "(2, '" + Path.Combine(_formsDir, "danfe_retrato_p2.pdf") + "', 1, 1, 1, 1, 1, 20)");
        }

        /// <summary>The connection the program resolves from its command line.</summary>
        private UpdateOrchestrator Start(params string[] args)
        {
            var options = CliOptions.Parse(args);
            var resolve = typeof(UpdateOrchestrator).Assembly.GetType("JalvaTec.eForms.DanfeRtcUpdater.Program")
                .GetMethod("ResolveConnection", BindingFlags.NonPublic | BindingFlags.Static);
            var connection = (ConnectionInfo)resolve.Invoke(null, new object[] { options, _logger });
            return new UpdateOrchestrator(connection, _logger, _baseDir);
        }

        private static string Form(long id)
        {
            using (var conn = new MySql.Data.MySqlClient.MySqlConnection(ToolsDatabase.ConnectionString))
            {
                conn.Open();
                using (var cmd = new MySql.Data.MySqlClient.MySqlCommand("SELECT CONCAT(PATH, '|', NUMBERITEMS) FROM TBFORMULARY WHERE ID = " + id, conn))
                    return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        // T5: preview and dry run change nothing, the update points the forms at the RTC layout and
        // marks the parameter Completed, and the rollback puts the forms back.
        [Fact]
        public void PreviewDryRunUpdateAndRollback()
        {
            var args = new[] { "--silent", "--connection=" + ToolsDatabase.ConnectionString, "--provider=6" };
            var before1 = Form(1);

            Assert.True(Start(args).Preview().Success);
            var dry = Start(args).Execute(force: false, dryRun: true, publishDc: false);
            Assert.True(dry.Success, dry.Message);
            Assert.Equal(before1, Form(1));
            Assert.False(File.Exists(Path.Combine(_formsDir, "DANFE_RTC_Retrato_PG1.pdf")));

            var run = Start(args).Execute(force: false, dryRun: false, publishDc: false);
            Assert.True(run.Success, run.Message + string.Join(";", run.Errors));
            Assert.Equal(Path.Combine(_formsDir, "DANFE_RTC_Retrato_PG1.pdf") + "|3", Form(1));
            Assert.Equal(Path.Combine(_formsDir, "DANFE_RTC_Retrato_PG2.pdf") + "|15", Form(2));
            Assert.True(File.Exists(Path.Combine(_formsDir, "DANFE_RTC_Retrato_PG1.pdf")));
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBPARAMETERS WHERE TYPE = 36 AND PARAMETERSXML LIKE '%<Status>Completed</Status>%'"));

            var back = Start(args).Rollback(RollbackKind.Automatic);
            Assert.True(back.Success, back.Message + string.Join(";", back.Errors));
            Assert.Equal(before1, Form(1));
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBPARAMETERS WHERE TYPE = 36 AND PARAMETERSXML LIKE '%<Status>RolledBack</Status>%'"));
        }

        public void Dispose()
        {
            _logger.Dispose();
            try { Directory.Delete(_baseDir, true); } catch { }
        }
    }
}
