/*
 * Edits a WayConnectionVO that the caller supplies through WayConnection before showing the
 * dialog. The setter fills the fields, and Save validates them, writes them back into that same
 * object and closes with OK. Table names are editable and checked only when insert is true. When
 * editing, they are shown read-only and never written. The polling days are kept on the object as
 * a string, and the numeric box converts them both ways.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Adds (insert true) or edits a Way output connection: its name, the master and child tables
    /// it writes (set only when it is added) and the days eMonitor keeps polling it. The caller
    /// saves it when the dialog closes with OK.
    /// </summary>
    public class WayDialog : Form
    {
        private readonly bool _insert;
        private WayConnectionVO _wayConnection;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblMasterTable;
        private UltraTextEditor txtMasterTable;
        private UltraLabel lblChildTable;
        private UltraTextEditor txtChildTable;
        private UltraLabel lblPoolerDays;
        private NumericUpDown numPoolerDays;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public WayDialog(bool insert)
        {
            // The ReadOnly flags are set after InitializeComponent, because the editors do not
            // exist before it runs.
            _insert = insert;
            InitializeComponent();
            txtMasterTable.ReadOnly = !insert;
            txtChildTable.ReadOnly = !insert;
        }

        /// <summary>
        /// Must be set before Save is clicked, because btnSave_Click writes into _wayConnection.
        /// The setter reads value's members, so null throws.
        /// </summary>
        public WayConnectionVO WayConnection
        {
            get { return _wayConnection; }
            set
            {
                _wayConnection = value;
                txtName.Text = value.name;
                txtMasterTable.Text = value.MasterTableName;
                txtChildTable.Text = value.ChildTableName;
                int days;
                // The parsed value is clamped to the box range, so "400" shows 365 and "-3" shows
                // 0. Text that does not parse leaves the box at its current value.
                if (int.TryParse(value.eMonitorPoolerDays, out days))
                    numPoolerDays.Value = Math.Max(numPoolerDays.Minimum, Math.Min(numPoolerDays.Maximum, days));
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Trimming makes a name of spaces count as blank. The trimmed name is the one saved.
            string name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Nome da conexão Way não pode estar em branco", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            if (_insert)
            {
                // The whitespace check runs first, so Trim is never called on null. Only the first
                // failing field is reported.
                if (string.IsNullOrWhiteSpace(txtMasterTable.Text) || !uUtil.ValidateDatabaseTableName(txtMasterTable.Text.Trim()))
                {
                    ConnectorMain.Instance.ShowMessage("O nome da tabela mestre está inválido. Não pode iniciar com número nem conter caracteres especiais e espaços", MessageEnum.Error);
                    txtMasterTable.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtChildTable.Text) || !uUtil.ValidateDatabaseTableName(txtChildTable.Text.Trim()))
                {
                    ConnectorMain.Instance.ShowMessage("O nome da tabela filha está inválido. Não pode iniciar com número nem conter caracteres especiais e espaços", MessageEnum.Error);
                    txtChildTable.Focus();
                    return;
                }

                // Tables are written only on insert.
                _wayConnection.MasterTableName = txtMasterTable.Text.Trim();
                _wayConnection.ChildTableName = txtChildTable.Text.Trim();
            }

            // These writes happen only after every check has passed, so a rejected save leaves the
            // object unchanged.
            _wayConnection.name = name;
            // A box value of 30 is stored as "30".
            _wayConnection.eMonitorPoolerDays = ((int)numPoolerDays.Value).ToString();

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// There is no AcceptButton, so Enter does not save. The name is limited to 50 characters,
        /// the table names to 30, and the days to 0 through 365.
        /// </summary>
        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(140, 12), Size = new Size(250, 21), MaxLength = 50, TabIndex = 0 };
            lblMasterTable = new UltraLabel { Text = "Tabela mestre:", Location = new Point(12, 45), AutoSize = true };
            txtMasterTable = new UltraTextEditor { Name = "txtMasterTable", Location = new Point(140, 42), Size = new Size(250, 21), MaxLength = 30, TabIndex = 1 };
            lblChildTable = new UltraLabel { Text = "Tabela filha:", Location = new Point(12, 75), AutoSize = true };
            txtChildTable = new UltraTextEditor { Name = "txtChildTable", Location = new Point(140, 72), Size = new Size(250, 21), MaxLength = 30, TabIndex = 2 };
            lblPoolerDays = new UltraLabel { Text = "Dias de consulta (eMonitor):", Location = new Point(12, 105), AutoSize = true };
            numPoolerDays = new NumericUpDown { Name = "numPoolerDays", Location = new Point(180, 102), Size = new Size(60, 21), Maximum = 365, TabIndex = 3 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(234, 138), Size = new Size(75, 23), TabIndex = 4 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(315, 138), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblMasterTable, txtMasterTable, lblChildTable, txtChildTable, lblPoolerDays, numPoolerDays, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(404, 173);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Conexão Way";
        }
    }
}
