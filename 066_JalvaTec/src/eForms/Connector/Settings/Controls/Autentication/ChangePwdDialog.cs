/*
 * Checks a new password in three steps, in this order: it must not be empty, the confirmation must
 * match it, and it must differ from the current password given to the constructor. Only when all
 * three pass is UserPwd set and the dialog closed with OK. Cancelling, or closing any other way,
 * leaves UserPwd null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace JalvaTec.eForms.Connector.Settings.Controls.Autentication
{
    /// <summary>
    /// Asks a user who must change the password for a new one, typed twice. UserPwd holds it when
    /// the dialog closes with OK.
    /// </summary>
    public class ChangePwdDialog : Form
    {
        /// <summary>
        /// Used only to reject reusing the old password.
        /// </summary>
        private readonly string _currentPwd;
        private UltraLabel lblInfo;
        private UltraLabel lblNewPwd;
        private UltraLabel lblConfirmPwd;
        private UltraTextEditor txtNewPwd;
        private UltraTextEditor txtConfirmPwd;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public string UserPwd { get; private set; }

        public ChangePwdDialog(string currentPwd, string userName)
        {
            _currentPwd = currentPwd;
            InitializeComponent();
            lblInfo.Text = "O usuário " + userName + " deve trocar a senha.";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtNewPwd.Text))
            {
                MessageBox.Show("Informe a nova senha.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtNewPwd.Focus();
                return;
            }

            // String equality here is exact and case-sensitive, so "Abc" and "abc" do not match.
            if (txtNewPwd.Text != txtConfirmPwd.Text)
            {
                MessageBox.Show("A confirmação não confere com a nova senha.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtConfirmPwd.Focus();
                return;
            }

            // Same exact comparison: a new password differing from the current one only in case is
            // accepted.
            if (txtNewPwd.Text == _currentPwd)
            {
                MessageBox.Show("A nova senha deve ser diferente da atual.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtNewPwd.Focus();
                return;
            }

            UserPwd = txtNewPwd.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The Cancel button closes the dialog with no click handler of its own, through its
        /// DialogResult of Cancel and its role as CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            lblInfo = new UltraLabel { Location = new Point(12, 12), AutoSize = true };
            lblNewPwd = new UltraLabel { Text = "Nova senha:", Location = new Point(12, 45), AutoSize = true };
            lblConfirmPwd = new UltraLabel { Text = "Confirmação:", Location = new Point(12, 75), AutoSize = true };
            txtNewPwd = new UltraTextEditor { Name = "txtNewPwd", Location = new Point(100, 42), Size = new Size(200, 21), PasswordChar = '*', TabIndex = 0 };
            txtConfirmPwd = new UltraTextEditor { Name = "txtConfirmPwd", Location = new Point(100, 72), Size = new Size(200, 21), PasswordChar = '*', TabIndex = 1 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(144, 108), Size = new Size(75, 23), TabIndex = 2 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(225, 108), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblInfo, lblNewPwd, lblConfirmPwd, txtNewPwd, txtConfirmPwd, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(314, 143);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Troca de senha";
        }
    }
}
