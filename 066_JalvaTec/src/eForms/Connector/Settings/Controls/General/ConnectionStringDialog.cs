/*
 * A modal form that collects a connection name, a DBProviders value, a connection string and free
 * extra text, and exposes the result through Connection after OK. The provider drop-down is filled
 * with every DBProviders member. Validation runs in order: name present, name not taken,
 * connection string present. Any failure shows an error and keeps the dialog open before
 * Connection is set. With the save flag on, the new connection is appended to the stored
 * connection list, which is written back before closing. A storage error also keeps the dialog
 * open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    /// <summary>
    /// Registers a named database connection (provider, connection string, extra information).
    /// The names already registered (lowercase) refuse a repeat. With saveConnection the
    /// connection is also stored at once in the settings' connection list; otherwise the caller
    /// saves the list with its settings.
    /// </summary>
    public class ConnectionStringDialog : Form
    {
        private readonly bool _saveConnection;
        private readonly List<string> _savedNames;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblProvider;
        private ComboBox cmbProvider;
        private UltraLabel lblConnectionString;
        private UltraTextEditor txtConnectionString;
        private UltraLabel lblExtraInformation;
        private UltraTextEditor txtExtraInformation;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public ConnectionStringDialog(bool saveConnection, List<string> savedNames)
        {
            _saveConnection = saveConnection;
            // A null list becomes empty, so Contains is always callable and every non-empty name
            // passes the uniqueness test.
            _savedNames = savedNames ?? new List<string>();
            InitializeComponent();
        }

        /// <summary>
        /// Stays null until all checks pass. It is assigned before the optional save, so it already
        /// holds a value if the save then fails and the dialog stays open.
        /// </summary>
        public DataBaseConnectionVO Connection { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome da conexão.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // Only the typed name is lowercased before the lookup, so "ERP" and "Erp" both match
            // an entry "erp"; list entries are compared exactly as given.
            if (_savedNames.Contains(name.ToLower()))
            {
                ConnectorMain.Instance.ShowMessage("Já existe uma conexão com este nome.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // Whitespace-only input counts as empty here; the string is stored trimmed.
            if (string.IsNullOrWhiteSpace(txtConnectionString.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe a string de conexão.", MessageEnum.Error);
                txtConnectionString.Focus();
                return;
            }

            // The name keeps its original case, and the extra information is stored untrimmed. The
            // cast is safe because the combo holds only DBProviders values, is a DropDownList and
            // starts at index 0, so an item is always selected.
            Connection = new DataBaseConnectionVO
            {
                Name = name,
                Provider = (DBProviders)cmbProvider.SelectedItem,
                ConnectionString = txtConnectionString.Text.Trim(),
                ExtraInformation = txtExtraInformation.Text
            };

            if (_saveConnection)
            {
                try
                {
                    var service = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
                    // When nothing is stored yet, a new ConfigDataBaseConnectionsVO is used, so
                    // the first connection starts the list.
                    var config = service.GetConfig<ConfigDataBaseConnectionsVO>(ParametersType.ParametersConnectionString) ?? new ConfigDataBaseConnectionsVO();
                    config.Connections.Add(Connection);
                    // The whole list is read, extended and written back as one settings value.
                    service.UpdateConfig(ParametersType.ParametersConnectionString, config);
                }
                catch (Exception ex)
                {
                    // Returning here leaves the dialog open with Connection already set.
                    ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                    return;
                }
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(130, 12), Size = new Size(350, 21), TabIndex = 0 };
            lblProvider = new UltraLabel { Text = "SGBD:", Location = new Point(12, 45), AutoSize = true };
            cmbProvider = new ComboBox { Name = "cmbProvider", Location = new Point(130, 42), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 1 };
            foreach (DBProviders provider in Enum.GetValues(typeof(DBProviders)))
                cmbProvider.Items.Add(provider);
            cmbProvider.SelectedIndex = 0;
            lblConnectionString = new UltraLabel { Text = "String de conexão:", Location = new Point(12, 75), AutoSize = true };
            txtConnectionString = new UltraTextEditor { Name = "txtConnectionString", Location = new Point(130, 72), Size = new Size(350, 21), TabIndex = 2 };
            lblExtraInformation = new UltraLabel { Text = "Informação extra:", Location = new Point(12, 105), AutoSize = true };
            txtExtraInformation = new UltraTextEditor { Name = "txtExtraInformation", Location = new Point(130, 102), Size = new Size(350, 21), TabIndex = 3 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(324, 138), Size = new Size(75, 23), TabIndex = 4 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(405, 138), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblProvider, cmbProvider, lblConnectionString, txtConnectionString, lblExtraInformation, txtExtraInformation, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(494, 173);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Conexão com banco de dados";
        }
    }
}
