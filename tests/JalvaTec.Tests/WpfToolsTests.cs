using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.EPrint.Core.Services;
using JalvaTec.eForms.MigrationTool.Models;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The WPF tools' jobs through the code under their windows (Mono has no WPF, so MainWindow itself can't load):
    /// FormsSettings' printer.config as ePrint reads it (T8), and the migration tool's templates, 069 services and
    /// job rows on the eForms MariaDB (T9).
    /// </summary>
    [Collection("Forms registry")]
    public class FormsSettingsTests
    {
        // FormsSettings' SalvarArquivo writes this, the name escaped, beside the program; ePrint installed beside it reads it.
        private static void SaveAsFormsSettings(string printerName)
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer.config"),
                string.Format("<ePrintSettings><ePrintPrinterDefault>{0}</ePrintPrinterDefault></ePrintSettings>", System.Security.SecurityElement.Escape(printerName)));
        }

        [Fact]
        public void T8_PrinterPickedInFormsSettings_IsEPrintsDefault_AndAClearedPickIsNone()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer.config");
            try
            {
                SaveAsFormsSettings("Sala 2 & Expedição");
                var config = new ConfigService();
                Assert.Equal("Sala 2 & Expedição", config.GetEPrintConfig(config.GetStaticPrinterName()).StaticPrinterName);

                SaveAsFormsSettings(string.Empty);
                Assert.Equal(string.Empty, config.GetStaticPrinterName());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }

    [Collection("eForms")]
    public class MigrationToolTests
    {
        private const string Db = "Server=127.0.0.1;Port=3306;Database=eforms;Uid=backend;Pwd=backend;SslMode=Disabled";

        private static long Scalar(string sql, params object[] values)
        {
            using (var conn = new MySqlConnection(Db))
            {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        // The CT-e 4.00 templates the tool carries, read as MainWindow.LoadNewConnections reads them.
        private static List<CteConnectionVO> CteTemplates()
        {
            using (var stream = typeof(JobMigrateVO).Assembly.GetManifestResourceStream("JalvaTec.eForms.MigrationTool.Resources.CteConnections.xml"))
                return (List<CteConnectionVO>)CoreUtil.Deserialize(new StreamReader(stream).ReadToEnd(), typeof(List<CteConnectionVO>));
        }

        [Fact]
        public void T9_CTeConnectionMigratedTo400_AndTheCTeJobRepointedToIt()
        {
            // MainWindow's start gate: the file version the build stamps on JalvaTec.eForms.Services.dll is the Connector Version setup writes.
            using (var connector = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\JalvaTec\eForms\Connector"))
                Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(OuputConnectionServiceImpl).Assembly.Location).FileVersion, connector.GetValue("Version"));
            var connections = new OuputConnectionServiceImpl();
            var jobs = new TorrelioJobServiceImpl();
            string tag = "t9-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var old = new CteConnectionVO
            {
                name = tag + " CTe 3.00 SP", uf = 35, ambientType = 2, CabReceipt = "3.00", CabReceiptEvents = "3.00",
                cteReceipt = "http://127.0.0.1/cte", cteRegress = "http://127.0.0.1/cte", cteNullify = "http://127.0.0.1/cte", cteConsultation = "http://127.0.0.1/cte", cteStatus = "http://127.0.0.1/cte",
                CabConsultation = "3.00", CabStatus = "3.00", OfflineMsg = string.Empty
            };
            connections.InsertCteConnection(old);
            var created = CteTemplates().First(t => t.uf == old.uf && t.ambientType == old.ambientType);
            long link = Scalar("INSERT INTO TBNDDLINKCOMPONENT (KIND, OUTPUTID) VALUES (1, @p0); SELECT LAST_INSERT_ID()", old.id);
            string job = "INSERT INTO TBNDDJOB (JOBNAME, KIND, NDDLINKCOMPONENTID) VALUES (@p0, @p1, @p2); SELECT LAST_INSERT_ID()";
            long jobId = Scalar(job, tag, (int)TorrelioJobType.CTe, link);
            long nfeJobId = Scalar(job, tag, (int)TorrelioJobType.NFe, link);
            try
            {
                // "Criar saídas 4.00": the template of the same state and environment, named after the old connection.
                created.name = old.name.Replace("3.00", "4.00").Replace("300", "400");
                created.OfflineMsg = old.OfflineMsg;
                created.TagsToRemove = old.TagsToRemove;
                created.ConnectionCte400 = true;
                connections.InsertCteConnection(created);

                // The job grid: the job's candidates of the same state and environment; "Migrar" picks the 4.00 one, "Salvar" writes it
                // (candidates narrowed to this test's rows).
                var toMigrate = jobs.FindJobsToMigrate();
                Assert.DoesNotContain(toMigrate, j => j.Id == nfeJobId);
                var row = new JobMigrateVO { Job = toMigrate.Single(j => j.Id == jobId) };
                Assert.Equal(old.id, row.SelectedConnection.id);
                row.Connections.AddRange(connections.GetAllCteConnections().Where(c => c.uf == old.uf && c.ambientType == old.ambientType && c.id != old.id && c.name.StartsWith(tag)));
                row.SelectedConnection = row.Connections.First(c => ((CteConnectionVO)c).CabReceipt == "4.00");
                jobs.UpdateOutputConnection(row.Job.Id, row.SelectedConnection.id);

                Assert.Equal("4.00", connections.GetAllCteConnections().Single(c => c.id == created.id).CabReceiptEvents);
                Assert.Equal(created.id, Scalar("SELECT OUTPUTID FROM TBNDDLINKCOMPONENT WHERE ID = @p0", link));
            }
            finally
            {
                Scalar("DELETE FROM TBNDDJOB WHERE ID IN (@p0, @p1); DELETE FROM TBNDDLINKCOMPONENT WHERE ID = @p2;" +
                       "DELETE FROM TBCTECONNECTION WHERE ID IN (@p3, @p4); DELETE FROM TBCONNECTION WHERE ID IN (@p3, @p4); SELECT 0",
                       jobId, nfeJobId, link, old.id, created.id);
            }
        }
    }
}
