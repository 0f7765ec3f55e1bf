using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Connector.Settings.Controls.EEIntegration;
using JalvaTec.Connector.Settings.Controls.General.Certificates;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Connector.Settings.Update;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Connector Settings (066) screens G15 (certificates), G17 (adding an ERP integration) and G21 (self-update)
    /// through the console's own code: the main window's explorer item or status bar, the dialog it opens, then what
    /// the certificate API, MariaDB or the update package show; and dialogs of G6 (duplicating an entry job), G8 (Cold
    /// file generator instances) and G12 (e-mail account permissions) as the console opens them.
    /// </summary>
    [Collection("eForms")]
    public class ConnectorSettingsMoreTests : IClassFixture<MapperDisplay>
    {
        public ConnectorSettingsMoreTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
            var connector = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector");
            if (connector.GetValue("Version") == null)
                connector.SetValue("Version", "1.0.0");
        }

        /// <summary>Runs the window's messages (and what was posted to its loop) until the condition holds; message boxes are answered, their texts kept.</summary>
        private static List<string> Pump(Func<bool> until, int seconds, WindowLoop loop = null)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    texts.Add(string.Join(" ", box.GetType().GetFields(ConsoleScreen.Private).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
                    box.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            var end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                loop?.Run();
                System.Threading.Thread.Sleep(50);
            }
            timer.Dispose();
            return texts;
        }

        /// <summary>
        /// The window thread's loop, as Application.Run gives it to the console: what an await posts to it runs on this
        /// thread when Pump runs. (Mono's own WinForms context posts to the thread that made the first control of the
        /// process, which the test runner may have left.)
        /// </summary>
        internal sealed class WindowLoop : System.Threading.SynchronizationContext, IDisposable
        {
            private readonly System.Collections.Concurrent.ConcurrentQueue<Action> posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();
            private readonly System.Threading.SynchronizationContext previous = Current;

            public WindowLoop()
            {
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SetSynchronizationContext(this);
            }

            public override void Post(System.Threading.SendOrPostCallback d, object state) => posted.Enqueue(() => d(state));

            public void Run()
            {
                while (posted.TryDequeue(out var action))
                    action();
            }

            public void Dispose()
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
                SetSynchronizationContext(previous);
            }
        }

        /// <summary>A timer of the open dialog's loop that answers its message boxes as given while it lives.</summary>
        private static Timer Answer(DialogResult answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    box.DialogResult = answer;
            };
            timer.Start();
            return timer;
        }

        private static MainForm OpenMain(string itemKey)
        {
            var main = new MainForm();
            var item = ConsoleScreen.Field<UltraExplorerBar>(main, "mainExplorer").Groups.SelectMany(g => g.Items).First(i => i.Key == itemKey);
            ConsoleScreen.Call(main, "mainExplorer_ItemClick", null, new ItemEventArgs(item));
            return main;
        }

        // G15: with the certificate settings naming the certificate API on this machine, the certificates screen lists
        // what the API holds; a PFX added from the screen (refused while its password is empty) is saved through the
        // API, and the screen, reloaded from the API, lists it.
        [Fact]
        public void G15_Certificates_AddedFromTheScreen_AreSavedThroughTheApi_AndListed()
        {
            var cnpj = Cnpj();
            var pfx = Path.GetTempFileName();
            File.WriteAllBytes(pfx, eMonitorSite.Pfx(cnpj, "g15", 60));
            using (var loop = new WindowLoop())
            using (new CertificateApiHost())
            using (var main = OpenMain("certificates"))
            {
                var screen = (CertificatesControl)ConsoleScreen.Field<Panel>(main, "panControl").Controls[0];
                var grid = ConsoleScreen.Field<System.Data.DataTable>(screen, "dtCertificate");
                Assert.DoesNotContain(grid.Rows.Cast<System.Data.DataRow>(), r => Convert.ToString(r[1]) == cnpj);

                ConsoleScreen.WithDialog<CertificatesDialog>(() => ConsoleScreen.Call(main, "toolStripButton1_Click", null, EventArgs.Empty), dialog =>
                {
                    ConsoleScreen.Field<UltraTextEditor>(dialog, "txtFile").Text = pfx;
                    ConsoleScreen.Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.True(dialog.Visible);
                    ConsoleScreen.Field<UltraTextEditor>(dialog, "txtPassword").Text = "g15";
                    ConsoleScreen.Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                });
                var messages = Pump(() => grid.Rows.Cast<System.Data.DataRow>().Any(r => Convert.ToString(r[1]) == cnpj), 60, loop);

                Assert.True(grid.Rows.Cast<System.Data.DataRow>().Any(r => Convert.ToString(r[1]) == cnpj), string.Join(" | ", messages));
            }
        }

        /// <summary>A CNPJ of this run, its two check digits computed.</summary>
        internal static string Cnpj()
        {
            var digits = (new Random().Next(10000000, 99999999) + "0001").Select(c => c - '0').ToList();
            foreach (var weights in new[] { new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 } })
            {
                var rest = digits.Select((d, i) => d * weights[i]).Sum() % 11;
                digits.Add(rest < 2 ? 0 : 11 - rest);
            }
            return string.Concat(digits);
        }

        // G17: a file integration added on the ERP integrations screen (name, repository, file type chosen in its
        // combo, the send return pattern) is stored and listed.
        [Fact]
        public void G17_ErpIntegrations_FileIntegrationAdded_IsStoredAndListed()
        {
            var name = "g17add" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var service = (IIntegrationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Integration);
            UserControl control;
            var manager = ConsoleScreen.Open(TabDataManager.EEIntegrationControl, out control);
            var explorer = ConsoleScreen.Field<UltraExplorerBar>(control, "expEEIntegration");
            explorer.SelectedGroup = explorer.Groups["default"];

            using (Answer(DialogResult.Yes))
                ConsoleScreen.WithDialog<IntegrationDefaultDialog>(manager.AddData, dialog =>
                {
                    ConsoleScreen.Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    ConsoleScreen.Field<UltraTextEditor>(dialog, "txtRepositoryDefaultIntegration").Text = "/tmp/" + name;
                    ConsoleScreen.Field<UltraCombo>(dialog, "cmbTypeFile").Value = "xml";
                    ConsoleScreen.Field<UltraTextEditor>(dialog, "txtFileNameFormatedEnv").Text = "env_{chave}.xml";
                    Assert.True(ConsoleScreen.Field<Control>(dialog, "btnSave").Enabled);
                    ConsoleScreen.Call(dialog, "btnSave_Click", dialog, EventArgs.Empty);
                });

            var stored = service.GetIntegrations().OfType<DefaultIntegrationVO>().Single(i => i.Name == name);
            service.RemoveIntegration(stored);
            Assert.Equal(new[] { "/tmp/" + name, "xml", "env_{chave}.xml" }, new[] { stored.FilePath, stored.FileType, stored.PatternFileNameEnv });
            Assert.Contains(ConsoleScreen.Field<System.Data.DataTable>(control, "dtDefault").Rows.Cast<System.Data.DataRow>(), r => Convert.ToString(r[1]) == name);
            control.Dispose();
        }

        // G17: a database integration whose connection string names its password after other keys opens in its dialog
        // with only the password masked.
        [Theory]
        [InlineData("Server=erp;User Id=erp;Password=secret", "Server=erp;User Id=erp;Password=******")]
        [InlineData("Server=erp;Password=secret;User Id=erp", "Server=erp;Password=******;User Id=erp")]
        public void G17_ErpIntegrations_DatabaseIntegrationOpened_ShowsItsPasswordMasked(string connection, string shown)
        {
            using (var dialog = new IntegrationDatabaseDialog())
            {
                dialog.Integration = new DatabaseIntegrationVO { Name = "g17db", ConnectionString = connection };
                Assert.Equal(shown, ConsoleScreen.Field<UltraTextEditor>(dialog, "txtConnection").Text);
            }
        }

        // G12: the e-mail account permission dialog offers the users and groups, not the profiles.
        [Fact]
        public void G12_EmailAccountPermission_OffersTheUsers_NotTheProfiles()
        {
            var users = (JalvaTec.Services.Business.User.IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            var name = "g12mail" + Guid.NewGuid().ToString("N").Substring(0, 8);
            users.InsertUser(new JalvaTec.Services.Business.User.EndUserVO { Name = name + "user", Email = name + "@example.com", Password = "s3cret", PasswdConf = "s3cret" });
            users.InsertUser(new JalvaTec.Services.Business.User.UserProfileVO { Name = name + "profile" });
            using (var dialog = new JalvaTec.Connector.Settings.Controls.User.UserEmailAccountPermissionDialog())
            {
                var offered = ConsoleScreen.Field<Infragistics.Win.UltraWinListView.UltraListView>(dialog, "lstUserToSelect").Items.Cast<Infragistics.Win.UltraWinListView.UltraListViewItem>()
                    .Select(i => Convert.ToString(i.Value)).Where(n => n.StartsWith(name)).ToList();
                Assert.Equal(new[] { name + "user" }, offered);
            }
        }

        // G8: a Cold file generator instance of the report option (with or without the small requests box) is stored as
        // the report kind, and opened and saved again it keeps it.
        [Theory]
        [InlineData(false, JalvaTec.eForms.VO.ColdInstance.ColdFileGeneratorFileType.Report)]
        [InlineData(true, JalvaTec.eForms.VO.ColdInstance.ColdFileGeneratorFileType.ReportByAccessKeySmall)]
        public void G8_ColdFileGenerator_ReportInstance_IsStoredAndReopenedAsAReport(bool small, JalvaTec.eForms.VO.ColdInstance.ColdFileGeneratorFileType kind)
        {
            var service = (JalvaTec.eForms.Services.Business.ColdInstance.IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);
            var instance = new JalvaTec.eForms.VO.ColdInstance.ColdFileGeneratorInstanceVO();
            using (new MainForm())
            {
                try
                {
                    // the general Cold settings, the report option offered where the generator's database is SQL Server
                    GeneralSettings.Instance.ColdConfig.ServerId = "g8cold";
                    GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider = DBProviders.SQLServer;
                    using (var dialog = new JalvaTec.eForms.Connector.Settings.Controls.Cold.ColdFileGeneratorInstanceDialog())
                    {
                        dialog.Instance = instance;
                        ConsoleScreen.Field<UltraTextEditor>(dialog, "txtName").Text = "g8report" + Guid.NewGuid().ToString("N").Substring(0, 8);
                        ConsoleScreen.Field<UltraCheckEditor>(dialog, "chkSmallRequests").Checked = small;
                        ConsoleScreen.Field<UltraOptionSet>(dialog, "rbFileType").Value = "Relatorio";
                        ConsoleScreen.Call(dialog, "btnSave_Click", dialog, EventArgs.Empty);
                    }
                    Assert.Equal(kind, service.FindColdFileGeneratorInstanceById(instance.Id).Kind);

                    using (var dialog = new JalvaTec.eForms.Connector.Settings.Controls.Cold.ColdFileGeneratorInstanceDialog())
                    {
                        dialog.Instance = service.FindColdFileGeneratorInstanceById(instance.Id);
                        Assert.Equal("Relatorio", ConsoleScreen.Field<UltraOptionSet>(dialog, "rbFileType").Value);
                        ConsoleScreen.Call(dialog, "btnSave_Click", dialog, EventArgs.Empty);
                    }
                    Assert.Equal(kind, service.FindColdFileGeneratorInstanceById(instance.Id).Kind);
                }
                finally
                {
                    GeneralSettings.Instance.Load();
                    if (instance.Id > 0)
                        service.RemoveColdFileGeneratorInstance(instance.Id);
                }
            }
        }

        // G6: in the duplicate dialog of an entry job reading a database input, a row keeping the base job's entry key,
        // or given another row's, is marked and keeps Save off; given a key of its own it is cleared.
        [Fact]
        public void G6_EntryJobDuplicate_RowWithATakenEntryKey_IsMarked()
        {
            const string Taken = "Já existe um job com esta chave (JobKey).";
            var tag = "g6dup" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var job = new JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO
            {
                jobName = tag, JobKey = tag + "event", JobKeyEntry = tag + "entry",
                InputConnection = new JalvaTec.Services.Business.InputConnection.DataBaseInputConnectionVO { kind = 1 }
            };
            using (new MainForm())
            using (var dialog = new JalvaTec.eForms.Connector.Settings.Controls.Job.DuplicateJob.TORRELIOJobEntryDuplicateDialog(job))
            {
                var grid = ConsoleScreen.Field<Telerik.WinControls.UI.RadGridView>(dialog, "dtViewJobs");
                ConsoleScreen.Call(dialog, "btnAddJob_Click", null, EventArgs.Empty);
                Assert.Contains(Taken, grid.Rows[0].Cells[0].ErrorText);

                ConsoleScreen.Call(dialog, "btnAddJob_Click", null, EventArgs.Empty);
                grid.Rows[0].Cells[2].Value = tag + "k1";
                Assert.DoesNotContain(Taken, grid.Rows[0].Cells[0].ErrorText);
                grid.Rows[1].Cells[2].Value = tag + "k1";
                Assert.Contains(Taken, grid.Rows[1].Cells[0].ErrorText);
                Assert.False(ConsoleScreen.Field<Button>(dialog, "btnSave").Enabled);
                grid.Rows[1].Cells[2].Value = tag + "k2";
                Assert.DoesNotContain(Taken, grid.Rows[1].Cells[0].ErrorText);
            }
        }

        // G21: with the update settings naming a catalog on this machine, the version panel of the status bar lists the
        // signed patch newer than the installed one; Update downloads it, checks its hash, unpacks it and starts its
        // installer, and the console closes for it.
        [Fact]
        public void G21_SelfUpdate_FromTheVersionPanel_DownloadsChecksAndStartsTheInstaller()
        {
            var work = Path.Combine(Path.GetTempPath(), "g21update" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(work);
            var marker = Path.Combine(work, "installed.txt");
            var package = UpdatePackage(work, marker);
            var port = eMonitorSite.FreePort();
            var version = (long.TryParse(new UpdateService().GetInstalledPatchVersion(), out var installed) ? installed : 0) + 1 + new Random().Next(1000);
            var url = $"http://127.0.0.1:{port}/patch/eforms-patch-{version}.zip";
            var sha = Sha256(package);
            var catalog = Newtonsoft.Json.JsonConvert.SerializeObject(new[]
            {
                new UpdateInfo { Version = version.ToString(), Description = "patch g21", Url = url, Sha256 = sha, Signature = Sign(work, version + "|" + url + "|" + sha) }
            });
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Serve(listener, catalog, package);
            UpdateSettings("{\"Enabled\":true,\"VersionJsonUrl\":\"http://127.0.0.1:" + port + "/versions.json\",\"Signature\":{\"PublicKeyPem\":" +
                Newtonsoft.Json.JsonConvert.ToString(File.ReadAllText(Path.Combine(work, "public.pem"))) + "}}");
            try
            {
                using (var main = new MainForm())
                {
                    var handle = main.Handle;
                    main.FormClosing += (s, e) => e.Cancel = true;
                    string[] offered = null;
                    var timer = new Timer { Interval = 100 };
                    var giveUp = DateTime.Now.AddSeconds(90);
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<UpdateAvailableDialog>().FirstOrDefault(f => f.Visible);
                        if (dialog == null) return;
                        if (offered == null)
                        {
                            offered = ConsoleScreen.Field<ListView>(dialog, "lstUpdates").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                            ConsoleScreen.Call(dialog, "btnUpdate_Click", dialog, EventArgs.Empty);
                        }
                        // a failed update gives the button back: the dialog is closed so the test ends
                        else if (ConsoleScreen.Field<Control>(dialog, "btnUpdate").Enabled || DateTime.Now > giveUp)
                            dialog.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start();
                    var panel = (UltraStatusPanel)ConsoleScreen.Call(main, "GetVersionStatusPanel");
                    ConsoleScreen.Call(main, "mainStatusBar_PanelClick", null, new PanelClickEventArgs(panel));
                    var messages = Pump(() => ConsoleScreen.Field<bool>(main, "_closingForUpdate"), 90);
                    timer.Dispose();

                    Assert.True(ConsoleScreen.Field<bool>(main, "_closingForUpdate"), string.Join(" | ", messages));
                    Assert.Equal(new[] { version.ToString() }, offered);
                    Pump(() => File.Exists(marker), 30);
                    Assert.True(File.Exists(marker));
                }
            }
            finally
            {
                UpdateSettings(null);
                listener.Stop();
            }
        }

        /// <summary>The update package: a zip holding a setup.exe (compiled here) that writes the marker file when run.</summary>
        private static byte[] UpdatePackage(string work, string marker)
        {
            var setup = Path.Combine(work, "eforms-setup.exe");
            var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new System.CodeDom.Compiler.CompilerParameters { GenerateExecutable = true, OutputAssembly = setup },
                "class Setup { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"installed\"); } }");
            Assert.False(compiled.Errors.HasErrors);
            var zip = Path.Combine(work, "package.zip");
            using (var archive = new Ionic.Zip.ZipFile())
            {
                archive.AddFile(setup, "");
                archive.Save(zip);
            }
            return File.ReadAllBytes(zip);
        }

        private static string Sha256(byte[] data)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>The publisher's signature (RSA, SHA-256) of the text, by a key made here with openssl; its public half in public.pem.</summary>
        private static string Sign(string work, string text)
        {
            File.WriteAllText(Path.Combine(work, "entry.txt"), text);
            Openssl(work, "genrsa -out private.pem 2048");
            Openssl(work, "rsa -in private.pem -pubout -out public.pem");
            Openssl(work, "dgst -sha256 -sign private.pem -out entry.sig entry.txt");
            return Convert.ToBase64String(File.ReadAllBytes(Path.Combine(work, "entry.sig")));
        }

        private static void Openssl(string dir, string args)
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("openssl", args)
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            p.StandardOutput.ReadToEnd();
            p.StandardError.ReadToEnd();
            p.WaitForExit();
        }

        /// <summary>The catalog and the package, served from this machine.</summary>
        private static void Serve(HttpListener listener, string catalog, byte[] package)
        {
            new System.Threading.Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    var body = context.Request.Url.AbsolutePath.EndsWith(".json") ? System.Text.Encoding.UTF8.GetBytes(catalog) : package;
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The automatic update settings row (parameters type 101); null removes it.</summary>
        private static void UpdateSettings(string value)
        {
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                new MySqlCommand("DELETE FROM TBPARAMETERS WHERE TYPE = 101", connection).ExecuteNonQuery();
                if (value == null) return;
                var insert = new MySqlCommand("INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES (101, @value)", connection);
                insert.Parameters.AddWithValue("@value", value);
                insert.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// The certificate API (074) on a free port of this machine, started as the eMonitor site's certificate tests start
    /// it, with the certificate settings (parameters ParametersCertificates) naming it while it runs.
    /// </summary>
    public class CertificateApiHost : IDisposable
    {
        private readonly System.Diagnostics.Process api;
        private readonly string previous;

        private static JalvaTec.Services.Business.Config.IConfigService Config =>
            (JalvaTec.Services.Business.Config.IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

        public CertificateApiHost()
        {
            var port = eMonitorSite.FreePort();
            var project = Path.Combine(ToolsDatabase.RepoRoot(), "074_TORRELIOCertificadoApi");
            var dll = Path.Combine(project, "bin/Debug/net10.0/TORRELIO.Certificado.Api.dll");
            if (!File.Exists(dll))
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", "build TORRELIO.Certificado.Api.csproj -v q") { WorkingDirectory = project, UseShellExecute = false }).WaitForExit();
            var work = Path.Combine(Path.GetTempPath(), "settings-certapi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var start = new System.Diagnostics.ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{port}" +
                $" --CaminhoArquivoLog \"{work}\" --CaminhoTemporarioCertificado \"{work}\" --ConfiguracoesHsm:DiretorioTemporario \"{work}\"")
            { WorkingDirectory = project, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["CREDENTIAL_STORE"] = Path.Combine(work, "credentials.json");
            api = System.Diagnostics.Process.Start(start);
            api.OutputDataReceived += (s, e) => { };
            api.ErrorDataReceived += (s, e) => { };
            api.BeginOutputReadLine();
            api.BeginErrorReadLine();
            var until = DateTime.Now.AddSeconds(60);
            while (true)
            {
                try
                {
                    using (WebRequest.Create($"http://127.0.0.1:{port}/api/Public/is-alive").GetResponse()) break;
                }
                catch (WebException) when (DateTime.Now < until) { System.Threading.Thread.Sleep(500); }
            }

            var settings = Config.GetConfig<JalvaTec.eForms.Services.Business.Config.ConfigCertificatesVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates);
            previous = settings?.UrlWebApi;
            settings = settings ?? new JalvaTec.eForms.Services.Business.Config.ConfigCertificatesVO();
            settings.UrlWebApi = $"http://127.0.0.1:{port}/";
            Config.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates, settings);
        }

        public void Dispose()
        {
            try { api.Kill(); } catch { }
            var settings = Config.GetConfig<JalvaTec.eForms.Services.Business.Config.ConfigCertificatesVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates);
            if (previous == null)
                Config.RemoveSettings(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates);
            else if (settings != null)
            {
                settings.UrlWebApi = previous;
                Config.UpdateConfig(JalvaTec.Services.DAO.Core.ParametersType.ParametersCertificates, settings);
            }
        }
    }
}
