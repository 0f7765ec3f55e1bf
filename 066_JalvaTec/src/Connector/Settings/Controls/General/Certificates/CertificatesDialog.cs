/*
 * The OK handler runs its checks in a fixed order: the path must exist, the password must be
 * non-empty, the bytes must open as an X509Certificate2 with that password, the subject must yield
 * a CNPJ, and that CNPJ must be free. Each failure shows an error through ConnectorMain and
 * returns with the dialog still open. Only full success sets the three result properties and
 * closes with OK. CnpjFromSubject is static and depends only on its argument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.Connector.Settings.Controls.General.Certificates
{
    /// <summary>
    /// Reads a certificate file (PFX) and its password for the certificate API. The file must open
    /// with the password and name a CNPJ in its subject; a CNPJ that already has a certificate
    /// (other than the one being edited) is refused. CertificateData, Password and NewCertCnpj
    /// hold the result when the dialog closes with OK; the caller saves it.
    /// </summary>
    public class CertificatesDialog : Form
    {
        private readonly List<string> _knownCnpjs;
        private UltraLabel lblFile;
        private UltraTextEditor txtFile;
        private UltraButton btnBrowse;
        private UltraLabel lblPassword;
        private UltraTextEditor txtPassword;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public CertificatesDialog(List<string> knownCnpjs)
        {
            // A null list becomes an empty one, so the duplicate check below needs no null test.
            _knownCnpjs = knownCnpjs ?? new List<string>();
            InitializeComponent();
        }

        /// <summary>
        /// When this equals the certificate's CNPJ, the duplicate check passes. Left null, no CNPJ
        /// is exempt, because the CNPJ compared against it is never null at that point.
        /// </summary>
        public string CnpjBeingEdited { get; set; }

        public byte[] CertificateData { get; private set; }

        public string Password { get; private set; }

        public string NewCertCnpj { get; private set; }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var fileDialog = new OpenFileDialog { Filter = "Certificado (*.pfx;*.p12)|*.pfx;*.p12" })
            {
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = fileDialog.FileName;
            }
        }

        /// <summary>
        /// The CNPJ an e-CNPJ certificate carries after the colon of its common name
        /// ("NAME:12345678000195"), else the first run of 14 digits in its subject.
        /// </summary>
        internal static string CnpjFromSubject(string subject)
        {
            // The 14 digits must follow a colon inside the CN value. For example,
            // "CN=EMPRESA:12345678000195, O=X" gives 12345678000195.
            Match match = Regex.Match(subject ?? string.Empty, @"CN=[^,]*:(\d{14})");
            if (!match.Success)
                match = Regex.Match(subject ?? string.Empty, @"(?<!\d)(\d{14})(?!\d)");
            // Null is returned when neither pattern matches, and the OK handler treats null and
            // empty alike.
            return match.Success ? match.Groups[1].Value : null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFile.Text) || !File.Exists(txtFile.Text))
            {
                ConnectorMain.Instance.ShowMessage("Selecione o arquivo do certificado.", MessageEnum.Error);
                txtFile.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe a senha do certificado.", MessageEnum.Error);
                txtPassword.Focus();
                return;
            }

            // The file is read once. The same bytes are opened for the check and then kept as
            // CertificateData, so the stored data is the data that was checked.
            byte[] data = File.ReadAllBytes(txtFile.Text);
            string cnpj;
            try
            {
                // A wrong password or bytes that are not a PKCS#12 file raise
                // CryptographicException, which is caught below. The file read sits outside the
                // try.
                using (var certificate = new X509Certificate2(data, txtPassword.Text))
                {
                    cnpj = CnpjFromSubject(certificate.Subject);
                }
            }
            catch (CryptographicException)
            {
                ConnectorMain.Instance.ShowMessage("Não foi possível abrir o certificado com a senha informada.", MessageEnum.Error);
                txtPassword.Focus();
                return;
            }

            if (string.IsNullOrEmpty(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("O certificado não informa um CNPJ.", MessageEnum.Error);
                return;
            }

            // Known CNPJs are left-padded with zeros to 14 digits before comparing, so a stored
            // 1234567000195 matches 01234567000195 from the certificate. Null entries are skipped.
            if (cnpj != CnpjBeingEdited && _knownCnpjs.Exists(x => x != null && x.PadLeft(14, '0') == cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Já existe um certificado cadastrado para o CNPJ " + cnpj + ".", MessageEnum.Error);
                return;
            }

            // The password is kept as typed, next to the raw bytes, for the caller to save with
            // them.
            CertificateData = data;
            Password = txtPassword.Text;
            NewCertCnpj = cnpj;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblFile = new UltraLabel { Text = "Arquivo:", Location = new Point(12, 15), AutoSize = true };
            txtFile = new UltraTextEditor { Name = "txtFile", Location = new Point(80, 12), Size = new Size(280, 21), TabIndex = 0 };
            btnBrowse = new UltraButton { Name = "btnBrowse", Text = "...", Location = new Point(366, 11), Size = new Size(30, 23), TabIndex = 1 };
            lblPassword = new UltraLabel { Text = "Senha:", Location = new Point(12, 45), AutoSize = true };
            txtPassword = new UltraTextEditor { Name = "txtPassword", Location = new Point(80, 42), Size = new Size(200, 21), PasswordChar = '*', TabIndex = 2 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(240, 78), Size = new Size(75, 23), TabIndex = 3 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(321, 78), Size = new Size(75, 23), TabIndex = 4, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += btnBrowse_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblFile, txtFile, btnBrowse, lblPassword, txtPassword, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(410, 113);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Adicionar certificado";
        }
    }
}
