using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace JalvaTec.Tests
{
    [Collection("Tools database")]
    public class DanfeRtcUpdaterTests : IDisposable
    {
        // The program as the README starts it, beside the forms it ships (Resources/Forms) and its Config folder,
        // which keeps the rollback snapshots: one left by an earlier run is set aside and put back.
        private static readonly string Bin = Path.Combine(ToolsDatabase.RepoRoot(), "013_JalvaTeceFormsDanfeRtcUpdater", "bin", "Debug", "net48");
        private readonly string _config = Path.Combine(Bin, "Config");
        private readonly string _savedConfig = Path.Combine(Bin, "Config." + Guid.NewGuid().ToString("N"));
        private readonly string _work = Path.Combine(Path.GetTempPath(), "danfertc_" + Guid.NewGuid().ToString("N"));
        private readonly string _formsDir;

        public DanfeRtcUpdaterTests(ToolsDatabase db)
        {
            db.Reset();
            // The Connector setting as setup/setup.sh writes it: Provider 6 = MySql, the connection string in clear.
            ToolsDatabase.SetConnector(ToolsDatabase.ConnectionString, 6);
            if (Directory.Exists(_config)) Directory.Move(_config, _savedConfig);
            _formsDir = Path.Combine(_work, "jobforms");
            Directory.CreateDirectory(_formsDir);
            ToolsDatabase.Execute("INSERT INTO TBNDDJOB (ID, JOBNAME, KIND, JOBKEY) VALUES (1, 'NFe Retrato', 1, 'NFE1'); " +
                "INSERT INTO TBFORMULARY (ID, PATH, NDDJOBID, NORDER, PARENTID, DANFE, PRINTERID, NUMBERITEMS) VALUES " +
                "(1, '" + Path.Combine(_formsDir, "danfe_retrato.pdf") + "', 1, 0, NULL, 1, 1, 5), " +
                "(2, '" + Path.Combine(_formsDir, "danfe_retrato_p2.pdf") + "', 1, 1, 1, 1, 1, 20)");
        }

        /// <summary>Runs the updater silently; its exit code is 1 on success.</summary>
        private int Run(string action)
        {
            var start = new ProcessStartInfo("mono", Path.Combine(Bin, "JalvaTec.eForms.DanfeRtcUpdater.exe") + " --silent " + action)
            {
                UseShellExecute = false,
                WorkingDirectory = _work
            };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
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

        // T5: preview and dry run change nothing, the update deploys the RTC forms and points the job's forms at
        // them, marking the parameter Completed, and the rollback puts the forms back.
        [Fact]
        public void PreviewDryRunUpdateAndRollback()
        {
            var before1 = Form(1);

            Assert.Equal(1, Run("--preview"));
            Assert.Equal(1, Run("--dry-run"));
            Assert.Equal(before1, Form(1));
            Assert.False(File.Exists(Path.Combine(_formsDir, "DANFE_RTC_Retrato_PG1.pdf")));

            Assert.Equal(1, Run(string.Empty));
            Assert.Equal(Path.Combine(_formsDir, "DANFE_RTC_Retrato_PG1.pdf") + "|3", Form(1));
            Assert.Equal(Path.Combine(_formsDir, "DANFE_RTC_Retrato_PG2.pdf") + "|15", Form(2));
            Assert.True(File.Exists(Path.Combine(_formsDir, "DANFE_RTC_Paisagem_PG2.pdf")));
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBPARAMETERS WHERE TYPE = 36 AND PARAMETERSXML LIKE '%<Status>Completed</Status>%'"));

            Assert.Equal(1, Run("--rollback"));
            Assert.Equal(before1, Form(1));
            Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM TBPARAMETERS WHERE TYPE = 36 AND PARAMETERSXML LIKE '%<Status>RolledBack</Status>%'"));
        }

        public void Dispose()
        {
            try { Directory.Delete(_config, true); } catch { }
            if (Directory.Exists(_savedConfig)) Directory.Move(_savedConfig, _config);
            try { Directory.Delete(_work, true); } catch { }
        }
    }
}
