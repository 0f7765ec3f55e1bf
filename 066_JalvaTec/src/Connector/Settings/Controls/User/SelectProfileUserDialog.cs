/*
 * Modal single-select picker that loads all user components through IUserService.FindAll and lists
 * only those whose KIND is Profile, tagging each item with its ID. Selecionar or a double-click
 * reloads the chosen ID in full with FindUser. The tag -1 marks the optional Nenhum row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;

namespace JalvaTec.Connector.Settings.Controls.User
{
    /// <summary>
    /// Lists the user profiles to pick one. With allowNone an entry "Nenhum" clears the profile
    /// (Profile null). Profile holds the profile chosen when the dialog closes with OK.
    /// </summary>
    public class SelectProfileUserDialog : Form
    {
        private readonly IUserService _service;
        private ListView lvProfiles;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public SelectProfileUserDialog(bool allowNone)
        {
            InitializeComponent();
            // The service comes from the shared ConnectorMain factory, so ConnectorMain.Instance
            // must exist before this dialog is constructed.
            _service = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);
            // btnSelect_Click maps any negative Tag to a null Profile, and ContainsProfiles skips
            // -1.
            if (allowNone)
                lvProfiles.Items.Add(new ListViewItem("Nenhum") { Tag = -1 });
            DataSet all = _service.FindAll();
            // Only the first table is read, and KIND and ID go through Convert.ToInt32, so those
            // columns must hold numeric values.
            foreach (DataRow row in all.Tables[0].Rows)
            {
                if (Convert.ToInt32(row["KIND"]) == (int)UserComponentKindEnum.Profile)
                    lvProfiles.Items.Add(new ListViewItem(row["NAME"].ToString()) { Tag = Convert.ToInt32(row["ID"]) });
            }
        }

        public UserProfileVO Profile { get; private set; }

        /// <summary>Whether any profile stands to be chosen (the "Nenhum" row aside).</summary>
        public bool ContainsProfiles
        {
            // Returns false when the list is empty or holds only Nenhum. For example, allowNone
            // with no profile rows gives false.
            get { foreach (ListViewItem item in lvProfiles.Items) if ((int)item.Tag != -1) return true; return false; }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (lvProfiles.SelectedItems.Count == 0)
            {
                ConnectorMain.Instance.ShowMessage("Nenhum perfil selecionado.", MessageEnum.Error);
                return;
            }

            // MultiSelect is off, so the first selected item is the only one. Double-clicks share
            // this handler and its empty-selection check.
            int id = (int)lvProfiles.SelectedItems[0].Tag;
            // A real ID is reloaded and cast to UserProfileVO, while Nenhum yields null.
            Profile = id < 0 ? null : (UserProfileVO)_service.FindUser(id);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lvProfiles = new ListView { Name = "lvProfiles", Location = new Point(12, 12), Size = new Size(360, 260), View = View.List, MultiSelect = false, HideSelection = false, TabIndex = 0 };
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(297, 285), Size = new Size(75, 23), TabIndex = 2 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(216, 285), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };
            btnSelect.Click += btnSelect_Click;
            lvProfiles.DoubleClick += btnSelect_Click;

            Controls.AddRange(new Control[] { lvProfiles, btnSelect, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(384, 320);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Perfil";
        }
    }
}
