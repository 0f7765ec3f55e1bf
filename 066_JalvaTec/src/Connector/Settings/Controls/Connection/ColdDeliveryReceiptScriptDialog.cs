/*
 * Shows a script given by the caller in a read-only, unwrapped text box. The script can be copied
 * to the clipboard or written to a .sql file chosen by the user, with DeliveryReceipt.sql proposed
 * as the name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Shows the script that creates a Cold connection's delivery receipt table, to copy it or save
    /// it to a file.
    /// </summary>
    public class ColdDeliveryReceiptScriptDialog : Form
    {
        private TextBox txtScript;
        private UltraButton btnCopy;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public ColdDeliveryReceiptScriptDialog(string script)
        {
            InitializeComponent();
            txtScript.Text = script;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on a null or empty string, so an empty script copies
            // nothing.
            if (!string.IsNullOrEmpty(txtScript.Text))
                Clipboard.SetText(txtScript.Text);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (var fileDialog = new SaveFileDialog { Filter = "Script SQL (*.sql)|*.sql", FileName = "DeliveryReceipt.sql" })
            {
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllText(fileDialog.FileName, txtScript.Text);
            }
        }

        private void InitializeComponent()
        {
            txtScript = new TextBox { Name = "txtScript", Location = new Point(12, 12), Size = new Size(560, 300), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, TabIndex = 0 };
            btnCopy = new UltraButton { Name = "btnCopy", Text = "Copiar", Location = new Point(335, 325), Size = new Size(75, 23), TabIndex = 1 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(416, 325), Size = new Size(75, 23), TabIndex = 2 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(497, 325), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnCopy.Click += btnCopy_Click;
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { txtScript, btnCopy, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(584, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Script da tabela de comprovantes de entrega";
        }
    }
}
