using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.DAL;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Controls.Logos;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Connector.Settings.Controls.User;
using JalvaTec.eForms.Connector.Settings.Controls.TechnicalManager;
using JalvaTec.eForms.Services.Business.TechnicalManager;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Printer;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.eForms.Connector.Settings.Controls.General.Department;
using JalvaTec.eForms.Services.Business.Department;
using JalvaTec.Services.Business.Email;
using JalvaTec.eForms.Connector.Settings.Controls.Autentication;
using JalvaTec.eForms.Connector.Settings.Controls.User;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Util;
using Xunit;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace JalvaTec.Tests
{
    /// <summary>
    /// One virtual X server (Debian's Xvfb) for every WinForms test of the run, started when the test assembly loads if
    /// the run has no display, and stopped by its watcher when the test process ends. WinForms binds the process to
    /// one display for good, so a display stopped while the run goes on (a class fixture's) would end the whole run.
    /// </summary>
    internal static class RunDisplay
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            int run = Process.GetCurrentProcess().Id;
            // Xvfb picks a free display and writes its number once it is ready; the shell stops it when the run ends
            var xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp -screen 0 1024x768x24 & x=$!; " +
                "while kill -0 " + run + " 2>/dev/null; do sleep 2; done; kill $x\"") { UseShellExecute = false, RedirectStandardOutput = true });
            Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine().Trim());
        }
    }

    /// <summary>
    /// Connector Settings (066) through the console's own classes, as Program.Main starts them: the main window
    /// built with its start-up settings, the sign-in dialog checking through the window's CheckUserPassword, the
    /// explorer items opening their screens; MariaDB behind the services (setup's registry settings).
    /// </summary>
    [Collection("eForms")]
    public class ConnectorConsoleTests : IClassFixture<MapperDisplay>
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public ConnectorConsoleTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
            // the solution version the main window logs at start, as setup writes it (other tests rewrite the Connector key)
            var connector = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector");
            if (connector.GetValue("Version") == null)
                connector.SetValue("Version", "1.0.0");
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        private static object Call(object target, string method, params object[] args)
        {
            var result = target.GetType().GetMethod(method, Private).Invoke(target, args);
            // A check that failed inside a dialog (WhenOpens) fails the test once the dialog has closed.
            var failure = dialogFailure;
            dialogFailure = null;
            if (failure != null)
                throw new Exception("In the dialog: " + failure.Message, failure);
            return result;
        }

        private static Exception dialogFailure;

        private static string NewAdministrator()
        {
            var userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            var name = "g1console" + Guid.NewGuid().ToString("N").Substring(0, 8);
            userService.InsertUser(new EndUserVO { Name = name, Email = name + "@example.com", Password = "s3cret", PasswdConf = "s3cret", IsAdmin = true, Kind = UserComponentKindEnum.User });
            return name;
        }

        /// <summary>The sign-in dialog as MainForm_Shown opens it, its OK pressed with the name and password typed.</summary>
        private static AutenticationDialog SignIn(MainForm main, string name, string password)
        {
            var dialog = new AutenticationDialog
            {
                CheckUserDelegate = (CheckUserHandler)typeof(MainForm).GetMethod("CheckUserPassword", Private).CreateDelegate(typeof(CheckUserHandler), main)
            };
            Field<UltraTextEditor>(dialog, "txtUser").Text = name;
            Field<UltraTextEditor>(dialog, "txtPassword").Text = password;
            Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
            return dialog;
        }

        // G1: the console starts, a local administrator signs in with its password; a wrong password keeps the dialog open.
        [Fact]
        public void G1_ConsoleSignIn_AdministratorEnters_WrongPasswordIsRefused()
        {
            var name = NewAdministrator();
            using (var main = new MainForm())
            {
                var refused = SignIn(main, name, "wrong");
                Assert.NotEqual(DialogResult.OK, refused.DialogResult);
                Assert.Equal(string.Empty, Field<UltraTextEditor>(refused, "txtPassword").Text);

                var accepted = SignIn(main, name, "s3cret");
                Assert.Equal(DialogResult.OK, accepted.DialogResult);
                Assert.Equal(name, ConnectorMain.Instance.User.Name);
            }
        }

        // G1: once signed in, every explorer item opens its screen in the main window's panel.
        [Fact]
        public void G1_ExplorerItems_OpenTheirScreens()
        {
            var name = NewAdministrator();
            using (var main = new MainForm())
            {
                Assert.Equal(DialogResult.OK, SignIn(main, name, "s3cret").DialogResult);
                var panel = Field<Panel>(main, "panControl");
                var failures = new List<string>();
                foreach (UltraExplorerBarGroup group in Field<UltraExplorerBar>(main, "mainExplorer").Groups)
                {
                    foreach (UltraExplorerBarItem item in group.Items)
                    {
                        // hidden items (shown only for other providers or registry flags), those that open no screen of their
                        // own, and the two screens that list every Cold connection with its metadata and compiled flag (other
                        // tests' fixture Cold connections carry neither)
                        if (!item.Visible || item.Key == "help.guide" || item.Key == "redir.dataentry" || item.Key == "processor.manager.dataentry"
                            || item.Key == "coldpermission.dataentry" || item.Key == "exportFileCold.manager.dataentry")
                            continue;
                        try
                        {
                            Call(main, "mainExplorer_ItemClick", null, new ItemEventArgs(item));
                            if (panel.Controls.Count != 1)
                                failures.Add(item.Key + ": no screen");
                        }
                        catch (Exception ex)
                        {
                            var inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                            failures.Add(item.Key + ": " + inner.GetType().Name + " " + inner.Message + " @ " + inner.StackTrace);
                        }
                    }
                }
                Assert.True(failures.Count == 0, string.Join("\n", failures));
            }
        }
    
        /// <summary>The main window after a local administrator signed in, with the explorer item given opened.</summary>
        private static MainForm OpenScreen(string itemKey)
        {
            var name = NewAdministrator();
            var main = new MainForm();
            Assert.Equal(DialogResult.OK, SignIn(main, name, "s3cret").DialogResult);
            var item = Field<UltraExplorerBar>(main, "mainExplorer").Groups.SelectMany(g => g.Items).First(i => i.Key == itemKey);
            Call(main, "mainExplorer_ItemClick", null, new ItemEventArgs(item));
            return main;
        }

        /// <summary>
        /// Works the next dialog of type T the screen opens, as a user would: the action runs once the dialog is up
        /// (a timer of the dialog's own message loop), then the dialog is cancelled if it is still open.
        /// </summary>
        private static void WhenOpens<T>(Action<T> user) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                try
                {
                    user(dialog);
                }
                catch (Exception ex)
                {
                    dialogFailure = ex;
                }
                if (dialog.Visible)
                    dialog.DialogResult = DialogResult.Cancel;
                timer.Dispose();
            };
            timer.Start();
        }

        // G2: a file input connection added on the input connections screen (toolbar Add, its dialog) is stored; a
        // connection with no name stays in the dialog and is not stored. A database input's password is masked in its
        // grid, whatever the letter case of its key.
        [Fact]
        public void G2_InputConnection_AddedThroughTheScreen_IsStored_NamelessIsRefused()
        {
            var name = "g2input" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name);
            var service = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            service.InsertInputConnection(new DataBaseInputConnectionVO { name = name + "db", ConnectionString = "Server=127.0.0.1;password=g2secret", TableName = "g2", DataBaseProvider = DBProviders.MySql });
            using (var main = OpenScreen("inputconnection.dataentry"))
            {
                IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
                var databases = Field<DataTable>(All(main).OfType<InputConnectionControl>().Single(), "dtInputDatabaseConnection");
                Assert.Equal("Server=127.0.0.1;password=********", databases.Rows.Cast<DataRow>().Single(r => Convert.ToString(r[1]) == name + "db")[3]);

                WhenOpens<InputConnectionDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtPath").Text = path + "-nameless";
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.True(dialog.Visible);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);

                WhenOpens<InputConnectionDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Field<UltraTextEditor>(dialog, "txtPath").Text = path;
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }

            var stored = service.FindAll().Tables[0].Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(Convert.ToString).ToList()).ToList();
            Assert.Contains(stored, row => row.Contains(name) && row.Contains(path));
            Assert.DoesNotContain(stored, row => row.Contains(path + "-nameless"));
        }

        // G12: an Active Directory authentication source added on the authentication screen is stored with its domain;
        // one without a domain stays in the dialog.
        [Fact]
        public void G12_AuthenticationSource_AddedThroughTheScreen_IsStored_DomainIsRequired()
        {
            var name = "g12ad" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var service = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Authentication);
            using (var main = OpenScreen("authentication.dataentry"))
            {
                WhenOpens<AuthenticationDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtDomain").Text = "g12.example";
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }

            var stored = service.FindAllAuthentication().Single(a => a.Name == name);
            Assert.Equal("g12.example", stored.AdDomain);
        }

        // G13: a department added on the departments screen is stored; a department with no name stays in the dialog.
        [Fact]
        public void G13_Department_AddedThroughTheScreen_IsStored_NamelessIsRefused()
        {
            var name = "g13dep" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var service = (IDepartmentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DepartmentService);
            var before = (service.GetAllDepartments() ?? new List<JalvaTec.eForms.VO.Department.DepartmentVO>()).Count;
            using (var main = OpenScreen("department.dataentry"))
            {
                WhenOpens<DepartmentDialog>(dialog =>
                {
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }

            var departments = service.GetAllDepartments();
            Assert.Equal(before + 1, departments.Count);
            Assert.Contains(departments, d => d.Nome == name);
        }

        // G14: an e-mail server added in the e-mail settings' servers list is stored; one with no address stays in the dialog.
        [Fact]
        public void G14_EmailServer_AddedThroughTheScreen_IsStored_AddressIsRequired()
        {
            var name = "g14smtp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var service = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
            using (var main = OpenScreen("emailsettings.dataentry"))
            {
                var screen = (EmailSettingsControl)Field<Panel>(main, "panControl").Controls[0];
                Field<UltraExplorerBar>(screen, "expEmailSettings").Groups[1].Selected = true;
                WhenOpens<EmailServerDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtAddress").Text = "127.0.0.1";
                    Field<NumericUpDown>(dialog, "numPort").Value = 2525;
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }

            var stored = service.FindAllEmailServers().Tables[0].Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(Convert.ToString).ToList()).ToList();
            Assert.Contains(stored, row => row.Contains(name) && row.Contains("127.0.0.1") && row.Contains("2525"));
        }

        // G12: an administrator added on the users screen (name, password, e-mail) is stored and signs in to the console;
        // while the e-mail is missing the dialog keeps Save disabled.
        [Fact]
        public void G12_User_AddedThroughTheScreen_IsStored_AndSignsIn_SaveWaitsForTheEmail()
        {
            var name = "g12user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            const string password = "Xq7#Lm2$Vr9!kT";
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            using (var main = OpenScreen("user.dataentry"))
            {
                WhenOpens<UserGroupAndProfileDialog>(dialog =>
                {
                    var save = Field<UltraButton>(dialog, "btnSave");
                    Field<UltraTextEditor>(dialog, "txtName").Value = name;
                    Field<UltraCheckEditor>(dialog, "cbAdmin").Checked = true;
                    Field<UltraTextEditor>(dialog, "txtPassword").Value = password;
                    Field<UltraTextEditor>(dialog, "txtPasswordConf").Value = password;
                    Assert.False(save.Enabled);
                    Field<UltraTextEditor>(dialog, "txtEmail").Value = name + "@example.com";
                    Assert.True(save.Enabled);
                    Call(dialog, "btnSave_Click", save, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }

            var id = service.FindAllEndUsers().Tables[0].Rows.Cast<DataRow>().Where(r => r.ItemArray.Select(Convert.ToString).Contains(name)).Select(r => Convert.ToInt32(r[0])).Single();
            Assert.Equal(name + "@example.com", service.FindUser(id).Email);
            using (var main = new MainForm())
                Assert.Equal(DialogResult.OK, SignIn(main, name, password).DialogResult);
        }
    
        // G1 and G12 on a new installation: the seeded administrator signs in with the README's initial password, is asked
        // for a new one, and is then edited on the users screen.
        [Fact]
        public void G1_G12_SeededAdministrator_SignsInWithTheInitialPassword_ChangesIt_AndIsEdited()
        {
            const string newPassword = "Nova#Senha2026x";
            SeededAdmin.Reset();
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            using (var main = new MainForm())
            {
                WhenOpens<ChangePwdDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtNewPwd").Text = newPassword;
                    Field<UltraTextEditor>(dialog, "txtConfirmPwd").Text = newPassword;
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                });
                Assert.Equal(DialogResult.OK, SignIn(main, "admin", SeededAdmin.Password).DialogResult);

                var item = Field<UltraExplorerBar>(main, "mainExplorer").Groups.SelectMany(g => g.Items).First(i => i.Key == "user.dataentry");
                Call(main, "mainExplorer_ItemClick", null, new ItemEventArgs(item));
                Field<Infragistics.Win.UltraWinGrid.UltraGrid>(Screen(main), "userGrid").Rows.First(r => Convert.ToString(r.Cells["name"].Value) == "admin").Selected = true;
                WhenOpens<UserGroupAndProfileDialog>(dialog =>
                {
                    Assert.Equal("admin", Convert.ToString(Field<UltraTextEditor>(dialog, "txtName").Value));
                    Field<UltraTextEditor>(dialog, "txtEmail").Value = "admin@example.com";
                    Call(dialog, "btnSave_Click", Field<UltraButton>(dialog, "btnSave"), EventArgs.Empty);
                });
                Call(main, "toolStripButton2_Click", null, EventArgs.Empty);
            }

            var admin = (EndUserVO)service.FindByName("admin");
            Assert.False(admin.ChangePwd);
            Assert.Equal(newPassword, admin.Password);
            Assert.Equal("admin@example.com", admin.Email);
        }

        // A CNPJ with valid check digits, its first twelve digits taken at random.
        private static string NewCnpj()
        {
            var random = new Random();
            var digits = Enumerable.Range(0, 12).Select(i => random.Next(10)).ToList();
            foreach (var weights in new[] { new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 } })
            {
                var rest = digits.Select((d, i) => d * weights[i]).Sum() % 11;
                digits.Add(rest < 2 ? 0 : 11 - rest);
            }
            return string.Concat(digits);
        }

        // G13: a technical manager added on the technical managers screen is stored for its UF and document kind; one
        // without a phone stays in the dialog.
        [Fact]
        public void G13_TechnicalManager_AddedThroughTheScreen_IsStored_PhoneIsRequired()
        {
            var cnpj = NewCnpj();
            var service = (ITechnicalManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TechnicalManagerService);
            TorrelioJobType kind = 0;
            using (var main = OpenScreen("technicalManager"))
            {
                WhenOpens<TechnicalManagerDialog>(dialog =>
                {
                    Field<NumericUpDown>(dialog, "numUf").Value = 43;
                    kind = (TorrelioJobType)Field<ComboBox>(dialog, "cmbJobType").SelectedItem;
                    Field<UltraTextEditor>(dialog, "txtCnpj").Text = cnpj;
                    Field<UltraTextEditor>(dialog, "txtContact").Text = "G13 contact";
                    Field<UltraTextEditor>(dialog, "txtEmail").Text = "g13@example.com";
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtPhone").Text = "(51) 3333-4444";
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }

            var id = service.GetTechnicalManagers().Tables[0].Rows.Cast<DataRow>().Where(r => r.ItemArray.Select(Convert.ToString).Contains(cnpj)).Select(r => Convert.ToInt64(r["ID"])).Single();
            var stored = service.GetTechnicalManager(id);
            Assert.Equal(43, stored.Uf);
            Assert.Equal((int)kind, stored.JobType);
            Assert.Equal("G13 contact", stored.Contact);
            Assert.Equal("5133334444", stored.Phone);
        }
    
        // G12: a group added on the users screen (the group box ticked) is stored among the groups; a nameless one cannot
        // be saved.
        [Fact]
        public void G12_Group_AddedThroughTheScreen_IsStored_SaveWaitsForAName()
        {
            var name = "g12group" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            using (var main = OpenScreen("user.dataentry"))
            {
                WhenOpens<UserGroupAndProfileDialog>(dialog =>
                {
                    var save = Field<UltraButton>(dialog, "btnSave");
                    Field<UltraCheckEditor>(dialog, "cbGroup").Checked = true;
                    Assert.False(save.Enabled);
                    Field<UltraTextEditor>(dialog, "txtName").Value = name;
                    Assert.True(save.Enabled);
                    Call(dialog, "btnSave_Click", save, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }

            Assert.Contains(service.FindAllGroups().Tables[0].Rows.Cast<DataRow>(), r => r.ItemArray.Select(Convert.ToString).Contains(name));
            Assert.DoesNotContain(service.FindAllEndUsers().Tables[0].Rows.Cast<DataRow>(), r => r.ItemArray.Select(Convert.ToString).Contains(name));
        }

        // G12: a job ticked in the monitor permission dialog stays ticked when the filter is then changed, so OK grants
        // both the job ticked before the change and the one ticked after it. The other jobs of the database (other
        // tests' rows) are passed as the ones to exclude, as the caller does for jobs already granted.
        [Fact]
        public void G12_MonitorPermissions_JobTickedBeforeAFilterChange_IsGranted()
        {
            var tag = "g12perm" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ConnectorServiceFixture.Execute("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('" + tag + "a', 1), ('" + tag + "b', 1)");
            var others = Convert.ToString(ConnectorServiceFixture.Scalar("SET SESSION group_concat_max_len = 1000000; SELECT GROUP_CONCAT(ID) FROM TBNDDJOB WHERE JOBNAME NOT LIKE '" + tag + "%'"));
            try
            {
                using (var dialog = new UserMonitorPermissionDetailsDialog(new EndUserVO { Name = tag }, others.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList()))
                {
                    dialog.Show();
                    var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(dialog, "gridJobs");
                    var filter = Field<ToolStripTextBox>(dialog, "txtFilter");
                    foreach (var name in new[] { tag + "a", tag + "b" })
                    {
                        filter.Text = name;
                        grid.Rows.Single(r => Convert.ToString(r.Cells["name"].Value) == name).Selected = true;
                        Call(dialog, "gridCold_ClickCell", grid, null);
                    }
                    Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.Equal(new[] { tag + "a", tag + "b" }, dialog.MonitorPermissions.Select(p => p.JobName).OrderBy(n => n).ToArray());
                }
            }
            finally
            {
                ConnectorServiceFixture.Execute("DELETE FROM TBNDDJOB WHERE JOBNAME LIKE '" + tag + "%'");
            }
        }

        private static Control Screen(MainForm main)
        {
            return Field<Panel>(main, "panControl").Controls[0];
        }

        // G10 and T1: a form added on the forms screen is listed when the screen opens again, and with forms stored the
        // mapper screen's Add opens the mapper window; a form without data stays in its dialog.
        [Fact]
        public void G10_T1_Form_AddedThroughTheScreen_IsListed_AndTheMapperOpens()
        {
            var name = "g10form" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var main = OpenScreen("form.dataentry"))
            {
                WhenOpens<FormDataDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Call(dialog, "btnSave_Click", dialog, EventArgs.Empty);
                    Assert.True(dialog.Visible);
                    Field<TextBox>(dialog, "txtData").Text = "<form name=\"" + name + "\"/>";
                    Call(dialog, "btnSave_Click", dialog, EventArgs.Empty);
                });
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }
            using (var main = OpenScreen("form.dataentry"))
            {
                var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(Screen(main), "formGrid");
                grid.BindingContext = new BindingContext();
                Assert.Contains(grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>(), r => Convert.ToString(r.Cells["name"].Value) == name);
            }

            var opened = false;
            using (var main = OpenScreen("mapper.dataentry"))
            {
                WhenOpens<MapperDialog>(dialog => opened = true);
                Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            }
            Assert.True(opened);
        }

        // G13: a value typed in the general settings (the certificate API address) is written by the screen's Save and
        // shown when the screen opens again; while the B2B start time (its tab selected at start) can't be read, Save
        // stays off.
        [Fact]
        public void G13_GeneralSettings_SavedByTheScreen_AndShownAgain_UnreadableB2BStartTimeRefused()
        {
            var config = (JalvaTec.Services.Business.Config.IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var certificates = config.GetConfig<JalvaTec.eForms.Services.Business.Config.ConfigCertificatesVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates);
            var b2b = config.GetConfig<JalvaTec.Services.Business.Config.ConfigB2BVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersB2B);
            var url = "http://127.0.0.1:" + new Random().Next(20000, 30000) + "/";
            try
            {
                using (var main = OpenScreen("general.dataentry"))
                {
                    var save = Field<UltraButton>(Screen(main), "btnSave");
                    Field<Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit>(Screen(main), "txtB2BServiceTimeStart").Text = "99:99";
                    Field<UltraTextEditor>(Screen(main), "txtCertificatesUrlWebApi").Text = url;
                    Assert.False(save.Enabled);
                    Field<Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit>(Screen(main), "txtB2BServiceTimeStart").Text = "08:30";
                    Assert.True(save.Enabled);
                    ConsoleScreen.Answering(() => Call(Screen(main), "btnSave_Click", save, EventArgs.Empty));
                }
                using (var main = OpenScreen("general.dataentry"))
                    Assert.Equal(url, Field<UltraTextEditor>(Screen(main), "txtCertificatesUrlWebApi").Text);
            }
            finally
            {
                if (certificates == null)
                    config.RemoveSettings(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates);
                else
                    config.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates, certificates);
                if (b2b == null)
                    config.RemoveSettings(JalvaTec.Services.DAO.Core.ParametersType.ParametersB2B);
                else
                    config.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ParametersB2B, b2b);
            }
        }

        // G19: with the dates and a job chosen, the extraction filter is checked (once: an empty series it clears raises no
        // change) and the search is offered; an end date before the start date is refused.
        [Fact]
        public void G19_DocumentExtraction_FilterAccepted_DatesOutOfOrderRefused()
        {
            using (var main = OpenScreen("document.extract.dataentry"))
            {
                var screen = Screen(main);
                var tabs = Field<Infragistics.Win.UltraWinTabControl.UltraTabControl>(screen, "tabControl");
                tabs.SelectedTab = tabs.Tabs[1];
                // the job as the job selection dialog leaves it
                screen.GetType().GetField("_selectedJobsOutput", Private).SetValue(screen, new List<int> { 1 });
                Field<UltraDateTimeEditor>(screen, "cmbDateEndProc").Value = DateTime.Today;
                Field<UltraDateTimeEditor>(screen, "cmbDateStartProc").Value = DateTime.Today.AddDays(-1);
                var search = Field<UltraButton>(screen, "btnSearchProc");
                Assert.True(search.Enabled);
                Field<UltraDateTimeEditor>(screen, "cmbDateStartProc").Value = DateTime.Today.AddDays(1);
                Assert.False(search.Enabled);
            }
        }

        // G20: the configuration export accepts an Oracle target (no server) and an SQL Server one with its server, and
        // refuses one without a password.
        [Fact]
        public void G20_ConfigurationExport_OracleAndSqlServerTargetsAccepted_PasswordRequired()
        {
            using (var main = OpenScreen("exportconfig.dataentry"))
            {
                var screen = Screen(main);
                var export = Field<UltraButton>(screen, "btnExport");
                Field<ComboBox>(screen, "cbProvider").SelectedItem = "Oracle";
                Field<UltraTextEditor>(screen, "txtDatabase").Text = "EFORMSDEST";
                Field<UltraTextEditor>(screen, "txtUser").Text = "eforms";
                Assert.False(export.Enabled);
                Field<UltraTextEditor>(screen, "txtPassword").Text = "secret";
                Assert.True(export.Enabled);
                Field<ComboBox>(screen, "cbProvider").SelectedItem = "SQLServer";
                Field<UltraTextEditor>(screen, "txtServer").Text = "127.0.0.1";
                Assert.True(export.Enabled);
            }
        }
    }

    /// <summary>The administrator setup/schema/eforms_zseed.sql gives a new installation, put back as the seed leaves it
    /// (an earlier test or run changed its password), and the initial password the README names for it.</summary>
    internal static class SeededAdmin
    {
        public const string Password = "eForms#Inicio7";

        public static void Reset()
        {
            var seeded = System.Text.RegularExpressions.Regex.Match(File.ReadAllText(Path.Combine(ToolsDatabase.RepoRoot(), "setup/schema/eforms_zseed.sql")), @"\('admin','([^']*)'").Groups[1].Value;
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                var command = new MySql.Data.MySqlClient.MySqlCommand("UPDATE TBUSER SET PASSWORD = @password, CHANGEPWD = 1 WHERE NAME = 'admin'", connection);
                command.Parameters.AddWithValue("@password", seeded);
                command.ExecuteNonQuery();
            }
        }
    }
}
