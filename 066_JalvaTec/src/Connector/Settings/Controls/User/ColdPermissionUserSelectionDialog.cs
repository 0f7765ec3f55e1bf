/*
 * Modal multi-select picker over a caller-supplied list. Each row carries its ColdPermissionDTO in
 * Tag, so a selection maps straight back to the objects passed in. The caller checks for
 * DialogResult OK and then reads UsersSelecteds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.Cold;

namespace JalvaTec.Connector.Settings.Controls.User
{
    /// <summary>
    /// Lists the users and groups that may still get a Cold permission (the eligible entries passed
    /// in) to pick one or several. UsersSelecteds holds the entries chosen when the dialog closes
    /// with OK.
    /// </summary>
    public class ColdPermissionUserSelectionDialog : Form
    {
        private readonly List<ColdPermissionDTO> _elegibleUsers;
        private ListView lvUsers;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public ColdPermissionUserSelectionDialog(List<ColdPermissionDTO> elegibleUsers)
        {
            // A null list is treated as empty, which gives an empty picker instead of an
            // exception.
            _elegibleUsers = elegibleUsers ?? new List<ColdPermissionDTO>();
            InitializeComponent();
            foreach (var user in _elegibleUsers)
                lvUsers.Items.Add(new ListViewItem((user.IsGroup ? "[Grupo] " : string.Empty) + user.UserName) { Tag = user });
        }

        /// <summary>
        /// Stays null until Selecionar succeeds, and each successful click builds a new list.
        /// </summary>
        public List<ColdPermissionDTO> UsersSelecteds { get; private set; }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // With nothing selected, an error is shown and the dialog stays open.
            if (lvUsers.SelectedItems.Count == 0)
            {
                ConnectorMain.Instance.ShowMessage("Nenhum usuário selecionado.", MessageEnum.Error);
                return;
            }

            UsersSelecteds = new List<ColdPermissionDTO>();
            foreach (ListViewItem item in lvUsers.SelectedItems)
                UsersSelecteds.Add((ColdPermissionDTO)item.Tag);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Fechar closes through its DialogResult Cancel, and Esc does the same through
        /// CancelButton, without setting UsersSelecteds.
        /// </summary>
        private void InitializeComponent()
        {
            lvUsers = new ListView { Name = "lvUsers", Location = new Point(12, 12), Size = new Size(360, 260), View = View.List, MultiSelect = true, HideSelection = false, TabIndex = 0 };
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(297, 285), Size = new Size(75, 23), TabIndex = 2 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(216, 285), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };
            btnSelect.Click += btnSelect_Click;

            Controls.AddRange(new Control[] { lvUsers, btnSelect, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(384, 320);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Usuários e Grupos";
        }
    }
}
