using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Controls.JobCte20.Executor;
using JalvaTec.Connector.Settings.Controls.Logos;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Connector.Settings.Controls.Autentication;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.FormatFields;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.Services.Business.ClearableField;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Util;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Connector Settings (066) screens G3-G11 as the program joins them: a local administrator signs in on the main
    /// window, the explorer item opens its screen, the toolbar's Add opens the screen's dialog, the record it saves is
    /// read back from MariaDB through the services; an empty required field keeps the dialog open.
    /// </summary>
    [Collection("eForms")]
    public class ConnectorScreensTests : IClassFixture<MapperDisplay>
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public ConnectorScreensTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
            var connector = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector");
            if (connector.GetValue("Version") == null)
                connector.SetValue("Version", "1.0.0");
        }

        private static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Private);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        private static void Click(object dialog, string handler)
        {
            Call(dialog, handler, dialog, EventArgs.Empty);
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The main window after a new local administrator signed in, with the explorer item given opened.</summary>
        private static MainForm OpenScreen(string itemKey)
        {
            var userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            var name = Unique("screens");
            userService.InsertUser(new EndUserVO { Name = name, Email = name + "@example.com", Password = "s3cret", PasswdConf = "s3cret", IsAdmin = true, Kind = UserComponentKindEnum.User });
            var main = new MainForm();
            var signIn = new AutenticationDialog
            {
                CheckUserDelegate = (CheckUserHandler)typeof(MainForm).GetMethod("CheckUserPassword", Private).CreateDelegate(typeof(CheckUserHandler), main)
            };
            Field<UltraTextEditor>(signIn, "txtUser").Text = name;
            Field<UltraTextEditor>(signIn, "txtPassword").Text = "s3cret";
            Click(signIn, "btnOk_Click");
            Assert.Equal(DialogResult.OK, signIn.DialogResult);
            var item = Field<UltraExplorerBar>(main, "mainExplorer").Groups.SelectMany(g => g.Items).First(i => i.Key == itemKey);
            Call(main, "mainExplorer_ItemClick", null, new ItemEventArgs(item));
            return main;
        }

        /// <summary>The screen the explorer item put in the main window's panel.</summary>
        private static Control Screen(MainForm main)
        {
            return Field<Panel>(main, "panControl").Controls[0];
        }

        /// <summary>The toolbar's Add, as the user presses it on the open screen (the button is on there).</summary>
        private static void Add(MainForm main)
        {
            _failure = null;
            Assert.True(Field<ToolStripButton>(main, "addButton").Enabled, "the toolbar's Add is off");
            Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
            Worked();
        }

        /// <summary>Fails with what went wrong inside a dialog worked by WhenOpens, or with a dialog that never opened.</summary>
        private static void Worked()
        {
            var failure = _failure;
            _failure = null;
            if (failure != null)
                throw new Exception("in the dialog: " + failure.Message, failure);
            Assert.Empty(_opened);
        }

        private static Exception _failure;
        private static readonly System.Collections.Generic.List<Type> _opened = new System.Collections.Generic.List<Type>();

        /// <summary>
        /// Works the next dialog of type T the screen opens, as a user would: the action runs once the dialog is up
        /// (a timer of the dialog's own message loop), then the dialog is cancelled if it is still open.
        /// </summary>
        private static void WhenOpens<T>(Action<T> user) where T : Form
        {
            _opened.Add(typeof(T));
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                _opened.Remove(typeof(T));
                try
                {
                    user(dialog);
                }
                catch (Exception ex)
                {
                    _failure = _failure ?? ex;
                }
                finally
                {
                    if (dialog.Visible && dialog.DialogResult == DialogResult.None)
                    {
                        // cancelled; a question whether to drop the changes is answered yes
                        var answer = new Timer { Interval = 100 };
                        answer.Tick += (s2, e2) =>
                        {
                            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                                box.DialogResult = DialogResult.Yes;
                        };
                        answer.Start();
                        dialog.DialogResult = DialogResult.Cancel;
                        answer.Dispose();
                    }
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        private static System.Collections.Generic.List<System.Collections.Generic.List<string>> Rows(DataSet data)
        {
            return data.Tables[0].Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(Convert.ToString).ToList()).ToList();
        }

        /// <summary>The texts of the rows a grid of the screen lists (it binds once it has a binding context, as when shown).</summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<string>> Listed(Control owner, string grid)
        {
            var listing = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(owner, grid);
            listing.BindingContext = new BindingContext();
            return listing.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>()
                .Select(r => r.Cells.Cast<Infragistics.Win.UltraWinGrid.UltraGridCell>().Select(c => Convert.ToString(c.Value)).ToList()).ToList();
        }

        /// <summary>The rows the screen of the explorer item lists in its grid once reopened (in the group given, if any).</summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<string>> Reopened(string itemKey, string grid, string explorer = null, string group = null)
        {
            using (var main = OpenScreen(itemKey))
            {
                if (group != null)
                    SelectGroup(Screen(main), explorer, group);
                return Listed(Screen(main), grid);
            }
        }

        /// <summary>Selects the output connection screen's group of the kind given, as the user clicks its header.</summary>
        private static void SelectGroup(Control screen, string explorer, string key)
        {
            Field<UltraExplorerBar>(screen, explorer).Groups.Cast<UltraExplorerBarGroup>().First(g => g.Key == key).Selected = true;
        }

        // G3: a file output connection and a Forms connection, each added in its group of the output connections screen,
        // are stored; a file connection without a name and a Forms connection without a print server stay in their dialogs.
        [Fact]
        public void G3_OutputConnections_FileAndForms_AddedThroughTheScreen_AreStored_RequiredFieldsRefused()
        {
            var fileName = Unique("g3file");
            var formsName = Unique("g3forms");
            using (var main = OpenScreen("outputconnection.dataentry"))
            {
                SelectGroup(Screen(main), "expOutput", "file");
                WhenOpens<FileOutputDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtPath").Text = "/tmp/" + fileName;
                    Click(dialog, "btnSave_Click");
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtName").Text = fileName;
                    Click(dialog, "btnSave_Click");
                });
                Add(main);

                SelectGroup(Screen(main), "expOutput", "forms");
                WhenOpens<FormsDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtName").Text = formsName;
                    Click(dialog, "btnSave_Click");
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtDestAddress").Text = "127.0.0.1";
                    Field<NumericUpDown>(dialog, "numMaxDocuments").Value = 10;
                    Field<NumericUpDown>(dialog, "numBatchTimeout").Value = 30;
                    Click(dialog, "btnSave_Click");
                });
                Add(main);
            }

            Assert.Contains(Reopened("outputconnection.dataentry", "fileGrid", "expOutput", "file"), row => row.Contains(fileName));
            Assert.Contains(Reopened("outputconnection.dataentry", "formsGrid", "expOutput", "forms"), row => row.Contains(formsName));
        }

        // G5: a driver with one print command and a printer using it, each added through its screen's Add and dialog, are
        // stored; a nameless driver, a driver without commands and a nameless printer stay in their dialogs.
        [Fact]
        public void G5_DriverAndPrinter_AddedThroughTheirScreens_AreStored_NamelessAreRefused()
        {
            var driverName = Unique("g5drv");
            var printerName = Unique("g5prn");
            var service = (IPrinterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer);
            using (var main = OpenScreen("printer.driver.dataentry"))
            {
                WhenOpens<DriverDialog>(dialog =>
                {
                    Click(dialog, "btnSave_Click");
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtName").Text = driverName;
                    Click(dialog, "btnSave_Click");
                    Assert.True(dialog.Visible);
                    WhenOpens<DriverCommandDialog>(command =>
                    {
                        Field<UltraTextEditor>(command, "txtCommand").Text = "RESET";
                        Field<UltraTextEditor>(command, "txtValue").Text = "1B40";
                        Field<UltraButton>(command, "btnSave").PerformClick();
                    });
                    Click(dialog, "btnAddCommand_Click");
                    Click(dialog, "btnSave_Click");
                });
                Add(main);
            }
            var driver = service.FindAllDrivers().Single(d => d.Name == driverName);
            Assert.Equal("1B40", driver.Commands.Single(c => c.Name == "RESET").Command);

            using (var main = OpenScreen("printer.dataentry"))
            {
                WhenOpens<PrinterDialog>(dialog =>
                {
                    Click(dialog, "btnSave_Click");
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtName").Text = printerName;
                    WhenOpens<DriverSelectionDialog>(selection =>
                    {
                        selection.Driver = driver;
                        Field<UltraButton>(selection, "btnSelect").PerformClick();
                    });
                    Click(dialog, "btnDriver_Click");
                    Click(dialog, "btnSave_Click");
                });
                Add(main);
            }
            Assert.Contains(Reopened("printer.dataentry", "printerGrid"), row => row.Contains(printerName));
        }
        // G10: a logo added on the logos screen (its image picked in the dialog) is stored with its image; a logo
        // without a name stays in the dialog.
        [Fact]
        public void G10_Logo_AddedThroughTheScreen_IsStoredWithItsImage_NamelessIsRefused()
        {
            var name = Unique("g10logo");
            byte[] image;
            using (var bitmap = new System.Drawing.Bitmap(4, 4))
            using (var stream = new System.IO.MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                image = stream.ToArray();
            }
            var service = (ILogoService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogoService);
            using (var main = OpenScreen("logo.dataentry"))
            {
                WhenOpens<LogoDialog>(dialog =>
                {
                    // what the image button's file dialog reads from the file chosen
                    dialog.Logo.Data = image;
                    Click(dialog, "btnOk_Click");
                    Assert.True(dialog.Visible);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Click(dialog, "btnOk_Click");
                });
                Add(main);
            }

            Assert.Contains(Reopened("logo.dataentry", "dgLogo"), row => row.Contains(name));
            Assert.Equal(image, service.GetLogos().Single(l => l.Name == name).Data);
        }

        // G7: an outbound executor added on the executors screen is stored as a 2.0 executor; while it has no name its
        // Save stays off and the dialog open.
        [Fact]
        public void G7_Executor_AddedThroughTheScreen_IsStored_NamelessCannotBeSaved()
        {
            var name = Unique("g7exec");
            using (var main = OpenScreen("executor.new"))
            {
                Field<UltraExplorerBar>(Screen(main), "expExecutors").Groups.Cast<UltraExplorerBarGroup>().First(g => (string)g.Tag == "0").Selected = true;
                WhenOpens<ExecutorDialog>(dialog =>
                {
                    var save = Field<UltraButton>(dialog, "btnSave");
                    save.PerformClick();
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    save.PerformClick();
                });
                Add(main);
            }

            // the 2.0 executors' list of the executors screen
            Assert.Single(Reopened("executor.new", "threadGrid"), row => row.Contains(name));
            // the new executor takes the Cold instance there is: it goes, so that no instance is held by it
            ConnectorServiceFixture.Execute("DELETE FROM TBTHREADJOB WHERE NAME = '" + name + "'");
        }

        // G8: a Connector service instance added on the new instances screen is stored with its name and remoting
        // port (saved, not registered as a service); while it has no name its Save stays off.
        [Fact]
        public void G8_ConnectorInstance_SavedThroughTheScreen_IsStored_NamelessCannotBeSaved()
        {
            var name = Unique("g8inst");
            var port = new Random().Next(42000, 60000);
            using (var main = OpenScreen("instance.new"))
            {
                WhenOpens<JalvaTec.eForms.Connector.Settings.Controls.JobCte20.ConnectorInstanceDialog>(dialog =>
                {
                    Field<UltraNumericEditor>(dialog, "txtPort").Value = port;
                    Assert.False(Field<UltraButton>(dialog, "btnSave").Enabled);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Assert.True(Field<UltraButton>(dialog, "btnSave").Enabled);
                    Click(dialog, "btnSave_Click");
                });
                Add(main);
            }

            Assert.Contains(Reopened("instance.new", "instancesGrid"), row => row.Contains(name) && row.Contains(port.ToString()));
        }

        // G11: an NF-e clearable fields definition added on its screen, one field ticked in the dialog's tree, is stored
        // with that field; while it has no name its Save stays off.
        [Fact]
        public void G11_ClearableFields_AddedThroughTheScreen_AreStoredWithTheTickedField_NamelessCannotBeSaved()
        {
            var name = Unique("g11clear");
            string ticked = null;
            var service = (IClearableFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ClearableFields);
            using (var main = OpenScreen("clearablefields.dataentry"))
            {
                SelectGroup(Screen(main), "expClearableFields", "NFe");
                WhenOpens<ClearableFieldsDialog>(dialog =>
                {
                    var save = Field<UltraButton>(dialog, "btnSave");
                    Assert.False(save.Enabled);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    var node = Field<TreeView>(dialog, "treeFields").Nodes[0];
                    ticked = node.Name;
                    node.Checked = true;
                    save.PerformClick();
                });
                Add(main);
            }

            var stored = service.FindAllClearableFields().Single(c => c.Name == name);
            Assert.Contains(ticked, stored.ClearAbleFieldsEIds);
        }

        // G10: an NF-e field format definition added on the field formats screen is stored with the standard fields the
        // screen fills in; while it has no name its Save stays off.
        [Fact]
        public void G10_FieldFormats_AddedThroughTheScreen_AreStoredWithTheStandardFields_NamelessCannotBeSaved()
        {
            var name = Unique("g10fmt");
            int rows = -1;
            var service = (IFormatFieldsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.FormatFields);
            using (var main = OpenScreen("formatfields.dataentry"))
            {
                SelectGroup(Screen(main), "expFormatFields", "NFe");
                WhenOpens<FormatFieldsDialog>(dialog =>
                {
                    var save = Field<UltraButton>(dialog, "btnSave");
                    Assert.False(save.Enabled);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    rows = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(dialog, "gridFields").Rows.Count;
                    save.PerformClick();
                });
                Add(main);
            }

            var stored = service.FindAllFormatFields().Single(f => f.Name == name);
            Assert.True(rows > 0);
            Assert.Equal(rows, stored.ListFormatField.Count);
        }

        // G4: a mask added in the mask dialog of a compiled Cold connection (pointing at the cold database) and compiled
        // is stored in that database's masks; a mask without a name stays in its dialog.
        [Fact]
        public void G4_ColdMask_AddedAndCompiledThroughTheScreen_IsStoredInTheColdDatabase_NamelessIsRefused()
        {
            const string cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            var mask = Unique("g4mask");
            var file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(file, new byte[] { 0x25, 0x50, 0x44, 0x46 });
            var service = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            // a compiled connection carries the metadata its compile stored (the NF-e layout the metadata dialog offers)
            service.InsertColdConnection(new ColdConnectionVO { name = Unique("g4cold"), databaseConnection = cold, providerKind = DBProviders.MySql, tablename = "tb_g4cold", webServiceAddress = "", compiled = 1, formid = -1,
                metadataFile = JalvaTec.Services.Business.Cold.ColdMetadataConstants.DanfeMetadata });
            using (var main = OpenScreen("coldmask.dataentry"))
            {
                var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(Screen(main), "coldGrid");
                // the grid binds its rows once it has a binding context (the window shown)
                grid.BindingContext = new BindingContext();
                grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>()
                    .First(r => string.Equals(((JalvaTec.eForms.VO.Connection.DataBaseConnectionVO)r.Cells["item"].Value).ConnectionString, cold, StringComparison.OrdinalIgnoreCase)).Selected = true;
                WhenOpens<ColdMaskDialog>(dialog =>
                {
                    WhenOpens<ColdMaskFileDialog>(maskFile =>
                    {
                        Field<UltraTextEditor>(maskFile, "txtFile").Text = file;
                        Click(maskFile, "btnOk_Click");
                        Assert.True(maskFile.Visible);
                        Field<UltraTextEditor>(maskFile, "txtName").Text = mask;
                        Click(maskFile, "btnOk_Click");
                    });
                    Click(dialog, "btnAddMask_Click");
                    Click(dialog, "btnMaskCompile_Click");
                });
                // the toolbar's Edit; the compile's report is answered
                _failure = null;
                ConsoleScreen.Answering(() => Call(main, "toolStripButton2_Click", null, EventArgs.Empty));
                Worked();
            }

            var coldService = (JalvaTec.Services.Business.Cold.IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = new ColdConnectionVO { databaseConnection = cold, providerKind = DBProviders.MySql };
            Assert.Single(coldService.RetrieveDocumentLayoutList(false), l => l.Name == mask);
        }
    

        // G9: an NF-e entry job added in the entry NF-e group of the jobs screen, with its name, a file input connection
        // picked in the selection dialog and a certificate, is stored; while it has no name its Save stays off.
        [Fact]
        public void G9_EntryNFeJob_AddedThroughTheScreen_IsStored_NamelessCannotBeSaved()
        {
            var name = Unique("g9entry");
            var input = Unique("g9input");
            var inputService = (JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            inputService.InsertInputConnection(new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = input, inputFilePath = "/tmp/" + input, kind = 0 });
            // the entry groups show where Entry is installed
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Entry").Dispose();
            using (var main = OpenScreen("nddjob.dataentry"))
            {
                SelectGroup(Screen(main), "expTORRELIOJob", "entrynfejob");
                WhenOpens<JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe.TORRELIOEntryNFeJobDialog>(dialog =>
                {
                    Field<RadioButton>(dialog, "rbFile").Checked = true;
                    WhenOpens<SelectInputConnectionDialog>(selection =>
                    {
                        var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(Field<Control>(selection, "inputConnection"), "inputFileGrid");
                        grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().First(r => r.Cells.Cast<Infragistics.Win.UltraWinGrid.UltraGridCell>().Any(c => Convert.ToString(c.Value) == input)).Selected = true;
                        Click(selection, "btnSelect_Click");
                        selection.DialogResult = DialogResult.OK;
                    });
                    Click(dialog, "btnInput_Click");
                    WhenOpens<JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog>(certificates =>
                    {
                        // the certificate the user picks in the list
                        certificates.Certificate = new TORRELIO.Certificado.Sdk.Consulta.Dto.CertificadoSdk { Nome = "G9 certificate", Cnpj = "12345678000195" };
                        certificates.DialogResult = DialogResult.OK;
                    });
                    Click(dialog, "btnSelecJobCertificate_Click");
                    var save = Field<UltraButton>(dialog, "btnSave");
                    Assert.False(save.Enabled);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Assert.True(save.Enabled);
                    save.PerformClick();
                });
                Add(main);
            }

            Assert.Contains(Reopened("nddjob.dataentry", "entryNfeGrid", "expTORRELIOJob", "entrynfejob"), row => row.Contains(name));
        }
    

        // G9: an entry job's Cold output (CT-e OS, CT-e, NF-e), edited in the job dialog to a Cold connection of another
        // document kind, is refused as adding it is: the job keeps its Cold connection.
        [Theory]
        [InlineData(typeof(JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS.TORRELIOEntryCTeOSJobDialog), "CTeColdConnectionID", "DacteOSMetadata", "DanfeMetadata")]
        [InlineData(typeof(JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.TORRELIOEntryCTeJobDialog), "CTeColdConnectionID", "DacteMetadata", "DanfeMetadata")]
        [InlineData(typeof(JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe.TORRELIOEntryNFeJobDialog), "NFeColdConnectionID", "DanfeMetadata", "DacteMetadata")]
        public void G9_EntryJob_ColdOutputEditedToAnotherDocumentKind_IsRefused(Type dialogType, string coldId, string kind, string otherKind)
        {
            var service = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            Func<string, ColdConnectionVO> cold = metadata =>
            {
                var connection = new ColdConnectionVO { name = Unique("g9cold"), databaseConnection = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled",
                    providerKind = DBProviders.MySql, tablename = "tb_g9cold", webServiceAddress = "", compiled = 1, formid = -1,
                    metadataFile = (string)typeof(JalvaTec.Services.Business.Cold.ColdMetadataConstants).GetField(metadata).GetValue(null) };
                connection.id = service.InsertColdConnection(connection);
                return connection;
            };
            var own = cold(kind);
            var other = cold(otherKind);
            using (OpenScreen("nddjob.dataentry"))
            using (var dialog = (Form)Activator.CreateInstance(dialogType))
            {
                var job = Activator.CreateInstance(dialogType.GetProperty("Job").PropertyType);
                var config = job.GetType().GetProperty("XMLConfig").GetValue(job);
                config.GetType().GetProperty(coldId).SetValue(config, own.id);
                ConsoleScreen.Answering(() =>
                {
                    dialogType.GetProperty("Job").SetValue(dialog, job);
                    Field<Infragistics.Win.UltraWinTree.UltraTree>(dialog, "treeOutputConn").Nodes[0].Selected = true;
                    WhenOpens<ColdSelectionDialog>(selection =>
                    {
                        typeof(ColdSelectionDialog).GetField("_cold", Private).SetValue(selection, other);
                        selection.DialogResult = DialogResult.OK;
                    });
                    Click(dialog, "editButton_Click");
                    Worked();
                });

                Assert.Equal(new[] { own.id }, Field<System.Collections.Generic.Dictionary<string, ColdConnectionVO>>(dialog, "_coldConnectionlist").Values.Select(c => c.id));
            }
        }

        /// <summary>Selects the grid row showing the text given (as the user clicks it) in a dialog's grid.</summary>
        private static void SelectRow(Control owner, string grid, string text)
        {
            Field<Infragistics.Win.UltraWinGrid.UltraGrid>(owner, grid).Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>()
                .First(r => r.Cells.Cast<Infragistics.Win.UltraWinGrid.UltraGridCell>().Any(c => Convert.ToString(c.Value) == text)).Selected = true;
        }

        // G6: a filter output job added in the filter group of the jobs screen, with a file input connection and one
        // output link to a file output connection, is stored; while it has no name its Save stays off.
        [Fact]
        public void G6_FilterJob_AddedThroughTheScreen_IsStored_NamelessCannotBeSaved()
        {
            var name = Unique("g6filter");
            var input = Unique("g6input");
            var output = Unique("g6output");
            var inputService = (JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            inputService.InsertInputConnection(new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = input, inputFilePath = "/tmp/" + input, kind = 0 });
            var outputService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            outputService.InsertFileOutputConnection(new FileOutputConnectionVO { name = output, OutputFilePath = "/tmp/" + output });
            using (var main = OpenScreen("nddjob.dataentry"))
            {
                SelectGroup(Screen(main), "expTORRELIOJob", "filterjob");
                WhenOpens<JalvaTec.Connector.Settings.Controls.Job.TORRELIOFilterJobDialog>(dialog =>
                {
                    WhenOpens<SelectInputConnectionDialog>(selection =>
                    {
                        SelectRow(Field<Control>(selection, "inputConnection"), "inputFileGrid", input);
                        Click(selection, "btnSelect_Click");
                        selection.DialogResult = DialogResult.OK;
                    });
                    Click(dialog, "btnInput_Click");
                    WhenOpens<TORRELIOLinkComponentDialog>(link =>
                    {
                        WhenOpens<SelectOutputConnectionDialog>(selection =>
                        {
                            SelectRow(Field<Control>(selection, "control"), "fileGrid", output);
                            Click(selection, "btnSelect_Click");
                            selection.DialogResult = DialogResult.OK;
                        });
                        Click(link, "btnSelectConnection_Click");
                        Click(link, "btnOk_Click");
                    });
                    Click(dialog, "btnAddOutput_Click");
                    var save = Field<UltraButton>(dialog, "btnSave");
                    Assert.False(save.Enabled);
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Assert.True(save.Enabled);
                    save.PerformClick();
                });
                Add(main);
            }

            Assert.Contains(Reopened("nddjob.dataentry", "filterJobGrid", "expTORRELIOJob", "filterjob"), row => row.Contains(name));
        }

        // G6: in a new MDF-e job's dialog, with an integration library chosen, clearing the integration leaves its Find
        // on, so another integration can be picked.
        [Fact]
        public void G6_MDFeJob_IntegrationCleared_FindStaysOn()
        {
            using (var main = OpenScreen("nddjob.dataentry"))
            {
                SelectGroup(Screen(main), "expTORRELIOJob", "mdfejob");
                WhenOpens<JalvaTec.Connector.Settings.Controls.Job.MDFe.MDFeJobDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtDll").Text = "DefaultIntegration.dll";
                    Field<UltraTextEditor>(dialog, "txtIntegration").Text = "g6 integration";
                    Click(dialog, "btnCleanIntegration_Click");
                    Assert.True(Field<UltraButton>(dialog, "btnFindIntegration").Enabled);
                });
                Add(main);
            }
        }

        // G3: a Cold output connection added in the Cold group of the output connections screen, its database connection
        // made in the connection selection and its metadata one field of a form, configured as a string of size 20, is
        // stored with the form chosen and the field's size, and listed on reopen, its password masked whatever the
        // letter case of its key.
        [Fact]
        public void G3_ColdConnection_WithAFormFieldOfSize20_IsStoredAndListed()
        {
            const string cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;password=backend;SslMode=Disabled";
            var name = Unique("g3cold");
            var forms = (JalvaTec.Services.Business.Form.IFormService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Form);
            var formId = forms.AddForm(new JalvaTec.eForms.VO.Formulary.FormVO { name = Unique("g3form"),
                FormData = "<form><register><attribute>NUMERO</attribute><clientfield>true</clientfield></register></form>" });
            using (var main = OpenScreen("outputconnection.dataentry"))
            {
                SelectGroup(Screen(main), "expOutput", "cold");
                WhenOpens<ColdDialog>(dialog =>
                {
                    Field<UltraTextEditor>(dialog, "txtName").Text = name;
                    Field<UltraTextEditor>(dialog, "txttablename").Text = "tb_" + name;
                    Field<UltraTextEditor>(dialog, "txtWebService").Text = "http://127.0.0.1:8081/ColdWebService.asmx";
                    WhenOpens<SelectConnectionStringDialog>(selection =>
                    {
                        WhenOpens<ConnectionStringDialog>(connection =>
                        {
                            Field<UltraTextEditor>(connection, "txtName").Text = name;
                            Field<ComboBox>(connection, "cmbProvider").SelectedItem = DBProviders.MySql;
                            Field<UltraTextEditor>(connection, "txtConnectionString").Text = cold;
                            Click(connection, "btnOk_Click");
                        });
                        Click(selection, "btnNewConnection_Click");
                        SelectRow(selection, "connectionsGrid", name);
                        Click(selection, "btnSelect_Click");
                    });
                    Click(dialog, "btnSelectConnection_Click");
                    WhenOpens<ColdManagerMetaData>(metadata =>
                    {
                        Field<ComboBox>(metadata, "cbformdata").SelectedValue = (long)formId;
                        Click(metadata, "ultraButton1_Click");
                        var fields = Field<CheckedListBox>(metadata, "lbFields");
                        fields.SetItemChecked(fields.Items.IndexOf("NUMERO"), true);
                        Click(metadata, "btnAddfields_Click");
                        Field<ListBox>(metadata, "lbFieldsSelected").SelectedIndex = 0;
                        WhenOpens<ColdManagerMetaDataField>(field =>
                        {
                            Field<ComboBox>(field, "cbtype").SelectedItem = "STRING";
                            Field<UltraNumericEditor>(field, "txtsize").Value = 20;
                            Field<UltraTextEditor>(field, "txtdescription").Text = "Número";
                            Field<UltraOptionSet>(field, "rbRestrict").CheckedIndex = 0;
                            Saved(Field<UltraButton>(field, "btnSave"));
                        });
                        Click(metadata, "btnConfigurarCampo_Click");
                        Worked();
                        Field<UltraTextEditor>(metadata, "txtcoldmetadataname").Text = name;
                        Field<UltraTextEditor>(metadata, "txtdatabasename").Text = "DOCUMENTO";
                        Field<ComboBox>(metadata, "cbFiedlType").SelectedIndex = 0;
                        Saved(Field<UltraButton>(metadata, "btnSave"));
                    });
                    Click(dialog, "btnGerenciar_Click");
                    Worked();
                    Assert.Equal(formId.ToString(), Convert.ToString(Field<UltraTextEditor>(dialog, "txtformid").Value));
                    Saved(Field<UltraButton>(dialog, "btnSave"));
                });
                Add(main);
            }

            Assert.Contains(Reopened("outputconnection.dataentry", "coldGrid", "expOutput", "cold"), row => row.Contains(name) && row.Contains(cold.Replace("=backend;S", "=*******;S")));
            var service = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            var stored = service.GetColdConnectionList().Single(c => c.name == name);
            Assert.Equal(formId, stored.formid);
            Assert.Contains("size=\"20\"", stored.metadataFile);
        }

        /// <summary>The toolbar's Edit on the row of the screen's grid showing the text given, as the user selects it and presses Edit.</summary>
        private static void Edit(MainForm main, string grid, string text)
        {
            _failure = null;
            Listed(Screen(main), grid);
            SelectRow(Screen(main), grid, text);
            Call(main, "toolStripButton2_Click", null, EventArgs.Empty);
            Worked();
        }

        /// <summary>The job's TBNDDJOB row, its columns joined (but its link's id: each save stores the link anew).</summary>
        private static string JobRow(long id)
        {
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                var row = new MySql.Data.MySqlClient.MySqlCommand("SELECT * FROM TBNDDJOB WHERE ID = " + id, connection).ExecuteReader();
                row.Read();
                return string.Join("|", Enumerable.Range(0, row.FieldCount).Where(i => row.GetName(i) != "NDDLINKCOMPONENTID").Select(i => row.GetName(i) + "=" + row.GetValue(i)));
            }
        }

        // G3, G6, G9: stored rows open filled in their dialogs through the toolbar's Edit: a Cold connection, whose
        // unchanged Save keeps its name, web service, form and metadata; an NF-e, a CT-e and an MDF-e job, whose unchanged
        // Save keeps the job row; an entry CT-e job.
        [Fact]
        public void G3_G6_G9_StoredRows_OpenFilledForEditing_AndUnchangedSavesKeepThem()
        {
            var tag = Unique("edit");
            var outputs = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            var formId = ((JalvaTec.Services.Business.Form.IFormService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Form)).AddForm(new JalvaTec.eForms.VO.Formulary.FormVO { name = tag,
                FormData = "<form><register><attribute>NUMERO</attribute><clientfield>true</clientfield></register></form>" });
            var cold = new ColdConnectionVO { name = tag, databaseConnection = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled",
                providerKind = DBProviders.MySql, tablename = "tb_" + tag, webServiceAddress = "http://127.0.0.1:8081/ColdWebService.asmx", formid = formId,
                // the metadata as the metadata dialog writes it (table name and oid set when the connection is saved)
                metadataFile = JalvaTec.Services.Business.Cold.ColdMetadataConstants.DanfeMetadata.Replace("version=\"1\"", "tablename=\"\" version=\"1\" oid=\"\"") };
            cold.id = outputs.InsertColdConnection(cold);
            using (var main = OpenScreen("outputconnection.dataentry"))
            {
                SelectGroup(Screen(main), "expOutput", "cold");
                WhenOpens<ColdDialog>(dialog =>
                {
                    Assert.Equal(tag, Field<UltraTextEditor>(dialog, "txtName").Text);
                    Saved(Field<UltraButton>(dialog, "btnSave"));
                });
                Edit(main, "coldGrid", tag);
            }
            var stored = outputs.GetColdConnectionList().Single(c => c.id == cold.id);
            Assert.Equal(new object[] { tag, cold.webServiceAddress, formId, "tb_" + tag }, new object[] { stored.name, stored.webServiceAddress, stored.formid, stored.tablename });
            Assert.Contains("tablename=\"tb_" + tag + "\" version=\"1\" oid=\"" + cold.id + "\"", stored.metadataFile);

            var inputs = (JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            JalvaTec.Services.Business.InputConnection.FileInputConnectionVO Input(string name)
            {
                var input = new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = tag + name, inputFilePath = "/tmp/" + tag + name, kind = 0 };
                inputs.InsertInputConnection(input);
                return input;
            }
            const string sefaz = "http://127.0.0.1:8089/";
            var cte = new CteConnectionVO { name = tag + "cte", uf = 35, ambientType = 2, OfflineMsg = "", TagsToRemove = new System.Collections.Generic.List<string>(),
                cteReceipt = sefaz, CabReceipt = "4.00", cteRegress = sefaz, CabRegress = "4.00", cteConsultation = sefaz, CabConsultation = "4.00", cteStatus = sefaz, CabStatus = "4.00",
                cteNullify = sefaz, CabNullify = "4.00", cteReceiptEvents = sefaz, CabReceiptEvents = "4.00" };
            outputs.InsertCteConnection(cte);
            var mdfe = new JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO { name = tag + "mdfe", Uf = 35, AmbientType = 2, OfflineMsg = "",
                MdfeReceipt = sefaz, CabReceipt = "3.00", MdfeRegress = sefaz, CabRegress = "3.00", MdfeConsultation = sefaz, CabConsultation = "3.00", MdfeStatus = sefaz, CabStatus = "3.00",
                MdfeEvent = sefaz, CabEvents = "3.00" };
            outputs.InsertMdfeConnection(mdfe);
            var file = new FileOutputConnectionVO { name = tag + "file", OutputFilePath = "/tmp/" + tag + "out" };
            outputs.InsertFileOutputConnection(file);
            var jobs = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var kinds = new[] { ("nfejob", "nfeJobGrid", (JalvaTec.eForms.VO.Job.TorrelioJobVO)new JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO(), (JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionVO)outputs.GetAllNfeConnection()[0]),
                ("ctejob", "cteJobGrid", new JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO { VersionDll = "2.0" }, cte),
                ("mdfejob", "mdfeJobGrid", new JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO(), mdfe) };
            // the jobs' certificate in the certificate API (the console keeps a job's certificate by its CNPJ)
            var cnpj = ConnectorSettingsMoreTests.Cnpj();
            using (new CertificateApiHost())
            {
                Assert.True(System.Threading.Tasks.Task.Run(() => ((JalvaTec.eForms.Services.Business.Certificates.ICertificatesService)ConnectorServiceFactory.Instance
                    .GetService(ServiceConst.CertificateService)).SaveCertificate(eMonitorSite.Pfx(cnpj, "edit", 60), "edit", cnpj)).Result.Sucesso);
                foreach (var (group, grid, job, output) in kinds)
                {
                    job.jobName = tag + group;
                    job.kind = (int)(group == "nfejob" ? JalvaTec.eForms.VO.Job.TorrelioJobType.NFe : group == "ctejob" ? JalvaTec.eForms.VO.Job.TorrelioJobType.CTe : JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe);
                    job.InputConnection = Input(group);
                    job.CertName = cnpj;
                    job.JobKey = tag.Substring(4) + group.Substring(0, 2);
                    var links = new JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO { OutputConnection = output };
                    links.TORRELIOLinkComponent.Add(new JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO { OutputConnection = file });
                    job.TORRELIOLinkComponent = links;
                    jobs.InsertTorrelioJob(job, false);
                    // saved twice, as the console saves it first (its bounds on the service's defaults), then unchanged
                    var rows = new System.Collections.Generic.List<string>();
                    for (var save = 0; save < 2; save++)
                        using (var main = OpenScreen("nddjob.dataentry"))
                        {
                            SelectGroup(Screen(main), "expTORRELIOJob", group);
                            WhenOpens<Form>(dialog =>
                            {
                                Assert.Equal(job.jobName, Field<UltraTextEditor>(dialog, "txtName").Text);
                                Saved(Field<UltraButton>(dialog, "btnSave"));
                            });
                            Edit(main, grid, job.jobName);
                            rows.Add(JobRow(job.id));
                        }
                    Assert.Equal(rows[0], rows[1]);
                }
            }

            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Entry").Dispose();
            var entry = new JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO { jobName = tag + "entry", InputConnection = Input("entry"), JobKey = tag.Substring(4) + "en" };
            entry.XMLConfig.ConfirmationERPDirectory = "";
            jobs.InsertTorrelioEntryJob(entry);
            using (var main = OpenScreen("nddjob.dataentry"))
            {
                SelectGroup(Screen(main), "expTORRELIOJob", "entryctejob");
                WhenOpens<JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.TORRELIOEntryCTeJobDialog>(dialog =>
                    Assert.Equal(entry.jobName, Field<UltraTextEditor>(dialog, "txtName").Text));
                // a failure to open shows a message box, answered
                ConsoleScreen.Answering(() => Edit(main, "entryCteGrid", entry.jobName));
            }
        }

        /// <summary>The dialog's Save, pressed as the user does once it is on.</summary>
        private static void Saved(UltraButton save)
        {
            Assert.True(save.Enabled, Field<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>(JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.MainForm, "mainStatusBar").Panels[1].Text);
            save.PerformClick();
        }

        // G19: two processed documents of a job of their own are found by the extraction screen's search, checked all and
        // extracted into the folder chosen, one file of each document's content under the job's name.
        [Fact]
        public void G19_DocumentExtraction_TwoProcessedDocuments_FoundCheckedAndExtracted()
        {
            var job = Unique("g19job");
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Unique("g19out"));
            System.IO.Directory.CreateDirectory(folder);
            var id = 190000000 + new Random().Next(9000000) * 10;
            eMonitorSite.Execute($"INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('{job}', 0)");
            var jobId = Convert.ToInt32(eMonitorSite.Scalar($"SELECT ID FROM TBNDDJOB WHERE JOBNAME = '{job}'"));
            for (var n = 1; n <= 2; n++)
                eMonitorSite.Execute("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION)" +
                    $" VALUES ({id + n}, {jobId}, {n}, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 11222333000181, {n}, 2, NOW());" +
                    $"INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, PROCESSFILENAME) VALUES ({id + n}, '<NFe>g19 {n}</NFe>', 'nota-{n}.xml');" +
                    $"INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND, PROCESSDATAID, LOGDOCID, JOBID, REGISTRYPROCESSID) VALUES ({id + n}, 1, NOW(), 99, {id + n}, {id + n}, {jobId}, {id + n})");
            using (var main = OpenScreen("document.extract.dataentry"))
            {
                var screen = Screen(main);
                var tabs = Field<Infragistics.Win.UltraWinTabControl.UltraTabControl>(screen, "tabControl");
                tabs.SelectedTab = tabs.Tabs[1];
                // the job as the job selection dialog leaves it
                screen.GetType().GetField("_selectedJobsOutput", Private).SetValue(screen, new System.Collections.Generic.List<int> { jobId });
                Field<UltraDateTimeEditor>(screen, "cmbDateEndProc").Value = DateTime.Today;
                Field<UltraDateTimeEditor>(screen, "cmbDateStartProc").Value = DateTime.Today.AddDays(-1);
                var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(screen, "processedGrid");
                Click(screen, "btnSearchProc_Click");
                Assert.Equal(2, grid.Rows.Count);

                Click(screen, "btnCheckAllProc_Click");
                Assert.True(Field<ToolStripButton>(screen, "btnExtractProc").Enabled);
                // the folder picked in the folder dialog, then the report answered
                var reports = new System.Collections.Generic.List<string>();
                var folderDialog = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
                using (var answer = new Timer { Interval = 100 })
                {
                    answer.Tick += (s, e) =>
                    {
                        foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                            if (form.GetType().Name == "MessageBoxForm")
                            {
                                reports.Add(Field<string>(form, "msgbox_text"));
                                form.DialogResult = DialogResult.OK;
                            }
                            else if (folderDialog.IsInstanceOfType(form))
                            {
                                var owner = (FolderBrowserDialog)folderDialog.GetField("owner", Private).GetValue(form);
                                owner.SelectedPath = folder;
                                ((Button)typeof(FolderBrowserDialog).GetField("okButton", Private).GetValue(owner)).PerformClick();
                            }
                    };
                    answer.Start();
                    Click(screen, "btnExtractProc_Click");
                }
                Assert.Equal(new[] { "Concluído. 2 arquivo(s) extraído(s)." }, reports);
            }

            var files = System.IO.Directory.GetFiles(System.IO.Path.Combine(folder, job));
            Assert.Equal(new[] { "00000001", "00000002" }, files.Select(f => System.IO.Path.GetFileName(f).Substring(0, 8)).OrderBy(f => f));
            Assert.Equal(new[] { "<NFe>g19 1</NFe>", "<NFe>g19 2</NFe>" }, files.Select(System.IO.File.ReadAllText).OrderBy(t => t));
        }

        // G20: the database maintenance screen, opened through the main window's item handler (as its redirect does) on
        // this database, lists the Cold databases of the compiled Cold connections the database holds; its choices of
        // database and run time enable what they need.
        [Fact]
        public void G20_DbMaintenance_OpenedThroughTheItemHandler_ListsTheColdDatabases()
        {
            var name = Unique("g20cold");
            var service = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            service.InsertColdConnection(new ColdConnectionVO { name = name, databaseConnection = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled",
                providerKind = DBProviders.MySql, tablename = "tb_" + name, webServiceAddress = "", compiled = 1, formid = -1, metadataFile = JalvaTec.Services.Business.Cold.ColdMetadataConstants.DanfeMetadata });
            MainForm main = null;
            ConsoleScreen.Answering(() => main = OpenScreen("index.compare"));
            using (main)
            {
                var screen = (JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenanceControl)Screen(main);
                var databases = Field<Infragistics.Win.UltraWinGrid.UltraCombo>(screen, "cmbDataBase").Rows.Select(r => Convert.ToString(r.GetCellValue("database"))).ToList();
                Assert.Equal("Todas", databases[0]);
                Assert.Contains(name, databases);

                // the run-time choice and each database choice are apart: choosing the processing database disables the
                // Cold combos, choosing Cold enables them, choosing a scheduled run enables its date
                var combos = new[] { "cmbDataBase", "cmbAgDatabase" }.Select(c => Field<Infragistics.Win.UltraWinGrid.UltraCombo>(screen, c)).ToList();
                foreach (var choice in new[] { "rdbProcessamento", "rdbAgProcessmento" })
                    Field<RadioButton>(screen, choice).Checked = true;
                Assert.False(combos.Any(c => c.Enabled));
                foreach (var choice in new[] { "rdbCold", "rdbAgCold", "rdbExecuteOn" })
                    Field<RadioButton>(screen, choice).Checked = true;
                Assert.True(combos.All(c => c.Enabled) && Field<RadioButton>(screen, "rdbCold").Checked && Field<UltraDateTimeEditor>(screen, "cmbDateExecute").Enabled);
            }
        }

        // G20 (correction): the correction commands the maintenance screen runs on a chosen Cold database run there, and
        // the program's own database stays its default one: a default-database call after them still reaches eforms.
        [Fact]
        public void G20_DbMaintenance_CorrectionOnAColdDatabase_LeavesTheDefaultDatabase()
        {
            var service = (JalvaTec.eForms.Services.Business.DbMaintenance.IDbMaintenanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DbMaintenanceService);
            var cold = new JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO { Provider = DBProviders.MySql,
                ConnectionString = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled" };

            service.ExecuteCorrectionCommands(cold, "DO 1");

            var provider = DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                Assert.Equal("eforms", Convert.ToString(DataBaseHelper.ExecuteScalar(connection, null, CommandType.Text, "SELECT DATABASE()", null, 30)));
            }
        }

        // G19: the pendency query's contingency option offers its pending, aborted and rejected documents; with only the
        // aborted ones ticked (a job and a file chosen) the export is on.
        [Fact]
        public void G19_PendencyQuery_ContingencyAbortedOnly_ExportIsOn()
        {
            using (var main = OpenScreen("pendencyquery.dataentry"))
            using (var window = new Form())
            {
                // the screen on a window shown, as the user sees it
                var screen = Screen(main);
                window.Controls.Add(screen);
                window.Show();
                Field<UltraTextEditor>(screen, "txtJobs").Text = "1";
                Field<UltraTextEditor>(screen, "txtPath").Text = System.IO.Path.GetTempFileName();
                foreach (var box in Field<UltraGroupBox>(screen, "gbPendency").Controls.OfType<UltraCheckEditor>())
                    box.Checked = box.Name == "chkContingencyAborted";
                Call(screen, "DoOperation");
                Assert.True(Field<UltraButton>(screen, "btnExport").Enabled);
            }
        }

        // G19: on the Cold file export screen CNPJ fields holding only a ';' (a list of none) are no error: the checks go
        // on to the Cold connection to choose.
        [Fact]
        public void G19_ExportFileCold_CnpjFieldsOfOnlyASemicolon_ChecksGoOn()
        {
            using (var main = OpenScreen("exportFileCold.manager.dataentry"))
            {
                var screen = Screen(main);
                Field<UltraDateTimeEditor>(screen, "cmbDEmiFrom").Value = DateTime.Today;
                Field<UltraDateTimeEditor>(screen, "cmbDEmiTo").Value = DateTime.Today;
                Field<UltraTextEditor>(screen, "txtCnpjEmit").Text = ";";
                Field<UltraTextEditor>(screen, "txtCnpjDest").Text = ";";
                Assert.Equal("Selecione ao menos um conexão com o Cold para efetuar a exportação.", Call(screen, "ValidateFill"));
            }
        }

        // G10: a CT-e formulary without its road or air modal (a modal its dialog's save leaves absent) opens in the
        // dialog with that modal's boxes empty, the load finished and the modal still absent.
        [Theory]
        [InlineData("RoadModal", "txtFractionedBurden")]
        [InlineData("PlaneRoadModal", "txtDangerousPlaneFormulary")]
        public void CTeFormulary_WithoutItsRoadOrAirModal_OpensWithThatModalEmpty(string modal, string box)
        {
            using (var dialog = new JalvaTec.Connector.Settings.Controls.CTeFormulary.CTeFormularyDialog())
            {
                var formulary = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyCTe();
                var property = formulary.GetType().GetProperty(modal);
                property.SetValue(formulary, null);

                dialog.Formulary = formulary;

                Assert.False(Field<bool>(dialog, "setting"));
                Assert.Equal("", Field<Control>(dialog, box).Text);
                Assert.Null(property.GetValue(dialog.Formulary));
            }
        }

        // G4: the Cold selection opens with Select off, so it cannot close with OK before a connection is chosen; once
        // the user chooses a compiled Cold connection, Select gives that connection.
        [Fact]
        public void ColdSelection_OpensWithSelectOff_UntilAConnectionIsChosen()
        {
            var name = Unique("selcold");
            ((IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection)).InsertColdConnection(new ColdConnectionVO { name = name,
                databaseConnection = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled", providerKind = DBProviders.MySql, tablename = "tb_" + name,
                webServiceAddress = "", compiled = 1, formid = -1, metadataFile = JalvaTec.Services.Business.Cold.ColdMetadataConstants.DanfeMetadata });
            using (var selection = new ColdSelectionDialog())
            {
                // the dialog as it opens, no row chosen (the grid stand-in, unlike the control suite's grid, selects its
                // first row once shown)
                Assert.False(Field<UltraButton>(selection, "btnSelect").Enabled);
                Assert.Null(selection.Cold);
                WhenOpens<ColdSelectionDialog>(dialog =>
                {
                    SelectRow(dialog, "coldGrid", name);
                    Field<UltraButton>(dialog, "btnSelect").PerformClick();
                });
                Assert.Equal(DialogResult.OK, selection.ShowDialog());
                Worked();
                Assert.Equal(name, selection.Cold.name);
            }
        }

        // G19: on the synchronizer, output documents chosen after the received events of input documents show their
        // processing result (the output documents' own columns).
        [Fact]
        public void Synchronizer_OutputDocumentsChosenAfterInputEvents_ShowTheirProcessingResult()
        {
            using (var main = OpenScreen("synchronizer.dataentry"))
            using (var window = new Form())
            {
                // the screen on a window shown, as the user sees it
                var screen = Screen(main);
                window.Controls.Add(screen);
                window.Show();
                Field<RadioButton>(screen, "rbInputDocuments").Checked = true;
                Field<ComboBox>(screen, "cmbDocType").SelectedItem = "Eventos Recebidos";
                Field<RadioButton>(screen, "rbOutputDocuments").Checked = true;

                // an output document as its processing leaves it
                Call(screen, "FillOutputDocumentsProcessGrid", new System.Collections.Generic.List<JalvaTec.eForms.Services.Business.Cold.ColdSyncOutputDocumentsVO> {
                    new JalvaTec.eForms.Services.Business.Cold.ColdSyncOutputDocumentsVO { LogDocId = 7, DocumentKey = "35000000000000000000550010000000071000000070",
                        JobType = JalvaTec.eForms.VO.Job.TorrelioJobType.NFe, SyncResult = JalvaTec.Services.Business.Cold.ColdSyncResult.AdjustProcessCreated } });

                Assert.Equal("NFe35000000000000000000550010000000071000000070", Listed(screen, "gridDocuments").Single()[1]);
            }
        }

        /// <summary>A new CT-e 2.0 job, stored, reading a file input and sending to a CT-e connection and to the output given.</summary>
        private static JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO NewCTeJob(string name, JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionVO output)
        {
            var input = new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = name, inputFilePath = "/tmp/" + name, kind = 0 };
            ((JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).InsertInputConnection(input);
            const string sefaz = "http://127.0.0.1:8089/";
            var cte = new CteConnectionVO { name = name, uf = 35, ambientType = 2, OfflineMsg = "", TagsToRemove = new System.Collections.Generic.List<string>(),
                cteReceipt = sefaz, CabReceipt = "4.00", cteRegress = sefaz, CabRegress = "4.00", cteConsultation = sefaz, CabConsultation = "4.00", cteStatus = sefaz, CabStatus = "4.00",
                cteNullify = sefaz, CabNullify = "4.00", cteReceiptEvents = sefaz, CabReceiptEvents = "4.00" };
            ((IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection)).InsertCteConnection(cte);
            var job = new JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO { VersionDll = "2.0", jobName = name, kind = (int)JalvaTec.eForms.VO.Job.TorrelioJobType.CTe,
                InputConnection = input, JobKey = name.Substring(5) };
            var links = new JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO { OutputConnection = cte };
            links.TORRELIOLinkComponent.Add(new JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO { OutputConnection = output });
            job.TORRELIOLinkComponent = links;
            GeneralSettings.Instance.Load();
            ((JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob)).InsertTorrelioJob(job, false);
            return job;
        }

        /// <summary>A new file output connection, stored.</summary>
        private static FileOutputConnectionVO NewFileOutput(string name)
        {
            var output = new FileOutputConnectionVO { name = name, OutputFilePath = "/tmp/" + name + "out" };
            ((IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection)).InsertFileOutputConnection(output);
            return output;
        }

        // G6: a CT-e job of the CT-e jobs screen (its item's data manager and control) that no executor runs is removed by
        // the screen's Remove.
        [Fact]
        public void NewCTeJob_RunByNoExecutor_IsRemovedThroughTheScreen()
        {
            var name = Unique("rmcte");
            NewCTeJob(name, NewFileOutput(name));

            UserControl screen;
            var manager = ConsoleScreen.Open(JalvaTec.Connector.Settings.Controls.TabDataManager.NewTORRELIOJobControl, out screen);
            using (screen)
            {
                Listed(screen, "cteJobGrid");
                SelectRow(screen, "cteJobGrid", name);
                // the question whether to remove it is answered yes
                ConsoleScreen.Answering(manager.RemoveData);
            }

            Assert.Equal(0L, Convert.ToInt64(eMonitorSite.Scalar("SELECT COUNT(*) FROM TBNDDJOB WHERE JOBNAME = '" + name + "'")));
        }

        // An MDF-e job stored with an MDF-e formulary (saved as the MDF-e formularies screen saves it) as its portrait
        // form is found by that formulary's id, the lookup the screen makes on saving the edited formulary with remote
        // printing on.
        [Fact]
        public void MDFeJob_IsFoundByItsPortraitFormularyId()
        {
            var name = Unique("mdfefm");
            GeneralSettings.Instance.Load();
            var formulary = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe { SettingsName = name };
            formulary.Id = ((JalvaTec.Services.Business.Formulary.IFormularyService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Formulary)).AddMDFeFormulary(formulary);
            var input = new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = name, inputFilePath = "/tmp/" + name, kind = 0 };
            ((JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).InsertInputConnection(input);
            const string sefaz = "http://127.0.0.1:8089/";
            var mdfe = new JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO { name = name, Uf = 35, AmbientType = 2, OfflineMsg = "",
                MdfeReceipt = sefaz, CabReceipt = "3.00", MdfeRegress = sefaz, CabRegress = "3.00", MdfeConsultation = sefaz, CabConsultation = "3.00", MdfeStatus = sefaz, CabStatus = "3.00",
                MdfeEvent = sefaz, CabEvents = "3.00" };
            ((IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection)).InsertMdfeConnection(mdfe);
            var job = new JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO { jobName = name, kind = (int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe,
                InputConnection = input, JobKey = name.Substring(6), PortraitFormularyMDFe = formulary };
            var links = new JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO { OutputConnection = mdfe };
            links.TORRELIOLinkComponent.Add(new JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO { OutputConnection = NewFileOutput(name) });
            job.TORRELIOLinkComponent = links;
            var jobs = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            jobs.InsertTorrelioJob(job, false);

            Assert.Equal(new[] { job.id }, jobs.FindTorrelioJobByMdfeFormularyId(formulary.Id).Select(found => found.id));
        }

        // G19: on the synchronizer, a search of output documents for a job whose Cold keeps nullified documents, then a
        // search for another job, looks for the nullified documents of that other job's search only.
        [Fact]
        public void Synchronizer_SearchForAnotherJob_LooksForNoNullifiedDocumentsOfTheJobBefore()
        {
            var name = Unique("synull");
            var cold = new ColdConnectionVO { name = name, databaseConnection = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled",
                providerKind = DBProviders.MySql, tablename = "tb_" + name, webServiceAddress = "", compiled = 1, formid = -1, StoreNullifyDocs = true,
                metadataFile = JalvaTec.Services.Business.Cold.ColdMetadataConstants.DacteMetadata };
            cold.id = ((IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection)).InsertColdConnection(cold);
            var jobs = new[] { NewCTeJob(name + "a", cold), NewCTeJob(name + "b", NewFileOutput(name + "b")) };
            using (var main = OpenScreen("synchronizer.dataentry"))
            {
                var screen = Screen(main);
                foreach (var job in jobs)
                {
                    // the job as the job selection dialog leaves it, then the search (its report answered)
                    screen.GetType().GetField("_selectedJobs", Private).SetValue(screen, new System.Collections.Generic.List<int> { (int)job.id });
                    Call(screen, "DoOperation");
                    ConsoleScreen.Answering(() => Click(screen, "btnSearch_Click"));
                }
                Assert.Empty(Field<JalvaTec.eForms.Services.Business.Cold.ColdSyncFilter>(screen, "_filter").NulllifyJobIdList);
            }
        }
    }
}
