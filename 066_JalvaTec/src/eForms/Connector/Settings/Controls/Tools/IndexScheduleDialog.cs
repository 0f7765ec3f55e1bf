/*
 * Displays a schedule, a date and a script in read-only fields of a fixed-size dialog; callers set
 * the three string properties, which read and write the text boxes directly, and the copy button
 * puts a non-empty script on the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Shows one scheduled index maintenance of the database maintenance screen: its schedule, its
    /// date and the script it runs, to read or copy.
    /// </summary>
    public class IndexScheduleDialog : Form
    {
        private UltraLabel lblSchedule;
        private UltraTextEditor txtSchedule;
        private UltraLabel lblDate;
        private UltraTextEditor txtDate;
        private UltraLabel lblScript;
        private TextBox txtScript;
        private UltraButton btnCopy;
        private UltraButton btnClose;

        public IndexScheduleDialog()
        {
            InitializeComponent();
        }

        public string Schedule
        {
            get { return txtSchedule.Text; }
            set { txtSchedule.Text = value; }
        }

        public string Date
        {
            get { return txtDate.Text; }
            set { txtDate.Text = value; }
        }

        public string Script
        {
            get { return txtScript.Text; }
            set { txtScript.Text = value; }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // An empty script is skipped because Clipboard.SetText throws on an empty string.
            if (!string.IsNullOrEmpty(txtScript.Text))
                Clipboard.SetText(txtScript.Text);
        }

        /// <summary>
        /// The close button's Cancel result together with CancelButton lets Esc close the dialog as
        /// well as a click.
        /// </summary>
        private void InitializeComponent()
        {
            lblSchedule = new UltraLabel { Text = "Agendamento:", Location = new Point(12, 15), AutoSize = true };
            txtSchedule = new UltraTextEditor { Name = "txtSchedule", Location = new Point(100, 12), Size = new Size(460, 21), ReadOnly = true, TabIndex = 0 };
            lblDate = new UltraLabel { Text = "Data:", Location = new Point(12, 45), AutoSize = true };
            txtDate = new UltraTextEditor { Name = "txtDate", Location = new Point(100, 42), Size = new Size(200, 21), ReadOnly = true, TabIndex = 1 };
            lblScript = new UltraLabel { Text = "Script:", Location = new Point(12, 75), AutoSize = true };
            txtScript = new TextBox { Name = "txtScript", Location = new Point(100, 72), Size = new Size(460, 240), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, TabIndex = 2 };
            btnCopy = new UltraButton { Name = "btnCopy", Text = "Copiar", Location = new Point(404, 325), Size = new Size(75, 23), TabIndex = 3 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(485, 325), Size = new Size(75, 23), TabIndex = 4, DialogResult = DialogResult.Cancel };
            btnCopy.Click += btnCopy_Click;

            Controls.AddRange(new Control[] { lblSchedule, txtSchedule, lblDate, txtDate, lblScript, txtScript, btnCopy, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(574, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Agendamento de índices";
        }
    }
}
