/*
 * Shows a question with three buttons and records which one was pressed. Execute and Export each
 * store their option and close with OK; Fechar, Esc or the title bar close leave the initial
 * value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance
{
    /// <summary>
    /// Asks whether a database change is run now, exported as a script, or dropped. The message
    /// passed in replaces the default question; GetSelectedOption tells the choice, closed when the
    /// dialog was closed without one.
    /// </summary>
    public class ConfirmationDialog : Form
    {
        /// <summary>
        /// Stays closed unless Execute or Export is pressed.
        /// </summary>
        private ConfirmationEnum _selectedOption = ConfirmationEnum.closed;
        private UltraLabel lblMessage;
        private UltraButton btnExecute;
        private UltraButton btnExport;
        private UltraButton btnClose;

        public ConfirmationDialog(string message)
        {
            InitializeComponent();
            // A null or empty message keeps the default question set in InitializeComponent.
            if (!string.IsNullOrEmpty(message))
                lblMessage.Text = message;
        }

        public ConfirmationEnum GetSelectedOption()
        {
            return _selectedOption;
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            _selectedOption = ConfirmationEnum.Execute;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            _selectedOption = ConfirmationEnum.Export;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblMessage = new UltraLabel { Text = "As alterações serão aplicadas no banco de dados. Deseja executá-las agora ou exportar o script?", Location = new Point(12, 12), Size = new Size(360, 60) };
            btnExecute = new UltraButton { Name = "btnExecute", Text = "Executar", Location = new Point(135, 80), Size = new Size(75, 23), TabIndex = 0 };
            btnExport = new UltraButton { Name = "btnExport", Text = "Exportar", Location = new Point(216, 80), Size = new Size(75, 23), TabIndex = 1 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(297, 80), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btnExecute.Click += btnExecute_Click;
            btnExport.Click += btnExport_Click;

            Controls.AddRange(new Control[] { lblMessage, btnExecute, btnExport, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(384, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Confirmação";
        }
    }
}
