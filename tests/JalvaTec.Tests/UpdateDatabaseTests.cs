using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        // T2: on Informix (its driver's stand-in hands on to MariaDB) the screen applies the script picked from the
        // version's list to the database its connection string names, reports a script MariaDB refuses as a failed
        // one, and exports the version node's scripts.
        [Fact]
        public void AppliesAnInformixScriptReportsARefusedOneAndExportsTheVersion()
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

                Assert.Equal(new[] { "Tem certeza que deseja executar os comandos selecionados?", "Comandos executados com sucesso." },
                    Execute(form, "CREATE TABLE TBCLEARABLEFIELDS"));
                Assert.Equal(1, ToolsDatabase.Scalar("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = '" + Scratch + "' AND TABLE_NAME = 'TBCLEARABLEFIELDS'"));
                Assert.StartsWith("Erro ao executar o comando:CREATE TABLE TBCACHEUPDATES", Execute(form, "CREATE TABLE TBCACHEUPDATES").Last());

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
