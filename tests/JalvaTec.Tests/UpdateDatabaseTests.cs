using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalvaTec.eForms.UpdateDatabase.gui;
using Xunit;
using static JalvaTec.Tests.ConsoleScreen;

namespace JalvaTec.Tests
{
    [Collection("Tools database")]
    public class UpdateDatabaseTests : IClassFixture<MapperDisplay>
    {
        private const string Scratch = "updatedatabase_test";

        public UpdateDatabaseTests(ToolsDatabase db)
        {
            db.Reset();
        }

        /// <summary>Runs a screen action while a timer of its loop answers its dialogs: message boxes Yes (their texts kept), the save dialog with the file given.</summary>
        private static List<string> Answering(Action action, string saveAs = null)
        {
            var texts = new List<string>();
            var dialogForm = typeof(CommonDialog).GetNestedType("DialogForm", Private);
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                        if (box.GetType().Name == "MessageBoxForm")
                        {
                            texts.Add(Field<string>(box, "msgbox_text"));
                            box.DialogResult = DialogResult.Yes;
                        }
                        else if (dialogForm.IsInstanceOfType(box))
                        {
                            var dialog = dialogForm.GetField("owner", Private).GetValue(box);
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = saveAs;
                            ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
                        }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        private static List<string> Execute(UpdateDatabaseForm form, string script)
        {
            var grid = Field<DataGridView>(form, "dgvScripts");
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().First(r => ((string)r.Cells[0].Value).StartsWith(script)).Selected = true;
            return Answering(() => Call(form, "btnExecute_Click", null, EventArgs.Empty));
        }

        // T2: on Informix (its driver's stand-in hands on to MariaDB, taking Informix's column types) the screen applies
        // each script of the version's list, picked one at a time, to the fresh database its connection string names:
        // the version's tables and their seed rows are made, and the screen reports the four Informix-only scripts
        // (lock modes, systables, stored procedures) MariaDB refuses. It exports the version node's scripts.
        [Fact]
        public void AppliesTheVersionsInformixScriptsReportsTheRefusedOnesAndExportsTheVersion()
        {
            ToolsDatabase.Execute("DROP DATABASE IF EXISTS " + Scratch + "; CREATE DATABASE " + Scratch);
            var export = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sql");
            var form = new UpdateDatabaseForm(ToolsDatabase.ConnectionString.Replace(ToolsDatabase.Name, Scratch));
            try
            {
                form.Show();
                Field<ComboBox>(form, "cmbDatabase").SelectedIndex = 2;
                var versions = Field<TreeView>(form, "treeVersions");
                versions.SelectedNode = versions.Nodes.Cast<TreeNode>().Single(n => n.Text == "4850");
                var scripts = Field<DataGridView>(form, "dgvScripts").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();

                var refused = scripts.Where(script => Execute(form, script).Last() != "Comandos executados com sucesso.").Select(script => script.Substring(0, 30)).ToList();
                Assert.Equal(new[] { "alter table TBAUTOMATE modify ", "update systables set locklevel", "CREATE PROCEDURE ADDPROCESS ( ", "CREATE PROCEDURE ADDPROCESSDAT" }, refused);
                var tables = scripts.SelectMany(s => Regex.Matches(s, @"CREATE TABLE (\w+)").Cast<Match>()).Select(m => "'" + m.Groups[1].Value + "'").ToList();
                Assert.Equal(95, tables.Count);
                Assert.Equal(tables.Count, ToolsDatabase.Scalar("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = '" + Scratch + "' AND TABLE_NAME IN (" + string.Join(",", tables) + ")"));
                // The seed rows: the admin user, two instances, 27 technical managers and 44 SEFAZ connections with their NF-e URLs.
                Assert.Equal(118, ToolsDatabase.Scalar("SELECT (SELECT COUNT(*) FROM " + Scratch + ".TBUSER) + (SELECT COUNT(*) FROM " + Scratch + ".TBINSTANCE) + (SELECT COUNT(*) FROM " + Scratch
                    + ".TBTECHNICALMANAGERS) + (SELECT COUNT(*) FROM " + Scratch + ".TBCONNECTION) + (SELECT COUNT(*) FROM " + Scratch + ".TBNFECONNECTION)"));

                Assert.Empty(Answering(() => Call(form, "button1_Click", null, EventArgs.Empty), export));
                Assert.StartsWith("------------------- VERSÃO 4850 | PATH 0 ------------------", File.ReadAllText(export));
            }
            finally
            {
                form.Dispose();
                File.Delete(export);
                ToolsDatabase.Execute("DROP DATABASE IF EXISTS " + Scratch);
            }
        }
    }
}
