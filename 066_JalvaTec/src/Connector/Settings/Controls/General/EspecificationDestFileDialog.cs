/*
 * Lets the user specify, for one issuer CNPJ of the default integration, a search text, the
 * repository directory and whether output is split by series. The caller passes the integration to
 * the constructor and assigns Especification. OK reduces the CNPJ to its digits and requires a
 * valid CNPJ that is not yet a key in the integration's ListEspecification, plus a non-empty
 * directory. It then writes the values into the object and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Adds or edits where the default ERP integration writes the files of one issuer: the CNPJ,
    /// the search pattern, the repository directory and whether files are split by series. A CNPJ
    /// already specified in the integration is refused.
    /// </summary>
    public class EspecificationDestFileDialog : Form
    {
        /// <summary>
        /// Integration whose ListEspecification keys are used to refuse a repeated CNPJ; it may be
        /// null, in which case that check is skipped.
        /// </summary>
        private readonly DefaultIntegrationVO _default;
        private EspecificationDestFileVO _especification;
        private UltraLabel lblCnpj;
        private UltraTextEditor txtCnpj;
        private UltraLabel lblSearch;
        private UltraTextEditor txtSearch;
        private UltraLabel lblRepositoryPath;
        private UltraTextEditor txtRepositoryPath;
        private UltraButton btnBrowse;
        private CheckBox chkBreakForSerie;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public EspecificationDestFileDialog(DefaultIntegrationVO defaultIntegration)
        {
            _default = defaultIntegration;
            InitializeComponent();
        }

        public EspecificationDestFileVO Especification
        {
            get { return _especification; }
            set
            {
                _especification = value;
                txtCnpj.Text = value.Cnpj;
                txtSearch.Text = value.Search;
                txtRepositoryPath.Text = value.RepositoryPath;
                chkBreakForSerie.Checked = value.BreakForSerie;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var folder = new FolderBrowserDialog())
            {
                // Starts the folder browser at the directory already typed, and replaces the text
                // only when the user confirms.
                folder.SelectedPath = txtRepositoryPath.Text;
                if (folder.ShowDialog(this) == DialogResult.OK)
                    txtRepositoryPath.Text = folder.SelectedPath;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Strips every non-digit, so a formatted entry such as 12.345.678/0001-90 becomes
            // 12345678000190 before the validity and duplicate checks; the box's 18-character
            // limit fits the 14 digits plus the punctuation.
            string cnpj = Regex.Replace(txtCnpj.Text ?? string.Empty, "[^0-9]", string.Empty);
            if (string.IsNullOrEmpty(cnpj) || !AbstractTransformToXml.IsCnpj(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Informe um CNPJ válido.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            // Keys are compared against the digits-only form, so they must be stored the same way
            // for a repeat to be caught.
            if (_default != null && _default.ListEspecification != null && _default.ListEspecification.ContainsKey(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Já existe uma especificação para este CNPJ.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtRepositoryPath.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o diretório de destino.", MessageEnum.Error);
                txtRepositoryPath.Focus();
                return;
            }

            // The digits-only CNPJ is stored, not the text as typed; the search text is kept
            // untrimmed and may be empty.
            _especification.Cnpj = cnpj;
            _especification.Search = txtSearch.Text;
            _especification.RepositoryPath = txtRepositoryPath.Text.Trim();
            _especification.BreakForSerie = chkBreakForSerie.Checked;

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblCnpj = new UltraLabel { Text = "CNPJ:", Location = new Point(12, 15), AutoSize = true };
            txtCnpj = new UltraTextEditor { Name = "txtCnpj", Location = new Point(110, 12), Size = new Size(160, 21), MaxLength = 18, TabIndex = 0 };
            lblSearch = new UltraLabel { Text = "Pesquisa:", Location = new Point(12, 45), AutoSize = true };
            txtSearch = new UltraTextEditor { Name = "txtSearch", Location = new Point(110, 42), Size = new Size(300, 21), TabIndex = 1 };
            lblRepositoryPath = new UltraLabel { Text = "Diretório:", Location = new Point(12, 75), AutoSize = true };
            txtRepositoryPath = new UltraTextEditor { Name = "txtRepositoryPath", Location = new Point(110, 72), Size = new Size(264, 21), TabIndex = 2 };
            btnBrowse = new UltraButton { Name = "btnBrowse", Text = "...", Location = new Point(380, 71), Size = new Size(30, 23), TabIndex = 3 };
            chkBreakForSerie = new CheckBox { Name = "chkBreakForSerie", Text = "Separar por série", Location = new Point(110, 102), AutoSize = true, TabIndex = 4 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(254, 135), Size = new Size(75, 23), TabIndex = 5 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(335, 135), Size = new Size(75, 23), TabIndex = 6, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += btnBrowse_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblCnpj, txtCnpj, lblSearch, txtSearch, lblRepositoryPath, txtRepositoryPath, btnBrowse, chkBreakForSerie, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(424, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Especificação do arquivo de destino";
        }
    }
}
