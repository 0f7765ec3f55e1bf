/*
 * Mirrors the given FileOutputConnectionVO in a name box and a directory box. On Save both values
 * are written back into that object before the output connection service checks it, so the object
 * holds the edits even when the check fails. A BusinessException is shown and keeps the dialog
 * open; otherwise an empty message is shown and the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Adds or edits a file output connection: its name and the directory the documents are
    /// written to. Checked by the output connection service before the dialog closes with OK; the
    /// caller saves it.
    /// </summary>
    public class FileOutputDialog : Form
    {
        /// <summary>
        /// Must be set through OutputConnection before the dialog is used, because Save writes into
        /// this same object.
        /// </summary>
        private FileOutputConnectionVO _outputConnection;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblPath;
        private UltraTextEditor txtPath;
        private UltraButton btnBrowse;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public FileOutputDialog()
        {
            InitializeComponent();
        }

        public FileOutputConnectionVO OutputConnection
        {
            get { return _outputConnection; }
            set
            {
                _outputConnection = value;
                txtName.Text = value.name;
                txtPath.Text = value.OutputFilePath;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var folder = new FolderBrowserDialog())
            {
                // The browser opens at the directory already typed, so browsing continues from it.
                folder.SelectedPath = txtPath.Text;
                if (folder.ShowDialog(this) == DialogResult.OK)
                    txtPath.Text = folder.SelectedPath;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            _outputConnection.name = txtName.Text;
            _outputConnection.OutputFilePath = txtPath.Text;

            try
            {
                var service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
                // The check runs after the object has already been updated. A failure leaves the
                // new name and path in it while the dialog stays open.
                service.CheckFileOutputConnection(_outputConnection);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(90, 12), Size = new Size(300, 21), TabIndex = 0 };
            lblPath = new UltraLabel { Text = "Diretório:", Location = new Point(12, 45), AutoSize = true };
            txtPath = new UltraTextEditor { Name = "txtPath", Location = new Point(90, 42), Size = new Size(264, 21), TabIndex = 1 };
            btnBrowse = new UltraButton { Name = "btnBrowse", Text = "...", Location = new Point(360, 41), Size = new Size(30, 23), TabIndex = 2 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(234, 78), Size = new Size(75, 23), TabIndex = 3 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(315, 78), Size = new Size(75, 23), TabIndex = 4, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += btnBrowse_Click;
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblPath, txtPath, btnBrowse, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(404, 113);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Conexão de saída por arquivo";
        }
    }
}
