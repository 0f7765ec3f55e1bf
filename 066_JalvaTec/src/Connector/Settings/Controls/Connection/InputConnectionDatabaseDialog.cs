/*
 * Collects a database input connection's name, provider, connection string and table into the
 * object given through InputConnection, then has the input connection service check it. The setter
 * must run before OK is clicked, because the OK handler writes into that object and the field
 * starts out null. If the check throws, its message is shown as an error and the dialog stays
 * open. Otherwise an empty information message is shown and the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Adds or edits a database input connection: its name, the database provider, the connection
    /// string and the table the documents are read from. Checked by the input connection service
    /// before the dialog closes with OK; the caller saves it.
    /// </summary>
    public class InputConnectionDatabaseDialog : Form
    {
        private DataBaseInputConnectionVO _inputConnection;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblProvider;
        private ComboBox cmbProvider;
        private UltraLabel lblConnectionString;
        private UltraTextEditor txtConnectionString;
        private UltraLabel lblTableName;
        private UltraTextEditor txtTableName;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public InputConnectionDatabaseDialog()
        {
            InitializeComponent();
        }

        public InputConnectionVO InputConnection
        {
            get { return _inputConnection; }
            set
            {
                // The cast throws InvalidCastException for any connection that is not a
                // DataBaseInputConnectionVO.
                _inputConnection = (DataBaseInputConnectionVO)value;
                txtName.Text = value.name;
                // A stored provider outside DBProviders is not selected, so the combo keeps its
                // previous selection, or none on a fresh dialog.
                if (Enum.IsDefined(typeof(DBProviders), _inputConnection.DataBaseProvider))
                    cmbProvider.SelectedItem = _inputConnection.DataBaseProvider;
                txtConnectionString.Text = _inputConnection.ConnectionString;
                txtTableName.Text = _inputConnection.TableName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A null text becomes an empty string; other text is trimmed of surrounding spaces.
            _inputConnection.name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            // With nothing selected the provider is stored as (DBProviders)(-1) rather than as any
            // listed member.
            _inputConnection.DataBaseProvider = cmbProvider.SelectedItem == null ? (DBProviders)(-1) : (DBProviders)cmbProvider.SelectedItem;
            _inputConnection.ConnectionString = txtConnectionString.Text == null ? string.Empty : txtConnectionString.Text.Trim();
            _inputConnection.TableName = txtTableName.Text == null ? string.Empty : txtTableName.Text.Trim();
            // The kind is overwritten every time, whatever value the passed object carried.
            _inputConnection.kind = (int)InputConnectionType.DataBaseInput;

            try
            {
                // The service is fetched from the shared factory on each click.
                var service = (IInputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.InputConnection);
                service.CheckInputConnection(_inputConnection);
            }
            catch (Exception ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                // Returning here skips setting DialogResult, so the dialog stays open for
                // correction.
                return;
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(120, 12), Size = new Size(300, 21), MaxLength = 50, TabIndex = 0 };
            lblProvider = new UltraLabel { Text = "SGBD:", Location = new Point(12, 45), AutoSize = true };
            cmbProvider = new ComboBox { Name = "cmbProvider", Location = new Point(120, 42), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 1 };
            foreach (DBProviders provider in Enum.GetValues(typeof(DBProviders)))
                cmbProvider.Items.Add(provider);
            lblConnectionString = new UltraLabel { Text = "String de conexão:", Location = new Point(12, 75), AutoSize = true };
            txtConnectionString = new UltraTextEditor { Name = "txtConnectionString", Location = new Point(120, 72), Size = new Size(300, 21), TabIndex = 2 };
            lblTableName = new UltraLabel { Text = "Tabela:", Location = new Point(12, 105), AutoSize = true };
            txtTableName = new UltraTextEditor { Name = "txtTableName", Location = new Point(120, 102), Size = new Size(200, 21), MaxLength = 30, TabIndex = 3 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(264, 138), Size = new Size(75, 23), TabIndex = 4 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(345, 138), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblProvider, cmbProvider, lblConnectionString, txtConnectionString, lblTableName, txtTableName, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(434, 173);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Conexão de entrada por banco de dados";
        }
    }
}
