/*
 * Edits one FPS connection (name, print server address and printer) in a modal dialog and
 * re-validates it through the output connection service after every change. Assigning FpsConn
 * fills the controls while the setting flag is raised, then runs one validation. Each later edit
 * marks the form as changed and validates again. A successful check enables Save and a
 * BusinessException disables it. Closing without OK after an edit asks for confirmation.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public class FpsDialog : Form
    {
        private FPSConnectionVO fpsConn;
        /// <summary>
        /// True while the FpsConn setter writes into the controls, so the ValueChanged events it
        /// raises neither count as user edits nor validate a half-filled object.
        /// </summary>
        private bool setting;
        private IOutputConnectionService service;
        /// <summary>
        /// Becomes true only on edits made outside the setter, and is never reset.
        /// </summary>
        private bool _confirmFormClosing;
        private IContainer components;
        private UltraButton btnClose;
        private UltraTextEditor txtName;
        private UltraTextEditor txtId;
        private UltraButton btnSave;
        private UltraGroupBox ultraGroupBox1;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel4;
        private UltraButton btnFindPrinter;
        private UltraTextEditor txtPrinterName;
        private UltraTextEditor txtDestMachine;

        public FpsDialog()
        {
            InitializeComponent();

            this.service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
        }

        public FPSConnectionVO FpsConn
        {
            get { return this.fpsConn; }
            // FpsConn must be assigned before the user edits, because DoOperation writes straight
            // into this object.
            set
            {
                this.setting = true;

                this.fpsConn = value;

                // An id of -1 appears as an empty box, for example on a connection that has not
                // been saved yet.
                this.txtId.Value = this.fpsConn.id == -1 ? "" : this.fpsConn.id.ToString();
                this.txtName.Value = this.fpsConn.name;
                this.txtDestMachine.Value = this.fpsConn.DestAddress;
                this.txtPrinterName.Value = this.fpsConn.Printer != null ? this.fpsConn.Printer.name : string.Empty;

                // The flag must be cleared first, or DoOperation would return without validating.
                this.setting = false;

                this.DoOperation();
            }
        }

        private void FpsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save carries DialogResult.OK, so a saved form closes without the prompt.
            if (this.DialogResult != DialogResult.OK && this._confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);                
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!this.setting)
            {
                _confirmFormClosing = true;
            }

            this.DoOperation();
        }

        private void btnFindPrinter_Click(object sender, EventArgs e)
        {
            var printerDialog = new PrinterSelectionDialog();
            if (printerDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The printer goes straight onto the object, because DoOperation copies only the
                // name and address from the controls.
                this.fpsConn.Printer = printerDialog.Printer;
                this.txtPrinterName.Text = this.fpsConn.Printer.name;
                this.DoOperation();
            }
        }

        private void DoOperation()
        {
            if (this.setting)
            {
                return;
            }

            this.fpsConn.name = ((string)this.txtName.Value);
            this.fpsConn.DestAddress = ((string)this.txtDestMachine.Value);

            try
            {
                // The same object is validated as it stands, so any edit that fails the check
                // leaves Save disabled until the input is valid again.
                this.service.CheckFPSConnections(fpsConn);
                ConnectorMain.Instance.ShowMessage("Conexão FPS já pode ser gravada", MessageEnum.Information);
                this.btnSave.Enabled = true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                this.btnSave.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FpsDialog));
            this.btnClose = new UltraButton();
            this.txtName = new UltraTextEditor();
            this.txtId = new UltraTextEditor();
            this.btnSave = new UltraButton();
            this.ultraGroupBox1 = new UltraGroupBox();
            this.btnFindPrinter = new UltraButton();
            this.txtPrinterName = new UltraTextEditor();
            this.ultraLabel4 = new UltraLabel();
            this.txtDestMachine = new UltraTextEditor();
            this.ultraLabel3 = new UltraLabel();
            this.ultraLabel2 = new UltraLabel();
            this.ultraLabel1 = new UltraLabel();
            this.txtName.BeginInit();
            this.txtId.BeginInit();
            this.ultraGroupBox1.BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.txtPrinterName.BeginInit();
            this.txtDestMachine.BeginInit();
            base.SuspendLayout();
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(271, 150);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 0x17);
            this.btnClose.TabIndex = 20;
            this.btnClose.Text = "Fechar";
            appearance.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.txtName.Appearance = appearance;
            this.txtName.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(0x34, 0x27);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(0x177, 0x15);
            this.txtName.TabIndex = 18;
            this.txtName.ValueChanged += new EventHandler(this.ValueChangedControl);
            appearance2.BackColor = Color.DarkSeaGreen;
            appearance2.BackColorDisabled = Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = Color.White;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance2;
            this.txtId.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(0x34, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(0x37, 0x15);
            this.txtId.TabIndex = 0x11;
            this.txtId.TabStop = false;
            this.txtId.ValueChanged += new EventHandler(this.ValueChangedControl);
            this.btnSave.DialogResult = DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(0x160, 150);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 0x17);
            this.btnSave.TabIndex = 0x15;
            this.btnSave.Text = "Gravar";
            this.ultraGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ultraGroupBox1.BorderStyle = GroupBoxBorderStyle.RectangularSolid;
            this.ultraGroupBox1.Controls.Add(this.btnFindPrinter);
            this.ultraGroupBox1.Controls.Add(this.txtPrinterName);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.txtDestMachine);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);

            this.ultraGroupBox1.Location = new System.Drawing.Point(9, 0x3e);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(0x1d3, 0x52);
            this.ultraGroupBox1.TabIndex = 0x13;
            this.ultraGroupBox1.Text = "Destino";
            this.btnFindPrinter.Location = new System.Drawing.Point(0x1a8, 0x2c);
            this.btnFindPrinter.Name = "btnFindPrinter";
            this.btnFindPrinter.Size = new System.Drawing.Size(0x25, 0x17);
            this.btnFindPrinter.TabIndex = 0x14;
            this.btnFindPrinter.Text = "...";
            this.btnFindPrinter.Click += new EventHandler(this.btnFindPrinter_Click);
            appearance3.BackColor = Color.DarkSeaGreen;
            appearance3.BackColor2 = Color.Transparent;
            appearance3.ForeColor = Color.White;
            this.txtPrinterName.Appearance = appearance3;
            this.txtPrinterName.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtPrinterName.Location = new System.Drawing.Point(0x75, 0x2e);
            this.txtPrinterName.Name = "txtPrinterName";
            this.txtPrinterName.ReadOnly = true;
            this.txtPrinterName.Size = new System.Drawing.Size(0x129, 0x15);
            this.txtPrinterName.TabIndex = 0x13;
            this.txtPrinterName.ValueChanged += new EventHandler(this.ValueChangedControl);
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(6, 0x31);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(0x61, 14);
            this.ultraLabel4.TabIndex = 0x12;
            this.ultraLabel4.Text = "Nome impressora:";
            appearance4.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.txtDestMachine.Appearance = appearance4;
            this.txtDestMachine.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtDestMachine.Location = new System.Drawing.Point(0x75, 0x13);
            this.txtDestMachine.MaxLength = 100;
            this.txtDestMachine.Name = "txtDestMachine";
            this.txtDestMachine.Size = new System.Drawing.Size(0x129, 0x15);
            this.txtDestMachine.TabIndex = 6;
            this.txtDestMachine.ValueChanged += new EventHandler(this.ValueChangedControl);
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(6, 0x16);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(0x69, 14);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "Servidor impressão:";
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 0x2a);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(0x26, 14);
            this.ultraLabel2.TabIndex = 0x10;
            this.ultraLabel2.Text = "Nome:";
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(9, 15);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(0x11, 14);
            this.ultraLabel1.TabIndex = 0x0f;
            this.ultraLabel1.Text = "Id:";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x1e8, 0xb5);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.txtName);
            base.Controls.Add(this.txtId);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.ultraGroupBox1);
            base.Controls.Add(this.ultraLabel2);
            base.Controls.Add(this.ultraLabel1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)resources.GetObject("$this.Icon"));
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FpsDialog";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FPS";
            base.FormClosing += new FormClosingEventHandler(this.FpsDialog_FormClosing);
            this.txtName.EndInit();
            this.txtId.EndInit();
            this.ultraGroupBox1.EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            this.txtPrinterName.EndInit();
            this.txtDestMachine.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
