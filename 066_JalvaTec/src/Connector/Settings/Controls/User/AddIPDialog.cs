/*
 * Modal dialog that validates one typed IP address and adds it to the allow-list reached through
 * User. The caller sets User, shows the dialog and treats DialogResult OK as "added". Each failed
 * check shows an error, returns focus to the text box and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.User;

namespace JalvaTec.Connector.Settings.Controls.User
{
    /// <summary>
    /// Adds an IP address to the addresses a user, group or profile may sign in from
    /// (User.Config.Fields.AllowAccess.IP). The address must parse and not be listed already.
    /// </summary>
    public class AddIPDialog : Form
    {
        private UltraLabel lblIP;
        private UltraTextEditor txtIP;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public AddIPDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before OK is pressed, because btnOk_Click adds the address to the list
        /// reached through it rather than returning the address.
        /// </summary>
        public UserComponent User { get; set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Null text counts as empty, and trimming keeps surrounding spaces out of the stored
            // entry.
            string ip = txtIP.Text == null ? string.Empty : txtIP.Text.Trim();
            IPAddress address;
            if (string.IsNullOrEmpty(ip))
            {
                Utility.ShowError("Informe o IP.");
                txtIP.Focus();
                return;
            }

            if (!IPAddress.TryParse(ip, out address))
            {
                Utility.ShowError("IP inválido.");
                txtIP.Focus();
                return;
            }

            var allowAccess = User.Config.Fields.AllowAccess;
            // A missing list is created here so that the first address can be added.
            if (allowAccess.IP == null)
                allowAccess.IP = new List<string>();

            // Duplicates are matched on the trimmed text as typed, not on the parsed address.
            if (allowAccess.IP.Contains(ip))
            {
                Utility.ShowError("Este IP já foi adicionado.");
                txtIP.Focus();
                return;
            }

            allowAccess.IP.Add(ip);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblIP = new UltraLabel { Text = "IP:", Location = new Point(12, 15), AutoSize = true };
            txtIP = new UltraTextEditor { Name = "txtIP", Location = new Point(45, 12), Size = new Size(175, 21), TabIndex = 0 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(64, 48), Size = new Size(75, 23), TabIndex = 1 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(145, 48), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblIP, txtIP, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(234, 83);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Adicionar IP";
        }
    }
}
