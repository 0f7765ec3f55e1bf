using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.Connector.Settings.Controls.Autentication;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business.User;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// G18: the Connector Settings process manager (066 ProcessorManagerControl), opened by its explorer item after a
    /// sign-in on the main window, over the engine's processes in MariaDB.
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

        // G18: for the NFe job chosen in the reprocessing filter, the send processes that failed are counted and, once the
        // question is confirmed, put back to pending in MariaDB; a process of another job stays as it was.
        [Fact]
        public void G18_ProcessManager_ReprocessesTheFailedSendsOfTheChosenJob()
        {
            var jobName = "g18job" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var jobId = Convert.ToInt32(Scalar("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('" + jobName + "', 1); SELECT LAST_INSERT_ID();"));
            var otherJobId = Convert.ToInt32(Scalar("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('" + jobName + "x', 1); SELECT LAST_INSERT_ID();"));
            var first = 900000000000L + jobId * 10L;
            for (var i = 0; i < 3; i++)
            {
                var job = i < 2 ? jobId : otherJobId;
                Scalar(string.Format("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION) " +
                    "VALUES ({0}, {1}, {2}, NOW(3), NOW(), 0, 0, 0, 0, 0, 1, 0, {2}, 2, NOW())", first + i, job, 100 + i));
                // send processes that ended in error (status 2)
                Scalar(string.Format("INSERT INTO TBPROCESS (PROCESSID, JOBID, LOGDOCID, PROCESSSTATUS, STARTDATE, KIND) VALUES ({0}, {1}, {0}, 2, NOW(3), 2)", first + i, job));
            }

            // the console's message boxes: questions answered yes, notices closed
            var boxes = 0;
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    boxes++;
                    box.DialogResult = DialogResult.Yes;
                }
            };
            answer.Start();
            try
            {
                using (var main = OpenScreen(TabDataManager.ProcessorManagerControl))
                {
                    var control = ConsoleScreen.Field<Panel>(main, "panControl").Controls[0];
                    Assert.IsType<ProcessorManagerControl>(control);
                    Assert.Equal(0, boxes);

                    // the job as the job selection dialog leaves it, then the filter revalidated
                    control.GetType().GetField("_selectedJobsOutput", ConsoleScreen.Private).SetValue(control, new System.Collections.Generic.List<int> { jobId });
                    ConsoleScreen.Call(control, "FilterCompoentValueChanged", null, EventArgs.Empty);
                    Assert.Equal(jobId.ToString(), ConsoleScreen.Field<UltraTextEditor>(control, "txtJobs").Text);

                    ConsoleScreen.Call(control, "btnReprocessSend_Click", null, EventArgs.Empty);
                    // the question and the closing notice
                    Assert.Equal(2, boxes);
                }
            }
            finally
            {
                answer.Dispose();
            }

            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = " + first)));
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = " + (first + 1))));
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = " + (first + 2))));
        }

        // G18: the original text of a document of a CT-e job, sent through a CT-e 3.00 connection, is checked by the
        // screen's validation and found without errors.
        [Fact]
        public void G18_ProcessManager_ValidatesACTe300Document()
        {
            var tag = "g18cte" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // the settings the sign-in loads, which storing the job reads
            GeneralSettings.Instance.Load();
            const string sefaz = "http://127.0.0.1:8089/";
            var cte = new JalvaTec.Services.Business.OutputConnection.CteConnectionVO { name = tag, uf = 35, ambientType = 2, OfflineMsg = "", TagsToRemove = new System.Collections.Generic.List<string>(),
                cteReceipt = sefaz, CabReceipt = "3.00", cteRegress = sefaz, CabRegress = "3.00", cteConsultation = sefaz, CabConsultation = "3.00", cteStatus = sefaz, CabStatus = "3.00",
                cteNullify = sefaz, CabNullify = "3.00", cteReceiptEvents = sefaz, CabReceiptEvents = "3.00" };
            ((JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection)).InsertCteConnection(cte);
            var input = new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = tag, inputFilePath = "/tmp/" + tag, kind = 0 };
            ((JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).InsertInputConnection(input);
            var job = new JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO { VersionDll = "2.0", jobName = tag, kind = (int)JalvaTec.eForms.VO.Job.TorrelioJobType.CTe,
                InputConnection = input, JobKey = tag.Substring(6), TORRELIOLinkComponent = new JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO { OutputConnection = cte } };
            ((JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob)).InsertTorrelioJob(job, false);

            // what the screen shows: a message box, or the list of the errors found
            var shown = new System.Collections.Generic.List<string>();
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "FormError")).ToList())
                {
                    shown.Add(box.GetType().Name);
                    box.DialogResult = DialogResult.OK;
                }
            };
            answer.Start();
            try
            {
                using (var main = OpenScreen(TabDataManager.ProcessorManagerControl))
                {
                    var control = ConsoleScreen.Field<Panel>(main, "panControl").Controls[0];
                    // the process as a click on its grid row leaves it
                    control.GetType().GetField("_processToValidate", ConsoleScreen.Private).SetValue(control,
                        new NewProcessVO { JobID = job.id, OriginalDocument = DataServicesTests.CTe400Txt.Replace("4.00", "3.00") });
                    ConsoleScreen.Call(control, "btnValidateDocument_Click", null, EventArgs.Empty);
                }
            }
            finally
            {
                answer.Dispose();
            }

            Assert.Equal(new[] { "MessageBoxForm" }, shown);
        }

        // The screen's defer moves at most the count chosen, the lowest process ids first, and only the kind and job given;
        // the deferred list then holds the job with what was moved.
        [Fact]
        public void Defer_MovesAtMostTheCountChosen_OfTheKindAndJobGiven()
        {
            var jobId = Convert.ToInt32(Scalar("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('g18defer" + Guid.NewGuid().ToString("N").Substring(0, 8) + "', 1); SELECT LAST_INSERT_ID();"));
            var first = 910000000000L + jobId * 10L;
            for (var i = 0; i < 3; i++)
                Scalar(string.Format("INSERT INTO TBPROCESS (PROCESSID, JOBID, PROCESSSTATUS, STARTDATE, KIND) VALUES ({0}, {1}, 0, NOW(3), 2)", first + i, jobId));
            // a Cold send of the same job, not asked for
            Scalar(string.Format("INSERT INTO TBPROCESS (PROCESSID, JOBID, PROCESSSTATUS, STARTDATE, KIND) VALUES ({0}, {1}, 0, NOW(3), 8)", first + 3, jobId));

            var service = (IProcessorManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ProcessorManager);
            service.ChangeProcessStatusByProcessorType(new System.Collections.Generic.List<NewProcessStatus> { NewProcessStatus.NotProcessed, NewProcessStatus.InProcessing },
                NewProcessStatus.Deferred, jobId, ProcessorEnum.NFeSend, 2);

            Assert.Equal("4,4,0,0", string.Join(",", Enumerable.Range(0, 4).Select(i => Convert.ToString(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = " + (first + i))))));
            var deferred = service.GetJobDeferredProcess(false)[jobId];
            Assert.Equal(2, deferred.GetTotal("Envio"));
            Assert.Equal(0, deferred.GetTotal("AutCold"));
        }

        // The entry tab's event search row counts the job's event searches of every document kind; deferring it, then
        // putting it back to pending or aborting it, moves the NF-e event searches it counted, not only the CT-e ones.
        // The CT-e row counts CT-e and CT-e OS processes together and moves at most the count chosen of both, lowest ids first.
        [Theory]
        [InlineData("btnCancelDeferEntry_Click", 0)]
        [InlineData("btnAbortEntry_Click", 3)]
        public void EntryRows_AreDeferredAndMovedBackAsCounted(string action, int status)
        {
            var jobId = Convert.ToInt32(Scalar("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('g18search" + Guid.NewGuid().ToString("N").Substring(0, 8) + "', 10); SELECT LAST_INSERT_ID();"));
            var first = 920000000000L + jobId * 10L;
            // two NF-e event searches (kind 109), pending
            for (var i = 0; i < 2; i++)
                Scalar(string.Format("INSERT INTO TBPROCESS (PROCESSID, JOBID, PROCESSSTATUS, STARTDATE, KIND) VALUES ({0}, {1}, 0, NOW(3), 109)", first + i, jobId));
            // two ProcCTe (43), then two ProcCTeOS (144), pending
            for (var i = 2; i < 6; i++)
                Scalar(string.Format("INSERT INTO TBPROCESS (PROCESSID, JOBID, PROCESSSTATUS, STARTDATE, KIND) VALUES ({0}, {1}, 0, NOW(3), {2})", first + i, jobId, i < 4 ? 43 : 144));
            Func<string> statuses = () => string.Join(",", Enumerable.Range(0, 6).Select(i => Convert.ToString(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = " + (first + i)))));

            using (var main = OpenScreen(TabDataManager.ProcessorManagerControl))
            {
                var control = ConsoleScreen.Field<Panel>(main, "panControl").Controls[0];
                // the job's row selected in the given grid, as a click leaves it
                Action<string, string> select = (grid, click) =>
                {
                    var rows = ConsoleScreen.Field<Infragistics.Win.UltraWinGrid.UltraGrid>(control, grid).Rows;
                    rows.First(r => Convert.ToInt32(r.Cells["JOBID"].Value) == jobId).Selected = true;
                    ConsoleScreen.Call(control, click, null, EventArgs.Empty);
                };

                ConsoleScreen.Call(control, "btnRefreshPendingGridEntry_Click", null, EventArgs.Empty);
                select("gridPendingProcessEntry", "gridPendingProcessEntry_Click");
                Assert.Equal(2m, Convert.ToDecimal(ConsoleScreen.Field<UltraNumericEditor>(control, "txtCountEventSearch").Value));
                ConsoleScreen.Field<UltraCheckEditor>(control, "chkEventSearch").Checked = true;
                Assert.Equal(4m, Convert.ToDecimal(ConsoleScreen.Field<UltraNumericEditor>(control, "txtCountProcCTe").Value));
                ConsoleScreen.Field<UltraCheckEditor>(control, "chkProcCTe").Checked = true;
                ConsoleScreen.Field<UltraNumericEditor>(control, "txtCountProcCTe").Value = 3;
                ConsoleScreen.Answering(() => ConsoleScreen.Call(control, "btnDeferEntry_Click", null, EventArgs.Empty));
                Assert.Equal("4,4,4,4,4,0", statuses());

                ConsoleScreen.Call(control, "btnRefreshDeferredProcessEntry_Click", null, EventArgs.Empty);
                select("gridDeferredProcessEntry", "gridDeferredProcessEntry_Click");
                ConsoleScreen.Field<UltraCheckEditor>(control, "chkEventSearchDef").Checked = true;
                ConsoleScreen.Field<UltraCheckEditor>(control, "chkProcCTeDef").Checked = true;
                ConsoleScreen.Field<UltraNumericEditor>(control, "txtCountProcCTeDef").Value = 1;
                ConsoleScreen.Answering(() => ConsoleScreen.Call(control, action, null, EventArgs.Empty));
            }

            Assert.Equal(string.Format("{0},{0},{0},4,4,0", status), statuses());
        }
    }
}
