/*
 * Edits the name and path of a file or spool input connection passed in through InputConnection.
 * The type given to the constructor sets the title, whether the browse button shows, and the kind
 * written on OK. The setter must run before OK, since the handler writes into that object. On OK
 * the trimmed fields are stored and the input connection service checks them. A throwing check
 * shows its message as an error and keeps the dialog open. A passing check closes it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Adds or edits a file or spool input connection: its name and the directory (file) or spool
    /// path it reads. The connection is checked by the input connection service before the dialog
    /// closes with OK; the caller saves it.
    /// </summary>
    public class InputConnectionDialog : Form
    {
        /// <summary>
        /// Fixed at construction and written to kind on every OK, replacing whatever kind the
        /// passed object had.
        /// </summary>
        private readonly InputConnectionType _type;
        private InputConnectionVO _inputConnection;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblPath;
        private UltraTextEditor txtPath;
        private UltraButton btnBrowse;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public InputConnectionDialog(InputConnectionType type)
        {
            _type = type;
            InitializeComponent();
            // Only file connections get the folder browser, so spool paths must be typed.
            btnBrowse.Visible = type == InputConnectionType.FileInput;
            // Any type other than SpoolInput gets the file title.
            Text = type == InputConnectionType.SpoolInput ? "Conexão de entrada Spool" : "Conexão de entrada por arquivo";
        }

        public InputConnectionVO InputConnection
        {
            get { return _inputConnection; }
            set
            {
                _inputConnection = value;
                txtName.Text = value.name;
                txtPath.Text = value.inputFilePath;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var folder = new FolderBrowserDialog())
            {
                // The browser opens at the path currently typed.
                folder.SelectedPath = txtPath.Text;
                // Cancelling the browser leaves the typed path unchanged.
                if (folder.ShowDialog(this) == DialogResult.OK)
                    txtPath.Text = folder.SelectedPath;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A null text is stored as an empty string; other text is trimmed.
            _inputConnection.name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            _inputConnection.inputFilePath = txtPath.Text == null ? string.Empty : txtPath.Text.Trim();
            _inputConnection.kind = (int)_type;

            try
            {
                var service = (IInputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.InputConnection);
                service.CheckInputConnection(_inputConnection);
            }
            catch (Exception ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                // Returning before DialogResult is set keeps the dialog open.
                return;
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(80, 12), Size = new Size(300, 21), MaxLength = 50, TabIndex = 0 };
            lblPath = new UltraLabel { Text = "Caminho:", Location = new Point(12, 45), AutoSize = true };
            txtPath = new UltraTextEditor { Name = "txtPath", Location = new Point(80, 42), Size = new Size(300, 21), MaxLength = 255, TabIndex = 1 };
            btnBrowse = new UltraButton { Name = "btnBrowse", Text = "...", Location = new Point(386, 41), Size = new Size(30, 23), TabIndex = 2 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(260, 78), Size = new Size(75, 23), TabIndex = 3 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(341, 78), Size = new Size(75, 23), TabIndex = 4, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += btnBrowse_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblPath, txtPath, btnBrowse, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(430, 113);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
