/*
 * Shows a modal list of end users from the user service, leaving out the ids passed in, and hands
 * back the ones picked. The constructor builds the controls, sets single or multiple selection,
 * then fills the list, with each item keeping its user id in Tag. The Select button and a
 * double-click share one handler that rebuilds EndUserVO objects from id and name, then closes
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;

namespace JalvaTec.Connector.Settings.Controls.User
{
    /// <summary>
    /// Lists the end users (not groups or profiles) other than the ids passed in, to pick one or,
    /// with multiSelection, several. Users holds the users chosen when the dialog closes with OK.
    /// </summary>
    public class SelectUserDialog : Form
    {
        private readonly List<int> _excludedIds;
        private ListView lvUsers;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public SelectUserDialog(List<int> excludedIds, bool multiSelection)
        {
            // A null exclusion list is treated as empty, so every user is listed.
            _excludedIds = excludedIds ?? new List<int>();
            InitializeComponent();
            // Must follow InitializeComponent, which creates lvUsers.
            lvUsers.MultiSelect = multiSelection;
            LoadUsers();
        }

        public List<EndUserVO> Users { get; private set; }

        private void LoadUsers()
        {
            var service = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);
            DataSet users = service.FindAllEndUsers();
            foreach (DataRow row in users.Tables[0].Rows)
            {
                int id = Convert.ToInt32(row["ID"]);
                if (_excludedIds.Contains(id))
                    continue;
                lvUsers.Items.Add(new ListViewItem(row["NAME"].ToString()) { Tag = id });
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (lvUsers.SelectedItems.Count == 0)
            {
                ConnectorMain.Instance.ShowMessage("Nenhum usuário selecionado.", MessageEnum.Error);
                return;
            }

            // Users stays null until a non-empty selection reaches here, so a cancelled dialog
            // leaves it null.
            Users = new List<EndUserVO>();
            foreach (ListViewItem item in lvUsers.SelectedItems)
                Users.Add(new EndUserVO { ID = (int)item.Tag, Name = item.Text });

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lvUsers = new ListView { Name = "lvUsers", Location = new Point(12, 12), Size = new Size(360, 260), View = View.List, HideSelection = false, TabIndex = 0 };
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(297, 285), Size = new Size(75, 23), TabIndex = 2 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(216, 285), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };
            btnSelect.Click += btnSelect_Click;
            lvUsers.DoubleClick += btnSelect_Click;

            Controls.AddRange(new Control[] { lvUsers, btnSelect, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(384, 320);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Usuários";
        }
    }
}
