/*
 * Builds a sign-in dialog whose drop-down of authentication sources starts with a "Local" entry
 * with id 0, followed by each source the authentication service returns. On confirm, it passes the
 * user name, password and the selected entry's id to CheckUserDelegate, which the caller must set
 * before the user clicks. Enter and Esc reach the two buttons through AcceptButton and
 * CancelButton. A rejected attempt leaves the dialog open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.Autentication
{
    /// <summary>
    /// Checks a user name and password; authenticationId 0 is the local user table, otherwise the
    /// id of the authentication source (Active Directory) to check against.
    /// </summary>
    public delegate bool CheckUserHandler(string name, string pwd, long authenticationId);

    /// <summary>
    /// Sign-in dialog of the console: user, password and the authentication source. It closes
    /// with OK once CheckUserDelegate accepts the user, and with Cancel when the user gives up.
    /// </summary>
    public class AutenticationDialog : Form
    {
        private UltraLabel lblUser;
        private UltraLabel lblPassword;
        private UltraLabel lblAuthentication;
        private UltraTextEditor txtUser;
        private UltraTextEditor txtPassword;
        private ComboBox cmbAuthentication;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        /// <summary>
        /// While this is null, the OK button can never close the dialog; every attempt only clears
        /// the password.
        /// </summary>
        public CheckUserHandler CheckUserDelegate { get; set; }

        public AutenticationDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it fills cmbAuthentication, which must exist
            // by then; an error from the authentication service leaves the constructor.
            LoadAuthentications();
        }

        /// <summary>
        /// The local user table first, then each Active Directory source registered.
        /// </summary>
        private void LoadAuthentications()
        {
            // Id 0 follows the CheckUserHandler rule that 0 means the local user table.
            cmbAuthentication.Items.Add(new AuthenticationItem(0, "Local"));

            var service = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Authentication);
            foreach (var authentication in service.FindAllAuthentication())
            {
                cmbAuthentication.Items.Add(new AuthenticationItem(authentication.Id, authentication.Name));
            }

            // The list is a DropDownList that always holds the Local entry, so after this
            // SelectedItem is never null when btnOk_Click casts it.
            cmbAuthentication.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtUser.Text))
            {
                MessageBox.Show("Informe o usuário.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUser.Focus();
                return;
            }

            var authentication = (AuthenticationItem)cmbAuthentication.SelectedItem;
            // The user name is trimmed, but the password goes exactly as typed, so leading or
            // trailing spaces in it count.
            if (CheckUserDelegate != null && CheckUserDelegate(txtUser.Text.Trim(), txtPassword.Text, authentication.Id))
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // On a failed check only the password is cleared; the user name and chosen source stay
            // for the next try.
            txtPassword.Text = string.Empty;
            txtPassword.Focus();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            lblUser = new UltraLabel { Text = "Usuário:", Location = new Point(12, 15), AutoSize = true };
            lblPassword = new UltraLabel { Text = "Senha:", Location = new Point(12, 45), AutoSize = true };
            lblAuthentication = new UltraLabel { Text = "Autenticação:", Location = new Point(12, 75), AutoSize = true };
            txtUser = new UltraTextEditor { Name = "txtUser", Location = new Point(100, 12), Size = new Size(200, 21), TabIndex = 0 };
            txtPassword = new UltraTextEditor { Name = "txtPassword", Location = new Point(100, 42), Size = new Size(200, 21), PasswordChar = '*', TabIndex = 1 };
            cmbAuthentication = new ComboBox { Name = "cmbAuthentication", Location = new Point(100, 72), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 2 };
            btnOk = new UltraButton { Name = "btnOk", Text = "Entrar", Location = new Point(144, 108), Size = new Size(75, 23), TabIndex = 3 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(225, 108), Size = new Size(75, 23), TabIndex = 4 };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;

            Controls.AddRange(new Control[] { lblUser, lblPassword, lblAuthentication, txtUser, txtPassword, cmbAuthentication, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(314, 143);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Connector Settings - Autenticação";
        }

        private class AuthenticationItem
        {
            public AuthenticationItem(long id, string name)
            {
                Id = id;
                Name = name;
            }

            public long Id { get; private set; }
            public string Name { get; private set; }

            /// <summary>
            /// The ComboBox shows each item through ToString, so this supplies the text of each
            /// entry while Id stays hidden.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
