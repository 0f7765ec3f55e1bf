/*
 * Edits the DF-e consultation settings of one CNPJ through a modal form. The caller must assign
 * DFeConfig before showing the dialog, because the setter loads every control and btnOk_Click
 * writes back into that same object. On OK the digits of the CNPJ are validated, a CNPJ already
 * paired with the chosen document kind is refused when adding, and a certificate is required. Only
 * after all checks pass are the fields copied, so a cancelled or refused dialog leaves the object
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls.General.Certificates;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Adds (isNew) or edits a CNPJ consulted by a DF-e instance: CNPJ, state, document kind,
    /// certificate, how the consultation starts (NSU or date) and its options. A CNPJ already
    /// configured for the same document kind is refused when adding.
    /// </summary>
    public class AddCNPJDFeInstanceDialog : Form
    {
        /// <summary>
        /// Existing configurations, used only for the duplicate check when adding; a null list
        /// becomes empty, so the check finds nothing.
        /// </summary>
        private readonly List<DFeConfigVO> _configs;
        private readonly bool _isNew;
        private DFeConfigVO _dfeConfig;
        private UltraLabel lblCnpj;
        private UltraTextEditor txtCnpj;
        private UltraLabel lblUF;
        private NumericUpDown numUF;
        private UltraLabel lblDocumentKind;
        private ComboBox cmbDocumentKind;
        private UltraLabel lblCertificate;
        private UltraTextEditor txtCertificate;
        private UltraButton btnCertificate;
        private UltraLabel lblConsultKind;
        private ComboBox cmbConsultKind;
        private UltraLabel lblNSU;
        private NumericUpDown numNSU;
        private UltraLabel lblStartDate;
        private DateTimePicker dtStartDate;
        private CheckBox chkIntegrateManifestation;
        private CheckBox chkAdvanceConsult;
        private CheckBox chkStoreReturns;
        private CheckBox chkActive;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public AddCNPJDFeInstanceDialog(List<DFeConfigVO> configs, bool isNew)
        {
            _configs = configs ?? new List<DFeConfigVO>();
            _isNew = isNew;
            InitializeComponent();
            // In edit mode the CNPJ and document kind are locked, which is why the duplicate check
            // runs only for new entries.
            txtCnpj.ReadOnly = !isNew;
            cmbDocumentKind.Enabled = isNew;
        }

        public DFeConfigVO DFeConfig
        {
            get { return _dfeConfig; }
            set
            {
                _dfeConfig = value;
                txtCnpj.Text = value.Cnpj;
                // Clamps the stored value into the control's 0 to 99 range, since NumericUpDown
                // throws on an out-of-range Value; a stored 135 shows as 99.
                numUF.Value = Math.Max(numUF.Minimum, Math.Min(numUF.Maximum, value.UF));
                cmbDocumentKind.SelectedItem = value.DocumentKind;
                txtCertificate.Text = value.Certificate;
                cmbConsultKind.SelectedItem = value.ConsultKind;
                // The same clamping against 0 to 999999999999999 for the NSU.
                numNSU.Value = Math.Max(numNSU.Minimum, Math.Min(numNSU.Maximum, value.NSU));
                // Dates at or before the picker's MinDate, such as a default DateTime, would make
                // the assignment throw, so the picker keeps its current date instead.
                if (value.StartConsultDate > dtStartDate.MinDate)
                    dtStartDate.Value = value.StartConsultDate;
                chkIntegrateManifestation.Checked = value.IntegrateManifestationResult;
                chkAdvanceConsult.Checked = value.AdvanceConsult;
                chkStoreReturns.Checked = value.StoreReturns;
                // A new entry always starts checked as active; an edited one shows its stored
                // flag.
                chkActive.Checked = _isNew || value.Active;
            }
        }

        private void btnCertificate_Click(object sender, EventArgs e)
        {
            var dialog = new CertificatesSelectDialog();
            // The name is copied only when a certificate was actually chosen, so cancelling keeps
            // the previous text.
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Certificate != null)
                txtCertificate.Text = dialog.Certificate.Nome;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only digits are kept, so "12.345.678/0001-90" is checked and saved as
            // "12345678000190".
            string cnpj = Regex.Replace(txtCnpj.Text ?? string.Empty, "[^0-9]", string.Empty);
            if (string.IsNullOrEmpty(cnpj) || !AbstractTransformToXml.IsCnpj(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Informe um CNPJ válido.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            var kind = (DFeDocumentKindEnum)cmbDocumentKind.SelectedItem;
            // The duplicate key is CNPJ plus document kind, so the same CNPJ may be configured
            // once per kind.
            if (_isNew && _configs.Exists(x => x.Cnpj == cnpj && x.DocumentKind == kind))
            {
                ConnectorMain.Instance.ShowMessage("Este CNPJ já está configurado para este tipo de documento.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtCertificate.Text))
            {
                ConnectorMain.Instance.ShowMessage("Selecione o certificado.", MessageEnum.Error);
                btnCertificate.Focus();
                return;
            }

            // The values are written into the object passed to DFeConfig, so the caller sees them
            // through its own reference.
            _dfeConfig.Cnpj = cnpj;
            _dfeConfig.UF = (int)numUF.Value;
            _dfeConfig.DocumentKind = kind;
            _dfeConfig.Certificate = txtCertificate.Text;
            _dfeConfig.ConsultKind = (DFeConsultKindEnum)cmbConsultKind.SelectedItem;
            _dfeConfig.NSU = (long)numNSU.Value;
            _dfeConfig.StartConsultDate = dtStartDate.Value;
            _dfeConfig.IntegrateManifestationResult = chkIntegrateManifestation.Checked;
            _dfeConfig.AdvanceConsult = chkAdvanceConsult.Checked;
            _dfeConfig.StoreReturns = chkStoreReturns.Checked;
            _dfeConfig.Active = chkActive.Checked;

            // Clears any error message left by an earlier failed attempt.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds the layout by hand, each row 30 pixels below the last. Both combo boxes list
        /// every enum value with the first one preselected, and DropDownList stops the user from
        /// clearing them, so the casts in btnOk_Click always find an item.
        /// </summary>
        private void InitializeComponent()
        {
            int y = 12;
            lblCnpj = new UltraLabel { Text = "CNPJ:", Location = new Point(12, y + 3), AutoSize = true };
            txtCnpj = new UltraTextEditor { Name = "txtCnpj", Location = new Point(140, y), Size = new Size(160, 21), MaxLength = 18, TabIndex = 0 };
            y += 30;
            lblUF = new UltraLabel { Text = "UF (código):", Location = new Point(12, y + 3), AutoSize = true };
            numUF = new NumericUpDown { Name = "numUF", Location = new Point(140, y), Size = new Size(60, 21), Maximum = 99, TabIndex = 1 };
            y += 30;
            lblDocumentKind = new UltraLabel { Text = "Documento:", Location = new Point(12, y + 3), AutoSize = true };
            cmbDocumentKind = new ComboBox { Name = "cmbDocumentKind", Location = new Point(140, y), Size = new Size(160, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 2 };
            foreach (DFeDocumentKindEnum kind in Enum.GetValues(typeof(DFeDocumentKindEnum)))
                cmbDocumentKind.Items.Add(kind);
            cmbDocumentKind.SelectedIndex = 0;
            y += 30;
            lblCertificate = new UltraLabel { Text = "Certificado:", Location = new Point(12, y + 3), AutoSize = true };
            txtCertificate = new UltraTextEditor { Name = "txtCertificate", Location = new Point(140, y), Size = new Size(224, 21), ReadOnly = true, TabIndex = 3 };
            btnCertificate = new UltraButton { Name = "btnCertificate", Text = "...", Location = new Point(370, y - 1), Size = new Size(30, 23), TabIndex = 4 };
            y += 30;
            lblConsultKind = new UltraLabel { Text = "Início da consulta:", Location = new Point(12, y + 3), AutoSize = true };
            cmbConsultKind = new ComboBox { Name = "cmbConsultKind", Location = new Point(140, y), Size = new Size(160, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 5 };
            foreach (DFeConsultKindEnum kind in Enum.GetValues(typeof(DFeConsultKindEnum)))
                cmbConsultKind.Items.Add(kind);
            cmbConsultKind.SelectedIndex = 0;
            y += 30;
            lblNSU = new UltraLabel { Text = "NSU:", Location = new Point(12, y + 3), AutoSize = true };
            numNSU = new NumericUpDown { Name = "numNSU", Location = new Point(140, y), Size = new Size(160, 21), Maximum = 999999999999999, TabIndex = 6 };
            y += 30;
            lblStartDate = new UltraLabel { Text = "Data inicial:", Location = new Point(12, y + 3), AutoSize = true };
            dtStartDate = new DateTimePicker { Name = "dtStartDate", Location = new Point(140, y), Size = new Size(160, 21), Format = DateTimePickerFormat.Short, TabIndex = 7 };
            y += 30;
            chkIntegrateManifestation = new CheckBox { Name = "chkIntegrateManifestation", Text = "Integrar resultado da manifestação", Location = new Point(140, y), AutoSize = true, TabIndex = 8 };
            y += 25;
            chkAdvanceConsult = new CheckBox { Name = "chkAdvanceConsult", Text = "Consulta avançada", Location = new Point(140, y), AutoSize = true, TabIndex = 9 };
            y += 25;
            chkStoreReturns = new CheckBox { Name = "chkStoreReturns", Text = "Armazenar retornos", Location = new Point(140, y), AutoSize = true, TabIndex = 10 };
            y += 25;
            chkActive = new CheckBox { Name = "chkActive", Text = "Ativo", Location = new Point(140, y), AutoSize = true, TabIndex = 11 };
            y += 35;
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(244, y), Size = new Size(75, 23), TabIndex = 12 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(325, y), Size = new Size(75, 23), TabIndex = 13, DialogResult = DialogResult.Cancel };
            btnCertificate.Click += btnCertificate_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblCnpj, txtCnpj, lblUF, numUF, lblDocumentKind, cmbDocumentKind, lblCertificate, txtCertificate, btnCertificate, lblConsultKind, cmbConsultKind, lblNSU, numNSU, lblStartDate, dtStartDate, chkIntegrateManifestation, chkAdvanceConsult, chkStoreReturns, chkActive, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(414, y + 35);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CNPJ da instância DF-e";
        }
    }
}
