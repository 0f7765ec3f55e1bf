/*
 * Builds a small fixed-layout form in code: the browse button only fills the path box, and the
 * activate handler reads that path, passes the file's text to the shared license manager and
 * reports each resulting status through the connector's message area.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.License.VO.Enum;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.General.License
{
    /// <summary>
    /// Registers a license: the license file is loaded through the license component and then
    /// activated with the license server. The dialog closes with OK only when the license is
    /// active; any other outcome is shown and the dialog stays open.
    /// </summary>
    public class LicenseDialog : Form
    {
        private UltraLabel lblFile;
        private UltraTextEditor txtFile;
        private UltraButton btnBrowse;
        private UltraButton btnActivate;
        private UltraButton btnClose;

        public LicenseDialog()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var fileDialog = new OpenFileDialog())
            {
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = fileDialog.FileName;
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // A blank path, or one naming no existing file, stops here before anything is read, so
            // the license manager is not called.
            if (string.IsNullOrWhiteSpace(txtFile.Text) || !File.Exists(txtFile.Text))
            {
                ConnectorMain.Instance.ShowMessage("Selecione o arquivo da licença.", MessageEnum.Error);
                txtFile.Focus();
                return;
            }

            ActivateLicenseStatusEnum status = global::JalvaTec.License.SupportComponent.Manager.LicenseManager.Instance.Load(File.ReadAllText(txtFile.Text));
            // ActivateLicense runs only after a successful load; any other load status is passed
            // unchanged to the check below.
            if (status == ActivateLicenseStatusEnum.LicenseLoad)
                status = global::JalvaTec.License.SupportComponent.Manager.LicenseManager.Instance.ActivateLicense();

            if (status != ActivateLicenseStatusEnum.LicenseActivate)
            {
                ConnectorMain.Instance.ShowMessage(status.GetDescription(), MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage(status.GetDescription(), MessageEnum.Information);
            // Setting DialogResult tells the caller activation succeeded, while the Close button
            // or Escape returns Cancel through CancelButton.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblFile = new UltraLabel { Text = "Licença:", Location = new Point(12, 15), AutoSize = true };
            txtFile = new UltraTextEditor { Name = "txtFile", Location = new Point(80, 12), Size = new Size(280, 21), TabIndex = 0 };
            btnBrowse = new UltraButton { Name = "btnBrowse", Text = "...", Location = new Point(366, 11), Size = new Size(30, 23), TabIndex = 1 };
            btnActivate = new UltraButton { Name = "btnActivate", Text = "Ativar", Location = new Point(240, 48), Size = new Size(75, 23), TabIndex = 2 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(321, 48), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += btnBrowse_Click;
            btnActivate.Click += btnActivate_Click;

            Controls.AddRange(new Control[] { lblFile, txtFile, btnBrowse, btnActivate, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(410, 83);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Registrar licença";
        }
    }
}
