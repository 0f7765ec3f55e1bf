/*
 * Lets the user enter an e-mail server's name, address, port, SSL flag, protocol and
 * authentication type. The caller assigns EmailServer first, and the setter loads its values into
 * the controls. OK checks the two required texts and copies every control back into the same
 * object. It then has the e-mail service check the object and closes with DialogResult.OK only
 * when no exception is thrown; saving is left to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Adds or edits an e-mail server: name, address, port, SSL, protocol and authentication.
    /// The server is checked by the e-mail service before the dialog closes with OK; the caller
    /// saves it.
    /// </summary>
    public class EmailServerDialog : Form
    {
        private EmailServerVO _emailServer;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblAddress;
        private UltraTextEditor txtAddress;
        private UltraLabel lblPort;
        private NumericUpDown numPort;
        private CheckBox chkSsl;
        private UltraLabel lblProtocol;
        private ComboBox cmbProtocol;
        private UltraLabel lblAuthentication;
        private ComboBox cmbAuthentication;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public EmailServerDialog()
        {
            InitializeComponent();
        }

        public EmailServerVO EmailServer
        {
            get { return _emailServer; }
            set
            {
                _emailServer = value;
                txtName.Text = value.Name;
                txtAddress.Text = value.Address;
                // Clamps the stored port into the control's 0 to 65535 range, because
                // NumericUpDown throws on values outside it; a stored 70000 shows as 65535 and -1
                // shows as 0.
                numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, value.Port));
                chkSsl.Checked = value.EnableSsl;
                // Selecting by value works because the combo items are the enum values themselves,
                // added in InitializeComponent.
                cmbProtocol.SelectedItem = value.Protocol;
                cmbAuthentication.SelectedItem = value.Authentication;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome do servidor.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(txtAddress.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o endereço do servidor.", MessageEnum.Error);
                txtAddress.Focus();
                return;
            }

            _emailServer.Name = txtName.Text.Trim();
            _emailServer.Address = txtAddress.Text.Trim();
            _emailServer.Port = (int)numPort.Value;
            _emailServer.EnableSsl = chkSsl.Checked;
            // The casts unbox the enum values the lists were filled with; both lists start on
            // index 0 and are drop-down-only, so free text cannot be typed in.
            _emailServer.Protocol = (Protocol)cmbProtocol.SelectedItem;
            _emailServer.Authentication = (Authentication)cmbAuthentication.SelectedItem;

            try
            {
                // The service is fetched on each OK. An exception from its check is shown as an
                // error and keeps the dialog open, with the values already copied into the object.
                var service = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
                service.CheckEmailServer(_emailServer);
            }
            catch (Exception ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(110, 12), Size = new Size(280, 21), TabIndex = 0 };
            lblAddress = new UltraLabel { Text = "Endereço:", Location = new Point(12, 45), AutoSize = true };
            txtAddress = new UltraTextEditor { Name = "txtAddress", Location = new Point(110, 42), Size = new Size(280, 21), TabIndex = 1 };
            lblPort = new UltraLabel { Text = "Porta:", Location = new Point(12, 75), AutoSize = true };
            numPort = new NumericUpDown { Name = "numPort", Location = new Point(110, 72), Size = new Size(80, 21), Minimum = 0, Maximum = 65535, Value = 25, TabIndex = 2 };
            chkSsl = new CheckBox { Name = "chkSsl", Text = "SSL", Location = new Point(210, 73), AutoSize = true, TabIndex = 3 };
            lblProtocol = new UltraLabel { Text = "Protocolo:", Location = new Point(12, 105), AutoSize = true };
            cmbProtocol = new ComboBox { Name = "cmbProtocol", Location = new Point(110, 102), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 4 };
            foreach (Protocol protocol in Enum.GetValues(typeof(Protocol)))
                cmbProtocol.Items.Add(protocol);
            cmbProtocol.SelectedIndex = 0;
            lblAuthentication = new UltraLabel { Text = "Autenticação:", Location = new Point(12, 135), AutoSize = true };
            cmbAuthentication = new ComboBox { Name = "cmbAuthentication", Location = new Point(110, 132), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 5 };
            foreach (Authentication authentication in Enum.GetValues(typeof(Authentication)))
                cmbAuthentication.Items.Add(authentication);
            cmbAuthentication.SelectedIndex = 0;
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(234, 168), Size = new Size(75, 23), TabIndex = 6 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(315, 168), Size = new Size(75, 23), TabIndex = 7, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblAddress, txtAddress, lblPort, numPort, chkSsl, lblProtocol, cmbProtocol, lblAuthentication, cmbAuthentication, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(404, 203);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Servidor de e-mail";
        }
    }
}
