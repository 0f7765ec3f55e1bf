using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.Connector.Settings.Controls.Autentication;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business.User;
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
            var connector = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector");
            if (connector.GetValue("Version") == null)
                connector.SetValue("Version", "1.0.0");
        }

        /// <summary>The main window after a new local administrator signed in, with the explorer item given opened.</summary>
        private static MainForm OpenScreen(string itemKey)
        {
            var userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            var name = "g18user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            userService.InsertUser(new EndUserVO { Name = name, Email = name + "@example.com", Password = "s3cret", PasswdConf = "s3cret", IsAdmin = true, Kind = UserComponentKindEnum.User });
            var main = new MainForm();
            var signIn = new AutenticationDialog
            {
                CheckUserDelegate = (CheckUserHandler)typeof(MainForm).GetMethod("CheckUserPassword", ConsoleScreen.Private).CreateDelegate(typeof(CheckUserHandler), main)
            };
            ConsoleScreen.Field<UltraTextEditor>(signIn, "txtUser").Text = name;
            ConsoleScreen.Field<UltraTextEditor>(signIn, "txtPassword").Text = "s3cret";
            ConsoleScreen.Call(signIn, "btnOk_Click", signIn, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, signIn.DialogResult);
            var item = ConsoleScreen.Field<UltraExplorerBar>(main, "mainExplorer").Groups.SelectMany(g => g.Items).First(i => i.Key == itemKey);
            ConsoleScreen.Call(main, "mainExplorer_ItemClick", null, new ItemEventArgs(item));
            return main;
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
            // the screen lists every job's pending processes; processes with no job, which the engine never writes, are
            // other tests' leftovers and would stop the listing (a process's job id is read as a number)
            Scalar("DELETE FROM TBPROCESS WHERE JOBID IS NULL AND PROCESSSTATUS IN (0, 4, 5)");
            var jobName = "g18job" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var jobId = Convert.ToInt32(Scalar("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('" + jobName + "', 1); SELECT LAST_INSERT_ID();"));
            var firstProcess = 900000000000L + jobId * 10L;
            for (var i = 0; i < 3; i++)
                Scalar(string.Format("INSERT INTO TBPROCESS (PROCESSID, JOBID, PROCESSSTATUS, STARTDATE, KIND) VALUES ({0}, {1}, 0, NOW(3), 2)", firstProcess + i, jobId));

            // the console's message boxes: questions answered yes, notices closed; their texts kept
            var boxes = new System.Collections.Generic.List<string>();
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    boxes.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) + box.Text);
                    box.DialogResult = DialogResult.Yes;
                }
            };
            answer.Start();
            using (var main = OpenScreen(TabDataManager.ProcessorManagerControl))
            {
                Assert.True(boxes.Count == 0, string.Join("; ", boxes));
                var control = ConsoleScreen.Field<Panel>(main, "panControl").Controls[0];
                Assert.IsType<ProcessorManagerControl>(control);
                // the screen on a window of its own (the main window, once shown, asks for the sign-in again)
                var window = new Form();
                window.Controls.Add(control);
                window.Show();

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
                ConsoleScreen.Call(control, "btnDefer_Click", null, EventArgs.Empty);

                ConsoleScreen.Call(control, "btnRefreshDeferredProcess_Click", null, EventArgs.Empty);
                var deferred = ConsoleScreen.Field<System.Collections.Generic.IDictionary<int, JobPendingOrDeferredProcess>>(control, "_dicDeferredProcess");
                Assert.Equal(2, deferred[jobId].GetTotal("Envio"));
            }

            answer.Dispose();
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBPROCESS WHERE JOBID = " + jobId + " AND PROCESSSTATUS = 4")));
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBPROCESS WHERE JOBID = " + jobId + " AND PROCESSSTATUS = 0")));
        }
    }
}
