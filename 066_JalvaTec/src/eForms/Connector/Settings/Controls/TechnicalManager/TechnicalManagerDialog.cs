/*
 * Collects a technical manager's fields and the companies linked to it, and hands both back to the
 * caller through the two read-only properties. The constructor fills the controls from the passed
 * object only when editing, then lists the companies. Add and Remove change the company list
 * directly, and the list box is rebuilt after each change. OK checks the CNPJ, contact, e-mail and
 * phone in that order and copies the fields into the object only when every check passes, so a
 * rejected or cancelled dialog leaves the object's fields as they were.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Connector.Settings.Controls.Enterprise;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.TechnicalManager;

namespace JalvaTec.eForms.Connector.Settings.Controls.TechnicalManager
{
    /// <summary>
    /// Adds or edits a technical manager (state, document kind, CNPJ, contact, CSRT) and the
    /// companies it answers for. TechnicalManager and Enterprises hold the result when the dialog
    /// closes with OK; the caller saves them.
    /// </summary>
    public class TechnicalManagerDialog : Form
    {
        private readonly TechnicalManagerVO _technicalManager;
        private readonly List<EnterpriseVO> _enterprises;
        private UltraLabel lblUf;
        private NumericUpDown numUf;
        private UltraLabel lblJobType;
        private ComboBox cmbJobType;
        private UltraLabel lblCnpj;
        private UltraTextEditor txtCnpj;
        private UltraLabel lblContact;
        private UltraTextEditor txtContact;
        private UltraLabel lblEmail;
        private UltraTextEditor txtEmail;
        private UltraLabel lblPhone;
        private UltraTextEditor txtPhone;
        private UltraLabel lblIdCSRT;
        private UltraTextEditor txtIdCSRT;
        private UltraLabel lblCSRT;
        private UltraTextEditor txtCSRT;
        private CheckBox chkDefault;
        private CheckBox chkControlledByIssuer;
        private ListBox lstEnterprises;
        private UltraButton btnAddEnterprise;
        private UltraButton btnRemoveEnterprise;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public TechnicalManagerDialog() : this(new TechnicalManagerVO(), new List<EnterpriseVO>(), false)
        {
        }

        public TechnicalManagerDialog(TechnicalManagerVO technicalManager, List<EnterpriseVO> enterprises, bool editing)
        {
            InitializeComponent();
            // The instance passed in is kept and written by btnOk_Click, so the caller's object
            // receives the edited values.
            _technicalManager = technicalManager;
            // A null list becomes an empty one; otherwise the caller's own list is edited in place
            // by Add and Remove.
            _enterprises = enterprises ?? new List<EnterpriseVO>();
            if (editing)
            {
                // NumericUpDown rejects a Value outside Minimum..Maximum (0..99) by throwing, so
                // the stored code is clamped first: 135 becomes 99 and -1 becomes 0.
                numUf.Value = Math.Max(numUf.Minimum, Math.Min(numUf.Maximum, technicalManager.Uf));
                // An undefined stored number leaves the first job type, chosen in
                // InitializeComponent, selected.
                if (Enum.IsDefined(typeof(TorrelioJobType), technicalManager.JobType))
                    cmbJobType.SelectedItem = (TorrelioJobType)technicalManager.JobType;
                txtCnpj.Text = technicalManager.Cnpj;
                txtContact.Text = technicalManager.Contact;
                txtEmail.Text = technicalManager.Email;
                txtPhone.Text = technicalManager.Phone;
                txtIdCSRT.Text = technicalManager.IdCSRT;
                txtCSRT.Text = technicalManager.CSRT;
                chkDefault.Checked = technicalManager.IsDefault;
                chkControlledByIssuer.Checked = technicalManager.EnableControlledByIssuer;
            }
            RefreshEnterprises();
        }

        /// <summary>
        /// Returns the same object that was passed to the constructor, not a copy.
        /// </summary>
        public TechnicalManagerVO TechnicalManager
        {
            get { return _technicalManager; }
        }

        public List<EnterpriseVO> Enterprises
        {
            get { return _enterprises; }
        }

        /// <summary>
        /// Rows are added in list order, so a list box index equals the index in _enterprises,
        /// which btnRemoveEnterprise_Click relies on.
        /// </summary>
        private void RefreshEnterprises()
        {
            lstEnterprises.Items.Clear();
            foreach (var enterprise in _enterprises)
                lstEnterprises.Items.Add(enterprise.Name + " - " + enterprise.CNPJ);
        }

        private void btnAddEnterprise_Click(object sender, EventArgs e)
        {
            var dialog = new EnterpriseSelectDialog(_enterprises, _technicalManager);
            // A company is added only when the dialog returns OK with a company whose Id is above
            // zero.
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Enterprise != null && dialog.Enterprise.Id > 0)
            {
                _enterprises.Add(dialog.Enterprise);
                RefreshEnterprises();
            }
        }

        private void btnRemoveEnterprise_Click(object sender, EventArgs e)
        {
            if (lstEnterprises.SelectedIndex < 0)
            {
                ConnectorMain.Instance.ShowMessage("Nenhuma empresa selecionada.", MessageEnum.Error);
                return;
            }

            _enterprises.RemoveAt(lstEnterprises.SelectedIndex);
            RefreshEnterprises();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The CNPJ is reduced to digits before it is checked and stored: "12.345.678/0001-90"
            // becomes "12345678000190".
            string cnpj = Regex.Replace(txtCnpj.Text ?? string.Empty, "[^0-9]", string.Empty);
            if (string.IsNullOrEmpty(cnpj) || !AbstractTransformToXml.IsCnpj(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Informe um CNPJ válido.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtContact.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o contato.", MessageEnum.Error);
                txtContact.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtEmail.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o e-mail.", MessageEnum.Error);
                txtEmail.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtPhone.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o telefone.", MessageEnum.Error);
                txtPhone.Focus();
                return;
            }

            // This point is reached only after all four checks pass, so the object is never partly
            // updated.
            _technicalManager.Uf = (int)numUf.Value;
            _technicalManager.JobType = (int)(TorrelioJobType)cmbJobType.SelectedItem;
            _technicalManager.Cnpj = cnpj;
            _technicalManager.Contact = txtContact.Text.Trim();
            _technicalManager.Email = txtEmail.Text.Trim();
            // The phone is stored as digits only: "(11) 9999-0000" becomes "1199990000". Contact
            // and e-mail are trimmed, while both CSRT fields are stored as typed.
            _technicalManager.Phone = Regex.Replace(txtPhone.Text, "[^0-9]", string.Empty);
            _technicalManager.IdCSRT = txtIdCSRT.Text;
            _technicalManager.CSRT = txtCSRT.Text;
            _technicalManager.IsDefault = chkDefault.Checked;
            _technicalManager.EnableControlledByIssuer = chkControlledByIssuer.Checked;

            // Clears the message bar, which may still show an error from an earlier failed check.
            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Each row sits 30 pixels below the previous one, and the final y sets the client height.
        /// OK has no DialogResult of its own, so it closes only through btnOk_Click after
        /// validation. Cancel and Esc close with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            int y = 12;
            lblUf = new UltraLabel { Text = "UF (código):", Location = new Point(12, y + 3), AutoSize = true };
            numUf = new NumericUpDown { Name = "numUf", Location = new Point(130, y), Size = new Size(60, 21), Minimum = 0, Maximum = 99, TabIndex = 0 };
            y += 30;
            lblJobType = new UltraLabel { Text = "Documento:", Location = new Point(12, y + 3), AutoSize = true };
            cmbJobType = new ComboBox { Name = "cmbJobType", Location = new Point(130, y), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 1 };
            foreach (TorrelioJobType type in Enum.GetValues(typeof(TorrelioJobType)))
                cmbJobType.Items.Add(type);
            cmbJobType.SelectedIndex = 0;
            y += 30;
            lblCnpj = new UltraLabel { Text = "CNPJ:", Location = new Point(12, y + 3), AutoSize = true };
            txtCnpj = new UltraTextEditor { Name = "txtCnpj", Location = new Point(130, y), Size = new Size(200, 21), MaxLength = 18, TabIndex = 2 };
            y += 30;
            lblContact = new UltraLabel { Text = "Contato:", Location = new Point(12, y + 3), AutoSize = true };
            txtContact = new UltraTextEditor { Name = "txtContact", Location = new Point(130, y), Size = new Size(200, 21), MaxLength = 60, TabIndex = 3 };
            y += 30;
            lblEmail = new UltraLabel { Text = "E-mail:", Location = new Point(12, y + 3), AutoSize = true };
            txtEmail = new UltraTextEditor { Name = "txtEmail", Location = new Point(130, y), Size = new Size(200, 21), MaxLength = 60, TabIndex = 4 };
            y += 30;
            lblPhone = new UltraLabel { Text = "Telefone:", Location = new Point(12, y + 3), AutoSize = true };
            txtPhone = new UltraTextEditor { Name = "txtPhone", Location = new Point(130, y), Size = new Size(200, 21), MaxLength = 14, TabIndex = 5 };
            y += 30;
            lblIdCSRT = new UltraLabel { Text = "Id CSRT:", Location = new Point(12, y + 3), AutoSize = true };
            txtIdCSRT = new UltraTextEditor { Name = "txtIdCSRT", Location = new Point(130, y), Size = new Size(60, 21), MaxLength = 3, TabIndex = 6 };
            y += 30;
            lblCSRT = new UltraLabel { Text = "CSRT:", Location = new Point(12, y + 3), AutoSize = true };
            txtCSRT = new UltraTextEditor { Name = "txtCSRT", Location = new Point(130, y), Size = new Size(200, 21), MaxLength = 36, TabIndex = 7 };
            y += 30;
            chkDefault = new CheckBox { Name = "chkDefault", Text = "Padrão", Location = new Point(130, y), AutoSize = true, TabIndex = 8 };
            chkControlledByIssuer = new CheckBox { Name = "chkControlledByIssuer", Text = "Controlado pelo emitente", Location = new Point(210, y), AutoSize = true, TabIndex = 9 };
            y += 30;
            lstEnterprises = new ListBox { Name = "lstEnterprises", Location = new Point(12, y), Size = new Size(318, 80), TabIndex = 10 };
            y += 85;
            btnAddEnterprise = new UltraButton { Name = "btnAddEnterprise", Text = "Adicionar empresa", Location = new Point(12, y), Size = new Size(120, 23), TabIndex = 11 };
            btnRemoveEnterprise = new UltraButton { Name = "btnRemoveEnterprise", Text = "Remover empresa", Location = new Point(138, y), Size = new Size(120, 23), TabIndex = 12 };
            y += 35;
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(174, y), Size = new Size(75, 23), TabIndex = 13 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(255, y), Size = new Size(75, 23), TabIndex = 14, DialogResult = DialogResult.Cancel };
            btnAddEnterprise.Click += btnAddEnterprise_Click;
            btnRemoveEnterprise.Click += btnRemoveEnterprise_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblUf, numUf, lblJobType, cmbJobType, lblCnpj, txtCnpj, lblContact, txtContact, lblEmail, txtEmail, lblPhone, txtPhone, lblIdCSRT, txtIdCSRT, lblCSRT, txtCSRT, chkDefault, chkControlledByIssuer, lstEnterprises, btnAddEnterprise, btnRemoveEnterprise, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(344, y + 35);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Responsável técnico";
        }
    }
}
