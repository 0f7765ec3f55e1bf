/*
 * Asks for a single CNPJ and checks it against a list of CNPJs already registered before closing
 * with OK. Formatting characters are dropped whenever Cnpj is read, so callers always receive
 * digits only.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Adds or edits one CNPJ of an entry job's list. The list passed in holds the CNPJs already
    /// registered; Cnpj, set before showing, is the one being edited and comes back with the digits
    /// typed when the dialog closes with OK.
    /// </summary>
    public class CnpjDialog : Form
    {
        private readonly List<string> _cnpjs;
        /// <summary>
        /// Holds the value given to the Cnpj setter, so that when editing, keeping the same CNPJ is
        /// not refused as a duplicate; it stays null when adding.
        /// </summary>
        private string _originalCnpj;
        private UltraLabel lblCnpj;
        private UltraTextEditor txtCnpj;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public CnpjDialog(List<string> cnpjs)
        {
            _cnpjs = cnpjs ?? new List<string>();
            InitializeComponent();
        }

        public string Cnpj
        {
            // The digits are extracted on every read, so the value reflects whatever is typed at
            // that moment.
            get { return Regex.Replace(txtCnpj.Text ?? string.Empty, "[^0-9]", string.Empty); }
            set
            {
                _originalCnpj = value;
                txtCnpj.Text = value;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string cnpj = Cnpj;
            // An empty result also covers text made only of punctuation, such as "./-".
            if (string.IsNullOrEmpty(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Informe o CNPJ.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            if (!AbstractTransformToXml.IsCnpj(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("CNPJ inválido.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            // A CNPJ counts as a duplicate only if it differs from the one being edited and is
            // already in the list.
            if (cnpj != _originalCnpj && _cnpjs.Contains(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Este CNPJ já foi adicionado.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblCnpj = new UltraLabel { Text = "CNPJ:", Location = new Point(12, 15), AutoSize = true };
            txtCnpj = new UltraTextEditor { Name = "txtCnpj", Location = new Point(60, 12), Size = new Size(160, 21), MaxLength = 18, TabIndex = 0 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(64, 48), Size = new Size(75, 23), TabIndex = 1 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(145, 48), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblCnpj, txtCnpj, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(234, 83);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CNPJ";
        }
    }
}
