using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.EEIntegration;
using JalvaTec.Connector.Settings.Controls.General.License;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Helpers of the Connector Settings tool screens: the explorer item's data manager as MainForm gets it, its
    /// control, and the modal dialogs its toolbar actions open, worked from a timer of the dialog's own loop.
    /// </summary>
    internal static class ConsoleScreen
    {
        internal const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static Exception dialogFailure;

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        /// <summary>Runs the action, answering the message boxes it raises (OK/Yes) as the user closes them.</summary>
        internal static void Answering(Action action)
        {
            using (var answer = new Timer { Interval = 100 })
            {
                answer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        box.DialogResult = DialogResult.Yes;
                };
                answer.Start();
                action();
            }
        }

        /// <summary>The explorer item's data manager and its control, as mainExplorer_ItemClick builds them.</summary>
        internal static ITabDataManager Open(string itemKey, out UserControl control)
        {
            var manager = TabDataManager.GetManager(itemKey);
            control = manager.GetControl(OutputConnectionEnum.None, false);
            return manager;
        }

        /// <summary>Runs a toolbar action; the next dialog of type T it opens is worked by the user action, then cancelled if still open.</summary>
        internal static void WithDialog<T>(Action action, Action<T> user) where T : Form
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
            action();
            var failure = dialogFailure;
            dialogFailure = null;
            if (failure != null)
                throw new Exception("In the dialog: " + failure.Message, failure);
        }
    }

    /// <summary>
    /// Connector Settings (066) tool screens through the console's own code: the explorer item's data manager, its
    /// control, the dialog its toolbar opens, then what the services store in MariaDB.
    /// </summary>
    [Collection("eForms")]
    public class ConnectorToolsTests : IClassFixture<MapperDisplay>
    {
        public ConnectorToolsTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
        }

        // G17: the ERP integrations screen lists the stored integrations; a file-based integration with no name keeps
        // Save disabled in its dialog (the service's rule) and nothing is stored.
        [Fact]
        public void G17_ErpIntegrations_ScreenLists_NamelessIntegrationIsRefused()
        {
            var folder = Path.Combine(Path.GetTempPath(), "g17erp" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var service = (IIntegrationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Integration);
            UserControl control;
            var manager = ConsoleScreen.Open(TabDataManager.EEIntegrationControl, out control);
            var listed = ConsoleScreen.Field<System.Data.DataTable>(control, "dtDefault").Rows.Count;
            Assert.Equal(service.GetIntegrations().Count(i => i.Type == IntegrationType.Default), listed);
            var explorer = ConsoleScreen.Field<UltraExplorerBar>(control, "expEEIntegration");
            explorer.SelectedGroup = explorer.Groups["default"];

            ConsoleScreen.WithDialog<IntegrationDefaultDialog>(manager.AddData, dialog =>
            {
                ConsoleScreen.Field<UltraTextEditor>(dialog, "txtRepositoryDefaultIntegration").Text = folder;
                ConsoleScreen.Field<UltraTextEditor>(dialog, "txtName").Text = " ";
                ConsoleScreen.Call(dialog, "DoOperation");
                Assert.False(ConsoleScreen.Field<Control>(dialog, "btnSave").Enabled);
                typeof(IntegrationDefaultDialog).GetField("_confirmFormClosing", ConsoleScreen.Private).SetValue(dialog, false);
            });

            Assert.DoesNotContain(service.GetIntegrations().OfType<DefaultIntegrationVO>(), i => i.FilePath == folder);
            Assert.Equal(listed, ConsoleScreen.Field<System.Data.DataTable>(control, "dtDefault").Rows.Count);
            control.Dispose();
        }

        // G19 Cold validation: for a chosen job with no documents in the period the validator's query (run on MariaDB)
        // finds nothing missing from the Cold; with no job chosen nothing is searched.
        [Fact]
        public void G19_ColdValidation_JobWithoutDocuments_NothingMissing_NoJobSearchesNothing()
        {
            UserControl control;
            ConsoleScreen.Open(TabDataManager.ValidateColdControl, out control);
            var list = ConsoleScreen.Field<ListView>(control, "lstDocuments");
            list.Items.Add("stale");

            ConsoleScreen.Call(control, "btnValidate_Click", control, EventArgs.Empty);
            Assert.Equal(1, list.Items.Count);

            control.GetType().GetField("_selectedJobs", ConsoleScreen.Private).SetValue(control, new System.Collections.Generic.List<int> { 900000 + new Random().Next(99999) });
            ConsoleScreen.Call(control, "btnValidate_Click", control, EventArgs.Empty);
            Assert.Equal(0, list.Items.Count);
            control.Dispose();
        }

        // G19: in the Cold validation's job selection, a job ticked before the filter is changed stays ticked, so OK
        // chooses it together with the job ticked after the change.
        [Fact]
        public void G19_ColdValidation_JobTickedBeforeAFilterChange_IsChosen()
        {
            var tag = "g19sel" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ConnectorServiceFixture.Execute("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('" + tag + "a', 1), ('" + tag + "b', 1)");
            try
            {
                using (var dialog = new JalvaTec.eForms.Connector.Settings.Controls.Tools.SelectJobsDialog(
                    new System.Collections.Generic.List<int>(), JalvaTec.eForms.Services.Business.Statistics.StatisticsDocumentType.Saida))
                {
                    dialog.Show();
                    var grid = ConsoleScreen.Field<Infragistics.Win.UltraWinGrid.UltraGrid>(dialog, "gridJobs");
                    var ids = new System.Collections.Generic.List<int>();
                    foreach (var name in new[] { tag + "a", tag + "b" })
                    {
                        ConsoleScreen.Field<UltraTextEditor>(dialog, "txtFilterRegisters").Text = name;
                        var row = grid.Rows.Single(r => Convert.ToString(r.Cells["JOBNAME"].Value) == name);
                        row.Cells["Select"].Value = true;
                        ids.Add(Convert.ToInt32(row.Cells["JOBID"].Value));
                    }
                    ConsoleScreen.Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                    Assert.Equal(ids, dialog.SelectedJobIds.OrderBy(i => i));
                }
            }
            finally
            {
                ConnectorServiceFixture.Execute("DELETE FROM TBNDDJOB WHERE JOBNAME LIKE '" + tag + "%'");
            }
        }
    }

    /// <summary>
    /// G16: the console's licence view (066 LicenseControl/LicenseDialog over 048), with the licence settings of the
    /// licence tests and their always-refusing server stand-in; no licence is ever made, so every path ends refused.
    /// </summary>
    [Collection("Licence")]
    public class ConnectorLicenceViewTests : IClassFixture<MapperDisplay>
    {
        public ConnectorLicenceViewTests(LicenceFixture fixture)
        {
            LicenceFixture.Clean();
        }

        // G16: the licence screen opens empty (no activated licence); a file that is no licence is refused by the
        // dialog, which stays open, and nothing is stored.
        [Fact]
        public void G16_LicenceView_ShowsNoLicence_FileIsRefused()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "Zno licence at all");
            UserControl control;
            var manager = ConsoleScreen.Open(TabDataManager.LicenseControl, out control);
            Assert.Equal(0, ConsoleScreen.Field<System.Data.DataTable>(control, "dtLicenses").Rows.Count);

            ConsoleScreen.WithDialog<LicenseDialog>(manager.AddData, dialog =>
            {
                ConsoleScreen.Field<UltraTextEditor>(dialog, "txtFile").Text = file;
                ConsoleScreen.Call(dialog, "btnActivate_Click", dialog, EventArgs.Empty);
                Assert.True(dialog.Visible);
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            });

            Assert.Equal(0L, Convert.ToInt64(LicenceFixture.Scalar("SELECT COUNT(*) FROM TBLICENSE")));
            Assert.Equal(0, ConsoleScreen.Field<System.Data.DataTable>(control, "dtLicenses").Rows.Count);
            control.Dispose();
        }
    }
}
