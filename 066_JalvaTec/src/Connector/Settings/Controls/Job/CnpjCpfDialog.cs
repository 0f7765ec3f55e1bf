/*
 * Reads one CNPJ or CPF, keeps only its digits and checks it by length: 14 digits must pass
 * IsCnpj, and anything else must be 11 digits that pass IsCpf. The value is rejected if it already
 * appears in either list, unless it equals the value being edited. When it passes, the edited
 * value is removed from both lists and the new one is appended to the list that matches its
 * length. The caller's lists are changed directly.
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

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Adds a CNPJ or CPF to a job's lists, or replaces the one being edited (the third argument,
    /// also set through CnpjCpf). The lists passed in are changed in place and handed back as
    /// lstCnpjs and lstCpfs: 14 digits go to the CNPJs, 11 to the CPFs.
    /// </summary>
    public class CnpjCpfDialog : Form
    {
        public List<string> lstCnpjs;
        public List<string> lstCpfs;
        private readonly string _editing;
        private UltraLabel lblCnpjCpf;
        private UltraTextEditor txtCnpjCpf;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public CnpjCpfDialog(List<string> cnpjs, List<string> cpfs, string editing)
        {
            // A null argument is replaced by a new list that the caller does not hold, so callers
            // read the result back from these fields.
            lstCnpjs = cnpjs ?? new List<string>();
            lstCpfs = cpfs ?? new List<string>();
            _editing = editing;
            InitializeComponent();
        }

        public string CnpjCpf
        {
            // Dots, slashes, dashes and spaces are stripped. MaxLength 18 leaves room for a fully
            // punctuated CNPJ, which has 14 digits and 4 separators.
            get { return Regex.Replace(txtCnpjCpf.Text ?? string.Empty, "[^0-9]", string.Empty); }
            set { txtCnpjCpf.Text = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string value = CnpjCpf;
            if (string.IsNullOrEmpty(value))
            {
                ConnectorMain.Instance.ShowMessage("Informe o CNPJ ou CPF.", MessageEnum.Error);
                txtCnpjCpf.Focus();
                return;
            }

            bool isCnpj = value.Length == 14;
            // For example, 12 digits is not 14, so it takes the CPF branch and fails the length
            // check.
            if (isCnpj ? !AbstractTransformToXml.IsCnpj(value) : (value.Length != 11 || !AbstractTransformToXml.IsCpf(value)))
            {
                ConnectorMain.Instance.ShowMessage("CNPJ / CPF inválido.", MessageEnum.Error);
                txtCnpjCpf.Focus();
                return;
            }

            // Saving an edit with the value unchanged skips the duplicate check, so it passes.
            if (value != _editing && (lstCnpjs.Contains(value) || lstCpfs.Contains(value)))
            {
                ConnectorMain.Instance.ShowMessage("Este CNPJ / CPF já foi adicionado.", MessageEnum.Error);
                txtCnpjCpf.Focus();
                return;
            }

            // The old value is removed from both lists, so changing a CPF into a CNPJ moves the
            // entry to the other list.
            if (_editing != null)
            {
                lstCnpjs.Remove(_editing);
                lstCpfs.Remove(_editing);
            }

            if (isCnpj)
                lstCnpjs.Add(value);
            else
                lstCpfs.Add(value);

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblCnpjCpf = new UltraLabel { Text = "CNPJ / CPF:", Location = new Point(12, 15), AutoSize = true };
            txtCnpjCpf = new UltraTextEditor { Name = "txtCnpjCpf", Location = new Point(85, 12), Size = new Size(160, 21), MaxLength = 18, TabIndex = 0 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(89, 48), Size = new Size(75, 23), TabIndex = 1 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(170, 48), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblCnpjCpf, txtCnpjCpf, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(259, 83);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CNPJ / CPF";
        }
    }
}
