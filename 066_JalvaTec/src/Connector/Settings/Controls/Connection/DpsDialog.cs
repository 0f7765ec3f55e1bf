/*
 * Copies a DPSConnectionVO into the boxes when DpsConn is set, and writes them back into that same
 * object on Save. The caller's object therefore holds the edited values even when the service
 * check then fails. The printer is chosen through PrinterSelectionDialog. A BusinessException from
 * the check is shown and keeps the dialog open; otherwise an empty message is shown and the dialog
 * closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Adds or edits a DPS output connection, as FpsDialog does for FPS: its name, the destination
    /// machine and the printer. Checked by the output connection service before the dialog closes
    /// with OK; the caller saves it.
    /// </summary>
    public class DpsDialog : Form
    {
        /// <summary>
        /// Must be set through DpsConn before the dialog is used, because both handlers write into
        /// it directly.
        /// </summary>
        private DPSConnectionVO _dpsConn;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblDestMachine;
        private UltraTextEditor txtDestMachine;
        private UltraLabel lblPrinter;
        private UltraTextEditor txtPrinterName;
        private UltraButton btnFindPrinter;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public DpsDialog()
        {
            InitializeComponent();
        }

        public DPSConnectionVO DpsConn
        {
            get { return _dpsConn; }
            set
            {
                _dpsConn = value;
                txtName.Text = value.name;
                txtDestMachine.Text = value.DestAddress;
                // A connection with no printer shows an empty printer box.
                txtPrinterName.Text = value.Printer != null ? value.Printer.name : string.Empty;
            }
        }

        private void btnFindPrinter_Click(object sender, EventArgs e)
        {
            var printerDialog = new PrinterSelectionDialog();
            if (printerDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The printer goes onto the connection at once, so it stays changed even if the
                // dialog is later closed without saving.
                _dpsConn.Printer = printerDialog.Printer;
                txtPrinterName.Text = _dpsConn.Printer.name;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            _dpsConn.name = txtName.Text;
            _dpsConn.DestAddress = txtDestMachine.Text;

            try
            {
                var service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
                // Only BusinessException is caught here. Any other exception from the check leaves
                // this handler unhandled.
                service.CheckDPSConnections(_dpsConn);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(120, 12), Size = new Size(250, 21), TabIndex = 0 };
            lblDestMachine = new UltraLabel { Text = "Máquina destino:", Location = new Point(12, 45), AutoSize = true };
            txtDestMachine = new UltraTextEditor { Name = "txtDestMachine", Location = new Point(120, 42), Size = new Size(250, 21), TabIndex = 1 };
            lblPrinter = new UltraLabel { Text = "Impressora:", Location = new Point(12, 75), AutoSize = true };
            txtPrinterName = new UltraTextEditor { Name = "txtPrinterName", Location = new Point(120, 72), Size = new Size(214, 21), ReadOnly = true, TabIndex = 2 };
            btnFindPrinter = new UltraButton { Name = "btnFindPrinter", Text = "...", Location = new Point(340, 71), Size = new Size(30, 23), TabIndex = 3 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(214, 108), Size = new Size(75, 23), TabIndex = 4 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(295, 108), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnFindPrinter.Click += btnFindPrinter_Click;
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblDestMachine, txtDestMachine, lblPrinter, txtPrinterName, btnFindPrinter, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(384, 143);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Conexão DPS";
        }
    }
}
