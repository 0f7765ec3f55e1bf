/*
 * Collects a printer key without checking it itself. On OK, the trimmed key goes to the owning
 * PrinterDialog's CheckPrinterKey. A false result keeps the dialog open with focus back in the
 * text box. Only a true result closes it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    /// <summary>
    /// Asks for a new key of the printer being edited. The key is checked by the printer dialog
    /// (blank, repeated on the printer or refused by the service) before the dialog closes with OK.
    /// </summary>
    public class AddPrinterKeyDialog : Form
    {
        private readonly PrinterDialog _printerDialog;
        private UltraLabel lblKey;
        private UltraTextEditor txtKey;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public AddPrinterKeyDialog(PrinterDialog printerDialog)
        {
            _printerDialog = printerDialog;
            InitializeComponent();
        }

        public string Key
        {
            // Null text becomes empty and whitespace is trimmed, so "  ABC " reaches the check as
            // "ABC".
            get { return txtKey.Text == null ? string.Empty : txtKey.Text.Trim(); }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Enter also reaches here, since OK is the AcceptButton.
            if (!_printerDialog.CheckPrinterKey(Key))
            {
                txtKey.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblKey = new UltraLabel { Text = "Chave:", Location = new Point(12, 15), AutoSize = true };
            txtKey = new UltraTextEditor { Name = "txtKey", Location = new Point(60, 12), Size = new Size(200, 21), TabIndex = 0 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(104, 48), Size = new Size(75, 23), TabIndex = 1 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(185, 48), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblKey, txtKey, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(274, 83);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Chave da impressora";
        }
    }
}
