/*
 * Edits an AuthenticationVO passed in through the property: the setter copies its fields into the
 * controls, and OK validates the inputs and writes them back into that same object before closing
 * with DialogResult.OK. Cancel writes nothing back, so the caller's object changes only once OK
 * passes validation. The property must be set before OK is pressed, since the handler writes into
 * the stored object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Authentication;

namespace JalvaTec.eForms.Connector.Settings.Controls.User
{
    /// <summary>
    /// Adds or edits an authentication source (G12): its name, kind, the Active Directory domain the
    /// sign-in checks users against (MainForm's ValidateAD) and the authentication URL.
    /// </summary>
    public class AuthenticationDialog : Form
    {
        private AuthenticationVO _authentication;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblKind;
        private ComboBox cmbKind;
        private UltraLabel lblDomain;
        private UltraTextEditor txtDomain;
        private UltraLabel lblUrl;
        private UltraTextEditor txtUrl;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public AuthenticationDialog()
        {
            InitializeComponent();
        }

        public AuthenticationVO AuthenticationVO
        {
            get { return _authentication; }
            set
            {
                _authentication = value;
                txtName.Text = value.Name;
                // A Kind outside the enum leaves the combo on the first value selected in
                // InitializeComponent, and OK would save that value.
                if (Enum.IsDefined(typeof(AuthenticationKind), value.Kind))
                    cmbKind.SelectedItem = value.Kind;
                txtDomain.Text = value.AdDomain;
                txtUrl.Text = value.AuthenticationUrl;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Name is trimmed, so a name of only spaces counts as missing.
            string name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome da autenticação.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // The list is drop-down only and starts at index 0, so an item is selected here.
            var kind = (AuthenticationKind)cmbKind.SelectedItem;
            string domain = txtDomain.Text == null ? string.Empty : txtDomain.Text.Trim();
            // A domain is required only for ActiveDirectory; other kinds may save an empty domain.
            if (kind == AuthenticationKind.ActiveDirectory && string.IsNullOrEmpty(domain))
            {
                ConnectorMain.Instance.ShowMessage("Informe o domínio do Active Directory.", MessageEnum.Error);
                txtDomain.Focus();
                return;
            }

            _authentication.Name = name;
            _authentication.Kind = kind;
            _authentication.AdDomain = domain;
            // Unlike Name and Domain, a null URL stays null instead of becoming empty.
            _authentication.AuthenticationUrl = txtUrl.Text == null ? null : txtUrl.Text.Trim();

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(90, 12), Size = new Size(290, 21), TabIndex = 0 };
            lblKind = new UltraLabel { Text = "Tipo:", Location = new Point(12, 45), AutoSize = true };
            cmbKind = new ComboBox { Name = "cmbKind", Location = new Point(90, 42), Size = new Size(160, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 1 };
            foreach (AuthenticationKind kind in Enum.GetValues(typeof(AuthenticationKind)))
                cmbKind.Items.Add(kind);
            cmbKind.SelectedIndex = 0;
            lblDomain = new UltraLabel { Text = "Domínio:", Location = new Point(12, 75), AutoSize = true };
            txtDomain = new UltraTextEditor { Name = "txtDomain", Location = new Point(90, 72), Size = new Size(290, 21), TabIndex = 2 };
            lblUrl = new UltraLabel { Text = "URL:", Location = new Point(12, 105), AutoSize = true };
            txtUrl = new UltraTextEditor { Name = "txtUrl", Location = new Point(90, 102), Size = new Size(290, 21), TabIndex = 3 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(224, 140), Size = new Size(75, 23), TabIndex = 4 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(305, 140), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblKind, cmbKind, lblDomain, txtDomain, lblUrl, txtUrl, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(394, 175);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Autenticação";
        }
    }
}
