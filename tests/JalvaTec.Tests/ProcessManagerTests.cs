using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// G18: the Connector Settings process manager (066 ProcessorManagerControl) opened by its explorer item's data
    /// manager, over the engine's processes in MariaDB.
    /// </summary>
    [Collection("eForms")]
    public class ProcessManagerTests : IClassFixture<MapperDisplay>
    {
        private const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=eforms;Uid=backend;Pwd=backend;SslMode=Disabled";

        public ProcessManagerTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
        }

        private static object Scalar(string sql)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        // G18: an NFe job with three sends waiting is listed on the pending tab with its send count; two of them deferred
        // through the tab's checkbox and count leave the store with two deferred and one still pending, and the deferred
        // tab then lists the job with those two.
        [Fact]
        public void G18_ProcessManager_ListsPendingSends_DefersTheCountChosen()
        {
            var jobName = "g18job" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var jobId = Convert.ToInt32(Scalar("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('" + jobName + "', 1); SELECT LAST_INSERT_ID();"));
            var firstProcess = 900000000000L + jobId * 10L;
            for (var i = 0; i < 3; i++)
                Scalar(string.Format("INSERT INTO TBPROCESS (PROCESSID, JOBID, PROCESSSTATUS, STARTDATE, KIND) VALUES ({0}, {1}, 0, NOW(3), 2)", firstProcess + i, jobId));

            UserControl control;
            ConsoleScreen.Open(TabDataManager.ProcessorManagerControl, out control);
            using (var form = new Form())
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();

                ConsoleScreen.Call(control, "btnRefreshPendingGrid_Click", null, EventArgs.Empty);
                var pending = ConsoleScreen.Field<DataSet>(control, "dsPendingProcess").Tables[0].Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["JOBID"]) == jobId);
                Assert.Equal(jobName, pending["JOBNAME"]);
                Assert.Equal(3, Convert.ToInt32(pending["Envio"]));

                var grid = ConsoleScreen.Field<UltraGrid>(control, "gridPendingProcess");
                grid.Rows.Cast<UltraGridRow>().Single(r => Convert.ToInt32(r.Cells["JOBID"].Value) == jobId).Selected = true;
                ConsoleScreen.Call(control, "gridPendingProcess_Click", null, EventArgs.Empty);
                Assert.Equal(3, Convert.ToInt32(ConsoleScreen.Field<UltraNumericEditor>(control, "txtCountSend").Value));

                ConsoleScreen.Field<UltraCheckEditor>(control, "chkSend").Checked = true;
                ConsoleScreen.Field<UltraNumericEditor>(control, "txtCountSend").Value = 2;
                // the confirmation is answered yes, the closing notice ok
                var answer = new Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        box.DialogResult = DialogResult.Yes;
                };
                answer.Start();
                try
                {
                    ConsoleScreen.Call(control, "btnDefer_Click", null, EventArgs.Empty);
                }
                finally
                {
                    answer.Dispose();
                }

                ConsoleScreen.Call(control, "btnRefreshDeferredProcess_Click", null, EventArgs.Empty);
                var deferred = ConsoleScreen.Field<System.Collections.Generic.IDictionary<int, JobPendingOrDeferredProcess>>(control, "_dicDeferredProcess");
                Assert.Equal(2, deferred[jobId].GetTotal("Envio"));
            }

            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBPROCESS WHERE JOBID = " + jobId + " AND PROCESSSTATUS = 4")));
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBPROCESS WHERE JOBID = " + jobId + " AND PROCESSSTATUS = 0")));
        }
    }
}
